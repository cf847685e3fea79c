/*
 * Builds the room_list request, which sends no parameters and an empty action.
 */
using Core;

namespace Hall
{
    public class RoomListCmd : CmdBase
    {
        public RoomListCmd()
        {
            cmd = "room_list";
            @params = new RoomListParam();
        }
    }

    public class RoomListParam : CmdParamBase
    {
        public RoomListParam()
        {
            action = "";
        }
    }
}
