/*
 * Parses the room_list reply into a game id and a list of rooms.
 */
using Core;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class RoomListResult : MsgResultBase
    {
        public static string Cmd = "room_list";
        public static string Action = "";
        public RoomListData Data;

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            Data = JsonResult.ToObject<RoomListData>();
        }
    }

    public class RoomListData
    {
        public int gameId;
        /// <summary>
        /// Each entry of rooms is itself an int array, so entries may differ in length.
        /// </summary>
        public int[][] rooms;
    }
}
