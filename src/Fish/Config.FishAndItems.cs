/*
 * Reads the game's configuration tables through LoadRawTable, which yields one row of column-name
 * to cell-text values per row key, and turns each row into a typed record stored in a dictionary
 * on the shared inst object. Every loader parses its cells strictly, so a single malformed number
 * or a repeated key throws and stops that table partway. The static getters read those
 * dictionaries. They answer a miss with null, 0, an empty string or the key itself, depending on
 * the getter. The item helpers also translate between local IDs, server IDs offset by 10000, and
 * names such as "user:chip" or "item:<id>".
 */
using System;
using YooAsset;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

namespace Fish
{
    public partial class Config
    {
        /// <summary>
        /// Loads ct_experssion keyed by expression ID. Every listed numeric column must parse as an
        /// int.
        /// </summary>
        private void LoadExperssion()
        {
            foreach (var pair in LoadRawTable("ct_experssion", "Config"))
            {
                // The row key must be integer text. A key such as "12a" makes int.Parse throw
                // before any column of that row is read, and the same holds for every loader here.
                var key = int.Parse(pair.Key);
                var row = pair.Value;
                var tmp = new ConfigExperssion();
                // The row key also becomes expression_id, so the record carries its own ID for
                // callers that only hold the record.
                tmp.expression_id = key;
                // expression_type and both charm columns are whole numbers, so a cell such as
                // "2.5" throws.
                tmp.expression_type = int.Parse(row["expression_type"]);
                tmp.increase_othercharm = int.Parse(row["increase_othercharm"]);
                tmp.expression_cost = int.Parse(row["expression_cost"]);
                // Icon and text columns are copied as raw strings with no parsing, so an empty
                // cell is accepted for them.
                tmp.expression_icon = row["expression_icon"];
                tmp.increase_owncharm = int.Parse(row["increase_owncharm"]);
                tmp.expression_text = row["expression_text"];
                experssion.Add(key, tmp);
            }
        }
        /// <summary>
        /// Returns the record stored at load time, or null when the table has no such row, so
        /// callers must null-check.
        /// </summary>
        public static ConfigExperssion GetExperssionById(int index)
        {
            if (inst.experssion.ContainsKey(index))
            {
                return inst.experssion[index];
            }

            return null;
        }
        
        /// <summary>
        /// Returns the live dictionary, not a copy. Callers must not modify it.
        /// </summary>
        public static Dictionary<int, ConfigExperssion> GetExperssion()
        {
            return inst.experssion;
        }

        private void LoadFish()
        {
            foreach (var pair in LoadRawTable("ct_fish", "Config"))
            {
                var key = int.Parse(pair.Key);
                var row = pair.Value;

                // Fish here names the record type that holds one ct_fish row, and the row key
                // becomes its fishResId.
                var tmp = new Fish();
                tmp.fishResId = key;
                // fish_type and score are int columns. A decimal such as 1.5 here makes int.Parse
                // throw, unlike the float columns that follow.
                tmp.fishType = int.Parse(row["fish_type"]);
                tmp.score = int.Parse(row["score"]);
                // Invariant culture keeps "1.5" parsing as 1.5 on devices whose locale uses a
                // comma decimal separator.
                tmp.fishValue = float.Parse(row["value"], CultureInfo.InvariantCulture.NumberFormat);
                tmp.fishName = row["fish_name"];
                // priority and effect_priority are the values returned by GetFishPriority and
                // GetFishEffectPriority.
                tmp.priority = float.Parse(row["priority"], CultureInfo.InvariantCulture.NumberFormat);
                tmp.effectPriority = float.Parse(row["effect_priority"], CultureInfo.InvariantCulture.NumberFormat);

                // Every comma-separated entry must parse as an int. An empty cell makes int.Parse
                // throw and stops the whole load. The same applies to the death effect, float
                // score and frame lists below.
                var rawMoneyEffect = row["coin_effect"].Split(',');
                // Example: "5,7" splits into two strings and becomes the array [5, 7], so the
                // array length always equals the number of comma-separated entries.
                var moneyEffect = new int[rawMoneyEffect.Length];
                for (var i = 0; i < moneyEffect.Length; ++i)
                {
                    moneyEffect[i] = int.Parse(rawMoneyEffect[i]);
                }

                tmp.moneyEffect = moneyEffect;

                var rawDieEffect = row["death_effect"].Split(',');
                var dieEffect = new int[rawDieEffect.Length];
                for (var i = 0; i < dieEffect.Length; ++i)
                {
                    dieEffect[i] = int.Parse(rawDieEffect[i]);
                }

                tmp.dieEffect = dieEffect;

                // float_score is read into scoreMultiples as int entries, so each entry must be a
                // whole number.
                var rawFloatScore = row["float_score"].Split(',');
                var floatScore = new int[rawFloatScore.Length];
                for (var i = 0; i < floatScore.Length; ++i)
                {
                    floatScore[i] = int.Parse(rawFloatScore[i]);
                }

                tmp.scoreMultiples = floatScore;

                // Dictionary.Add throws on a duplicate ID, so every table key must be unique. The
                // same holds for all the loaders in this file.
                fishes.Add(key, tmp);
            }
        }

        /// <summary>
        /// Returns the stored record or null. The two priority getters below use the same lookup
        /// but return 0 instead of null on a miss.
        /// </summary>
        public static Fish GetFish(int fishResId)
        {
            if (inst.fishes.ContainsKey(fishResId))
            {
                return inst.fishes[fishResId];
            }

            return null;
        }

        /// <summary>
        /// 获取鱼生成机制优先级
        /// </summary>
        public static float GetFishPriority(int fishResId)
        {
            // A missing fish yields 0, which is the same value as a configured priority of 0, so
            // callers cannot tell the two apart from the result alone.
            if (inst.fishes.ContainsKey(fishResId))
            {
                return inst.fishes[fishResId].priority;
            }

            return 0;
        }

        /// <summary>
        /// 获取鱼特效优先级
        /// </summary>
        public static float GetFishEffectPriority(int fishResId)
        {
            // Same lookup as GetFishPriority, and an unknown fish also yields 0.
            if (inst.fishes.ContainsKey(fishResId))
            {
                return inst.fishes[fishResId].effectPriority;
            }

            return 0;
        }

        private void LoadFishFrame()
        {
            // Keys are stored as fishResId, but nothing here checks that a matching row exists in
            // ct_fish.
            foreach (var pair in LoadRawTable("ct_fish_frame", "Config"))
            {
                var key = int.Parse(pair.Key);
                var row = pair.Value;

                var tmp = new FishFrame();
                tmp.fishResId = key;

                // Example: "1,2,3" becomes [1, 2, 3]. The normal and fast delays below share this
                // one frame list, and only the catch animation has its own frames.
                var rawNormalFrames = row["normal_frames"].Split(',');
                var normalFrames = new int[rawNormalFrames.Length];
                for (var i = 0; i < normalFrames.Length; ++i)
                {
                    normalFrames[i] = int.Parse(rawNormalFrames[i]);
                }
                tmp.normalFrames = normalFrames;
                tmp.normalDelay = float.Parse(row["normal_delay"], CultureInfo.InvariantCulture.NumberFormat);
                tmp.fastDelay = float.Parse(row["fast_delay"], CultureInfo.InvariantCulture.NumberFormat);

                var rawCatchFrames = row["catch_frames"].Split(',');
                var catchFrames = new int[rawCatchFrames.Length];
                for (var i = 0; i < catchFrames.Length; ++i)
                {
                    catchFrames[i] = int.Parse(rawCatchFrames[i]);
                }
                tmp.catchFrames = catchFrames;
                tmp.catchDelay = float.Parse(row["catch_delay"], CultureInfo.InvariantCulture.NumberFormat);

                fishFrames.Add(key, tmp);
            }
        }

        /// <summary>
        /// Returns the whole frame record or null. NormalFrames and CatchFrames below return one
        /// array from the same record and also return null on a miss.
        /// </summary>
        public static FishFrame GetFishFrame(int fishResId)
        {
            if (inst.fishFrames.ContainsKey(fishResId))
            {
                return inst.fishFrames[fishResId];
            }

            return null;
        }

        /// <summary>
        /// 获取普通帧
        /// </summary>
        public static int[] NormalFrames(int fishResId)
        {
            // A miss returns null rather than an empty array, so callers must null-check before
            // reading Length.
            if (inst.fishFrames.ContainsKey(fishResId))
            {
                return inst.fishFrames[fishResId].normalFrames;
            }

            return null;
        }

        /// <summary>
        /// 获取捕捉帧
        /// </summary>
        public static int[] CatchFrames(int fishResId)
        {
            if (inst.fishFrames.ContainsKey(fishResId))
            {
                return inst.fishFrames[fishResId].catchFrames;
            }

            return null;
        }

        /// <summary>
        /// Keyed by the current weapon ID. All cost and multiple columns must parse as int.
        /// </summary>
        private void LoadForge()
        {
            // Each ct_weapon_upgrade row is keyed by the weapon ID it upgrades from, which is
            // stored as current_weapon.
            foreach (var pair in LoadRawTable("ct_weapon_upgrade", "Config"))
            {
                var key = int.Parse(pair.Key);
                var row = pair.Value;

                var forge = new Forge();
                forge.current_weapon = key;
                // Unlock, level, cost and multiple columns are ints. A value past int's range,
                // such as 3000000000, makes int.Parse throw an OverflowException and stops the
                // table.
                forge.weapon_unlock = int.Parse(row["weapon_unlock"]);
                forge.weapon_lvl = int.Parse(row["weapon_lvl"]);
                forge.diamond = int.Parse(row["diamond"]);
                forge.purplecrystal = int.Parse(row["purplecrystal"]);
                forge.bluecrystal = int.Parse(row["bluecrystal"]);
                forge.yellowcrystal = int.Parse(row["yellowcrystal"]);
                forge.redcrystal = int.Parse(row["redcrystal"]);
                forge.eldstone = int.Parse(row["eldstone"]);
                forge.score_multiple = int.Parse(row["score_multiple"]);
                forges.Add(key, forge);
            }
        }

        /// <summary>
        /// 获取武器
        /// </summary>
        public static Forge GetForge(int weaponId)
        {
            // Weapon IDs without a row return null.
            if (inst.forges.ContainsKey(weaponId))
            {
                return inst.forges[weaponId];
            }

            return null;
        }
        
        /// <summary>
        /// Each fragment key maps to the item ID read from the "item" column.
        /// </summary>
        public void LoadFragmentMap()
        {   
            foreach (var pair in LoadRawTable("ct_fragment_map", "Config"))
            {
                var key = int.Parse(pair.Key);
                var row = pair.Value;

                // Only the item column is kept, so the map is a plain int-to-int lookup shared by
                // GetFragmentItemName and FragmentId2ArtifaceId.
                var forge = int.Parse(row["item"]);
                fragmentMap.Add(key, forge);
            }
        }

        /// <summary>
        /// Only the "item:&lt;n&gt;" form is accepted, and n must be a fragment key. Anything else
        /// returns null. A non-numeric suffix makes int.Parse throw instead of returning null.
        /// </summary>
        public static string GetFragmentItemName(string name)
        {
            // A null name throws at StartsWith. Unlike FragmentId2ArtifaceId, the number after the
            // prefix is used as the key with no offset added. For example, "item:10005" reads key
            // 10005, and a stored 10042 returns "item:10042".
            if (name.StartsWith("item:"))
            {
                var fragment = int.Parse(name.Substring("item:".Length));
                int itemID;
                if (inst.fragmentMap.TryGetValue(fragment, out itemID))
                {
                    return string.Format("item:{0}", itemID);
                }
            }

            return null;
        }
        
        /// <summary>
        /// Maps a fragment ID to its artifact ID through the fragment map, which is keyed with
        /// 10000 added. Example: fragment 5 reads key 10005, and a stored value of 10042 returns
        /// 42. An unmapped ID comes back unchanged.
        /// </summary>
        public static int FragmentId2ArtifaceId(int fragmentId)
        {
            if (inst.fragmentMap.ContainsKey(fragmentId + 10000))
            {
                return inst.fragmentMap[fragmentId + 10000] - 10000;
            }
            return fragmentId;
        }
        
        private void LoadConfigGuideInfo()
        {
            foreach (var pair in LoadRawTable("ct_guide", "Config"))
            {
                var key = int.Parse(pair.Key);
                var row = pair.Value;
                var tmp = new ConfigGuideInfo();

                tmp.guideId = key;
                // Text, start event and click action are kept as raw strings, and empty cells are
                // allowed for them.
                tmp.guideText = row["guideText"];
                tmp.startEvent = row["event"];
                tmp.clickEvent = row["clickAction"];
                // The show and click flags are stored as ints, not bools, so values other than 0
                // and 1 pass through unchanged to whoever reads them.
                tmp.showFinger = int.Parse(row["showFinger"]);
                tmp.showType = int.Parse(row["showType"]);
                tmp.clickType = int.Parse(row["clickType"]);
                tmp.isShowText = int.Parse(row["isShowText"]);
                tmp.isShowBG = int.Parse(row["isShowBg"]);
                // nextId links the guide steps into a chain of tutorial steps.
                tmp.nextId = int.Parse(row["nextId"]);
                // The DialogPos column is stored as dialogDir.
                tmp.dialogDir = int.Parse(row["DialogPos"]);
                
                guideInfoDic.Add(key,tmp);
            }
        }

        /// <summary>
        /// Returns a single step or null. Nothing here walks the nextId chain.
        /// </summary>
        public static ConfigGuideInfo GetConfigGuideInfo(int id)
        {
            if (inst.guideInfoDic.ContainsKey(id))
            {
                return inst.guideInfoDic[id];
            }
            return null;
        }

        private void LoadItem()
        {
            // Reads the same table as LoadItem into a separate dictionary with more columns. Both
            // loaders must agree on the columns they share.
            foreach (var pair in LoadRawTable("ct_item_new", "Config"))
            {
                var key = int.Parse(pair.Key);
                var row = pair.Value;

                // Item is the record returned by GetItem and read by the icon and ID helpers.
                // LoadItemNew builds the fuller ItemTable from the same ct_item_new table.
                var item = new Item();

                item.itemId = key;
                item.skillId = int.Parse(row["skill_id"]);
                // value is a long here but price is an int, while LoadItemNew parses price as a
                // long. A price above 2147483647 loads there but makes this loader throw.
                item.value = long.Parse(row["value"]);
                item.maxNumber = int.Parse(row["max_number"]);
                item.price = int.Parse(row["price"]);
                item.icon = row["icon"];
                item.bigIcon = row["big_icon"];
                item.itemName = row["item_name"];
                // itemDesc and itemDesc2 come from the preview description columns.
                item.itemDesc = row["preview_desc1"];
                item.itemDesc2 = row["preview_desc2"];
                // An empty actions cell becomes an empty array, because Split would otherwise
                // yield one empty string.
                item.actions = row["actions"] == "" ? new string[0] : row["actions"].Split(',');
                // Item IDs below 10000 are offset by 10000 to form the server-side ID, so 42
                // becomes 10042. Larger keys are used as they are. AdjustItemId performs the
                // reverse step for IDs in the 10000 to 20000 range.
                item.serve_id = key < 10000 ? key + 10000 : key;
                items.Add(key, item);
            }
        }

        /// <summary>
        /// Empty body. Calling it has no effect.
        /// </summary>
        public static void ReplaceItemDescAction()
        {
        }

        /// <summary>
        /// 获取道具
        /// </summary>
        public static Item GetItem(int itemId)
        {
            // Gold (101), diamond (102) and 2025 have no rows in the item table. A new, unshared
            // Item with only the icon, name and description set is built on every call. Changing
            // the result does not affect later calls.
            if (itemId == 101)
            {
                Item coin = new Item();
                coin.itemId = 101;
                coin.icon = "icon_gold";
                // Name and description use the same localized key, so the two fields always hold
                // the same text for these built-in items.
                coin.itemName = Config.Str("string_jinbi");
                coin.itemDesc = Config.Str("string_jinbi");
                return coin;
            }
            else if (itemId == 102)
            {
                Item diamond = new Item();
                diamond.itemId = 102;
                diamond.icon = "icon_diamond";
                diamond.itemName = Config.Str("string_zuanshi");
                diamond.itemDesc = Config.Str("string_zuanshi");
                return diamond;
            }
            else if (itemId == 2025)
            {
                Item drips = new Item();
                drips.itemId = 2025;
                drips.icon = "icon_jingcui";
                drips.itemName = Config.Str("string_jingcui");
                drips.itemDesc = Config.Str("string_jingcui");
                return drips;
            }

            // Every other ID returns the record stored in the table, shared by all callers, so a
            // change to it is seen by later lookups. IDs not in the table return null.
            if (inst.items.ContainsKey(itemId))
            {
                return inst.items[itemId];
            }

            return null;
        }

        /// <summary>
        /// 获取道具图标
        /// </summary>
        public static string GetItemIcon(int itemId)
        {
            // The item table is checked first, so a table row with ID 101 or 102 would override
            // these built-in icons. GetItem checks in the opposite order.
            if (inst.items.ContainsKey(itemId))
            {
                return inst.items[itemId].icon;
            }
            else if (itemId == 101)
            {
                return "icon_gold";
            }
            else if (itemId == 102)
            {
                return "icon_diamond";
            }

            // 2025 and every other ID outside the table return null here, although GetItem builds
            // a record for 2025.
            return null;
        }

        public static string GetItemIcon(string name)
        {
            // Null or empty names return "" rather than null, unlike the int overload, which
            // returns null when nothing is found.
            if (string.IsNullOrEmpty(name))
            {
                return "";
            }

            // Names are matched exactly and case-sensitively. "user:conch" has no icon here, so it
            // reaches the bare-number branch, fails to parse and returns "".
            if (name == "user:chip")
            {
                return "icon_gold";
            }
            else if (name == "user:diamond")
            {
                return "icon_diamond";
            }
            else if (name == "user:medal" || name == "user:coupon")
            {
                return "icon_medal";
            }
            else if (name == "user:drips")
            {
                return "icon_jingcui";
            }
            else if (name.StartsWith("item:"))
            {
                int itemId;
                // TryParse stops a malformed suffix such as "item:abc" from throwing, and "" is
                // returned instead.
                if (int.TryParse(name.Substring("item:".Length), out itemId))
                {
                    // "item:" names may carry the server-side ID, so it is folded back before the
                    // lookup. "item:10042" reads local item 42.
                    var mapId = AdjustItemId(itemId);
                    // The icon comes from the stored Item, so an item with an empty icon cell
                    // returns "" just like a miss.
                    if (inst.items.ContainsKey(mapId))
                    {
                        return inst.items[mapId].icon;
                    }
                }
                else
                {
                    return "";
                }
            }
            else
            {
                int itemId;
                if (int.TryParse(name, out itemId))
                {
                    // A bare numeric name is treated like the "item:" form, so "10042" also
                    // resolves to item 42.
                    itemId = AdjustItemId(itemId);
                    if (inst.items.ContainsKey(itemId))
                    {
                        return inst.items[itemId].icon;
                    }
                }
            }

            // Reached when a parsed ID has no table row or the name is unrecognized. Both give the
            // same empty result as a null name.
            return "";
        }
        
        /// <summary>
        /// Uses the same name rules as the string GetItemIcon, but table items return bigIcon. The
        /// currency names still return their small icon names.
        /// </summary>
        public static string GetItemBigIcon(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "";
            }

            if (name == "user:chip")
            {
                return "icon_gold";
            }
            else if (name == "user:diamond")
            {
                return "icon_diamond";
            }
            else if (name == "user:medal" || name == "user:coupon")
            {
                return "icon_medal";
            }
            else if (name == "user:drips")
            {
                return "icon_jingcui";
            }
            else if (name.StartsWith("item:"))
            {
                int itemId;
                if (int.TryParse(name.Substring("item:".Length), out itemId))
                {
                    // Same folding as GetItemIcon, so "item:10042" reads the bigIcon of local item
                    // 42.
                    var mapId = AdjustItemId(itemId);
                    if (inst.items.ContainsKey(mapId))
                    {
                        return inst.items[mapId].bigIcon;
                    }
                }
                else
                {
                    return "";
                }
            }
            else
            {
                int itemId;
                if (int.TryParse(name, out itemId))
                {
                    itemId = AdjustItemId(itemId);
                    if (inst.items.ContainsKey(itemId))
                    {
                        return inst.items[itemId].bigIcon;
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// 获取道具ID
        /// </summary>
        public static int GetItemId(string name)
        {
            // A null name passes these equality checks but throws at StartsWith further down.
            if (name == "user:chip")
            {
                return 101;
            }
            else if (name == "user:diamond")
            {
                return 102;
            }
            else if (name == "user:medal" || name == "user:coupon")
            {
                // Medal and coupon share ID 103, so this mapping cannot be reversed to a single
                // name.
                return 103;
            }
            else if (name == "user:conch")
            {
                return 104;
            }
            else if (name == "user:drips")
            {
                return 2025;
            }
            else if (name.StartsWith("item:") && name != "item:all_privilege")
            {
                int result;
                // Example: "item:10042" and "item:42" both yield 42, because AdjustItemId folds
                // only 10001 to 19999.
                if (int.TryParse(name.Substring("item:".Length), out result))
                {
                    // Returns the local ID without checking that the item exists, so an unknown
                    // numeric ID still comes back nonzero.
                    return AdjustItemId(result);
                }
                else
                {
                    // A non-numeric suffix returns 0 here, without trying the later fixed names or
                    // the bare-number branch.
                    return 0;
                }
            }
            else if (name == "gangzhu")
            {
                // Fixed mappings for names that have no table lookup. These IDs are returned
                // without checking any table.
                return 3588;
            }
            else if (name == "item:all_privilege")
            {
                // Reached only because the item: branch above excludes this exact name. Without
                // that exclusion, TryParse would fail there and 0 would be returned.
                return 959595;
            }
            else
            {
                int result;
                // A bare number is folded like the item: form, so "10042" returns 42. Non-numeric
                // names fall through to 0.
                if (int.TryParse(name, out result))
                {
                    result = AdjustItemId(result);
                    return result;
                }
            }

            // 0 is the result for every unmatched name, so callers treat 0 as no item.
            return 0;
        }

        /// <summary>
        /// 获取服务器道具ID
        /// </summary>
        public static int GetServeId(int itemId)
        {
            // Example: local item 42 returns 10042, and AdjustItemId(10042) gives back 42. Key
            // 15000 keeps 15000 as its server ID, and AdjustItemId turns that into 5000. An ID
            // missing from the table returns 0.
            if (inst.items.ContainsKey(itemId))
            {
                return inst.items[itemId].serve_id;
            }

            return 0;
        }

        /// <summary>
        /// 通过道具图标获取道具ID
        /// </summary>
        public static int GetItemIdByIcon(string icon)
        {
            // Linear scan in dictionary order that returns the first item whose icon matches. If
            // several items share an icon, which ID comes back is not defined. This throws if any
            // loaded icon is null.
            foreach (var item in inst.items)
            {
                if (item.Value.icon.Equals(icon))
                {
                    return item.Key;
                }
            }

            // 0 is also the not-found value, so an item keyed 0 cannot be told apart from a miss.
            return 0;
        }

        /// <summary>
        /// Folds IDs strictly between 10000 and 20000 down by 10000, so 10042 becomes 42. Exactly
        /// 10000, 20000 and anything outside that range pass through unchanged.
        /// </summary>
        public static int AdjustItemId(int itemId)
        {
            if (itemId > 10000 && itemId < 20000)
            {
                return itemId - 10000;
            }
            else
            {
                return itemId;
            }
        }

        private void LoadItemBox()
        {
            foreach (var pair in LoadRawTable("ct_item_box", "Config"))
            {
                var key = int.Parse(pair.Key);
                var row = pair.Value;

                var data = new ItemBoxTable();
                data.itemId = key;
                data.BoxType = int.Parse(row["box_item_type"]);
                data.RandomType = int.Parse(row["random_type"]);
                // View lists are separated by semicolons, not the commas used by the fish tables.
                data.ItemList = UniFramework.Utility.StringConvert.StringToValueList<int>(row["item_view_list"], ';');
                // Counts come from a separate column, so ItemList and ItemCounts pair up by
                // position only when both cells list the same number of entries. Nothing here
                // checks that.
                data.ItemCounts = UniFramework.Utility.StringConvert.StringToValueList<int>(row["count_view_list"], ';');
                itemBoxTables.Add(key, data);
            }
        }

        public static ItemBoxTable GetItemBoxTable(int itemId)
        {
            if(inst.itemBoxTables.ContainsKey(itemId))
            {
                return inst.itemBoxTables[itemId];
            }

            // Misses log a warning and return null, so callers must null-check.
            GameLogger.LogWarning($"Not found item box id : {itemId}");
            return null;
        }

        private void LoadItemFragment()
        {
            foreach (var pair in LoadRawTable("ct_item_fragment", "Config"))
            {
                var key = int.Parse(pair.Key);
                var row = pair.Value;

                var data = new ItemFragmentTable();
                data.itemId = key;
                // target_item_id links the fragment to an item, and FragmentID2ItemID returns it.
                // Both columns must be ints.
                data.targetItemID = int.Parse(row["target_item_id"]);
                data.useCopies = int.Parse(row["use_copies"]);
                itemFragmentTables.Add(key, data);

                // Keeps only the first fragment seen for each target item, so when several
                // fragments share a target, ItemID2FragmentID returns the one enumerated first.
                if (!itemIDMapFragmentIDCache.ContainsKey(data.targetItemID))
                    itemIDMapFragmentIDCache.Add(data.targetItemID, key);
            }
        }

        /// <summary>
        /// Keyed by fragment ID, not by the target item. A miss logs a warning and returns null.
        /// </summary>
        public static ItemFragmentTable GetItemFragmentTable(int itemId)
        {
            if (inst.itemFragmentTables.ContainsKey(itemId))
            {
                return inst.itemFragmentTables[itemId];
            }

            GameLogger.LogWarning($"Not found item fragment id : {itemId}");
            return null;
        }

        /// <summary>
        /// 通过碎片ID获取道具ID
        /// </summary>
        public static int FragmentID2ItemID(int fragmentID)
        {
            ItemFragmentTable itemTable;
            // Unlike GetItemFragmentTable, a miss here returns 0 without logging anything.
            if (inst.itemFragmentTables.TryGetValue(fragmentID, out itemTable))
                return itemTable.targetItemID;
            return 0;
        }
        
        /// <summary>
        /// Logs an error and returns 0 when the item has no fragment. Use ItemID2FragmentIDNoError
        /// when a miss is expected.
        /// </summary>
        public static int ItemID2FragmentID(int itemID)
        {
            int fragmentID;
            if (inst.itemIDMapFragmentIDCache.TryGetValue(itemID, out fragmentID))
                return fragmentID;
            
            GameLogger.LogError($"Not found item fragment : {itemID}");
            return 0;
        }

        public static int ItemID2FragmentIDNoError(int itemID)
        {
            int fragmentID;
            // Reads the same first-fragment-wins cache that LoadItemFragment fills, but a miss
            // stays silent.
            if (inst.itemIDMapFragmentIDCache.TryGetValue(itemID, out fragmentID))
                return fragmentID;
            
            return 0;    
        }

        private void LoadItemNew()
        {
            foreach (var pair in LoadRawTable("ct_item_new", "Config"))
            {
                var key = int.Parse(pair.Key);
                var row = pair.Value;

                var data = new ItemTable();
                data.itemId = key;
                data.skillId = int.Parse(row["skill_id"]);
                // Any nonzero value counts as visible. award_display below is true only for
                // exactly 1.
                data.visibleInBag = int.Parse(row["visible_in_bag"]) == 0 ? false : true;
                data.value = long.Parse(row["value"]);
                data.price = long.Parse(row["price"]);
                data.maxNumber = int.Parse(row["max_number"]);
                // LoadItem does not read icon_atlas, so only ItemTable records carry it.
                data.icon_atlas = row["icon_atlas"];
                data.icon = row["icon"];
                data.bigIcon = row["big_icon"];
                data.itemName = row["item_name"];
                data.bagDesc1 = row["item_bag_desc1"];
                data.bagDesc2 = row["item_bag_desc2"];
                // Same empty-cell rule for actions as in LoadItem. A cell "a,b" becomes two
                // entries, and an empty cell becomes a zero-length array.
                data.actions = row["actions"] == "" ? new string[0] : row["actions"].Split(',');
                data.time_limit = int.Parse(row["time_limit"]);
                data.vip_limit = int.Parse(row["vip_limit"]);
                data.vip_limit_new = int.Parse(row["vip_limit_new"]);
                data.group_id = int.Parse(row["group_id"]);
                data.item_type = int.Parse(row["item_type"]);
                data.quality = int.Parse(row["quality"]);
                data.preview_title = row["preview_title"];
                data.preview_desc1 = row["preview_desc1"];
                data.preview_desc2 = row["preview_desc2"];
                // Preview position and zoom are floats read with the invariant culture, like the
                // fish values.
                data.preview_posX = float.Parse(row["preview_positionX"], CultureInfo.InvariantCulture.NumberFormat);
                data.preview_posY = float.Parse(row["preview_positionY"], CultureInfo.InvariantCulture.NumberFormat);
                data.preview_zoom = float.Parse(row["preview_zoom"], CultureInfo.InvariantCulture.NumberFormat);
                data.sort_order = int.Parse(row["sort_order"]);
                data.award_display = int.Parse(row["award_display"]) == 1 ? true : false;
                itemsTables.Add(key, data);
            }
        }

        /// <summary>
        /// Returns the full ItemTable record and logs a warning on a miss. GetItem returns the
        /// smaller Item record built by LoadItem instead.
        /// </summary>
        public static ItemTable GetItemTable(int itemId)
        {
            if (inst.itemsTables.ContainsKey(itemId))
            {
                return inst.itemsTables[itemId];
            }

            GameLogger.LogWarning($"Not found item id : {itemId}");
            return null;
        }

        private void LoadLanguage()
        {
            string[] header;
            Dictionary<string, Dictionary<string, string>> raws = null;
            // This overload also returns the header row, which is needed to pick the language
            // column by name.
            raws = LoadRawTable("ct_language_key", out header, "Config");

            // A null result leaves strs empty, so every Str call then returns its key unchanged.
            if (raws != null)
            {
                // The localized strings are taken from the second header column. Swapping the
                // column order in the table changes the display language.
                var language = header[1];
                // Each row is a Dictionary of column name to text, so a row without the language
                // column throws KeyNotFoundException.
                foreach (var pair in raws)
                {
                    // Keys are added once, so a duplicate key in the language table throws and the
                    // remaining strings are not loaded.
                    strs.Add(pair.Key, pair.Value[language]);
                }
            }
        }

        /// <summary>
        /// 获取本地化文本
        /// </summary>
        public static string Str(string key)
        {
            if (inst.strs.ContainsKey(key))
            {
                // The table stores line breaks as a literal backslash followed by n. They are
                // expanded on each lookup.
                return inst.strs[key].Replace("\\n", "\n");
            }

            // A missing key is returned as its own text, so gaps show up on screen rather than as
            // null.
            return key;
        }

        /// <summary>
        /// A missing key makes the key itself the format string. For example, StrFormat("k", 5)
        /// returns "k", so the arguments only appear when a translation contains placeholders.
        /// </summary>
        public static string StrFormat(string key, params object[] args)
        {
            // The localized text is used as the format string, so stray braces in a translation
            // make string.Format throw.
            return string.Format(Str(key), args);
        }

        private void LoadLottery()
        {
            foreach (var pair in LoadRawTable("ct_lottery", "Config"))
            {
                var key = int.Parse(pair.Key);
                var row = pair.Value;
                // The six prize slots are fixed named fields. The getters below pick one by its
                // exact column-style name.
                var lottery = new Lottery()
                {
                    lotteryId = key,
                    prize1 = int.Parse(row["prize1"]),
                    prize2 = int.Parse(row["prize2"]),
                    prize3 = int.Parse(row["prize3"]),
                    prize4 = int.Parse(row["prize4"]),
                    prize5 = int.Parse(row["prize5"]),
                    prize6 = int.Parse(row["prize6"]),

                    prize1_icon = row["prize1_icon"],
                    prize2_icon = row["prize2_icon"],
                    prize3_icon = row["prize3_icon"],
                    prize4_icon = row["prize4_icon"],
                    prize5_icon = row["prize5_icon"],
                    prize6_icon = row["prize6_icon"],

                    prize1_number = long.Parse(row["prize1_number"]),
                    prize2_number = long.Parse(row["prize2_number"]),
                    prize3_number = long.Parse(row["prize3_number"]),
                    prize4_number = long.Parse(row["prize4_number"]),
                    prize5_number = long.Parse(row["prize5_number"]),
                    prize6_number = long.Parse(row["prize6_number"]),
                    threshold = long.Parse(row["threshold_value"]),
                };
                lotterys.Add(key, lottery);
            }
        }

        /// <summary>
        /// Returns the stored record or null. The threshold and prize getters turn that null into 0
        /// or "".
        /// </summary>
        public static Lottery GetLottery(int lotteryId)
        {
            if (inst.lotterys.ContainsKey(lotteryId))
            {
                return inst.lotterys[lotteryId];
            }

            return null;
        }

        /// <summary>
        /// Returns 0 when the lottery is unknown, which cannot be told apart from a configured
        /// threshold of 0.
        /// </summary>
        public static long GetLotteryThreshold(int lotteryId)
        {
            var data = GetLottery(lotteryId);
            if (data != null)
            {
                return data.threshold;
            }

            return 0;
        }

        /// <summary>
        /// The index must be exactly "prize1" to "prize6". Any other value, a null index or an
        /// unknown lottery returns 0.
        /// </summary>
        public static int GetLotterPrize(int lotteryId, string index)
        {
            // Index matching is case-sensitive, so "Prize1" falls through to 0.
            var data = GetLottery(lotteryId);
            if (data != null && index != null)
            {
                switch (index)
                {
                    case "prize1":
                        return data.prize1;
                    case "prize2":
                        return data.prize2;
                    case "prize3":
                        return data.prize3;
                    case "prize4":
                        return data.prize4;
                    case "prize5":
                        return data.prize5;
                    case "prize6":
                        return data.prize6;
                }
            }

            return 0;
        }

        public static long GetLotteryPrizeNum(int lotteryId, string index)
        {
            // Same slot selection as GetLotterPrize. Amounts are longs here, unlike the int
            // amounts of the union lottery.
            var data = GetLottery(lotteryId);
            if (data != null && index != null)
            {
                switch (index)
                {
                    case "prize1":
                        return data.prize1_number;
                    case "prize2":
                        return data.prize2_number;
                    case "prize3":
                        return data.prize3_number;
                    case "prize4":
                        return data.prize4_number;
                    case "prize5":
                        return data.prize5_number;
                    case "prize6":
                        return data.prize6_number;
                }
            }

            return 0;
        }

        public static string GetLotteryPrizeIcon(int lotteryId, string index)
        {
            // A miss returns "" rather than null.
            var data = GetLottery(lotteryId);
            if (data != null && index != null)
            {
                switch (index)
                {
                    case "prize1":
                        return data.prize1_icon;
                    case "prize2":
                        return data.prize2_icon;
                    case "prize3":
                        return data.prize3_icon;
                    case "prize4":
                        return data.prize4_icon;
                    case "prize5":
                        return data.prize5_icon;
                    case "prize6":
                        return data.prize6_icon;
                }
            }

            return "";
        }

        private void LoadLotteryUnion()
        {
            foreach (var pair in LoadRawTable("ct_lottery_union", "Config"))
            {
                var key = int.Parse(pair.Key);
                var row = pair.Value;
                // Same shape as LoadLottery, but prize amounts and the threshold are parsed as
                // int. A value above 2147483647 that ct_lottery would accept makes this table
                // throw.
                var lottery = new LotteryUnion()
                {
                    lotteryId = key,
                    prize1 = int.Parse(row["prize1"]),
                    prize2 = int.Parse(row["prize2"]),
                    prize3 = int.Parse(row["prize3"]),
                    prize4 = int.Parse(row["prize4"]),
                    prize5 = int.Parse(row["prize5"]),
                    prize6 = int.Parse(row["prize6"]),

                    prize1_icon = row["prize1_icon"],
                    prize2_icon = row["prize2_icon"],
                    prize3_icon = row["prize3_icon"],
                    prize4_icon = row["prize4_icon"],
                    prize5_icon = row["prize5_icon"],
                    prize6_icon = row["prize6_icon"],

                    prize1_number = int.Parse(row["prize1_number"]),
                    prize2_number = int.Parse(row["prize2_number"]),
                    prize3_number = int.Parse(row["prize3_number"]),
                    prize4_number = int.Parse(row["prize4_number"]),
                    prize5_number = int.Parse(row["prize5_number"]),
                    prize6_number = int.Parse(row["prize6_number"]),

                    threshold = int.Parse(row["threshold_value"]),
                };
                lotteryUnions.Add(key, lottery);
            }
        }

        /// <summary>
        /// Null when the union lottery ID has no row.
        /// </summary>
        public static LotteryUnion GetLotteryUnion(int lotteryId)
        {
            if (inst.lotteryUnions.ContainsKey(lotteryId))
            {
                return inst.lotteryUnions[lotteryId];
            }

            return null;
        }

        public static int GetLotteryUnionThreshold(int lotteryId)
        {
            // 0 on a miss, the same as a configured threshold of 0.
            var data = GetLotteryUnion(lotteryId);
            if (data != null)
            {
                return data.threshold;
            }

            return 0;
        }

        public static int GetLotteryUnionPrize(int lotteryId, string index)
        {
            // Same six-slot lookup as GetLotterPrize, but over the union table.
            var data = GetLotteryUnion(lotteryId);
            if (data != null && index != null)
            {
                switch (index)
                {
                    case "prize1":
                        return data.prize1;
                    case "prize2":
                        return data.prize2;
                    case "prize3":
                        return data.prize3;
                    case "prize4":
                        return data.prize4;
                    case "prize5":
                        return data.prize5;
                    case "prize6":
                        return data.prize6;
                }
            }

            return 0;
        }

        public static int GetLotteryUnionPrizeNum(int lotteryId, string index)
        {
            var data = GetLotteryUnion(lotteryId);
            if (data != null && index != null)
            {
                switch (index)
                {
                    case "prize1":
                        return data.prize1_number;
                    case "prize2":
                        return data.prize2_number;
                    case "prize3":
                        return data.prize3_number;
                    case "prize4":
                        return data.prize4_number;
                    case "prize5":
                        return data.prize5_number;
                    case "prize6":
                        return data.prize6_number;
                }
            }

            return 0;
        }

        public static string GetLotteryUnionPrizeIcon(int lotteryId, string index)
        {
            // Unknown lotteries and unmatched slot names both return "".
            var data = GetLotteryUnion(lotteryId);
            if (data != null && index != null)
            {
                switch (index)
                {
                    case "prize1":
                        return data.prize1_icon;
                    case "prize2":
                        return data.prize2_icon;
                    case "prize3":
                        return data.prize3_icon;
                    case "prize4":
                        return data.prize4_icon;
                    case "prize5":
                        return data.prize5_icon;
                    case "prize6":
                        return data.prize6_icon;
                }
            }

            return "";
        }

        private void LoadMatchTask()
        {
            foreach (var pair in LoadRawTable("ct_match_task", "Config"))
            {
                var key = int.Parse(pair.Key);
                var val = pair.Value;
                var tmp = new ConfigMatchTask();

                // Each task has three fixed target slots, each with a target ID, a count and an
                // icon. No int cell can be left blank, since int.Parse throws on an empty string.
                tmp.quest_id = key;
                tmp.quest_lvl = int.Parse(val["quest_lvl"]);
                tmp.quest_scene = int.Parse(val["quest_scene"]);
                tmp.quest_time = int.Parse(val["quest_time"]);

                tmp.target1 = int.Parse(val["target1"]);
                tmp.number1 = int.Parse(val["number1"]);
                tmp.target1_icon = val["target1_icon"];

                tmp.target2 = int.Parse(val["target2"]);
                tmp.number2 = int.Parse(val["number2"]);
                tmp.target2_icon = val["target2_icon"];

                tmp.target3 = int.Parse(val["target3"]);
                tmp.number3 = int.Parse(val["number3"]);
                tmp.target3_icon = val["target3_icon"];

                // reward is a single int, and the task row holds no separate reward amount or
                // icon.
                tmp.reward = int.Parse(val["reward"]);

                matchTask.Add(key, tmp);
            }
        }

        /// <summary>
        /// Null when the quest ID has no row.
        /// </summary>
        public static ConfigMatchTask GetMatchTask(int index)
        {
            if (inst.matchTask.ContainsKey(index))
            {
                return inst.matchTask[index];
            }

            return null;
        }

        /// <summary>
        /// Keyed by position ID from the ct_egg table.
        /// </summary>
        private void LoadMerryChristmas()
        {
            foreach (var pair in LoadRawTable("ct_egg", "Config"))
            {
                var key = int.Parse(pair.Key);
                var val = pair.Value;
                var tmp = new MerryChristmas();

                tmp.position_id = key;
                tmp.item_id_1 = int.Parse(val["item_id_1"]);
                tmp.number_1 = int.Parse(val["number_1"]);
                tmp.egg_lv_1 = int.Parse(val["egg_lv_1"]);
                tmp.icon_1 = val["icon_1"];
                // gold is an int column, so an empty cell throws like any other int column.
                tmp.gold = int.Parse(val["gold"]);
                // icon_scale is the only float column here and is read with the invariant culture.
                tmp.icon_scale = float.Parse(val["icon_scale"], CultureInfo.InvariantCulture.NumberFormat);
                DictMerryChristmas.Add(key, tmp);
            }
        }

        public static MerryChristmas GetMerryChristmas(int position_id)
        {
            if (inst.DictMerryChristmas.ContainsKey(position_id))
            {
                return inst.DictMerryChristmas[position_id];
            }

            return null;
        }

        private void LoadMerryChristmasRanking()
        {
            foreach (var pair in LoadRawTable("ct_egg_ranking", "Config"))
            {
                var key = int.Parse(pair.Key);
                var val = pair.Value;
                // The row key is stored as rank, so rankings are looked up by rank number rather
                // than by list position.
                var tmp = new MerryChristmasRanking
                {
                    rank = key,
                    reward_type_1 = int.Parse(val["reward_type_1"]),
                    reward_icon_1 = val["reward_icon_1"],
                    reward_number_1 = long.Parse(val["reward_number_1"]),
                };
                DictMerryChristmasRanking.Add(key, tmp);
            }
        }

        public static MerryChristmasRanking GetMerryChristmasRanking(int rank)
        {
            if (inst.DictMerryChristmasRanking.ContainsKey(rank))
            {
                return inst.DictMerryChristmasRanking[rank];
            }

            return null;
        }

        private void LoadMerryChristmasTask()
        {
            foreach (var pair in LoadRawTable("ct_egg_task", "Config"))
            {
                var key = int.Parse(pair.Key);
                var val = pair.Value;
                var tmp = new MerryChristmasTask();
                tmp.task_id = key;
                tmp.task_description = val["task_description"];
                tmp.reward_icon = val["reward_icon"];
                // The VIP and weapon-level limits are stored as ints for callers to compare.
                // Nothing here checks them.
                tmp.task_viplimit = int.Parse(val["task_viplimit"]);
                tmp.task_goal = int.Parse(val["task_goal"]);
                tmp.task_weaponlvl = int.Parse(val["task_weaponlvl"]);
                tmp.reward = int.Parse(val["reward"]);
                // reward_number is a long, while task_goal and the other counts are ints.
                tmp.reward_number = long.Parse(val["reward_number"]);
                DictMerryChristmasTask.Add(key, tmp);
            }
        }

        /// <summary>
        /// Null on an unknown task ID.
        /// </summary>
        public static MerryChristmasTask GetMerryChristmasTask(int task_id)
        {
            if (inst.DictMerryChristmasTask.ContainsKey(task_id))
            {
                return inst.DictMerryChristmasTask[task_id];
            }

            return null;
        }

        private void LoadMerryChristmasTips()
        {
            // The table name is spelled "chrismas", and it must match the asset name exactly.
            foreach (var pair in LoadRawTable("ct_chrismas_tips", "Config"))
            {
                var key = int.Parse(pair.Key);
                var val = pair.Value;
                // Only title and description are kept, both as raw strings.
                var tmp = new MerryChristmasTips();
                tmp.position_id = key;
                tmp.title = val["title"];
                tmp.description = val["description"];
                DictMerryChristmasTips.Add(key, tmp);
            }
        }

        /// <summary>
        /// Keyed by position_id like the ct_egg records, and null on a miss.
        /// </summary>
        public static MerryChristmasTips GetMerryChristmasTtips(int position_id)
        {
            if (inst.DictMerryChristmasTips.ContainsKey(position_id))
            {
                return inst.DictMerryChristmasTips[position_id];
            }

            return null;
        }
    }
}
