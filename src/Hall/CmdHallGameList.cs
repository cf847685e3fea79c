/*
 * Requests the hall game list with the stored author code and user id, and parses the reply into
 * games with their current version data, pages of nodes, inner games and a quick-start type. Both
 * request parameters are read from LoginModel.currentSDKInfo at construction, so the SDK login
 * must have succeeded first.
 */
using System;
using Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Hall
{
	public class HallGameListCmd : CmdBase
	{
		public HallGameListCmd()
		{
			cmd = "hall_game_list";
			@params = new HallGameListParam();
		}
	}

	public class HallGameListParam : CmdParamBase
	{
		public string authorCode = LoginModel.Instance.currentSDKInfo.authorCode;

		public HallGameListParam()
		{
			userId = LoginModel.Instance.currentSDKInfo.userId;
		}
	}

	public class HallGameListResult : MsgResultBase
	{
		public static string Cmd = "hall_game_list";
		public static string Action = "";

		public GameInfo[] games;
		public HallPageInfo[] pages;
		public HallInnerGameInfo[] innerGames;
		public int quickStartType;
		
		public override void ParseResult(string json)
		{
			base.ParseResult(json);
			// Unlike most results here, the four keys are read without presence checks, so the
			// reply must contain all of them.
			games = JsonConvert.DeserializeObject<GameInfo[]>(JsonResult["games"].ToString());
			pages = JsonConvert.DeserializeObject<HallPageInfo[]>(JsonResult["pages"].ToString());
			innerGames = JsonConvert.DeserializeObject<HallInnerGameInfo[]>(JsonResult["innerGames"].ToString());
			// The value goes through its string form, so 2 and "2" both parse to 2.
			quickStartType = int.Parse(JsonResult["quickStartType"].ToString());
		}
	}

	public class GameInfo
	{
		public int gameId;
		public string gameMark;
		public string[] description;
		public GameVersion currentVer;
	}

	public class GameVersion
	{
		public int hall_min_required;
		public string md5;
		public string size;
		public string url;
		public string ver;
		public string[] changelogs;
	}

	public class HallPageInfo
	{
		public HallPageNode[] nodes;
	}

	public class HallPageNode
	{
		public string type;
		public HallPageNodeParam @params;
	}

	public class HallPageNodeParam
	{
		public int gameId;
		public string iconUrl;
		public string gameName;
		public string nameUrl;
		public string defaultRes;
		public string version;
		public int vipLevel;
		public HallPageNodePluginParam pluginParams;
		public string quitAlertName;
	}

	public class HallPageNodePluginParam
	{
		public int gameType;
		public int matchIndex;
	}

	/// <summary>
	/// Has no fields, so each inner game deserializes to an empty object and only the array length
	/// carries information.
	/// </summary>
	public class HallInnerGameInfo
	{
	}
}
