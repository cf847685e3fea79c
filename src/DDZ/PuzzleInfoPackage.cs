/*
 * Response shape for the puzzle screen: its pieces, a piece count and item id, remaining time and
 * progress entries. PuzzleItemInfo mixes plain payload fields with moveTarget, a Unity GameObject
 * reference rather than plain data.
 */
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    public class PuzzleInfoPackage : BaseNetReadPackage
    {
        public PuzzleInfoResult result { get; set; }
    }

    public class PuzzleInfoResult
    {
        public string msg;
        public List<PuzzleItemInfo> puzzle;
        public int pieceCount;
        public string pieceItemId;
        public long leftTime;
        public List<PuzzleProcessItemInfo> process;
    }
    
    
    public class PuzzleItemInfo
    {
        public int id;
        public string type;
        public bool isHave;
        public bool isNew;
        public string desc;
        public int exchange;
        public GameObject moveTarget;
    }
    
    
    public class PuzzleProcessItemInfo
    {
        public int needCount;
        public int state;
        public List<Reward> rewards;
    }
    
    
}
