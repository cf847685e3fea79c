/*
 * Turns each row of ct_grow_help_new into a GrowHelpTable and keeps the results in a static list
 * in table order. Slash-separated cells are split into string, int and float lists by the three
 * converter methods. GetGrowHelpTable then scans the list linearly by activity id, returns the
 * earliest matching entry, and logs and returns null when none matches. LoadData adds to the list
 * without emptying it first.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Fish
{
    public partial class Config
    {
        public partial class CfgGrowHelpNew
        {
            //lookup
            public static List<GrowHelpTable> _growHelpTables = new List<GrowHelpTable>(100);

            //table info
            public class GrowHelpTable
            {
                public string ActivityId;
                public string BigTitleName;
                public string SmallTitleName;
                public string FishDockIconName;
                public string TicketName;

                /// <summary>
                /// Each list field below holds one element per slash-separated piece of its cell;
                /// the converter methods decide what blank or malformed cells do.
                /// </summary>
                public List<string> TabPrefabNames;
                public List<string> TabNames;
                public List<string> BossNames;
                public List<string> LotteryBossAtlas;
                public List<string> DropBossAtlas;
                public List<string> TicketAtlas;
                public List<string> TabRedDotKey;
                public List<int> DropBossGoCatchRoomId;
                /// <summary>
                /// Float lists are parsed with the invariant culture, so "1.5/-20/0.8" gives [1.5,
                /// -20, 0.8] whatever the device locale.
                /// </summary>
                public List<float> LotteryBossPosAndScale;
                public List<float> LotteryBossNamePos;
                public List<float> TaskBossPosAndScale;
                public List<float> TaskBossNamePos;
                public List<float> CheckBossPosAmdScale;
                public List<float> DropBossPosAndScale;
                public List<float> DropBossNamePos;
            }

            //load bytes data
            public static void LoadData()
            {
                if (null == _growHelpTables)
                    _growHelpTables = new List<GrowHelpTable>(100);

                var table = LoadRawTable("ct_grow_help_new", "Config");
                foreach (var item in table)
                {
                    var row = item.Value;
                    var growHelpTable = new GrowHelpTable();
                    growHelpTable.ActivityId = row["ActivityId"];
                    growHelpTable.BigTitleName = row["BigTitleName"];
                    growHelpTable.SmallTitleName = row["SmallTitleName"];
                    growHelpTable.FishDockIconName = row["FishDockIcon"];
                    growHelpTable.TicketName = row["TicketName"];

                    growHelpTable.TabPrefabNames = StringToStringList(row["TabPrefabNames"], '/');
                    growHelpTable.TabNames = StringToStringList(row["TabNames"], '/');
                    growHelpTable.BossNames = StringToStringList(row["BossNames"], '/');
                    growHelpTable.LotteryBossAtlas = StringToStringList(row["LotteryBossAtlas"], '/');
                    growHelpTable.DropBossAtlas = StringToStringList(row["DropBossAtlas"], '/');
                    growHelpTable.TicketAtlas = StringToStringList(row["TicketAtlas"], '/');
                    growHelpTable.TabRedDotKey = StringToStringList(row["TabRedDotKey"], '/');
                    // Room ids go through int.Parse, so every piece must be an integer; an empty
                    // cell throws.
                    growHelpTable.DropBossGoCatchRoomId = StringToIntList(row["DropBossGoCatchRoomId"], '/');
                    growHelpTable.LotteryBossPosAndScale = StringToFloatList(row["LotteryBossPosAndScale"], '/');
                    growHelpTable.LotteryBossNamePos = StringToFloatList(row["LotteryBossNamePos"], '/');
                    growHelpTable.TaskBossPosAndScale = StringToFloatList(row["TaskBossPosAndScale"], '/');
                    growHelpTable.TaskBossNamePos = StringToFloatList(row["TaskBossNamePos"], '/');
                    // The field is spelled CheckBossPosAmdScale while the column read is
                    // CheckBossPosAndScale, so search for both spellings when changing this value.
                    growHelpTable.CheckBossPosAmdScale = StringToFloatList(row["CheckBossPosAndScale"], '/');
                    growHelpTable.DropBossPosAndScale = StringToFloatList(row["DropBossPosAndScale"], '/');
                    growHelpTable.DropBossNamePos = StringToFloatList(row["DropBossNamePos"], '/');

                    _growHelpTables.Add(growHelpTable);
                }
            }

            /// <summary>
            /// Splits on the separator and copies the pieces as they are. Empty pieces are kept, so
            /// "a//b" gives ["a", "", "b"], and an empty cell gives a one-element list holding "".
            /// A null cell throws.
            /// </summary>
            public static List<string> StringToStringList(string str, char separator)
            {
                var list = new List<string>();
                var strArray = str.Split(separator);
                foreach(var item in strArray)
                {
                    list.Add(item);
                }
                return list;
            }

            public static GrowHelpTable GetGrowHelpTable(string activityID)
            {
                for(int i = 0; i < _growHelpTables.Count; i++)
                {
                    var growHelpTable = _growHelpTables[i];
                    // String == is ordinal and case-sensitive, so "A1" does not match "a1".
                    if (growHelpTable.ActivityId == activityID)
                        return growHelpTable;
                }

                // Logs at normal level rather than as an error, then returns null, which callers
                // must handle.
                Debug.Log("Not found GrowHelpNew table : " + activityID);
                return null;
            }

            /// <summary>
            /// Each piece goes through float.Parse with the invariant culture, so a dot is the
            /// decimal mark. An empty cell yields one empty piece and throws FormatException, as
            /// does a trailing slash.
            /// </summary>
            public static List<float> StringToFloatList(string str, char separator)
            {
                var list = new List<float>();
                var strArray = str.Split(separator);
                foreach (var item in strArray)
                {
                    list.Add(float.Parse(item, CultureInfo.InvariantCulture));
                }
                return list;
            }


            public static List<int> StringToIntList(string str, char separator)
            {
                var list = new List<int>();
                var strArray = str.Split(separator);
                
                foreach (var item in strArray)
                {
                    // int.Parse uses the current culture here; an empty cell or "1//2" throws
                    // FormatException.
                    list.Add(int.Parse(item));
                }
                return list;
            }
        }
    }
}
