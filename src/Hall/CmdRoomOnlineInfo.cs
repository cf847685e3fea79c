/*
 * Parses the "room_online_info" reply into three counts and a room list, reading each key only
 * when present, so missing keys keep their 0 or empty defaults.
 */
using System.Collections.Generic;
using Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Hall
{
	public class RoomOnlineInfoResult : MsgResultBase
	{
		public static string Cmd = "room_online_info";
		public static string Action = "";

		public int free_count = 0;
		public int high_count = 0;
		public int match_count = 0;
		public List<RoomOnlineInfoRoom> rooms = new List<RoomOnlineInfoRoom>();

		public override void ParseResult(string json)
		{
			base.ParseResult(json);
			if (JsonResult["free_count"] != null)
			{
				// int.Parse on the string form accepts 15 or "15"; a non-integer value throws.
				free_count = int.Parse(JsonResult["free_count"].ToString());
			}

			if (JsonResult["high_count"] != null)
			{
				high_count = int.Parse(JsonResult["high_count"].ToString());
			}

			if (JsonResult["match_count"] != null)
			{
				match_count = int.Parse(JsonResult["match_count"].ToString());
			}

			if (JsonResult["rooms"] != null)
			{
				rooms = JsonConvert.DeserializeObject<List<RoomOnlineInfoRoom>>(JsonResult["rooms"]
					.ToString());
			}
		}
	}

	/// <summary>
	/// With no fields, rooms records only how many entries the reply held.
	/// </summary>
	public class RoomOnlineInfoRoom
	{
	}
}
