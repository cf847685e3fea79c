/*
 * Collects the game-wide constant tables: integer rule and table codes, card rank values, guide
 * and UI keys, chat phrases, and the string names of music, voice and effect clips for each mode
 * and activity. Nearly every member is a compile-time constant or a static readonly array, so the
 * only logic sits in SeatPosition. Its two properties read the current quick-start play mode from
 * QuickStartLogicCtrl.Instance and return either a three-seat or a four-seat array. That choice
 * depends on the mode string exactly equalling TablePlayModeStr.Normal4. The
 * System.Collections.Generic import serves the List in GlobalConst.TableThemeList.
 */
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 斗地主，倍数，玩法（上海，赣湘）
    /// </summary>
    public static class GlobalConst
    {
        // 3人牌局
        public const int Competitonstate0 = 0;

        // 6张牌不洗牌
        public const int Competitonstate1 = 1;
        // 8张牌洗牌
        public const int Competitonstate2 = 2;
        // 8张牌不洗牌
        public const int Competitonstate3 = 3;
        // 6张牌洗牌地主
        public const int Competitonstate4 = 4;
        // 6张牌不洗牌地主
        public const int Competitonstate5 = 5;
        // 8张牌洗牌地主
        public const int Competitonstate6 = 6;

        /// <summary>
        /// These are integer truth flags, 1 for true and 0 for false, for values kept as ints
        /// rather than bool. A test written as == TRUE treats a value such as 2 as not true, while
        /// != FALSE treats the same 2 as true, so the two tests disagree outside 0 and 1.
        /// </summary>
        public const int TRUE = 1;
        public const int FALSE = 0;
        /// <summary>
        /// This is a const, so its text is copied into every caller at compile time, and a new
        /// value only takes effect in code rebuilt against it.
        /// </summary>
        public const string MainPackageName = "DDZBSBMainPackage";

        #region Sfx
        /// <summary>
        /// The XL clip has its own key, "play_cards_xl", which is not built from the base name at
        /// run time, so callers pick one constant or the other explicitly.
        /// </summary>
        public const string cardPlay = "play_cards";

        public const string cardPlayXL = "play_cards_xl";

        /// <summary>
        /// This holds the same text as SfxName.ClickCard, so both constants resolve to the clip
        /// "click_cards". Changing one without the other would make them name different clips.
        /// </summary>
        public const string cardClick = "click_cards";

        /// <summary>
        /// This reward clip key is separate from SfxName.WinCoin, whose value is "win_coin".
        /// </summary>
        public const string getRewardCoin = "get_reward_coin";

        /// <summary>
        /// 正常游戏界面层级
        /// </summary>
        public const string defaultUILayer = "layer_game";

        /// <summary>
        /// The two Joker_Down3D keys below differ only in their 01 and 02 suffixes, so a mix-up
        /// between them does not fail loudly and just shows the other base.
        /// </summary>
        public const string Show_Joker_3D = "ShowJoker_3D";

        /// <summary>
        /// 大王牌底3D
        /// </summary>
        public const string Joker_Down3D_01 = "JokerDown3D_01";

        /// <summary>
        /// 小王牌底3D
        /// </summary>
        public const string Joker_Down3D_02 = "JokerDown3D_02";

        /// <summary>
        /// These are seat counts for two-, three- and four-player tables. SeatPosition's arrays
        /// hold three or four seats, which match PLAYER_MAX_COUNT_3 and PLAYER_MAX_COUNT_4.
        /// </summary>
        public const int PLAYER_MAX_COUNT_2 = 2;
        public const int PLAYER_MAX_COUNT_3 = 3;
        public const int PLAYER_MAX_COUNT_4 = 4;

        /// <summary>
        /// These wildcard-mode joker values are separate from the plain joker values 53 and 52
        /// below, so a joker check has to compare against the set that belongs to the mode in use.
        /// </summary>
        public const int BIG_JOKER_NUM_LAIZI = 98;
        public const int LITTLE_JOKER_NUM_LAIZI = 82;

        /// <summary>
        /// The red joker value is one above the black joker value, 53 against 52. WILDCARD_COLOR is
        /// a separate suit value, 9.
        /// </summary>
        public const int RED_JOKER_NUM = 53;
        public const int BLACK_JOKER_NUM = 52;
        public const int WILDCARD_COLOR = 9;

        // 龙牌花色
        public const int LONG_COLOR = 700;

        /// <summary>
        /// These values set the sort order: Q 10, K 11, A 12, 2 13, little joker 14, big joker 15.
        /// Comparing them therefore ranks a two above an ace, and both jokers above every plain
        /// rank. For example, sorting K, 2, A by these values gives K (11), A (12), 2 (13).
        /// </summary>
        public const int SORTED_NUM_2 = 13;
        public const int SORTED_NUM_A = 12;
        public const int SORTED_NUM_K = 11;
        public const int SORTED_NUM_Q = 10;
        /// <summary>
        /// The little joker is 14 and the big joker 15, so the big joker always sorts last in
        /// ascending order.
        /// </summary>
        public const int SORTED_NUM_LITTLE_WNAG = 14; //小王
        public const int SORTED_NUM_BIG_WANG = 15; //大王


        public const float TABLE_BGM_WAIT_TIME = 6;

        /// <summary>
        /// These are the guide UI keys for each mode. Their values are case-sensitive and not
        /// uniform: LONGWANGDOU starts in lower case with "longWangDou", and BOMB_SHUANGDIZHU has
        /// no GuideUI suffix. Callers must use these constants instead of building the keys from a
        /// mode name.
        /// </summary>
        public const string BIG_BANG_GUIDE_UI_KEY = "BigBangGuideUi";

        public const string GOGOGO_GUIDE_UI_KEY = "GoGoGoGuideUI";

        public const string GANDENGYAN_GUIDE_UI_KEY = "GanDengYanGuideUI";

        public const string GANDENGYAN_XL_GUIDE_UI_KEY = "GanDengYanXLGuideUI";

        public const string QIWANGTIE_GUIDE_UI_KEY = "QiWangTieGuideUI";

        public const string BOMB_SHUANGDIZHU_GUIDE_UI_KEY = "Bomb_ShuangDiZhu";

        public const string WUWANGZHA_GUIDE_UI_KEY = "WuWangZhaGuideUI";

        public const string DARKCARD_GUIDE_UI_KEY = "DarkCardYanGuideUI";

        public const string DARKCARD_STAR_GUIDE_UI_KEY = "DarkCardStarGuideUI";

        public const string LONGWANGDOU_GUIDE_UI_KEY = "longWangDouGuideUI";

        /// <summary>
        /// This layout-switch key is a plain string with no relation to the guide keys above.
        /// </summary>
        public const string UI_SWITCH_LAYOUT_SHOW = "UiSwtichLayoutShow";

        /// <summary>
        /// This list holds the same four theme ids as the TableTheme constants, in the same order,
        /// but written as literals. A theme added to TableTheme is not in this list until it is
        /// added here too. Only the reference is readonly, so Add or Remove calls still change the
        /// one shared list for every reader.
        /// </summary>
        public static readonly List<string> TableThemeList = new List<string> {"jingdian", "xiyou", "qualetra", "baihua"};

        /// <summary>
        /// The format string has one placeholder: string.Format(XINGDOUTIPSTRING, 5) yields "星豆不足 5
        /// 个". Calling it without an argument throws a FormatException.
        /// </summary>
        public const string XINGDOUTIPSTRING = "星豆不足 {0} 个";

        /// <summary>
        /// The value equals the field name, "GoldPigDisplayCount".
        /// </summary>
        public const string GOLDPIG_DISPLAY_COUNT = "GoldPigDisplayCount";

        #endregion
    }

    /// <summary>
    /// 音乐名
    /// </summary>
    public class BgmName
    {
        /// <summary>
        /// Each music key follows the bgm_ prefix except Bgm_RichMan, whose value is
        /// "dafuweng_bgm". A lookup that filters clips by that prefix would miss it.
        /// </summary>
        public const string Bgm_Hall = "bgm_hall";
        public const string Bgm_Table = "bgm_table";
        public const string Bgm_TableLeft2 = "bgm_table_left2";
        public const string Bgm_Treasure = "bgm_treasure";
        public const string Bgm_RichMan = "dafuweng_bgm";
        public const string Bgm_DualDan = "bgm_dualdan";
    }

    /// <summary>
    /// Theme内拆分的音效名
    /// </summary>
    public class ThemeName
    {
        //语音
        public const string voice2 = "voice2";
        /// <summary>
        /// The voice and voiceBg keys both use suffixes 2 through 5, with no 1 or 6. A computed
        /// suffix outside 2 to 5 names no key here.
        /// </summary>
        public const string voice3 = "voice3";
        public const string voice4 = "voice4";
        public const string voice5 = "voice5";
        public const string voiceBg2 = "voiceBg2";
        public const string voiceBg3 = "voiceBg3";
        public const string voiceBg4 = "voiceBg4";
        public const string voiceBg5 = "voiceBg5";
        /// <summary>
        /// Two feiji voices and three wangzha voices are defined, so a random pick must stay within
        /// 1 to 2 and 1 to 3 respectively.
        /// </summary>
        public const string voiceFeiji1 = "voiceFeiji1";
        public const string voiceFeiji2 = "voiceFeiji2";
        public const string voiceWangzha1 = "voiceWangzha1";
        public const string voiceWangzha2 = "voiceWangzha2";
        public const string voiceWangzha3 = "voiceWangzha3";
        /// <summary>
        /// The win and lose voices are split by side into four keys: a Win and a Lose for Dz and
        /// for Nm.
        /// </summary>
        public const string voiceDzWin = "voiceDzWin";
        public const string voiceDzLose = "voiceDzLose";
        public const string voiceNmWin = "voiceNmWin";
        public const string voiceNmLose = "voiceNmLose";

        //音效
        public const string effect2 = "effect2";
        /// <summary>
        /// The plain effect keys run from 2 to 5, but the w-suffixed variants start at 3 (effect3w
        /// to effect5w), so there is no effect2w.
        /// </summary>
        public const string effect3 = "effect3";
        public const string effect4 = "effect4";
        public const string effect5 = "effect5";
        public const string effect3w = "effect3w";
        public const string effect4w = "effect4w";
        public const string effect5w = "effect5w";
        /// <summary>
        /// The ZiTi and New effect sets each cover suffixes 2 to 5, matching the plain effect keys.
        /// </summary>
        public const string effectZiTi2 = "effectZiTi2";
        public const string effectZiTi3 = "effectZiTi3";
        public const string effectZiTi4 = "effectZiTi4";
        public const string effectZiTi5 = "effectZiTi5";
        public const string effectNew2 = "effectNew2";
        public const string effectNew3 = "effectNew3";
        public const string effectNew4 = "effectNew4";
        public const string effectNew5 = "effectNew5";


        /// <summary>
        /// These are the same four outcomes as voiceDzWin through voiceNmLose, but under plain
        /// names with no voice prefix, so the two sets are distinct keys.
        /// </summary>
        public const string dzWin = "dzWin";
        public const string dzLose = "dzLose";
        public const string nmWin = "nmWin";
        public const string nmLose = "nmLose";

        /// <summary>
        /// The appear and idle keys are separate, so the appear clip and the idle clip are chosen
        /// independently.
        /// </summary>
        public const string dizhumaoAppear = "dizhumaoAppear";
        public const string dizhumaoIdle = "dizhumaoIdle";
        public const string bombBlast = "bombBlast";
        public const string feiji = "feiji";
        /// <summary>
        /// The feiji key has a Ready companion, and the rocket has three stages: ready, take-off
        /// and blast.
        /// </summary>
        public const string feijiReady = "feijiReady";
        public const string rocketTakeOff = "rocketTakeOff";
        public const string rocketBlast = "rocketBlast";
        public const string rocketReady = "rocketReady";
    }

    /// <summary>
    /// 决胜关卡音效
    /// </summary>
    public class SDecisiveVoiceName
    {
        /// <summary>
        /// There are twelve decisive-stage voice keys, and each is the prefix
        /// "ddz_decisive_battle_" followed by the field name. Code that appends a character name to
        /// that prefix stays correct only while the names and values keep this pattern.
        /// </summary>
        public const string caocao = "ddz_decisive_battle_caocao";
        public const string diaochan = "ddz_decisive_battle_diaochan";
        public const string dongzhuo = "ddz_decisive_battle_dongzhuo";
        public const string guanyu = "ddz_decisive_battle_guanyu";
        public const string liubei = "ddz_decisive_battle_liubei";
        public const string lvbu = "ddz_decisive_battle_lvbu";
        public const string shunquan = "ddz_decisive_battle_shunquan";
        public const string shunshangxiang = "ddz_decisive_battle_shunshangxiang";
        public const string xiahouzhun = "ddz_decisive_battle_xiahouzhun";
        public const string xiaoqiao = "ddz_decisive_battle_xiaoqiao";
        public const string zhenji = "ddz_decisive_battle_zhenji";
        public const string zhouyu = "ddz_decisive_battle_zhouyu";
    }

    /// <summary>
    /// 音效名
    /// </summary>
    public class SfxName
    {
        /// <summary>
        /// These are ten voice keys that share the prefix "dragonking_yuyin_". Each value suffix
        /// matches its field suffix, except that LWD_Feiji is capitalised while its value ends in
        /// "feiji".
        /// </summary>
        public const string LWD_yilongzha = "dragonking_yuyin_yilongzha";
        public const string LWD_erlongzha = "dragonking_yuyin_erlongzha";
        public const string LWD_sanlongzha = "dragonking_yuyin_sanlongzha";
        public const string LWD_danpai = "dragonking_yuyin_danpai";
        public const string LWD_duizi = "dragonking_yuyin_duizi";
        public const string LWD_shunzi = "dragonking_yuyin_shunzi";
        public const string LWD_liandui = "dragonking_yuyin_liandui";
        public const string LWD_sandai = "dragonking_yuyin_sandai";
        public const string LWD_sidaier = "dragonking_yuyin_sidaier";
        public const string LWD_Feiji = "dragonking_yuyin_feiji";

        /// <summary>
        /// These effect keys use the prefix "dragonking_texiao_". Each of the three zha keys has a
        /// feizha counterpart, giving six keys in all.
        /// </summary>
        public const string LWD_texiao_yilongzha = "dragonking_texiao_yilongzha";
        public const string LWD_texiao_erlongzha = "dragonking_texiao_erlongzha";
        public const string LWD_texiao_sanlongzha = "dragonking_texiao_sanlongzha";
        public const string LWD_texiao_yilongfeizha = "dragonking_texiao_yilongfeizha";
        public const string LWD_texiao_erlongfeizha = "dragonking_texiao_erlongfeizha";
        public const string LWD_texiao_sanlongfeizha = "dragonking_texiao_sanlongfeizha";

        /// <summary>
        /// Bomb and BombYu are separate clip keys, "bomb" and "bomb_yu". The text "bomb" is also
        /// the value of TablePlayModeStr.Bomb, because constants in different tables may share
        /// strings.
        /// </summary>
        public const string Bomb = "bomb";

        public const string BombYu= "bomb_yu";

        /// <summary>
        /// Selecting a rocket and launching it use different clips, "rocket_select" and "rocket".
        /// </summary>
        public const string RocketSelect = "rocket_select";

        public const string Rocket = "rocket";

        /// <summary>
        /// These share text with DarkCardType.shunzi and liandui, but they are sound keys, not
        /// hand-type keys.
        /// </summary>
        public const string Shunzi = "shunzi";

        public const string Liandui = "liandui";

        /// <summary>
        /// The field is named Feiji, but its clip key is "plane", unlike ThemeName.feiji, whose
        /// value is "feiji".
        /// </summary>
        public const string Feiji = "plane";

        /// <summary>
        /// 摸牌音效
        /// </summary>
        public const string Mopai = "mopai";

        /// <summary>
        /// 游戏胜利
        /// </summary>
        public const string Victory = "victory";

        /// <summary>
        /// 游戏失败
        /// </summary>
        public const string Failure = "failure";

        /// <summary>
        /// 发牌，洗牌音效
        /// </summary>
        public const string DealCard = "deal_card";

        /// <summary>
        /// 卡牌点击音效
        /// </summary>
        public const string ClickCard = "click_cards";

        /// <summary>
        /// 按钮点击积极
        /// </summary>
        public const string BtnClickPositive = "btn_click_positive";

        /// <summary>
        /// 按钮, 取消
        /// </summary>
        public const string BtnClickNegative = "btn_click_negative";


        /// <summary>
        /// 段位赛失败
        /// </summary>
        public const string MedalLose = "medal_lose";

        /// <summary>
        /// 段位赛胜利
        /// </summary>
        public const string MedalWin = "medal_win";

        /// <summary>
        /// 游戏胜利，获得金币
        /// </summary>
        public const string WinCoin = "win_coin";

        //端午龙舟赛选中卡牌动画
        public const string eff_tdlz_sel_card_anim = "effect_tdlz_sel_card_anim";

        /// <summary>
        /// 关闭按钮，统一按钮点击音效
        /// </summary>
        public const string eff_btn_close = "effect_btn_close";

        //统一按钮点击音效
        public const string eff_btn_click = "effect_btn_click";

        //段位提升
        public const string eff_medal_upgrade = "effect_medal_upgrade";

        //段位降级
        public const string eff_medal_degrade = "effect_medal_degrade";
        

        #region 点击特效资源

        /// <summary>
        /// 特效，翻牌
        /// </summary>
        public const string special_jiesuan_huapai = "special_jiesuan_huapai";

        /// <summary>
        /// 特效，轮数切换
        /// </summary>
        public const string special_jiesuan_roundnum = "special_jiesuan_roundnum";

        /// <summary>
        /// 大本营，狐狸选择
        /// </summary>
        public const string dbz_huli = "ddz_bigbang_effect_huli";

        /// <summary>
        /// 大本营，狼选择
        /// </summary>
        public const string dbz_lang = "ddz_bigbang_effect_lang";

        /// <summary>
        /// 大本营，白虎选择
        /// </summary>
        public const string dbz_baihu = "ddz_bigbang_effect_baihu";
        
        /// <summary>
        /// 大本营，凤凰选择
        /// </summary>
        public const string dbz_fenghuang = "ddz_bigbang_effect_fenghuang";

        /// <summary>
        /// 大本营，神龙选择
        /// </summary>
        public const string dbz_long = "ddz_bigbang_effect_long";
        
        /// <summary>
        /// 胜利获得星豆音效
        /// </summary>
        public const string jiesuan_effect_sa_coin = "jiesuan_effect_sa_coin";
        
        /// <summary>
        /// 驴蛋蛋点击
        /// </summary>
        public const string super_guanegg_lvji = "super_guanegg_lvji";
        
        /// <summary>
        /// 老鹰
        /// </summary>
        public const string super_guanegg_laoying = "super_guanegg_laoying";
        
        /// <summary>
        /// 丹凤
        /// </summary>
        public const string super_guanegg_fenghuang = "super_guanegg_fenghuang";
        
        /// <summary>
        /// 仙鹤
        /// </summary>
        public const string super_guanegg_xianhe = "super_guanegg_xianhe";
        
        /// <summary>
        /// 夺宝奇兵--奖池展示
        /// </summary>
        public const string duobao_show = "duobao_show";
        
        /// <summary>
        /// 夺宝奇兵--卡牌翻转
        /// </summary>
        public const string duobao_flip = "duobao_flip";
        
        /// <summary>
        /// 夺宝奇兵--奖池飞落
        /// </summary>
        public const string duobao_fly = "duobao_fly";
        
        /// <summary>
        /// 夺宝奇兵--抽奖结束
        /// </summary>
        public const string duobao_over = "duobao_over";
        
        /// <summary>
        /// 点击按钮换牌桌
        /// </summary>
        public const string btnClickHuanpaizhuo = "btn_huanpaizhuo";
        
        /// <summary>
        /// 点击按钮洗牌
        /// </summary>
        public const string btnClickXipai = "btn_xipai";
        
        /// <summary>
        /// 点击按钮粘牌
        /// </summary>
        public const string btnClickNianpai = "btn_nianpai";
        
        /// <summary>
        /// 关主门
        /// </summary>
        public const string guan_men1 = "guanmen1";
        
        
        /// <summary>
        /// 关主门
        /// </summary>
        public const string guan_men3 = "guanmen3";
        
        
        /// <summary>
        /// 守关主选中
        /// </summary>
        public const string defendingAnchor_select = "defendingAnchor_select";
        
        /// <summary>
        /// 剧情变金币
        /// </summary>
        public const string ctc_bianjin = "FanXingShouJiBianJin";
        
        /// <summary>
        /// 剧情点亮
        /// </summary>
        public const string ctc_dianliang = "FanXingShouJiDianLiang";
        
        /// <summary>
        /// 七王铁--鸿天炮--男声
        /// </summary>
        public const string qiwang_hongtianpao_male = "qiwang_voice_hongtianpao_male";
        
        /// <summary>
        /// 七王铁--鸿天炮--女声
        /// </summary>
        public const string qiwang_hongtianpao_female = "qiwang_voice_hongtianpao_female";
        
        /// <summary>
        /// 七王铁--8铁--男声
        /// </summary>
        public const string qiwang_tie1_male = "qiwang_tie1_male";
        
        /// <summary>
        /// 七王铁--8铁--女声
        /// </summary>
        public const string qiwang_tie1_female = "qiwang_tie1_female";
        
        /// <summary>
        /// 七王铁--9铁--男声
        /// </summary>
        public const string qiwang_tie2_male = "qiwang_tie2_male";
        
        /// <summary>
        /// 七王铁--9铁--女声
        /// </summary>
        public const string qiwang_tie2_female = "qiwang_tie2_female";
        
        /// <summary>
        /// 七王铁--10铁--男声
        /// </summary>
        public const string qiwang_tie3_male = "qiwang_tie3_male";
        
        /// <summary>
        /// 七王铁--10铁--女声
        /// </summary>
        public const string qiwang_tie3_female = "qiwang_tie3_female";

        /// <summary>
        /// 七王铁--铁文本出现--女声
        /// </summary>
        public const string qiwang_tie_citie = "qiwang_card_tie_citie";
        
        /// <summary>
        /// 双斗地主--骰子
        /// </summary>
        public const string Shuangdizhu_shaizi = "shuangdizhu_shaizi";
        
        /// <summary>
        /// 双斗地主--拔河
        /// </summary>
        public const string Shuangdizhu_bahe = "shuangdizhu_bahe";
        
        /// <summary>
        /// 每日超值宝箱翻牌
        /// </summary>
        public const string dailybox_turn = "dailybox_turn";
        
        /// <summary>
        /// 每日超值宝箱点击
        /// </summary>
        public const string dailybox_select = "dailybox_select";
        
        /// <summary>
        /// 大富翁 获得金币
        /// </summary>
        public const string richMan_getCoin = "dafuweng_getCoin";
        
        /// <summary>
        /// 大富翁 获得星豆
        /// </summary>
        public const string richMan_getXingdou = "dafuweng_getXingdou";
        
        
        /// <summary>
        /// 大富翁 更新格子
        /// </summary>
        public const string richMan_refreshGrid = "dafuweng_refreshGrid";
        
        
        /// <summary>
        /// 大富翁 跳转格子
        /// </summary>
        public const string richMan_jumpGride = "dafuweng_jumpGride";
        
        /// <summary>
        /// 大富翁 卷轴
        /// </summary>
        public const string richMan_juanzhou = "dafuweng_juanzhou";
        
        /// <summary>
        /// 大富翁 宝箱开启
        /// </summary>
        public const string richMan_boxOpen = "dafuweng_boxOpen";
        
        
        /// <summary>
        /// 大富翁 掷骰子1
        /// </summary>
        public const string richMan_useDice = "dafuweng_useDice";
        
        /// <summary>
        /// 大富翁允许界面指示的掷骰子
        /// </summary>
        public const string dafuweng_useDice = "dafuweng_useDice";
        

        /// <summary>
        /// 夺宝奇兵 翻牌
        /// </summary>
        public const string drawEffects1 = "drawEffects1";
        
        /// <summary>
        /// 夺宝奇兵 连点
        /// </summary>
        public const string drawEffects2 = "drawEffects2";
        
        /// <summary>
        /// 点击宝箱
        /// </summary>
        public const string TreasureClip = "treasureclip";

        /// <summary>
        /// 扭蛋-转动
        /// </summary>
        public const string gachaRollEffect = "gacha_roll";

        /// <summary>
        /// 扭蛋-出球
        /// </summary>
        public const string gachaGainEffect = "gacha_result";

        /// <summary>
        /// 扭蛋-最后减速阶段
        /// </summary>
        public const string gachaSlowDownEffect = "gacha_slowdown";

        /// <summary>
        /// 闯关-投色子
        /// </summary>
        public const string bajieRollEffect = "bajie_single";

        /// <summary>
        /// 闯关-损血
        /// </summary>
        public const string bajieGainEffect = "bajie_hit";

        /// <summary>
        /// 闯关-财神显现
        /// </summary>
        public const string bajieEventEffect = "bajie_caishen";

        /// <summary>
        /// 闯关-财神发放金币
        /// </summary>
        public const string bajieCaishenChipEffect = "bajie_caishen_coin";

        /// <summary>
        /// 闯关-财神发放炸弹
        /// </summary>
        public const string bajieCaishenBombEffect = "bajie_caishen_bomb";

        /// <summary>
        /// 闯关-财神发放元宝
        /// </summary>
        public const string bajieCaishenYuanbaoEffect = "bajie_caishen_end";

        /// <summary>
        /// 闯关-点击小兵
        /// </summary>
        public const string bajieCollectEffect = "bajie_click";

        /// <summary>
        /// 组合炸 霸王炸弹 出现
        /// </summary>
        public const string combobomb_eff_bawangcall = "ddz_combobomb_effect_bawangcall";

        /// <summary>
        /// 组合炸 二连炸弹
        /// </summary>
        public const string combobomb_eff_erlianzha = "ddz_combobomb_effect_erlianzha";
        
        /// <summary>
        /// 组合炸 三连炸弹
        /// </summary>
        public const string combobomb_eff_sanlianzha = "ddz_combobomb_effect_sanlianzha";
        
        /// <summary>
        /// 组合炸 四连炸弹
        /// </summary>
        public const string combobomb_eff_silianzha = "ddz_combobomb_effect_silianzha";
        
        /// <summary>
        /// 组合炸 五连炸弹
        /// </summary>
        public const string combobomb_eff_wulianzha = "ddz_combobomb_effect_wulianzha";

        /// <summary>
        /// 暗牌选择音效-冰
        /// </summary>
        public const string DarkCardAudioAttackIce3 = "darkcard_effect_ice_3";
        
        /// <summary>
        /// 暗牌选择音效-石
        /// </summary>
        public const string DarkCardAudioAttackStone3 = "darkcard_effect_stone_3";
        
        /// <summary>
        /// 暗牌选择音效-雷
        /// </summary>
        public const string DarkCardAudioAttackLightning3 = "darkcard_effect_lightning_3";
        
        /// <summary>
        /// 暗牌选择音效-火
        /// </summary>
        public const string DarkCardAudioAttackFire3 = "darkcard_effect_fire_3";
        
        /// <summary>
        /// 暗牌音效-开场战斗
        /// </summary>
        public const string DarkCardStartBattle = "darkcard_start_battle";
        
        /// <summary>
        /// 暗牌音效-开场结算
        /// </summary>
        public const string DarkCardStartSettle = "dardcard_start_settle";
        
        /// <summary>
        /// 暗牌音效-牌型结算
        /// </summary>
        public const string DarkCardCardTypeSettle = "darkcard_card_type_battle";
        
        /// <summary>
        /// 暗牌音效-牌型结算
        /// </summary>
        public const string DarkCardRoundBattle = "darkcard_round_battle";
        
        /// <summary>
        /// 暗牌音效-最终战斗
        /// </summary>
        public const string DarkCardFinalBattle = "darkcard_final_battle";
        
        /// <summary>
        /// 暗牌音效-揭示名称
        /// </summary>
        public const string DarkCardShowCardType = "darkcard_show_card_type";
        
        
        /// <summary>
        /// 暗牌音效-胜利
        /// </summary>
        public const string DarkCardVictory = "darkcard_victory";
        
        
        /// <summary>
        /// 暗牌音效-暴击
        /// </summary>
        public const string DarkCardBaoji = "darkcard_baoji";
        
        
        /// <summary>
        /// 暗牌音效-冰
        /// </summary>
        public const string DarkCardIce = "darkcard_ice";
        
        /// <summary>
        /// 暗牌音效-石
        /// </summary>
        public const string DarkCardStone = "darkcard_stone";
        
        /// <summary>
        /// 暗牌音效-电
        /// </summary>
        public const string DarkCardLightning = "darkcard_lightning";
        
        /// <summary>
        /// 暗牌音效-火
        /// </summary>
        public const string DarkCardFire = "darkcard_fire";
        
        /// <summary>
        /// 暗牌音效-增加血量
        /// </summary>
        public const string DarkCardAddBlood = "audio_darkcard_add_blood";
        
        /// <summary>
        /// 暗牌音效-减少血量
        /// </summary>
        public const string DarkCardReduceBlood = "audio_darkcard_reduce_blood";
        #endregion
    }
    /// <summary>
    /// There are two achievement clip keys, and each value equals its field name.
    /// </summary>
    public class SfxAchievement {
        public const string achieve_fly = "achieve_fly";
        public const string achieve_treasure_open = "achieve_treasure_open";
    }

    /// <summary>
    /// The rank-match clip keys use mixed casing, for example "Suixing_xin", "Shibaifuhuo" and
    /// "AddStar" next to all-lower-case keys. Ordinary .NET string comparison is case-sensitive, so
    /// these must be used exactly as written.
    /// </summary>
    public class RankMatchAudioName
    {
        /// <summary>
        /// 开始能量音效
        /// </summary>
        public const string KaishiNengliang = "kaishi_nengliang";

        /// <summary>
        /// 随行提示音效
        /// </summary>
        public const string Suixing = "Suixing_xin";

        /// <summary>
        /// 失败复活
        /// </summary>
        public const string Shibaifuhuo = "Shibaifuhuo";

        /// <summary>
        /// 胜利弹窗
        /// </summary>
        public const string Shenglitanchuang = "shenglitanchuang";

        /// <summary>
        /// 排位赛胜利结算界面
        /// </summary>
        public const string Shengli_Zongfen = "shengli_zongfen";

        /// <summary>
        /// 排位赛进度条
        /// </summary>
        public const string Jindutiao = "jindutiao";

        /// <summary>
        /// 进度条出亮星
        /// </summary>
        public const string Jindutiaoliangxing = "jindutiaoliangxing";

        /// <summary>
        /// 勋章动作
        /// </summary>
        public const string Xunzhangdongzuo = "xunzhangdongzuo";

        /// <summary>
        /// 段位星星音效
        /// </summary>
        public const string AddStar = "AddStar";

        /// <summary>
        /// 晋级
        /// </summary>
        public const string Jinjitexiao = "jinjitexiao";

        /// <summary>
        /// 斗神分结算
        /// </summary>
        public const string Doushenfen = "doushenfen";

        /// <summary>
        /// 斗神分-积满
        /// </summary>
        public const string DoushenfenJiman = "doushenfenjiman";

        /// <summary>
        /// 段位赛结算-斗神分增加
        /// </summary>
        public const string DuanResultFighterPointAdd = "DuanResultFighterPointAdd";
    }

    /// <summary>
    /// Quick-chat tables for ordinary tables and for the team 2v2 hall and table. The arrays come
    /// in text and resource-name pairs of equal length, five and five, and nine and nine. The 2v2
    /// hall phrases have no resource array.
    /// </summary>
    public class ChatConstData
    {
        /// <summary>
        /// There are five resource names, the same count as CHAT_CONTENT, so any index from 0 to 4
        /// is valid in both. Adding an entry to only one array leaves the new index out of range in
        /// the other.
        /// </summary>
        public static readonly string[] CHAT_RES_NAME = new string[]
        {
            "wodeng",
            "wozha",
            "guniang",
            "boyibo",
            "zhade"
        };

        /// <summary>
        /// readonly fixes only the array reference. Elements can still be overwritten, and any
        /// write is seen by every user of this shared array.
        /// </summary>
        public static readonly string[] CHAT_CONTENT = new string[]
        {
            "我等的假花儿都谢了！",
            "我炸你个桃花朵朵开！",
            "姑娘你真是条汉子",
            "搏一搏，单车变摩托",
            "炸得好！"
        };

        /// <summary>
        /// These five hall phrases have no matching resource-name array, so they are text only.
        /// </summary>
        public static readonly string[] CHAT_TEAM2V2_HALL_CONTENT = new string[]
        {
            "准备！准备！准备！",
            "你的金币不够，快去充币吧～",
            "选初级场",
            "选大师场",
            "你继续玩吧，我溜了溜了～"
        };

        /// <summary>
        /// These nine table phrases line up in count with the nine entries of
        /// CHAT_TEAM2V2_TABLE_RES_NAME.
        /// </summary>
        public static readonly string[] CHAT_TEAM2V2_TABLE_CONTENT = new string[]
        {
            "炸他",
            "压他",
            "让他出",
            "出单牌",
            "出对子",
            "出三张",
            "不要出，让我来！",
            "出小牌，让我顺一手",
            "顺牌给我，这局让我先走"
        };

        /// <summary>
        /// The resource names are short lower-case keys, nine of them, which keeps the count equal
        /// to the phrase array above.
        /// </summary>
        public static readonly string[] CHAT_TEAM2V2_TABLE_RES_NAME = new string[]
        {
            "zhata",
            "yata",
            "rtc",
            "cdp",
            "cdz",
            "csz",
            "wolai",
            "woshun",
            "wozou"
        };
    }

    /// <summary>
    /// The table categories are the integers 0 to 6. UNKNOWN is 0, which is also the default value
    /// of an int, so an int field that was never assigned a table type reads as UNKNOWN.
    /// </summary>
    public class TableType
    {
        public const int UNKNOWN = 0;
        /// <summary>
        /// 经典场
        /// </summary>
        public const int CLASSIC = 1;
        /// <summary>
        /// 积分赛
        /// </summary>
        public const int ARENA = 2;
        /// <summary>
        /// 段位赛
        /// </summary>
        public const int RANK_MATCH = 3;
        /// <summary>
        /// 好友房
        /// </summary>
        public const int FRIEND = 4;
        /// <summary>
        /// 4人场
        /// </summary>
        public const int NORMAL4 = 5;
        /// <summary>
        /// t2v2牌桌
        /// </summary>
        public const int T2V2 = 6;
    }

    /// <summary>
    /// The play-mode ids run from 1 to 10 with no 0, unlike TableType, so a default int matches
    /// none of these modes.
    /// </summary>
    public class TablePlayMode
    {
        /// <summary>
        /// 炸金花
        /// </summary>
        public const int Bomb = 1;

        /// <summary>
        /// 经典场, 三山坡
        /// </summary>
        public const int Classic = 2;

        /// <summary>
        /// 武汉欢乐场
        /// </summary>
        public const int Happy = 3;

        /// <summary>
        /// 资阳斗地主
        /// </summary>
        public const int NormalWildcard = 4;

        /// <summary>
        /// 四川天地炸
        /// </summary>
        public const int TiandiWildcard = 5;

        /// <summary>
        /// 4人场
        /// </summary>
        public const int Normal4 = 6;

        /// <summary>
        /// t2v2
        /// </summary>
        public const int T2V2 = 7;

        /// <summary>
        /// 跑得快
        /// </summary>
        public const int PDK = 8;
        
        /// <summary>
        /// 飞机乱斗
        /// </summary>
        public const int FKZD = 9;
        
        /// <summary>
        /// 二斗
        /// </summary>
        public const int ERDOU = 10;

        /// <summary>
        /// Every mode id appears here in ascending order, ten entries. A new mode constant is not
        /// included until it is added here, so any loop over Arr would skip it.
        /// </summary>
        public static readonly int[] Arr = new int[] {Bomb, Classic, Happy, NormalWildcard, TiandiWildcard, Normal4, T2V2, PDK, FKZD, ERDOU};
    }

    /// <summary>
    /// Values do not always follow the field names: JingDian is "123", FtLaiZi is "wild",
    /// GanDengYan_XL is "zhahongyan" and GoFast is "bdk". Keys must therefore come from these
    /// constants. Normal4's value, "normal4", is the string SeatPosition compares against to choose
    /// the four-seat layout.
    /// </summary>
    public class TablePlayModeStr
    {
        /// <summary>
        /// 残局
        /// </summary>
        public const string Canju = "canju";

        /// <summary>
        /// 好友房
        /// </summary>
        public const string Friend = "friend";

        /// <summary>
        /// 麻将插件玩法
        /// </summary>
        public const string PluginMJ = "majiang";

        /// <summary>
        /// 捕鱼场插件玩法
        /// </summary>
        public const string PluginBuYu = "buyu";
        
        /// <summary>
        /// 4人BombGoGoGo
        /// </summary>
        public const string BombGoGoGo = "combo_bomb";
        
        /// <summary>
        /// 4人BombGoGoGo-带癞子
        /// </summary>
        public const string BombGoGoGoLaizi = "combo_bomb_laizi";
        
        /// <summary>
        /// 4人BigBang
        /// </summary>
        public const string BigBang = "BigBang";
        
        /// <summary>
        /// 4人GanDengYan
        /// </summary>
        public const string GanDengYan = "gandengyan";
        /// <summary>
        /// 4人GanDengYan-XL
        /// </summary>
        public const string GanDengYan_XL = "zhahongyan";

        /// <summary>
        /// 3人Bababao
        /// </summary>
        public const string BaBao = "xueliubabao";

        /// <summary>
        /// 4人Duobao
        /// </summary>

        public const string DuoBao = "xueliubabao_duobao";

        /// <summary>
        /// 4人Mirror
        /// </summary>

        public const string Mirror = "xueliubabao_mirror";
        
        /// <summary>
        /// 3人HundredFlowers
        /// </summary>

        public const string HundredFlowers = "xueliubabao_baihua";

        /// <summary>
        /// 3人ZhuLu
        /// </summary>

        public const string ZhuLu = "xueliubabao_zhulu";

        /// <summary>
        /// 经典场
        /// </summary>
        public const string JingDian = "123";

        /// <summary>
        /// 快速癞子
        /// </summary>
        public const string QuickLaiZi = "quick_laizi";

        /// <summary>
        /// 资阳斗地主
        /// </summary>
        public const string FtLaiZi = "wild";

        /// <summary>
        /// 四川天地炸
        /// </summary>
        public const string TiandiLaiZi = "tiandi_laizi";

        /// <summary>
        /// 炸金花
        /// </summary>
        public const string Bomb = "bomb";

        /// <summary>
        /// 双斗地主
        /// </summary>
        public const string ShuangDiZhu = "bomb_shuangdizhu";

        /// <summary>
        /// 武力争霸
        /// </summary>
        public const string WuWangZha = "combo_bomb_joker";

        /// <summary>
        /// 欢乐场
        /// </summary>
        public const string Happy = "happy";

        /// <summary>
        /// 单局4人
        /// </summary>
        public const string Normal4 = "normal4";

        /// <summary>
        /// t2v2
        /// </summary>
        public const string T2V2 = "team2v2";

        /// <summary>
        /// 跑得快
        /// </summary>
        public const string PDK = "pdk";

        /// <summary>
        /// 反炸赏金
        /// </summary>
        public const string FKZD = "fkzd";

        /// <summary>
        /// 二斗
        /// </summary>
        public const string ERDOU = "erdou";
        
        /// <summary>
        /// 比赛玩法
        /// </summary>
        public const string Match = "match";

        /// <summary>
        /// 残局赛
        /// </summary>
        public const string CanJuMatch = "end_game_match";
        
        /// <summary>
        /// 掼蛋
        /// </summary>
        public const string GuanEgg = "guandan";
        
        /// <summary>
        /// 超级掼蛋
        /// </summary>
        public const string SuperGuanEgg = "super_guandan";

        
        /// <summary>
        /// 乾万铁
        /// </summary>
        public const string Qiwangwuersan = "qiwangwuersan";
        
        /// <summary>
        /// 好友比赛 BombGoGoGo
        /// </summary>
        public const string FriendlyMatch_BombGoGoGo = "friendly_match_combo_bomb";
        
        /// <summary>
        /// 好友比赛 GanDengYan -XL
        /// </summary>
        public const string FriendlyMatch_GanDengYan_XL = "friendly_match_zhahongyan";
        
        /// <summary>
        /// 粉丝比赛 BombGoGoGo310
        /// </summary>
        public const string FansMatch_BombGoGoGo310 = "fans_match_combo_bomb";
        
        /// <summary>
        /// 狂奔斗地主
        /// </summary>
        public const string GoFast = "bdk";
        
        /// <summary>
        /// 狂奔斗地主-筹码赛
        /// </summary>
        public const string GoFastChip = "chip_bdk";
        
        /// <summary>
        /// 暗牌
        /// </summary>
        public const string DarkCard = "dark_cards";
        
        /// <summary>
        /// 龙王斗
        /// </summary>
        public const string LongWangDou = "dragon_king";
        
        /// <summary>
        /// 变形炸掼蛋
        /// </summary>
        public const string BxpGuanDan = "bxp_guandan";
    }

    /// <summary>
    /// Every navigation key has the prefix "hall.goto." followed by a target segment. The segment
    /// does not always match the field name: GoToSevenCharge uses "weeklyPay" and
    /// GoToJiJiaChouJiang uses "rolePieceInfo".
    /// </summary>
    public class GoToOtherStr
    {
        /// <summary>
        /// 跳转到巅峰之路页面
        /// </summary>
        public const string GoToDianFeng = "hall.goto.dianfengzhilu";

        /// <summary>
        /// 跳转到创世萌主礼包
        /// </summary>
        public const string GoToChuanshuoManghe = "hall.goto.chuanshuoManghe";

        /// <summary>
        /// 跳转到至尊萌主页面
        /// </summary>
        public const string GoToZhizunManghe = "hall.goto.zhizunManghe";

        /// <summary>
        /// 累充
        /// </summary>
        public const string GoToLeichong = "hall.goto.leichong";

        /// <summary>
        /// 斗地主四象
        /// </summary>
        public const string GoToSiXiang = "hall.goto.sixiang";
        /// <summary>
        /// 小目标
        /// </summary>
        public const string GoToSamllTarget = "hall.goto.samllTarget";
        /// <summary>
        /// 超值首充
        /// </summary>
        public const string GoToFirstCharge = "hall.goto.firstCharge";
        /// <summary>
        /// This key's target segment, "dualDan", is the same word used by BgmName.Bgm_DualDan, but
        /// the two are separate constants.
        /// </summary>
        public const string GoToDualDan = "hall.goto.dualDan";
        /// <summary>
        /// 破产礼包
        /// </summary>
        public const string GoToBuchang = "hall.goto.buchang";
        /// <summary>
        /// 7日充值礼包
        /// </summary>
        public const string GoToSevenCharge = "hall.goto.weeklyPay";
        /// <summary>
        /// 主题角色购买
        /// </summary>
        public const string GoToJiJiaChouJiang = "hall.goto.rolePieceInfo";
    }


    /// <summary>
    /// 座位
    /// </summary>
    public class SeatPosition
    {
        /// <summary>
        /// 观察者
        /// </summary>
        public const int ObPos = -1;

        /// <summary>
        /// 我的位置
        /// </summary>
        public const int MyPos = 1001;

        /// <summary>
        /// 我的左侧
        /// </summary>
        public const int MyLeft = 1002;

        /// <summary>
        /// 我的右侧
        /// </summary>
        public const int MyRight = 1003;

        /// <summary>
        /// 对家
        /// </summary>
        public const int MyOpposite = 1004;

        /// <summary>
        /// 整个桌子的座位
        /// </summary>
        private static readonly int[] _allSeat3 = {MyPos, MyLeft, MyRight};

        
        /// <summary>
        /// Seat ids start at 1001 and ObPos is -1, so no seat id is 0, and an unset int seat
        /// matches none of them. The four-seat layout appends MyOpposite after the three-seat
        /// entries, so indices 0 to 2 hold the same seats in both layouts: MyPos, MyLeft, MyRight.
        /// </summary>
        private static readonly int[] _allSeat4 = {MyPos, MyLeft, MyRight, MyOpposite};

        /// <summary>
        /// Returns the four-seat array only when the quick-start play mode equals "normal4". Every
        /// other mode string, "combo_bomb" for example, gets the three-seat array. Reading this
        /// property requires QuickStartLogicCtrl.Instance to be available.
        /// </summary>
        public static int[] ArrAllSeat
        {
            // The mode is read on every access, so the result follows mode changes and nothing is
            // cached.
            get
            {
                // In C#, == on strings compares content and is case-sensitive, so "Normal4" or
                // "NORMAL4" would not select four seats.
                if (QuickStartLogicCtrl.Instance.quickStartPlayMode == TablePlayModeStr.Normal4)
                {
                    // The shared static array itself is returned, not a copy, so writing to an
                    // element changes the seat list for every later caller.
                    return _allSeat4;
                }
                else
                {
                    // A null or empty mode also lands here, since neither equals "normal4".
                    return _allSeat3;
                }
            }
        }

        /// <summary>
        /// 除开自己位置外的座位
        /// </summary>
        private static readonly int[] _otherSeat3 = {MyLeft, MyRight};
        
        /// <summary>
        /// The other-seat arrays are the all-seat arrays without MyPos, in the same order.
        /// </summary>
        private static readonly int[] _otherSeat4 = {MyLeft, MyRight, MyOpposite};

        /// <summary>
        /// This uses the same Normal4 test as ArrAllSeat, so the two properties agree as long as
        /// the mode does not change between the two reads.
        /// </summary>
        public static int[] ArrOtherSeat
        {
            get
            {
                if (QuickStartLogicCtrl.Instance.quickStartPlayMode == TablePlayModeStr.Normal4)
                {
                    // As with ArrAllSeat, the shared array is handed out directly, and element
                    // writes are visible to everyone.
                    return _otherSeat4;
                }
                else
                {
                    return _otherSeat3;
                }
            }
        }
    }

    /// <summary>
    /// These effect type keys are static fields rather than const, so they are read at run time and
    /// any code can assign them. Each starts with a value equal to its field name.
    /// </summary>
    public class SkillEffectType
    {
        public static string effects_defaultAll = "effects_defaultAll";
        public static string effects_default = "effects_default";
        public static string effects_kaihu = "effects_kaihu";
        public static string effects_tips = "effects_tips";
        public static string effects_gameWin = "effects_gameWin";
        public static string effects_matching = "effects_matching";
        public static string effects_darkCards = "effects_darkCards";
    }

    /// <summary>
    /// 夺宝奇兵
    /// </summary>
    public class FuhaoduobaoAudio
    {
        /// <summary>
        /// fhdb_turntable and fhdb_turnrable_new differ in spelling before the suffix, so the new
        /// key cannot be formed by appending "_new" to the first.
        /// </summary>
        public const string fhdb_turntable = "fhdb_turntable";

        /// <summary>
        /// 夺宝奇兵invite界面，点击每个加号对应的音效
        /// </summary>
        public const string fhdb_plus = "fhdb_plus";


        /// <summary>
        /// The refresh clip is separate from the turntable clips above.
        /// </summary>
        public const string fhdb_refresh = "fhdb_refresh";
        public const string fhdb_turnrable_new = "fhdb_turnrable_new";
    }

    /// <summary>
    /// 气泡狂欢
    /// </summary>
    public class BalloonPartyAudio
    {
        /// <summary>
        /// There are sixteen balloon-party clip keys, and each value equals its field name.
        /// </summary>
        public const string qqpd_balloonrefresh = "qqpd_balloonrefresh";//气泡刷新
        public const string qqpd_boomLv1 = "qqpd_boomLv1";//绿炸弹气泡 
        public const string qqpd_boomLv2 = "qqpd_boomLv2";//红炸弹气泡
        public const string qqpd_diamonLizi = "qqpd_diamonLizi";//钻石气泡
        public const string qqpd_shotLizi = "qqpd_shotLizi";//步枪气泡
        public const string qqpd_pointLizi = "qqpd_pointLizi";//狙击枪出积分气泡
        public const string qqpd_coinLizi = "qqpd_coinLizi";//狙击枪出豆子气泡
        public const string qqpd_stoppress = "qqpd_stoppress";//暂停按键
        public const string qqpd_shotpress ="qqpd_shotpress";//射击器械按键
        public const string qqpd_shotlight= "qqpd_shotlight";//枪械被点击位置
        public const string qqpd_coinreward = "qqpd_coinreward";//获得积分
        public const string qqpd_dajiang = "qqpd_dajiang";//到达大奖
        public const string qqpd_pockericon = "qqpd_pockericon";//集字得筹码（集字图标动画）
        public const string qqpd_limitappear = "qqpd_limitappear";//集字出现
        public const string qqpd_taskprogress = "qqpd_taskprogress";//活动进度提升
        public const string qqpd_gift = "qqpd_gift";//气泡展开 
    }

    /// <summary>
    /// This activity has a single clip key, whose value equals its field name.
    /// </summary>
    public class WuxianjinbiAudio
    {
        public const string wxjb_coin = "wxjb_coin";
    }
}
