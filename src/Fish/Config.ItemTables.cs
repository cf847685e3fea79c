/*
 * Holds plain record types for item, weapon, lottery, event, shop and cosmetic tables, plus
 * loaders that parse tab-separated text assets into shared lookups. ConfigAchievementJump and
 * ConfigLanguageLocalize fetch raw text with Asset.LoadText and split lines and columns
 * themselves. The other loaders go through LoadRawTable, whose rows arrive as dictionaries from
 * column name to cell string. Static LoadData methods fill public static collections, which stay
 * empty until called; the achievement and localization classes load themselves on first access to
 * Instance. Cells go through int, long or float Parse, so a malformed or missing cell throws and
 * stops that load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish {
public partial class Config {

	/// <summary>
	/// Record for one item; price is int here, while ItemTable keeps price as long.
	/// </summary>
	public class Item
	{
		public int itemId;
		public int skillId;
		public long value;
		public int maxNumber;
		public int price;
		public string icon;
		public string bigIcon;
		public string itemName;
		public string itemDesc;
		public string itemDesc2;
		public string[] actions;
		public int trade_limit;
		public int serve_id;
		public int reproduction;
		public int light_effect2;
	}

	/// <summary>
	/// Wider item record than Item: it adds bag visibility, quality, type, preview layout and sort
	/// fields, and widens price to long.
	/// </summary>
	public class ItemTable
	{
		public int itemId;
		public int skillId;
		public bool visibleInBag;
		public long value;
		public long price;
		public int maxNumber;
		public string icon_atlas;
		public string icon;
		public string bigIcon;
		public string itemName;
		public string bagDesc1;
		public string bagDesc2;
		public string[] actions; //可执行动作列表
		public int time_limit;
		public int vip_limit;
		public int vip_limit_new;
		public int group_id;
		public int quality;
		public int item_type; //道具类型  1=普通道具 3=bp炮台包  4=iapbp炮台包 6=皮肤解锁02 7=皮肤解锁03 8=两次炮台技能的能量

		public string preview_title;
		public string preview_desc1;
		public string preview_desc2;
		/// <summary>
		/// Preview placement and zoom are floats, so fractional offsets and scale factors can be
		/// stored.
		/// </summary>
		public float preview_posX;
		public float preview_posY;
		public float preview_zoom;
		public int sort_order;

		public bool award_display;
	}

	/// <summary>
	/// Box contents are kept as two separate lists, ItemList and ItemCounts, with nothing in this
	/// class tying their lengths together.
	/// </summary>
	public class ItemBoxTable
	{
		public int itemId;
		public int BoxType;
		public int RandomType;
		public List<int> ItemList;
		public List<int> ItemCounts;
	}

	public class ItemFragmentTable
	{
		public int itemId;
		public int targetItemID;
		/// <summary>
		/// Holds the number of fragments consumed, paired with targetItemID as the item they turn
		/// into.
		/// </summary>
		public int useCopies; //消耗道具数量
	}

	public class Skill
	{
		public int skillId;
		/// <summary>
		/// Skill timings are whole ints here, while Weapon.cooldown is a float.
		/// </summary>
		public int duration;
		public int cooldown;
		public int cost;
		public int weaponId;
	}

	public class Weapon
	{
		public int weaponId; // 武器编号
		public long weaponCost; // 武器能量消耗
		public long multiple; // 能量倍率
		public float cooldown; // 冷却时间
		public int bulletSpeed; // 子弹速度
		public string weaponName; // 武器名称
		public int addition; // 加成倍数
	}

	public class WeaponForge
	{
		public int weaponId;
		/// <summary>
		/// multiple is long, matching Weapon.multiple, so large multipliers fit without overflow.
		/// </summary>
		public long multiple;
		public int rate;

		public int diamond;
		public int purple;
		public int blue;
		public int yellow;
		public int red;
		public int raw;

		public int scoreMultiple;
	}

	/// <summary>
	/// Field initializers give empty strings, a price of 0 and prodType 1, so any field a loader
	/// leaves unset keeps these values.
	/// </summary>
	public class ProductConf
	{
		public string id = "";
		public string displayName = "";
		public int price = 0;
		public int prodType = 1;
	}
	/// <summary>
	/// Unlike ProductConf, prodType is a string and price is a float here.
	/// </summary>
	public class ProductConf3
	{
		public string id = "";
		public string prodType = "";
		public string currency = "";
		public float price = 0;
	}
	public class Lottery
	{
		public int lotteryId;
		/// <summary>
		/// threshold and threshold_value are long, as are the six prize counts, while prize ids
		/// stay int.
		/// </summary>
		public long threshold;

		public int lottery_id;
		public long threshold_value;
		public int prize1;
		public int prize2;
		public int prize3;
		public int prize4;
		public int prize5;
		public int prize6;

		public string prize1_icon;
		public string prize2_icon;
		public string prize3_icon;
		public string prize4_icon;
		public string prize5_icon;
		public string prize6_icon;

		public long prize1_number;
		public long prize2_number;
		public long prize3_number;
		public long prize4_number;
		public long prize5_number;
		public long prize6_number;
	}

	/// <summary>
	/// Same field names as Lottery, but the thresholds and prize counts are int here where Lottery
	/// uses long, so values above int.MaxValue cannot be held.
	/// </summary>
	public class LotteryUnion
	{
		public int lotteryId;
		public int threshold;

		public int lottery_id;
		public int threshold_value;
		public int prize1;
		public int prize2;
		public int prize3;

		public int prize4;
		public int prize5;
		public int prize6;

		public string prize1_icon;
		public string prize2_icon;
		public string prize3_icon;
		public string prize4_icon;
		public string prize5_icon;
		public string prize6_icon;

		public int prize1_number;
		public int prize2_number;
		public int prize3_number;
		public int prize4_number;
		public int prize5_number;
		public int prize6_number;
	}

	//成就界面
	public class ConfigAchievementJump
	{
		/// <summary>
		/// Public and static, so every caller shares one map from the first column, parsed as long,
		/// to the second column, parsed as int; it is empty until LoadData has run.
		/// </summary>
		public static Dictionary<long, int> _jumpList = new Dictionary<long, int>();
		/// <summary>
		/// Rebuilds _jumpList from the ct_achievement_jump text asset, one entry per non-blank
		/// line.
		/// </summary>
		public static void LoadData()
		{
			// The field is public and writable, so it may have been set to null; recreating it
			// keeps the Clear below from throwing.
			if (_jumpList == null) {
				_jumpList = new Dictionary<long, int>();
			}
			_jumpList.Clear();
			// Stripping "\r" first lets CRLF and LF text split the same way, so "101\t3\r\n"
			// yields the line "101\t3" with no stray carriage return in the second column.
			string[] stringArray = Asset.LoadText ("ct_achievement_jump","Config").Replace ("\r", "").Split ('\n');
			for (int lineIndex = 0; lineIndex < stringArray.Length; lineIndex++) {
				// Blank or whitespace-only lines, including the empty entry after a trailing
				// newline, are skipped instead of parsed.
				if(!string.IsNullOrWhiteSpace(stringArray [lineIndex])){
					// Only the first two columns are read and extra columns are ignored; a line
					// with fewer than two columns throws IndexOutOfRangeException, and a
					// non-numeric cell throws FormatException.
					string[] words = stringArray [lineIndex].Split ('\t');
					long id = long.Parse (words[0]);
					int value = int.Parse (words[1]);
					// On a duplicate id the first line wins and later lines with that id are
					// dropped silently.
					if (_jumpList.ContainsKey (id) == false) {
						_jumpList.Add (id, value);
					}
				}
			}
		}
	}

	//ConfigAchievementJump ends

	public class Paotai
	{
		public int crg_id;//炮台ID
		public string weapon_icon;//图标
		public string weapon_key;//普通炮台钥匙
		public string weapon2_key;//狂暴炮台钥匙
		public int item_id;//购买道具ID
		public int time_limit;//从购买开始减去结束时间列表时间,单位天
		public string name;//中文
		public string obtain;
		public string fire_audio;
		public string fury_audio;
		public string fire_bullet;
		public string fury_bullet;
		public string fire_bullet_node;
		public string fury_bullet_node;
	}

	public class MerryChristmas
	{
		public int position_id;
		public int item_id_1;
		public int number_1;
		public int egg_lv_1;
		public string icon_1;
		public int gold;
		public float icon_scale;
	}

	public class MerryChristmasRanking
	{
		public int rank;

		public int reward_type_1;
		public string reward_icon_1;
		public long reward_number_1;
	}

	public class MerryChristmasTask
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

	public class MerryChristmasTips
	{
		public int position_id;
		public string title;
		public string description;
	}

	// 任务:作战 对应 ConfigMatchTask
	public class ConfigMatchTask
	{
        public int quest_id;
		public int quest_lvl;
		public int quest_scene;
		public int quest_time;
		public int target1;
		public int number1;
		public string target1_icon;
		public int target2;
		public int number2;
		public string target2_icon;
		public int target3;
		public int number3;
		public string target3_icon;
		public int reward;
	}

	// 小游戏1:打妖怪
	public class ConfigMiniGame1
	{
		public int game_lvl;
		public int min_gold;
		public int unlock_weapon;
	}

	// 小游戏2:多宝鱼
	public class ConfigMiniGame2
	{
		public int game_lvl;
		public int min_gold;
		public int unlock_weapon;
	}

	// 摇钱树
	public class MoneyTree
	{
		public int position_id;
		public int item_id;
		public int number;
		public int work_integral;
	}

	public class ConfigMonopoly
	{
		public int missionId;
		public string map;
		public string bg;
		public string level_image;
		public string level_title;
		public string transfer_left_image;
		public string transfer_right_image;
		public string gift_image;
		public string level_item_title_image;
	}

	public class NewbieTaskConfig
	{
		public int quest_id;//任务id		

		public string target;//完成任务的目标		
		public int number;//目标的数量		

		public int reward;
		public long reward_number;
		public string reward_icon;
	}

	public class RebateTask
	{
		public int id;
		public int accumulative_amount;

		public string reward1_type;
		public string reward2_type;
		public string reward3_type;
		public long reward1_number;
		public long reward2_number;
		public long reward3_number;


		public string reward1_icon;
		public string reward2_icon;
		public string reward3_icon;

		public string tips1;
		public string tips2;
		public string tips3;
	}

	// 玩家等级表 对应 ConfigUserLvel
	public class UserLvel  
	{
		public int level;
		public int exp;
		public int total_exp;
		public int upgrade_reward;
	}

	public class UserName  // 对应 ConfigUsername
	{
		public int id;
		public string random1;
		public string random2;
		public string random3;
	}

	public class NewShare  // 对应 ConfigNewShare
	{
		public int day_id;
		public int gift_id;
		public int number;
		public int item_id;
		public string icon;
		public string item_describe;
	}

	// 记录武器解锁信息
	public class WeaponUnlock
	{
		public int weaponId;
		public int nextWeaponId;
		public int unlockCost;
		public long unlockAward;
	}

	// 商城信息
	public class ConfigShop
	{
		public int goods_id;
		public int shop_type;
		public string goods_icon;
		public int price;
		public int goods_type;
		public long number;
	}

	//转盘信息
	public class ConfigTurnTable
	{
		public int position_id;
		public string item_id;
		public int number;
		public int probability;
		public int cycle_upper_limit;
		public string icon;
	}

	//鱼场信息
	public class ConfigScene
	{
		public int Min_Bet;
		public int Max_LVL;
		public int Min_Gold;
		public string FishFarm_Name;
		public string Unlock_Description;
		public string BGM;
	}

	public class ConfigSeries{
		public int seriesId;//系列ID
		public string series;//系列名称
		public string seriesIcon;//系列图标
	}

	public class ConfigWing{
		public int wingId;//战甲ID
		public string wingIcon;//战甲图标
		public string name;//战甲名称
		public string namePicture;//战甲名称图片
		public string skillDescribe;//技能特性描述
		public int skillSwitch;//技能特性状态   1开启
		public int permanent;//试穿是否是永久战甲  1是永久战甲   0不是永久
		public string wingPicture;//战甲图片
		public string wingSpine;//战甲spine
		public string obtain;//战甲获取方式
		public float ui_scale;//战甲ui界面的特效缩放
		public int[] effects;//战甲特效
		public string series;//战甲系列
		public string series_icon;//战甲系列图标
		public float width;//宽度
		public List<int[]> speciality; // 特性参数
	}

	public enum E_Methodtype
	{
		SetFloat = 1,
		SetInt = 2,
		SetOverrideTag = 3,
		EnableKeyword = 4,
		DisableKeyword = 5,
		renderQueue = 6,
	}

	/// <summary>
	/// ct_zhenbaoge_sell_item
	/// </summary>
	public class CfgZhenBaoGeBagSell
	{
		/// <summary>
		/// Maps item_id to the zhenbaoge_bag_desc text of the ct_zhenbaoge_sell_item table; empty
		/// until LoadData runs.
		/// </summary>
		public static Dictionary<int, string> _passDatas = new Dictionary<int, string>();

		public static void LoadData()
		{
			if (_passDatas == null)
			{
				_passDatas = new Dictionary<int, string>();
			}
			
			// The table is read before Clear, so if LoadRawTable throws, the previous contents of
			// _passDatas stay in place.
			var dic = LoadRawTable("ct_zhenbaoge_sell_item", "Config");
			_passDatas.Clear();

			foreach (var pair in dic)
			{
				var data = pair.Value;
				int itemId = int.Parse(data["item_id"]);
				string bagDesc = data["zhenbaoge_bag_desc"];
				// Add throws ArgumentException on a repeated item_id, leaving the rows read so far
				// in the dictionary.
				_passDatas.Add(itemId, bagDesc);
			}
		}
	}

	public class CfgZhanShenGift2
	{
		/// <summary>
		/// The 100 is only an initial capacity; the list grows past it as rows are added.
		/// </summary>
		public static List<ZhanShenGiftTable> _zhanShenGiftTables = new List<ZhanShenGiftTable>(100);

		public class ZhanShenGiftTable
		{
			public string VersionName;
			public string HeroLiHuiAtlasName;
			public string HeroLiHuiEffectName;
			public string HeroNameAtlas;
			public string SuiPianName;
			public string HeroName;
			public List<float> HeroLiHuiAtlasPos;
			public List<float> HeroNameAtlasPos;
		}
		public static void LoadData()
		{
			if (_zhanShenGiftTables == null)
			{
				_zhanShenGiftTables = new List<ZhanShenGiftTable>(100);
			}
			foreach (var pair in LoadRawTable("ct_zhanshen_gift2", "Config"))
			{
				Dictionary<string, string> item = pair.Value;
				ZhanShenGiftTable table = new ZhanShenGiftTable();
				table.VersionName = item["VersionName"];
				table.HeroLiHuiAtlasName = item["HeroLiHuiAtlasName"];
				// This field is read from the column named HeroEffectName, not
				// HeroLiHuiEffectName, so a rename in the table has to follow that column name.
				table.HeroLiHuiEffectName = item["HeroEffectName"];
				table.HeroNameAtlas = item["HeroNameAtlas"];
				
				
				table.SuiPianName = item["SuiPianName"];
				table.HeroName = item["HeroName"];
				// Position cells are slash-separated floats; a cell "120/-35.5" becomes the list
				// [120, -35.5], and any unparsable part throws and stops the load.
				table.HeroLiHuiAtlasPos = StringToFloatList(item["HeroLiHuiAtlasPos"],'/');
				table.HeroNameAtlasPos = StringToFloatList(item["HeroNameAtlasPos"],'/');
				_zhanShenGiftTables.Add(table);
				
			}
		}

		/// <summary>
		/// Each part goes through float.Parse with the invariant culture. An empty part or an empty
		/// string throws.
		/// </summary>
		public static List<float> StringToFloatList(string str, char separator)
		{
			// Example: "0.5/12/-3" with '/' yields [0.5, 12, -3]; a string with no separator
			// yields a single-element list.
			List<float> result = new List<float>();
			string[] parts = str.Split(separator);
			foreach (string part in parts)
			{
				result.Add(float.Parse(part, System.Globalization.CultureInfo.InvariantCulture));
			}
			return result;
		}

		
		/// <summary>
		/// Linear scan in list order with case-sensitive string equality on VersionName, so the
		/// first row with a matching name wins; when none matches it logs the name and returns
		/// null, which callers must check.
		/// </summary>
		public static ZhanShenGiftTable GetZhanShenGiftTable(string name)
		{
			for (int i = 0; i < _zhanShenGiftTables.Count; i++)
			{
				ZhanShenGiftTable table = _zhanShenGiftTables[i];
				if (table.VersionName == name)
				{
					return table;
				}

			}
			Debug.Log("Not found zhanshenGift table : " + name);
			return null;
		}
	}

	/// <summary>
	/// Two independent lookups, one per table, each keyed by the row key LoadRawTable supplies.
	/// </summary>
	public class CfgZSGiftOne
	{
		/// <summary>
		/// ct_zsgift_one_versioninfo
		/// </summary>
		public static Dictionary<string, ZSGiftOneVersionInfo> _zsgift_one_versions_dict = new Dictionary<string, ZSGiftOneVersionInfo>();

		/// <summary>
		/// ct_zsgift_one_bossinfo
		/// </summary>
		public static Dictionary<string, ZSGiftOneBossInfo> _zsgift_one_bosses_dict = new Dictionary<string, ZSGiftOneBossInfo>();

		public class ZSGiftOneVersionInfo
		{
			public string version;  // 版本ID
			public string title;    // 版本标题
			public string activity_atlas; // 活动图集
			public string activity_sprite;  // 活动图片
			public string avatar_boss_tab;
            public string dock_hall_sprite;
			public string dock_game_sprite;
            public string ui_type;
		}

		public class ZSGiftOneBossInfo
		{
			public string fishId;
            public string fish_book_atlas;
            public string fish_book_sprite;
            public string icon_catch_target;
            public string name;
		}

		// 加载 配置文件
		public static void LoadData()
		{
			if (_zsgift_one_versions_dict == null)
			{
				_zsgift_one_versions_dict = new Dictionary<string, ZSGiftOneVersionInfo>();
			}
			// Cleared only after the null check and before any row is added, so a parse failure
			// part-way leaves this dictionary partly filled.
			_zsgift_one_versions_dict.Clear();

			foreach (var pair in LoadRawTable("ct_zsgift_one_versioninfo", "Config"))
			{
				var verName = pair.Key;
				var data = pair.Value;

				ZSGiftOneVersionInfo v_info = new ZSGiftOneVersionInfo();
				// A row missing any of the read columns throws KeyNotFoundException from the
				// indexer.
				v_info.title = data["title"];
				v_info.activity_atlas = data["activity_atlas"];
				v_info.avatar_boss_tab = data["avatar_boss_tab"];
				v_info.activity_sprite = data["activity_sprite"];
				v_info.dock_hall_sprite = data["dock_hall_sprite"];
				v_info.dock_game_sprite = data["dock_game_sprite"];
                v_info.ui_type = data["ui_type"];
				// Add throws ArgumentException if two rows share a key.
				_zsgift_one_versions_dict.Add(verName, v_info);
			}


			if (_zsgift_one_bosses_dict == null)
			{
				_zsgift_one_bosses_dict = new Dictionary<string, ZSGiftOneBossInfo>();
			}
			_zsgift_one_bosses_dict.Clear();

			// This runs only when the version table loaded without throwing; otherwise the boss
			// dictionary keeps whatever it held before.
			foreach (var pair in LoadRawTable("ct_zsgift_one_bossinfo", "Config"))
			{
				var fish = pair.Key;
				var data = pair.Value;

				ZSGiftOneBossInfo v_info = new ZSGiftOneBossInfo();
				v_info.fish_book_atlas = data["fish_book_atlas"];
				v_info.fish_book_sprite = data["fish_book_sprite"];
				v_info.icon_catch_target = data["icon_catch_target"];
				v_info.name = data["name"];
				_zsgift_one_bosses_dict.Add(fish, v_info);
				
			}
		}
	}
}

	/// <summary>
	/// Shared record for the activity, career and fish achievement tables; only the fish loader
	/// fills BossPos, BossScale, BossDesc and the drop items.
	/// </summary>
	public class AchievementsInfo {
		public long Id;
		public string Title;
		public string SubTitle;
		public string Des;
		public string Targe;
		public long Total;
		public int PointNum;
		public string Secondary;
		
		public int ItemId;
		public long RewardCount;
		public string AtlasName;
		public string CardName;
		public string BossDesc;
		/// <summary>
		/// Stays 0 when the source cell is "-1"; otherwise holds the cell value minus 10000.
		/// </summary>
		public int BossDropItem1;
		public int BossDropItem2;
		/// <summary>
		/// Defaults to Vector3.zero, and BossScale to Vector3.one, when the position cell has fewer
		/// than six parts.
		/// </summary>
		public  Vector3 BossPos;
		public  Vector3 BossScale = Vector3.one;
		public int IsTransform;
	}

	/// <summary>
	/// Lazily created singleton indexing ct_achievement_activity_new rows by id and by secondary.
	/// </summary>
	public class ConfigAchievementActivity {
		private readonly Dictionary<long, AchievementsInfo> _decorationTables = new Dictionary<long, AchievementsInfo>();
		private readonly Dictionary<string, AchievementsInfo> _nameTabs = new Dictionary<string, AchievementsInfo>();

		private static ConfigAchievementActivity _instance;

		/// <summary>
		/// The first access constructs the instance and loads the table; later accesses return the
		/// same object without reloading.
		/// </summary>
		public static ConfigAchievementActivity Instance {
			get {
				if (_instance != null) {
					return _instance;
				}

				_instance = new ConfigAchievementActivity();
				_instance.LoadData();
				return _instance;
			}
		}

		/// <summary>
		/// Builds both indexes from the table; every listed column must be present and the numeric
		/// ones must parse, or the load throws.
		/// </summary>
		private void LoadData() {

			var records = Config.LoadRawTable("ct_achievement_activity_new", "Config");
			_decorationTables.Clear();
			_nameTabs.Clear();
			foreach (var pair in records) {
				Dictionary<string, string> item = pair.Value;
				AchievementsInfo achievementsInfo = new AchievementsInfo();
				achievementsInfo.Id = long.Parse(item["id"]);
				achievementsInfo.PointNum = int.Parse(item["achievement_point"]);
				achievementsInfo.Title = item["title"];
				achievementsInfo.SubTitle = item["sub_title"];
				achievementsInfo.Secondary = item["secondary"];
				achievementsInfo.Targe = item["target"];
				achievementsInfo.Total = long.Parse(item["total"]);
				achievementsInfo.Des = item["desc"];
				//获取预制体和头像
				achievementsInfo.AtlasName = item["folder"];
				achievementsInfo.CardName = item["bg"];
				achievementsInfo.IsTransform = int.Parse(item["transform"]);
				achievementsInfo.ItemId = int.Parse(item["reward_id"]);
				achievementsInfo.RewardCount = long.Parse(item["count"]);
				
				// Add throws ArgumentException on a repeated id.
				_decorationTables.Add(achievementsInfo.Id, achievementsInfo);

				
				// Several rows may share one secondary value; only the first one read is kept in
				// _nameTabs, and later ones stay reachable only by id.
				if (!_nameTabs.ContainsKey(achievementsInfo.Secondary))
					_nameTabs.Add(achievementsInfo.Secondary, achievementsInfo);
			}
		}

		/// <summary>
		/// Returns null for an unknown id instead of throwing.
		/// </summary>
		public AchievementsInfo GetAchievementsInfo(long achievementId) {
			if (_decorationTables.ContainsKey(achievementId)) {
				return _decorationTables[achievementId];
			}

			return null;
		}

		/// <summary>
		/// Dictionary lookup by secondary; a null argument throws ArgumentNullException from
		/// ContainsKey, and an unknown value returns null.
		/// </summary>
		public AchievementsInfo GetAchievementsInfo(string secondary) {
			if (_nameTabs.ContainsKey(secondary)) {
				return _nameTabs[secondary];
			}

			return null;
		}
	}

	/// <summary>
	/// Lazily created singleton over ct_achievement_career_new, filled the same way as
	/// ConfigAchievementActivity.
	/// </summary>
	public class ConfigAchievementCareer {
		private readonly Dictionary<long, AchievementsInfo> _decorationTables = new Dictionary<long, AchievementsInfo>();
		private readonly Dictionary<string, AchievementsInfo> _nameTabs = new Dictionary<string, AchievementsInfo>();

		private static ConfigAchievementCareer _instance;

		public static ConfigAchievementCareer Instance {
			get {
				if (_instance != null) {
					return _instance;
				}

				_instance = new ConfigAchievementCareer();
				_instance.LoadData();
				return _instance;
			}
		}

		/// <summary>
		/// Row parsing matches the activity loader column for column, and a repeated id throws on
		/// Add.
		/// </summary>
		private void LoadData() {

			var records = Config.LoadRawTable("ct_achievement_career_new", "Config");
			_decorationTables.Clear();
			_nameTabs.Clear();
			foreach (var pair in records) {
				Dictionary<string, string> item = pair.Value;;
				AchievementsInfo achievementsInfo = new AchievementsInfo();
				achievementsInfo.Id = long.Parse(item["id"]);
				achievementsInfo.PointNum = int.Parse(item["achievement_point"]);
				achievementsInfo.Title = item["title"];
				achievementsInfo.SubTitle = item["sub_title"];
				achievementsInfo.Secondary = item["secondary"];
				achievementsInfo.Targe = item["target"];
				achievementsInfo.Total = long.Parse(item["total"]);
				achievementsInfo.Des = achievementsInfo.Des = item["desc"];
				//获取预制体和头像
				achievementsInfo.AtlasName = item["folder"];
				achievementsInfo.CardName = item["bg"];
				achievementsInfo.ItemId = int.Parse(item["reward_id"]);
				achievementsInfo.RewardCount = long.Parse(item["count"]);
				achievementsInfo.IsTransform = int.Parse(item["transform"]);
				_decorationTables.Add(achievementsInfo.Id, achievementsInfo);

				if (!_nameTabs.ContainsKey(achievementsInfo.Secondary))
					_nameTabs.Add(achievementsInfo.Secondary, achievementsInfo);
			}
		}

		public AchievementsInfo GetAchievementsInfo(long achievementId) {
			if (_decorationTables.ContainsKey(achievementId)) {
				return _decorationTables[achievementId];
			}

			return null;
		}

		/// <summary>
		/// Scans every row in dictionary enumeration order and returns the first whose Secondary
		/// equals the argument, so lookup cost grows with the row count; a null argument throws
		/// NullReferenceException.
		/// </summary>
		public AchievementsInfo GetAchievementsInfo(string secondary) {
			foreach (KeyValuePair<long, AchievementsInfo> pair in _decorationTables) {
				var achievement = pair.Value;
				if (secondary.Equals(achievement.Secondary)) {
					return achievement;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Lazily created singleton over ct_achievement_fish_new, which adds boss placement,
	/// description and drop items to the shared achievement columns.
	/// </summary>
	public class ConfigAchievementFish {
		private readonly Dictionary<long, AchievementsInfo> _decorationTables = new Dictionary<long, AchievementsInfo>();
		private readonly Dictionary<string, AchievementsInfo> _nameTabs = new Dictionary<string, AchievementsInfo>();

		private static ConfigAchievementFish _instance;

		public static ConfigAchievementFish Instance {
			get {
				if (_instance != null) {
					return _instance;
				}

				_instance = new ConfigAchievementFish();
				_instance.LoadData();
				return _instance;
			}
		}

		/// <summary>
		/// Parses the shared achievement columns plus position, desc1, item_icon1 and item_icon2.
		/// </summary>
		private void LoadData() {

			var records = Config.LoadRawTable("ct_achievement_fish_new", "Config");
			_decorationTables.Clear();
			_nameTabs.Clear();
			foreach (var pair in records) {
				Dictionary<string, string> item = pair.Value;
				AchievementsInfo achievementsInfo = new AchievementsInfo();
				achievementsInfo.Id = long.Parse(item["id"]);
				achievementsInfo.PointNum = int.Parse(item["achievement_point"]);
				achievementsInfo.Title = item["title"];
				achievementsInfo.SubTitle = item["sub_title"];
				achievementsInfo.Secondary = item["secondary"];
				achievementsInfo.Targe = item["target"];
				achievementsInfo.Total = long.Parse(item["total"]);
				achievementsInfo.Des = item["desc"];
				//获取预制体和头像
				achievementsInfo.AtlasName = item["folder"];
				achievementsInfo.CardName = item["bg"];
				achievementsInfo.ItemId = int.Parse(item["reward_id"]);
				achievementsInfo.RewardCount = long.Parse(item["count"]);
				achievementsInfo.IsTransform = int.Parse(item["transform"]);
				// The position cell is pipe-separated: parts 0 to 2 are BossPos x, y, z and parts
				// 3 to 5 are BossScale. For "1|2|0|0.8|0.8|1" BossPos is (1, 2, 0) and BossScale
				// is (0.8, 0.8, 1); with fewer than six parts both keep their defaults, and parts
				// past the sixth are ignored.
				var positionStrList = item["position"].Split('|');
				if (positionStrList != null && positionStrList.Length >= 6) {
					achievementsInfo.BossScale = new Vector3(float.Parse(positionStrList[3], System.Globalization.CultureInfo.InvariantCulture), float.Parse(positionStrList[4], System.Globalization.CultureInfo.InvariantCulture), float.Parse(positionStrList[5], System.Globalization.CultureInfo.InvariantCulture));
					achievementsInfo.BossPos = new Vector3(float.Parse(positionStrList[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(positionStrList[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(positionStrList[2], System.Globalization.CultureInfo.InvariantCulture));
				}

				achievementsInfo.BossDesc = item["desc1"];
				
				string bossDropItem1 = item["item_icon1"];
				// "-1" leaves the drop at 0; any other cell is parsed and reduced by 10000, so
				// "10023" stores 23, and a non-numeric cell throws.
				if (!bossDropItem1.Equals("-1")) {
					achievementsInfo.BossDropItem1 = int.Parse(bossDropItem1) - 10000;
				}
				string bossDropItem2 = item["item_icon2"];
				if (!bossDropItem2.Equals("-1")) {
					achievementsInfo.BossDropItem2 = int.Parse(bossDropItem2) - 10000;
				}
				_decorationTables.Add(achievementsInfo.Id, achievementsInfo);

				if (!_nameTabs.ContainsKey(achievementsInfo.Secondary))
					_nameTabs.Add(achievementsInfo.Secondary, achievementsInfo);
			}
		}

		public AchievementsInfo GetAchievementsInfo(long achievementId) {
			if (_decorationTables.ContainsKey(achievementId)) {
				return _decorationTables[achievementId];
			}

			return null;
		}

		/// <summary>
		/// Same first-match scan over every row as in ConfigAchievementCareer, with the same
		/// null-argument behavior.
		/// </summary>
		public AchievementsInfo GetAchievementsInfo(string secondary) {
			foreach (KeyValuePair<long, AchievementsInfo> pair in _decorationTables) {
				var achievement = pair.Value;
				if (secondary.Equals(achievement.Secondary)) {
					return achievement;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Lazily created singleton mapping a source key to CN, TW and EN strings read from
	/// ct_language_localize.
	/// </summary>
	public class ConfigLanguageLocalize {
		private readonly Dictionary<string, LanguageLocalize> _languageLocalizeDic = new Dictionary<string, LanguageLocalize>();

		private class LanguageLocalize {
			public string CN { get; }
			public string TW { get; }
			public string EN { get; }

			public LanguageLocalize(string cn, string tw, string en) {
				CN = cn;
				TW = tw;
				EN = en;
			}
		}

		private static ConfigLanguageLocalize _instance;

		public static ConfigLanguageLocalize Instance {
			get {
				if (_instance != null) {
					return _instance;
				}

				_instance = new ConfigLanguageLocalize();
				_instance.LoadData();
				return _instance;
			}
		}

		/// <summary>
		/// Reads the text asset directly; the first two lines are never treated as entries, and
		/// only fully empty lines are skipped.
		/// </summary>
		private void LoadData() {
			var lines = Asset.LoadText("ct_language_localize", "Config").Replace("\r", "").Split('\n');
			_languageLocalizeDic.Clear();
			for (int i = 2, length = lines.Length; i < length; i++) {
				if (!string.IsNullOrEmpty(lines[i])) {
					// Each entry needs at least four tab-separated columns, key then CN, TW and
					// EN; fewer throws IndexOutOfRangeException.
					var chs = lines[i].Split('\t');
					string key = chs[0];
					// A "|" in a translation becomes a line break, so "A|B" is stored as "A\r\nB";
					// the key column keeps its "|" characters unchanged.
					string cn = chs[1].Replace("|", "\r\n");
					string tw = chs[2].Replace("|", "\r\n");
					string en = chs[3].Replace("|", "\r\n");
					LanguageLocalize languageLocalize = new LanguageLocalize(cn, tw, en);
					// Add throws ArgumentException on a repeated key.
					_languageLocalizeDic.Add(key, languageLocalize);
				}
			}
		}

		public string GetLocalizeTranslate(string key) {
			// Normalizes the lookup key to the table's form by dropping "\r" and turning "\n" into
			// "|", so a caller's "A\r\nB" matches the stored key "A|B".
			key = key.Replace("\r", "").Replace("\n", "|");
			LanguageLocalize languageLocalize;
			if (_languageLocalizeDic.TryGetValue(key, out languageLocalize)) {
				// Picks the column for Global.lang; any value other than CN, TW or EN falls
				// through to the EN text.
				switch (Global.lang) {
					case "CN": {
						return languageLocalize.CN;
					}
					case "TW": {
						return languageLocalize.TW;
					}
					case "EN": {
						return languageLocalize.EN;
					}
				}

				return languageLocalize.EN;
			}

			// An unknown key comes back in its normalized form, with line breaks turned into "|",
			// not as the caller passed it.
			return key;
		}
	}
}
