using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DDZ.Table;
using QFramework;
using Spine.Unity;
using EvmeTia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class GuideUITableWuWangZha : UITableBaseView
    {
        private const string CARD_PREFAB = "UI/Prefabs/Common/JD/JDCardPrefab.prefab";
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/JD/JDCardOutPrefab.prefab";
        private GameObject _cardPrefab;
        private GameObject _cardPrefab_M;
        public GameObject zhaparentObj = null;

        public GameObject zha1Obj = null;
        public GameObject zha2Obj = null;
        public GameObject zha3Obj = null;
        public GameObject zha4Obj = null;
        public GameObject zha5Obj = null;

        private Transform myBombSelectFrameTran;
        private Transform mySelectFrameTran;


        private Button btnMaskBg;

        private Transform myCardsFireTran = null;
        private Transform myCardsTran = null;
        private Vector2 wideSpace = new Vector2(166f, 214f);
        private Vector2 narrowSpace = new Vector2(158f, 214f);
        List<JDCardEndgameClickable> mycardslist = new List<JDCardEndgameClickable>();
        // 手牌
        List<int> mycards = null;
        public List<int> basecardShow = new List<int>();

        // 炸弹list
        private List<int> mycardZhaList = null;
        private List<List<int>> tipCard = null;
        private int tipIndex = 0;
        // 动画序列
        public List<Sequence> fapaiSequences = new List<Sequence>();

        private WuWangZhaTopComment topCom;
        private WuWangZhaTipComment tipCom;
        private WuWangZhaBottomComment bottomCom;

        private Transform effectPoolTrans;
        private GameObject _effectCameraObj;
        private Camera _effectCamera;

        private int _playingEffectCount = 0;

        /// <summary>
        /// The effect camera renders only while at least one effect is playing, and only when the
        /// quality setting is below 2. At higher quality it stays off whatever the count is.
        /// </summary>
        private int playingEffectCount
        {
            get => _playingEffectCount;
            set
            {
                _playingEffectCount = value;
                if (_effectCamera)
                {
                    if (MonoSingleton<UISettingMgr>.Instance.Quality < 2)
                    {
                        _effectCamera.enabled = _playingEffectCount != 0;
                    }
                    else
                    {
                        _effectCamera.enabled = false;
                    }
                }
            }
        }
        // 操作控制器
        private GuideWuWangZhaMyPlayerComment myoperaCom;
        private WuWangZhaRightPlayerComment rightoperaCom;
        private WuWangZhaLeftPlayerComment leftoperaCom;

        //头像
        private WuWangZhaHeadPlayerInfo leftPlayerHead = null;
        private WuWangZhaHeadPlayerInfo rightPlayerHead = null;
        private WuWangZhaHeadPlayerInfo myPlayerHead = null;

        // 表情
        private UIMagicFaceCom magicFaceCom;

        // 地主帽子飞行
        private UIDizhuMaoFly dizhuMaoFlyCom;

        private bool isinitfinsh = false;
        private bool canNext = false;


        private bool tuoguan = false;
        private WuWangZhaSelectDiverseOutCard selectDiverseOutCard;

        private List<CardGroupGo> _selectableAllCardGroup;

        private DateTime TempSetOpTime;

        private int nextTime;


        private WuWangZhaTableFxCtrl _jdTableFxCtrl; // 特效

        bool lockCards = false;

        bool _usedBaseCardItem = false;

        private TableGuide tableGuide;
        private TableBFGetReward tableBFGetReward;

        private List<List<int>> mycardZhaDict;

        // 狙击手特效父节点
        private Transform FXBox;

        //狙击手动画
        private GameObject sniperAnchorFx;
        private GameObject sniperAnchorObj;

        private Transform targetTaskNode;
        public List<GameObject> guideSelectCards = new List<GameObject>();
        private GuideUIComment guideUIComment;

        private Transform lastbombTrans;
        private static Dictionary<string, GameObject> bbEffectDict;
        private int LayerUI;
        private int indes = 19;

        public override void OnAddListener()
        {
            base.OnAddListener();

            EventCenter.Instance.Register(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni);

            // 开始新局
            EventCenter.Instance.Register(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
            // 断线重连show lobby
            EventCenter.Instance.Register(1310, Reconnect2Lobby_Handler);
            // 断线重连返回空桌子
            EventCenter.Instance.Register(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE, ReturnFakeTable);

            // 结算界面结束
            EventCenter.Instance.Register(UIEventType.UI_ShengChang_CLOSE, JinbibuzuClose);

            // 改变是否显示底牌
            EventCenter.Instance.Register(UIEventType.UI_TABLE_COM_CARD_MAKER_SHOW, ChangeBaseHideCardShow);

            // 刷新游戏币数量
            EventCenter.Instance.Register(1100, UpdateMyChipInfo);

            // 选择出牌
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, SelectedPlayCard);

            EventCenter.Instance.Register(UIEventType.UI_TABLE_COM_BASE_CARD_SHOW, SetBaseCardShow);

            EventCenter.Instance.Register(UIEventType.UI_TABLE_UPDATE_SCOREBOARD_PLUGIN_INFO, ShowScoreboardBtn);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_CANT_AFFORD, GuideCantAfford);
            
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SELECT_CARDS, GuideReSelectCards);
            EventCenter.Instance.Register(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);


            EventCenter.Instance.Register(UIEventType.UI_TABLE_SHOW_BF_REWARDS, ShowBFReward);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_BF_GET_FOREVER, BFChatGetForever);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_BF_GET_TRY_OUT, BFChatGetTryOut);
            
            EventCenter.Instance.Register(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);

            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MATCHRESULT_UPDATE, SniperAnchorMatchResult);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_SNIPERRESULT_UPDATE, SniperAnchorGameResult);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MatchViewClosed, SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MATCHRADARMISS_UPDATE, ShowRadarEmpty);

            EventCenter.Instance.Register(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY, RefrashBuyCoin);
            EventCenter.Instance.Register(UIEventType.UI_ANCHOR_REFRASH_TABLE_INFOS, RefrashCompetitionInfo);
            EventCenter.Instance.Register(UIEventType.UI_CHENGHAO_ADD_BLOOM, AddPlayingEffectCount);


            EventCenter.Instance.Register(UIEventType.UI_SYSTEM_REFRASH_TABLERANK,UpdateSystemComRank);
            EventCenter.Instance.Register(UIEventType.UI_SYSTEM_COMPETITION_CLICK,SendSystemComInfo);

            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_MATCHRESULT_UPDATE, DefendingAnchorMatchResultHandler);
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_MATCHVIEWCLOSED, DefendingAnchorPlayEffect);
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_ATTACKRESULT_UPDATE, DefendingAnchorGameResult);

            EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, ReLoadAllEffect);
            EventCenter.Instance.Register(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, SetGuideSelectCards);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();

            EventCenter.Instance.Unregister(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Unregister(UIEventType.UI_ShengChang_CLOSE, JinbibuzuClose);

            EventCenter.Instance.Unregister(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
            EventCenter.Instance.Unregister(1310, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE, ReturnFakeTable);

            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_COM_CARD_MAKER_SHOW, ChangeBaseHideCardShow);
            EventCenter.Instance.Unregister(1100, UpdateMyChipInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, SelectedPlayCard);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_COM_BASE_CARD_SHOW, SetBaseCardShow);

            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_UPDATE_SCOREBOARD_PLUGIN_INFO, ShowScoreboardBtn);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_CANT_AFFORD, GuideCantAfford);
            
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SELECT_CARDS, GuideReSelectCards);
            EventCenter.Instance.Unregister(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);

            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SHOW_BF_REWARDS, ShowBFReward);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_BF_GET_FOREVER, BFChatGetForever);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_BF_GET_TRY_OUT, BFChatGetTryOut);
            
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MATCHRESULT_UPDATE, SniperAnchorMatchResult);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_SNIPERRESULT_UPDATE, SniperAnchorGameResult);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MatchViewClosed, SniperAnchorPlaySniperEffect);

            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY, RefrashBuyCoin);
            EventCenter.Instance.Unregister(UIEventType.UI_ANCHOR_REFRASH_TABLE_INFOS, RefrashCompetitionInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MATCHRADARMISS_UPDATE, ShowRadarEmpty);

            EventCenter.Instance.Unregister(UIEventType.UI_CHENGHAO_ADD_BLOOM, AddPlayingEffectCount);

            EventCenter.Instance.Unregister(UIEventType.UI_SYSTEM_REFRASH_TABLERANK,UpdateSystemComRank);
            EventCenter.Instance.Unregister(UIEventType.UI_SYSTEM_COMPETITION_CLICK,SendSystemComInfo);

            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_MATCHRESULT_UPDATE, DefendingAnchorMatchResultHandler);
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_MATCHVIEWCLOSED, DefendingAnchorPlayEffect);
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_ATTACKRESULT_UPDATE, DefendingAnchorGameResult);

            EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, ReLoadAllEffect);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, SetGuideSelectCards);
        }
        
        public void AddPlayingEffectCount(int count)
        {
            playingEffectCount += count;
        }

        private void RefrashCompetitionInfo()
        {
            // 刷新新春比赛的状态显示
            if (Singleton<NewYearCompetitionMgr>.Instance.newYearCompetitionState == 0)
            {
                bottomCom.competitionInfo.gameObject.SetActive(false);

                // 刷新主播比赛的状态显示
                if (Singleton<AnchorCompetitionMgr>.Instance.competitionState == 0)
                {
                    bottomCom.competitionInfo.gameObject.SetActive(false);
                }
                else
                {
                    bottomCom.competitionInfo.gameObject.SetActive(true);
                    bottomCom.competitionInfo.GetComponent<UISelfBuiltComAnchorInTable>().RefrashData();
                }
            }
            else
            {
                bottomCom.competitionInfo.gameObject.SetActive(true);
                bottomCom.competitionInfo.GetComponent<UISelfBuiltComAnchorInTable>().RefrashData();
            }
        }

        private void RefrashBuyCoin()
        {
            int payitem = MonoSingleton<WuWangZhaManager>.Instance.tableBuyCoinInfo.paySeatIndex + 1;
            if (payitem == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
            {
                leftPlayerHead.UpdatePlayerNormalGold(MonoSingleton<WuWangZhaManager>.Instance.tableBuyCoinInfo.finalChip);
            }
            else if (payitem == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
            {
                rightPlayerHead.UpdatePlayerNormalGold(MonoSingleton<WuWangZhaManager>.Instance.tableBuyCoinInfo.finalChip);
            }
            else if (payitem == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
            {
                myPlayerHead.UpdatePlayerNormalGold(MonoSingleton<WuWangZhaManager>.Instance.tableBuyCoinInfo.finalChip, true);
            }
        }

        public void JinbibuzuClose()
        {
            GameCommon.ColorDebug($"kestrel say 显示开始按钮");
            tipCom.startBtn.gameObject.SetActive(true);
        }

        private void test(List<int> bombTable)
        {
            int index = 0;
            transform.Find("Btntest").GetComponent<Button>().onClick.AddListener(() =>
            {
                WuWangZhaTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(
                    1001,
                   transform.Find("BottomParent/FxPai"),
                    bombTable[index]
                );
                index++;
            });
        }

        public override void initView()
        {
            // test
            var bombTable = new List<int>()
            {
                0x04,0x09,0x0f,0x12
            };
            test(bombTable);

            MonoSingleton<WuWangZhaManager>.Instance.inTable = true;

            LayerUI = LayerMask.NameToLayer("UI");

            _jdTableFxCtrl = CommonTools.GetOrAddComponent<WuWangZhaTableFxCtrl>(gameObject);
            _jdTableFxCtrl._uiTable = null;
            _jdTableFxCtrl._guideUITable = this;
            
            tableGuide = CommonTools.GetOrAddComponent<TableGuide>(transform.Find("UITableGuide").gameObject);
            tableBFGetReward = CommonTools.GetOrAddComponent<TableBFGetReward>(transform.Find("BottomParent/UITableGetReward").gameObject);
            tableBFGetReward.gameObject.SetActive(false);
            
            // 关闭其他玩法消息监听
            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            Singleton<FriendTableManager>.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
            MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
            // 打开所需的消息监听
            MonoSingleton<WuWangZhaManager>.Instance.RegisterMsg();
            MonoSingleton<LWDManager>.Instance.UNRegisterMsg();
            // 关闭加载界面
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            // 进入牌桌场景
            MonoSingleton<ScenesMgr>.Instance.EnterTable();

            Singleton<AnchorCompetitionMgr>.Instance.SendReqRefrashAnchorTableInfo();
            Singleton<NewYearCompetitionMgr>.Instance.SendReqRefrashNewYearTableInfo();

            // 炸弹
            zhaparentObj = transform.Find("jizha").gameObject;

            zha1Obj = transform.Find("jizha/BombCount_1").gameObject;
            zha2Obj = transform.Find("jizha/BombCount_2").gameObject;
            zha3Obj = transform.Find("jizha/BombCount_3").gameObject;
            zha4Obj = transform.Find("jizha/BombCount_4").gameObject;
            zha5Obj = transform.Find("jizha/BombCount_5").gameObject;

            targetTaskNode = transform.Find("flyParent/taskNode");
            if (GameCommon.IsWideScreen())
            {
                targetTaskNode.localPosition +=  new Vector3(-50,0,0);
            }

            // 牌桌右上角信息控制器
            topCom = transform.Find("TopParent").gameObject.AddComponent<WuWangZhaTopComment>();
            topCom.UpdateState(10);


            // 牌桌倒计时控制器
            tipCom = transform.Find("TipParent").gameObject.AddComponent<WuWangZhaTipComment>();

            // 牌桌底部状态控制器
            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<WuWangZhaBottomComment>();
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState(10);
            
            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);

            // 出牌操作控制器
            myoperaCom =
                transform.Find("Operatings/MyPlayer").gameObject.AddComponent<GuideWuWangZhaMyPlayerComment>();
            rightoperaCom = transform.Find("Operatings/RightPlayer")
                .gameObject.AddComponent<WuWangZhaRightPlayerComment>();
            leftoperaCom = transform.Find("Operatings/LeftPlayer")
                .gameObject.AddComponent<WuWangZhaLeftPlayerComment>();

            // 各个头像控制器
            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject
                .AddComponent<WuWangZhaHeadPlayerInfo>();
            rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject
                .AddComponent<WuWangZhaHeadPlayerInfo>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<WuWangZhaHeadPlayerInfo>();
            myPlayerHead.SetMyPlayerNormalInfo();

            FXBox = transform.Find("Fx");
            sniperAnchorFx = FXBox.Find("DDZ_UI_touxiang_jvjizhubo").gameObject;

            // 出牌操作绑定功能
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.activeOutCardBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.unactiveOutCardNotHintBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.activeOutCardNotHintBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.unactiveHintBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TipCards();
            });

            selectDiverseOutCard =
                CommonTools.GetOrAddComponent<WuWangZhaSelectDiverseOutCard>(transform.Find("TableSelectDiverseOutCard").gameObject);

            selectDiverseOutCard.Init();
            selectDiverseOutCard.gameObject.SetActive(false);

            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnMaskBg, btn =>
            {
                tableGuide.ToStopGuide();
                if (MonoSingleton<WuWangZhaManager>.Instance.isMyOutTurn && !MonoSingleton<WuWangZhaManager>.Instance.isNewRound && MonoSingleton<WuWangZhaManager>.Instance.canCatchCardsServer == 0 )
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
                }
                if (mycardslist.Count <= 0) return;
                foreach (var item in mycardslist)
                {
                    item.SetSelected(false);
                }
            }, true);

            Transform myPlayerTran;
            if (GameCommon.IsWideScreen())
            {
                myPlayerTran = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                myPlayerTran = transform.Find("BottomParent/MyPlayerNormalScreen");
                var lefTran = transform.Find("OtherHeadParent/LeftNormalScreen");
                var rigTran = transform.Find("OtherHeadParent/RightNormalScreen");
                var lefOpTran = transform.Find("Operatings/LeftNormalScreen");
                var rigOpTran = transform.Find("Operatings/RightNormalScreen");
                leftoperaCom.transform.parent = lefOpTran;
                rightoperaCom.transform.parent = rigOpTran;
                leftPlayerHead.transform.parent = lefTran;
                rightPlayerHead.transform.parent = rigTran;
            }

            // 自己
            myPlayerHead.transform.SetParent(myPlayerTran);


            if (!MonoSingleton<WuWangZhaManager>.Instance.inQuene)
            {
                tipCom.UpdateState(10);
                topCom.SwitchDownCardShow(false);
                topCom.fakeTableBuyPanel.ShowPanel(true);
                EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
            }
            else
            {
                tipCom.UpdateState(99);
                EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
            }


            MonoSingleton<WuWangZhaManager>.Instance.innerTable = 0;

            // 设置表情控制器
            magicFaceCom = transform.Find("MagicExpressionCom")
                .gameObject.AddComponent<UIMagicFaceCom>();
            magicFaceCom.Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos, null,
                myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos, rightPlayerHead.magicGetPos, null);

            // 设置地主帽子飞行控制器
            dizhuMaoFlyCom = gameObject.AddComponent<UIDizhuMaoFly>();

            // 设置手牌相关
            myCardsTran = transform.Find("MyHandCard");
            myCardsFireTran = transform.Find("MyHandCardFire/CardFire");

            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);

            myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
            mySelectFrameTran = transform.Find("MySelectFrame");


            // 关闭所有可能打开的窗口
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            guideUIComment = transform.Find("GuideUIComment").gameObject.TryAddComponent<GuideUIComment>();
            guideUIComment.gameObject.SetActiveEx(true);
        }

        private void SniperAnchorMatchResult()
        {
            MatchResult result = Singleton<SniperAnchorMgr>.Instance.matchResult;

            if (result.result == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchFailView>();
            }
            else if (result.result == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingView>();
            }
            else if (result.result == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchedView>();
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorRadarView>();
        }

        private void DefendingAnchorMatchResultHandler()
        {
            DefendingAnchorMatchResult result = Singleton<DefendingAnchorMgr>.Instance._matchResult;
            // 开启匹配失败界面
            if (result.queueResult == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchFailView>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMatchingRadarView>();
            }
            // 开启匹配成功界面
            else if (result.queueResult == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchedView>();
            }
            // 开启匹配中界面
            else if (result.queueResult == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingView>();
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorSponsorRankView>();
        }

        private void SniperAnchorGameResult()
        {
            SniperResult result = Singleton<SniperAnchorMgr>.Instance.sniperResult;
            if (result.result == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperFailView>();
            }
            else if (result.result == 1)
            {
                if (result.count == 0)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperBigSuccessView>();
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperSuccessView>();
                }
            }
            else if (result.result == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendFailView>();
            }
            else if (result.result == 3)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendSuccessView>();
            }
        }

        private void DefendingAnchorGameResult()
        {
            DefendingAnchorAttackResult result = Singleton<DefendingAnchorMgr>.Instance._attackResult;
            if (result.gameResult == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendSuccessView>();
            }
            else if (result.gameResult == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendFailView>();
            }
            else if (result.gameResult == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendFailOutView>();
            }
            else if (result.gameResult == 3)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorChallengeSuccessView>();
            }
            else if (result.gameResult == 4)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorChallengeFailView>();
            }
        }

        private void SniperAnchorPlaySniperEffect()
        {
            if (Singleton<SniperAnchorMgr>.Instance.matchResult == null) return;
            Transform pos = null;
            int streamerId = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;

            if (streamerId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].uid)
            {
                pos = myPlayerHead.sniperAnchorPos;
            }
            else if (streamerId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid)
            {
                pos = leftPlayerHead.sniperAnchorPos;

            }
            else if (streamerId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid)
            {
                pos = rightPlayerHead.sniperAnchorPos;

            }
            else
            {
                pos = rightPlayerHead.sniperAnchorPos;
            }

            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }
            sniperAnchorObj = Instantiate(sniperAnchorFx, pos, true);
            sniperAnchorObj.SetActive(true);
            Animator animator = sniperAnchorObj.GetComponent<Animator>();
            animator.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0);
            DOTween.To(value =>
            {
                sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, pos.position, 3, value);
            }, 0, 1, 1).SetEase(Ease.InSine).onComplete = () =>
            {
                animator.Play(0);
            };
        }

        private void DefendingAnchorPlayEffect()
        {

        }

        public void ShowRadarEmpty()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
        }

        /// <summary>
        /// Returns a point on an arc from start to end. The horizontal position is a straight lerp,
        /// and the height adds 4*h*(t - t²) to the lerped y, which is 0 at both ends and h at the
        /// middle. With height 3 and t = 0.5 the added lift is 4*3*(0.5 - 0.25) = 3.
        /// </summary>
        public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
        {
            float Func(float x)
            {
                return 4 * (-height * x * x + height * x);
            }

            var mid = Vector3.Lerp(start, end, t);

            return new Vector3(mid.x, Func(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        }

        private void SniperAnchorPlaySniperEffect2(int streamId)
        {
            Transform pos = null;

            if (streamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].uid)
            {
                pos = myPlayerHead.sniperAnchorPos;
            }
            else if (streamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid)
            {
                pos = leftPlayerHead.sniperAnchorPos;

            }
            else if (streamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid)
            {
                pos = rightPlayerHead.sniperAnchorPos;

            }
            else
            {
                pos = rightPlayerHead.sniperAnchorPos;
            }

            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }

            sniperAnchorObj = Instantiate(sniperAnchorFx, pos, true);
            sniperAnchorObj.SetActive(true);
            Animator animator = sniperAnchorObj.GetComponent<Animator>();
            animator.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0);
            DOTween.To(value =>
             {
                 sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, pos.position, 3, value);
             }, 0, 1, 1).SetEase(Ease.InSine).onComplete = () =>
             {
                 animator.Play(0);
             };

        }

        private void SniperAnchorFXReset()
        {
            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }
        }



        private void GuideCantAfford()
        {
            tableGuide?.SwitchSkipOpGuideShow();
            
        }
        
        private void GuideReSelectCards()
        {
            tableGuide?.SwitchReSelectCardsGuideShow();
        }
        
        private void ShowBFReward()
        {
            tableBFGetReward?.ShowReward();
        }
        
        private void BFChatGetForever()
        {
        }

        private void BFChatGetTryOut(int countdown)
        {
        }


        private void ReturnFakeTable()
        {
            tipCom.UpdateState(199);

            topCom.UpdateState(199);

            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);

            myPlayerHead.ResetRefund();
            leftPlayerHead.ResetRefund();
            rightPlayerHead.ResetRefund();

            MonoSingleton<WuWangZhaManager>.Instance.isGoLaiziPlayMode = false;
        }

        private void StartSupei(int enableBaseCardItem)
        {
            ClearWinds();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanWuWangZha>();

            myoperaCom.UpdateState(0);
            leftoperaCom.UpdateState(0);
            rightoperaCom.UpdateState(0);

            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            myPlayerHead.MyHeadReset();

            SniperAnchorFXReset();

            if (myPlayerHead.sniperAnchorHunter)
            {
                myPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            }
            if (leftPlayerHead.sniperAnchorHunter)
            {
                leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            }
            if (rightPlayerHead.sniperAnchorHunter)
            {
                rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            }

            if (myPlayerHead.defending_attackerIcon != null && myPlayerHead.defending_defendIcon != null)
            {
                myPlayerHead.defending_attackerIcon.enabled = false;
                myPlayerHead.defending_defendIcon.enabled = false;
            }

            if (leftPlayerHead.defending_attackerIcon != null && leftPlayerHead.defending_defendIcon != null)
            {
                leftPlayerHead.defending_attackerIcon.enabled = false;
                leftPlayerHead.defending_defendIcon.enabled = false;
            }

            if (rightPlayerHead.defending_attackerIcon != null && rightPlayerHead.defending_defendIcon != null)
            {
                rightPlayerHead.defending_attackerIcon.enabled = false;
                rightPlayerHead.defending_defendIcon.enabled = false;
            }

            dizhuMaoFlyCom.Reset();

            tipCom.UpdateState(99);
            bottomCom.UpdateState(99);
            topCom.UpdateState(99);


            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);

            topCom.fakeTableBuyPanel.ShowPanel(false);
            topCom.SwitchDownCardShow(enableBaseCardItem != 1);

            ClearDatas();

            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null &&  Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }

            if ( Singleton<DefendingAnchorMgr>.Instance._supeiResult !=null && Singleton<DefendingAnchorMgr>.Instance._supeiResult.isDefending == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingRadarView>();
            }
        }

        private void SetDefendIcon(int direct)
        {
            if (myPlayerHead.defending_attackerIcon != null && myPlayerHead.defending_defendIcon != null)
            {
                myPlayerHead.defending_attackerIcon.enabled = (direct != 0);
                myPlayerHead.defending_defendIcon.enabled = (direct == 0);
            }

            if (leftPlayerHead.defending_attackerIcon != null && leftPlayerHead.defending_defendIcon != null)
            {
                leftPlayerHead.defending_attackerIcon.enabled = (direct != 1);
                leftPlayerHead.defending_defendIcon.enabled = (direct == 1);
            }

            if (rightPlayerHead.defending_attackerIcon != null && rightPlayerHead.defending_defendIcon != null)
            {
                rightPlayerHead.defending_attackerIcon.enabled = (direct != 2);
                rightPlayerHead.defending_defendIcon.enabled = (direct == 2);
            }
        }

        private void SendCardsHandler()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (MonoSingleton<WuWangZhaManager>.Instance.isGoLaiziPlayMode)
            {
                SendCardsHandlerGoLaizi();
            }
            else
            {
                SendCardsHandlerNormal();
            }
        }

        private void SendCardsHandlerNormal()
        {
            // 转手牌数值
            List<int> selectCards = new List<int>();
            foreach (var item in mycardslist)
            {
                if (item.IsSelected() && item.gameObject.activeSelf)
                {
                    selectCards.Add(item.cardnum);
                }
            }

            List<int> topcards = MonoSingleton<WuWangZhaManager>.Instance.isNewRound ? new List<int>() : MonoSingleton<WuWangZhaManager>.Instance.topcards;
            int topcardtype = topcards.Count == 0 ? 0 : MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId;


            // 判断是否符合规则
            int selectcardtype = 0;
            int mycardvalue = 0;
            int myfeijicount = 0;
            selectcardtype = GetCardTypeByMode(selectCards, out mycardvalue, out myfeijicount);

            if (topcardtype == 9 && selectcardtype == 8 && selectCards.Count == topcards.Count)
            {
                selectcardtype = 9;
            }

            // 判断是否符合规则
            if (DDZWuWangZhaCardHelper.CanSend(selectCards, topcards, selectcardtype, topcardtype))
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
            }
            else
            {
                GameCommon.ShowTips("出牌的牌型不符合规则");
                foreach (var item in mycardslist)
                {
                    item.SetSelected(false);
                }
            }
        }

        private void SendCardsHandlerGoLaizi()
        {
            // 转手牌数值
            List<int> selectCards = new List<int>();
            foreach (var item in mycardslist)
            {
                if (item.IsSelected() && item.gameObject.activeSelf)
                {
                    selectCards.Add(item.cardnum);
                }
            }

            List<int> topcards = MonoSingleton<WuWangZhaManager>.Instance.isNewRound ? new List<int>() : MonoSingleton<WuWangZhaManager>.Instance.topcards;
            int topcardtype = MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId;

            List<CardInfoGo> outCards = CardCommonGo.ConvertServerNumList2CardInfoList(selectCards);
            List<CardInfoGo> lastCards = CardCommonGo.ConvertServerNumList2CardInfoList(topcards);

            _selectableAllCardGroup = CardUtilGo.GetAllValidCardGroupList(outCards, lastCards, topcardtype);

            if (_selectableAllCardGroup == null || _selectableAllCardGroup.Count == 0)
            {
                GameCommon.ShowTips("出牌的牌型不符合规则");
                foreach (var item in mycardslist)
                {
                    item.SetSelected(false);
                }

                return;
            }

            foreach (var cardGroupGo in _selectableAllCardGroup)
            {
                QDebug.LogError("出牌组合jd：" + LitJson.JsonMapper.ToJson(cardGroupGo.CardList));
            }

            if (_selectableAllCardGroup.Count == 1)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
            }
            else
            {
                GetMaxCardGroupGo();
            }
        }

        void   TipCards()
        {
            foreach (var item in mycardslist)
            {
                item.SetSelected(false);
            }

            if (tipCard == null || tipCard.Count == 0)
            {
                GameCommon.ShowTips("无匹配");
                return;
            }

            if (tipIndex < 0 || tipIndex > tipCard.Count - 1) tipIndex = 0;
            foreach (var card in mycardslist)
            {
                for (int i = 0; i < tipCard[tipIndex].Count; i++)
                {
                    if (card.cardnum == tipCard[tipIndex][i])
                    {
                        card.SetSelected(true);
                    }
                }
            }

            if (tipIndex == tipCard.Count - 1)
            {
                tipIndex = 0;
            }
            else
            {
                tipIndex ++;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // 牌桌和左上角
            gameObject.AddComponent<UIViewResize>();

            float x = GetComponent<RectTransform>().offsetMin.x;
            bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, 145);
            transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62);

            //习惯分新手保护期时的文案
            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();
            SoundMgr.Instance.PlayBGAudio("bgm_table");
            StartCoroutine(LoadRes());
            MonoSingleton<ScenesMgr>.Instance.closeBlur(false);

            // 牌型特效初始化
            MonoSingleton<DDZTableCardEff>.Instance.initData(myCardsTran, myCardsFireTran, null);

            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            if (MonoSingleton<RedPointMgr>.Instance.bpSwitch == -1)
            {
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("balloonParty");
            }

            // 桌子上游戏结束返回的结算信息上报数组的初始化
            MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo = new GameFinishGaSendInfo();
            // 匹配到的广场玩法类型 刷新到桌子上
            if (MonoSingleton<RoomMgr>.Instance.selectedSession != null)
            {
                MonoSingleton<TableManager>.Instance.CurPlayMode = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode;
            }

            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }

            if (Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo != null && Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo.miss)
            {

                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
            }
            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;

            if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null && Singleton<DefendingAnchorMgr>.Instance._supeiResult.isDefending == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingRadarView>();
            }
        }

        IEnumerator LoadRes()
        {
            yield return null;
            // 出牌prefab预加载
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject),
                (pref) => { _cardPrefab = pref as GameObject; });
            yield return null;
          
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject),
                (pref) => { _cardPrefab_M = pref as GameObject; });

            Transform cameraTrans = transform.Find("Camera");
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), (pref) =>
            {
                _effectCameraObj = Instantiate(pref as GameObject, cameraTrans);
                _effectCamera = _effectCameraObj.GetComponent<Camera>();

                playingEffectCount = 0;
                
                _effectCameraObj.transform.position = DDZUIMgr.Instance.uicamera.transform.position;
            });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), (pref) =>
            {
                Instantiate(pref as GameObject, cameraTrans);
            });

            isinitfinsh = true;
            canNext = true;
            StartCoroutine(PreLoadAllEffect());
        }

        private void Update()
        {
            if (isinitfinsh)
            {
                HandleMessage();
            }
        }

        /// <summary>
        /// 每帧检查是否有需要响应的协议
        /// </summary>
        public void HandleMessage()
        {
            // At most one queued server message is handled per frame, and only while canNext is
            // true. Any handler that sets canNext to false must set it back to true, directly or
            // at the end of its coroutine, or the queue stalls.
            if (MonoSingleton<WuWangZhaManager>.Instance.actionList.Count > 0 && canNext)
            {
                var body = MonoSingleton<WuWangZhaManager>.Instance.actionList.Dequeue();

                if (body.Name.Equals("table_info"))
                {
                    guideUIComment.gameObject.SetActiveEx(true);
                    MonoSingleton<UISettingMgr>.Instance.RefreshTableBg();

                    var netBody = body.registerObj as TableInfoPackage;
                    MonoSingleton<WuWangZhaManager>.Instance.inQuene = false;

                    #region  constant

                    var tableInfo = netBody.result;

                    MonoSingleton<WuWangZhaManager>.Instance.showSpecialBgMusicThreshold =
                        (tableInfo.config == null || tableInfo.config.warningCount < 1)
                            ? 2
                            : tableInfo.config.warningCount;

                    MonoSingleton<WuWangZhaManager>.Instance.tableInfo = tableInfo;

                    if (tableInfo.defenceInfo != null)
                    {
                        Singleton<DefendingAnchorMgr>.Instance.roomId = tableInfo.defenceInfo.roomId;
                        Singleton<DefendingAnchorMgr>.Instance.anchorId = tableInfo.defenceInfo.anchorId;
                        var bg = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIBackgroundView>();
                        bg?.ChangeBgToDefendingAnchorTable();
                    }

                    Singleton<AnchorCompetitionMgr>.Instance.curRoomId = tableInfo.roomId;
                    Singleton<NewYearCompetitionMgr>.Instance.curRoomId = tableInfo.roomId;

                    MonoSingleton<WuWangZhaManager>.Instance.videoRankData = null;

                    MonoSingleton<WuWangZhaManager>.Instance.callModeGrab = (tableInfo.config != null && tableInfo.config.grab == 1);// 0-叫分1-叫地主

                    for (int i = 0; i < tableInfo.jiabeiInfo.Count; i++)
                    {
                        if (tableInfo.jiabeiInfo[i].userId == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                        {
                            MonoSingleton<WuWangZhaManager>.Instance.myJiabeiInfo = tableInfo.jiabeiInfo[i];
                            break;
                        }
                    }

                    MonoSingleton<WuWangZhaManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                    MonoSingleton<WuWangZhaManager>.Instance.tableseatDict.Add(1, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.seat1);
                    MonoSingleton<WuWangZhaManager>.Instance.tableseatDict.Add(2, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.seat2);
                    MonoSingleton<WuWangZhaManager>.Instance.tableseatDict.Add(3, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.seat3);

                    // The seat to my right is the next seat number, wrapping from 3 to 1, and the
                    // left seat is the one after that. For example, in seat 2, right is 3 and left
                    // is 1.
                    if (tableInfo.seat1.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<WuWangZhaManager>.Instance.mySeatId = 1;
                        MonoSingleton<WuWangZhaManager>.Instance.rightSeatId = 2;
                        MonoSingleton<WuWangZhaManager>.Instance.leftSeatId = 3;
                    }
                    else if (tableInfo.seat2.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<WuWangZhaManager>.Instance.mySeatId = 2;
                        MonoSingleton<WuWangZhaManager>.Instance.rightSeatId = 3;
                        MonoSingleton<WuWangZhaManager>.Instance.leftSeatId = 1;
                    }
                    else if (tableInfo.seat3.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<WuWangZhaManager>.Instance.mySeatId = 3;
                        MonoSingleton<WuWangZhaManager>.Instance.rightSeatId = 1;
                        MonoSingleton<WuWangZhaManager>.Instance.leftSeatId = 2;
                    }

                    // 1001, 1002 and 1003 stand for me, the left player and the right player. The
                    // same ids are reused for decorations and for the multiplier report.
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId]);

                    myoperaCom.tableClock.SetDecoration(1001);
                    leftoperaCom.tableClock.SetDecoration(1002);
                    rightoperaCom.tableClock.SetDecoration(1003);

                    MonoSingleton<WuWangZhaManager>.Instance.myGender = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].sex;
                    MonoSingleton<WuWangZhaManager>.Instance.leftGender = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].sex;
                    MonoSingleton<WuWangZhaManager>.Instance.rightGender = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].sex;

                    // 牌局记录 可使用的次数（可根据桌子信息刷新）
                    Singleton<CardPlayerMgr>.Instance.MyDayCardRecorderCount = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].cardNote;
                    Singleton<CardPlayerMgr>.Instance.MyTimeCardRecorderCount =
                        MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId]
                            .cardNoteByTimes;
                    Singleton<CardPlayerMgr>.Instance.MyInfiniteCardRecorderCount =
                        MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId]
                            .cardNoteInfinite;

                    myPlayerHead.SetMySeatInfo();

                    StartCoroutine(TableinfoHandler(tableInfo));

                    MonoSingleton<WuWangZhaManager>.Instance.ccrc = tableInfo.stat.ccrc;
                    MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
                    if (MonoSingleton<RedPointMgr>.Instance.bpSwitch == -1)
                    {
                        MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("balloonParty");
                    }

                    #endregion

                    if (tableInfo.refundCardInfo != null)
                    {
                        // refundCardInfo is indexed by seat id minus 1, so seat 1 is at index 0.
                        if (tableInfo.refundCardInfo[MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1].refundCard)
                        {
                            myPlayerHead.ShowRefundCard(true);
                        }
                        if (tableInfo.refundCardInfo[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId - 1].refundCard)
                        {
                            leftPlayerHead.ShowRefundCard(false);
                        }
                        if (tableInfo.refundCardInfo[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId - 1].refundCard)
                        {
                            rightPlayerHead.ShowRefundCard(false);
                        }
                    }

                    MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                    SetRocketStandBy(false);
                }

                else if (body.Name.Equals("table_call"))
                {
                    int BaseMulti = MonoSingleton<WuWangZhaManager>.Instance.tableInfo.config.basemulti;

                    // 游戏准备
                    switch (body.ActionName)
                    {
                        case "game_ready":


                            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                            topCom.StopAction();

                            MonoSingleton<WuWangZhaManager>.Instance.innerTable = 1;
                            GameStartClearWinds();
                            MonoSingleton<WuWangZhaManager>.Instance.inGame = true;
                            EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_MATCHRADAROVER);
                            EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_MATCHRADAROVER);

                            lastbombTrans = null;
                            topCom.UpdateState(20);
                            bottomCom.UpdateState(20);
                            tipCom.UpdateState(20);
                            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);

                            myoperaCom.UpdateState(20);
                            leftoperaCom.UpdateState(20);
                            rightoperaCom.UpdateState(20);

                            canNext = false;
                            var retPkg = ((TableCallGameReadyPackage)body.registerObj);
                            var ready = retPkg.result;
                            MonoSingleton<WuWangZhaManager>.Instance.gameReady = ready;

                            // tchip is indexed by seat id minus 1.
                            myPlayerHead.ResetPlayerTCoin(ready.tchip[MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1]);
                            leftPlayerHead.ResetPlayerTCoin(ready.tchip[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId - 1]);
                            rightPlayerHead.ResetPlayerTCoin(ready.tchip[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId - 1]);

                            if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.enableBaseCardItem == 1)
                            {
                                // 显示底牌道具
                                topCom.SwitchDownCardShow(false);
                                basecardShow = ready.basecardShow;

                                // 记录用了底牌道具
                                _usedBaseCardItem = false;
                                topCom.ShowBaseCardShow(ready.baseCardItem);

                                if (ready.showBaseCardStates[MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1])
                                {
                                    _usedBaseCardItem = true;
                                    topCom.SetBaseCardShow(basecardShow, ready.bcdesc, ready.bcmulti);
                                    bottomCom.multiCom.RefreshMultiWithGameReady(BaseMulti, ready.bcmulti);
                                }
                                else
                                {
                                    bottomCom.multiCom.RefreshMultiWithGameReady(BaseMulti, 1);
                                }
                            }
                            else
                            {
                                topCom.HideBaseCardShow();
                            }
                            // 剩余托管玩家状态记录器
                            TuoguanStateSet(false);

                            // 发牌动画&刷新手牌
                            StartCoroutine(GameReadyHandler(ready));

                            //将连炸的动效返回桌子池
                            ResetLianZhaCards(myCardsTran);
                            MonoSingleton<TableManager>.Instance.CurPlayMode = MonoSingleton<RoomMgr>
                                .Instance.GetSessionsFromRoomId(MonoSingleton<RoomMgr>.Instance.curRoomId)?.playMode;
                            
                            MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
                            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
                            break;
                        case "next":
                            canNext = false;
                            var nxtPkg = ((TableCallNextPackage)body.registerObj);
                            var next = nxtPkg.result;
                    
                            MonoSingleton<WuWangZhaManager>.Instance.ccrc = next.stat.ccrc;
                            MonoSingleton<WuWangZhaManager>.Instance.called = next.stat.call;
                   
                            // Treated as true once any call has been made, that is, called is at
                            // least 1.
                            MonoSingleton<WuWangZhaManager>.Instance.calledGrab = (MonoSingleton<WuWangZhaManager>.Instance.called >= 1);
                            MonoSingleton<WuWangZhaManager>.Instance.canCatchCardsServer = next.canCatchCards;
                            MonoSingleton<WuWangZhaManager>.Instance.topcards = next.stat.topcard;

                            // State 15 is resolved inline and releases the queue at once. State 20
                            // hands off to NextHandler, which releases it when done.
                            if (next.stat.state == 15) // 抢地主状态
                            {
                                if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo == null)
                                {
                                    int cltime = next.opTime;

                                    if (next.seatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                                    {

                                        myoperaCom.OpreateCall(cltime);

                                    }
                                    else if (next.seatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                                    {

                                        leftoperaCom.OpreateAll(cltime);
                                    }
                                    else if (next.seatId == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                                    {
                                        rightoperaCom.OpreateAll(cltime);
                                    }
                                }

                                bottomCom.multiCom.RefreshMultiWithStat(next.stat, BaseMulti, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.playMode);
                                canNext = true;
                            }
                            else if (next.stat.state == 20) // 出牌状态
                            {
                                StartCoroutine(NextHandler(next));
                            }

                            break;
                        case "call":
                            if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo == null)
                            {
                                var callPkg = ((TableCallCAllPackage)body.registerObj);
                                TableCallCAll call = callPkg.result;
                                // Negative call values are clamped to 0 for the voice lookup, but
                                // the raw value is still passed to the display.
                                int callnum = call.call < 0 ? 0 : call.call;

                                string sound = "";
                                if (MonoSingleton<WuWangZhaManager>.Instance.callModeGrab)
                                {
                                    if (call.seatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                                    {
                                        myoperaCom.OutShowGrab(call.call);
                                        sound = TableVoiceHelper.QiangDiZhu(MonoSingleton<WuWangZhaManager>.Instance.myGender, callnum == 1, MonoSingleton<WuWangZhaManager>.Instance.called);
                                    }
                                    else if (call.seatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                                    {
                                        leftoperaCom.OutShowGrab(call.call);
                                        sound = TableVoiceHelper.QiangDiZhu(MonoSingleton<WuWangZhaManager>.Instance.leftGender, callnum == 1, MonoSingleton<WuWangZhaManager>.Instance.called);
                                    }
                                    else if (call.seatId == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                                    {
                                        rightoperaCom.OutShowGrab(call.call);
                                        sound = TableVoiceHelper.QiangDiZhu(MonoSingleton<WuWangZhaManager>.Instance.rightGender, callnum == 1, MonoSingleton<WuWangZhaManager>.Instance.called);
                                    }
                                }
                                else
                                {
                                    if (call.seatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                                    {
                                        myoperaCom.OutShowCall(call.call);
                                        sound = TableVoiceHelper.JiaoFen(MonoSingleton<WuWangZhaManager>.Instance.myGender, callnum, MonoSingleton<WuWangZhaManager>.Instance.called);
                                    }
                                    else if (call.seatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                                    {
                                        leftoperaCom.OutShowCall(call.call);
                                        sound = TableVoiceHelper.JiaoFen(MonoSingleton<WuWangZhaManager>.Instance.leftGender, callnum, MonoSingleton<WuWangZhaManager>.Instance.called);
                                    }
                                    else if (call.seatId == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                                    {
                                        rightoperaCom.OutShowCall(call.call);
                                        sound = TableVoiceHelper.JiaoFen(MonoSingleton<WuWangZhaManager>.Instance.rightGender, callnum, MonoSingleton<WuWangZhaManager>.Instance.called);
                                    }
                                }
                                if (sound != null)
                                {
                                    SoundMgr.Instance.PlayVoice(sound);
                                }
                            }
                            break;
                        case "game_start":

                            var gothPkg = ((TableCallGameStartPackage)body.registerObj);
                            TableCallGameStart gameStart = gothPkg.result;

                            // 比赛状态消除
                            Singleton<AnchorCompetitionMgr>.Instance.DealGameStart();
                            Singleton<NewYearCompetitionMgr>.Instance.DealGameStart();

                            MonoSingleton<WuWangZhaManager>.Instance.ccrc = gameStart.stat.ccrc;

                            MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId = gameStart.stat.dizhu;
                            List<int> basecard = gameStart.stat.basecard;

                            myoperaCom.UpdateState(30);
                            leftoperaCom.UpdateState(30);
                            rightoperaCom.UpdateState(30);
                            MonoSingleton<WuWangZhaManager>.Instance.canShowDesignationAni = false;

                            if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.enableBaseCardItem == 1)
                            {
                                // If the item already revealed the base cards during game_ready,
                                // they are not shown again. The flag is then reset for the next
                                // hand.
                                if (!_usedBaseCardItem)
                                {
                                    topCom.SetBaseCardShow(basecard, gameStart.stat.bcdesc, gameStart.stat.bcmulti);
                                }

                                _usedBaseCardItem = false;
                            }
                            else
                            {
                                topCom.DownCardShow(basecard, true);
                                topCom.ShowBaseCardMultiInfo(gameStart.stat.bcdesc, gameStart.stat.bcmulti);

                                string snum = TableVoiceHelper.KaiDiPai(MonoSingleton<WuWangZhaManager>.Instance.myGender, basecard, true);
                                if (snum != null)
                                {
                                    SoundMgr.Instance.PlayVoice(snum);
                                }
                            }

                            // With no sniper match data, both the result and the streamer id fall
                            // back to 0, so none of the hunter icons below turn on.
                            int matchResult = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.result : 0;

                            int matchStreamerId = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;
                            if (MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)  // 自己地主开始动画
                            {
                                myPlayerHead.ResetUserAvatar_AnonyMity(true);

                                // The landlord now holds 20 cards (17 plus 3 base cards), more
                                // than 17, so narrow screens switch to the narrower cell size.
                                if (!GameCommon.IsWideScreen())
                                    myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;

                                // 加上底牌再重新生成手牌
                                List<CardInfoGo> tempList = new List<CardInfoGo>();
                                for (int i = 0; i < basecard.Count; i++)
                                {
                                    tempList.Add(new CardInfoGo(basecard[i]));
                                }

                                tempList = CardCommonGo.GetCardListSorted(tempList);

                                // 根据服务器记录的顺序记录基础牌型(基础牌型不随客户端排序而改变)
                                List<CardInfoGo> realallCardList = new List<CardInfoGo>();
                                // Base cards are appended to mycards in the server's order before
                                // sorting. The bomb lookup and later refreshes then work on the
                                // full 20-card hand.
                                for (int i = 0; i < basecard.Count; i++)
                                {
                                    mycards.Add(basecard[i]);
                                }

                                for (int i = 0; i < mycards.Count; i++)
                                {
                                    realallCardList.Add(new CardInfoGo(mycards[i]));
                                }

                                realallCardList = CardCommonGo.GetCardListSorted(realallCardList);

                                // 刷新手牌
                                mycardZhaList = DDZWuWangZhaCardHelper.FindZhadanList(mycards);
                                GameCommon.ColorDebug("第1处刷新", Color.yellow);
                                // initShow is false and the sorted base cards are passed in.
                                // SetCardList hides those three and AddBaseCards fades them in
                                // instead of replaying the deal.
                                SetCardList(realallCardList, myCardsTran, mycardslist, false, tempList);
                                dizhuMaoFlyCom.PlayDizhumaoFly(myPlayerHead.dizhumaoPos);
                                ResetLianZhaCards(myCardsTran);
                                SetRocketStandBy(false);
                                MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                                MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                                if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo != null)
                                {
                                    SetDefendIcon(0);
                                }
                                if (matchResult == 1 || matchResult == 2)//匹配成功或游戏中的狙击猎手图标显示
                                {
                                    if (matchStreamerId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].uid)
                                    {
                                        if (leftPlayerHead.sniperAnchorHunter)
                                        {
                                            leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                        }
                                        if (rightPlayerHead.sniperAnchorHunter)
                                        {
                                            rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                        }
                                    }
                                }
                                if (matchResult == 1 || matchResult == 2)
                                {
                                    if (matchStreamerId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid && myPlayerHead.sniperAnchorHunter)
                                    {
                                        myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                    }
                                }
                                if (matchResult == 1 || matchResult == 2)
                                {
                                    if (matchStreamerId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid && myPlayerHead.sniperAnchorHunter)
                                    {
                                        myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                    }
                                }
                            }
                            else if (gameStart.stat.dizhu == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                            {
                                leftPlayerHead.ResetUserAvatar_AnonyMity(true);

                                // 牌桌左边人员的牌数量 刷新
                                tipCom.leftSeatCard = 21;
                                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);

                                dizhuMaoFlyCom.PlayDizhumaoFly(leftPlayerHead.dizhumaoPos);
                                if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo != null)
                                {
                                    SetDefendIcon(1);
                                }
                                if (matchResult == 1 || matchResult == 2)//匹配成功或游戏中的狙击猎手图标显示
                                {
                                    if (matchStreamerId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid)
                                    {
                                        if (myPlayerHead.sniperAnchorHunter)
                                        {
                                            myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                        }
                                        if (rightPlayerHead.sniperAnchorHunter)
                                        {
                                            rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                        }
                                    }

                                }
                                if (matchResult == 1 || matchResult == 2)//匹配成功或游戏中的狙击猎手图标显示
                                {
                                    if (matchStreamerId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].uid)
                                    {
                                        if (leftPlayerHead.sniperAnchorHunter)
                                        {
                                            leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                        }
                                    }
                                }

                                if ((matchResult == 1 || matchResult == 2) && (matchStreamerId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid))
                                {
                                    if (leftPlayerHead.sniperAnchorHunter)
                                    {
                                        leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                    }
                                }
                            }
                            else if (gameStart.stat.dizhu == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                            {
                                rightPlayerHead.ResetUserAvatar_AnonyMity(true);

                                // 牌桌右边人员的牌数量 刷新
                                tipCom.rightSeatCard = 21;
                                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);

                                dizhuMaoFlyCom.PlayDizhumaoFly(rightPlayerHead.dizhumaoPos);
                                if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo != null)
                                {
                                    SetDefendIcon(2);
                                }
                                if (matchResult == 1 || matchResult == 2)//匹配成功或游戏中的狙击猎手图标显示
                                {
                                    if (matchStreamerId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid)
                                    {
                                        if (myPlayerHead.sniperAnchorHunter)
                                        {
                                            myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                        }
                                        if (leftPlayerHead.sniperAnchorHunter)
                                        {
                                            leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                        }

                                    }

                                }
                                if (matchResult == 1 || matchResult == 2)//匹配成功或游戏中的狙击猎手图标显示
                                {
                                    if (matchStreamerId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].uid)
                                    {
                                        if (rightPlayerHead.sniperAnchorHunter)
                                        {
                                            rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                        }
                                    }
                                }
                                if (matchResult == 1 || matchResult == 2)//匹配成功或游戏中的狙击猎手图标显示
                                {
                                    if (matchStreamerId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid)
                                    {
                                        if (rightPlayerHead.sniperAnchorHunter)
                                        {
                                            rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                        }
                                    }
                                }
                            }

                            bottomCom.multiCom.RefreshMultiWithStat(gameStart.stat, BaseMulti, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.playMode);

                            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameStart.myCardNote;

                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);


                            break;
                        case "start_jiabei":
                            canNext = false;

                            var staPkg = ((TableCallStartJiabeiPackage)body.registerObj);
                            StartCoroutine(StartJiabeiHandler(staPkg.result));
                            break;
                        case "user_jiabei":
                            var userPkg = ((TableUserJiaBeiPackage)body.registerObj);
                            StartCoroutine(JiabeiEndHandler(userPkg.result));

                           
                            if (userPkg.result.seatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                            {
                                MonoSingleton<WuWangZhaManager>.Instance.mySeatJiabei = userPkg.result.multi;
                                // 上报信息加倍信息
                                MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.SetMulti(1001, userPkg.result.multi);
                            }
                            else if (userPkg.result.seatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                            {
                                MonoSingleton<WuWangZhaManager>.Instance.leftSeatJiabei = userPkg.result.multi;
                                // 上报信息加倍信息
                                MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.SetMulti(1002, userPkg.result.multi);
                            }
                            else if (userPkg.result.seatId == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                            {
                                MonoSingleton<WuWangZhaManager>.Instance.rightSeatJiabei = userPkg.result.multi;
                                // 上报信息加倍信息
                                MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.SetMulti(1003, userPkg.result.multi);
                            }

                            bottomCom.multiCom.RefreshMultiJiabei();
                            break;
                        case "card":
                            // Also clears isMyOutTurn, so the mask click and the play button stop
                            // sending until NextHandler gives the turn back.
                            canNext = false;
                            MonoSingleton<WuWangZhaManager>.Instance.isMyOutTurn = false;

                            var callCardPkg = ((TableCallCardPackage)body.registerObj);
                            TableCallCard callCard = callCardPkg.result;

                            MonoSingleton<WuWangZhaManager>.Instance.ccrc = callCard.stat.ccrc;

                            MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId = callCard.topCardTypeId;
                            MonoSingleton<WuWangZhaManager>.Instance.topBombTypeId = callCard.topBombTypeId;

                            // A new round starts when the table's top play belongs to the player
                            // now acting, meaning everyone else passed, or when no one has played
                            // yet (topseat 0).
                            MonoSingleton<WuWangZhaManager>.Instance.isNewRound = ((callCard.stat.topseat == callCard.stat.nowop) || (callCard.stat.topseat == 0));
                            bool isRole = (callCard.stat.nowop == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId);

                            topCom.CardChangeGray(callCard.outCards, isRole);

                            // 记录出牌数据
                            MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.outCardsDic[callCard.seatId - 1] = callCard.outCards;
                            int cardnumber = 0;
                            // tranLast keeps the previous top player's area. It is cleared when
                            // that area belongs to the player who just played, so no beat effect
                            // points back at themselves.
                            Transform tranLast = lastbombTrans;
                            if (callCard.stat.topseat == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                            {
                                lastbombTrans = myoperaCom.transform;
                            }
                            else if (callCard.stat.topseat == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                            {
                                lastbombTrans = leftoperaCom.transform;
                            }
                            else if (callCard.stat.topseat == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                            {
                                lastbombTrans = rightoperaCom.transform;
                            }
                            else
                            {
                                Debug.LogError("未匹配");
                            }

                            if (callCard.seatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                            {
                                SetRocketStandBy(false);
                                if (tranLast == myoperaCom.transform)
                                {
                                    tranLast = null;
                                }

                                mycards = callCard.handCards;
                                cardnumber = mycards.Count;

                                mycardZhaList = DDZWuWangZhaCardHelper.FindZhadanList(mycards);

                                myoperaCom.ClearOutCards();

                                myoperaCom.OutCardsHandler(callCard.cards, mycardslist,
                                    _cardPrefab_M, MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId,
                                    MonoSingleton<WuWangZhaManager>.Instance.topBombTypeId, false, tranLast, myPlayerHead, callCard.handCards, callCard.issvr);

                                ResetDizhuIconShow();

                                // 服务器发的手牌 刷新手牌ui
                                if (callCard.handCards.Count > 17 && !GameCommon.IsWideScreen())
                                {
                                    myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                                }
                                else
                                {
                                    myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;
                                }

                                // 手牌list
                                List<CardInfoGo> tempList = new List<CardInfoGo>();
                                for (int i = 0; i < callCard.handCards.Count; i++)
                                {
                                    tempList.Add(new CardInfoGo(callCard.handCards[i]));
                                }

                                tempList = CardCommonGo.GetCardListSorted(tempList);

                                // 刷新手牌
                                ResetMyCards(tempList, myCardsTran);
                                ResetLianZhaCards(myCardsTran);

                                selectDiverseOutCard.gameObject.SetActive(false);

                                myoperaCom.ShowLastCardsVoice(mycards.Count);
                                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLICK_PASS_BTN);
                                int cardtype = GetCardTypeByMode(callCard.cards, out int mycardvalue,
                                    out int feijicount);

                                MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                                if (cardtype == 8 ||
                                    cardtype == 9 ||
                                    cardtype == 10)
                                {
                                    // 飞机火焰动效创建代码
                                    MonoSingleton<DDZTableCardEff>.Instance.showAircraftGoAni();
                                }
                                else
                                {
                                    MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                                }
                            } // 左手边人
                            else if (callCard.seatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                            {
                                if (tranLast == leftoperaCom.transform)
                                {
                                    tranLast = null;
                                }
                                leftoperaCom.ClearOutCards();
                                leftoperaCom.OutCardsHandler(callCard.cards,
                                    _cardPrefab_M, MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId,
                                    MonoSingleton<WuWangZhaManager>.Instance.topBombTypeId, false, tranLast, leftPlayerHead, callCard.handCards, callCard.issvr);

                                tipCom.leftSeatCard = callCard.handCards.Count;
                                cardnumber = tipCom.leftSeatCard;
                                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);

                                Singleton<CardPlayerMgr>.Instance.outCardsLastPersonGoLaizi.Clear();
                                for (int i = 0; i < callCard.outCards.Count; i++)
                                {
                                    List<CardInfoGo> cards =
                                        CardCommonGo.ConvertServerNumList2CardInfoList(callCard.outCards[i]);
                                    Singleton<CardPlayerMgr>.Instance.outCardsLastPersonGoLaizi.Add(cards);
                                }
                            } // 右手边人
                            else if (callCard.seatId == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                            {
                                if (tranLast == rightoperaCom.transform)
                                {
                                    tranLast = null;
                                }
                                rightoperaCom.ClearOutCards();
                                rightoperaCom.OutCardsHandler(callCard.cards,
                                    _cardPrefab_M, MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId,
                                    MonoSingleton<WuWangZhaManager>.Instance.topBombTypeId, false, tranLast, rightPlayerHead, callCard.handCards, callCard.issvr);

                                tipCom.rightSeatCard = callCard.handCards.Count;
                                cardnumber = tipCom.rightSeatCard;
                                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);

                                Singleton<CardPlayerMgr>.Instance.outCardsNextPersonGoLaizi.Clear();
                                for (int i = 0; i < callCard.outCards.Count; i++)
                                {
                                    List<CardInfoGo> cards =
                                        CardCommonGo.ConvertServerNumList2CardInfoList(callCard.outCards[i]);
                                    Singleton<CardPlayerMgr>.Instance.outCardsNextPersonGoLaizi.Add(cards);
                                }
                            }

                            // 播放背景音乐的变化
                            if (cardnumber <= MonoSingleton<WuWangZhaManager>.Instance.showSpecialBgMusicThreshold && cardnumber > 0)
                            {
                                SoundMgr.Instance.PlayBGAudio("bgm_table_left2");
                            }

                            
                            bottomCom.multiCom.RefreshMultiWithStat(callCard.stat, BaseMulti, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.playMode);
                            
                            #region 新的延迟时长

                            // For card type 13 and above, the multiplier pop is delayed so it
                            // lands after the bomb effect. Normal bombs and type 0 wait 1.2 s,
                            // type 2 waits 2 s, type 18 waits 3 s, and every other type waits 2.5
                            // s.
                            if (MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId >=  13 && callCard.cards.Count > 0)
                            {
                                float delay = 2.5f;
                                if (TableManager.BOMB_NORMAL.Contains(MonoSingleton<WuWangZhaManager>.Instance.topBombTypeId) || MonoSingleton<WuWangZhaManager>.Instance.topBombTypeId == 0)
                                {
                                    delay = 1.2f;
                                }
                                else if (MonoSingleton<WuWangZhaManager>.Instance.topBombTypeId == 2)
                                {
                                    delay = 2;
                                }
                                else if (MonoSingleton<WuWangZhaManager>.Instance.topBombTypeId == 18)
                                {
                                    delay = 3;
                                }
                                GameCommon.DelayExecute(delay,(object[] obj) =>
                                {
                                    bottomCom.SetBrightMultipleAni(callCard.cardMulti.ToString(),
                                        MonoSingleton<WuWangZhaManager>.Instance.multi);
                                }, null);
                            }
                            else
                            {
                                bottomCom.multiCom.ChangeMultiNum(MonoSingleton<WuWangZhaManager>.Instance.multi);
                            }

                            #endregion

                            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = callCard.myCardNote;
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);

                            canNext = true;
                            break;

                        case "game_win":
                            MonoSingleton<WuWangZhaManager>.Instance.inGame = false; // 显示结算时候恢复当前游戏中状态为false
                            // Errors while parsing the result are reported to analytics instead of
                            // thrown. GameWinHandler still runs, so the settlement screen still
                            // appears.
                            try
                            {
                                // 重置
                                Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                                
                                MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                                
                                leftPlayerHead.HideRankNode();
                                rightPlayerHead.HideRankNode();
                                HideTargetTask();

                                MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                                canNext = false;
                                
                                MonoSingleton<WuWangZhaJiesuanMgr>.Instance.isKeepWin = false;
                                var winPkg = ((TableCallGameWinPackage)body.registerObj);
                                TableCallGameWin gwinObj = winPkg.result;
                                MonoSingleton<WuWangZhaManager>.Instance.gameWinData = gwinObj;

                                myPlayerHead.JiesuanUpdateTitle(gwinObj.userTitleInfo.title, UserData.Instance.userName);
                                EventCenter.Instance.SendEvent(2109);
                                myPlayerHead.ChangeAiHeadShow(false);
                                leftPlayerHead.ChangeAiHeadShow(false);
                                rightPlayerHead.ChangeAiHeadShow(false);

                                switch (MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                                {
                                    case 1:
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gwinObj.seat1[1]));
                                        break;
                                    case 2:
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gwinObj.seat2[1]));
                                        break;
                                    case 3:
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gwinObj.seat3[1]));
                                        break;
                                }

                                switch (MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                                {
                                    case 1:
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gwinObj.seat1[1]));
                                        break;
                                    case 2:
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gwinObj.seat2[1]));
                                        break;
                                    case 3:
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gwinObj.seat3[1]));
                                        break;
                                }

                                // The landlord's stake is their own multiplier times the sum of
                                // both farmers' multipliers. A farmer's stake is their own
                                // multiplier times the landlord's. For example, with seatmulti
                                // [2,1,4] and seat 1 as landlord, the landlord gets 2*(1+4) = 10
                                // and seat 2 gets 1*2 = 2.
                                int price = 1;
                                if (MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId ==
                                    MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                                {
                                    price = gwinObj.seatmulti[
                                                MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1] *
                                            (gwinObj.seatmulti[
                                                 MonoSingleton<WuWangZhaManager>.Instance.leftSeatId - 1] +
                                             gwinObj.seatmulti[
                                                 MonoSingleton<WuWangZhaManager>.Instance.rightSeatId - 1]);
                                }
                                else
                                {
                                    price = gwinObj.seatmulti[
                                                MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1] *
                                            gwinObj.seatmulti[
                                                MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId - 1];
                                }

                                // 底部状态栏倍率刷新
                                MonoSingleton<WuWangZhaManager>.Instance.canShowDesignationAni = true;
                                bottomCom.multiCom.RefreshMultiWin(
                                    MonoSingleton<WuWangZhaManager>.Instance.gameWinData.publicmulti,
                                    MonoSingleton<WuWangZhaManager>.Instance.gameWinData.basemulti,
                                    price);
                            }
                            catch (Exception e)
                            {
                                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game,
                                    "errorSend", new[] { "card1", e.Message });
                            }

                            StartCoroutine(GameWinHandler());

                            MonoSingleton<WuWangZhaManager>.Instance.showSpecialBgMusicThreshold = 2;

                            MonoSingleton<WuWangZhaManager>.Instance.jiabeiMulti = 1;
                            MonoSingleton<WuWangZhaManager>.Instance.mySeatJiabei = 1;
                            MonoSingleton<WuWangZhaManager>.Instance.leftSeatJiabei = 1;
                            MonoSingleton<WuWangZhaManager>.Instance.rightSeatJiabei = 1;
                            
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_FINISH);
                            break;
                        case "rb":
                            var robPkg = ((TableCallRbPackage)body.registerObj);
                            var rob = robPkg.result;

                            // Robot flags arrive as loosely typed values, so they are compared as
                            // lowercase text against "true".
                            bool tuoguanValue = (rob.robots[MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1].ToString().ToLower() == "true");
                            TuoguanStateSet(tuoguanValue);
                            myPlayerHead.ChangeAiHeadShow(tuoguanValue);

                            bool leftValue = (rob.robots[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId - 1].ToString().ToLower() == "true");
                            leftPlayerHead.ChangeAiHeadShow(leftValue);

                            bool rightValue = (rob.robots[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId - 1].ToString().ToLower() == "true");
                            rightPlayerHead.ChangeAiHeadShow(rightValue);

                            canNext = true;
                            break;
                        case "showBaseCard": // 底牌道具动画
                            var showReqPkg = ((TableCallShowBaseCardPackage)body.registerObj);
                            var req = showReqPkg.result;
                            if (req.code == 0)
                            {
                                ShowBaseCardParam param = new ShowBaseCardParam();
                                param.bcdesc = req.bcdesc;
                                param.bcmulti = req.bcmulti;
                                SetBaseCardShow(param);
                                // On success this returns straight away and leaves canNext as it
                                // was.
                                return;
                            }

                            GameCommon.ShowTips(req.info);
                            break;
                        default:
                            canNext = true;
                            break;
                    } // switch end
                } // if else end
            }
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            SoundMgr.Instance.PlayBGAudio("bgm_hall");
            if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LEAVE_SCENE);
            }
            

            _cardPrefab = null;
            _cardPrefab_M = null;
            bbEffectDict = null;
            isinitfinsh = false;

            // 手牌
            if (myCardsTran != null)
            {
                for (int i = 0; i < myCardsTran.childCount; i++)
                {
                    Destroy(myCardsTran.GetChild(i).gameObject);
                }
            }

            mycardslist.Clear();

            for (int i = 0; i < fapaiSequences.Count; i++)
            {
                fapaiSequences[i].Kill();
                fapaiSequences[i] = null;
            }

            MonoSingleton<WuWangZhaManager>.Instance.inQuene = false;
            MonoSingleton<WuWangZhaManager>.Instance.inTable = false;

            QSequenceMgr.Instance.OnDestroy();
            Singleton<NewYearCompetitionMgr>.Instance.DistoryTableClearnData();
            Singleton<AnchorCompetitionMgr>.Instance.DistoryTableClearnData();
        }

        private void GameStartClearWinds()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
        }

        private void ClearWinds()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanWuWangZha>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>();
        }

        ///<summary>
        /// 清空所有数据
        ///</summary>
        private void ClearDatas()
        {
            MonoSingleton<WuWangZhaManager>.Instance.mySeatId = 0;
            MonoSingleton<WuWangZhaManager>.Instance.leftSeatId = 0;
            MonoSingleton<WuWangZhaManager>.Instance.rightSeatId = 0;
            MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId = -1;

            MonoSingleton<WuWangZhaManager>.Instance.calledGrab = false;
            MonoSingleton<WuWangZhaManager>.Instance.called = 0;
            MonoSingleton<WuWangZhaManager>.Instance.canShowDesignationAni = true;


            MonoSingleton<WuWangZhaManager>.Instance.jiabeiMulti = 1;
            MonoSingleton<WuWangZhaManager>.Instance.mySeatJiabei = 1;
            MonoSingleton<WuWangZhaManager>.Instance.leftSeatJiabei = 1;
            MonoSingleton<WuWangZhaManager>.Instance.rightSeatJiabei = 1;
        }

        /// <summary>
        /// 重连agent跳转到大厅  show lobby
        /// </summary>
        private void Reconnect2Lobby_Handler()
        {
            if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo == null) return;
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
        }

        IEnumerator TableinfoHandler(TableInfo _tableInfo)
        {
            // Only occupied seats (uid > 0) get a head filled in.
            if (MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid > 0)
            {
                rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId],
                    rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition);
            }

            if (MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid > 0)
            {
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId],
                    leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition);
            }


            // 手牌 1
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }

            mycardslist.Clear();

            switch (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state)
            {
                case 10: // only have ready
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
                    break;
                case 99: // gap
                    topCom.UpdateState(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state);
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                    break;
                case 15: // grab
                case 18: // jiabei
                case 20: // card
                    MonoSingleton<WuWangZhaManager>.Instance.inGame = true;
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);

                    // 记牌器断线重连
                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList =
                        MonoSingleton<WuWangZhaManager>.Instance.tableInfo.myCardNote;
                    MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId =
                        MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.topCardTypeId;
                    MonoSingleton<WuWangZhaManager>.Instance.topBombTypeId =
                        MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.topBombTypeId;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);

                    // 刷新状态栏和倍率和计时器（只有牌桌断线重连时执行）
                    myoperaCom.UpdateState(30);
                    leftoperaCom.UpdateState(30);
                    rightoperaCom.UpdateState(30);
                    topCom.UpdateState(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state);

                    mycards = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId]
                        .card;

                    mycardZhaList = DDZWuWangZhaCardHelper.FindZhadanList(mycards);

                    List<CardInfoGo> tempList = new List<CardInfoGo>();
                    for (int i = 0; i < mycards.Count; i++)
                    {
                        tempList.Add(new CardInfoGo(mycards[i]));
                    }

                    tempList = CardCommonGo.GetCardListSorted(tempList);

                    GameCommon.ColorDebug("第1处刷新", Color.yellow);
                    SetCardList(tempList, myCardsTran, mycardslist);

                    //将连炸的动效返回桌子池
                    ResetLianZhaCards(myCardsTran);

                    yield return null;

                    GridLayoutGroup layoutGroup = myCardsTran.GetComponent<GridLayoutGroup>();
                    // Temporary cell size applied after one frame, then replaced at once by the
                    // narrow or wide size by hand count.
                    layoutGroup.cellSize = new Vector2(100, 214f);
                    if (mycards.Count > 17 && !GameCommon.IsWideScreen())
                    {
                        layoutGroup.cellSize = narrowSpace;
                    }
                    else
                    {
                        layoutGroup.cellSize = wideSpace;
                    }

                    MonoSingleton<WuWangZhaManager>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;

                    myoperaCom.UpdateByTableSeat(MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId], MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId], MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId], MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state, _cardPrefab_M);

                    // 刷新托管状态记录器
                    bool selfTuoguanState = (MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].robot == 1);
                    TuoguanStateSet(selfTuoguanState);


                    tipCom.leftSeatCard =
                        MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard =
                        MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].card.Count;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);

                    if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state != 15)
                    {
                        topCom.HideBaseCardShow();
                    }

                    TableSeat aaSeat = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId];
                    TableSeat bbSeat = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId];
                    TableSeat ccSeat = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId];

                    if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.enableBaseCardItem == 1)
                    {
                        if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state == 15)
                        {
                            // 显示底牌道具展示状态显示
                            if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.showBaseCardState)
                            {
                                topCom.DownCardShow(_tableInfo.basecardShow, false);
                                if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(aaSeat.outCards, true);
                                }
                                else if (MonoSingleton<WuWangZhaManager>.Instance.leftSeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(bbSeat.outCards, true);
                                }
                                else if (MonoSingleton<WuWangZhaManager>.Instance.rightSeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(ccSeat.outCards, true);
                                }

                                topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                            }
                            else
                            {
                                topCom.SwitchDownCardShow(false);
                                basecardShow = _tableInfo.basecardShow;
                                _usedBaseCardItem = false;
                                topCom.ShowBaseCardShow(MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].baseCardItem);
                            }
                        }
                        else
                        {
                            topCom.DownCardShow(_tableInfo.stat.basecard, false);
                            if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(aaSeat.outCards, true);
                            }
                            else if (MonoSingleton<WuWangZhaManager>.Instance.leftSeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(bbSeat.outCards, true);
                            }
                            else if (MonoSingleton<WuWangZhaManager>.Instance.rightSeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(ccSeat.outCards, true);
                            }

                            topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                        }
                    }
                    else
                    {
                        topCom.DownCardShow(_tableInfo.stat.basecard, false);
                        if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                        {
                            topCom.CardChangeGray(aaSeat.outCards, true);
                        }
                        else if (MonoSingleton<WuWangZhaManager>.Instance.leftSeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                        {
                            topCom.CardChangeGray(bbSeat.outCards, true);
                        }
                        else if (MonoSingleton<WuWangZhaManager>.Instance.rightSeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                        {
                            topCom.CardChangeGray(ccSeat.outCards, true);
                        }

                        topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                    }

                    MonoSingleton<WuWangZhaManager>.Instance.topcards = _tableInfo.stat.topcard;
                    
                    MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId = MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.dizhu;
                    Debug.Log("---------------------------牌桌断线重连----------------------------------");

bool snipeing = Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.isSniping : false;
int snipeStreamerId = Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.streamerId : 0;
if (snipeing && snipeStreamerId > 0)
{
    SniperAnchorPlaySniperEffect2(snipeStreamerId);
}

                    if (MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(myPlayerHead.dizhumaoPos);
                        if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo != null)
                        {
                            SetDefendIcon(0);
                        }

                        if (snipeing && snipeStreamerId > 0 && snipeStreamerId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].uid)
                        {
                            if (leftPlayerHead.sniperAnchorHunter)
                            {
                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }

                            if (rightPlayerHead.sniperAnchorHunter)
                            {
                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }
                        }

                        if (snipeing && snipeStreamerId > 0 && snipeStreamerId == MonoSingleton<WuWangZhaManager>.Instance
                                .tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid)
                        {
                            if (myPlayerHead.sniperAnchorHunter)
                            {
                                myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }
                        }

                        if (snipeing && snipeStreamerId > 0 && snipeStreamerId == MonoSingleton<WuWangZhaManager>.Instance
                            .tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid)
                        {
                            if (myPlayerHead.sniperAnchorHunter)
                            {
                                myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }
                        }
                    }

                    if (MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(leftPlayerHead.dizhumaoPos);
                        if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo != null)
                        {
                            SetDefendIcon(1);
                        }


                        if (snipeing && snipeStreamerId > 0 && snipeStreamerId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid)
                        {
                            if (myPlayerHead.sniperAnchorHunter)
                            {
                                myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }

                            if (rightPlayerHead.sniperAnchorHunter)
                            {
                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }
                        }

                        if (snipeing && snipeStreamerId > 0 && snipeStreamerId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].uid)
                        {
                            if (leftPlayerHead.sniperAnchorHunter)
                            {
                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }
                        }

                        if (snipeing && snipeStreamerId > 0 && snipeStreamerId == MonoSingleton<WuWangZhaManager>.Instance
                                .tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid)
                        {
                            if (leftPlayerHead.sniperAnchorHunter)
                            {
                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }
                        }
                    }
                    else if (MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(rightPlayerHead.dizhumaoPos);
                        if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo != null)
                        {
                            SetDefendIcon(2);
                        }


                        if (snipeing && snipeStreamerId > 0 && snipeStreamerId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid)
                        {
                            if (myPlayerHead.sniperAnchorHunter)
                            {
                                myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                            }

                            if (leftPlayerHead.sniperAnchorHunter)
                            {
                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                            }
                        }

                        if (snipeing && snipeStreamerId > 0 && snipeStreamerId == MonoSingleton<WuWangZhaManager>.Instance
                                .tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].uid)
                        {
                            if (rightPlayerHead.sniperAnchorHunter)
                            {
                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                            }
                        }

                        if (snipeing && snipeStreamerId > 0 && snipeStreamerId == MonoSingleton<WuWangZhaManager>.Instance
                                .tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid)
                        {
                            if (rightPlayerHead.sniperAnchorHunter)
                            {
                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                            }
                        }
                    }


                    // Same new-round rule as in the card message: topseat 0 or topseat equal to
                    // nowop.
                    MonoSingleton<WuWangZhaManager>.Instance.isNewRound =
                        (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.topseat == 0) || (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.topseat ==
                                                          MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.nowop);
                    // 轮到我跟牌时计算提示
                    if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.nowop ==
                        MonoSingleton<WuWangZhaManager>.Instance.mySeatId && !MonoSingleton<WuWangZhaManager>.Instance.isNewRound)
                    {
                        yield return DDZWuWangZhaCardHelperIE.Tips(mycards, MonoSingleton<WuWangZhaManager>.Instance.topcards, MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId);
                        tipCard = DDZWuWangZhaCardHelperIE.allTips;
                    }

                    // base倍率断线重连显示
                    if (MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId > 0)
                    {
                        bottomCom.multiCom.ReconnectRefreshMultiJiabei(MonoSingleton<WuWangZhaManager>.Instance.tableseatDict);
                    }

                    break;
            }

            bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat, _tableInfo.config.basemulti, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.playMode);
            canNext = true;
        }


        IEnumerator GameReadyHandler(TableCallGameReady gameReady)
        {
            mycards = null;
            // 座位方位
            if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == 1)
            {
                mycards = gameReady.cards0;
            }
            else if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == 2)
            {
                mycards = gameReady.cards1;
            }
            else if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == 3)
            {
                mycards = gameReady.cards2;
            }

            // Counts the bombs in the dealt hand for the bomb-count badge, which shows after a 1
            // second wait.
            int zhacount = DDZWuWangZhaCardHelper.FindZhadanNum(mycards);  // 查看炸弹数量
            StartCoroutine(jizhaeff(zhacount));

            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }

            mycardslist.Clear();


            List<CardInfoGo> tempList = new List<CardInfoGo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                tempList.Add(new CardInfoGo(mycards[i]));
            }

            tempList = CardCommonGo.GetCardListSorted(tempList);

            mycardZhaList = DDZWuWangZhaCardHelper.FindZhadanList(mycards);
            GameCommon.ColorDebug("第2处刷新", Color.yellow);
            SetCardList(tempList, myCardsTran, mycardslist);

            SoundMgr.Instance.PlayVoice("fapai");
            yield return null;


            Sequence s = DOTween.Sequence();
            s.AppendInterval(1f); // duration
            // The bomb outline frames are drawn 1 second in, once the deal animation has laid the
            // cards out.
            s.AppendCallback(() => { SetZhaSelectFrame(myCardsTran, myBombSelectFrameTran); });


            // Opponents are shown with 18 cards at deal time.
            tipCom.leftSeatCard = 18;
            tipCom.rightSeatCard = 18;

            SoundMgr.Instance.PlayVoice("mopai");
            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);

            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList =
                gameReady.myCardNote;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);

            if (gameReady.firstSeat != MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
            {
                yield return new WaitForSeconds(1f);
                canNext = true;
            }
            else
            {
                canNext = true;
            }
        }

        IEnumerator StartJiabeiHandler(TableCallStartJiabei startJiabei)
        {
            yield return new WaitForSeconds(0.5f);
            myoperaCom.OpreateStartJiabei(startJiabei.optime);
            leftoperaCom.OpreateAll(startJiabei.optime);
            rightoperaCom.OpreateAll(startJiabei.optime);
            canNext = true;
        }

        IEnumerator JiabeiEndHandler(TableUserJiaBei userJiaBei)
        {
            string sound = "";

            TableVoiceHelper.JiaBeiType type = TableVoiceHelper.JiaBeiType.BuJiaBei;
            switch (userJiaBei.multi)
            {
                case 1:
                    type = TableVoiceHelper.JiaBeiType.BuJiaBei;
                    break;
                case 2:
                    type = TableVoiceHelper.JiaBeiType.JiaBei;
                    break;
                case 4:
                    type = TableVoiceHelper.JiaBeiType.ChaoJiJiaBei;
                    break;
            }

            if (userJiaBei.multi == 4)
            {
                MonoSingleton<WuWangZhaManager>.Instance.hasSuperJiabei = true;
            }

            if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == userJiaBei.seatId)
            {
                myoperaCom.OutShowJiabei(userJiaBei.multi);
                myPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                sound = TableVoiceHelper.JiaBei(MonoSingleton<WuWangZhaManager>.Instance.myGender, type);
            }
            else if (MonoSingleton<WuWangZhaManager>.Instance.rightSeatId == userJiaBei.seatId)
            {
                rightoperaCom.OutShowJiabei(userJiaBei.multi);
                rightPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                sound = TableVoiceHelper.JiaBei(MonoSingleton<WuWangZhaManager>.Instance.rightGender, type);
            }
            else if (MonoSingleton<WuWangZhaManager>.Instance.leftSeatId == userJiaBei.seatId)
            {
                leftoperaCom.OutShowJiabei(userJiaBei.multi);
                leftPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                sound = TableVoiceHelper.JiaBei(MonoSingleton<WuWangZhaManager>.Instance.leftGender, type);
            }

            if (sound != null)
            {
                SoundMgr.Instance.PlayVoice(sound);
            }

            // Only the last doubling message closes the doubling step. It waits 1 s after any
            // super double, otherwise 0.5 s, and blocks the queue while waiting.
            if (userJiaBei.jiabei_end) // 所有玩家都已加倍
            {
                canNext = false;

                if (MonoSingleton<WuWangZhaManager>.Instance.hasSuperJiabei)
                {
                    yield return new WaitForSeconds(1f);
                    MonoSingleton<WuWangZhaManager>.Instance.hasSuperJiabei = false;
                }
                else
                {
                    yield return new WaitForSeconds(0.5f);
                }

                myoperaCom.JiabeiEnd();
                leftoperaCom.JiabeiEnd();
                rightoperaCom.JiabeiEnd();
                canNext = true;
            }
        }

        IEnumerator NextHandler(TableCallNext callNext)
        {
            MonoSingleton<WuWangZhaManager>.Instance.isNewRound =
                (callNext.stat.topseat == callNext.stat.nowop) || (callNext.stat.topseat == 0);
            
            if (MonoSingleton<WuWangZhaManager>.Instance.isNewRound)
            {
                Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;

                if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow)
                {
                    topCom.cardMakerCom.ResetCardMaker();
                }
            }

            nextTime = 0;
            // 倒计时
            if (callNext.seatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
            {
                nextTime = callNext.opTime;
            }
            else
            {
                nextTime = callNext.seenTime;
            }

            // 出牌 轮到我了
            if (callNext.seatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
            {
                MonoSingleton<WuWangZhaManager>.Instance.isMyOutTurn = true;

                tipIndex = 0;
                TempSetOpTime = DateTime.Now;
                // 新一轮
                if (MonoSingleton<WuWangZhaManager>.Instance.isNewRound)
                {
                    // On a new round the 0.5 s pause lets the last play stay visible before every
                    // out-card area is cleared.
                    yield return new WaitForSeconds(0.5f);

                    rightoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<WuWangZhaManager>.Instance.isNewRound, nextTime,
                        MonoSingleton<WuWangZhaManager>.Instance.canCatchCardsServer);
                }
                else
                {
                    if (MonoSingleton<WuWangZhaManager>.Instance.canCatchCardsServer == 1)
                    {
                        // Hints are computed only when the server says this seat can beat the top
                        // play (canCatchCardsServer 1).
                        yield return DDZWuWangZhaCardHelperIE.Tips(mycards, MonoSingleton<WuWangZhaManager>.Instance.topcards, MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId);
                        tipCard = DDZWuWangZhaCardHelperIE.allTips;
                    }

                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<WuWangZhaManager>.Instance.isNewRound, nextTime,
                        MonoSingleton<WuWangZhaManager>.Instance.canCatchCardsServer);
                }
            }
            // 轮到左边
            else if (callNext.seatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
            {
                if (MonoSingleton<WuWangZhaManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);

                    rightoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OpreateAll(nextTime);
                }
            }
            // 轮到右边
            else if (callNext.seatId == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
            {
                if (MonoSingleton<WuWangZhaManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);

                    leftoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OpreateAll(nextTime);
                }
            }

            canNext = true;
        }


        IEnumerator GameWinHandler()
        {
            MonoSingleton<WuWangZhaManager>.Instance.PlayGameWinGoldFly();
            ClearWinds();
            bottomCom.UpdateState(199);

            topCom.ForShowJiesuan();

            TuoguanStateSet(false);


            MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.leftCards = MonoSingleton<WuWangZhaManager>.Instance.gameWinData.cards;

            // 剩余牌桌手牌动画（自己人在前）

            List<int> mycards =
                MonoSingleton<WuWangZhaManager>.Instance.gameWinData.cards[MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1];
            if (mycards != null && mycards.Count > 0)
            {
                myoperaCom.ClearOutCards();
                myoperaCom.OutCardsHandler(mycards, mycardslist, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                WuWangZhaTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos);
            }

            List<int> rightcards =
                MonoSingleton<WuWangZhaManager>.Instance.gameWinData.cards[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId - 1];
            if (rightcards != null && rightcards.Count > 0)
            {
                rightoperaCom.ClearOutCards();
                rightoperaCom.OutCardsHandler(rightcards, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                WuWangZhaTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos);
            }

            List<int> leftcards =
                MonoSingleton<WuWangZhaManager>.Instance.gameWinData.cards[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId - 1];
            if (leftcards != null && leftcards.Count > 0)
            {
                leftoperaCom.ClearOutCards();
                leftoperaCom.OutCardsHandler(leftcards, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                WuWangZhaTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos);
            }

            myoperaCom.GrayOutAllCard();
            leftoperaCom.GrayOutAllCard();
            rightoperaCom.GrayOutAllCard();

            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);

            SoundMgr.Instance.MuteBGInTime(6f);
            SoundMgr.Instance.PlayBGAudio("bgm_table");

            if (MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
            {
                if (MonoSingleton<WuWangZhaManager>.Instance.gameWinData.dizhuwin == 1)
                {
                    SoundMgr.Instance.PlayVoice("victory");
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceDzWin", false));
                }
                else
                {
                    SoundMgr.Instance.PlayVoice("failure");
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceDzLose", false));
                }
            }
            else
            {
                if (MonoSingleton<WuWangZhaManager>.Instance.gameWinData.dizhuwin == 1)
                {
                    SoundMgr.Instance.PlayVoice("failure");
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceNmLose", false));
                }
                else
                {
                    SoundMgr.Instance.PlayVoice("victory");
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceNmWin", false));
                }
            }

            yield return new WaitForSeconds(1f);
            float ftt = 0f;
            // Card type 14 as the final play adds 1.5 s so its effect can finish before the result
            // effects.
            if (MonoSingleton<WuWangZhaManager>.Instance.gameWinData.stat.topCardTypeId == 14)
            {
                ftt = 1.5f;
            }

            yield return new WaitForSeconds(ftt);

            var time = 1.5f;
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                yield return new WaitForSeconds(time);
            }

            bool selfWin = false;
            float delaytime = 0.6f;
            // A chuntian value above 1 stretches the result-effect delay from 0.6 s to 1.1 s. The
            // chuntian effect plays after the settlement opens.
            if (MonoSingleton<WuWangZhaManager>.Instance.gameWinData.stat.chuntian > 1)
            {
                delaytime = 1.1f;
            }

            if (MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
            {
                if (MonoSingleton<WuWangZhaManager>.Instance.gameWinData.dizhuwin == 1)
                {
                    WuWangZhaTableFxCtrl.Instance.PlayFx_HML(
                        Singleton<ThemeMgr>.Instance.GetPathByName("dzWin", false), transform, delaytime);
                    selfWin = true;
                }
                else
                {
                    WuWangZhaTableFxCtrl.Instance.PlayFx_HML(
                        Singleton<ThemeMgr>.Instance.GetPathByName("dzLose", false), transform, delaytime);
                }
            }
            else
            {
                if (MonoSingleton<WuWangZhaManager>.Instance.gameWinData.dizhuwin == 1)
                {
                    WuWangZhaTableFxCtrl.Instance.PlayFx_HML(
                        Singleton<ThemeMgr>.Instance.GetPathByName("nmLose", false), transform, delaytime);
                }
                else
                {
                    WuWangZhaTableFxCtrl.Instance.PlayFx_HML(
                        Singleton<ThemeMgr>.Instance.GetPathByName("nmWin", false), transform, delaytime);
                    selfWin = true;
                }
            }

            yield return new WaitForSeconds(delaytime);

            MonoSingleton<WuWangZhaJiesuanMgr>.Instance.ParseMsgGameWin(); // 出结算框

            if (MonoSingleton<WuWangZhaManager>.Instance.gameWinData.stat.chuntian > 1)
            {
                WuWangZhaTableFxCtrl.Instance.PlayFx_HML("chuntian/chuntian.prefab", transform, 2.5f);
                var sound = TableVoiceHelper.ChunTian(MonoSingleton<WuWangZhaManager>.Instance.myGender, selfWin);
                if (sound != null)
                {
                    SoundMgr.Instance.PlayVoice(sound);
                }
            }

            canNext = true;
        }

        private void ResetMyCards(List<CardInfoGo> cardInfoList, Transform ptrans)
        {
            // The outer loop only repeats the same reset once per card. The effect is that every
            // active card's bomb mark is cleared before marks are set again from mycardZhaList.
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                for (var j = 0; j < ptrans.childCount; j++)
                {
                    if (ptrans.GetChild(j).gameObject.activeSelf)
                    {
                        JDCardEndgameClickable card = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                        card.SetZhaShow(false);
                    }
                }
            }

            for (var j = 0; j < ptrans.childCount; j++)
            {
                JDCardEndgameClickable card = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                //对炸弹组数据循环
                for (var k = 0; k < mycardZhaList.Count; k++)
                {
                    if (card.cardnum == mycardZhaList[k])
                    {
                        card.SetZhaShow(true);
                    }
                }
            }
        }

        List<Sequence> sequences;

        /// <summary>
        /// 清除发牌动效
        /// </summary>
        private void ClearSendCardAni()
        {
            if (sequences != null && sequences.Count > 0)
            {
                for (int i = 0; i < sequences.Count; i++)
                {
                    // Tweens are killed by the string ids "0".."n-1" that SetCardList assigns with
                    // SetId. A change to those ids has to be made in both places.
                    DOTween.Kill(i.ToString(), false);
                }

                sequences.Clear();
            }
        }

        /// <summary>
        /// 设置牌的排列
        /// </summary>
        /// <param name="cardInfoList">自己手牌或地主牌的完整</param>
        /// <param name="ptrans">手牌的父节点</param>
        /// <param name="savelist">牌型list</param>
        /// <param name="initShow">发牌时的动效</param>
        /// <param name="baseCardInfoList"></param>
        private void SetCardList(List<CardInfoGo> cardInfoList, Transform ptrans,
            List<JDCardEndgameClickable> savelist
            , bool initShow = true
            , List<CardInfoGo> baseCardInfoList = null)
        {
            List<Transform> transList = new List<Transform>();
            if (cardInfoList == null || _cardPrefab == null) return;
            savelist.Clear();

            JDCardEndgameClickable card;
            bool isDizhu = (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId);
            // 地主就显示帽图标（当前只有自己有）
            List<int> dizhubaseIndexList = new List<int>();

            ClearSendCardAni();
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                // Existing child cards are reused in order, and new ones are created only past the
                // current child count. Input listeners are attached only at creation, so each card
                // gets them once.
                if (i < ptrans.childCount)
                {
                    var tila = ptrans.GetChild(i);
                    Transform tran = tila.Find ("Panel");
                    tran.DOComplete ();
                    UnityExtension.LocalNormalize(tran);

                    card = tila.GetComponent<JDCardEndgameClickable>();
                }
                else
                {
                    Transform tran = Instantiate(_cardPrefab, ptrans).transform;
                    UnityExtension.LocalNormalize(tran);

                    card = tran.gameObject.AddComponent<JDCardEndgameClickable>();
                    if (ptrans == myCardsTran)
                    {
                        EventTriggerListener.GetListener(card.gameObject).onPointerDown += OnPointerDown_Handler;
                        EventTriggerListener.GetListener(card.gameObject).onPointerUp += OnPointerUp_Handler;
                        EventTriggerListener.GetListener(card.gameObject).onPointerEnter += OnPointerEnter_Handler;
                    }
                }

                savelist.Add(card);

                card.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);
                card.gameObject.SetActive(true);

                if (baseCardInfoList == null)
                {
                    card.ResetLocalPosition();
                    card.SetSelected(false, false);

                    Transform currentPanel = card.transform.Find("Panel");
                    transList.Add(currentPanel);
                    currentPanel.SetTransActive(true);
                }
                else
                {
                    // Marks at most three cards whose values match the base cards, at most once
                    // per index. Those cards are hidden here so AddBaseCards can fade them in.
                    // Duplicate values match the earliest unmarked positions.
                    for (int j = dizhubaseIndexList.Count; j < baseCardInfoList.Count; j++)
                    {
                        if (cardInfoList[i].ServerNum == baseCardInfoList[j].ServerNum
                            && dizhubaseIndexList.IndexOf(i) == -1
                            && dizhubaseIndexList.Count < 3)
                        {
                            card.SetSelected(false, false);
                            card.transform.Find("Panel").SetTransActive(false);
                            dizhubaseIndexList.Add(i);
                        }
                    }
                }

                card.SetDizhuShow(false);
                card.SetLanZhaShow(false);
                card.SetZhaShow(false);

            }

            if (baseCardInfoList != null)
            {
                GameCommon.ColorDebug($"本次数量为{cardInfoList.Count},{dizhubaseIndexList.Count}", Color.yellow);

                StartCoroutine(AddBaseCards(cardInfoList, ptrans, dizhubaseIndexList));
            }

            // 地主牌方位
            int index = cardInfoList.Count - 1;
            // The landlord hat goes on the last card of the list, the rightmost after sorting.
            if (index > -1 && index < ptrans.childCount)
            {
                ptrans.GetChild(index).GetComponent<JDCardEndgameClickable>().SetDizhuShow(isDizhu);
            }

            for (var j = 0; j < ptrans.childCount; j++)
            {
                // 炸弹地方显示亮炸药形状
                card = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                if (mycardZhaList != null)
                {
                    for (var k = 0; k < mycardZhaList.Count; k++)
                    {
                        if (card.cardnum == mycardZhaList[k])
                        {
                            card.SetZhaShow(true);
                        }
                    }
                }
            }


            // 非断线重连时播放发牌动画
            if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                int panelCount = transList.Count;
                GameCommon.ColorDebug($"本次数量为{panelCount}", Color.yellow);
                for (int i = 0; i < panelCount; i++)
                {
                    Transform currentPanel = transList[i];

                    var dest = Vector3.zero;

                    currentPanel.DOKill();
                    currentPanel.localPosition = Vector3.zero;
                    currentPanel.localScale = Vector3.one;
                    currentPanel.rotation = new Quaternion(0, 0, 0, 0);

                    Sequence mySequence = DOTween.Sequence();
                    if (sequences == null) sequences = new List<Sequence>();
                    sequences.Add(mySequence);

                    // Deal stagger: 0.01*(i+10)*i^1.5/panelCount seconds, so later cards wait more. With
                    // panelCount 17, card 0 waits 0 s and card 16 waits 0.01*26*64/17, about 0.98 s.
                    mySequence.AppendInterval(0.01f * (i + 10) * Mathf.Pow(i, 1.5f) / panelCount);
                    Vector3[] paths = new Vector3[3];
                    paths[0] = dest - new Vector3(0, 300, 0);
                    paths[1] = dest + new Vector3(20, 30, 0);
                    paths[2] = dest;
                    mySequence.Append(currentPanel.DOLocalPath(paths, 0.3f, PathType.Linear, PathMode.Full3D, 10)
                        .SetEase(Ease.OutQuart));
                    mySequence.Join(currentPanel.DORotate(new Vector3(0, 0, 0), 0.3f));
                    mySequence.Join(currentPanel.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.15f).OnComplete(() =>
                    {
                        currentPanel.DOScale(new Vector3(1f, 1f, 1f), 0.15f);
                    }));

                    mySequence.SetId(i.ToString());
                    // Each card starts 300 below and tilted -40 degrees, then follows the path up,
                    // overshoots by (20,30) and settles at its slot while scaling to 1.4 and back.
                    currentPanel.localPosition = paths[0];
                    currentPanel.Rotate(0f, 0f, -40);


                    fapaiSequences.Add(mySequence);
                }
            }

            GridLayoutGroup layoutGroup = myCardsTran.GetComponent<GridLayoutGroup>();
            // Uses mycards rather than cardInfoList, so mycards must be set before this is called.
            if (mycards.Count > 17 && !GameCommon.IsWideScreen())
            {
                layoutGroup.cellSize = narrowSpace;
            }
            else
            {
                layoutGroup.cellSize = wideSpace;
            }
        }


        /// <summary>
        /// 延迟0.05秒后显示地主的三张底牌动效
        /// </summary>
        /// <returns></returns>
         /// <param name="cardInfoList"></param>
         /// <param name="ptrans"></param>
         /// <param name="basecardIndexList"></param>
        IEnumerator AddBaseCards(List<CardInfoGo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
        {
            yield return new WaitForSeconds(0.05f);
            {
               
                JDCardEndgameClickable card;
                for (int i = 0; i < cardInfoList.Count; i++)
                {
                    card = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                    if (basecardIndexList.IndexOf(i) == -1)
                    {
                        card.ResetLocalPosition();
                        card.SetSelected(false, false);

                        Transform currentPanel = card.transform.Find("Panel");
                        currentPanel.SetTransActive(true);
                        currentPanel.LocalNormalize();
                    }
                    else
                    {
                        card.SetBaseCardAniInitShow();
                        CanvasGroup canvasGroup = card.gameObject.TryAddComponent<CanvasGroup>();
                        canvasGroup.alpha = 0;
                        DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 1f, 0.25f)
                            .SetEase(Ease.Linear);
                        card.SetBaseCardDownAni();
                    }
                }
            }
            // Card input is locked for 1.5 s while the base cards animate in.
            lockCards = true;
            yield return new WaitForSeconds(1.5f);
            lockCards = false;
        }

        private void ResetDizhuIconShow()
        {
            bool isDizhu = (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId);
            if (!isDizhu)
            {
                return;
            }

            // Puts the hat on the last active card. Played cards are hidden, not removed, so
            // inactive children are skipped.
            for (int i = (myCardsTran.childCount - 1); i >= 0; i--)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    myCardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>().SetDizhuShow(isDizhu);
                    return;
                }
            }
        }

        private JDCardEndgameClickable idnexCards;
        private JDCardEndgameClickable endindexCards;

        public void SetGuideSelectCards(object param)
        {
            guideSelectCards = param as List<GameObject>;
        }

        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            // Pointer-down also counts as entering the same card, so a single tap selects a range
            // of one card.
            if (lockCards || tuoguan) return;
            idnexCards = go.GetComponent<JDCardEndgameClickable>();
            OnPointerEnter_Handler(go, eventData);
        }

        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan) return;

            setSelectEndStat();
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SELECT_CARDS);
            SoundMgr.Instance.PlayVoice("click_cards");
        }

        private void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
        {
            if (idnexCards == null) return;

            if (lockCards || tuoguan) return;
            
            // During the guide, dragging extends only over the cards the guide allows. Any other
            // card leaves the range end where it was.
            if(!guideSelectCards.Contains(go)){
                return;
            }
            
            endindexCards = go.GetComponent<JDCardEndgameClickable>();

            setSelectStat();
        }

        private void setSelectEndStat()
        {
            if (lockCards || tuoguan) return;
            if (idnexCards == null || endindexCards == null) return;
            List<int> selectCards = new List<int>();
            List<int> selectindex = new List<int>();
            List<int> unselectindex = new List<int>();
            int startPos = mycardslist.IndexOf(idnexCards);
            int endPos = mycardslist.IndexOf(endindexCards);

            // The drag can go either way, so the range runs from the lower to the higher index. In
            // that range unselected cards become selected and selected ones are deselected, and
            // hidden cards are ignored.
            if (startPos > endPos)
            {
                for (var i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= startPos && i >= endPos && mycardslist[i].gameObject.activeSelf == true)
                    {
                        if (!mycardslist[i].IsSelected())
                        {
                            selectCards.Add(mycardslist[i].cardnum);
                            selectindex.Add(i);
                        }
                        else
                        {
                            unselectindex.Add(i);
                        }
                    }

                    mycardslist[i].SetSelecting(false);
                }
            }
            else
            {
                for (var i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= startPos && i <= endPos && mycardslist[i].gameObject.activeSelf == true)
                    {
                        if (!mycardslist[i].IsSelected())
                        {
                            selectCards.Add(mycardslist[i].cardnum);
                            selectindex.Add(i);
                        }
                        else
                        {
                            unselectindex.Add(i);
                        }
                    }

                    mycardslist[i].SetSelecting(false);
                }
            }

            idnexCards = null;
            endindexCards = null;

            DDZWuWangZhaCardHelper.GetStreakList(selectCards);
            int cardType = GetCardTypeByMode(selectCards, out int cardValue, out int feijiCount);
            // When all 20 cards of type 13 are in the range, already selected cards are not
            // deselected. The whole range ends up selected.
            if (selectCards.Count == 20 && cardType == 13)
            {
                for (var i = 0; i < mycardslist.Count; i++)
                {
                    if (selectindex.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(true);
                    }
                }
            }
            else
            {
                for (var i = 0; i < mycardslist.Count; i++)
                {
                    if (selectindex.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(true);
                    }

                    if (unselectindex.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(false);
                    }
                }
            }

            int selectedCount = 0;
            for (var i = 0; i < mycardslist.Count; i++)
            {
                if (mycardslist[i].IsSelected() && mycardslist[i].isActiveAndEnabled)
                {
                    selectedCount++;
                }
            }

            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD_END, selectedCount);
        }

        private void setSelectStat()
        {
            if (tuoguan) return;
            if (idnexCards == null || endindexCards == null) return;
            int startPos = mycardslist.IndexOf(idnexCards);
            int endPos = mycardslist.IndexOf(endindexCards);

            if (startPos > endPos)
            {
                for (var i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= startPos && i >= endPos)
                    {
                        mycardslist[i].SetSelecting(true);
                    }
                    else
                    {
                        mycardslist[i].SetSelecting(false);
                    }
                }
            }
            else
            {
                for (var i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= startPos && i <= endPos)
                    {
                        mycardslist[i].SetSelecting(true);
                    }
                    else
                    {
                        mycardslist[i].SetSelecting(false);
                    }
                }
            }
        }

        IEnumerator jizhaeff(int num)
        {
            zha1Obj.SetActive(false);
            zha2Obj.SetActive(false);
            zha3Obj.SetActive(false);
            zha4Obj.SetActive(false);
            zha5Obj.SetActive(false);

            yield return new WaitForSeconds(1f);
            if (num > 0)
            {
                zhaparentObj.SetActive(true);
            }
            else
            {
                zhaparentObj.SetActive(false);
            }

            zha1Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha2Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha3Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha4Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha5Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            switch (num)
            {
                case 1:
                    zha1Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 2:
                    zha2Obj.GetComponent<Animation>().clip = zha2Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 3:
                    zha3Obj.GetComponent<Animation>().clip = zha3Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 4:
                    zha4Obj.GetComponent<Animation>().clip = zha4Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 5:
                    zha5Obj.GetComponent<Animation>().clip = zha5Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
            }

            if (num == 1)
            {
                zha1Obj.SetActive(true);
                zha1Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha1Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }

            if (num == 2)
            {
                zha2Obj.SetActive(true);
                zha2Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha2Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }

            if (num == 3)
            {
                zha3Obj.SetActive(true);
                zha3Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha3Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }

            if (num == 4)
            {
                zha4Obj.SetActive(true);
                zha4Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha4Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }

            if (num == 5)
            {
                zha5Obj.SetActive(true);
                zha5Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha5Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }

            yield return new WaitForSeconds(0.4f);
            zhaparentObj.SetActive(false);
        }


        private void TuoguanStateSet(bool state)
        {
            myoperaCom.TuoguanHandler(state);

            tuoguan = state;
            foreach (var item in mycardslist)
            {
                item.SetSelected(false);
                item.SetCardGray(state);
            }
        }

        void ChangeBaseHideCardShow(int isShow)
        {
            topCom.ChangeDownCardPos(isShow == 1);
        }

        void UpdateMyChipInfo()
        {
            myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
        }

        //选择出牌
        void SelectedPlayCard(int selectedIndex)
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
        }


        void SetBaseCardShow(object param)
        {
            var param1 = (ShowBaseCardParam)param;
            // The base cards are shown only if the game_ready message supplied them. Otherwise the
            // request is ignored.
            if (param != null && basecardShow != null && basecardShow.Count > 0)
            {
                _usedBaseCardItem = true;
                topCom.SetBaseCardShow(basecardShow, param1.bcdesc, param1.bcmulti);
                bottomCom.multiCom.RefreshMultiWithGameReady(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.config.basemulti, param1.bcmulti);
            }
        }

        void ShowScoreboardBtn()
        {
            bottomCom.ShowScoreboardBtn(true);
        }

        void UpdateDecoratin()
        {
            if (!Singleton<DecorationMgr>.Instance.all_wear_change)
            {
                return;
            }
            myPlayerHead.UpdateMyPlayerDecoratin();
            myoperaCom.tableClock.SetDecoration(1001);
            topCom.Updateredpoint();
        }


        void showSelectCardsTypeAni()
        {
            int cardsNum = GetSelectCards().Count;
            int type = checkSelectCardType();
            // Type 14 with exactly two cards shows the rocket stand-by effect. Any other selection
            // of four or more cards plays the type effect, and fewer than four clears the effects.
            if (type == 14)
            {
                if (cardsNum == 2)
                {
                    MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                    MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                    SetRocketStandBy(true);
                }
                else
                {
                    SetRocketStandBy(false);
                    var pos = GetFirePosition();
                    bool changeLayer = true;
                    MonoSingleton<DDZTableCardEff>.Instance.showTypeAni(type, pos, cardsNum, changeLayer);
                }
            }
            else
            {
                SetRocketStandBy(false);
                if (cardsNum < 4)
                {
                    MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                    MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                }
                else
                {
                    var pos = GetFirePosition();
                    bool changeLayer = true;
                    MonoSingleton<DDZTableCardEff>.Instance.showTypeAni(type, pos, cardsNum, changeLayer);
                }
            }
        }


        int GetCardTypeByMode(List<int> selectCards, out int mycardvalue, out int myfeijicount)
        {
            return DDZWuWangZhaCardHelper.GetCardType(selectCards, out mycardvalue, out myfeijicount);
        }

        int checkSelectCardType()
        {
            return checkSelectCardTypeNormal();
        }


        int checkSelectCardTypeNormal()
        {
            List<int> selectCards = GetSelectCards();

            return GetCardTypeByMode(selectCards, out int mycardvalue1, out int myfeijicount1);
        }

        int checkSelectCardTypeGoLaizi()
        {
            int serverType = 0;
            List<int> selectCards = GetSelectCards();
            List<int> topCards = MonoSingleton<WuWangZhaManager>.Instance.isNewRound
                ? new List<int>()
                : MonoSingleton<WuWangZhaManager>.Instance.topcards;
            int topCardType = MonoSingleton<WuWangZhaManager>.Instance.isNewRound ? 0 : MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId;

            CardGroupGo cardGroup = CardCommonGo.GetMatchValidCardGroupGo(selectCards, topCards, topCardType);
            if (cardGroup != null)
            {
                serverType = MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(cardGroup.GroupType);
            }

            return serverType;
        }
        
        /// <summary>
        /// Picks the strongest candidate: the highest GroupType, with ties broken by GroupLv.
        /// Returns null unless there are at least two candidates.
        /// </summary>
        public CardGroupGo GetMaxCardGroupGo()
        {
            if (_selectableAllCardGroup != null && _selectableAllCardGroup.Count > 1)
            {
                CardGroupGo maxGroup = _selectableAllCardGroup[0];
                for (int i = 1; i < _selectableAllCardGroup.Count; i++)
                {
                    CardGroupGo currentGroup = _selectableAllCardGroup[i];
                    if (currentGroup.GroupType > maxGroup.GroupType)
                        maxGroup = currentGroup;
                    else if (currentGroup.GroupType == maxGroup.GroupType && currentGroup.GroupLv > maxGroup.GroupLv)
                        maxGroup = currentGroup;
                }

                return maxGroup;
            }

            return null;
        }
        
        // 返回火箭或者炸弹最新位置
        Vector3 GetFirePosition()
        {
            Vector3 finalPos = new Vector3(-1, -1, -1);
            List<int> selectedList = GetSelectCards();
            if (selectedList.Count > 0)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    // Uses the position of the last card matching the first selected value. It
                    // stops at the first match only when that value is 53. With no match it
                    // returns (-1,-1,-1).
                    if (selectedList[0] == mycardslist[i].cardnum &&
                        mycardslist[i].EffPos != null)
                    {
                        finalPos = mycardslist[i].EffPos.position;
                        if (selectedList[0] == 53)
                        {
                            break;
                        }
                    }
                }
            }

            return finalPos;
        }

        List<int> GetSelectCards()
        {
            List<int> selectCards = new List<int>();
            foreach (var item in mycardslist)
            {
                if (item.IsSelected() && item.gameObject.activeSelf)
                {
                    selectCards.Add(item.cardnum);
                }
            }

            return selectCards;
        }


        /// <summary>
        /// 预加载所有特效
        /// </summary>
        public void ReLoadAllEffect()
        {
            StartCoroutine(PreLoadAllEffect());
        }
        public IEnumerator PreLoadAllEffect()
        {
            // The dictionary is static, so one pool serves every instance. OnDisable sets it to
            // null, and the next preload rebuilds it.
            if (bbEffectDict == null)
            {
                bbEffectDict = new Dictionary<string, GameObject>();
            }

            if (transform == null)
                yield break;
            HideCurShowAni();
            yield return null;
            effectPoolTrans = transform.Find("EffectPool");
            effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect2", false));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect3", false));
            yield return null;
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect4", false));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect5", false));
            yield return null;
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect3w", false));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect4w", false));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect5w", false));
            
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("rocketReady", false), new Vector3(100, 0, 0));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast", false));
        }
        public void HideCurShowAni(){
            foreach(var obj in bbEffectDict.Values){
                if(obj){
                    obj.SetActiveEx(false);
                }
            }
        }
        public void PreLoadOneEffect(string path, Vector3 offset = default(Vector3))
        {
            // Skipped if the path is already pooled. The load callback checks again because two
            // loads for the same path can both be in flight.
            if(bbEffectDict.ContainsKey(path))
                return;
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                if (go != null && effectPoolTrans != null && !bbEffectDict.ContainsKey(path))
                {
                    GameObject gameObj = GameObject.Instantiate(go, effectPoolTrans);
                    if (gameObj != null)
                    {
                        gameObj.SetActiveEx(false);
                        
                        RectTransform rt = gameObj.GetComponent<RectTransform>();
                        if (rt)
                        {
                            rt.localPosition += offset;
                        }
                        
                        Set3DeffectLayer(gameObj.transform);
                        
                        if (bbEffectDict != null)
                        {
                            bbEffectDict.Add(path, gameObj);
                        }
                        

                    }
                }
            });
        }

        /// <summary>
        /// Shifts every enabled renderer and canvas so the lowest sorting order becomes 0, then
        /// adds 10. Orders 5 and 8 become 10 and 13. The starting value of 10000 caps the lowest
        /// order taken into account.
        /// </summary>
        public void Set3DeffectLayer(Transform parent){
          //获取特效的层级排序
      Transform[] childes = parent.GetComponentsInChildren<Transform>(true);
      int interval = 10000;
      //获取最低层级
      foreach (var child in childes)
      {
          ParticleSystem particleSystem = child.GetComponent<ParticleSystem>();
          if (particleSystem != null)
          {
              var render = particleSystem.GetComponent<Renderer>();
              if (!render.enabled)
                  continue;
              
              var sortingOrder = render.sortingOrder;
              if (sortingOrder < interval)
              {
                  interval = sortingOrder;
                  continue;
              }
          }

          var canvas = child.GetComponent<Canvas>();
          if (canvas != null && canvas.enabled)
          {
              var sortingOrder = canvas.sortingOrder;
              if (sortingOrder < interval)
              {
                  interval = sortingOrder;
                  continue;
              }
          }

          var meshRenderer = child.GetComponent<MeshRenderer>();
          if (meshRenderer != null && meshRenderer.enabled)
          {
              var sortingOrder = meshRenderer.sortingOrder;
              if (sortingOrder < interval)
              {
                  interval = sortingOrder;
                  continue;
              }
          }

          var skinnedMeshRenderer = child.GetComponent<SkinnedMeshRenderer>();
          if (skinnedMeshRenderer != null)
          {
              var sortingOrder = skinnedMeshRenderer.sortingOrder;
              if (sortingOrder < interval)
              {
                  interval = sortingOrder;
                  continue;
              }
          }
         
          child.gameObject.layer = LayerUI;
      }

      foreach (var child in childes)
      {
          ParticleSystem particleSystem = child.GetComponent<ParticleSystem>();
          if (particleSystem != null)
          { 
              var render = particleSystem.GetComponent<Renderer>();
              if (render.enabled)
              {
                  var sortingOrder = render.sortingOrder;
                  render.sortingOrder = sortingOrder - interval ;
                  continue;
              }
          }

          var canvas = child.GetComponent<Canvas>();
          if (canvas != null && canvas.enabled)
          {
              var sortingOrder = canvas.sortingOrder;
              canvas.sortingOrder = sortingOrder - interval;
              continue;
          }

          var meshRenderer = child.GetComponent<MeshRenderer>();
          if (meshRenderer != null && meshRenderer.enabled)
          {
              var sortingOrder = meshRenderer.sortingOrder;
              meshRenderer.sortingOrder = sortingOrder - interval;
              continue;
          }

          var skinnedMeshRenderer = child.GetComponent<SkinnedMeshRenderer>();
          if (skinnedMeshRenderer != null && skinnedMeshRenderer.enabled)
          {
              var sortingOrder = skinnedMeshRenderer.sortingOrder;
              skinnedMeshRenderer.sortingOrder = sortingOrder - interval;
          }
         
      }


      //第二次赋值特殊排序
      foreach (var child in childes)
      {
         var renderer = child.GetComponent<Renderer>();
         if (renderer != null && renderer.enabled)
         {
            renderer.sortingOrder += 10;
            continue;
         }
          
         var canvas = child.GetComponent<Canvas>();
         if (canvas != null && canvas.enabled)
         {
            canvas.sortingOrder += 10;
         }
      }

        }
        
        public void SetRocketStandBy(bool isShow)
        {
            string path = Singleton<ThemeMgr>.Instance.GetPathByName("rocketReady", false);
            if (bbEffectDict.ContainsKey(path))
            {
                GameObject obj = bbEffectDict[path];
                // Acts only when the visibility actually changes, so the +1/-1 sent to the
                // playing-effect counter stay balanced.
                if (obj != null && obj.activeSelf != isShow)
                {
                    obj.SetActive(isShow);
                    if (isShow)
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                        if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                        {
                            var ani = obj.GetComponent<Animator>();
                            ani.Play("DDZ_RocketEffect_start", 0, 0f);
                            SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha1", false));
                        }
                        else
                        {
                            Animation ani = obj.GetComponent<Animation>();
                            if (ani != null)
                            {
                                ani.clip = ani.GetClip("DDZ_Rocket_3");
                                ani.Play();
                            }
                        }
                    }
                    else
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                    }    
                }
            }
        }

        /// <summary>
        /// 通过预设动画播放特效并且隐藏自身
        /// </summary>
        /// <param name="name"></param>
        /// <param name="time"></param>
        /// <param name="parentTrans"></param>
        /// <param name="delay"></param>
        /// <param name="localPosition"></param>
        /// <param name="isLast"></param>
        /// <returns></returns>
        /// <param name="isfanzhuan"></param>
        /// <param name="cardNum">炸弹具体事什么牌 因为除开爆炸动画</param>
        public IEnumerator LoadEffectFromPool(string name, float time = 3f, Transform parentTrans = null,
            float delay = 0, Vector3 localPosition = default(Vector3), bool isLast = false, bool isfanzhuan = false, int cardNum = 0, int bombType=0)
        {
            if (bbEffectDict.ContainsKey(name))
            {
                GameObject obj = bbEffectDict[name];
                // Asking for an effect that is already showing hides it and returns instead of
                // restarting it.
                if (obj.activeSelf)
                {
                    obj.SetActive(false);
                    yield break;
                }
                if (name.Contains("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab"))
                {
                    time = 2.7f;
                }
                else if(name.Contains("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab"))
                {
                    time = 2.5f;
                }
                else if (name.Contains("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab"))
                {
					time = 2.4f;
                }
                else if (name.Contains("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab"))
                {
                    time = 3f;
                }
                else if (name.Contains("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab"))
                {
                    time = 2.85f;
                }
                Transform tran = obj.transform;
                if (parentTrans != null)
                {
                    // The object is placed under parentTrans to take a local position, then moved
                    // back to the pool. SetParent keeps the world position, so it stays where it
                    // was placed.
                    tran.SetParent(parentTrans);
                    tran.localPosition = localPosition;
                    tran.SetParent(effectPoolTrans);
                }

                if (isLast)
                {
                    tran.SetAsLastSibling();
                }

                yield return new WaitForSeconds(delay);

                if (name == "ZhadanEff/BombBlast.prefab")
                {                    
                    var ani = obj.GetComponent<Animation>();
                    if (cardNum == 0)
                    {
                        ani.clip = ani.GetClip("zhadanBlast1");
                    }
                    else
                    {
                        ani.clip = ani.GetClip("zhadanBlast");
                    }
                }
                var aniName = CheckIsUnityAni(name);
                if(aniName != ""){
                    var ani = obj.GetComponent<Animator>();
                    if(ani!=null){
                        ani.Play(aniName);
                    }else{
                        Debug.LogError("no ani");
                    }
                }
                

                if (isfanzhuan)
                {
                    tran.localScale = new Vector3(-1, 1, 1);
                }
                else
                {
                    tran.localScale = new Vector3(Mathf.Abs(tran.localScale.x), tran.localScale.y, tran.localScale.z);
                }

                // The counter is raised before showing and lowered after the play time. This keeps
                // the effect camera on for exactly that time.
                playingEffectCount++;
                obj.SetActive(true);
                DealSkeletonGraphicAndAnimation(obj);
                yield return new WaitForSeconds(time);

                playingEffectCount--;
                obj.SetActive(false);
            }
            else
            {
                Debug.LogError("no effect!");
            }
        }
        
        public void PlayAnimatorTheme(string name ,string aniName, Transform tran, bool isfanzhuan = false, Vector3 offset = default(Vector3))
        {
            if (string.IsNullOrEmpty(name) || tran == null)
            {
                return;
            }
            if (bbEffectDict.ContainsKey(name))                     
            {
                GameObject obj = bbEffectDict[name];
                obj.SetActive(true);
                Animator ani = obj.GetComponent<Animator>();
                var aniList = ani.runtimeAnimatorController.animationClips;
                for (int i = 0; i < aniList.Length; i++)
                {
                    if(aniList[i].name == aniName){
                        ani.Play(aniName, 0, 0);
                        break;
                    }                        
                }
                
                RectTransform rt = obj.GetComponent<RectTransform>();
                if (rt)
                {
                    rt.localPosition += offset;
                }
                
                if (isfanzhuan)
                {
                    obj.transform.localScale = new Vector3(-1, 1, 1);
                }
            }
        }

        private void DealSkeletonGraphicAndAnimation(GameObject obj)
        {
            if (obj == null)
            {
                return;
            }
            DealSkeletonGraphic(obj.GetComponent<SkeletonGraphic>());
            SkeletonGraphic[] skeletonGraphics = obj.GetComponentsInChildren<SkeletonGraphic>(true);
            for (int i = 0; i < skeletonGraphics.Length; i++)
            {
                DealSkeletonGraphic(skeletonGraphics[i]);
            }
            DealSkeletonAnimation(obj.GetComponent<SkeletonAnimation>());
            SkeletonAnimation[] skeletonAnimations = obj.GetComponentsInChildren<SkeletonAnimation>(true);
            for (int i = 0; i < skeletonAnimations.Length; i++)
            {
                DealSkeletonAnimation(skeletonAnimations[i]);
            }
        }
        private void DealSkeletonGraphic(SkeletonGraphic skeleton)
        {
            if (skeleton == null)
            {
                return;
            }
            string tags = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
            if (skeleton != null)
            {
                var animations = skeleton.SkeletonData.Animations.Items;
                if (animations.Length == 1)
                {
                    skeleton.AnimationState.SetAnimation(0, animations[0], false/*isLoop*/);
                }
                else
                {
                    // With several animations, only the first two are looked at. The one whose
                    // name does or does not contain "pad" is chosen to match the screen type.
                    for (int i = 0; i < 2; i++)
                    {
                        string aniTag;
                        if (animations[i].Name.Contains("pad"))
                        {
                            aniTag = "pad_ani";
                        }
                        else
                        {
                            aniTag = "normal_ani";
                        }
                        if (aniTag.Equals(tags))
                        {
                            skeleton.AnimationState.SetAnimation(0, animations[i], false/*isLoop*/);
                            break;
                        }
                    }
                }
            }
        }
        private void DealSkeletonAnimation(SkeletonAnimation skeAni)
        {
            if (skeAni == null)
            {
                return;
            }
            if (skeAni != null)
            {
                string tags = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
                Spine.ExposedList<Spine.Animation> animations = skeAni.skeleton.Data.Animations;
                if (animations.Count == 1)
                {
                    string aName = "";
                    foreach (var anim in animations)
                    {
                        aName = anim.Name;
                    }
                    skeAni.AnimationState.SetAnimation(0, aName, false/*isLoop*/);
                }
                else
                {
                    foreach (var anim in animations)
                    {
                        string aniTag;
                        if (anim.Name.Contains("pad"))
                        {
                            aniTag = "pad_ani";
                        }
                        else
                        {
                            aniTag = "normal_ani";
                        }
                        if (aniTag.Equals(tags))
                        {
                            skeAni.AnimationState.SetAnimation(0, anim.Name, false/*isLoop*/);
                            break;
                        }
                    }
                }
            }
        }
        public string CheckIsUnityAni(string name){
            string retVal = "";
            if (name.Equals("DDZ_xiyou_2lianzha/DDZ_xiyou_2lianzha.prefab", StringComparison.Ordinal))
            {
                retVal = (GameCommon.IsPadScreen ()) ? "DDZ_xiyou_2lianzha_ani_ipad" : "DDZ_xiyou_2lianzha_ani";
            }
            else if (name.Equals("DDZ_xiyou_3lianzha/DDZ_xiyou_3lianzha.prefab", StringComparison.Ordinal))
            {
                retVal = (GameCommon.IsPadScreen ()) ? "DDZ_xiyou_3lianzha_ipad" : "DDZ_xiyou_3lianzha";
            }
            else if (name.Equals("DDZ_xiyou_4lianzha/DDZ_xiyou_4lianzha.prefab", StringComparison.Ordinal))
            {
                retVal = (GameCommon.IsPadScreen ()) ? "DDZ_xiyou_4lianzha_ipad" : "DDZ_xiyou_4lianzha";
            }
            else if (name.Equals("DDZ_xiyou_5lianzha/DDZ_xiyou_5lianzha.prefab", StringComparison.Ordinal))
            {
                retVal = (GameCommon.IsPadScreen()) ? "DDZ_xiyou_5lianzha_ipad" : "DDZ_xiyou_5lianzha";
            }

            return retVal;
        }
        private void ShowAtmosphere(GameObject ptrans, int bombType = 0)
        {
            if (bombType == 0)
            {
                return;
            }
            string aniname = "";
            if (bombType == 4)
            {
                aniname = "DDZ_bigbang_effect_fenwei_lang_Animation";
            }
            else if (bombType == 9)
            {
                aniname = "DDZ_bigbang_effect_fenwei_baihu_Animation";
            }
            else if (bombType == 15)
            {
                aniname = "DDZ_bigbang_effect_fenwei_fenghuang_Animation";
            }
            else if (bombType == 18)
            {
                aniname = "DDZ_bigbang_effect_fenwei_long_Animation"; 
            }

            if (!string.IsNullOrEmpty(aniname))
            {
                Animator tAnimator = ptrans.GetComponent<Animator>();
                if (tAnimator != null)
                {
                    tAnimator.Play(aniname);
                }
            }
        }

        private void ResetLianZhaCards(Transform ptrans)
        {
            mycardZhaDict = DDZWuWangZhaCardHelper.CheckBomb(mycards);
            //隐藏“连炸牌背景板” & 隐藏“也大背景板”
            JDCardEndgameClickable card;
            for (var j = 0; j < ptrans.childCount; j++)
            {
                if (ptrans.GetChild(j).gameObject.activeSelf)
                {
                    card = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                    card.SetLanZhaShow(false);
                    card.SetCardGray(false);
                }
            }

            //遍历“连炸数组”判断++

            foreach (var item in mycardZhaDict)
            {
                for (var i = 0; i < ptrans.childCount; i++)
                {
                    card = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                    if (card.gameObject.activeSelf && item[0] == card.cardnum)
                    {
                        card.SetLanZhaShow(true);
                        // One bomb per 4 cards of the same value: a group of 8 shows 2, and a
                        // group of 7 shows 1.
                        card.SetZhaText((int)Math.Floor(item.Count / 4f));
                        break;
                    }
                }
            }
            
            var bigJokerNum = DDZWuWangZhaCardHelper.GetBigJokerNum(mycards);
            //监查牌组是否有3个以上的大王牌
            if(bigJokerNum>=3)
            {
                for (var i = 0; i < ptrans.childCount; i++)
                {
                    card = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                    if (card.gameObject.activeSelf && card.cardnum == 53)
                    {
                        card.SetLanZhaShow(true);
                        card.SetWangZhaText(bigJokerNum);
                        break;
                    }
                }
            }
        }

        /// <summary>设置选择体</summary>
        /// <param name="cardsTran"></param>
        /// <param name="ptrans"></param>
        private void SetZhaSelectFrame(Transform cardsTran, Transform ptrans)
        {
            if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo != null) return;
            for (var j = 0; j < myBombSelectFrameTran.childCount; j++)
            {
                Destroy(myBombSelectFrameTran.GetChild(j).gameObject);
            }

            Vector2 tempCellSize = cardsTran.GetComponent<GridLayoutGroup>().cellSize;
            Vector2 spcace = cardsTran.GetComponent<GridLayoutGroup>().spacing;
            float cellWidth = tempCellSize.x;
            float cellxHeight = tempCellSize.y + 30;
            float cellSpaceWidth = cellWidth + spcace.x;

            int index = 0;
            JDCardEndgameClickable card;
            for (int i = 0; i < cardsTran.childCount; i++)
            {
                card = cardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>();
                if (card.gameObject.activeSelf)
                {
                    index++;
                }
            }

            foreach (var zhaitem in mycardZhaDict)
            {
                for (var j = 0; j < cardsTran.childCount; j++)
                {
                    card = cardsTran.GetChild(j).GetComponent<JDCardEndgameClickable>();
                    if (card.gameObject.activeSelf && zhaitem[0] == card.cardnum)
                    {
                        // The frame spans the bomb's cards, assumed to sit next to each other from
                        // the first match. If the span would run past the last child, this stops
                        // drawing any more frames.
                        int finalIndex = j + zhaitem.Count - 1;
                        if (finalIndex >= cardsTran.childCount)
                        {
                            return;
                        }

                        Transform endItem = cardsTran.GetChild(finalIndex);
                        Vector3 startPos = cardsTran.GetChild(j).localPosition;
                        Vector3 endPos = endItem.localPosition;
                        Transform frameTran =
                            Instantiate<Transform>(mySelectFrameTran, ptrans);
                        float frameWidth = endPos.x - startPos.x + cellWidth;
                        // Only when the bomb ends at the last active card is the width measured
                        // from real positions. Otherwise it is cell-plus-spacing times the card
                        // count. Both add 22 of padding.
                        if (finalIndex != index - 1)
                        {
                            frameWidth = cellSpaceWidth * zhaitem.Count;
                        }

                        frameWidth += 22;
                        frameTran.GetComponent<RectTransform>().sizeDelta = new Vector2(frameWidth, cellxHeight);
                        frameTran.localPosition = new Vector3(startPos.x - cellWidth / 2 - 5, startPos.y, startPos.z);
                        frameTran.gameObject.SetActive(true);

                        Image img = frameTran.GetComponent<Image>();
                        img.color = new Color(img.color.r, img.color.g, img.color.b, 0);
                        // Fades alpha from 0 to 1 over 0.5 s for 6 yoyo loops, which is three
                        // blinks, then destroys the frame.
                        DOTweenModuleUI.DOColor(img, new Color(img.color.r, img.color.g, img.color.b, 255 / 255), 0.5f)
                            .SetLoops(6, LoopType.Yoyo)
                            .OnComplete(() =>
                            {
                                Destroy(frameTran.gameObject);
                            });

                        break;
                    }
                }
            }
        }

        public void CheckShowTargetTask()
        {
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                targetTaskNode.gameObject.SetActiveEx(true);
                if (targetTaskNode.childCount < 1)
                {
                    targetTaskNode.gameObject.AddComponent<UITargetTaskBtnView>();
                }
                else
                {
                    targetTaskNode.gameObject.GetComponent<UITargetTaskBtnView>().RefrashUI();
                }                
            }
            else
            {
                targetTaskNode.gameObject.SetActiveEx(false);
            }
        }

        public void HideTargetTask()
        {
            targetTaskNode.gameObject.SetActiveEx(false);
        }

        public void UpdateSystemComRank()
        {
            if(MonoSingleton<WuWangZhaManager>.Instance.videoRankData != null)
            {
                for(int i = 0;i< MonoSingleton<WuWangZhaManager>.Instance.videoRankData.tableRanks.Count;i++)
                {
                    VideoRank data = MonoSingleton<WuWangZhaManager>.Instance.videoRankData.tableRanks[i];

                    if(data.ranks != 0)
                    {
                        if(data.userId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid)
                        {
                            leftPlayerHead.UpdateSystemComRank(data.ranks);
                        }
                        else if(data.userId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid)
                        {
                            rightPlayerHead.UpdateSystemComRank(data.ranks);
                        }
                    }
                }
            }
        }

        public void SendSystemComInfo()
        {
            Singleton<SystemCompetitionMgr>.Instance.SendReqGetPreComDetails(MonoSingleton<WuWangZhaManager>.Instance.videoRankData.matchId);
        }
    }
}
