/*
 * Turns named config tables into typed records and serves them through static lookups on the
 * shared instance inst. Each private Load method asks LoadRawTable for a table. It parses each row
 * key as the record id, or keeps it as a string for scenes and store products. It converts named
 * columns to int, long, float or string and adds the record to a dictionary field of this partial
 * class. The public static getters read those dictionaries through inst and return null, 0 or an
 * empty string for an absent id, so the loaders have to run before any lookup. Public settings
 * come from a JSON object read by LoadJsonFile, used directly by key or through the
 * publicConfigers copy.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fish
{
    public partial class Config
    {
        #region 小游戏
        /// <summary>
        /// Fills miniGames1 from ct_mini_game1, one ConfigMiniGame1 per row keyed by the row key
        /// parsed as the game level. The column names here are capitalised (Min_Gold,
        /// Unlock_weapon), unlike the lower-case names LoadMiniGame2 reads. A missing column throws
        /// KeyNotFoundException and a non-numeric key or cell throws FormatException. A repeated
        /// level makes Dictionary.Add throw, so a second call without clearing miniGames1 fails.
        /// </summary>
        private void LoadMiniGame1()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_mini_game1", "Config");
            foreach (var row in table)
            {
                int rid = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                ConfigMiniGame1 config = new ConfigMiniGame1();
                config.game_lvl = rid;
                config.min_gold = int.Parse(val["Min_Gold"]);
                config.unlock_weapon = int.Parse(val["Unlock_weapon"]);
                miniGames1.Add(rid, config);
            }
        }
        /// <summary>
        /// Same shape as LoadMiniGame1, but for ct_mini_game2 into miniGames2, reading the
        /// lower-case columns min_gold and unlock_weapon.
        /// </summary>
        private void LoadMiniGame2()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_mini_game2", "Config");
            foreach (var row in table)
            {
                int rid = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                ConfigMiniGame2 config = new ConfigMiniGame2();
                config.game_lvl = rid;
                config.min_gold = int.Parse(val["min_gold"]);
                config.unlock_weapon = int.Parse(val["unlock_weapon"]);
                miniGames2.Add(rid, config);
            }
        }
        /// <summary>
        /// Returns the miniGames1 record for a level, or null when that level was not loaded; inst
        /// must already be set, otherwise the access throws NullReferenceException.
        /// </summary>
        public static ConfigMiniGame1 GetMiniGame1(int level)
        {
            if (inst.miniGames1.ContainsKey(level))
            {
                return inst.miniGames1[level];
            }
            return null;
        }
        /// <summary>
        /// Counterpart of GetMiniGame1 for miniGames2, with the same null result on a missing
        /// level.
        /// </summary>
        public static ConfigMiniGame2 GetMiniGame2(int level)
        {
            if (inst.miniGames2.ContainsKey(level))
            {
                return inst.miniGames2[level];
            }
            return null;
        }
        /// <summary>
        /// Maps a mini game number to its unlock weapon: 1 looks up key 1 in miniGames1 and 2 looks
        /// up key 2 in miniGames2. Any other level, or a missing row, falls through to 0, so a
        /// configured 0 cannot be told apart from an absent entry. For example, level 2 with a
        /// ct_mini_game2 row 2 whose unlock_weapon is 5 returns 5, and level 3 returns 0.
        /// </summary>
        public static int GetUulockWeapon(int level)
        {
            if (level == 1)
            {
                var data = GetMiniGame1(level);
                if (data != null)
                {
                    return data.unlock_weapon;
                }
            }
            else if (level == 2)
            {
                var data = GetMiniGame2(level);
                if (data != null)
                {
                    return data.unlock_weapon;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same dispatch as GetUulockWeapon but returns min_gold; only levels 1 and 2 are looked
        /// up, and every other level yields 0.
        /// </summary>
        public static int GetMinGold(int level)
        {
            if (level == 1)
            {
                var data = GetMiniGame1(level);
                if (data != null)
                {
                    return data.min_gold;
                }
            }
            else if (level == 2)
            {
                var data = GetMiniGame2(level);
                if (data != null)
                {
                    return data.min_gold;
                }
            }
            return 0;
        }
        #endregion
        #region 摇钱树
        /// <summary>
        /// Builds MoneyTree records from ct_pocket_shop keyed by the position id in the row key.
        /// item_id, number and work_integral are parsed as int, so any of them missing or
        /// non-numeric stops the load with an exception.
        /// </summary>
        private void LoadMoneyTree()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_pocket_shop", "Config");
            foreach (var row in table)
            {
                int rid = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                MoneyTree config = new MoneyTree();
                config.position_id = rid;
                config.item_id = int.Parse(val["item_id"]);
                config.number = int.Parse(val["number"]);
                config.work_integral = int.Parse(val["work_integral"]);
                moneyTree.Add(rid, config);
            }
        }

        /// <summary>
        /// Returns the MoneyTree at a position id, or null when the id is absent.
        /// </summary>
        public static MoneyTree GetMoneyTree(int id)
        {
            if (inst.moneyTree.ContainsKey(id))
            {
                return inst.moneyTree[id];
            }
            return null;
        }
        #endregion
        #region 大富翁
        /// <summary>
        /// Loads ct_monopoly into configMonopolyDic keyed by mission id. Every column besides the
        /// key is kept as a raw string, so this loader only fails on a non-integer key, a missing
        /// column or a duplicate id.
        /// </summary>
        private void LoadConfigMonopoly()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_monopoly", "Config");
            foreach (var row in table)
            {
                int rid = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                ConfigMonopoly config = new ConfigMonopoly();
                config.missionId = rid;
                config.map = val["map"];
                config.bg = val["bg"];
                config.level_image = val["level_image"];
                config.level_title = val["level_title"];
                config.transfer_left_image = val["transfer_left_image"];
                config.transfer_right_image = val["transfer_right_image"];
                config.gift_image = val["gift_image"];
                config.level_item_title_image = val["level_item_title_image"];
                configMonopolyDic.Add(rid, config);
            }
        }

        /// <summary>
        /// Looks up a ConfigMonopoly by the id it was keyed under; the parameter is named rank but
        /// is matched against missionId. Returns null when absent.
        /// </summary>
        public static ConfigMonopoly GetConfigMonopoly(int rank)
        {
            if (inst.configMonopolyDic.ContainsKey(rank))
            {
                return inst.configMonopolyDic[rank];
            }
            return null;
        }
        #endregion

        #region QiandaoConfig
        /// <summary>
        /// Reads ct_newshare into NewShares keyed by day id, parsing gift_id, number and item_id as
        /// int and keeping item_describe and icon as text.
        /// </summary>
        private void LoadNewShare()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_newshare", "Config");
            foreach (var row in table)
            {
                int rid = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                NewShare config = new NewShare();
                config.day_id = rid;
                config.gift_id = int.Parse(val["gift_id"]);
                config.number = int.Parse(val["number"]);
                config.item_id = int.Parse(val["item_id"]);
                config.item_describe = val["item_describe"];
                config.icon = val["icon"];
                NewShares.Add(rid, config);
            }
        }

        /// <summary>
        /// Returns the NewShare for a day id, or null if that day has no row.
        /// </summary>
        public static NewShare GetNewShare(int day_id)
        {
            if (inst.NewShares.ContainsKey(day_id))
            {
                return inst.NewShares[day_id];
            }
            return null;
        }
        #endregion

        #region 新手礼包
        /// <summary>
        /// Loads ct_newbie_task into newbieTaskConfig keyed by quest id. reward_number is parsed as
        /// long while number and reward are int, so a reward amount above 2147483647 loads here but
        /// would throw in an int column.
        /// </summary>
        private void LoadNewbieTask()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_newbie_task", "Config");
            foreach (var row in table)
            {
                int rid = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                NewbieTaskConfig config = new NewbieTaskConfig();
                config.quest_id = rid;
                config.target = val["target"];
                config.number = int.Parse(val["number"]);
                config.reward = int.Parse(val["reward"]);
                config.reward_number = long.Parse(val["reward_number"]);
                config.reward_icon = val["reward_icon"];
                newbieTaskConfig.Add(rid, config);
            }
        }

        /// <summary>
        /// Returns the newbie task with that quest id, or null.
        /// </summary>
        public static NewbieTaskConfig GetNewbieTask(int id)
        {
            if (inst.newbieTaskConfig.ContainsKey(id))
            {
                return inst.newbieTaskConfig[id];
            }
            return null;
        }
        #endregion

        #region 炮台
        /// <summary>
        /// Loads ct_paotai into paotais keyed by crg_id. Only item_id and time_limit are numeric;
        /// the weapon keys, name, obtain, audio, bullet and bullet node columns are stored verbatim
        /// as strings.
        /// </summary>
        private void LoadPaotai()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_paotai", "Config");
            foreach (var row in table)
            {
                int rid = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                Paotai config = new Paotai();
                config.crg_id = rid;
                config.weapon_icon = val["weapon_icon"];
                config.weapon_key = val["weapon_key"];
                config.weapon2_key = val["weapon2_key"];
                config.item_id = int.Parse(val["item_id"]);
                config.time_limit = int.Parse(val["time_limit"]);
                config.name = val["name"];
                config.obtain = val["obtain"];
                config.fire_audio = val["fire_audio"];
                config.fury_audio = val["fury_audio"];
                config.fire_bullet = val["fire_bullet"];
                config.fury_bullet = val["fury_bullet"];
                config.fire_bullet_node = val["fire_bullet_node"];
                config.fury_bullet_node = val["fury_bullet_node"];
                paotais.Add(rid, config);
            }
        }

        /// <summary>
        /// Returns the Paotai whose crg_id equals cannonId, or null.
        /// </summary>
        public static Paotai GetPaotai(int cannonId)
        {
            if (inst.paotais.ContainsKey(cannonId))
            {
                return inst.paotais[cannonId];
            }
            return null;
        }
        #endregion

        #region 公共配置
        /// <summary>
        /// Loads the cj_public JSON object into jObjPublicConfig and copies each top-level property
        /// into publicConfigers. A null result is replaced by an empty JObject, so the loop and the
        /// getters below index a real object. publicConfigers.Add throws on a key already present,
        /// so running this twice without clearing that dictionary fails.
        /// </summary>
        private void LoadPublicConfigs()
        {
            jObjPublicConfig = LoadJsonFile("cj_public");
            //避免报空引用错误
            if (jObjPublicConfig == null)
            {
                jObjPublicConfig = new JObject();
            }
            foreach (var item in jObjPublicConfig)
            {
                publicConfigers.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Reads isUseFishMedal straight from the JSON object with no default; a missing key makes
        /// the bool cast throw instead of returning false.
        /// </summary>
        public static bool IsUseFishMedal()
        {
            return (bool)inst.jObjPublicConfig["isUseFishMedal"];
        }

        /// <summary>
        /// Builds a fresh dictionary from the weekMemberReward object on each call, turning each
        /// property name into an int key and each value into an int. For example, {"1":100,"7":500}
        /// gives 1→100 and 7→500. An absent key yields an empty dictionary. The JObject cast throws
        /// if the value is not a JSON object, and int.Parse throws on a non-numeric property name.
        /// </summary>
        public static Dictionary<int, int> WeekMemberReward()
        {
            Dictionary<int, int> weekMembers = new Dictionary<int, int>();
            JToken weekMemerRewards;
            //判断是否包含以这个字段为 key 的值，若有则返回 true 并赋值给 value
            if (inst.publicConfigers.TryGetValue("weekMemberReward", out weekMemerRewards))
            {
                foreach (var item in (JObject)weekMemerRewards)
                {
                    weekMembers.Add(int.Parse(item.Key), (int)item.Value);
                }
            }
            return weekMembers;
        }

        /// <summary>
        /// Same conversion as WeekMemberReward applied to realNameAuthReward: property names become
        /// int keys, values become ints, and an absent key yields an empty dictionary.
        /// </summary>
        public static Dictionary<int, int> RealNameAuthReward()
        {
            Dictionary<int, int> realNameAuthRewards = new Dictionary<int, int>();
            JToken realNameAuthReward;
            //判断是否包含以这个字段为 key 的值，若有则返回 true 并赋值给 value
            if (inst.publicConfigers.TryGetValue("realNameAuthReward", out realNameAuthReward))
            {
                foreach (var item in (JObject)realNameAuthReward)
                {
                    realNameAuthRewards.Add(int.Parse(item.Key), (int)item.Value);
                }
            }
            return realNameAuthRewards;
        }

        /// <summary>
        /// Returns realNameAuthUrl as a string; the string cast of a missing key gives null rather
        /// than throwing.
        /// </summary>
        public static string RealNameAuthUrl()
        {
            return (string)inst.jObjPublicConfig["realNameAuthUrl"];
        }

        /// <summary>
        /// Reads cloudId as an int; unlike the string getters, a missing key makes this cast throw.
        /// </summary>
        public static int CloudId()
        {
            return (int)inst.jObjPublicConfig["cloudId"];
        }
        /// <summary>
        /// Returns BIReportUrl as text, or null when the key is missing.
        /// </summary>
        public static string BIReportUrl()
        {
            return (string)inst.jObjPublicConfig["BIReportUrl"];
        }
        /// <summary>
        /// Builds the key by appending the level to vipRecharge, so vipLevel 3 reads vipRecharge3.
        /// Each VIP level needs its own top-level key in cj_public, and a level without one makes
        /// the int cast throw.
        /// </summary>
        public static int vipRecharge(int vipLevel)
        {
            return (int)inst.jObjPublicConfig["vipRecharge" + vipLevel];
        }

        /// <summary>
        /// Returns the multiply value as an int, with no fallback if the key is absent.
        /// </summary>
        public static int MultiplyBase()
        {
            return (int)inst.jObjPublicConfig["multiply"];
        }

        /// <summary>
        /// Reads changeRedNum as a long, so values beyond the int range are kept intact.
        /// </summary>
        public static long ChangeRedNum()
        {
            return (long)inst.jObjPublicConfig["changeRedNum"];
        }

        /// <summary>
        /// Reads changeBlackNum as a long, mirroring ChangeRedNum.
        /// </summary>
        public static long ChangeBlackNum()
        {
            return (long)inst.jObjPublicConfig["changeBlackNum"];
        }

        /// <summary>
        /// Casts bigwinBroadcastVoiceNum to a JArray and hands it to
        /// JsonUtility.ToList&lt;long&gt;; the cast throws if the value is present but not an
        /// array.
        /// </summary>
        public static List<long> BigwinBroadcastVoiceNums()
        {
            return JsonUtility.ToList<long>((JArray)inst.jObjPublicConfig["bigwinBroadcastVoiceNum"]);
        }
        #endregion

        #region 返利任务
        /// <summary>
        /// Loads ct_rebate_task into rebateTasks keyed by id. Each task carries three parallel
        /// reward slots with icon, type, tip and number for 1 to 3. The amounts are parsed as long
        /// and accumulative_amount as int, and all thirteen columns must exist in every row.
        /// </summary>
        private void LoadRebateTask()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_rebate_task", "Config");
            foreach (var row in table)
            {
                int rid = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                RebateTask config = new RebateTask();
                config.id = rid;
                config.accumulative_amount = int.Parse(val["accumulative_amount"]);
                config.reward1_icon = val["reward1_icon"];
                config.reward2_icon = val["reward2_icon"];
                config.reward3_icon = val["reward3_icon"];
                config.reward1_type = val["reward1_type"];
                config.reward2_type = val["reward2_type"];
                config.reward3_type = val["reward3_type"];
                config.tips1 = val["tips1"];
                config.tips2 = val["tips2"];
                config.tips3 = val["tips3"];
                config.reward1_number = long.Parse(val["reward1_number"]);
                config.reward2_number = long.Parse(val["reward2_number"]);
                config.reward3_number = long.Parse(val["reward3_number"]);
                rebateTasks.Add(rid, config);
            }
        }

        /// <summary>
        /// Returns the RebateTask with that id, or null.
        /// </summary>
        public static RebateTask GetRebateTask(int taskId)
        {
            if (inst.rebateTasks.ContainsKey(taskId))
            {
                return inst.rebateTasks[taskId];
            }
            return null;
        }
        /// <summary>
        /// Returns accumulative_amount formatted with ToString, or an empty string when the task is
        /// missing, so a missing task never reads as a number.
        /// </summary>
        public static string GetAccumulativeAmount(int taskId)
        {
            if (GetRebateTask(taskId) != null)
            {
                return Config.inst.rebateTasks[taskId].accumulative_amount.ToString();
            }
            return "";
        }
        /// <summary>
        /// Returns tips1 for the task, or null when the task is missing or its tips1 is null.
        /// </summary>
        public static string GetRebateTaskTips1(int taskId)
        {
            if (GetRebateTask(taskId) != null && Config.inst.rebateTasks[taskId].tips1 != null)
            {
                return Config.inst.rebateTasks[taskId].tips1;
            }
            return null;
        }
        /// <summary>
        /// Same rule as GetRebateTaskTips1 for the second tip slot.
        /// </summary>
        public static string GetRebateTaskTips2(int taskId)
        {
            if (GetRebateTask(taskId) != null && Config.inst.rebateTasks[taskId].tips2 != null)
            {
                return Config.inst.rebateTasks[taskId].tips2;
            }
            return null;
        }
        /// <summary>
        /// Same rule as GetRebateTaskTips1 for the third tip slot.
        /// </summary>
        public static string GetRebateTaskTips3(int taskId)
        {
            if (GetRebateTask(taskId) != null && Config.inst.rebateTasks[taskId].tips3 != null)
            {
                return Config.inst.rebateTasks[taskId].tips3;
            }
            return null;
        }
        #endregion

        #region 场景
        /// <summary>
        /// Loads ct_scene into scene keyed by the row key kept as a string, the farm name, rather
        /// than a parsed number. Min_Bet, Max_LVL and Min_Gold are parsed as int, and GetScene has
        /// to be given the same key string.
        /// </summary>
        private void LoadScene()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_scene", "Config");
            foreach (var row in table)
            {
                string rid = row.Key;
                Dictionary<string, string> val = row.Value;
                ConfigScene config = new ConfigScene();
                config.FishFarm_Name = rid;
                config.Unlock_Description = val["Unlock_Description"];
                config.BGM = val["BGM"];
                config.Min_Bet = int.Parse(val["Min_Bet"]);
                config.Max_LVL = int.Parse(val["Max_LVL"]);
                config.Min_Gold = int.Parse(val["Min_Gold"]);
                scene.Add(rid, config);
            }
        }
        /// <summary>
        /// Returns the scene stored under farmName, or null when none is.
        /// </summary>
        public static ConfigScene GetScene(string farmName)
        {
            if (inst.scene.ContainsKey(farmName))
            {
                return inst.scene[farmName];
            }
            return null;
        }
        #endregion

        #region 系列
        /// <summary>
        /// Loads ct_series into configSeriesDic keyed by series id; the series_icon column goes
        /// into the seriesIcon field.
        /// </summary>
        private void LoadConfigSeries()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_series", "Config");
            foreach (var row in table)
            {
                int rid = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                ConfigSeries config = new ConfigSeries();
                config.seriesId = rid;
                config.series = val["series"];
                config.seriesIcon = val["series_icon"];
                configSeriesDic.Add(rid, config);
            }
        }

        /// <summary>
        /// Returns the ConfigSeries for an id, or null.
        /// </summary>
        public static ConfigSeries GetSeries(int id)
        {
            if (inst.configSeriesDic.ContainsKey(id))
            {
                return inst.configSeriesDic[id];
            }
            return null;
        }
        #endregion

        #region 商店
        /// <summary>
        /// Loads ct_shop into storeConfigs keyed by goods id. shop_type, price and goods_type are
        /// int while number is long; GetInnerId depends on shop_type and number from here.
        /// </summary>
        private void LoadStoreConfig()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_shop", "Config");
            foreach (var row in table)
            {
                int rid = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                ConfigShop config = new ConfigShop();
                config.goods_id = rid;
                config.shop_type = int.Parse(val["shop_type"]);
                config.goods_icon = val["goods_icon"];
                config.price = int.Parse(val["price"]);
                config.goods_type = int.Parse(val["goods_type"]);
                config.number = long.Parse(val["number"]);
                storeConfigs.Add(rid, config);
            }
        }
        /// <summary>
        /// Returns the ConfigShop for a goods id, or null.
        /// </summary>
        public static ConfigShop GetStoreConfig(int goodsId)
        {
            if (inst.storeConfigs.ContainsKey(goodsId))
            {
                return inst.storeConfigs[goodsId];
            }
            return null;
        }
        /// <summary>
        /// Scans storeConfigs for entries with shop_type 4 and returns the goods id of the first
        /// whose number is at least coupon. The match follows the dictionary's enumeration order,
        /// so it picks the first qualifying entry, not the closest number. For example, with type-4
        /// entries numbered 100 then 500, coupon 300 skips 100 and returns the id of 500; coupon
        /// 600 finds nothing and returns 0.
        /// </summary>
        public static int GetInnerId(int coupon)
        {
            foreach (var item in inst.storeConfigs)
            {
                var config = item.Value;
                if (config.shop_type == 4)
                {
                    if (config.number >= coupon)
                    {
                        return item.Key;
                    }
                }
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// Loads ct_skill into skills keyed by skill id, reading cool_down into cooldown and
        /// used_weapon into weaponId; all four values are parsed as int.
        /// </summary>
        private void LoadSkill()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_skill", "Config");
            foreach (var row in table)
            {
                int rid = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                Skill config = new Skill();
                config.skillId = rid;
                config.duration = int.Parse(val["duration"]);
                config.cooldown = int.Parse(val["cool_down"]);
                config.cost = int.Parse(val["cost"]);
                config.weaponId = int.Parse(val["used_weapon"]);
                skills.Add(rid, config);
            }
        }
        /// <summary>
        /// Returns the Skill for an id, or null.
        /// </summary>
        public static Skill GetSkill(int skillId)
        {
            if (inst.skills.ContainsKey(skillId))
            {
                return inst.skills[skillId];
            }
            return null;
        }
        /// <summary>
        /// Returns the skill's cost, or 0 for an unknown id.
        /// </summary>
        public static int GetSkillCost(int skillId)
        {
            if (inst.skills.ContainsKey(skillId))
            {
                return inst.skills[skillId].cost;
            }
            return 0;
        }
        /// <summary>
        /// Returns the weapon id the skill uses, or 0 for an unknown id.
        /// </summary>
        public static int GetSkillWeapon(int skillId)
        {
            if (inst.skills.ContainsKey(skillId))
            {
                return inst.skills[skillId].weaponId;
            }
            return 0;
        }

        #region 商品信息配置表
        /// <summary>
        /// Loads ct_store into products keyed by the row key kept as a string product id, with
        /// displayName as text and prodType and price as int.
        /// </summary>
        private void LoadProducts()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_store", "Config");
            foreach (var row in table)
            {
                string rid = row.Key;
                Dictionary<string, string> val = row.Value;
                ProductConf config = new ProductConf();
                config.id = rid;
                config.displayName = val["displayName"];
                config.prodType = int.Parse(val["prodType"]);
                config.price = int.Parse(val["price"]);
                products.Add(rid, config);
            }
        }
        /// <summary>
        /// Returns the ProductConf for a product id string, or null.
        /// </summary>
        public static ProductConf GetProduct(string productId)
        {
            if (inst.products.ContainsKey(productId))
            {
                return inst.products[productId];
            }
            return null;
        }
        #endregion

        #region 幸运转盘
        /// <summary>
        /// Loads ct_lucky_turntable into turnTable keyed by position id. item_id is kept as a
        /// string here, unlike the int item ids of the other tables, while number, probability and
        /// cycle_upper_limit are ints.
        /// </summary>
        private void LoadTurnTable()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_lucky_turntable", "Config");
            foreach (var row in table)
            {
                int rid = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                ConfigTurnTable config = new ConfigTurnTable();
                config.position_id = rid;
                config.item_id = val["item_id"];
                config.number = int.Parse(val["number"]);
                config.probability = int.Parse(val["probability"]);
                config.cycle_upper_limit = int.Parse(val["cycle_upper_limit"]);
                config.icon = val["icon"];
                turnTable.Add(rid, config);
            }
        }
        /// <summary>
        /// Returns the turntable slot at an index, or null when that position was not loaded.
        /// </summary>
        public static ConfigTurnTable GetTurnTable(int index)
        {
            if (inst.turnTable.ContainsKey(index))
            {
                return inst.turnTable[index];
            }
            return null;
        }
        #endregion

        #region 用户等值
        /// <summary>
        /// Loads ct_user_level into userLvels keyed by level, reading exp, total_exp and
        /// upgrade_reward as int; total_exp is taken from its own column, not summed from exp.
        /// </summary>
        private void LoadUserLvel()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_user_level", "Config");
            foreach (var row in table)
            {
                int lvl = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                UserLvel config = new UserLvel();
                config.level = lvl;
                config.exp = int.Parse(val["exp"]);
                config.total_exp = int.Parse(val["total_exp"]);
                config.upgrade_reward = int.Parse(val["upgrade_reward"]);
                userLvels.Add(lvl, config);
            }
        }
        /// <summary>
        /// Returns the UserLvel for a level, or null for a level with no row.
        /// </summary>
        public static UserLvel GetUserLvel(int level)
        {
            if (inst.userLvels.ContainsKey(level))
            {
                return inst.userLvels[level];
            }
            return null;
        }
        #endregion

        #region userNames
        /// <summary>
        /// Loads ct_user_name into userNames keyed by id, keeping the three random columns as
        /// strings.
        /// </summary>
        private void LoadUserName()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_user_name", "Config");
            foreach (var row in table)
            {
                int rid = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                UserName config = new UserName();
                config.id = rid;
                config.random1 = val["random1"];
                config.random2 = val["random2"];
                config.random3 = val["random3"];
                userNames.Add(rid, config);
            }
        }
        /// <summary>
        /// Returns the UserName row with that id, or null.
        /// </summary>
        public static UserName GetUserName(int id)
        {
            if (inst.userNames.ContainsKey(id))
            {
                return inst.userNames[id];
            }
            return null;
        }
        #endregion

        #region weapon
        /// <summary>
        /// Loads ct_weapon into weapons keyed by weapon id. weapon_cost and multiple are long, and
        /// bullet_speed and addition are int. cool_down is a float parsed with the invariant
        /// culture, so a value like 0.25 reads the same on a device whose locale uses a comma as
        /// decimal separator.
        /// </summary>
        private void LoadWeapon()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_weapon", "Config");
            foreach (var row in table)
            {
                int rid = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                Weapon config = new Weapon();
                config.weaponId = rid;
                config.weaponCost = long.Parse(val["weapon_cost"]);
                config.multiple = long.Parse(val["multiple"]);
                config.cooldown = float.Parse(val["cool_down"], System.Globalization.CultureInfo.InvariantCulture);
                config.bulletSpeed = int.Parse(val["bullet_speed"]);
                config.weaponName = val["weapon_name"];
                config.addition = int.Parse(val["addition"]);
                weapons.Add(rid, config);
            }
        }
        /// <summary>
        /// Returns the Weapon for an id, or null; the helpers below wrap it with defaults.
        /// </summary>
        public static Weapon GetWeapon(int weaponId)
        {
            if (inst.weapons.ContainsKey(weaponId))
            {
                return inst.weapons[weaponId];
            }
            return null;
        }
        /// <summary>
        /// Returns the weapon's cost, or 0 when the id is unknown.
        /// </summary>
        public static long GetWeaponCost(int weaponId)
        {
            Weapon config = GetWeapon(weaponId);
            if (config != null)
            {
                return config.weaponCost;
            }
            return 0;
        }
        /// <summary>
        /// Returns the weapon's bullet speed, or 0 when the id is unknown.
        /// </summary>
        public static int GetWeaponSpeed(int weaponId)
        {
            Weapon config = GetWeapon(weaponId);
            if (config != null)
            {
                return config.bulletSpeed;
            }
            return 0;
        }
        /// <summary>
        /// Passes the stored weapon name through Str before returning it; an unknown id gives an
        /// empty string without calling Str.
        /// </summary>
        public static string GetWeaponName(int weaponId)
        {
            Weapon config = GetWeapon(weaponId);
            if (config != null)
            {
                return Str(config.weaponName);
            }
            return "";
        }
        /// <summary>
        /// Returns the weapon's addition value, or 0 when the id is unknown.
        /// </summary>
        public static int GetWeaponAddition(int weaponId)
        {
            Weapon config = GetWeapon(weaponId);
            if (config != null)
            {
                return config.addition;
            }
            return 0;
        }
        #endregion
        #region weaponForge
        /// <summary>
        /// Loads ct_weapon_forge into weaponForges keyed by weapon id. multiple is long, and rate,
        /// the diamond, purple, blue, yellow, red and raw columns and score_multiple are int. Any
        /// missing column or non-integer cell stops the load.
        /// </summary>
        private void LoadWeaponForge()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_weapon_forge", "Config");
            foreach (var row in table)
            {
                int rid = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                WeaponForge config = new WeaponForge();
                config.weaponId = rid;
                config.multiple = long.Parse(val["multiple"]);
                config.rate = int.Parse(val["rate"]);
                config.diamond = int.Parse(val["diamond"]);
                config.purple = int.Parse(val["purple"]);
                config.blue = int.Parse(val["blue"]);
                config.yellow = int.Parse(val["yellow"]);
                config.red = int.Parse(val["red"]);
                config.raw = int.Parse(val["raw"]);
                config.scoreMultiple = int.Parse(val["score_multiple"]);
                weaponForges.Add(rid, config);
            }
        }
        /// <summary>
        /// Returns the WeaponForge for a weapon id, or null.
        /// </summary>
        public static WeaponForge GetWeaponForge(int weaponId)
        {
            if (inst.weaponForges.ContainsKey(weaponId))
            {
                return inst.weaponForges[weaponId];
            }
            return null;
        }
        #endregion

        #region 解锁炮
        /// <summary>
        /// Loads ct_weapon_unlock into weaponUnlocks keyed by weapon id. It stores the
        /// weapon_unlock column as nextWeaponId and always takes the cost from unlock_cost.
        /// </summary>
        private void LoadWeaponUnlock()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_weapon_unlock", "Config");
            foreach (var row in table)
            {
                int rid = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                WeaponUnlock config = new WeaponUnlock();
                config.weaponId = rid;
                config.nextWeaponId = int.Parse(val["weapon_unlock"]);
                config.unlockCost = int.Parse(val["unlock_cost"]);
                config.unlockAward = long.Parse(val["unlock_award"]);
                weaponUnlocks.Add(rid, config);
            }
        }

        /// <summary>
        /// Returns the WeaponUnlock for a weapon id, or null.
        /// </summary>
        public static WeaponUnlock GetWeaponUnlock(int weaponId)
        {
            if (inst.weaponUnlocks.ContainsKey(weaponId))
            {
                return inst.weaponUnlocks[weaponId];
            }
            return null;
        }

        /// <summary>
        /// Rebuilds weaponUnlocks from the same table with a cost column chosen by type. Clear
        /// comes first because Add would throw on the ids left from the earlier load.
        /// </summary>
        public void ReLoadWeaponUnlock(string type)
        {
            weaponUnlocks.Clear();
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_weapon_unlock", "Config");
            foreach (var row in table)
            {
                int rid = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                WeaponUnlock config = new WeaponUnlock();
                config.weaponId = rid;
                config.nextWeaponId = int.Parse(val["weapon_unlock"]);
                // "default" or an empty type reads unlock_cost. Any other value, null included,
                // prefers unlock_costb when the row has that column and otherwise falls back to
                // unlock_cost. For example, type "b" on a row with unlock_cost 10 and unlock_costb
                // 8 stores 8.
                if (type == "default" || type == "")
                {
                    config.unlockCost = int.Parse(val["unlock_cost"]);
                }
                else if(val.ContainsKey("unlock_costb"))
                {
                    config.unlockCost = int.Parse(val["unlock_costb"]);
                }
                else
                {
                    config.unlockCost = int.Parse(val["unlock_cost"]);
                }
                config.unlockAward = long.Parse(val["unlock_award"]);
                weaponUnlocks.Add(rid, config);
            }
        }
        #endregion

        #region Wing
        /// <summary>
        /// Loads ct_wing into configWingsDic keyed by wing id. ui_scale and width are floats parsed
        /// with the invariant culture, and effect_id is split on commas and passed to
        /// Utils.StrArr2IntArr.
        /// </summary>
        private void LoadConfigWing()
        {
            Dictionary<string, Dictionary<string, string>> table = LoadRawTable("ct_wing", "Config");
            foreach (var row in table)
            {
                int rid = int.Parse(row.Key);
                Dictionary<string, string> val = row.Value;
                ConfigWing config = new ConfigWing();
                config.wingId = rid;
                config.wingIcon = val["wing_icon"];
                config.name = val["name"];
                config.namePicture = val["name_picture"];
                config.skillDescribe = val["skill_describe"];
                config.skillSwitch = int.Parse(val["skill_switch"]);
                config.permanent = int.Parse(val["permanent"]);
                config.wingPicture = val["wing_picture"];
                config.wingSpine = val["wing_spine"];
                config.obtain = val["obtain"];
                config.ui_scale = float.Parse(val["ui_scale"], System.Globalization.CultureInfo.InvariantCulture);
                config.effects = Utils.StrArr2IntArr(val["effect_id"].Split(','));
                config.series =val["series"];
                config.series_icon = val["series_icon"];
                config.width = float.Parse(val["width"], System.Globalization.CultureInfo.InvariantCulture);

                // speciality_id is split on semicolons into groups and each group on commas. So
                // "1,2;3" yields {"1","2"} and {"3"}, each passed to Utils.StrArr2IntArr and added
                // to speciality in that order. An empty cell still produces one group holding an
                // empty string.
                string[] speciality = val["speciality_id"].Split(';');
                config.speciality = new List<int[]>();
                for (int i = 0, len = speciality.Length; i < len; i++)
                {
                    config.speciality.Add(Utils.StrArr2IntArr(speciality[i].Split(',')));
                }
                configWingsDic.Add(rid, config);
            }
        }

        /// <summary>
        /// Returns the ConfigWing for a wing id, or null; the parameter is named rank but is
        /// matched against wingId.
        /// </summary>
        public static ConfigWing GetConfigWing(int rank)
        {
            if (inst.configWingsDic.ContainsKey(rank))
            {
                return inst.configWingsDic[rank];
            }
            return null;
        }

        /// <summary>
        /// Builds a new list from the dictionary's values on each call, in enumeration order.
        /// Changing the list leaves configWingsDic untouched, but its ConfigWing entries are the
        /// same instances.
        /// </summary>
        public static List<ConfigWing> GetConfigWings()
        {
            return inst.configWingsDic.Values.ToList();
        }
        #endregion
    }
}
