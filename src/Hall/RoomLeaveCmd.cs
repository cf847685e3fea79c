/*
 * Builds the room_leave command, which tells the server the room, table and seat the player is
 * leaving.
 */
using Core;

namespace Hall
{
    public class RoomLeaveCmd : CmdBase
    {
        public RoomLeaveCmd(int roomId, long tableId, int seatId)
        {
            cmd = "room_leave";
            @params = new RoomLeaveParam() {
                roomId = roomId,
                tableId = tableId,
                seatId = seatId
            };
        }
    }

    public class RoomLeaveParam : CmdParamBase
    {
        public int roomId;
        public long tableId;
        public int seatId;

        public RoomLeaveParam()
        {
            // Unlike most commands here, action repeats the command name.
            action = "room_leave";
        }
    }
}
