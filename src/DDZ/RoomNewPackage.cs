/*
 * Gives the result of a BaseNetReadPackage a room layout type. The layout is a room name, a list
 * of tabs and a highlighted tab index. Each tab carries its own room list, a highlighted room
 * index and int flags. Each room carries a list of down tips, and each down tip may carry a
 * TipInfo. The classes only hold values, and nothing here checks that either highlight index falls
 * inside its list, so callers must bound-check before indexing tabInfo or roomList.
 */
using System.Collections.Generic;

namespace DDZ
{
	public class RoomNewPackage : BaseNetReadPackage
    {
        public RoomLayoutResult result { get; set; }
    }

	public class RoomLayoutResult
    {
        public string roomName { get; set; }

        public int highlightTabIndex { get; set; }

        /// <summary>
        /// Has no initializer, so a layout with no tabs assigned holds null here, not an empty
        /// list.
        /// </summary>
        public List<RoomLayoutTableInfo> tabInfo { get; set; }
    }

	public class RoomLayoutTableInfo
    {
        public int tabType { get; set; }
        public string tabName { get; set; }
        public string groupName { get; set; }
        /// <summary>
        /// This int flag and the red point and state ints below read as 0 when unset.
        /// </summary>
        public int isNew { get; set; }
        public string fanCollect { get; set; }
        public string playModeChallenge { get; set; }
        public int playModeClgRedPoint { get; set; }
        public string darkCardsKing { get; set; }
        public string gameManual { get; set; }
        public int gameManualRedPoint { get; set; }
        public int welfareState { get; set; }
        public string playMode { get; set; }
        public int playModeId { get; set; }
        public int highlightRoomIndex { get; set; }
        /// <summary>
        /// Can be null for a tab, because nothing creates it. highlightRoomIndex only has meaning
        /// against this list.
        /// </summary>
        public List<RoomLayoutRoomInfo> roomList { get; set; }
        public string jumpToPlayMode { get; set; }
    }

	public class RoomLayoutRoomInfo
    {
        public string name { get; set; }
        public int roomId { get; set; }
        public string jumpTo { get; set; }
        public string mixId { get; set; }
        public int smallCell { get; set; }
        public string cell { get; set; }
        public string model { get; set; }
        public int effect { get; set; }
        public string textColor { get; set; }
        public string topTip { get; set; }
        public string enterRoomTip { get; set; }
        public List<DownTipItem> downTip { get; set; }
        public int playerCount { get; set; }
        public string roomMultiInfo { get; set; }
        public string entryTicketType { get; set; }
        /// <summary>
        /// Times are kept as strings, and nothing in these classes parses them.
        /// </summary>
        public string openTime { get; set; }
        public string openTimeLocTip { get; set; }
    }

	public class DownTipItem
    {
        public string tip { get; set; }
        public string banner { get; set; }
        public string textColor { get; set; }
        public TipInfo tipInfo { get; set; }
        public string tipType { get; set; }
    }

	public class TipInfo
    {
        public string richText { get; set; }
        public string progress { get; set; }
        public string picItemId { get; set; }
    }
}
