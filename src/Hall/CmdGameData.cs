/*
 * Parses the "game_data" reply: the gdata object becomes a GameDataRoot holding a head image URL
 * and a string-keyed dictionary of per-game records. If gdata is absent, the empty default root
 * stays.
 */
using System.Collections.Generic;
using Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class GameDataResult : MsgResultBase
    {
        public static string Cmd = "game_data";
        public static string Action = "";
        public GameDataRoot gdata = new GameDataRoot();

        public override void ParseResult(string json)
        {
            base.ParseResult(json);

            if (JsonResult["gdata"] != null)
            {
                gdata = JsonConvert.DeserializeObject<GameDataRoot>(JsonResult["gdata"].ToString());
            }
        }
    }

    public class GameDataRoot
    {
        public string headUrl = "";
        /// <summary>
        /// Json.NET fills this from a JSON object, one entry per property name.
        /// </summary>
        public Dictionary<string, GameData > dashifen = new Dictionary<string, GameData>();
    }

    public class GameData
    {
        public string name = "";
        public string pic = "";
        public string title = "";
        public string des = "";
        public int skillscore = 0;
        public int level = 0;
        public int score = 0;
        public int grade = 0;
        public int premaxscore = 0;
        public int curmaxscore = 0;
        /// <summary>
        /// Every numeric field defaults to 0 when its key is absent.
        /// </summary>
        public int index = 0;
    }
}
