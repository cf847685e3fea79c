/*
 * Holds the game's shared constants: screen design sizes, numeric ids for items, weapons, skills,
 * death reasons and effects, and a loader that sorts fish resource ids into movement groups. The
 * id classes are plain int constants rather than enums, so they compare directly with raw int
 * values. FishType.Init must run before any FishType query, because each query indexes the group
 * list that Init fills. Reload runs the same load again and replaces the groups.
 */
namespace Fish
{
    /// <summary>
    /// Static holder only. The nested enums number their members from 0 in declaration order, so
    /// inserting a member shifts the int value of every member after it.
    /// </summary>
    public class Const
    {
        /// <summary>
        /// The landscape design size is 1136 by 640. The portrait pair below is the same two
        /// numbers swapped.
        /// </summary>
        public const int DESIGN_WIDTH = 1136;
        public const int DESIGN_HEIGHT = 640;

        public const int DESIGN_WIDTH_PORTRAIT = 640;
        public const int DESIGN_HEIGHT_PORTRAIT = 1136;

        /// <summary>
        /// View.UIWidthHD and UIHeightHD return this pair as is in portrait and swapped in
        /// landscape, which gives 1920 by 1080.
        /// </summary>
        public const int DESIGN_WIDTH_PORTRAIT_HD = 1080;
        public const int DESIGN_HEIGHT_PORTRAIT_HD = 1920;

        public const int DESIGN_HEIGHT_PORTRAIT_BOTTOM = 134;
        public const int DESIGN_HEIGHT_PORTRAIT_TOP = 64;
        /// <summary>
        /// Worked through as the trailing note says: 1136 - 64 - 134 = 938, the portrait height
        /// minus the top and bottom bands above.
        /// </summary>
        public const int DESIGN_HEIGHT_SHOW_PORTRAIT = 938; //实际展示1136-top-bottom
        public const int DESIGN_HEIGHT_DIFF_PORTRAIT = 70;

        public const string ACHIIEVEMENT_GUIDE_HAND = "guide_get_reward";

        /// <summary>
        /// Why a fish left the field, as the server's fish-die reason code gives it.
        /// </summary>
        public enum FishDieReason
        {
            /// <summary>
            /// BULLET is 0 and each later member adds 1, so code 4 is ESCAPED. This enum is
            /// separate from the DieReason class, where 4 is LASER, so values must not be cast
            /// between the two.
            /// </summary>
            BULLET,
            AUTO,
            BOMB,
            WORMHOLE,
            ESCAPED,
        }

        /// <summary>
        /// Fish type values of the fish config that the movement code treats apart.
        /// </summary>
        public enum FishType
        {
            /// <summary>
            /// This is the only member, with value 0. It is distinct from the Fish.FishType class
            /// further down, which sorts resource ids by movement.
            /// </summary>
            CircleFish,
        }
    }

    /// <summary>
    /// Small numbers 0 to 7 come first, with 6 left unassigned between ARENA_SCORE and
    /// ARENA_BULLET. Four-digit ids from 3101 upward follow, plus outliers such as DRILL at 6001
    /// and SETTLE_BOX at 65535.
    /// </summary>
    public class ItemId
    {
        public const int NUMBER = 0;
        public const int COIN = 1;
        public const int DIAMOND = 2;
        public const int CARD = 3;
        public const int MINI_GAME_CARD = 4;
        public const int ARENA_SCORE = 5;
        public const int ARENA_BULLET = 7;


        public const int LOCK = 3101;
        public const int FREEZE = 3102;
        public const int SUMMON = 3103;
        public const int FURY = 3104;
        public const int LASER1 = 3106;
        public const int LASER2 = 3107;
        public const int LASER3 = 3108;
        public const int LASER4 = 3109;
        /// <summary>
        /// LASER5 does not continue the 3106 to 3109 run, so LASER1 plus an offset gives no valid
        /// id for a fifth level.
        /// </summary>
        public const int LASER5 = 3553;
        public const int NBOMB = 3110;

        public const int CRYSTAL_PURPLE = 3111;
        public const int CRYSTAL_BLUE = 3112;
        public const int CRYSTAL_YELLOW = 3113;
        public const int CRYSTAL_RED = 3114;
        public const int CRYSTAL_RAW = 3115;

        public const int TORPEDO_SHARK = 3122;
        public const int TORPEDO_SHARK_FREE = 3725;
        public const int DRAGON_BATTERY = 3123;
        public const int NORMAL_RICEDUMPLING = 3124;
        public const int SUPER_RICEDUMPLING = 3125;
        public const int SUPER_NBOMB = 3126;
        public const int NORMAL_BOX = 3127;
        public const int SUPER_BOX = 3128;
        public const int LASER_BATTERY = 3129;
        public const int VALENTINE = 3134;
        public const int SHOP_RESET_CARD = 3133;
        public const int UNION_HORN = 3135;
        public const int ANNIVERSARY_YUQUAN = 3144;
        public const int CHRISTMAS_YUBI = 3146;

        public const int ARTIFACT_1 = 3179;
        public const int ARTIFACT_2 = 3180;
        public const int ARTIFACT_3 = 3181;
        public const int ARTIFACT_4 = 3182;
        public const int ARTIFACT_5 = 3183;

        public const int LASERBOX1 = 3516;
        public const int LASERBOX2 = 3517;
        public const int LASERBOX3 = 3518;
        public const int LASERBOX4 = 3519;

        public const int WISHCONCH = 3532;
        public const int DRILL = 6001;
        public const int COMPASS = 3559;
        public const int CAISHENPAO = 3550;
        public const int MONOPOLY_DICE = 3564;

        public const int GANGZHU = 3588;
        public const int FRAGMENT_ALI = 3578;
        public const int FRAGMENT_ZHUBAJIE = 3580;
        public const int FRAGMENT_NEZHA = 3579;
        public const int FRAGMENT_SUNWUKONG = 3581;

        /// <summary>
        /// These are seven consecutive ids from 3726 to 3732, so HATCH_EGG1 + n - 1 gives egg n for
        /// n from 1 to 7.
        /// </summary>
        public const int HATCH_EGG1 = 3726;
        public const int HATCH_EGG2 = 3727;
        public const int HATCH_EGG3 = 3728;
        public const int HATCH_EGG4 = 3729;
        public const int HATCH_EGG5 = 3730;
        public const int HATCH_EGG6 = 3731;
        public const int HATCH_EGG7 = 3732;

        public const int SETTLE_BOX = 65535;
        
        //小镇
        public const int ChouJiangQuan = 3227;
        
        public const int CAKE = 3232;
        
        //博物馆
        public const int BAOZHU = 3647;
        public const int FRAGMENT_YUNCHUI = 3681;
        public const int FRAGMENT_NUTAO = 3682;
        public const int FRAGMENT_LIHUO = 3683;
    }


    /// <summary>
    /// This class shares several names with ItemId and SkillId but not their values. LASER1 is 3106
    /// as an item, 2201 as a weapon and 5106 as a skill, so take the constant from the class that
    /// matches the id space in use.
    /// </summary>
    public class WeaponId
    {
        public const int LASER1 = 2201;
        public const int LASER2 = 2202;
        public const int LASER3 = 2203;
        public const int LASER4 = 2204;
        public const int NBOMB = 2205;
        public const int SUPPERNBOMB = 2206;
    }


    /// <summary>
    /// LOCK through NBOMB mirror the item ids with 5 in place of 3 in the leading digit (3101 and
    /// 5101, 3110 and 5110). SUPER_NBOMB breaks this at 5111 against item 3126, and so does
    /// UNION_HORN at 5112 against 3135.
    /// </summary>
    public class SkillId
    {
        public const int LOCK = 5101;
        public const int FREEZE = 5102;
        public const int SUMMON = 5103;
        public const int FURY = 5104;

        public const int LASER1 = 5106;
        public const int LASER2 = 5107;
        public const int LASER3 = 5108;
        public const int LASER4 = 5109;

        public const int NBOMB = 5110;
        public const int SUPER_NBOMB = 5111;

        public const int UNION_HORN = 5112;
    }

    /// <summary>
    /// Values run from 0 to 5 with no gaps, and NONE holds 0.
    /// </summary>
    public class DieReason
    {
        public const int NONE = 0;
        public const int Run = 1;
        public const int EXIT = 2;
        public const int CATCH = 3;
        public const int LASER = 4;
        public const int BOSS_CATCH = 5;
    }

    /// <summary>
    /// Values run from 0 to 7 with no gaps. NUMBER shares 0 with ItemId.NUMBER but belongs to a
    /// separate code space.
    /// </summary>
    public class GoldEffect
    {
        public const int NUMBER = 0;
        public const int GOLD_FLY = 1;
        public const int GOLD_FLY_BIG = 2;
        public const int GOLD_SCROLL = 3;
        public const int GOLD_TURNTABLE = 4;
        public const int FLOAT_SCROLL = 5;
        public const int FLOAT_TURNTABLE = 6;
        public const int BIGWIN = 7;
    }

    /// <summary>
    /// Codes are grouped by tens: single digits for basic animations with BOSS_SHAKE at 8, the
    /// teens for fades, sinks and hide, 21 to 23 for scene shakes, 31 to 34 for the P_ group and 41
    /// to 46 for explosions. 7, 9, 10 and the other gaps are unassigned.
    /// </summary>
    public class DieEffect
    {
        public const int DEFULT = 0;
        public const int FAST_ANIM = 1;
        public const int CATCH_ANIM = 2;
        public const int ZOOM_FADE = 3;
        public const int RANDOM_ROTATE = 4;
        public const int ZOOM_IN_15 = 5;
        public const int ZOOM_IN_18 = 6;

        public const int BOSS_SHAKE = 8;

        public const int FADEOUT_1 = 11;
        public const int FADEOUT_2 = 12;
        public const int ROTATE_FADE = 13;
        public const int ROTATE_SINK1 = 14;
        public const int ROTATE_SINK2 = 15;
        public const int ROTATE_FADE2 = 16;
        public const int HIDE = 17;

        public const int SHAKE_SCENE_1 = 21;
        public const int SHAKE_SCENE_2 = 22;
        public const int SHAKE_SCENE_3 = 23;

        public const int P_STAR_SMALL = 31;
        public const int P_STAR_BIG = 32;
        public const int P_SMOKE = 33;
        public const int P_FIREWORK = 34;

        public const int SHARP_EXPLODE = 41;
        public const int GOLD_EXPLODE = 42;
        public const int EXPLODE_EFF_1 = 43;
        public const int EXPLODE_EFF_2 = 44;
        public const int EXPLODE_EFF_3 = 45;
        public const int COIN_EXPLODE_BIG = 46;
    }

    /// <summary>
    /// Resource ids are bucketed into groups loaded from the fishes config. A group's index in the
    /// list is its MoveType value, so groups 0 to 3 line up with the four members below.
    /// </summary>
    public class FishType
    {
        public enum MoveType
        { 
            TurnAndRotate = 0,
            TurnNotRotate = 1,
            NotTurnNotRotate = 2,
            NotTurnAndRotate = 3,
        }

        /// <summary>
        /// Holds one set per bracketed group, in file order. It stays empty until Init runs.
        /// </summary>
        static System.Collections.Generic.List<System.Collections.Generic.HashSet<int>> fishResIds = new System.Collections.Generic.List<System.Collections.Generic.HashSet<int>>();

        /// <summary>
        /// Init splits the text on ']' so that each chunk is one group, then splits a chunk on CR,
        /// LF, '[', ',' and space and parses every non-blank piece as an int. For "[1,2]\n[3]" the
        /// chunks are "[1,2", "\n[3" and "", which give sets {1,2} and {3}; the trailing empty
        /// chunk is skipped. A chunk holding only "[" still adds an empty set, which keeps later
        /// groups at their index. A non-numeric piece makes int.Parse throw and stops the load part
        /// way.
        /// </summary>
        public static void Init()
        {
            // Clearing first makes Reload replace the groups instead of appending to them.
            fishResIds.Clear();
            string[] datas = Asset.LoadText("fishes", "Config").Split(']');
            foreach (var vlaue in datas)
            {
                if (!string.IsNullOrWhiteSpace(vlaue))
                {
                        var list = new System.Collections.Generic.HashSet<int>();
                        string[] cols = vlaue.Split('\r', '\n', '[', ',', ' ');
                        if (cols.Length > 0)
                        {
                            foreach(var id in cols)
                            {
                                if (!string.IsNullOrWhiteSpace(id))                                
                                {
                                    list.Add(int.Parse(id));
                                }
                            }
                            fishResIds.Add(list);
                        }
                }
            }
        }

        public static void Reload()
        {
            Init();            
        }

        /// <summary>
        /// Checks groups 0, 1 and 2 in that order and returns the first match, so an id listed in
        /// two groups takes the earlier one. An id found in none of them, or only in group 3, falls
        /// through to NotTurnAndRotate. At least three groups must be loaded, otherwise indexing
        /// the list throws.
        /// </summary>
        public static MoveType GetMoveType(int fishResId)
        {
            if (fishResIds[0].Contains(fishResId))
                return MoveType.TurnAndRotate;
            if (fishResIds[1].Contains(fishResId))
                return MoveType.TurnNotRotate;
            if (fishResIds[2].Contains(fishResId))
                return MoveType.NotTurnNotRotate;
            return MoveType.NotTurnAndRotate;
        }

        /// <summary>
        //  转身会旋转
        /// </summary>
        /// <param name="fishResId"></param>
        /// <returns></returns>
        public static bool IsNormalFish(int fishResId)
        {
            // Same test as the first branch of GetMoveType.
            return fishResIds[0].Contains(fishResId);
        }

        /// <summary>
        ///     转身不旋转
        /// </summary>
        /// <param name="fishResId"></param>
        /// <returns></returns>
        public static bool IsFishNotRotate(int fishResId)
        {
            return fishResIds[1].Contains(fishResId);
        }

        public static bool IsFishNotTurnNotRotate(int fishResId)
        {
            return fishResIds[2].Contains(fishResId);
        }

        public static bool IsFishNotTurnAndRotate(int fishResId)
        {
            // Reads group 3 directly, so unlike GetMoveType it returns false for ids missing from
            // every group. It also needs four loaded groups.
            return fishResIds[3].Contains(fishResId);
        }

    }
}
