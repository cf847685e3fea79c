/*
 * Parses the "update_notify" reply; ParseResult fills only changes, from the "changes" array, and
 * keeps the empty array when the key is absent.
 */
using Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Hall
{
	public class UpdateNotifyResult : MsgResultBase
	{
		public static string Cmd = "update_notify";
		public static string Action = "";
		public string[] changes = Array.Empty<string>();
		public int gameId;
		public int userId;

		public override void ParseResult(string json)
		{
			base.ParseResult(json);
			if (JsonResult["changes"] != null)
			{
				changes = JsonConvert.DeserializeObject<String[]>(
					JsonResult["changes"].ToString());
			}
		}
	}
}
