/*
 * Declares two plain containers: a list of FtGameWinWinlosesItem entries, and a player's nickname,
 * avatar and owner flag for a rounds view.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class WinLosesResult
    {
        public List<FtGameWinWinlosesItem> winloses { get; set; }
    }

    public class RoundsPlayerInfo
    {
        public string nickname { get; set; }
        public string avatar { get; set; }
        public bool isOwner { get; set; }
    }
}
