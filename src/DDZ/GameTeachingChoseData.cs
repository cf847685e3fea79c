/*
 * The result class declares no members, so this package exposes nothing beyond what
 * BaseNetReadPackage provides.
 */
using UnityEngine;

namespace DDZ
{
    public class GameTeachingChoseDataPackage : BaseNetReadPackage
    {
        public GameTeachingChoseDataInfo result { get; set; }
    }

    public class GameTeachingChoseDataInfo
    {
        
    }
}
