/*
 * Shapes the configuration reply for ft tables. FtGetConfResult carries an FtGetConfConf of round
 * options with fees, play modes, a card price and product, and a room list. Each room entry
 * repeats the rounds and play modes with its own op times. Beside the conf come a card count,
 * friend and record lists, newer structured records with user info, and a superbox offer of
 * content items.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FtGetConfPackage : BaseNetReadPackage
    {
        public FtGetConfResult result { get; set; }
    }

    public class FtGetConfRoundsItem
    {
        public int nRound { get; set; }
        public int fee { get; set; }
    }
    /// <summary>
    /// One selectable mode: a display name and a type string.
    /// </summary>
    public class FtGetConfModeItem
    {
        public string name { get; set; }
        public string type { get; set; }
    }
    public class FtGetConfPlayModesItem
    {
        public string name { get; set; }
        public List<FtGetConfModeItem> mode { get; set; }
    }
    
    /// <summary>
    /// A room entry reuses the rounds and playModes shapes of FtGetConfConf, so each room can list
    /// its own options.
    /// </summary>
    public class FtGetConfRoomListItem
    {
        public string name { get; set; }
        public string roomType { get; set; }
        public List<FtGetConfRoundsItem> rounds { get; set; }
        public List<int> opTimes { get; set; }
        public List<FtGetConfPlayModesItem> playModes { get; set; }
    }
    
    public class FtGetConfConf
    {
        public List<FtGetConfRoundsItem> rounds { get; set; }
        
        public List<FtGetConfPlayModesItem> playModes { get; set; }
        
        /// <summary>
        /// cardPrice is an int, while the superbox price is a string.
        /// </summary>
        public int cardPrice { get; set; }
        
        public string cardProduct { get; set; }
        
        public List<FtGetConfRoomListItem> roomList { get; set; }
    }
    
    public class FtGetConfContentItem
    {
        public string itemId { get; set; }
        
        public int count { get; set; }
        
        public int itemType { get; set; }
        
        public string desc { get; set; }
        
        public string pic { get; set; }
    }

    public class FtGetConfClientParams
    {
        public string buttonUrl { get; set; }
    }

    public class FtGetConfSuperbox
    {
        public string productId { get; set; }

        public string displayName { get; set; }

        public string price { get; set; }

        public List<FtGetConfContentItem> content { get; set; }

        public string buyType { get; set; }
    }
    
    public class FtGetConfResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int userId { get; set; }
        public FtGetConfConf conf { get; set; }
        public int cardCount { get; set; }
        public bool canCreateByVideo { get; set; }
        /// <summary>
        /// friendList and ftRecord are plain string lists, while ftNewRecord holds structured
        /// FtNewRecord entries.
        /// </summary>
        public List<string> friendList { get; set; }
        public List<string> ftRecord { get; set; }
        public List<FtNewRecord> ftNewRecord { get; set; }
        public FtGetConfSuperbox superbox { get; set; }
    }
    public class FtNewRecord
    {
        public List<userinfo> users { get; set; }
        public int ownerUid { get; set; }
        public int tRound { get; set; }
        public int nRound { get; set; }
        public string playDesc { get; set; }
        public List<int> final { get; set; }
        public int unread { get; set; }
        /// <summary>
        /// timestamp is a double, so it can hold a fractional value.
        /// </summary>
        public double timestamp { get; set; }
    }

    /// <summary>
    /// userinfo and avatarFrameinfo have lowercase type names; code must use that exact case,
    /// because C# names are case-sensitive.
    /// </summary>
    public class userinfo
    {
        public int userId { get; set; }
        public string nickname { get; set; }
        public string avatar { get; set; }
        public avatarFrameinfo avatarFrame { get; set; }
    }

    public class avatarFrameinfo
    {
        public int kindId { get; set; }
        /// <summary>
        /// Several picture strings for one frame, told apart only by suffix.
        /// </summary>
        public string pic {  get; set; }
        public string pic_3d { get; set; }
        public string pic_yuan { get; set; }
        public string pic_dynamic_v2 { get; set; }
    }
}
