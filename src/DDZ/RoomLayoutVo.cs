/*
 * Adds a play mode to BaseSendActionVo, along with the room id and mix id it comes from.
 */
using UnityEngine;

namespace DDZ
{
	public class RoomLayoutVo : BaseSendActionVo
	{
		public string playMode { get; set; }
		public int fromRoomId { get; set; }
		public string fromMixId { get; set; }
	}
}
