/*
 * Holds the parsed game configuration: instance dictionaries that map ids to typed row classes, a
 * static singleton that owns them, and nested static Cfg classes that each load and look up one or
 * two tables. Every Cfg loader asks Config.LoadRawTable for a named table with the "Config"
 * argument and walks its rows. It converts string columns with int.Parse, long.Parse or
 * StringConvert.StringToValue, then stores the new objects in public static collections. The
 * getters only read those collections, so a loader has to run before its getter finds anything;
 * until then the null-returning getters give null. Reloading differs by class: the first four Cfg
 * loaders clear a collection first, while the two CfgArtifactComing loaders overwrite by key and
 * keep entries a new table lacks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.WebSockets;
using FMODUnity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UniFramework.Event;
using UnityEngine;
using YooAsset;
using Debug = UnityEngine.Debug;
using UniFramework.Utility;

namespace Fish
{
    public partial class Config
    {
        //////////////////private properties//////////////////
        //成就
        private Dictionary<string, ConfigAchievement> achievementCareer = new Dictionary<string, ConfigAchievement>();
        /// <summary>
        /// Keyed by string because ConfigAchievement.id is a string. Career, fish and activity
        /// achievements sit in three separate maps of the same row type, so one id can appear in
        /// more than one of them.
        /// </summary>
        private Dictionary<string, ConfigAchievement> achievementFish = new Dictionary<string, ConfigAchievement>();

        private Dictionary<string, ConfigAchievement> achievementActivity = new Dictionary<string, ConfigAchievement>();

        //巨兽排行榜奖励配置
        private Dictionary<int, BigMonsterReward> bigMonsterRewards = new Dictionary<int, BigMonsterReward>();

        /// <summary>
        /// Public, unlike most neighbouring tables, so other classes can read and modify it
        /// directly; its int key has the same type as ConfigBlendShaderInfo.shaderId.
        /// </summary>
        public Dictionary<int, ConfigBlendShaderInfo> BlendshaderDic = new Dictionary<int, ConfigBlendShaderInfo>();

        //巨兽配置
        private Dictionary<int, ConfigBossEffect> configBossEffectDic = new Dictionary<int, ConfigBossEffect>();
        private Dictionary<int, Cannon> cfgCannons = new Dictionary<int, Cannon>();
        private Dictionary<int, Cannon> cannons = new Dictionary<int, Cannon>();
        /// <summary>
        /// Created with room for 1000 entries, so it can grow to that size without the dictionary
        /// resizing; the other maps start at default capacity.
        /// </summary>
        private Dictionary<int, int> _itemID2CannonIDCaches = new Dictionary<int, int>(1000);
        private Dictionary<int, CannonEffect> cannonEffects = new Dictionary<int, CannonEffect>();
        private Dictionary<int, CannonMethod> cannonMethods = new Dictionary<int, CannonMethod>();
        private Dictionary<int, CannonSpeciality> cannonSpeciality = new Dictionary<int, CannonSpeciality>();

        //卡牌系统
        private Dictionary<int, ConfigCardSysInfo> configCardSysInfo = new Dictionary<int, ConfigCardSysInfo>();
        private Dictionary<int, ConfigCardSys> configCardSys = new Dictionary<int, ConfigCardSys>();
        private Dictionary<int, ConfigCompetition> competition = new Dictionary<int, ConfigCompetition>();
        //每日骰宝任务
        private Dictionary<int, DailyQuest> DailyQuests = new Dictionary<int, DailyQuest>();
        //骰宝奖励
        private Dictionary<int, DailyQuestLucky> DailyQuestLuckys = new Dictionary<int, DailyQuestLucky>();
        //骰宝活跃度
        private Dictionary<int, DailyQuestReward> DailyQuestRewards = new Dictionary<int, DailyQuestReward>();
        //端午任务
        private Dictionary<int, DuanWuTask> DuanWuTasks = new Dictionary<int, DuanWuTask>();

        private Dictionary<int, ConfigEggTips> configEggTips = new Dictionary<int, ConfigEggTips>();
        private Dictionary<int, Emoji> emojis = new Dictionary<int, Emoji>();
        private Dictionary<int, ConfigExperssion> experssion = new Dictionary<int, ConfigExperssion>();
        /// <summary>
        /// Inside Config the name Fish resolves to the nested Config.Fish row class, not to the
        /// enclosing Fish namespace, because C# searches the containing type's members first.
        /// </summary>
        private Dictionary<int, Fish> fishes = new Dictionary<int, Fish>();

        private Dictionary<int, FishFrame> fishFrames = new Dictionary<int, FishFrame>();

        //锻造
        private Dictionary<int, Forge> forges = new Dictionary<int, Forge>();
        private Dictionary<int, int> fragmentMap = new Dictionary<int, int>();

        //引导相关
        private Dictionary<int, ConfigGuideInfo> guideInfoDic = new Dictionary<int, ConfigGuideInfo>();
        private Dictionary<int, Item> items = new Dictionary<int, Item>();

        private Dictionary<int, ItemBoxTable> itemBoxTables = new Dictionary<int, ItemBoxTable>();

        private Dictionary<int, ItemFragmentTable> itemFragmentTables = new Dictionary<int, ItemFragmentTable>();

        private Dictionary<int, int> itemIDMapFragmentIDCache = new Dictionary<int, int>();
        private Dictionary<int, ItemTable> itemsTables = new Dictionary<int, ItemTable>();
        private Dictionary<string, string> strs = new Dictionary<string, string>();

        //龙珠抽奖
        private Dictionary<int, Lottery> lotterys = new Dictionary<int, Lottery>();

        private Dictionary<int, LotteryUnion> lotteryUnions = new Dictionary<int, LotteryUnion>();

        //vip对应的对手赛配置信息
        private Dictionary<int, ConfigMatchTask> matchTask = new Dictionary<int, ConfigMatchTask>();
        //圣诞节跑马灯奖励配置
        private Dictionary<int, MerryChristmas> DictMerryChristmas = new Dictionary<int, MerryChristmas>();
        //圣诞节榜奖励配置
        private Dictionary<int, MerryChristmasRanking> DictMerryChristmasRanking = new Dictionary<int, MerryChristmasRanking>();
        //圣诞节任务奖励配置
        private Dictionary<int, MerryChristmasTask> DictMerryChristmasTask = new Dictionary<int, MerryChristmasTask>();
        //圣诞节提示配置
        private Dictionary<int, MerryChristmasTips> DictMerryChristmasTips = new Dictionary<int, MerryChristmasTips>();

        //mini小游戏
        private Dictionary<int, ConfigMiniGame1> miniGames1 = new Dictionary<int, ConfigMiniGame1>();
        private Dictionary<int, ConfigMiniGame2> miniGames2 = new Dictionary<int, ConfigMiniGame2>();
        private Dictionary<int, MoneyTree> moneyTree = new Dictionary<int, MoneyTree>();
        private Dictionary<int, ConfigMonopoly> configMonopolyDic = new Dictionary<int, ConfigMonopoly>();

        //每日分享任务
        private Dictionary<int, NewShare> NewShares = new Dictionary<int, NewShare>();
        private Dictionary<int, NewbieTaskConfig> newbieTaskConfig = new Dictionary<int, NewbieTaskConfig>();

        //炮台阶级信息
        private Dictionary<int, Paotai> paotais = new Dictionary<int, Paotai>();
        /// <summary>
        /// Stores raw Newtonsoft JToken values instead of typed rows, so each reader converts the
        /// token it fetches by string key.
        /// </summary>
        private Dictionary<string, JToken> publicConfigers = new Dictionary<string, JToken>();

        //免费炮台挑战配置
        private Dictionary<int, RebateTask> rebateTasks = new Dictionary<int, RebateTask>();
        private Dictionary<string, ConfigScene> scene = new Dictionary<string, ConfigScene>();
        private Dictionary<int, ConfigSeries> configSeriesDic = new Dictionary<int, ConfigSeries>();
        private Dictionary<int, ConfigShop> storeConfigs = new Dictionary<int, ConfigShop>();
        private Dictionary<int, Skill> skills = new Dictionary<int, Skill>();

        //product
        private Dictionary<string, ProductConf> products = new Dictionary<string, ProductConf>();
        private Dictionary<string, ProductConf3> products3 = new Dictionary<string, ProductConf3>();

        //转盘配置
        private Dictionary<int, ConfigTurnTable> turnTable = new Dictionary<int, ConfigTurnTable>();
        private Dictionary<int, UserLvel> userLvels = new Dictionary<int, UserLvel>();
        private Dictionary<int, UserName> userNames = new Dictionary<int, UserName>();
        /// <summary>
        /// Public, like BlendshaderDic, so it can be read or replaced from outside Config.
        /// </summary>
        public Dictionary<int, Weapon> weapons = new Dictionary<int, Weapon>();

        private Dictionary<int, WeaponForge> weaponForges = new Dictionary<int, WeaponForge>();

        private Dictionary<int, WeaponUnlock> weaponUnlocks = new Dictionary<int, WeaponUnlock>();
        private Dictionary<int, ConfigWing> configWingsDic = new Dictionary<int, ConfigWing>();
        //////////////////private properties//////////////////

        //巨兽boos：鱼id对应配置的转换
        private static Dictionary<int, int> bossIdMap = new Dictionary<int, int>();

        /// <summary>
        /// Single shared Config created during type initialization; the instance dictionaries above
        /// belong to this object, while bossIdMap and the collections of the nested Cfg classes are
        /// static and exist once regardless of instances.
        /// </summary>
        public static Config inst = new Config();

        /// <summary>
        /// Every field is a string, including id and target, so any numeric use of them needs
        /// parsing by the reader.
        /// </summary>
        public class ConfigAchievement
        {
            public string id;
            public string sub_title;
            public string title;
            public string desc;
            public string target;
        }

        /// <summary>
        /// Describes the prize for one rank as up to three reward slots; the _1, _2 and _3 suffixes
        /// group each slot's type, icon name and number.
        /// </summary>
        public class BigMonsterReward
        {
            public int rank;
            public int reward_type_1;
            public string reward_icon_1;
            public int reward_number_1;
            public int reward_type_2;
            public string reward_icon_2;
            public int reward_number_2;
            public int reward_type_3;
            public string reward_icon_3;
            public int reward_number_3;
        }

        /// <summary>
        /// Shader parameters are held in three separate arrays, and nothing in this class checks
        /// that their lengths match.
        /// </summary>
        public class ConfigBlendShaderInfo
        {
            public int shaderId;
            public string shaderName;
            public string[] paramsname;
            public string[] paramsvalue;
            public int[] type;
        }

        /// <summary>
        /// Timings are floats and come in pairs of a plain field and an extend-prefixed twin, for
        /// example roundTime and extendRoundTime.
        /// </summary>
        public class ConfigBossEffect
        {
            public int fishId;
            public float roundTime;
            public float extendRoundTime;
            public float explodeTime; //爆炸时间
            public float extendExplodeTime; //非爆炸开始时间
            public float explodeFishDieDelayTime;
            public float extendExplodeFishDieDelayTime;
            public string effectPrefab;
            public string explodePrefab;
            public string carrierPrefab;
            public string carrierBallPrefab;
            public string extendEffectPrefab;
            /// <summary>
            /// Starts as an empty list rather than null, so a boss with no drop ids can be iterated
            /// without a null check unless something replaces the list.
            /// </summary>
            public List<int> dropItemId = new List<int>();
            public string screenEdgeEffect;
        }

        /// <summary>
        /// Mixes fixed columns with fields such as unlocked and curLevel, which are plain mutable
        /// fields; every holder of the same Cannon reference sees changes made to them.
        /// </summary>
        public class Cannon
        {
            /// <summary>
            /// Within Cannon the name Item means this nested pair of item id and count, not
            /// Config.Item, which the items dictionary uses.
            /// </summary>
            public class Item
            {
                public int itemId;
                public int count;
            }

            public int cannonId;
            public bool unlocked;
            public int maxLevel;
            public int curLevel;
            public int series;
            public int series_icon;
            public string name;
            public int quality;
            public int tag;
            public float width;
            public int frag_id;
            public int series_id;
            public int item_id;
            public int now_open;
            public int isLaserFury;
            public int[] style;
            public int[] fire;
            public int[] fury;
            public string[] fireAudio;
            public string[] furyAudio;
            /// <summary>
            /// Each list entry is an int array whose length this class does not fix.
            /// </summary>
            public List<int[]> effect;
            public List<int[]> speciality;
            /// <summary>
            /// One Item array per list entry, so a single entry can demand several different items,
            /// each with its own count.
            /// </summary>
            public List<Item[]> material;
            public int[] method;
        }

        public class CannonEffect
        {
            public int id;
            public string name;
            public string icon;
            public string detail;
            public string desc;
        }

        public class CannonMethod
        {
            public int id;
            public string icon;
            public string desc;
            public int action;
        }

        public class CannonSpeciality
        {
            public int id;
            public string name;
            public string icon;
            public string desc;
            /// <summary>
            /// List of level and percent pairs; nothing here sorts or validates them.
            /// </summary>
            public List<CannonSpecialityLevel> levels;
        }

        public class CannonSpecialityLevel
        {
            public int level;
            public int percent;
        }

        public class ConfigCardSysInfo
        {
            public int season_ver;
            public int groups_num;
            public int season_reward;
            public int type;
        }

        public class ConfigCardSys
        {
            public int card_id;
            public int card_star;
            public int card_type;
            public string card_icon;
            public string card_name;
            public string card_description;
        }

        /// <summary>
        /// Start, end and sign-up times stay raw strings, so any time comparison needs parsing by
        /// the reader; reward amounts are long, so they can exceed the int range.
        /// </summary>
        public class ConfigCompetition
        {
            public int competition_id;
            public int competition_type;
            public string competition_starttime;
            public string competition_endtime;
            public string competition_signuptime;
            public int competition_ticket;
            public int competition_length;
            public int competition_bullet_number;
            public int dailygoal_1;
            public int reward_1_type;
            public long reward_1_number;
            public int dailygoal_2;
            public int reward_2_type;
            public long reward_2_number;
        }

        public class DailyQuest
        {
            public int quest_id;
            public string quest_description;
            public int quest_activevalue;
            public int quest_goal;
            public int quest_available;
            public string quest_icon;
            public int active_value;
        }

        public class DailyQuestLucky
        {
            public int position_id;
            public int item_id;
            /// <summary>
            /// number is long, so counts beyond the int range fit; probability is an int with no
            /// range check here.
            /// </summary>
            public long number;
            public int probability;
            public float icon_scale;
            public string icon;
        }

        public class DailyQuestReward
        {
            public int reward_lvl;
            public int active_value;
            public int reward1_type;
            public long reward1_number;
            public long reward2_number;
            public string reward1_icon;
            public int reward2_type;
            public string reward2_icon;
        }
        public class DuanWuTask
        {
            public int task_id;
            public string task_description;
            public int task_viplimit;
            public int task_goal;
            public int task_weaponlvl;
            public int reward;
            public long reward_number;
            public string reward_icon;
        }

        public class ConfigEggTips
        {
            public int index;
            public int item;
        }

        public class Emoji
        {
            public int itemId;
            public string spineName;
            public string dirName;
            public float playTime;
        }

        public class ConfigExperssion
        {
            public int expression_id;
            public int expression_type;
            public int increase_othercharm;
            public int increase_owncharm;
            public int expression_cost;
            public string expression_icon;
            public string expression_text;
        }

        public class Fish
        {
            public int fishResId;
            public string fishName;
            public int fishType;
            public int score;
            public float fishValue; //损耗价值(基本在0, 1之间)
            public int[] moneyEffect;
            public int[] dieEffect;//爆金币表现
            public int[] scoreMultiples;
            public float priority;//优先级
            public float effectPriority;//特效播放优先级
        }

        public class FishFrame
        {
            public int fishResId;
            public int[] normalFrames; //正常帧率序列 (16*20)
            public float normalDelay;
            public float fastDelay;
            public int[] catchFrames; //捕获后帧率序列 (16*20)
            public float catchDelay;
        }

        public class Forge
        {
            public int current_weapon;
            public int weapon_unlock;
            public int weapon_lvl;
            public int diamond;
            public int purplecrystal;
            public int bluecrystal;
            public int yellowcrystal;
            public int redcrystal;
            public int rawcrystal;
            public int eldstone;
            public int score_multiple;
        }

        public class ConfigGuideInfo
        {
            public int guideId;
            public int isShowBG;
            public string guideText;
            public int dialogDir;
            public float delayTime;
            public int showFinger;
            public string startEvent;
            public int showType;
            public int maskType;
            public int clickType;
            public string clickEvent;
            public int nextId;
            public int isShowText;
        }

        //3rd签到Cfg
        public class Cfg3rdCheckIn
        {
            /// <summary>
            /// Fills _passDatas from the table the caller names, unlike the other loaders, which
            /// hard-code theirs. Each row becomes one PassData: level goes through int.Parse and is
            /// widened into the long Index, and n_count and e_count1 go through long.Parse. A
            /// non-numeric or empty numeric cell throws FormatException and ends the loop, leaving
            /// only the rows read so far.
            /// </summary>
            public static void LoadData(string tableName)
            {
                var dataSource = Config.LoadRawTable(tableName, "Config");
                // Recreates the list if outside code set the public static field to null, so Clear
                // below has an object to work on.
                if(_passDatas == null)
                    _passDatas = new List<PassData>();
                // Clearing first makes a second call replace the old rows instead of appending to
                // them.
                _passDatas.Clear();
                
                foreach (var data in dataSource)
                {
                    var info = data.Value;
                    PassData newData = new PassData();
                    newData.Index = int.Parse(info["level"]);
                    newData.Date = info["day"];
                    // Item ids stay strings while counts are parsed, so callers compare these ids
                    // as text.
                    newData.NItemId = info["n_item"];
                    newData.NItemCount = long.Parse(info["n_count"]);
                    newData.EItemId = info["e_item1"];
                    newData.EItemCount = long.Parse(info["e_count1"]);
                    _passDatas.Add(newData);
                }
            }

            /// <summary>
            /// Linear scan in load order that returns the first row whose Index equals index, or
            /// null when none matches or LoadData has not run. With rows of level 1, 2 and 2,
            /// GetCheckInInfo(2) gives the earlier level-2 row. The int argument is widened to long
            /// for the comparison.
            /// </summary>
            public static PassData GetCheckInInfo(int index)
            {
                for (int i = 0; i < _passDatas.Count; i++)
                {
                    PassData t = _passDatas[i];
                    if (t.Index == index)
                    {
                        return t;
                    }
                }
                return null;
            }

            /// <summary>
            /// Public and static, so every caller shares one list and outside code can change or
            /// replace it between loads.
            /// </summary>
            public static List<PassData> _passDatas = new List<PassData>();
            public class PassData
            {
                public long Index;
                public string Date;
                public string NItemId;
                public long NItemCount;
                public string EItemId;
                public long EItemCount;
            }
        }

        //成就奖励Cfg
        public class CfgAchievementRewards
        {
            /// <summary>
            /// Reads ct_achievement_rewards_new into _decorationTables, one RewardsData per row. Id
            /// and Total go through long.Parse and AchievementPoint through int.Parse, and RewardId
            /// is parsed from the icon column. Any unparsable number throws FormatException
            /// mid-load, leaving the rows parsed so far.
            /// </summary>
            public static void LoadData()
            {
                var dataSource = Config.LoadRawTable("ct_achievement_rewards_new", "Config");
                if(_decorationTables == null)
                    _decorationTables = new List<RewardsData>();
                // Cleared before filling, so a reload replaces rows rather than duplicating them.
                _decorationTables.Clear();
                
                foreach (var data in dataSource)
                {
                    var info = data.Value;
                    RewardsData newData = new RewardsData();
                    newData.Id = long.Parse(info["id"]);
                    newData.Total = long.Parse(info["total"]);
                    newData.RewardId = int.Parse(info["icon"]);
                    newData.AchievementPoint = int.Parse(info["achievement_point"]);
                    newData.Secondary = info["secondary"];
                    _decorationTables.Add(newData);
                }
            }

            /// <summary>
            /// Scans rows in load order and returns the first whose Id equals achievementId, or
            /// null; later rows with the same Id are never returned. Cost grows with table size
            /// because no index is kept.
            /// </summary>
            public static RewardsData GetAchievementsInfo(long achievementId)
            {
                for (int i = 0; i < _decorationTables.Count; i++)
                {
                    RewardsData t = _decorationTables[i];
                    if (t.Id == achievementId)
                    {
                        return t;
                    }
                }
                return null;
            }

            public static List<RewardsData> _decorationTables = new List<RewardsData>();
            public class RewardsData
            {
                public long Id;
                public string Secondary;
                public long Total;
                public int RewardId;
                public long Count;
                public int AchievementPoint;
            }
        }

        //成就阶段性奖励Cfg
        public class CfgAchievementStageReward
        {
            /// <summary>
            /// Reads ct_achievement_stage_reward into two indexes: _stageInfoDic maps each stage id
            /// to its row, and _groups maps the type2 column to that group's stage ids in table
            /// order. Rows (id 1, type2 5), (id 2, type2 5) and (id 3, type2 7) give _groups[5] =
            /// [1, 2] and _groups[7] = [3].
            /// </summary>
            public static void LoadData()
            {
                var dataSource = Config.LoadRawTable("ct_achievement_stage_reward", "Config");
                if(_stageInfoDic == null)
                    _stageInfoDic = new Dictionary<int, StageData>();
                _stageInfoDic.Clear();
                if(_groups == null)
                    _groups = new Dictionary<int, List<int>>();
                
                foreach (var data in dataSource)
                {
                    var info = data.Value;
                    StageData newData = new StageData();
                    newData.ID = int.Parse(info["id"]);
                    newData.GroupID = int.Parse(info["type2"]);
                    // IsLast is true only when the big column parses to exactly 1; 0, 2 or any
                    // other number gives false.
                    newData.IsLast = int.Parse(info["big"]) == 1;
                    newData.Total = long.Parse(info["total"]);
                    newData.ItemId = int.Parse(info["reward_id"]);
                    newData.Count = long.Parse(info["count"]);
                    if (_groups.ContainsKey(newData.GroupID))
                    {
                        _groups[newData.GroupID].Add(newData.ID);
                    }
                    else
                    {
                        // A new group starts with room for four ids and the current id as its
                        // first member.
                        List<int> randomIndex = new(4);
                        randomIndex.Add(newData.ID);
                        _groups[newData.GroupID] = randomIndex;
                    }
                    
                    // Add throws ArgumentException on a repeated id, which ends the load; by then
                    // that id has already been appended to its group list.
                    _stageInfoDic.Add(newData.ID, newData);
                }
            }

            /// <summary>
            /// Returns the stage row for id, or null when the id is unknown or nothing has been
            /// loaded.
            /// </summary>
            public static StageData GetStageInfo(int id)
            {
                if (_stageInfoDic.ContainsKey(id))
                {
                    return _stageInfoDic[id];
                }
                return null;
            }

            /// <summary>
            /// Returns the stored list itself, so a caller that changes it alters the cached group.
            /// An unknown groupId yields a new list holding the single value 0 instead of null or
            /// an empty list: with no group 99, GetGroupInfo(99) gives a fresh [0] on each call.
            /// </summary>
            public static List<int> GetGroupInfo(int groupId)
            {
                if (_groups.ContainsKey(groupId))
                {
                    return _groups[groupId];
                }

                var list = new List<int>();
                list.Add(0);
                return list;
            }

            /// <summary>
            /// Public static, so all callers share these maps and outside code can change them.
            /// </summary>
            public static Dictionary<int, StageData> _stageInfoDic = new Dictionary<int, StageData>();
            public static Dictionary<int, List<int>> _groups = new Dictionary<int, List<int>>();
            public class StageData
            {
                public int GroupID;
                public int ID;
                public int ItemId;
                public long Count;
                public bool IsLast;
                public long Total;
            }
        }

        //周年庆小游戏表
        public class CfgAnniversaryGame
        {
            /// <summary>
            /// Reads ct_anniversary_game into _miniGameData keyed by the mini_game_server_key
            /// column. Every column stays a string except itemId, which goes through int.Parse. Add
            /// throws ArgumentException if two rows share a key, stopping the load.
            /// </summary>
            public static void LoadData()
            {
                var dataSource = Config.LoadRawTable("ct_anniversary_game", "Config");
                if(_miniGameData == null)
                    _miniGameData = new Dictionary<string, ConfigData>();
                // Cleared before filling, so a reload replaces every entry.
                _miniGameData.Clear();
                
                foreach (var data in dataSource)
                {
                    var info = data.Value;
                    ConfigData newData = new ConfigData();
                    newData.Key = info["mini_game_server_key"];
                    newData.Icon = info["icon"];
                    newData.Tips = info["tips"];
                    newData.Name = info["name"];
                    newData.Desc = info["desc"];
                    newData.Bgm = info["bgm"];
                    newData.FestivalBgm = info["festival_bgm"];
                    newData.ItemId = int.Parse(info["itemId"]);
                    newData.Anni4EnterIcon = info["anni4_enter_icon"];
                    _miniGameData.Add(newData.Key, newData);
                }
            }

            /// <summary>
            /// Dictionary lookup by the server key; returns null for an unknown key or before
            /// loading. A null key makes ContainsKey throw ArgumentNullException.
            /// </summary>
            public static ConfigData GetMiniGameInfo(string key)
            {
                if (_miniGameData.ContainsKey(key))
                {
                    return _miniGameData[key];
                }
                return null;
            }

            public static Dictionary<string, ConfigData> _miniGameData = new Dictionary<string, ConfigData>();
            public class ConfigData
            {
                public string Key;
                public string Icon;
                public string Tips;
                public string Name;
                public string Desc;
                public int ItemId;
                public string Bgm;
                public string FestivalBgm;
                public string Anni4EnterIcon;
            }
        }
        /// <summary>
        /// 神器装备相关UI表现
        /// </summary>
        public class CfgArtifactComing
        {
            public class ArtifactComingUI
            {
                // itemId
                public int ItemId;             
                // 主图集
                public string AtlasBundleName;
                // 主prefab
                public string PrefabBundleName;
                // 大头像
                public string FacePrefab;
                // 收集界面神器图片
                public string DockIconLobbyImg;
                // 收集界面炮塔图片
                public string DockIconFishImg;
                /// <summary>
                /// Parsed from the access_method column by splitting on '|', so "2|5" becomes [2,
                /// 5].
                /// </summary>
                public List<int> AccessMethodList;
                /// <summary>
                /// Read from choose_report with StringConvert.StringToValue&lt;int&gt; rather than
                /// int.Parse.
                /// </summary>
                public int ChooseReport;

                // 主背景
                public string MainBgPrefab;
                // 没图prefab
                public string EmptyPrefab;
                // 装备界面的换皮背景
                public string EquipSkinPrefab;
                //银河装备名字类型图片（名字和特殊类型字）
                public string NamePrefabBefall;
                //银河装备名字类型图片（名字和特殊类型字）
                public string NamePrefabForge;
                // 界面装备大图片
                public string HeadImgName;
                // 空盒子的图片
                public string EmptyBoxImg;
                // 品质底图图片
                public string FrameBgPrefab;
                // 选择界面名字旁边图片
                public string ChooseTitleImgName;
                // 选择界面名字标题文字
                public string ChooseTitleName;
                // 选择界面外层品质底图
                public string ChooseIconImgName;
                // 特权界面标题图片
                public string PrivilegeNameImgName;
                // 特权界面标题文本版
                public string PrivilegeDesc;
                // 特权界面底纹图片
                public string ForgeLevelCellFrame;
                // 特权界面小图标底纹图片
                public string ForgeLevelIconFrame;
                // 龙鼎抽奖龙鼎模型名称
                public string LotteryTripodModel;
                // 龙鼎抽奖龙鼎动画名称
                public string LotteryAnimName;
                // 龙鼎抽奖龙鼎下普通聚光灯
                public string LightPrefabNormal;
                // 龙鼎抽奖龙鼎下金色聚光灯
                public string LightPrefabBig;
                // 龙鼎抽奖龙鼎下的牛阵
                public string TripodEffectPath;
            }
            
            /// <summary>
            /// One way of obtaining an artifact, keyed by MethodId; Jump is true only when the jump
            /// column is exactly "1".
            /// </summary>
            public class ArtifactComingAccessMethod
            {
                public int MethodId;
                public string MethodName;
                public string AtlasBundleName;
                public string MethodIconImgName;
                public string MethodDesc;
                public bool Jump;

                /// <summary>
                /// Needed for the object initializer in LoadAccessData, since declaring the copy
                /// constructor removes the implicit parameterless one.
                /// </summary>
                public ArtifactComingAccessMethod()
                {
                    
                }

                /// <summary>
                /// Copies all six fields from accessMethod into a new object, so the copy can be
                /// changed without touching the cached entry; strings are immutable, so sharing
                /// their references does not link the two objects. A null argument throws
                /// NullReferenceException on the first field read.
                /// </summary>
                public ArtifactComingAccessMethod(ArtifactComingAccessMethod accessMethod)
                {
                    MethodId = accessMethod.MethodId;
                    MethodName = accessMethod.MethodName;
                    AtlasBundleName = accessMethod.AtlasBundleName;
                    MethodIconImgName = accessMethod.MethodIconImgName;
                    MethodDesc = accessMethod.MethodDesc;
                    Jump = accessMethod.Jump;
                }
            }
            
            /// <summary>
            /// Created with capacity 64; public static, so every caller shares these maps.
            /// </summary>
            public static Dictionary<int, ArtifactComingUI> _artifactComingUIDic = new Dictionary<int, ArtifactComingUI>(64);
            public static Dictionary<int, ArtifactComingAccessMethod> _artifactComingAccessMethodDic = new Dictionary<int, ArtifactComingAccessMethod>(64);

            /// <summary>
            /// Reads ct_artifact_coming_ui and stores one ArtifactComingUI per row under its
            /// item_id. The map is not cleared, so a reload overwrites rows by item id and keeps
            /// ids the new table lacks. access_method goes through StringToIntList, which throws
            /// FormatException for an empty or non-numeric piece.
            /// </summary>
            public static void LoadUIData()
            {
                var dataSource = Config.LoadRawTable("ct_artifact_coming_ui", "Config");
                // Recreated only when outside code has set the field to null; otherwise existing
                // entries stay.
                if(_artifactComingUIDic == null)
                    _artifactComingUIDic = new Dictionary<int, ArtifactComingUI>(64);

                foreach (var data in dataSource)
                {
                    var info = data.Value;
                    ArtifactComingUI newData = new ArtifactComingUI()
                    {
                        ItemId = StringConvert.StringToValue<int>(info["item_id"]), 
                        AtlasBundleName = info["atlas_bundle"], 
                        PrefabBundleName = info["prefab_bundle"],
                        FacePrefab = info["pop_up_face"], 
                        DockIconLobbyImg = info["dock_icon_lobby"],
                        DockIconFishImg = info["dock_icon_fish"],
                        AccessMethodList = StringToIntList(info["access_method"],'|'),
                        ChooseReport = StringConvert.StringToValue<int>(info["choose_report"]),
                        MainBgPrefab = info["main_bg_prefab"],
                        EmptyPrefab = info["empty_prefab"],
                        EquipSkinPrefab = info["equip_skin_prefab"],
                        NamePrefabBefall = info["name_prefab_befall"],
                        NamePrefabForge = info["name_prefab_forge"],
                        HeadImgName = info["head_img"],
                        EmptyBoxImg = info["empty_box_img"],
                        FrameBgPrefab = info["frame_bg_prefab"],
                        ChooseTitleImgName = info["choose_title"],
                        ChooseTitleName = info["choose_text_title"],
                        ChooseIconImgName = info["choose_icon"],
                        PrivilegeNameImgName = info["privilege_name"],
                        PrivilegeDesc = info["privilege_desc"],
                        ForgeLevelCellFrame = info["forge_level_cell_frame"],
                        ForgeLevelIconFrame = info["forge_icon_frame_img"],
                        LotteryTripodModel = info["lottery_model"],
                        LotteryAnimName = info["lottery_anim_name"],
                        LightPrefabNormal = info["light_prefab_normal"],
                        LightPrefabBig = info["light_prefab_big"],
                        TripodEffectPath = info["tripod_effect_path"],
                    };
                    // A repeated item id replaces the earlier row, so the last row in table order
                    // wins instead of Add throwing.
                    if(_artifactComingUIDic.ContainsKey(newData.ItemId))
                    {
                        _artifactComingUIDic[newData.ItemId] = newData;
                    }
                    else
                    {
                        _artifactComingUIDic.Add(newData.ItemId, newData);
                    }
                }
            }

            /// <summary>
            /// Reads ct_artifact_coming_access into _artifactComingAccessMethodDic keyed by
            /// method_id. It overwrites without clearing, as LoadUIData does: later rows win, and
            /// entries missing from a reloaded table remain.
            /// </summary>
            public static void LoadAccessData()
            {
                var dataSource = Config.LoadRawTable("ct_artifact_coming_access", "Config");
                if(_artifactComingAccessMethodDic == null)
                    _artifactComingAccessMethodDic = new Dictionary<int, ArtifactComingAccessMethod>(64);

                foreach (var data in dataSource)
                {
                    var info = data.Value;
                    ArtifactComingAccessMethod newData = new ArtifactComingAccessMethod()
                    {
                        MethodId = StringConvert.StringToValue<int>(info["method_id"]), 
                        MethodName = info["method_name"], 
                        AtlasBundleName = info["atlas_bundle"],
                        MethodIconImgName = info["icon_name"], 
                        MethodDesc = info["desc"],
                        Jump = info["jump"] == "1"
                    };
                    if(_artifactComingAccessMethodDic.ContainsKey(newData.MethodId))
                    {
                        _artifactComingAccessMethodDic[newData.MethodId] = newData;
                    }
                    else
                    {
                        _artifactComingAccessMethodDic.Add(newData.MethodId, newData);
                    }
                }
            }
            
            /// <summary>
            /// Splits str on separator and parses every piece with int.Parse, keeping order:
            /// "1|3|7" with '|' gives [1, 3, 7]. An empty string splits into one empty piece, and a
            /// trailing separator as in "1|" also leaves an empty piece, so both throw
            /// FormatException; a null str throws NullReferenceException.
            /// </summary>
            private static List<int> StringToIntList(string str, char separator)
            {
                var strList = str.Split(separator);
                var intList = new List<int>();
                foreach (var strData in strList)
                {
                    var intData = int.Parse(strData);
                    intList.Add(intData);
                }
                return intList;
            }

            /// <summary>
            /// Returns the UI row for itemId and falls back to the row stored under item id 3489
            /// when itemId is unknown. If that row is also absent, for example before LoadUIData
            /// runs, the indexer throws KeyNotFoundException rather than returning null.
            /// </summary>
            public static ArtifactComingUI GetArtifactComingUI(int itemId)
            {
                if (_artifactComingUIDic.ContainsKey(itemId))
                {
                    return _artifactComingUIDic[itemId];
                }
                return _artifactComingUIDic[3489];
            }

            /// <summary>
            /// Returns the cached object itself, so changes a caller makes to it persist in the
            /// map; the copy constructor gives a separate object. An unknown methodId gives null.
            /// </summary>
            public static ArtifactComingAccessMethod GetArtifactComingAccessMethod(int methodId)
            {
                if (_artifactComingAccessMethodDic.ContainsKey(methodId))
                {
                    return _artifactComingAccessMethodDic[methodId];
                }
                return null;
            }
        }
    }
}
