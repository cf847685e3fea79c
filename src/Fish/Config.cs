/*
 * Loads static game configuration from text assets into one shared Config instance and serves
 * static lookups over it. Init swaps in a new instance and runs its Load methods one after
 * another. The table loaders read tab-separated text through LoadRawTable, turn each row into a
 * typed record and add it to a dictionary keyed by the first column; the boss id map comes from a
 * JSON array instead. The static getters all read inst, so Init must run first. Owned cannons form
 * a second view: RefreshCannon fills it from a server id list and most cannon getters read it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using YooAsset;

namespace Fish
{
    public partial class Config
    {
        private JObject jObjPublicConfig;
        /// <summary>
        /// Rebuilds Config first, then re-initialises FishType, Path and Track, in that order;
        /// Reload and Init alone rebuild only Config.
        /// </summary>
        public static void Reset()
        {
            Init();
            FishType.Init();
            Path.Init();
            Track.Init();
        }
        
        public static void Init()
        {
            // inst is assigned before any table is read, so if a parse throws partway through,
            // inst stays set to a partly filled instance.
            inst = null;
            // Each Load method below calls Add on its dictionary, which throws on a repeated key,
            // so a loader should run once per instance.
            inst = new Config();
            inst.LoadPublicConfigs();
            inst.LoadLanguage();
            inst.LoadFish();
            inst.LoadFishFrame();
            inst.LoadItem();
            inst.LoadItemNew();
            inst.LoadItemBox();
            inst.LoadItemFragment();
            inst.LoadWeapon();
            inst.LoadWeaponUnlock();
            inst.LoadWeaponForge();
            inst.LoadLottery();
            inst.LoadLotteryUnion();
            inst.LoadUserLvel();
            inst.LoadSkill();
            inst.LoadUserName();
            inst.LoadScene();
            inst.LoadCompetition();
            inst.LoadMiniGame1();
            inst.LoadMiniGame2();
            inst.LoadMatchTask();
            inst.LoadTurnTable();
            inst.LoadExperssion();
            inst.LoadDuanWuTask();
            inst.LoadDailyQuest();
            inst.LoadDailyQuestLucky();
            inst.LoadDailyQuestReward();
            inst.LoadNewShare();
            inst.LoadRebateTask();
            inst.LoadMerryChristmas();
            inst.LoadMerryChristmasRanking();
            inst.LoadMerryChristmasTask();
            inst.LoadMerryChristmasTips();
            inst.LoadBigMonsterReward();
            inst.LoadStoreConfig();
            inst.LoadProducts();
            inst.LoadNewbieTask();
            inst.LoadMoneyTree();
            inst.LoadCardSys();
            inst.LoadCardSysInfo();
            inst.LoadConfigBossEffect();
            inst.LoadConfigWing();
            inst.LoadPaotai();
            inst.LoadForge();
            inst.LoadConfigMonopoly();
            inst.LoadConfigGuideInfo();
            inst.LoadConfigEggTips();
            inst.LoadCannon();
            inst.LoadCannonEffect();
            inst.LoadCannonSpeciality();
            inst.LoadCannonFragment();
            inst.LoadConfigSeries();
            inst.LoadAchievement();
            inst.LoadFragmentMap();
            inst.LoadBlendShader();
            inst.LoadEmoji();
            inst.LoadBossResIdMappingConfig();
        }

        public static void Reload()
        {
            // Same as Init; unlike Reset it does not re-initialise FishType, Path or Track.
            Init();
        }
        
        public static Dictionary<string, Dictionary<string, string>> LoadRawTable(string tableName, string config = "Config")
        {
            // Convenience overload that discards the header row.
            return LoadRawTable(tableName, out var _, config);
        }
        
        public static Dictionary<string, Dictionary<string, string>> LoadRawTable(
            string tableName, out string[] fields, string config = "Config")
        {
            // Carriage returns are removed before splitting on newline, so files with Windows or
            // Unix line endings parse the same way.
            var content = Asset.LoadText(tableName, config).Replace("\r", "")
                .Split(new[] { '\n' });
            // The first line is the header, and its tab-separated names become the keys of every
            // row dictionary; fields returns them in file order.
            fields = content[0].Split('\t');
            var table = new Dictionary<string, Dictionary<string, string>>();
            for (var i = 1; i < content.Length; i++)
            {
                var fieldValues = content[i].Split('\t');
                // Rows whose cell count differs from the header's are silently dropped. This also
                // drops a trailing empty line, since "" splits into one cell, unless the header
                // has only one column.
                if (fieldValues.Length != fields.Length) continue;
                var value = new Dictionary<string, string>();
                for (var j = 0; j < fields.Length; j++)
                {
                    value[fields[j]] = fieldValues[j];
                }

                // The first cell is the row key and stays in the row dictionary too. A later row
                // with the same key overwrites an earlier one. Example: header "id\tname" and row
                // "3\tfoo" give table["3"] = { id: "3", name: "foo" }.
                table[fieldValues[0]] = value;
            }

            return table;
        }

        protected JObject LoadJsonFile(string tableName)
        {
            // JObject.Parse throws if the asset's top-level JSON value is not an object.
            return JObject.Parse(Asset.LoadText(tableName, "Config"));
        }
        
        /// <summary>
        /// Loads the three achievement tables into separate dictionaries; GetAchievement searches
        /// them as one set.
        /// </summary>
        private void LoadAchievement()
        {
            LoadAchievementCareer();
            LoadAchievementFish();
            LoadAchievementActivity();
        }
        
        private void LoadAchievementCareer()
        {
            var table = LoadRawTable("ct_achievement_career");
            foreach (var (idString, row) in table)
            {
                // Achievement ids stay strings; the other tables here parse their keys as
                // integers.
                var id = idString;
                var cfg = new ConfigAchievement();
                cfg.id = id;
                cfg.sub_title = row["sub_title"];
                cfg.title = row["title"];
                cfg.desc = row["desc"];
                cfg.target = row["target"];

                achievementCareer.Add(id, cfg);
            }
        }

        private void LoadAchievementFish()
        {
            var table = LoadRawTable("ct_achievement_fish");
            foreach (var (idString, row) in table)
            {
                var id = idString;
                var cfg = new ConfigAchievement();
                cfg.id = id;
                cfg.sub_title = row["sub_title"];
                cfg.title = row["title"];
                cfg.desc = row["desc"];
                cfg.target = row["target"];

                achievementFish.Add(id, cfg);
            }
        }
        private void LoadAchievementActivity()
        {
            var table = LoadRawTable("ct_achievement_activity");
            foreach (var (idString, row) in table)
            {
                var id = idString;
                var cfg = new ConfigAchievement();
                cfg.id = id;
                cfg.sub_title = row["sub_title"];
                cfg.title = row["title"];
                cfg.desc = row["desc"];
                cfg.target = row["target"];

                achievementActivity.Add(id, cfg);
            }
        }

        public static ConfigAchievement GetAchievement(string id)
        {
            // Searched in order career, fish, activity, so an id present in more than one table
            // resolves to the career entry first. Returns null when no table has it.
            if (inst.achievementCareer.ContainsKey(id))
            {
                return inst.achievementCareer[id];
            }
            if (inst.achievementFish.ContainsKey(id))
            {
                return inst.achievementFish[id];
            }
            if (inst.achievementActivity.ContainsKey(id))
            {
                return inst.achievementActivity[id];
            }
            return null;
        }
        
        private void LoadBigMonsterReward()
        {
            var table = LoadRawTable("ct_big_monster_ranking");
            foreach (var (idString, row) in table)
            {
                // The row key is the rank; int.Parse throws on empty or non-numeric cells, here
                // and in every numeric column below.
                var rank = int.Parse(idString);

                var cfg = new BigMonsterReward
                {
                    rank = rank,
                    reward_icon_1 = row["reward_icon_1"],
                    reward_type_1 = int.Parse(row["reward_type_1"]),
                    reward_number_1 = int.Parse(row["reward_number_1"]),
                    reward_type_2 = int.Parse(row["reward_type_2"]),
                    reward_icon_2 = row["reward_icon_2"],
                    reward_number_2 = int.Parse(row["reward_number_2"]),
                    reward_type_3 = int.Parse(row["reward_type_3"]),
                    reward_icon_3 = row["reward_icon_3"],
                    reward_number_3 = int.Parse(row["reward_number_3"]),
                };

                bigMonsterRewards.Add(rank, cfg);
            }
        }

        public static BigMonsterReward GetBigMonsterReward(int rank)
        {
            if (inst.bigMonsterRewards.ContainsKey(rank))
            {
                return inst.bigMonsterRewards[rank];
            }

            return null;
        }

        private void LoadBlendShader()
        {
            var table = LoadRawTable("ct_blend_shader");
            foreach (var (idString, row) in table)
            {
                var shaderId = int.Parse(idString);
                var cfg = new ConfigBlendShaderInfo();
                cfg.shaderId = shaderId;
                cfg.shaderName = row["shaderName"];
                // An empty cell becomes an empty array rather than an array holding one empty
                // string, which is what Split would return.
                cfg.paramsname = (row["paramsname"] == "")? new string[]{} : row["paramsname"].Split(',');
                cfg.paramsvalue = (row["paramsvalue"] == "")? new string[]{} : row["paramsvalue"].Split(',');

                // type has no empty-cell guard, so the column must hold at least one
                // comma-separated integer or int.Parse throws.
                var typeStrList = row["type"].Split(',');
                var typeList = new int[typeStrList.Length];
                for (int i = 0; i < typeList.Length; i++)
                {
                    typeList[i] = int.Parse(typeStrList[i]);
                    
                }
                cfg.type = typeList;

                BlendshaderDic.Add(shaderId, cfg);

            }

        }
        /// <summary>
        /// Linear scan over all blend shaders, comparing names with exact, case-sensitive string
        /// equality.
        /// </summary>
        public static bool CheckShaderInConfig(string checkNameStr)
        {
            foreach (var shader in inst.BlendshaderDic)
            {
                var value = shader.Value;
                if (checkNameStr == value.shaderName)
                {
                    return true;
                }
            }
            return false;
        }

        private void LoadConfigBossEffect()
        {
            var table = LoadRawTable("ct_boss_base_effect");
            foreach (var (idString, row) in table)
            {
                var fishId = int.Parse(idString);
                var cfg = new ConfigBossEffect();
                cfg.fishId = fishId;
                // Invariant culture makes "0.5" parse the same on devices whose locale uses a
                // comma as the decimal separator.
                cfg.roundTime = float.Parse(row["roundTime"], CultureInfo.InvariantCulture);
                cfg.extendRoundTime = float.Parse(row["extendRoundTime"], CultureInfo.InvariantCulture);
                cfg.explodeTime = float.Parse(row["explodeTime"], CultureInfo.InvariantCulture);
                cfg.extendExplodeTime = float.Parse(row["extendExplodeTime"], CultureInfo.InvariantCulture);
                cfg.explodeFishDieDelayTime = float.Parse(row["explodeFishDieDelayTime"], CultureInfo.InvariantCulture);
                cfg.extendExplodeFishDieDelayTime = float.Parse(row["extendExplodeFishDieDelayTime"], CultureInfo.InvariantCulture);

                cfg.effectPrefab = row["effectPrefab"];
                cfg.explodePrefab = row["explodePrefab"];
                cfg.carrierPrefab = row["carrierPrefab"];
                cfg.carrierBallPrefab = row["carrierBallPrefab"];
                cfg.extendEffectPrefab = row["extendEffectPrefab"];
                cfg.screenEdgeEffect = row["screenEdgeEffect"];

                var lsDropItemIds = row["dropItemId"].Split(',');
                // Appends into the list already held by cfg.dropItemId, which must be non-null
                // when the record is built.
                GetDropItemId(lsDropItemIds, cfg.dropItemId);
                
                configBossEffectDic.Add(fishId, cfg);
            }
        }
        
        /// <summary>
        /// Keyed by the boss's fish id from the table's first column, despite the parameter name.
        /// </summary>
        public static ConfigBossEffect GetConfigBossEffect(int rank)
        {
            if (inst.configBossEffectDic.ContainsKey(rank))
            {
                return inst.configBossEffectDic[rank];
            }
            return null;
        }

        /// <summary>
        /// Appends to list without clearing it; each comma-separated cell must be an integer, so an
        /// empty dropItemId cell throws.
        /// </summary>
        private void GetDropItemId(string[] strs, List<int> list)
        {
            for (int i = 0; i < strs.Length; i++)
            {
                var id = int.Parse(strs[i]);
                list.Add(id);
            }
        }

        
        private void LoadBossResIdMappingConfig()
        {
            // Expects a JSON array of objects, each with a dstId and an oriId array listing the
            // source ids that share that destination.
            var table = JArray.Parse(Asset.LoadText("cj_boss_idmap", "Config"));
            // bossIdMap is static rather than per instance, so it is cleared here; without this a
            // second Init would call Add on keys it already holds and throw.
            bossIdMap.Clear();
            for (int i = 0; i < table.Count; i++)
            {
                var row = table[i] as JObject;
                var dstId = JsonUtility.ToInt(row, "dstId", 0);
                var oriIdList = JsonUtility.ToList<int>(row["oriId"] as JArray);
                for (int j = 0; j < oriIdList.Count; j++)
                {
                    // Each source id maps to one destination; the same oriId in two rows makes Add
                    // throw.
                    bossIdMap.Add(oriIdList[j], dstId);    
                }
            }
        }

        /// <summary>
        /// Returns the mapped resource id, or the input itself when unmapped. Example: if 101 maps
        /// to 100, GetFishMainResId(101) is 100, while an unmapped 205 returns 205.
        /// </summary>
        public static int GetFishMainResId(int oriId)
        {
            if (bossIdMap.ContainsKey(oriId))
            {
                return bossIdMap[oriId];
            }
            return oriId;
        }

        private void LoadCannon()
        {
            var table = LoadRawTable("ct_cannon");
            foreach (var (idString, row) in table)
            {
                var id = int.Parse(idString);
                // Every loaded cannon goes into cfgCannons; cannons holds only the ones
                // RefreshCannon selects.
                var cfg = new Cannon();
                cfg.cannonId = id;
                cfg.unlocked = false;                       // 是否解锁，默认为未解锁，服务器数据会修改该值
                cfg.maxLevel = int.Parse(row["level"]);
                cfg.curLevel = 0;                           // 当前等级，默认为0，服务器数据会修改该值
                cfg.series = int.Parse(row["series"]);
                cfg.series_icon = int.Parse(row["series_icon"]);
                cfg.name = row["name"];
                cfg.quality = int.Parse(row["quality"]);
                cfg.tag = int.Parse(row["tag"]);
                cfg.width = float.Parse(row["width"], CultureInfo.InvariantCulture);
                // Utils.StrArr2IntArr converts the comma-separated cells to ints, so these columns
                // must hold numbers.
                cfg.style = Utils.StrArr2IntArr(row["style"].Split(','));
                cfg.fire = Utils.StrArr2IntArr(row["fire"].Split(','));
                cfg.fury = Utils.StrArr2IntArr(row["fury"].Split(','));
                cfg.isLaserFury = int.Parse(row["fury_type"]);
                cfg.frag_id = int.Parse(row["frag_id"]);
                cfg.series_id = int.Parse(row["series_id"]);
                cfg.item_id = int.Parse(row["item_id"]);
                cfg.now_open = int.Parse(row["now_open"]);
                // fireAudio and furyAudio both come from the same audio column.
                cfg.fireAudio = row["audio"].Split(',');
                cfg.furyAudio = row["audio"].Split(',');

                // Groups are split by ';' and ids inside a group by ','; "1,2;3" gives
                // [[1,2],[3]].
                var effectStr = row["effect"].Split(';');   // 炮台特效
                cfg.effect = new List<int[]>();
                for (int i = 0, count = effectStr.Length; i < count; ++i)
                {
                    cfg.effect.Add(Utils.StrArr2IntArr(effectStr[i].Split(',')));
                }

                var specialityStr = row["speciality"].Split(';');
                cfg.speciality = new List<int[]>();
                for (int i = 0, count = specialityStr.Length; i < count; ++i)
                {
                    cfg.speciality.Add(Utils.StrArr2IntArr(specialityStr[i].Split(',')));
                }

                // Groups are split by ';' and each entry is "itemId:count". Example:
                // "5:10,6:2;7:1" gives [[(5,10),(6,2)],[(7,1)]].
                var materialStr = row["material"].Split(';');       // 突破所需炮台碎片
                cfg.material = new List<Cannon.Item[]>();
                for (int i = 0, count = materialStr.Length; i < count; ++i)
                {
                    var itemList = new List<Cannon.Item>();
                    var extends = materialStr[i].Split(',');
                    for (int j = 0, jc = extends.Length; j < jc; ++j)
                    {
                        var pairs = extends[j].Split(':');
                        // Entries without exactly one colon are skipped instead of throwing, so
                        // "0" or an empty cell yields no item.
                        if (pairs.Length == 2)
                        {
                            var item = new Cannon.Item();
                            item.itemId = int.Parse(pairs[0]);
                            item.count = int.Parse(pairs[1]);
                            itemList.Add(item);
                        }
                    }

                    // A group with no valid entries is dropped, so material indexes can shift:
                    // "0;5:1" gives a single group holding (5,1).
                    if (itemList.Count > 0)
                    {
                        cfg.material.Add(itemList.ToArray());
                    }
                }

                cfg.method = Utils.StrArr2IntArr(row["method"].Split(',')); 
                cfgCannons.Add(id, cfg);

                // Only cannons with a positive item_id are added to the reverse map; two cannons
                // with the same item_id make Add throw.
                if (cfg.item_id > 0)
                {
                    _itemID2CannonIDCaches.Add(cfg.item_id, id);
                }
            }
        }

        /// <summary>
        /// Replaces the owned set with the given server ids; ids with no loaded cannon are ignored,
        /// and a repeated id makes Add throw. The values are the same entries held in cfgCannons.
        /// </summary>
        public static void RefreshCannon(List<int> cannonIds)
        {
            inst.cannons.Clear();
            for (int i = 0; i < cannonIds.Count; ++i)
            {
                var id = cannonIds[i];
                if (inst.cfgCannons.ContainsKey(id))
                {
                    inst.cannons.Add(id, inst.cfgCannons[id]);
                }
            }
        }

        // 创建角色，服务器下发的炮台列表
        public static List<Cannon> GetCannons()
        {
            return inst.cannons.Values.ToList();
        }
        
        // 获取Cannnon配置表中的配置项
        public static Cannon GetCannon(int id)
        {
            // Looks up the owned set by cannon id first, then falls back to a linear search on
            // item_id, so callers may pass either id. A value that matches both resolves by cannon
            // id.
            if (inst.cannons.ContainsKey(id))
            {
                return inst.cannons[id];
            }
            else
            {
                foreach (var kv in inst.cannons)
                {
                    if (id == kv.Value.item_id)
                    {
                        return kv.Value;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 直接获取Cannon.cs中的配置
        /// 运行时会修改cannons对应配置中的curLevel，所以新增了该接口
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Cannon GetCfgCannon(int id)
        {
            if (inst.cfgCannons.ContainsKey(id))
            {
                return inst.cfgCannons[id];
            }
            
            // Same two-step lookup as GetCannon, but over every loaded cannon, owned or not.
            foreach (var kv in inst.cfgCannons)
            {
                if (id == kv.Value.item_id)
                {
                    return kv.Value;
                }
            }

            return null;
        }
        
        // 创建角色，服务器下发的炮台等级，如果level小于1则等于1（等级为0也是1）
        public static string GetCannonResStr(int id)
        {
            // A cannon that is not owned yields "1".
            string str = "1";
            if (inst.cannons.ContainsKey(id))
            {
                var cfg = inst.cannons[id];
                // Cannons with one level or at most one style use the bare id as the resource
                // name.
                if (cfg.maxLevel <= 1 || cfg.style.Length <= 1)
                {
                    str = id.ToString();
                }
                else
                {
                    // curLevel is 1-based and clamped to at least 0 as an index. Example: id 3,
                    // curLevel 2, style [10,11,12] gives "3_11"; curLevel 0 gives "3_10". curLevel
                    // above style.Length throws.
                    int level = Mathf.Max(0, cfg.curLevel - 1);
                    int style = cfg.style[level];
                    str = id.ToString() + "_" + style.ToString();
                }
            }
            return str;
        }
        
        /// <summary>
        /// 获取Cannnon中，已解锁的特效的介绍，从多个中选择一个等级最高的展示
        /// </summary>
        /// <param name="curLevel"></param>
        /// <returns></returns>
        public static string GetCannonUnlockedSpecialityDesc(int cannonId, int curLevel)
        {
            // Returns "" for a cannon that is not owned, or when none of its specialities is
            // unlocked at curLevel.
            if (!inst.cannons.ContainsKey(cannonId))
            {
                return "";
            }
            
            string str = "";
            string mstr = "";
            int ml = 0;
            
            var cfg = inst.cannons[cannonId];
            for (int i = 0; i < cfg.speciality.Count; ++i)
            {
                var specialityIds = cfg.speciality[i];
                foreach (var specialityId in specialityIds)
                {
                    // The helper writes str only when it finds an unlocked level, and returns that
                    // level's threshold or 0, so a 0 result never replaces mstr.
                    var level = GetCannonSpecialityUnlockedDesc(specialityId, curLevel, ref str);
                    // Keeps the description whose unlock threshold is highest; on ties the first
                    // one found wins. Example: speciality A with thresholds 1 and 5, B with 3,
                    // curLevel 4: A returns 1, B returns 3, so B's text is shown.
                    if (level > ml)
                    {
                        ml = level;
                        mstr = str;
                    }
                }
            }
            return mstr;
        }
        
        /// <summary>
        /// 炮台ItemId转换为CannonId
        /// </summary>
        /// <param name="itemID"></param>
        /// <returns></returns>
        public static int ItemID2CannonID(int itemID)
        {
            int val = 0;
            // Reads the reverse map built by LoadCannon; an unknown item id logs an error and
            // returns 0.
            if (inst._itemID2CannonIDCaches.TryGetValue(itemID, out val))
            {
                return val;
            }
            Debug.LogError(string.Format("ItemID2CannonID failed : {0}", itemID));
            return 0;
        }
        
        private void LoadCannonEffect()
        {
            var table = LoadRawTable("ct_cannon_effect");
            foreach (var (idString, row) in table)
            {
                var id = int.Parse(idString);
                var cfg = new CannonEffect();
                cfg.id = id;
                cfg.name = row["name"];
                cfg.icon = row["icon"];
                cfg.detail = row["detail"];
                cfg.desc = row["desc"];

                cannonEffects.Add(id, cfg);
            }
        }

        public static CannonEffect GetCannonEffect(int id)
        {
            if (inst.cannonEffects.ContainsKey(id))
            {
                return inst.cannonEffects[id];
            }
            return null;
        }

        private void LoadCannonFragment()
        {
            // Reads the cannon method table into cannonMethods.
            var table = LoadRawTable("ct_cannon_method");
            foreach (var (idString, row) in table)
            {
                int id = int.Parse(idString);
                var cfg = new CannonMethod();
                cfg.id = id;
                cfg.icon = row["icon"];
                cfg.desc = row["desc"];
                cfg.action = int.Parse(row["action"]);

                cannonMethods.Add(id, cfg);
            }
        }
        
        public static CannonMethod GetCannonMethod(int id)
        {
            if (inst.cannonMethods.ContainsKey(id))
            {
                return inst.cannonMethods[id];
            }
            return null;
        }

        private void LoadCannonSpeciality()
        {
            var table = LoadRawTable("ct_cannon_speciality");
            foreach(var (idString, row) in table)
            {
                var id = int.Parse(idString);
                var cfg = new CannonSpeciality();
                cfg.id = id;
                cfg.name = row["name"];
                cfg.icon = row["icon"];
                // Cells store line breaks as a literal backslash followed by n; this turns them
                // into real newlines.
                cfg.desc = row["desc"].Replace("\\n", "\n");
                LoadLevels(cfg, row["unlock"]);
                
                cannonSpeciality.Add(id, cfg);
            }
        }
        
        private void LoadLevels(CannonSpeciality cf, string unlock)
        {
            // "0" means no unlock levels, and levels is left as it was; the description getters
            // treat a null list as having none.
            if (unlock == "0") {return;}

            cf.levels = new List<CannonSpecialityLevel>();
            // Format is "level:percent" pairs split by ';'. Example: "1:10;5:20" gives levels
            // (1,10) then (5,20). An entry without a colon throws IndexOutOfRangeException.
            var items = unlock.Split(';');
            for (int i = 0, i_len = items.Length; i < i_len; i++)
            {
                var kvs = items[i].Split(':');
                var cfg = new CannonSpecialityLevel();
                cfg.level = int.Parse(kvs[0]);
                cfg.percent = int.Parse(kvs[1]);
                cf.levels.Add(cfg);
            }
        }
        
        public static CannonSpeciality GetCannonSpeciality(int id)
        {
            if (inst.cannonSpeciality.ContainsKey(id))
            {
                return inst.cannonSpeciality[id];
            }
            return null;
        }

        public static string GetCannonSpecialityDesc(int id, int curLevel)
        {
            if (!inst.cannonSpeciality.ContainsKey(id))
            {
                return "";
            }
            
            var cs = inst.cannonSpeciality[id];
            var levels = cs.levels;
            // A speciality without unlock levels shows its plain description.
            if (levels == null)
            {
                return cs.desc;
            }
            
            var str = new StringBuilder();
            var meetLevel = false;
            // Walks from the last level to the first and inserts each line at the front, so the
            // final text lists levels in table order.
            for (int i = levels.Count - 1; i >= 0; i--)
            {
                var level = levels[i];
                var color = "#849D9E";
                var suf = "";
                if (curLevel >= level.level)
                {
                    if (!meetLevel)
                    {
                        meetLevel = true;
                        color = "#fAE53B";
                    }
                    suf = Str("string_yijiesuo");
                }

                if (str.Length > 0)
                {
                    str.Insert(0, '\n');
                }

                // Each line shows its 1-based position, percent and level threshold, wrapped in a
                // rich-text color tag.
                str.Insert(0, string.Format("<color={0}>{1}{2}{3}% [{4}{5}] {6}</color>", 
                    color, i+1, Str("string_ji:"), level.percent, level.level, Str("string_xingkejiesuo"), suf));
            }
            
            return str.ToString();
        }
        
        /// <summary>
        /// Returns the threshold of the highest unlocked level and writes its formatted text into
        /// str, or returns 0 and leaves str unchanged. A threshold of 0 in the table is
        /// indistinguishable from none.
        /// </summary>
        public static int GetCannonSpecialityUnlockedDesc(int id, int curLevel, ref string str)
        {
            if (!inst.cannonSpeciality.ContainsKey(id))
            {
                return 0;
            }
            
            var cs = inst.cannonSpeciality[id];
            var levels = cs.levels;
            if (levels == null)
            {
                return 0;
            }
            
            // Searches from the end, so with ascending thresholds the first match is the highest
            // level curLevel has reached.
            for (int i = levels.Count - 1; i >= 0; i--)
            {
                var level = levels[i];
                if (curLevel >= level.level)
                {
                    // Unlike GetCannonSpecialityDesc, this passes cs.desc through Str and prefixes
                    // it to the single unlocked line.
                    str = string.Format("<color={0}>{1}\n{2}{3}{4}% [{5}{6}] {7}</color>", 
                        "#fAE53B", Str(cs.desc), i+ 1, Str("string_ji:"), level.percent, 
                        level.level, Str("string_xingkejiesuo"), Str("string_yijiesuo"));
                    return level.level;
                }
            }
            return 0;
        }
        
        private void LoadCardSysInfo()
        {
            var table = LoadRawTable("ct_cardsys_info");
            foreach(var (idString, row) in table)
            {
                var id = int.Parse(idString);
                var ins = new ConfigCardSysInfo();

                // The table key is stored as season_ver; GetCardSysInfo looks it up by that same
                // value.
                ins.season_ver = id;
                ins.groups_num = int.Parse(row["groups_num"]);
                ins.season_reward = int.Parse(row["season_reward"]);
                ins.type = int.Parse(row["type"]);

                configCardSysInfo.Add(id, ins);
            }
        }
        
        public static ConfigCardSysInfo GetCardSysInfo(int itemId)
        {
            if (inst.configCardSysInfo.ContainsKey(itemId))
            {
                return inst.configCardSysInfo[itemId];
            }
            return null;
        }

        private void LoadCardSys()
        {
            var table = LoadRawTable("ct_cardsys");
            foreach(var (idString, row) in table)
            {
                var id = int.Parse(idString);
                var ins = new ConfigCardSys();

                ins.card_id = id;
                ins.card_star = int.Parse(row["card_star"]);
                ins.card_type = int.Parse(row["card_type"]);
                ins.card_icon = row["card_icon"];
                ins.card_name = row["card_name"];
                ins.card_description = row["card_description"];

                configCardSys.Add(id, ins);
            }
        }
        
        public static ConfigCardSys GetCardSys(int itemId)
        {
            if (inst.configCardSys.ContainsKey(itemId))
            {
                return inst.configCardSys[itemId];
            }
            return null;
        }
        
        private void LoadCompetition()
        {
            var table = LoadRawTable("ct_competition");
            foreach(var (idString, row) in table)
            {
                var id = int.Parse(idString);
                var ins = new ConfigCompetition();

                ins.competition_id = id;
                ins.competition_type = int.Parse(row["competition_type"]);
                // The three time columns are kept as raw strings; the reward amounts are parsed as
                // long, so they can exceed int range.
                ins.competition_starttime = row["competition_starttime"];
                ins.competition_endtime = row["competition_endtime"];
                ins.competition_signuptime = row["competition_signuptime"];
                ins.competition_ticket = int.Parse(row["competition_ticket"]);
                ins.competition_length = int.Parse(row["competition_length"]);
                ins.competition_bullet_number = int.Parse(row["competition_bullet_number"]);
                ins.dailygoal_1 = int.Parse(row["dailygoal_1"]);
                ins.reward_1_type = int.Parse(row["reward_1_type"]);
                ins.reward_1_number = long.Parse(row["reward_1_number"]);
                ins.dailygoal_2 = int.Parse(row["dailygoal_2"]);
                ins.reward_2_type = int.Parse(row["reward_2_type"]);
                ins.reward_2_number = long.Parse(row["reward_2_number"]);

                competition.Add(id, ins);
            }
        }
        
        public static ConfigCompetition GetCompetition(int index)
        {
            if (inst.competition.ContainsKey(index))
            {
                return inst.competition[index];
            }
            return null;
        }

        private void LoadDailyQuest()
        {
            var table = LoadRawTable("ct_daily_quest");
            foreach(var (idString, row) in table)
            {
                var id = int.Parse(idString);
                var ins = new DailyQuest();

                ins.quest_id = id;
                ins.quest_description = row["quest_description"];
                ins.quest_activevalue = int.Parse(row["quest_activevalue"]);
                ins.quest_goal = int.Parse(row["quest_goal"]);
                ins.quest_available = int.Parse(row["quest_available"]);
                ins.quest_icon = row["quest_icon"];

                DailyQuests.Add(id, ins);
            }
        }
        
        public static DailyQuest GetDailyQuest(int quest_id)
        {
            if (inst.DailyQuests.ContainsKey(quest_id))
            {
                return inst.DailyQuests[quest_id];
            }
            return null;
        }

        private void LoadDailyQuestLucky()
        {
            var table = LoadRawTable("ct_dailyquest_lucky");
            foreach(var (key, row) in table)
            {
                int position_id = int.Parse(key);
                var ins = new DailyQuestLucky();

                ins.position_id = position_id;
                ins.item_id = int.Parse(row["item_id"]);
                ins.number = long.Parse(row["number"]);
                ins.probability = int.Parse(row["probability"]);
                ins.icon_scale = float.Parse(row["icon_scale"], CultureInfo.InvariantCulture);
                ins.icon = row["icon"];

                DailyQuestLuckys.Add(position_id, ins);
            }
        }
        
        public static DailyQuestLucky GetDailyQuestLucky(int position_id)
        {
            if (inst.DailyQuestLuckys.ContainsKey(position_id))
            {
                return inst.DailyQuestLuckys[position_id];
            }
            return null;
        }

        private void LoadDailyQuestReward()
        {
            var table = LoadRawTable("ct_dailyquest_reward");
            foreach(var (key, row) in table)
            {
                int reward_lvl = int.Parse(key);
                var ins = new DailyQuestReward();

                ins.reward_lvl = reward_lvl;
                ins.active_value = int.Parse(row["active_value"]);
                ins.reward1_type = int.Parse(row["reward1_type"]);
                ins.reward1_number = long.Parse(row["reward1_number"]);
                ins.reward2_number = long.Parse(row["reward2_number"]);
                ins.reward1_icon = row["reward1_icon"];
                ins.reward2_type = int.Parse(row["reward2_type"]);
                ins.reward2_icon = row["reward2_icon"];

                DailyQuestRewards.Add(reward_lvl, ins);
            }
        }
        
        public static DailyQuestReward GetDailyQuestReward(int reward_lvl)
        {
            if (inst.DailyQuestRewards.ContainsKey(reward_lvl))
            {
                return inst.DailyQuestRewards[reward_lvl];
            }
            return null;
        }

        private void LoadDuanWuTask()
        {
            var table = LoadRawTable("ct_duanwu_task");
            foreach(var (idString, row) in table)
            {
                var id = int.Parse(idString);
                var ins = new DuanWuTask();

                ins.task_id = id;
                ins.task_description = row["task_description"];
                ins.task_viplimit = int.Parse(row["task_viplimit"]);
                ins.task_goal = int.Parse(row["task_goal"]);
                ins.task_weaponlvl = int.Parse(row["task_weaponlvl"]);
                ins.reward = int.Parse(row["reward"]);
                ins.reward_number = long.Parse(row["reward_number"]);
                ins.reward_icon = row["reward_icon"];

                DuanWuTasks.Add(id, ins);
            }
        }
        
        public static DuanWuTask GetDuanWuTask(int taskId)
        {
            if (inst.DuanWuTasks.ContainsKey(taskId))
            {
                return inst.DuanWuTasks[taskId];
            }
            return null;
        }

        private void LoadConfigEggTips()
        {
            var table = LoadRawTable("ct_egg_tips");
            foreach(var (idString, row) in table)
            {
                var id = int.Parse(idString);
                var cfg = new ConfigEggTips();
                // index and item are read from their own columns; the row key only keys the
                // dictionary.
                cfg.index = int.Parse(row["index"]);
                cfg.item = int.Parse(row["item"]);
                configEggTips.Add(id, cfg);
            }
        }

        /// <summary>
        /// Returns the item column for a row key, or 0 when the key is absent.
        /// </summary>
        public static int GetConfigEggId(int id)
        {
            if (inst.configEggTips.ContainsKey(id)) return inst.configEggTips[id].item;
            return 0;
        }

        /// <summary>
        /// Reverse lookup by linear scan: returns the index of the first row whose item matches, or
        /// 0 if none does.
        /// </summary>
        public static int GetEggInnerId(int itemId)
        {
            foreach (var item in inst.configEggTips)
            {
                if (item.Value.item == itemId) return item.Value.index;
            }
            return 0;
        }
        
        
        private void LoadEmoji()
        {
            var table = LoadRawTable("ct_emoji");
            foreach (var (idString, row) in table)
            {
                var itemId = int.Parse(idString);
                var cfg = new Emoji();
                cfg.itemId = itemId;
                cfg.spineName = row["spine_name"];
                cfg.dirName = row["dir_name"];
                cfg.playTime = float.Parse(row["play_time"], CultureInfo.InvariantCulture);

                emojis.Add(itemId, cfg);
            }
        }

        public static Emoji GetEmoji(int itemId)
        {
            if (inst.emojis.ContainsKey(itemId))
            {
                return inst.emojis[itemId];
            }

            // Unlike the other getters, a miss here also logs a warning before returning null.
            GameLogger.LogWarning($"Not found item id : {itemId}");
            return null;
        }
    }
}
