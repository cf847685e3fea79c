/*
 * Holds the static tables that tie each activity period to its tabs and resources, plus the
 * handlers the tabs run. A period id from the server selects an activity key per tab type in
 * PeriodDic. That key selects a prefab path in ActivityAssetDic, while the period id alone selects
 * music, an item id and a rule id. RegisterActions fills ActivityAction so that each tab type has
 * a handler that sends its activity's request and records a track event. All tables are shared
 * mutable statics, so a change made by one reader is seen by every other.
 */
using DDZ.UI;
using System;
using System.Collections.Generic;
using EvmeTia;

namespace DDZ
{
    /// <summary>
    /// Adding a period means adding a PeriodDic entry plus matching BgmDic and ActivityItemIdDic
    /// entries, because the manager indexes those directly and throws on a missing key. Every
    /// activity key named in the new PeriodDic entry must also exist in ActivityAssetDic. Keys use
    /// the default case-sensitive comparer, so entries such as JianJiangXQC, FuHaoBBW and niudanji
    /// must match exactly. Some keys are shared by several periods, for example
    /// ba_jie_zhuan_pan_v2, so one prefab serves them all. A tab type can also point at a different
    /// activity in a later period, as Stl, FKLianDan and FeedMonkey do in the last entry.
    /// </summary>
    public class ActivityConfig
    {
        //活动资源
        public static Dictionary<string, string> ActivityAssetDic = new Dictionary<string, string>()
        {
            { "sign_in_311", "Extend/Minigame/Puzzle/Prefab/UIActivityPuzzleView.prefab" },
            { "charge_character_311", "Extend/Minigame/ChargeCharacterGift/Prefab/UIChargeCharacterGiftView.prefab" },
            { "battle_pass_311", "Extend/Minigame/PeachBattlePass/Prefab/PeachBattlePass/DualDanPeachBattlePass.prefab" },
            { "si_xiang_zhuan_pan", "Extend/Minigame/Sixiang/Prefab/UISIXiangMain.prefab" },
            { "ba_jie_zhuan_pan", "Extend/Minigame/BajieTurnTable/Prefab/UIBajieTurnTableView.prefab" },
            { "monopoly", "" },
            //312
            { "sign_in_312", "Extend/Minigame/Puzzle312/Prefab/UIActivityPuzzleView312.prefab" }, //拼图
            { "charge_character_312", "Extend/Minigame/ChargeCharacterGift312/Prefab/UIChargeCharacterGiftView312.prefab" }, //角色
            { "battle_pass_312", "Extend/Minigame/XiandanBattlePass312/Prefab/UIXiandanBattlePassView.prefab" }, //通票
            { "stove", "Extend/Minigame/FKLianDan/Prefab/UIFKLianDanMain.prefab" }, //炼丹炉

            { "feed_monkey", "Extend/Minigame/FeedMonkey312/Prefab/UIFeedMonkeyView.prefab" }, //金猴闹春
            { "stl", "Extend/Minigame/Monster/UIMonsterView_stl.prefab" }, //年兽
            { "west_road", "Extend/Minigame/UICrushView/UICrushView.prefab"}, //西征
            //315
            { "battle_pass_315", "Extend/Minigame/JiaShaBattlePass315/Prefab/UIJiaShaBattlePassView.prefab" }, //通票
            { "charge_character_315", "Extend/Minigame/ChargeCharacterGift315/Prefab/UIChargeCharacterGiftView315.prefab" }, //角色
            { "golden_tower", "Extend/Minigame/GoldenTower/Prefab/UIGoldenTowerView.prefab" }, //黄金塔
            { "fu_xing_turntable", "Extend/Minigame/FuxingZP/Prefab/FestivalZPView.prefab" }, //福星转盘
            { "sign_in_315", "Extend/Minigame/Puzzle315/Prefab/UIActivityPuzzleView315.prefab" }, //拼图
            //316
            { "charge_character_316", "Extend/Minigame/ChargeCharacterGift/Prefab/UIChargeCharacterGiftView.prefab" }, //角色进度奖励不变
            { "battle_pass_316", "Extend/Minigame/ZhouNianBattlePass316/Prefab/ZhouNianBattlePassView.prefab" }, //通票
            { "monopoly_zhounian", "Extend/Minigame/ZhouNianDaFuWeng/Prefab/UIZNDFWMainView.prefab" }, //周年大富翁
            { "sign_in_316", "Extend/Minigame/Puzzle316/Prefab/UIActivityPuzzleView316.prefab" }, //拼图
            //319
            { "ba_jie_zhuan_pan_v2", "Extend/Minigame/GuanJunTurnTable319/Prefab/UIGuanJunTurnTableView.prefab" }, //冠名转盘
            { "sign_in_319", "Extend/Minigame/Puzzle319/Prefab/UIActivityPuzzleView319.prefab" }, //冠名拼图活动
            { "charge_character_319", "Extend/Minigame/ChargeCharacterGift319/Prefab/UIChargeCharacterGiftView319.prefab" }, //冠名角色活动
            { "battle_pass_319", "Extend/Minigame/JinPaiBattlePass319/Prefab/JinPaiBattlePassView.prefab" }, //金牌通票
            { "JianJiangXQC", "Extend/Minigame/JianJiangXiangQianChong/JJXQCPrefab/JianJiangXQCMain.prefab" }, //健将向前冲活动
            { "niudanji", "Extend/Minigame/NiuDanJi/Prefab/UINiuDanJiView.prefab" }, //扭蛋机，键名为小写
            { "FuHaoBBW", "Extend/Minigame/FeedMonkey319/Prefab/UIFuHaoBaoBaoWuView.prefab" }, //福好宝宝屋


        };

        //活动类型
        public static Dictionary<string, ActivityType> ActivityTypeDic = new Dictionary<string, ActivityType>()
        {
            { "sign_in", ActivityType.Puzzle },
            { "charge_character", ActivityType.Character },
            { "battle_pass", ActivityType.BattlePass },
            { "si_xiang_zhuan_pan", ActivityType.SiXiangZP },
            { "ba_jie_zhuan_pan", ActivityType.BaJieZP },
            { "ba_jie_zhuan_pan_v2", ActivityType.XianHeZP },
            { "monopoly", ActivityType.Monopoly },
            { "stove", ActivityType.FKLianDan },
            { "feed_monkey", ActivityType.FeedMonkey },
            { "stl", ActivityType.Stl },
             { "west_road", ActivityType.WestRoad },
            { "golden_tower", ActivityType.GoldenTower },
            { "fu_xing_turntable", ActivityType.FuXingZP },
            { "monopoly_zhounian", ActivityType.MonopolyZhounian },

        };

        //活动编号
        public static Dictionary<string, Dictionary<ActivityType, string>> PeriodDic = new Dictionary<string, Dictionary<ActivityType, string>>()
        {
            {
                "20240315", //当期活动编号
                new Dictionary<ActivityType, string>()
                {
                    { ActivityType.Puzzle, "sign_in_311" },
                    { ActivityType.Character, "charge_character_311" },
                    { ActivityType.BattlePass, "battle_pass_311" },
                    { ActivityType.SiXiangZP, "si_xiang_zhuan_pan" },
                    { ActivityType.BaJieZP, "ba_jie_zhuan_pan" },
                    { ActivityType.Monopoly, "monopoly" },
                }
            },
            {
                "20240415", //当期活动编号
                new Dictionary<ActivityType, string>()
                {
                    { ActivityType.Puzzle, "sign_in_312" },
                    { ActivityType.Character, "charge_character_312" },
                    { ActivityType.BattlePass, "battle_pass_312" },
                    { ActivityType.FKLianDan, "stove" },

                     { ActivityType.FeedMonkey, "feed_monkey" },
                     { ActivityType.Stl, "stl" },
                      { ActivityType.XianHeZP, "ba_jie_zhuan_pan_v2" },

                }
            },
            {
                "20240515", //当期活动编号
                new Dictionary<ActivityType, string>()
                {
                    { ActivityType.Puzzle, "sign_in_315" },
                    { ActivityType.Character, "charge_character_315" },
                    { ActivityType.BattlePass, "battle_pass_315" },
                      { ActivityType.XianHeZP, "ba_jie_zhuan_pan_v2" },
                      { ActivityType.WestRoad, "west_road" },
                       { ActivityType.GoldenTower, "golden_tower" },
                       { ActivityType.FuXingZP, "fu_xing_turntable" },
                       { ActivityType.MonopolyZhounian, "monopoly_zhounian" },
                }
            },
            {
                "20240615", //当期活动编号
                new Dictionary<ActivityType, string>()
                {
                    { ActivityType.Puzzle, "sign_in_316" },
                    { ActivityType.Character, "charge_character_316" },
                    { ActivityType.BattlePass, "battle_pass_316" },
                     { ActivityType.XianHeZP, "ba_jie_zhuan_pan_v2" },
                      { ActivityType.WestRoad, "west_road" },
                       { ActivityType.GoldenTower, "golden_tower" },
                       { ActivityType.FuXingZP, "fu_xing_turntable" },
                       { ActivityType.MonopolyZhounian, "monopoly_zhounian" },
                }
            },
            {
                "20240715", //当期活动编号
                new Dictionary<ActivityType, string>()
                {
                    { ActivityType.Puzzle, "sign_in_319" },
                    { ActivityType.Character, "charge_character_319" },
                    { ActivityType.BattlePass, "battle_pass_319" },
                    { ActivityType.XianHeZP, "ba_jie_zhuan_pan_v2" },
                    { ActivityType.Stl, "JianJiangXQC" },
                    { ActivityType.FKLianDan, "niudanji" },
                    { ActivityType.FeedMonkey, "FuHaoBBW" },
                }
            },
        };

        //背景音乐
        public static Dictionary<string, string> BgmDic = new Dictionary<string, string>()
        {
              { "20240315", "activityCollection311"},
              { "20240415", "activityCollection311" },
              { "20240515", "activityCollection311" },
              { "20240615", "zhounianqing_bgm" },
              { "20240715", "zhounianqing_bgm" },
        };

        //活动道具
        public static Dictionary<string, string> ActivityItemIdDic = new Dictionary<string, string>()
        {
              { "20240315", "acBattlePass:exp"},
              { "20240415", "xiandanBattlePass:exp" },
              { "20240515", "jiashaBattlePass:exp" },
              { "20240615", "dangaoBattlePass:exp" },
              { "20240715", "jinpaiBattlePass:exp" },
        };

        //活动规则
        public static Dictionary<string, string> ActivityRuleIdDic = new Dictionary<string, string>()
        {
              { "20240315", "panTao"},
              { "20240415", "daNao" },
              { "20240515", "xiTian" },
              { "20240615", "xiTian" },
              { "20240715", "yunDong" },
        };

        //页签回调
        public static Dictionary<ActivityType, Action> ActivityAction = new Dictionary<ActivityType, Action>();

        /// <summary>
        /// Each tab type needs exactly one handler. Adding a new ActivityType means adding its
        /// handler here as well.
        /// </summary>
        public static void RegisterActions()
        {
            // Clearing first lets this run every time the manager is made again, since
            // Dictionary.Add throws ArgumentException on a key that is already present.
            // Registration does not depend on the current period, so every handler is added
            // whichever period is active.
            ActivityAction.Clear();
            // Fourteen types are registered, the same fourteen that ActivityTypeDic maps its base
            // names to (sign_in, not sign_in_311). A tab type left out here has no entry in
            // ActivityAction.
            ActivityAction.Add(ActivityType.Puzzle, OnbtnPuzzleClicked);
            ActivityAction.Add(ActivityType.Character, OnbtnCharacterClicked);
            ActivityAction.Add(ActivityType.BattlePass, OnbtnBattlePassClicked);
            ActivityAction.Add(ActivityType.SiXiangZP, OnbtnSiXiangZPClicked);
            // BaJieZP appears only in the first period's PeriodDic entry; later periods list
            // XianHeZP instead.
            ActivityAction.Add(ActivityType.BaJieZP, OnbtnBaJieZPClicked);
            // XianHeZP is the type that ActivityTypeDic gives ba_jie_zhuan_pan_v2, so the v2
            // turntable has its own handler and manager, separate from BaJieZP.
            ActivityAction.Add(ActivityType.XianHeZP, OnbtnXianHeZPClicked);
            ActivityAction.Add(ActivityType.Monopoly, OnbtnMonopolyClicked);
            ActivityAction.Add(ActivityType.FKLianDan, OnbtnFKLianDanClicked);
            ActivityAction.Add(ActivityType.FeedMonkey, OnbtnFeedMonkeyClicked);
            ActivityAction.Add(ActivityType.Stl, OnbtnStlClicked);
            ActivityAction.Add(ActivityType.WestRoad,OnbtnWestRoadClicked);
            ActivityAction.Add(ActivityType.GoldenTower, OnbtnGoldenTowerClicked);
            ActivityAction.Add(ActivityType.FuXingZP, OnbtnFuXingZPClicked);
            // Monopoly and MonopolyZhounian are separate types with separate handlers, each
            // reading its own manager's red-point state.
            ActivityAction.Add(ActivityType.MonopolyZhounian, OnbtnMonopolyZhounianClicked);
        }
        
        #region 点击事件
        //点击拼图按钮
        private static void OnbtnPuzzleClicked()
        {
            // Every handler takes the same two steps: call that activity's manager for its data,
            // then send a track event whose last label names the tab. The handler itself opens no
            // window.
            ActivityPuzzleMgr.Instance.SendAcSignInInfoVo();
            // The card1 and card2 label pairs are the same in every handler; only the final label
            // differs.
            GAManager.Instance.track(GAManager.EventType.game, "activity_collection", "card1", "activity_main", "card2", "puzzle");
        }
        
        //点击角色按钮
        private static void OnbtnCharacterClicked()
        {
            ChargeCharacterGiftMgr.Instance.SendBaseReqInfo();
            GAManager.Instance.track(GAManager.EventType.game, "activity_collection", "card1", "activity_main", "card2", "character");
        }
        
        //点击通票按钮
        private static void OnbtnBattlePassClicked()
        {
            // Handlers take no period argument, so a tab type calls the same manager in every
            // period. What changes from period to period is only the prefab path found through
            // PeriodDic and ActivityAssetDic.
            FireBattlePassMgr.Instance.SendReqFireBattlePassInfo();
            GAManager.Instance.track(GAManager.EventType.game, "activity_collection", "card1", "activity_main", "card2", "battle_pass");
        }
        
        //点击四象转盘
        private static void OnbtnSiXiangZPClicked()
        {
            SiXiangZhuanPanMgr.Instance.SendSiXiangZhuanPanMsg();
            GAManager.Instance.track(GAManager.EventType.game, "activity_collection", "card1", "activity_main", "card2", "sixiang_zhuanpan");
        }
        
        //点击八戒转盘
        private static void OnbtnBaJieZPClicked()
        {
            BajieTurnTableMgr.Instance.SendBaseReq();
            GAManager.Instance.track(GAManager.EventType.game, "activity_collection", "card1", "activity_main", "card2", "bajie_zhuanpan");
        }

        //点击仙鹤转盘
        private static void OnbtnXianHeZPClicked()
        {
            XianHeTurnTableMgr.Instance.SendBaseReq();
            GAManager.Instance.track(GAManager.EventType.game, "activity_collection", "card1", "activity_main", "card2", "xianhe_zhuanpan");
        }

        //点击大富翁
        private static void OnbtnMonopolyClicked()
        {
            // The map defaults to normal and becomes the enterMap of the last red-point result
            // once one has been received. Example: with no red-point result yet, SendMapInfo gets
            // normal.
            var mapType = "normal";
            var redPointInfoResult = DaFuWengMgr.Instance.dfwRedPointInfoResult;
            if (redPointInfoResult != null)
            {
                mapType = redPointInfoResult.enterMap;
            }
            // The chosen map name is sent before the track event, as in the other handlers.
            DaFuWengMgr.Instance.SendMapInfo(mapType);
            GAManager.Instance.track(GAManager.EventType.game, "activity_collection", "card1", "activity_main", "card2", "monopoly");
        }

        //点击大富翁周年活动
        private static void OnbtnMonopolyZhounianClicked()
        {
            // Makes the same map choice as the plain Monopoly handler, but reads
            // ZhouNianDaFuWengMgr's own red-point result, so the two boards keep separate state.
            var mapType = "normal";
            var redPointInfoResult = ZhouNianDaFuWengMgr.Instance.zndfwRedPointInfoResult;
            if (redPointInfoResult != null)
            {
                mapType = redPointInfoResult.enterMap;
            }
            ZhouNianDaFuWengMgr.Instance.SendMapInfo(mapType);
            GAManager.Instance.track(GAManager.EventType.game, "activity_collection", "card1", "activity_main", "card2", "monopoly_zhounian");
        }

        //点击炼丹
        private static void OnbtnFKLianDanClicked()
        {
            FKLianDanMgr.Instance.GetFKLianDanMsg();
            GAManager.Instance.track(GAManager.EventType.game, "activity_collection", "card1", "activity_main", "card2", "liandan");
        }

        //点击喂猴子
        private static void OnbtnFeedMonkeyClicked()
        {
            FeedMonkeyMgr.Instance.SendBaseReq();
            GAManager.Instance.track(GAManager.EventType.game, "activity_collection", "card1", "activity_main", "card2", "feed_monKey");
        }

        //点击年兽
        private static void OnbtnStlClicked()
        {
            JiangJiangXQCMgr.Instance.SendReqMonsterBaseInfo();
            GAManager.Instance.track(GAManager.EventType.game, "activity_collection", "card1", "activity_main", "card2", "nianshou");
        }

        //点击西征
        private static void OnbtnWestRoadClicked()
        {
            UICrushMgr.Instance.SendReqBaseInfo();
            GAManager.Instance.track(GAManager.EventType.game, "activity_collection", "card1", "activity_main", "card2", "west_road");
        }

        //点击黄金塔
        private static void OnbtnGoldenTowerClicked()
        {
            GoldenTowerMgr.Instance.ReqAcGoldenTowerInfo();
            GAManager.Instance.track(GAManager.EventType.game, "activity_collection", "card1", "activity_main", "card2", "golden_tower");
        }

        //点击福星转盘
        private static void OnbtnFuXingZPClicked()
        {  
            // Unlike the other handlers, this request takes an argument; 1 is passed unchanged.
            DualDanTurntableMgr.Instance.ReqDualDanTurntableInfo(1);
            GAManager.Instance.track(GAManager.EventType.game, "activity_collection", "card1", "activity_main", "card2", "fu_xing_turntable");
        }
        #endregion
    }   
}
