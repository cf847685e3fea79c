/*
 * Response shape holding a message, a Reward list and a list of PuzzleProcessItemInfo progress
 * entries.
 */
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    public class PuzzleGetProgressInfoPackage : BaseNetReadPackage
    {
        public PuzzleGetProgressInfoResult result { get; set; }
    }

    public class PuzzleGetProgressInfoResult
    {
        public string msg;
        public List<Reward> rewards;
        public List<PuzzleProcessItemInfo> process;
    }
}
