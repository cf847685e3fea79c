/*
 * Holds the teaching data message: GameTeachingDataPackage wraps GameTeachingDataInfo with a show
 * flag, a modeId and a list of guide image strings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class GameTeachingDataPackage : BaseNetReadPackage
    {
        public GameTeachingDataInfo result { get; set; }
    }

    public class GameTeachingDataInfo
    {
        public bool isShow { get; set; }
        public int modeId { get; set; }
        /// <summary>
        /// May be null or empty; check before indexing.
        /// </summary>
        public List<string> imgGuidePic { get; set; }
    }
}
