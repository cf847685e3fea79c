using QFramework;
namespace DDZ.UI
{
    using DG.Tweening;
    using Spine.Unity;
    using System;
    using System.Linq;
    using System.Collections;
    using System.Collections.Generic;
    using EvmeTia;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class GuideUITableSuperGuanEgg : UITableBaseView
    {
        private const float maxNumOfRow = 5f; // 横版手牌一行容纳牌数 , 默认5
        private int playingEffectCount//目前在播放的顶层的特效
        {
            get
            {
                return _playingEffectCount;
            }
            set
            {
                _playingEffectCount = value;
                if (_effectCamera)
                {
                    if (MonoSingleton<UISettingMgr>.Instance.Quality < 2)//低画质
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

        private const string CARD_PREFAB = "UI/Prefabs/Common/GuanEggCard/SuperGuanEggCard.prefab"; // 手牌牌体预制路径
        private const string CARD_HAND_PREFAB = "UI/Prefabs/Common/GuanEggCard/GuanEggHandCard.prefab";
        // 我的手牌预制
        private const string CARD_HAND_GROUP_PREFAB =
            "UI/Prefabs/Common/GuanEggCard/SuperGuanEggCardGroup.prefab";//一组我的手牌预制
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/GuanEggCard/GuanEggOutCard.prefab"; // 出牌牌体预制路径
        private const string TOU_YOU_PREFAB = "EffPref/DDZ_Guan_Egg/tou_you/TableTouYouEffect.prefab";//头游预制
        private const string JIE_FENG_PREFAB = "EffPref/DDZ_Guan_Egg/jie_feng/JieFengEffect.prefab";//解封预制

        public const string GANG_BAN_PREFAB = "DDZ_Guan_Egg/gang_ban/TableGangBanEffect.prefab";
        public const string N_XING_ZHA_PREFAB = "DDZ_Guan_Egg/n_xing_zha/TableNXingZhaEffect.prefab";
        public const string LIU_XING_ZHA_PREFAB = "DDZ_superguandan_lvji_01/DDZ_superguandan_lvji_6X.prefab";
        public const string QI_XING_ZHA_PREFAB = "DDZ_superguandan_lanying_01/DDZ_superguandan_lanyiny_7X.prefab";
        public const string BA_XING_ZHA_PREFAB = "DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_8X.prefab";
        public const string JIU_XING_ZHA_PREFAB = "DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_9X.prefab";
        public const string SHI_XING_ZHA_PREFAB = "DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_10X.prefab";
        public const string SHIYI_XING_ZHA_PREFAB = "DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_11X.prefab";
        public const string SHIER_XING_ZHA_PREFAB = "DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_12X.prefab";
        public const string TIAN_WANG_ZHA_PREFAB = "DDZ_Guan_Egg/tian_wang_zha/TableTianWangZhaEffect.prefab";
        public const string TONG_HUA_SHUN_PREFAB = "DDZ_Guan_Egg/tong_hua_shun/TableTongHuaShunEffect.prefab";

        public const string SHUANGSHANG_PREFAB = "DDZ_superguandan_UI_danshangandshuangshang/DDZ_superguandan_UI_shuangshang.prefab";
        public const string DANSHANG_PREFAB = "DDZ_superguandan_UI_danshangandshuangshang/DDZ_superguandan_UI_danshang.prefab";



        private GameObject _cardPrefab;//一张牌预制
        private GameObject _cardHandPrefab;//一张手牌预制
        private GameObject _cardHandGroupPrefab;//一组手牌预制
        private GameObject _cardPrefab_M;//一张我自己出的牌预制

        private GameObject _discardDetailPrefab;
        private Transform myCardGroup_heng;
        private GameObject _touyouEffectPrefab = null;//头游预制
        private GameObject _jiefengEffectPrefab = null;//解封预制

        private Button btnMaskBg;//点击任意地方关闭上家出牌浮出框

        private GameObject _effectCameraObj;
        private Camera _effectCamera;
        private int _playingEffectCount;
        private Transform effectPoolTrans;

        private Transform myCardsTran = null;
        private Transform myCardsVertical = null;//横版打牌面板
        private Transform myCardsFireTran = null;//手牌火焰
        private Transform myBombSelectFrameTran = null;//炸弹选中框parent
        private Transform mySelectFrameTran = null;//我手牌选中框parent
        private List<int> mycards = null;//当前我的手牌
        private List<SuperGuanEggCardEndgameClickable> mycardslist = new List<SuperGuanEggCardEndgameClickable>();
        private List<SuperGuanEggCardEndgameClickable> myVerticalCardsList = new List<SuperGuanEggCardEndgameClickable>();
        private List<SuperGuanEggCardEndgameClickable> teamVerticalCardsList = new List<SuperGuanEggCardEndgameClickable>();//队友锁定的牌
        private List<SuperGuanEggCardEndgameClickable> myVerticalSelectCardList = new List<SuperGuanEggCardEndgameClickable>();

        private Vector2 wideSpace = new Vector2(166, 214);//横版一张牌的宽和高
        private Vector2 narrowSpace = new Vector2(158, 214);

        private List<List<int>> tipCard = null; // 提示
        private int tipIndex = 0; // 提示索引
        private bool _isVerticalSelectingCardsStart = false;//竖版开始选牌
        private bool _isVerticalCancelSelectingCardsStart = false;//竖版开始取消选牌

        private DDZSuperGuanEggTopComment topCom = null;//顶部面板
        private DDZSuperGuanEggTipComment tipCom = null;//提示面板
        private DDZSuperGuanEggBottomComment bottomCom = null;
        private Transform suo_zha;
        private Transform suo_paixing;

        private List<Transform> _suoPaiParentList = new List<Transform>();
        private List<Transform> _autoSortParentList = new List<Transform>();
        private List<SuperSuoPaiCardGroup> _suoPaiAutoTongHuaShunList = new List<SuperSuoPaiCardGroup>();
        private List<SuperSuoPaiCardGroup> _suoPaiBombList = new List<SuperSuoPaiCardGroup>();
        private List<SuperSuoPaiCardGroup> _suoPaiNormalList = new List<SuperSuoPaiCardGroup>();
        private int normalSuoIdx = 10000;
        private int lipaiSuoIdx = 20000;
        private List<Transform> suo_zhaList = new List<Transform>();
        private List<Transform> ssuo_paixingList = new List<Transform>();

        private List<SuperGuanEggLockCardsGroup> _lockCardsGroupList = new List<SuperGuanEggLockCardsGroup>();
        private List<int> unLockCards = new List<int>();

        private GameObject multiLock;//锁定特效
        private GameObject multiLockTip;//锁定文本

        private GuideDDZSuperGuanEggMyPlayerComment myoperaCom = null;//我的操作显示部分
        private GuideDDZSuperGuanEggRightPlayerComment rightoperaCom = null;
        private GuideDDZSuperGuanEggLeftPlayerComment leftoperaCom = null;
        private GuideDDZSuperGuanEggOppositePlayerComment oppositeoperaCom = null;
        private Transform _touYouAniNode = null;//头游节点

        private GuideDDZSuperGuanEggHeadPlayerInfo leftPlayerHead = null;
        private GuideDDZSuperGuanEggHeadPlayerInfo rightPlayerHead = null;
        private GuideDDZSuperGuanEggHeadPlayerInfo myPlayerHead = null;
        private GuideDDZSuperGuanEggHeadPlayerInfo oppositePlayerHead = null;
        private UIMagicFaceCom magicFaceCom = null;//表情面板
        private UIDizhuMaoFly dizhuMaoFlyCom = null;//地主毛特效频道

        private bool isinitfinsh = false;
        private bool canNext = false;
        private bool tuoguan = false;//托管状态
        private SuperGuanEggSelectDiverseOutCard selectDiverseOutCard;
        private List<EggCardGroup> _selectableAllCardGroup;//当前可选的不同类型的牌组
        private DateTime TempSetOpTime;//临时保存服务器发送的时间，用于在当前客户端时间显示
        private int nextTime;//当前可操作时间
        private GuideDDZSuperGuanEggTableFxCtrl _jdTableFxCtrl;//桌子特效
        private bool _usedBaseCardItem = false;
        private TableGuide tableGuide;
        private TableBFGetReward tableBFGetReward;

        private GameObject _teamCardTip;//队友锁牌

        private GuideDDZSuperGuanEggLiPai _liPaiCom;
        private UISoundButton autoLipai;
        private GameObject autoLipaiEnableIcon;
        private GameObject autoLipaiUnEnableIcon;
        private UISoundButton autoLipai_cancel;
        private bool _isReadySendSuoPai;//准备锁牌

        private Transform _MyOperatingVerticalParent = null;//操作按钮

        private Transform _operatingOldParent = null;//把DDZSuperGuanEggMyPlayerComment一级替换节点的父节点
        private Transform _operatingNewParent = null;//隔空喊话（出牌动画）一级替换节点

        private bool _isHandCardsVertical = true;//是否竖版
        private bool _isSuoCanClick = false;//能否锁牌操作

        private UISoundButton shu_btn;
        private UISoundButton heng_btn;

        private GuideUIComment guideUIComment;
        private GuideEvent guideEvent;
        private Button btnGuideClick;

        private Transform targetTaskNode;//目标任务按钮节点

        private bool _isCanClickTongHua = false;//能否点击同花顺按钮（有些地方置灰，是不允许的）
        private Transform _lowOrderOpeOpNormalScreen;
        private Transform _lowOrderOpeLeftNormalScreen;
        private Transform _lowOrderOpeRightNormalScreen;
        private Transform _highOrderOpeOpNormalScreen;
        private Transform _highOrderOpeLeftNormalScreen;
        private Transform _highOrderOpeRightNormalScreen;

        private bool _isWideScreen;

        private SuperGuanEggCardEndgameClickable idnexCards;
        private SuperGuanEggCardEndgameClickable endindexCards;

        public bool isSuoCanClick
        {
            get
            {
                return _isSuoCanClick;
            }
            set
            {
                _isSuoCanClick = value;
            }
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(EventEnum.CLS_UITABLE_ADDTOGAME_WIND, StartSupei);
            EventCenter.Instance.Register(EventEnum.RECONNECT_LOGIC2LOBBY, Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(EventEnum.CLS_QIGE_INCREASE_RETURN_FAKE_TABLE_PANEL, ReturnFakeTable);
            EventCenter.Instance.Register(EventEnum.BASE_CARD_HANDLER, ChangeBaseHideCardShow);
            EventCenter.Instance.Register(EventEnum.UPDATE_MY_CHIP_INFO, UpdateMyChipInfo);
            EventCenter.Instance.Register(EventEnum.SELECTED_PLAY_CARD, SelectedPlayCard);
            EventCenter.Instance.Register(EventEnum.CANT_AFFORD, GuideCantAfford);
            EventCenter.Instance.Register(EventEnum.CANCEL_EGG_CARDS_SELECT_STATUS, GuideReSelectCards);
            EventCenter.Instance.Register(EventEnum.CLS_OPE_CHANGE_DECORATION, UpdateDecoratin);
            EventCenter.Instance.Register(EventEnum.CLS_SHOW_BF_REWARD, ShowBFReward);
            EventCenter.Instance.Register(EventEnum.CLS_BF_CHAT_GET_TOTAL_REWARD, BFChatGetForever);
            EventCenter.Instance.Register(EventEnum.CLS_BF_CHAT_GET_TIMES_REWARD, BFChatGetTryOut);
            EventCenter.Instance.Register(EventEnum.CLS_JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Register(EventEnum.SUOCARD_UPDATE_CARD, RefrashBuyCoin);

            EventCenter.Instance.Register(EventEnum.SEND_NEED_BLOCKED_GUIDE_SELECT_CARDS, SetGuideSelectCards);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(EventEnum.CLS_UITABLE_ADDTOGAME_WIND, StartSupei);
            EventCenter.Instance.Unregister(EventEnum.RECONNECT_LOGIC2LOBBY, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(EventEnum.CLS_QIGE_INCREASE_RETURN_FAKE_TABLE_PANEL, ReturnFakeTable);
            EventCenter.Instance.Unregister(EventEnum.BASE_CARD_HANDLER, ChangeBaseHideCardShow);
            EventCenter.Instance.Unregister(EventEnum.UPDATE_MY_CHIP_INFO, UpdateMyChipInfo);
            EventCenter.Instance.Unregister(EventEnum.SELECTED_PLAY_CARD, SelectedPlayCard);
            EventCenter.Instance.Unregister(EventEnum.CANT_AFFORD, GuideCantAfford);
            EventCenter.Instance.Unregister(EventEnum.CANCEL_EGG_CARDS_SELECT_STATUS, GuideReSelectCards);
            EventCenter.Instance.Unregister(EventEnum.CLS_OPE_CHANGE_DECORATION, UpdateDecoratin);
            EventCenter.Instance.Unregister(EventEnum.CLS_SHOW_BF_REWARD, ShowBFReward);
            EventCenter.Instance.Unregister(EventEnum.CLS_BF_CHAT_GET_TOTAL_REWARD, BFChatGetForever);
            EventCenter.Instance.Unregister(EventEnum.CLS_BF_CHAT_GET_TIMES_REWARD, BFChatGetTryOut);
            EventCenter.Instance.Unregister(EventEnum.CLS_JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Unregister(EventEnum.SUOCARD_UPDATE_CARD, RefrashBuyCoin);

            EventCenter.Instance.Unregister(EventEnum.SEND_NEED_BLOCKED_GUIDE_SELECT_CARDS, SetGuideSelectCards);
            bbEffectDict = null;//清理静态字典,因为会重复调用OnAddListener，容易导致加载两份相同的特效GO
        }

        private void RefrashBuyCoin()
        {
            var currPaySeatIndex = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableBuyCoinInfo.paySeatIndex + 1;
            if (currPaySeatIndex == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId)
                leftPlayerHead.UpdatePlayerNormalGold(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableBuyCoinInfo.finalChip);
            else if (currPaySeatIndex == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId)
                rightPlayerHead.UpdatePlayerNormalGold(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableBuyCoinInfo.finalChip);
            else if (currPaySeatIndex == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId)
                myPlayerHead.UpdatePlayerNormalGold(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableBuyCoinInfo.finalChip, true);
            else if (currPaySeatIndex == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId)
                oppositePlayerHead.UpdatePlayerNormalGold(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableBuyCoinInfo.finalChip);
        }

        /// <summary>
        /// 掼蛋陪跑房关闭金币不足面板
        /// </summary>
        public void JinbibuzuClose()
        {
            tipCom.startBtn.gameObject.SetActive(true);
        }

        private void GuideCantAfford()
        {
            if (tableGuide != null)
                tableGuide.SwitchSkipOpGuideShow();
        }

        private void GuideReSelectCards()
        {
            if (tableGuide != null)
                tableGuide.SwitchReSelectCardsGuideShow();
        }

        private void ShowBFReward()
        {
            if (tableBFGetReward != null)
                tableBFGetReward.ShowReward();
        }

        private void BFChatGetForever()
        {
        }

        private void BFChatGetTryOut(int countdown)
        {
        }

        public override void initView()
        {
            MonoSingleton<DDZSuperGuanEggManager>.Instance.inTable = true;
            LayerUI = LayerMask.NameToLayer("UI");

            _jdTableFxCtrl = transform.gameObject.TryAddComponent<GuideDDZSuperGuanEggTableFxCtrl>();//特效控制器往桌面对象里面加一个组件
            _jdTableFxCtrl._uiTable = this;//把桌子类实例赋值给特效控制组件的桌子实例

            tableGuide = transform.Find("UITableGuide").gameObject.TryAddComponent<TableGuide>();
            tableBFGetReward = transform.Find("BottomParent/UITableGetReward").gameObject.TryAddComponent<TableBFGetReward>();
            tableBFGetReward.gameObject.SetActive(false);

            _teamCardTip = transform.Find("BottomParent/otherCardTip").gameObject;

            // 取消其他监听
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
            MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
            Singleton<FriendTableManager>.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();

            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZSuperGuanEggManager>.Instance.RegisterMsg(null);
            MonoSingleton<LWDManager>.Instance.UNRegisterMsg();

            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<ScenesMgr>.Instance.EnterTable(); // 进入桌子场景

            targetTaskNode = transform.Find("flyParent/taskNode");
            if (GameCommon.IsWideScreen())//适配iphoneX刘海
                targetTaskNode.localPosition += new Vector3(-50f, 0, 0);
            // gameobject init
            topCom = transform.Find("TopParent").gameObject.AddComponent<DDZSuperGuanEggTopComment>();
            topCom.UpdateState(10);
            tipCom = transform.Find("TipParent").gameObject.AddComponent<DDZSuperGuanEggTipComment>();
            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<DDZSuperGuanEggBottomComment>();

            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState(10, null);

            // operation init
            myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.TryAddComponent<GuideDDZSuperGuanEggMyPlayerComment>();
            rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.TryAddComponent<GuideDDZSuperGuanEggRightPlayerComment>();
            leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.TryAddComponent<GuideDDZSuperGuanEggLeftPlayerComment>();
            oppositeoperaCom = transform.Find("Operatings/OppositePlayer").gameObject.TryAddComponent<GuideDDZSuperGuanEggOppositePlayerComment>();
            _MyOperatingVerticalParent = transform.Find("Operatings_vertical");
            _operatingOldParent = transform.Find("Operatings");
            _operatingNewParent = transform.Find("Operatings_vertical_other");
            _touYouAniNode = _MyOperatingVerticalParent.Find("touYouAniNode");
            // headinfo init
            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.TryAddComponent<GuideDDZSuperGuanEggHeadPlayerInfo>();
            rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.TryAddComponent<GuideDDZSuperGuanEggHeadPlayerInfo>();
            oppositePlayerHead = transform.Find("OtherHeadParent/OppositePlayer/TableHeadOtherPlayer").gameObject.TryAddComponent<GuideDDZSuperGuanEggHeadPlayerInfo>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.TryAddComponent<GuideDDZSuperGuanEggHeadPlayerInfo>();
            myPlayerHead.SetMyPlayerNormalInfo(false);

            myoperaCom.unactiveOutCardBtn.onClick.AddListener(() => { SendCardsHandler(); });
            myoperaCom.activeOutCardBtn.onClick.AddListener(() => { SendCardsHandler(); });
            myoperaCom.unactiveHintBtn.onClick.AddListener(() => { TipCards(); });

            selectDiverseOutCard = transform.Find("TableSelectDiverseOutCard").gameObject.TryAddComponent<SuperGuanEggSelectDiverseOutCard>();
            selectDiverseOutCard.Init();
            selectDiverseOutCard.gameObject.SetActiveEx(false);

            suo_zha = transform.Find("suo_zha");
            suo_paixing = transform.Find("suo_paixing");

            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnMaskBg, (Button btn) =>
            {
                tableGuide.ToStopGuide();//点击阔以取消引导
                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isMyOutTurn && MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound == false && MonoSingleton<DDZSuperGuanEggManager>.Instance.canCatchCardsServer == 0)
                {
                    TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId, MonoSingleton<DDZSuperGuanEggManager>.Instance.ccrc);
                }
                if (_isHandCardsVertical)
                {
                    ClearVerticalSelectCards();
                    _liPaiCom.SetSuoPaiVisible(_suoPaiParentList.Count == 0);
                }
                else
                {
                    if (mycardslist.Count <= 0)
                    {
                        return;
                    }
                    foreach (SuperGuanEggCardEndgameClickable item in mycardslist)
                    {
                        item.SetSelecting(false);
                    }
                }
            });

            Transform myPlayer;

            if (GameCommon.IsWideScreen())
            {
                _isWideScreen = true;
                myPlayer = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                _isWideScreen = false;
                myPlayer = transform.Find("BottomParent/MyPlayerNormalScreen");
                Transform leftPlayer = transform.Find("OtherHeadParent/LeftNormalScreen");
                Transform rightPlayer = transform.Find("OtherHeadParent/RightNormalScreen");
                Transform opPlayer = transform.Find("OtherHeadParent/OppositeNormalScreen");
                _lowOrderOpeLeftNormalScreen = transform.Find("Operatings/LeftNormalScreen");
                _lowOrderOpeRightNormalScreen = transform.Find("Operatings/RightNormalScreen");
                _lowOrderOpeOpNormalScreen = transform.Find("Operatings/OppositeNormalScreen");

                _highOrderOpeLeftNormalScreen = transform.Find("Operatings_vertical_other/LeftNormalScreen");
                _highOrderOpeRightNormalScreen = transform.Find("Operatings_vertical_other/RightNormalScreen");
                _highOrderOpeOpNormalScreen = transform.Find("Operatings_vertical_other/OppositeNormalScreen");

                leftoperaCom.transform.parent = _lowOrderOpeLeftNormalScreen;
                rightoperaCom.transform.parent = _lowOrderOpeRightNormalScreen;
                oppositeoperaCom.transform.parent = _lowOrderOpeOpNormalScreen;
                leftPlayerHead.transform.parent = leftPlayer;
                rightPlayerHead.transform.parent = rightPlayer;
                oppositePlayerHead.transform.parent = opPlayer;
            }
            myPlayerHead.transform.SetParent(myPlayer);
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.inQuene == false)
            {
                tipCom.UpdateState(10);//未开始时大牌荣耀
                topCom.fakeTableBuyPanel.ShowPanel(true);
            }
            else
            {
                tipCom.UpdateState(99);//未开始时大牌荣耀
            }

            // 桌子内状态
            MonoSingleton<DDZSuperGuanEggManager>.Instance.innerTable = 0;

            // magicface init
            magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            magicFaceCom.Init(myPlayerHead.magicSendPos
                , leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos, oppositePlayerHead.magicSendPos,
                myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos, rightPlayerHead.magicGetPos,
                oppositePlayerHead.magicGetPos);
            dizhuMaoFlyCom = transform.gameObject.AddComponent<UIDizhuMaoFly>();

            // card init
            myCardsTran = transform.Find("MyHandCard");
            myCardsVertical = transform.Find("MyHandCardVertical");
            myCardsFireTran = transform.Find("MyHandCardFire/CardFire");
            myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
            mySelectFrameTran = transform.Find("MySelectFrame");
            myCardGroup_heng = transform.Find("myCardGroup_heng");
            // headinfo init 
            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
            oppositePlayerHead.ChangeAiHeadShow(false);
            autoLipai = transform.Find("BottomParent/bottomRight/auto").GetComponent<UISoundButton>();
            autoLipaiEnableIcon = transform.Find("BottomParent/bottomRight/auto/icon").gameObject;
            autoLipaiUnEnableIcon = transform.Find("BottomParent/bottomRight/auto/unenableIcon").gameObject;
            autoLipai_cancel = transform.Find("BottomParent/bottomRight/auto_cancel").GetComponent<UISoundButton>();
            autoLipai.RemoveAllListeners();
            autoLipai.AddListener(() =>
            {
                OnClickAutoLipai();
            });
            autoLipai_cancel.RemoveAllListeners();
            autoLipai_cancel.AddListener(() =>
            {
                OnClickCancelAutoLipai();
            });
            shu_btn = transform.Find("BottomParent/bottomRight/shu").GetComponent<UISoundButton>();
            heng_btn = transform.Find("BottomParent/bottomRight/heng").GetComponent<UISoundButton>();
            shu_btn.RemoveAllListeners();
            shu_btn.AddListener(() =>
            {
                OnClickShu();
            });
            heng_btn.RemoveAllListeners();
            heng_btn.AddListener(() =>
            {
                OnClickHeng();
            });
            multiLock = transform.Find("BottomParent/bottomRight/TableMulti/Bg/multiLock").gameObject;
            multiLockTip = transform.Find("BottomParent/bottomRight/TableMulti/multiLockTips").gameObject;

            _liPaiCom = transform.Find("BottomParent/bottomRight/liPai").gameObject.TryAddComponent<GuideDDZSuperGuanEggLiPai>();
            _liPaiCom.Init(this);

            guideUIComment = transform.Find("GuideUIComment").gameObject.TryAddComponent<GuideUIComment>();
            guideUIComment.gameObject.SetActiveEx(true);
            guideEvent = guideUIComment.transform.Find("CircleNode/CircleMask").GetComponent<GuideEvent>();
            btnGuideClick = transform.Find("GuideClick").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnGuideClick, (Button btn) =>
            {
                MonoSingleton<GuideMgr>.Instance.SendFinishGuide(MonoSingleton<GuideManager>.Instance.curModeStr, 2);
                tipCom.startBtn.gameObject.SetActiveEx(true);

                EventCenter.Instance.SendEvent(EventEnum.GUIDE_TEACH_FINISH);

                var param = new string[] { "card1", MonoSingleton<GuideManager>.Instance.curModeStr, "card2", "done" };
                MonoSingleton<GAManager>.Instance.track(
                    GAManager.EventType.game, "enter_teach", param);
            });

        }

        private void OnClickShu()
        {
            _isHandCardsVertical = true;
            myCardsTran.gameObject.SetActiveEx(false);
            myCardsVertical.gameObject.SetActiveEx(true);
            myVerticalSelectCardList.Clear();
            DestroyAllMyCards();
            SetCardList(GetHandCardsRoot(), mycardslist, false);
            ResetMyCards(myCardsTran);
            heng_btn.gameObject.SetActiveEx(true);
            shu_btn.gameObject.SetActiveEx(false);
        }

        private void OnClickHeng()
        {
            _isHandCardsVertical = false;
            myCardsTran.gameObject.SetActiveEx(true);
            myCardsVertical.gameObject.SetActiveEx(false);
            myVerticalSelectCardList.Clear();
            DestroyAllMyCards();
            SetCardList(GetHandCardsRoot(), mycardslist, false);
            ResetMyCards(myCardsTran);
            heng_btn.gameObject.SetActiveEx(false);
            shu_btn.gameObject.SetActiveEx(true);
        }

        private void OnClickAutoLipai()
        {
            StartCoroutine(RefreshTipsDataForLipai(true));
            EventCenter.Instance.SendEvent(EventEnum.CLOSE_BIAOJI);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
        }

        /// <summary>
        /// 取消自动理牌
        /// </summary>
        private void OnClickCancelAutoLipai()
        {
            StartCoroutine(RefreshTipsDataForLipai(false));
        }

        private IEnumerator RefreshTipsDataForLipai(bool isSuo = false)
        {
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance._isTuoGuan)
                yield break;

            if (!_isSuoCanClick)
            {
                yield break;
            }

            if (isSuo)
                HandleAutoSort();
            else
                HandleAutoSortCancel();

            yield return RefreshTipsData();

            UpdateTongHuaTipData();
        }

        /// <summary>
        /// 现实隐藏智能理牌和取消按钮
        /// </summary>
        /// <param name="show">true：智能理牌；false：取消理牌</param>
        private void SetLipaiBtnState(bool show)
        {
            autoLipai.gameObject.SetActiveEx(show);
            autoLipai_cancel.gameObject.SetActiveEx(!show);
        }

        /// <summary>
        /// 更新自动理牌按钮状态
        /// </summary>
        private void UpdateAutoSortBtnState(List<EggCardInfo> cardInfoList)
        {
            if (autoLipai.gameObject.activeSelf)
            {
                var plan = DDZSuperGuanEggCardLiPaiHelper.Lipai(cardInfoList, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum);
                if (plan != null && plan.TonghuaDic.Count > 0)
                {
                    autoLipai.interactable = true;
                    autoLipaiEnableIcon.gameObject.SetActiveEx(true);
                    autoLipaiUnEnableIcon.gameObject.SetActiveEx(false);
                }
                else
                {
                    autoLipai.interactable = false;
                    autoLipaiEnableIcon.gameObject.SetActiveEx(false);
                    autoLipaiUnEnableIcon.gameObject.SetActiveEx(true);
                }
            }
        }

        private void ReturnFakeTable()
        {
            tipCom.UpdateState(199);//未开始时大牌荣耀
            topCom.UpdateState(199);
            myPlayerHead.ResetRefund();
            leftPlayerHead.ResetRefund();
            rightPlayerHead.ResetRefund();
            oppositePlayerHead.ResetRefund();
        }

        /// <summary>
        /// 升级房开启速配
        /// </summary>
        private void StartSupei(int enableBaseCardItem)
        {
            GameCommon.ColorDebug("开启速配", Color.red);
            ClearWinds();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanSuperGuanEgg>();
            myoperaCom.UpdateState(0);
            leftoperaCom.UpdateState(0);
            rightoperaCom.UpdateState(0);
            oppositeoperaCom.UpdateState(0);
            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            oppositePlayerHead.Reset();
            myPlayerHead.MyHeadReset();
            dizhuMaoFlyCom.Reset();
            tipCom.UpdateState(99);//设置提示面板
            bottomCom.UpdateState(99, null);//设置手牌区
            topCom.UpdateState(99);//设置顶部面板
            topCom.fakeTableBuyPanel.ShowPanel(false);
            SetLipaiBtnState(true);
            ClearDatas();
        }

        /// <summary>
        /// 掼蛋玩家出牌
        /// </summary>
        private void SendCardsHandler()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            List<int> selectedHandCardsServerNumList = new List<int>();//存放所有玩家选中的牌的
            if (_isHandCardsVertical)
            {
                foreach (SuperGuanEggCardEndgameClickable card in myVerticalSelectCardList)
                {
                    selectedHandCardsServerNumList.Add(card.cardnum);
                }
            }
            else
            {
                foreach (SuperGuanEggCardEndgameClickable card in mycardslist)
                {
                    if (card.IsSelecting() && card.gameObject.activeSelf)
                    {
                        selectedHandCardsServerNumList.Add(card.cardnum);
                    }
                }
            }

            List<int> topCardsServerNumList = MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound ? new List<int>() : MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards;
            int serverCardType = topCardsServerNumList.Count == 0 ? 0 : MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId;
            int localTopBombType = 0;
            if (serverCardType == 15)
            {
                serverCardType = 13;
            }
            DDZSuperGuanEggCardHelper.ConvertServerCardNumToLocal(topCardsServerNumList);
            DDZSuperGuanEggCardHelper.GetCardType(topCardsServerNumList, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out localTopBombType,
                serverCardType);
            int localSelectedCardType = 0;
            int selectedCardTypeId = DDZSuperGuanEggCardHelper.GetCardType(selectedHandCardsServerNumList, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out localSelectedCardType, serverCardType); // 当前选中的牌的牌型
            bool isCanBlock;
            if (DDZSuperGuanEggCardHelper.CanSend(selectedHandCardsServerNumList, topCardsServerNumList, selectedCardTypeId, serverCardType, localSelectedCardType, localTopBombType, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out isCanBlock))
            {
                bool needSendOutCards = true;
                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound)
                {
                    List<EggCardGroup> needGroup = DDZSuperGuanEggCardHelper.GetAllCardGroup(selectedHandCardsServerNumList, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum);
                    if (needGroup.Count > 1)
                    {
                        needSendOutCards = false;
                        _selectableAllCardGroup = needGroup;
                        selectDiverseOutCard.SetAllCandidateGroups(_selectableAllCardGroup);
                        selectDiverseOutCard.tableClock.PlayCountdown(TempSetOpTime, nextTime);//改成服务器发送过来的时间
                    }
                }
                if (needSendOutCards)
                {
                    if (isCanBlock)
                    {
                        selectedCardTypeId = 15;//伪服务器类型---炸弹顶牌
                    }
                    EventCenter.Instance.SendEvent(EventEnum.CLOSE_BIAOJI);
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
                }
            }
            else
            {
                GameCommon.ShowTips("出牌的牌型不符合规则");
                if (_isHandCardsVertical)
                {
                    ClearVerticalSelectCards();
                }
                else
                {
                    foreach (SuperGuanEggCardEndgameClickable card in mycardslist)
                    {
                        card.SetSelected(false);
                    }
                }
            }
        }

        private List<int> GetLockIds()
        {
            List<int> ids = new List<int>();
            if (_isHandCardsVertical)
            {
                foreach (SuperGuanEggCardEndgameClickable card in myVerticalSelectCardList)
                {
                    if (IsSuoPaiItem(card) || IsAutoSortItem(card))
                    {
                        int lockIndex = int.Parse(card.transform.parent.parent.name);
                        if (!ids.Contains(lockIndex))
                            ids.Add(lockIndex);
                    }
                }
            }
            else
            {
                foreach (SuperGuanEggCardEndgameClickable card in mycardslist)
                {
                    if (card.IsSelecting() && card.gameObject.activeSelf)
                    {
                        if (int.Parse(card.transform.parent.name) > 10000)
                        {
                            int lockIndex = int.Parse(card.transform.parent.name);
                            if (!ids.Contains(lockIndex))
                                ids.Add(lockIndex);
                        }
                    }
                }
            }
            return ids;
        }
        /// <summary>
        /// 提示，逻辑为选择提示组
        /// </summary>
        private void TipCards()
        {
            if (_isHandCardsVertical)
            {
                ClearVerticalSelectCards();
                _isReadySendSuoPai = false;
                if (tipCard != null && tipCard.Count > 0 && tipIndex < tipCard.Count && tipIndex > -1)
                {
                    List<int> selectedNumList = new List<int>();
                    List<SuperGuanEggCardEndgameClickable> tempOutSelect = new List<SuperGuanEggCardEndgameClickable>();
                    foreach (var cardNum in tipCard[tipIndex])
                    {
                        bool isFinded = false;
                        for (int i = 0; i < myCardsVertical.childCount - 1; i++)
                        {
                            Transform child = myCardsVertical.GetChild(i);
                            for (int j = 0; j < child.childCount; j++)
                            {
                                Transform item = child.GetChild(j);
                                if (item != null && item.gameObject.activeSelf && item.name.IndexOf("suo") == -1)//非手牌锁牌（自动理牌除外）
                                {
                                    for (int k = 0; k < maxNumOfRow; k++)
                                    {
                                        Transform card = item.GetChild(k);
                                        if (card != null && card.gameObject.activeSelf)
                                        {
                                            SuperGuanEggCardEndgameClickable cardItem = card.GetComponent<SuperGuanEggCardEndgameClickable>();
                                            if (cardItem.cardnum == cardNum && cardItem.gameObject.activeSelf && cardItem.IsSelecting() == false)
                                            {
                                                isFinded = true;
                                                cardItem.SetSelecting(true);
                                                myVerticalSelectCardList.Add(cardItem);
                                                tempOutSelect.Add(cardItem);
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (isFinded)
                                {
                                    break;
                                }
                            }
                            if (isFinded)
                            {
                                break;
                            }
                        }
                    }
                    //selectedNumList从左到右是升序的
                    if (tempOutSelect.Count != tipCard[tipIndex].Count)
                    {
                        myVerticalSelectCardList.Clear();
                        foreach (SuperGuanEggCardEndgameClickable temp in tempOutSelect)
                        {
                            temp.SetSelecting(false);
                        }
                        bool needBreak = false;
                        //匹配是全锁牌
                        if (_autoSortParentList.Count > 0)
                        {
                            foreach (Transform child in _autoSortParentList)
                            {
                                tempOutSelect.Clear();
                                selectedNumList.Clear();
                                int childCount = child.childCount;
                                for (int i = 0; i < childCount; i++)
                                {
                                    Transform item = child.GetChild(i);
                                    if (item != null && item.gameObject.activeSelf && item.name.IndexOf("suo") == -1)//非牌锁
                                    {
                                        for (int k = 0; k < maxNumOfRow; k++)
                                        {
                                            Transform card = item.GetChild(k);
                                            if (card != null && card.gameObject.activeSelf)
                                            {
                                                SuperGuanEggCardEndgameClickable cardItem = card.GetComponent<SuperGuanEggCardEndgameClickable>();
                                                if (cardItem.gameObject.activeSelf)
                                                {
                                                    tempOutSelect.Add(cardItem);
                                                    selectedNumList.Add(cardItem.cardnum);
                                                }
                                            }
                                        }
                                    }
                                }
                                if (tempOutSelect.Count == tipCard[tipIndex].Count)
                                {
                                    selectedNumList.Sort();
                                    tipCard[tipIndex].Sort();
                                    bool isExact = true;
                                    for (int i = 0; i < selectedNumList.Count; i++)
                                    {
                                        if (selectedNumList[i] != tipCard[tipIndex][i])
                                        {
                                            isExact = false;
                                            break;
                                        }
                                    }
                                    if (isExact)
                                    {
                                        needBreak = true;
                                        _isReadySendSuoPai = true;//需要锁牌
                                        foreach (SuperGuanEggCardEndgameClickable temp in tempOutSelect)
                                        {
                                            temp.SetSelecting(true);
                                            myVerticalSelectCardList.Add(temp);
                                        }
                                        break;
                                    }
                                }
                            }
                        }

                        if (!needBreak && _suoPaiParentList.Count > 0)
                        {
                            foreach (Transform child in _suoPaiParentList)
                            {
                                tempOutSelect.Clear();
                                selectedNumList.Clear();
                                int childCount = child.childCount;
                                for (int i = 0; i < childCount; i++)
                                {
                                    Transform item = child.GetChild(i);
                                    if (item != null && item.gameObject.activeSelf && item.name.IndexOf("suo") == -1)//非牌锁
                                    {
                                        for (int k = 0; k < maxNumOfRow; k++)
                                        {
                                            Transform card = item.GetChild(k);
                                            if (card != null && card.gameObject.activeSelf)
                                            {
                                                SuperGuanEggCardEndgameClickable cardItem = card.GetComponent<SuperGuanEggCardEndgameClickable>();
                                                if (cardItem.gameObject.activeSelf)
                                                {
                                                    tempOutSelect.Add(cardItem);
                                                    selectedNumList.Add(cardItem.cardnum);
                                                }
                                            }
                                        }
                                    }
                                }
                                if (tempOutSelect.Count == tipCard[tipIndex].Count)
                                {
                                    selectedNumList.Sort();
                                    tipCard[tipIndex].Sort();
                                    bool isExact = true;
                                    for (int i = 0; i < selectedNumList.Count; i++)
                                    {
                                        if (selectedNumList[i] != tipCard[tipIndex][i])
                                        {
                                            isExact = false;
                                            break;
                                        }
                                    }
                                    if (isExact)
                                    {
                                        needBreak = true;
                                        _isReadySendSuoPai = true;//需要锁牌
                                        foreach (SuperGuanEggCardEndgameClickable temp in tempOutSelect)
                                        {
                                            temp.SetSelecting(true);
                                            myVerticalSelectCardList.Add(temp);
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    if (tipIndex >= tipCard.Count - 1 || tipIndex < 0)
                    {
                        tipIndex = 0;
                    }
                    else
                    {
                        tipIndex++;
                    }
                }
                else
                {
                    GameCommon.ColorDebug("您没有牌大过对手");
                }
            }
            else
            {
                foreach (SuperGuanEggCardEndgameClickable card in mycardslist)
                {
                    card.SetSelecting(false);
                }
                if (tipCard != null && tipCard.Count > 0 && tipIndex < tipCard.Count && tipIndex > -1)
                {
                    // 显示提示
                    foreach (int cardNum in tipCard[tipIndex])
                    {
                        for (int i = 0; i < mycardslist.Count; i++)
                        {
                            if (mycardslist[i].cardnum == cardNum && mycardslist[i].gameObject.activeSelf && mycardslist[i].IsSelecting() == false)
                            {
                                mycardslist[i].SetSelecting(true);
                                break;
                            }
                        }
                    }
                    if (tipIndex >= tipCard.Count - 1 || tipIndex < 0)
                    {
                        tipIndex = 0;
                    }
                    else
                    {
                        tipIndex++;
                    }
                }
                else
                {
                    GameCommon.ColorDebug("您没有牌大过对手");
                    return;
                }
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            MonoSingleton<DDZSuperGuanEggManager>.Instance.IsShowedLoading = true;

            gameObject.AddComponent<UIViewResize>();
            float tiaofu_localPosX = transform.GetComponent<RectTransform>().offsetMin.x;

            bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(tiaofu_localPosX, 145);
            transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62);
            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();//新手限时弹窗
            SoundMgr.Instance.PlayBGAudio("bgm_table");//BGM
            StartCoroutine(LoadRes());
            StartCoroutine(MonoSingleton<DDZTableCardEff>.Instance.LoadRes());
            MonoSingleton<ScenesMgr>.Instance.closeBlur(false);//保证关闭模糊
            MonoSingleton<DDZTableCardEff>.Instance.initData(myCardsTran, myCardsFireTran);

            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();

            MonoSingleton<TableManager>.Instance.CurPlayMode = "super_guandan";
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
        }

        private IEnumerator LoadRes()
        {
            yield return null;
            //资源均采用异步加载，防止卡UI线程
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_HAND_PREFAB, typeof(GameObject),
                pref =>
                {
                    _cardHandPrefab = pref as GameObject;
                });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_HAND_GROUP_PREFAB, typeof(GameObject),
                pref =>
                {
                    _cardHandGroupPrefab = pref as GameObject;
                });
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject),
                pref =>
                {
                    _cardPrefab = pref as GameObject;
                });
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject),
                pref =>
                {
                    _cardPrefab_M = pref as GameObject;
                });
            yield return null;

            isinitfinsh = true;
            canNext = true;

            Transform cameraTrans = transform.Find("Camera");
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject),
                pref =>
                {
                    _effectCameraObj = Instantiate(pref as GameObject, cameraTrans);
                    _effectCamera = _effectCameraObj.GetComponent<Camera>();
                    playingEffectCount = 0;
                    _effectCameraObj.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
                });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject),
                pref =>
                {
                    Instantiate(pref as GameObject, cameraTrans);
                });

            StartCoroutine(PreLoadAllEffect());

            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(TOU_YOU_PREFAB, typeof(GameObject),
                pref =>
                {
                    _touyouEffectPrefab = pref as GameObject;
                });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(JIE_FENG_PREFAB, typeof(GameObject),
                pref =>
                {
                    _jiefengEffectPrefab = pref as GameObject;
                });
        }

        private static Dictionary<string, GameObject> bbEffectDict;
        /// <summary>
        /// 预加载掼蛋所有特效
        /// </summary>
        /// <returns></returns>
        public IEnumerator PreLoadAllEffect()
        {
            if (bbEffectDict == null)
            {
                bbEffectDict = new Dictionary<string, GameObject>();
            }
            if (bbEffectDict.Count > 0)
            {
                yield break;
            }
            effectPoolTrans = transform.Find("EffectPool");
            effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";

            PreLoadOneEffect("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab");
            yield return null;
            PreLoadOneEffect("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab");
            yield return null;
            PreLoadOneEffect("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab");
            yield return null;
            PreLoadOneEffect("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab");
            yield return null;
            PreLoadOneEffect("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab");
            yield return null;
            //新特效
            PreLoadOneEffect(GANG_BAN_PREFAB);
            yield return null;
            PreLoadOneEffect(N_XING_ZHA_PREFAB);
            yield return null;
            PreLoadOneEffect(LIU_XING_ZHA_PREFAB);
            yield return null;
            PreLoadOneEffect(QI_XING_ZHA_PREFAB);
            yield return null;
            PreLoadOneEffect(BA_XING_ZHA_PREFAB);
            yield return null;
            PreLoadOneEffect(JIU_XING_ZHA_PREFAB);
            yield return null;
            PreLoadOneEffect(SHI_XING_ZHA_PREFAB);
            yield return null;
            PreLoadOneEffect(SHIYI_XING_ZHA_PREFAB);
            yield return null;
            PreLoadOneEffect(SHIER_XING_ZHA_PREFAB);
            yield return null;
            PreLoadOneEffect(SHUANGSHANG_PREFAB);
            yield return null;
            PreLoadOneEffect(DANSHANG_PREFAB);
            yield return null;
            PreLoadOneEffect(TIAN_WANG_ZHA_PREFAB);
            yield return null;
            PreLoadOneEffect(TONG_HUA_SHUN_PREFAB);
        }
        public void PreLoadOneEffect(string path)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                if (go == null || effectPoolTrans == null)
                {
                    return;
                }
                GameObject temp = Instantiate(go, effectPoolTrans);
                if (temp == null)
                {
                    return;
                }
                temp.SetActiveEx(false);
                Set3DeffectLayer(temp.transform);

                if (bbEffectDict != null)
                {
                    bbEffectDict.Add(path, temp);
                }
            });
        }

        public void Set3DeffectLayer(Transform parent)
        {
            var trans = parent.GetComponentsInChildren<Transform>(true);

            int maxParticleSorting = 10000;
            foreach (var t in trans)
            {
                //通常粒子
                var ps = t.GetComponent<ParticleSystem>();
                if (ps != null)
                {
                    var ren = ps.GetComponent<Renderer>();
                    if (!ren.enabled)
                        continue;

                    var so = ren.sortingOrder;
                    if (so < maxParticleSorting)
                    {
                        maxParticleSorting = so;
                        continue;
                    }
                }
                //UI粒子
                var canvas = t.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled)
                {
                    var so = canvas.sortingOrder;
                    if (so < maxParticleSorting)
                    {
                        maxParticleSorting = so;
                        continue;
                    }
                }
                //网格渲染器
                var mr = t.GetComponent<MeshRenderer>();
                if (mr != null && mr.enabled)
                {
                    var so = mr.sortingOrder;
                    if (so < maxParticleSorting)
                    {
                        maxParticleSorting = so;
                        continue;
                    }
                }
                //蒙皮渲染器
                var sr = t.GetComponent<SkinnedMeshRenderer>();
                if (sr != null)
                {
                    var so = sr.sortingOrder;
                    if (so < maxParticleSorting)
                    {
                        maxParticleSorting = so;
                        continue;
                    }
                }
                t.gameObject.layer = LayerUI;
            }
            //重新排序
            foreach (var t in trans)
            {
                var ps = t.GetComponent<ParticleSystem>();
                if (ps != null)
                {
                    var ren = ps.GetComponent<Renderer>();
                    if (ren.enabled)
                    {
                        ren.sortingOrder -= maxParticleSorting;
                        continue;
                    }
                }
                var canvas = t.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled)
                {
                    canvas.sortingOrder -= maxParticleSorting;
                    continue;
                }
                var mr = t.GetComponent<MeshRenderer>();
                if (mr != null && mr.enabled)
                {
                    mr.sortingOrder -= maxParticleSorting;
                    continue;
                }
                var sr = t.GetComponent<SkinnedMeshRenderer>();
                if (sr != null && sr.enabled)
                {
                    sr.sortingOrder -= maxParticleSorting;
                    continue;
                }
            }
            //重新排序以实现重叠
            foreach (var t in trans)
            {
                var ren = t.GetComponent<Renderer>();
                if (ren != null && ren.enabled)
                {
                    ren.sortingOrder += 10;
                    continue;
                }
                var canvas = t.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled)
                {
                    canvas.sortingOrder += 10;
                    continue;
                }
            }
        }

        public IEnumerator LoadEffectFromPool(string name, float time = 3f, Transform parentTrans = null, float delay = 0f, Vector3 localPosition = default(Vector3), bool isLast = false, bool isfanzhuan = false, int cardNum = 0)
        {
            if (bbEffectDict.ContainsKey(name))
            {
                var obj = bbEffectDict[name];
                if (obj.activeSelf)
                {
                    obj.SetActive(false);
                    yield break;
                }

                if (name.Contains("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab"))
                {
                    time = 2.7f;
                }
                else if (name.Contains("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab"))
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
                    time = 2.8f;
                }


                var tran = obj.transform;
                if (parentTrans != null)
                {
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
                    Animation ameation = obj.GetComponent<Animation>();
                    if (cardNum == 0)
                    {
                        ameation.clip = ameation.GetClip("zhadanBlast1");
                    }
                    else
                    {
                        ameation.clip = ameation.GetClip("zhadanBlast");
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
                playingEffectCount++;//计算用UI相机播放的特效
                obj.SetActive(true);
                var skeletonG = obj.GetComponent<SkeletonGraphic>();
                if (skeletonG != null)//ugui下spine动画
                {
                    if (name == GuideUITableSuperGuanEgg.N_XING_ZHA_PREFAB)
                    {
                        var name2 = $"{cardNum}xing";
                        skeletonG.AnimationState.SetAnimation(0, name2, false);
                    }
                    else
                    {
                        skeletonG.AnimationState.SetAnimation(0, skeletonG.SkeletonData.Animations.Items[0], false);
                    }
                }
                else
                {
                    var skeleton = obj.GetComponent<SkeletonAnimation>();
                    if (skeleton != null)
                    {
                        //对spine动画播放的补充
                        obj.transform.localPosition = Vector3.zero;

                        var anis = skeleton.skeleton.Data.Animations;
                        if (anis.Count == 1)
                        {
                            //单动画的播放
                            string aniName = "";
                            foreach (var ani in anis)
                            {
                                aniName = ani.Name;
                            }
                            skeleton.AnimationState.SetAnimation(0, aniName, false);
                        }
                        else
                        {
                            var is16x9 = !GameCommon.IsPadScreen();//是否是平板
                            var aniNameTag = is16x9 ? "normal_ani" : "pad_ani";
                            if (name.Equals("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab"))
                            {
                                if (!is16x9)
                                {
                                    //缩放凤凰动画
                                    skeleton.transform.localScale = new Vector3(0.56f, 0.56f, 1);
                                }
                                else
                                {
                                    skeleton.transform.localScale = Vector3.one;
                                }
                            }
                            foreach (var ani in anis)
                            {
                                var aniName = ani.Name.Contains("pad") ? "pad_ani" : "normal_ani";
                                if (aniName.Equals(aniNameTag))
                                {
                                    skeleton.AnimationState.SetAnimation(0, ani.Name, false);
                                    break;
                                }
                            }
                        }
                    }
                }

                yield return new WaitForSeconds(time);
                playingEffectCount--;
                obj.SetActive(false);
            }
            else
            {
                Debug.LogError("no effect!");
            }
        }

        private void OnTouyou()
        {
            multiLock.SetActive(true);
            multiLockTip.SetActive(true);
            var seq = DOTween.Sequence();
            seq.AppendInterval(2).AppendCallback(() =>
            {
                multiLockTip.SetActive(false);
            });
        }

        int LayerUI = 0;

        private void Update()
        {
            if (isinitfinsh)
            {
                HandleMessage();
            }
        }

        private void HandleMessage()
        {
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.actionList.Count > 0)
            {
                if (canNext == false)
                {
                    return;
                }
                TMsgBody tMsgBody = MonoSingleton<DDZSuperGuanEggManager>.Instance.actionList.Dequeue();
                if (tMsgBody.Name.Equals("table_info"))
                {
                    guideUIComment.gameObject.SetActiveEx(true);

                    MonoSingleton<DDZSuperGuanEggManager>.Instance.inQuene = false;
                    TableInfoPackage auidoPackage = tMsgBody.registerObj as TableInfoPackage;
                    Table.TableInfo tableInfo = auidoPackage.result;

                    MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo = tableInfo; // 获取桌子信息
                    // 摸底风人配牌
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum = tableInfo.jipai;
                    // 存储座位信息
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.callModeGrab = tableInfo.config.grab == 1;
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict = new Dictionary<int, DDZ.Table.TableSeat>();
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict.Add(1, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.seat1);
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict.Add(2, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.seat2);
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict.Add(3, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.seat3);
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict.Add(4, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.seat4);

                    // 匹配房允许观战 修正uid
                    if (tableInfo.seat1.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId = 1;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId = 2;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId = 3;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId = 4;
                    }
                    else if (tableInfo.seat2.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId = 2;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId = 3;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId = 1;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId = 4;
                    }
                    else if (tableInfo.seat3.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId = 3;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId = 4;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId = 2;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId = 1;
                    }
                    else if (tableInfo.seat4.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId = 4;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId = 1;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId = 3;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId = 2;
                    }

                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001,
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002,
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003,
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1004,
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId]);

                    // 设置头像框和头像挂件
                    myoperaCom.tableClock.SetDecoration(1001);
                    leftoperaCom.tableClock.SetDecoration(1002);
                    rightoperaCom.tableClock.SetDecoration(1003);
                    oppositeoperaCom.tableClock.SetDecoration(1004);


                    // 设置自己和左右的性别
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender =
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId].sex;
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender =
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId].sex;
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender =
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId].sex;
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender =
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId].sex;
                    //赋值自己的牌记录器状态
                    Singleton<CardPlayerMgr>.Instance.MyDayCardRecorderCount = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId].cardNote;
                    Singleton<CardPlayerMgr>.Instance.MyTimeCardRecorderCount = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId].cardNoteByTimes;
                    Singleton<CardPlayerMgr>.Instance.MyInfiniteCardRecorderCount = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId].cardNoteInfinite;//无限制次数
                    if (tableInfo.isReconnect == true)
                    {
                        tipCom.SetJiPaiTipShowReconnect();
                        // 显示胜利排名
                        if (tableInfo.completeList != null && tableInfo.completeList.Count > 0)
                        {
                            int completeListCount = tableInfo.completeList.Count;
                            for (int i = 0; i < completeListCount; i++)
                            {
                                int actSeatId = tableInfo.completeList[i] + 1;
                                if (actSeatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId)
                                {
                                    myoperaCom.DisplayYouPic(i + 1);
                                }
                                else if (actSeatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.DisplayYouPic(i + 1);
                                }
                                else if (actSeatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId)
                                {
                                    oppositeoperaCom.DisplayYouPic(i + 1);
                                }
                                else if (actSeatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId)
                                {
                                    leftoperaCom.DisplayYouPic(i + 1);
                                }
                            }
                        }

                        // 重连恢复手牌
                        List<int> mycardends = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId].card;

                        List<int> teamCardends = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId].card;

                        if (mycardends.Count == 0 && teamCardends.Count > 0)
                        {
                            _lockCardsGroupList = new List<SuperGuanEggLockCardsGroup>();
                            unLockCards = teamCardends;
                            myVerticalSelectCardList.Clear();
                            DestroyAllMyCards();
                            SetCardList(GetHandCardsRoot(), mycardslist, false);
                            ResetMyCards(myCardsTran);
                            _teamCardTip.SetActiveEx(true);
                            UpdateTongHuaTipData();
                        }
                        else if (mycardends.Count > 0)
                        {
                            ClearVerticalSelectCards();
                            DestroyAllMyCards();
                        }
                        // 显示地主帽动画
                        var isXianShou = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId].isXianshou;
                        if (isXianShou)//红队显示
                        {
                            dizhuMaoFlyCom.SetDizhumaoShow2(myPlayerHead.dizhumaoPos, oppositePlayerHead.dizhumaoPos);
                        }
                        else
                        {
                            dizhuMaoFlyCom.SetDizhumaoShow2(leftPlayerHead.dizhumaoPos, rightPlayerHead.dizhumaoPos);
                        }
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.isMyTeamXianShou = isXianShou;
                        myPlayerHead.ShowNongMinTag(!isXianShou);
                        oppositePlayerHead.ShowNongMinTag(!isXianShou);
                        leftPlayerHead.ShowNongMinTag(isXianShou);
                        rightPlayerHead.ShowNongMinTag(isXianShou);
                    }
                    myPlayerHead.SetMySeatInfo();

                    _lockCardsGroupList = tableInfo.lockCardsGroups;
                    unLockCards = tableInfo.unlockCards;
                    StartCoroutine(TableinfoHandler(tableInfo));
                    // 设置牌次
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.ccrc = tableInfo.stat.ccrc;
                    MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
                    return;
                }
                if (tMsgBody.Name.Equals("table_call"))
                {
                    int _multiBefore = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.config.basemulti;
                    switch (tMsgBody.ActionName)
                    {
                        case "next":
                            canNext = false;
                            TableCallNextPackage nextPackage = tMsgBody.registerObj as TableCallNextPackage;
                            Table.TableCallNext next = nextPackage.result;
                            // 服务器端下一个操作人 的row 的ccrc
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.ccrc = next.stat.ccrc;

                            MonoSingleton<DDZSuperGuanEggManager>.Instance.called = next.stat.call;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.calledGrab = MonoSingleton<DDZSuperGuanEggManager>.Instance.called >= 1;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.canCatchCardsServer = next.canCatchCards;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards = next.stat.topcard;
                            if (next.stat.state == 20)
                            {
                                StartCoroutine(NextHandler(next));
                            }
                            else
                            {
                                canNext = true;
                            }
                            break;

                        case "call":
                            TableCallCAllPackage callPackage = tMsgBody.registerObj as TableCallCAllPackage;

                            Table.TableCallCAll calll = callPackage.result;
                            int call = calll.call < 0 ? 0 : calll.call;
                            string voice = "";
                            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.callModeGrab)
                            {
                                // 处理抢地主
                                if (calll.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId)
                                {
                                    myoperaCom.OutShowGrab(calll.call);
                                    voice = TableVoiceHelper.QiangDiZhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender, call == 1,
                                        MonoSingleton<DDZSuperGuanEggManager>.Instance.called);
                                }
                                else if (calll.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId)
                                {
                                    leftoperaCom.OutShowGrab(calll.call);
                                    voice = TableVoiceHelper.QiangDiZhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender, call == 1,
                                        MonoSingleton<DDZSuperGuanEggManager>.Instance.called);
                                }
                                else if (calll.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.OutShowGrab(calll.call);
                                    voice = TableVoiceHelper.QiangDiZhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender, call == 1,
                                        MonoSingleton<DDZSuperGuanEggManager>.Instance.called);
                                }
                                else if (calll.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId)
                                {
                                    oppositeoperaCom.OutShowGrab(calll.call);
                                    voice = TableVoiceHelper.QiangDiZhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender, call == 1,
                                        MonoSingleton<DDZSuperGuanEggManager>.Instance.called);
                                }
                            }
                            else
                            {
                                // 处理叫分
                                if (calll.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId)
                                {
                                    myoperaCom.OutShowCall(calll.call);
                                    voice = TableVoiceHelper.JiaoFen(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender, call,
                                        MonoSingleton<DDZSuperGuanEggManager>.Instance.called);
                                }
                                else if (calll.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId)
                                {
                                    leftoperaCom.OutShowCall(calll.call);
                                    voice = TableVoiceHelper.JiaoFen(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender, call,
                                        MonoSingleton<DDZSuperGuanEggManager>.Instance.called);
                                }
                                else if (calll.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.OutShowCall(calll.call);
                                    voice = TableVoiceHelper.JiaoFen(MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender, call,
                                        MonoSingleton<DDZSuperGuanEggManager>.Instance.called);
                                }
                                else if (calll.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId)
                                {
                                    oppositeoperaCom.OutShowCall(calll.call);
                                    voice = TableVoiceHelper.JiaoFen(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender, call,
                                        MonoSingleton<DDZSuperGuanEggManager>.Instance.called);
                                }
                            }

                            if (voice != null)
                            {
                                SoundMgr.Instance.PlayVoice(voice);
                            }
                            break;

                        case "game_start": // 记牌器数据刷新、手牌发牌
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.inGame = true;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.innerTable = 1;
                            _isCanClickTongHua = true;
                            TableCallGameStartPackage gameStartPackage = tMsgBody.registerObj as TableCallGameStartPackage;
                            Table.TableCallGameStart gameStart = gameStartPackage.result;
                            normalSuoIdx = 10000;
                            lipaiSuoIdx = 20000;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.ccrc = gameStart.stat.ccrc;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.canShowDesignationAni = false;
                            // 设置风人配
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum = gameStart.jipai;
                            _isSuoCanClick = true;
                            _liPaiCom.SetSuoGray(true);
                            tipCom.UpdateState(20); // 设置两个计牌器
                            tipCom.StartShowJiPaiAni(); // 启动流程迟于发牌

                            topCom.UpdateState(20);
                            bottomCom.UpdateState(20, null); // 更新手牌区
                                                             // 各个头像 state 变化
                            myoperaCom.UpdateState(30);
                            leftoperaCom.UpdateState(30);
                            rightoperaCom.UpdateState(30);
                            oppositeoperaCom.UpdateState(30);
                            // 显示地主帽动画
                            if (gameStart.isXianshou)
                            {
                                dizhuMaoFlyCom.PlayDizhumaoFly2(myPlayerHead.dizhumaoPos, oppositePlayerHead.dizhumaoPos);
                            }
                            else
                            {
                                dizhuMaoFlyCom.PlayDizhumaoFly2(leftPlayerHead.dizhumaoPos, rightPlayerHead.dizhumaoPos);
                            }
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.isMyTeamXianShou = gameStart.isXianshou;

                            myPlayerHead.ShowNongMinTag(!gameStart.isXianshou);
                            oppositePlayerHead.ShowNongMinTag(!gameStart.isXianshou);
                            leftPlayerHead.ShowNongMinTag(gameStart.isXianshou);
                            rightPlayerHead.ShowNongMinTag(gameStart.isXianshou);


                            // 绘制手牌
                            mycards = gameStart.seatCards;
                            unLockCards = gameStart.seatCards;
                            SetCardList(GetHandCardsRoot(), mycardslist, false);
                            ResetMyCards(myCardsTran);
                            UpdateTongHuaTipData();

                            bottomCom.multiCom.RefreshMultiWithStat(gameStart.stat, _multiBefore, "");
                            //修改我的牌记录器
                            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameStart.myCardNote;
                            EventCenter.Instance.SendEvent(EventEnum.UPDATE_CARD_RECORDER);
                            break;

                        case "start_jiabei": // 等待加倍阶段有倒计时
                            canNext = false;
                            TableCallStartJiabeiPackage gameBeginPackage = tMsgBody.registerObj as TableCallStartJiabeiPackage;
                            Table.TableCallStartJiabei startJiabei = gameBeginPackage.result;
                            StartCoroutine(StartJiabeiHandler(startJiabei));
                            break;

                        case "card":
                            canNext = false;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.isMyOutTurn = false;
                            TableCallCardPackage packageCard = tMsgBody.registerObj as TableCallCardPackage;
                            Table.TableCallCard callCard = packageCard.result;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.ccrc = callCard.stat.ccrc;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId = callCard.topCardTypeId;
                            int localTopBombType = ConverServerBombTypeToLocal(callCard.topBombTypeId);
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound =
                                callCard.stat.topseat == callCard.stat.nowop || callCard.stat.topseat == 0;

                            SetOperatingBtnAboveHandcard(callCard.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId);

                            // 在没有进行后续过程处理以前，手牌数量
                            int outCardCount = 0;
                            if (callCard.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId)
                            {
                                if (callCard.handCards.Count == 0)
                                {
                                    SetOperatingBtnAboveHandcard(false);
                                }
                                mycards = callCard.handCards;
                                DDZSuperGuanEggCardHelper.ConvertServerCardNumToLocal(mycards);
                                outCardCount = mycards.Count;
                                myoperaCom.ClearOutCards();
                                if (_isHandCardsVertical)
                                {
                                    if (myVerticalSelectCardList.Count > 0)
                                    {
                                        myVerticalSelectCardList[0].transform.parent.parent.gameObject.SetActiveEx(false);
                                        myoperaCom.OutCardsHandler(callCard.cards, myVerticalCardsList, _cardPrefab_M, MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId, localTopBombType, true, issvr: callCard.issvr);
                                        ClearVerticalSelectCards();
                                    }
                                    else
                                    {
                                        OutCardsByServer(callCard, localTopBombType);
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < mycardslist.Count; i++)
                                    {
                                        if (mycardslist[i].IsSelecting())
                                        {
                                            mycardslist[i].gameObject.SetActiveEx(false);
                                        }
                                    }
                                    myoperaCom.OutCardsHandler(callCard.cards, mycardslist, _cardPrefab_M, MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId, localTopBombType, false, issvr: callCard.issvr);
                                }
                                selectDiverseOutCard.gameObject.SetActiveEx(false);
                                myoperaCom.ShowLastCardsVoice(mycards.Count);

                                bottomCom.SetImgCantAffordState(false);

                                EventCenter.Instance.SendEvent(EventEnum.CANCEL_ACHIEVSAPSTEP6);

                                if (callCard.completeRank == 1)//头游
                                {
                                    myoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touYouAniNode);
                                    OnTouyou();
                                }
                                else
                                {
                                    myoperaCom.DisplayYouPic(callCard.completeRank);
                                    SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetYouVoiceName(
                                        MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender, callCard.completeRank));
                                }
                            }
                            else if (callCard.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId)
                            {
                                leftoperaCom.ClearOutCards();
                                //注意顺序，出牌包含理牌
                                leftoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M, MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId,
                                    localTopBombType);
                                leftoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeLeftNormalScreen);
                                tipCom.leftSeatCard = callCard.handCards.Count;
                                outCardCount = tipCom.leftSeatCard;
                                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                                Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();
                                for (int i = 0; i < callCard.outCards.Count; i++)
                                {
                                    List<CardInfo> listCardInfo = CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[i]);
                                    Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Add(listCardInfo);
                                }
                                if (callCard.completeRank == 1)//头游
                                {
                                    leftoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touYouAniNode);
                                    OnTouyou();
                                }
                                else
                                {
                                    leftoperaCom.DisplayYouPic(callCard.completeRank);
                                    SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetYouVoiceName(
                                        MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender, callCard.completeRank));
                                }
                            }
                            else if (callCard.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId)
                            {
                                rightoperaCom.ClearOutCards();
                                rightoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M, MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId,
                                    localTopBombType);
                                rightoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeRightNormalScreen);
                                tipCom.rightSeatCard = callCard.handCards.Count;
                                outCardCount = tipCom.rightSeatCard;
                                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                                Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();
                                for (int i = 0; i < callCard.outCards.Count; i++)
                                {
                                    List<CardInfo> listCardInfo = CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[i]);
                                    Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Add(listCardInfo);
                                }
                                if (callCard.completeRank == 1)//头游
                                {
                                    rightoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touYouAniNode);
                                    OnTouyou();
                                }
                                else
                                {
                                    rightoperaCom.DisplayYouPic(callCard.completeRank);
                                    SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetYouVoiceName(
                                        MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender, callCard.completeRank));
                                }
                            }
                            else if (callCard.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId)
                            {
                                oppositeoperaCom.ClearOutCards();
                                oppositeoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M, MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId,
                                    localTopBombType);
                                oppositeoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeOpNormalScreen);
                                tipCom.oppositeSeatCard = callCard.handCards.Count;
                                outCardCount = tipCom.oppositeSeatCard;
                                oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
                                Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Clear();
                                for (int i = 0; i < callCard.outCards.Count; i++)
                                {
                                    List<CardInfo> listCardInfo = CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[i]);
                                    Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Add(listCardInfo);
                                }
                                if (callCard.completeRank == 1)//头游
                                {
                                    oppositeoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touYouAniNode);
                                    OnTouyou();
                                }
                                else
                                {
                                    oppositeoperaCom.DisplayYouPic(callCard.completeRank);
                                    SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetYouVoiceName(
                                        MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender, callCard.completeRank));
                                }
                                if (callCard.teamUserCards != null && callCard.teamUserCards.Count > 0)
                                {
                                    _lockCardsGroupList = new List<SuperGuanEggLockCardsGroup>();
                                    unLockCards = callCard.teamUserCards;
                                    myVerticalSelectCardList.Clear();
                                    DestroyAllMyCards();
                                    SetCardList(GetHandCardsRoot(), mycardslist, false);
                                    ResetMyCards(myCardsTran);
                                    _teamCardTip.SetActiveEx(true);
                                    autoLipai.interactable = false;
                                    _liPaiCom.SetSuoGray(false);
                                }
                            }

                            if (outCardCount <= 10 && outCardCount > 0)
                            {
                                SoundMgr.Instance.PlayBGAudio("bgm_table_left2");//BGM
                            }

                            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId >= 13 && callCard.cards.Count > 0)
                            {
                                //界面延时做倍率动画
                                if (callCard.completeList.Count == 0 || callCard.completeRank == 1)
                                {
                                    float fx = 1.2f;
                                    MonoSingleton<DDZSuperGuanEggManager>.Instance.multi = _multiBefore + callCard.stat.bombMulti;
                                    GameCommon.DelayExecute(fx, (object[] obj) =>
                                      {
                                          bottomCom.SetBrightMultipleAni(callCard.cardMulti.ToString(), MonoSingleton<DDZSuperGuanEggManager>.Instance.multi);
                                      }, null);
                                }
                            }

                            //修改我的牌记录器
                            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = callCard.myCardNote;
                            EventCenter.Instance.SendEvent(EventEnum.UPDATE_CARD_RECORDER);
                            canNext = true;
                            break;

                        case "game_win":
                            break;

                        case "rb": // 托管
                            TableCallRbPackage packageRb = tMsgBody.registerObj as TableCallRbPackage;
                            Table.TableCallRobot gorb = packageRb.result;

                            bool mineOpen = gorb.robots[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId - 1].ToString().ToLower() == "true";
                            MonoSingleton<DDZSuperGuanEggManager>.Instance._isTuoGuan = mineOpen;
                            TuoguanStateSet(mineOpen);
                            myPlayerHead.ChangeAiHeadShow(mineOpen);

                            bool leftOpen = gorb.robots[MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId - 1].ToString().ToLower() == "true";
                            leftPlayerHead.ChangeAiHeadShow(leftOpen);

                            bool rightOpen = gorb.robots[MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId - 1].ToString().ToLower() == "true";
                            rightPlayerHead.ChangeAiHeadShow(rightOpen);

                            bool oppositeOpen = gorb.robots[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId - 1].ToString().ToLower() == "true";
                            oppositePlayerHead.ChangeAiHeadShow(oppositeOpen);

                            canNext = true;
                            break;
                        case "super_guandan_lock_cards_info":
                            TableCallSuperGuanEggLockCardInfoPackage callNeedLockInfo =
                                tMsgBody.registerObj as TableCallSuperGuanEggLockCardInfoPackage;
                            Table.TableCallSuperGuanEggLockCardInfoResult packageLockCardInfo = callNeedLockInfo.result;
                            _lockCardsGroupList = packageLockCardInfo.lockCardsGroups;
                            unLockCards = packageLockCardInfo.unlockCards;
                            myVerticalSelectCardList.Clear();
                            DestroyAllMyCards();
                            SetCardList(GetHandCardsRoot(), mycardslist, false);
                            ResetMyCards(myCardsTran);
                            _liPaiCom.SetSuoPaiVisible(true);
                            UpdateTongHuaTipData();
                            break;
                        default:
                            canNext = true;
                            break;
                    }
                }
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            MonoSingleton<DDZSuperGuanEggManager>.Instance.inTable = true;
            SoundMgr.Instance.PlayBGAudio("bgm_hall"); // BGM
            if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable)
            {
                EventCenter.Instance.SendEvent(EventEnum.CLOSE_COMMON_LOADING);
            }
            _cardPrefab = null;
            _cardHandPrefab = null;
            _cardHandGroupPrefab = null;
            _cardPrefab_M = null;
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                Destroy(myCardsTran.GetChild(i).gameObject);
            }
            mycardslist.Clear();

            MonoSingleton<DDZSuperGuanEggManager>.Instance.inQuene = false;
            MonoSingleton<DDZSuperGuanEggManager>.Instance.inTable = false;

            QSequenceMgr.Instance.OnDestroy();
        }

        /// <summary>
        /// 清除一些弹出窗口
        /// </summary>
        private void ClearWinds()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>();//充值弹窗
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>();//个人信息
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();//观看有奖励时出现的魔表
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>();//提示赠送魔表
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();

            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>();
        }

        private void ClearDatas()
        {
            MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId = 0;
            MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId = 0;
            MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId = 0;
            MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId = 0;
            MonoSingleton<DDZSuperGuanEggManager>.Instance.calledGrab = false;
            MonoSingleton<DDZSuperGuanEggManager>.Instance.called = 0;
            MonoSingleton<DDZSuperGuanEggManager>.Instance.canShowDesignationAni = true;

            myoperaCom.ResetOrderPic();
            oppositeoperaCom.ResetOrderPic();
            leftoperaCom.ResetOrderPic();
            rightoperaCom.ResetOrderPic();
            _teamCardTip.SetActiveEx(false);
            multiLock.SetActiveEx(false);
            DestroyAllMyCards();
        }

        private void Reconnect2Lobby_Handler()
        {
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo == null)
            {
                return;
            }
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
        }

        private IEnumerator TableinfoHandler(Table.TableInfo _tableInfo)
        {
            // 设定头像座位信息
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId].uid > 0)
            {
                rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId],
                    rightPlayerHead.transform.parent,
                    rightPlayerHead.transform.localPosition,
                    false);
            }
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId].uid > 0)
            {
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId],
                    leftPlayerHead.transform.parent,
                    leftPlayerHead.transform.localPosition,
                    false);
            }

            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId].uid > 0)
            {
                oppositePlayerHead.SetPlayerNormalInfo(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId],
                    oppositePlayerHead.transform.parent,
                    oppositePlayerHead.transform.localPosition,
                    false);
            }

            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                // 隐藏我的全部牌
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();

            Debug.Log("state=========>>" + MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state);

            switch (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state)
            {
                case 10: // 叫分阶段重连
                    break;
                case 20:
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.inGame = true;
                    _isCanClickTongHua = true;
                    _isSuoCanClick = true;
                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.myCardNote;
                    EventCenter.Instance.SendEvent(EventEnum.UPDATE_CARD_RECORDER);

                    MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topCardTypeId;
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards = _tableInfo.stat.topcard;
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topseat == 0 ||
                                                                                MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topseat ==
                                                                                MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop;
                    // 各个头像 state 变化
                    myoperaCom.UpdateState(30);
                    leftoperaCom.UpdateState(30);
                    rightoperaCom.UpdateState(30);
                    oppositeoperaCom.UpdateState(30);
                    topCom.UpdateState(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state, null);
                    tipCom.UpdateState(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state);

                    // 重连恢复手牌
                    mycards = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId].card;
                    if (_tableInfo.isReconnect == false || mycards.Count != 0)
                    {
                        DDZSuperGuanEggCardHelper.ConvertServerCardNumToLocal(mycards);
                        SetCardList(myCardsTran, mycardslist, true);
                        UpdateTongHuaTipData();
                        ResetMyCards(myCardsTran);
                        yield return null;
                    }

                    MonoSingleton<DDZSuperGuanEggManager>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;
                    myoperaCom.UpdateByTableSeat(
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId],
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId],
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId],
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    oppositeoperaCom.UpdateByTableSeat(
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId],
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state, _cardPrefab_M);

                    //处理托管
                    bool isTuoGuan = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId].robot == 1;
                    MonoSingleton<DDZSuperGuanEggManager>.Instance._isTuoGuan = isTuoGuan;
                    TuoguanStateSet(isTuoGuan);

                    tipCom.leftSeatCard = MonoSingleton<DDZSuperGuanEggManager>.Instance
                            .tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = MonoSingleton<DDZSuperGuanEggManager>.Instance
                        .tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId].card.Count;
                    tipCom.oppositeSeatCard = MonoSingleton<DDZSuperGuanEggManager>.Instance
                        .tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId].card.Count;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                    oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);

                    if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop ==
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId&&
                        !MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound)
                    {
                        yield return RefreshTipsData();//更新智能理牌数据
                    }
                    bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat, _tableInfo.config.basemulti, "");
                    break;
                case 99:
                    topCom.UpdateState(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state, null);
                    tipCom.UpdateState(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state);
                    break;
            }
            canNext = true;
        }

        private IEnumerator StartJiabeiHandler(Table.TableCallStartJiabei startJiabei)
        {
            yield return new WaitForSeconds(0.5f);
            myoperaCom.OpreateStartJiabei(startJiabei.optime);
            leftoperaCom.OpreateAll(startJiabei.optime);
            rightoperaCom.OpreateAll(startJiabei.optime);
            oppositeoperaCom.OpreateAll(startJiabei.optime);
            canNext = true;
        }

        private IEnumerator NextHandler(Table.TableCallNext callNext)
        {
            // 标记当前轮数
            MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound =
                callNext.stat.topseat == callNext.stat.nowop || callNext.stat.topseat == 0;
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound)
            {
                Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
                if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow)
                {
                    topCom.cardMakerCom.ResetCardMaker();
                }
            }
            nextTime = 0;
            // 重新播放闹钟
            if (callNext.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId)
            {
                SetOperatingBtnAboveHandcard(true);
                nextTime = callNext.opTime;
            }
            else
            {
                nextTime = callNext.seenTime;
            }

            // 出牌提示
            if (callNext.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId)
            {
                MonoSingleton<DDZSuperGuanEggManager>.Instance.isMyOutTurn = true;
                tipIndex = 0;
                // 局部操作
                TempSetOpTime = DateTime.Now;
                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound, nextTime, MonoSingleton<DDZSuperGuanEggManager>.Instance.canCatchCardsServer);
                }
                else
                {
                    if (MonoSingleton<DDZSuperGuanEggManager>.Instance.canCatchCardsServer == 1)
                    {
                        yield return RefreshTipsData();
                    }
                    myoperaCom.ClearOutCards(); // 提示和出牌操作之前清空牌桌
                    myoperaCom.OpreateNextCard(MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound, nextTime, MonoSingleton<DDZSuperGuanEggManager>.Instance.canCatchCardsServer);
                }
                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.canCatchCardsServer == 0)
                {
                    bottomCom.SetImgCantAffordState(true);
                }
                if (callNext.isJiefeng)//并且是解封状态
                {
                    myoperaCom.ShowJiefengAni(_jiefengEffectPrefab);
                }
            }
            else if (callNext.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId)
            {
                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OpreateAll(nextTime);
                }
                if (callNext.isJiefeng)
                {
                    leftoperaCom.ShowJiefengAni(_jiefengEffectPrefab);
                }

            }
            else if (callNext.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId)
            {
                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OpreateAll(nextTime);
                }
                if (callNext.isJiefeng)
                {
                    rightoperaCom.ShowJiefengAni(_jiefengEffectPrefab);
                }
            }
            else if (callNext.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId)
            {
                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    rightoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    oppositeoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    oppositeoperaCom.ClearOutCards();
                    oppositeoperaCom.OpreateAll(nextTime);
                }
                if (callNext.isJiefeng)
                {
                    oppositeoperaCom.ShowJiefengAni(_jiefengEffectPrefab);
                }
            }

            canNext = true;
        }

        private IEnumerator GameWinHandler()
        {
            ClearWinds();
            bottomCom.UpdateState(199, null);
            topCom.ForShowJiesuan();
            SetLipaiBtnState(true);
            MonoSingleton<DDZSuperGuanEggManager>.Instance._isTuoGuan = false;
            TuoguanStateSet(false);
            var seatids = MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData.cards;
            // 显示各自winAction
            var mycards = seatids[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId - 1];
            if (mycards != null && mycards.Count > 0)
            {
                myoperaCom.ClearOutCards();
                if (_isHandCardsVertical)
                {
                    SetOperatingBtnAboveHandcard(false);
                    HandleJiesuo(true);
                    HandleAutoSortCancel(true);
                    yield return null;
                    myoperaCom.OutCardsHandler(mycards, myVerticalCardsList, _cardPrefab_M, 0, 0, true, true, 1);
                }
                else
                {
                    myoperaCom.OutCardsHandler(mycards, mycardslist, _cardPrefab_M, 0, 0, false, true, 1);
                }
            }
            else//我是头游
            {
                GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos, 2f, false);
            }
            var rightcards = seatids[MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId - 1];
            if (rightcards != null && rightcards.Count > 0)
            {
                rightoperaCom.ClearOutCards();
                rightoperaCom.OutCardsHandler(rightcards, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos, 2f, false);
            }
            var leftcards = seatids[MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId - 1];
            if (leftcards != null && leftcards.Count > 0)
            {
                leftoperaCom.ClearOutCards();
                leftoperaCom.OutCardsHandler(leftcards, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos, 2f, false);
            }
            var oppositecards = seatids[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId - 1];
            if (oppositecards != null && oppositecards.Count > 0)
            {
                oppositeoperaCom.ClearOutCards();
                oppositeoperaCom.OutCardsHandler(oppositecards, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", oppositePlayerHead.fxHeadUiPos, 2f, false);
            }

            // 禁用掉点击头像
            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            oppositePlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);
            SoundMgr.Instance.MuteBGInTime(6f);
            SoundMgr.Instance.PlayBGAudio("bgm_table");

            SoundMgr.Instance.PlayVoice((MonoSingleton<DDZSuperGuanEggManager>.Instance.selfIsWin) ? "victory" : "failure");

            yield return new WaitForSeconds(1f);
            //播放泥头车效果
            float playNaTouCheTime = 0;
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData.stat.topCardTypeId == 14)
            {
                playNaTouCheTime = 1.5f;
            }
            yield return new WaitForSeconds(playNaTouCheTime);

            //中奖特效播放等待
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                yield return new WaitForSeconds(1.5f);
            }

            float playChunTianTime = MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData.stat.chuntian > 1 ?
                                                  1.1f :
                                                  0.6f;
            yield return new WaitForSeconds(playChunTianTime);

            GameObject winEffect = null;
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.selfIsWin)
            {
                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData.winType == 0)//0:正常，1：单上 2：双上
                {
                    winEffect = bbEffectDict[GuideUITableSuperGuanEgg.SHUANGSHANG_PREFAB];
                    winEffect.SetActiveEx(true);
                }
                else if (MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData.winType == 1)
                {
                    winEffect = bbEffectDict[GuideUITableSuperGuanEgg.DANSHANG_PREFAB];
                    winEffect.SetActiveEx(true);
                }
                yield return new WaitForSeconds(2);
                if (winEffect)
                {
                    winEffect.SetActiveEx(false);
                }
            }
            DDZSuperGuanEggJiesuanMgr.Instance.ParseMsgGameWin();
            canNext = true;

            //解锁牌都置灰
            _teamCardTip.SetActiveEx(false);
            DestroyAllMyCards();

            //清空当前牌数据的选择状态
            _liPaiCom.SetBtnColorGameWin();
        }

        private void ResetMyCards(Transform ptrans)
        {
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (mycardslist[i].gameObject.activeSelf)
                {
                    mycardslist[i].GetComponent<SuperGuanEggCardEndgameClickable>().SetCardGray(false);
                }
            }
        }

        private void SetCardList(Transform ptrans, List<SuperGuanEggCardEndgameClickable> savelist, bool initShow = true)
        {
            if (_cardHandGroupPrefab == null)
            {
                return;
            }

            savelist.Clear();
            SuperGuanEggCardEndgameClickable curClickable;
            Dictionary<int, int> suoDict = new Dictionary<int, int>();
            Dictionary<int, int> suoPaiDict = new Dictionary<int, int>();
            List<List<EggCardInfo>> lockedNormalCardsGroup = new List<List<EggCardInfo>>();

            if (_lockCardsGroupList.Count > 0)
            {
                for (int j = 0; j < _lockCardsGroupList.Count; j++)
                {
                    List<EggCardInfo> cardGroup = new List<EggCardInfo>();
                    for (int i = 0; i < _lockCardsGroupList[j].lockCards.Count; i++)
                    {
                        cardGroup.Add(new EggCardInfo(_lockCardsGroupList[j].lockCards[i], MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, false));
                    }
                    lockedNormalCardsGroup.Add(cardGroup);
                    if (_lockCardsGroupList[j].lockId > 20000)
                    {
                        suoPaiDict.Add(j, _lockCardsGroupList[j].lockId);
                    }
                    else
                    {
                        suoDict.Add(j, _lockCardsGroupList[j].lockId);
                    }
                }
            }

            if (_isHandCardsVertical)
            {
                DDZSuperGuanEggCardHelper.ConvertServerCardNumToLocal(unLockCards);//转本地服务器数字
                List<EggCardInfo> sortedCards = new List<EggCardInfo>();//默认非锁的所有牌排序，当没有自动理牌组时
                //根据当前服务器发的牌（转本地） 产生非锁牌排序结果
                for (int i = 0; i < unLockCards.Count; i++)
                {
                    sortedCards.Add(new EggCardInfo(unLockCards[i], MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, false));
                }
                sortedCards = CardCommon.GetEggCardListSorted(sortedCards);
                UpdateAutoSortBtnState(sortedCards);
                //根据排序结果 理牌组合 对牌进行排序
                List<List<EggCardInfo>> temp = DDZSuperGuanEggCardLiPaiHelper.SortCardGroup(sortedCards, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum);
                for (int i = 0; i < temp.Count; i++)
                {
                    lockedNormalCardsGroup.Add(temp[i]);//没有锁牌的时候，手牌加入普通排序的牌
                }

                myVerticalCardsList.Clear();
                for (int i = 0; i < myCardsVertical.childCount - 1; i++)//最后1个作为缓冲
                {
                    Transform child = myCardsVertical.GetChild(i);
                    child.transform.name = i.ToString();
                    if (i > lockedNormalCardsGroup.Count - 1)
                    {
                        child.gameObject.SetActiveEx(false);
                        continue;
                    }
                    bool hasSuoPai = suoPaiDict.ContainsKey(i);
                    bool hasSuo = suoDict.ContainsKey(i);
                    List<EggCardInfo> unLockCardList = lockedNormalCardsGroup[i];
                    int count = unLockCardList.Count;
                    int childCount = Mathf.CeilToInt(unLockCardList.Count / maxNumOfRow);//（非锁/每行5）/向上取整
                    for (int j = 0; j < childCount; j++)
                    {
                        Transform item = Instantiate(_cardHandGroupPrefab, child).transform;
                        item.gameObject.SetActiveEx(true);
                        item.LocalNormalize();
                        for (int k = 0; k < maxNumOfRow; k++)//竖版每组前maxNumOfRow=5张非锁牌
                        {
                            Transform card = item.GetChild(k).transform;
                            int n = j * (int)maxNumOfRow + k;
                            if (n < count)
                            {
                                card.gameObject.SetActiveEx(true);
                                curClickable = card.gameObject.TryAddComponent<SuperGuanEggCardEndgameClickable>();
                                if (!curClickable.GetComponent<EventTriggerListener>())
                                {
                                    EventTriggerListener listener = EventTriggerListener.GetListener(curClickable.gameObject);
                                    listener.onPointerDown += OnPointerDown_Handler;
                                    listener.onPointerUp += OnPointerUp_Handler;
                                    listener.onPointerEnter += OnPointerEnter_Handler;
                                }
                                curClickable.SetCardInfoByNum(unLockCardList[n].ServerNum, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, initShow);
                                curClickable.SetSelected(false, false);
                                curClickable.SetSelecting(false);
                                myVerticalCardsList.Add(curClickable);
                            }
                            else
                            {
                                card.gameObject.SetActiveEx(false);
                            }
                        }
                    }

                    List<int> tempCards = new List<int>();//构建锁牌组
                    for (int j = 0; j < unLockCardList.Count; j++)
                    {
                        tempCards.Add(unLockCardList[j].ServerNum);
                    }
                    int bombNum = 0, cardTypeId = 0;
                    int cardType = DDZSuperGuanEggCardHelper.GetCardType(tempCards, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out bombNum);
                    if (cardType == 13)
                    {
                        int cardTypeNum = 0;
                        cardTypeId = DDZSuperGuanEggCardHelper.GetBombType(tempCards, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out cardTypeNum, bombNum);
                        Transform itemSuo = Instantiate(suo_zha.gameObject, child).transform;
                        itemSuo.Find("zha_txt").GetComponent<Text>().text = GetZhaString(cardTypeId);
                        itemSuo.GetComponent<RectTransform>().anchoredPosition = new Vector2(8, 6);
                        if (childCount == 1)
                        {
                            itemSuo.GetComponent<RectTransform>().sizeDelta = new Vector2(120, 32f);
                        }
                        else if (childCount == 2)
                        {
                            itemSuo.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 32f);
                        }
                        else if (childCount == 3)
                        {
                            itemSuo.GetComponent<RectTransform>().sizeDelta = new Vector2(280, 32f);
                        }
                        itemSuo.Find("suo").gameObject.SetActiveEx(hasSuo || hasSuoPai);
                        itemSuo.gameObject.SetActive(true);
                    }

                    if (hasSuo)//枚举已自动扫描过优先级
                    {
                        child.transform.name = suoDict[i].ToString();
                        if (cardType != 13)
                        {
                            Transform itemSuo = Instantiate(suo_paixing.gameObject, child).transform;
                            itemSuo.Find("paixing_txt").GetComponent<Text>().text = GetPaixingString(cardType);
                            itemSuo.GetComponent<RectTransform>().anchoredPosition = new Vector2(8, 6);
                            if (childCount == 1)
                            {
                                itemSuo.GetComponent<RectTransform>().sizeDelta = new Vector2(120, 32f);
                            }
                            else if (childCount == 2)
                            {
                                itemSuo.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 32f);
                            }
                            else if (childCount == 3)
                            {
                                itemSuo.GetComponent<RectTransform>().sizeDelta = new Vector2(280, 32f);
                            }
                            itemSuo.Find("suo").gameObject.SetActiveEx(true);
                            itemSuo.gameObject.SetActiveEx(true);
                        }
                    }

                    if (hasSuoPai)
                    {
                        child.transform.name = suoPaiDict[i].ToString();
                        if (cardType != 13)
                        {
                            Transform itemSuo = Instantiate(suo_paixing.gameObject, child).transform;
                            itemSuo.Find("paixing_txt").GetComponent<Text>().text = GetPaixingString(cardType);
                            itemSuo.GetComponent<RectTransform>().anchoredPosition = new Vector2(8, 6);
                            if (childCount == 1)
                            {
                                itemSuo.GetComponent<RectTransform>().sizeDelta = new Vector2(120, 32f);
                            }
                            else if (childCount == 2)
                            {
                                itemSuo.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 32f);
                            }
                            else if (childCount == 3)
                            {
                                itemSuo.GetComponent<RectTransform>().sizeDelta = new Vector2(280, 32f);
                            }
                            itemSuo.Find("suo").gameObject.SetActiveEx(true);
                            itemSuo.gameObject.SetActiveEx(true);
                        }
                    }
                }
                SetVerticalCardsTransChildVisible();
                SetVerticalCardsGroupSpacing();
                return;
            }

            //横版

            DDZSuperGuanEggCardHelper.ConvertServerCardNumToLocal(unLockCards);//转本地服务器数字
            List<EggCardInfo> sortedCards2 = new List<EggCardInfo>();//默认非锁的所有牌排序，当没有自动理牌组时
            //根据当前服务器发的牌（转本地） 产生非锁牌排序结果
            for (int i = 0; i < unLockCards.Count; i++)
            {
                sortedCards2.Add(new EggCardInfo(unLockCards[i], MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, false));
            }
            sortedCards2 = CardCommon.GetEggCardListSorted(sortedCards2);
            UpdateAutoSortBtnState(sortedCards2);
            //根据排序结果 理牌组合 对牌进行排序
            List<List<EggCardInfo>> temp2 = DDZSuperGuanEggCardLiPaiHelper.SortCardGroup(sortedCards2, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum);
            for (int i = 0; i < temp2.Count; i++)
            {
                lockedNormalCardsGroup.Add(temp2[i]);//没有锁牌的时候，手牌加入普通排序的牌
            }

            int cardIndex = 0;
            for (int i = 0; i < lockedNormalCardsGroup.Count; i++)
            {
                List<EggCardInfo> cardsPrefabList = lockedNormalCardsGroup[i];
                bool hasSuoPai = suoPaiDict.ContainsKey(i);
                bool hasSuo = suoDict.ContainsKey(i);

                Transform item = Instantiate(myCardGroup_heng, ptrans);
                for (int j = 0; j < cardsPrefabList.Count; j++)
                {
                    //对每一张设置可点击和显示图片
                    Transform tempCardPrefab = Instantiate(_cardPrefab, item).transform;
                    tempCardPrefab.LocalNormalize();
                    curClickable = tempCardPrefab.gameObject.TryAddComponent<SuperGuanEggCardEndgameClickable>();
                    curClickable.transform.Find("Panel").SetTransActive(false);
                    if (!curClickable.GetComponent<EventTriggerListener>())
                    {
                        EventTriggerListener listener = EventTriggerListener.GetListener(curClickable.gameObject);
                        listener.onPointerDown += OnPointerDown_Handler;
                        listener.onPointerUp += OnPointerUp_Handler;
                        listener.onPointerEnter += OnPointerEnter_Handler;
                    }
                    savelist.Add(curClickable);
                    curClickable.SetCardInfoByNum(cardsPrefabList[j].ServerNum, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, initShow);
                    curClickable.gameObject.SetActive(true);
                    curClickable.ResetLocalPosition();
                    curClickable.SetSelected(false, false);
                    curClickable.transform.Find("Panel").SetTransActive(true);
                    cardIndex++;
                }
                item.gameObject.SetActiveEx(true);
                item.transform.name = i.ToString();
                List<int> tempCards = new List<int>();
                for (int j = 0; j < cardsPrefabList.Count; j++)
                {
                    tempCards.Add(cardsPrefabList[j].ServerNum);
                }
                int bombNum = 0, cardTypeId = 0;
                int cardType = DDZSuperGuanEggCardHelper.GetCardType(tempCards, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out bombNum);
                if (cardType == 13 || cardType == 14)
                {
                    Transform itemSuo = Instantiate(suo_zha.gameObject, item).transform;
                    if (cardType == 13)
                    {
                        int cardTypeNum = 0;
                        cardTypeId = DDZSuperGuanEggCardHelper.GetBombType(tempCards, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out cardTypeNum, bombNum);
                        itemSuo.Find("zha_txt").GetComponent<Text>().text = GetZhaString(cardTypeId);
                    }
                    else if (cardType == 14)
                    {
                        itemSuo.Find("zha_txt").GetComponent<Text>().text = "天王炸";
                    }
                    itemSuo.GetComponent<RectTransform>().anchoredPosition = new Vector2(8f, 0);
                    itemSuo.GetComponent<RectTransform>().sizeDelta = new Vector2(78f + 66 * (cardsPrefabList.Count - 1), 32f);
                    itemSuo.Find("suo").gameObject.SetActiveEx(hasSuoPai || hasSuo);
                    itemSuo.gameObject.SetActive(true);
                }
                //锁牌显示提示放在炸弹提示下方，级别靠前
                if (hasSuo)//枚举已自动扫描过优先级
                {
                    item.transform.name = suoDict[i].ToString();//设置锁的级别
                    if (cardType != 13 && cardType != 14)
                    {
                        Transform itemSuo = Instantiate(suo_paixing.gameObject, item).transform;
                        itemSuo.Find("paixing_txt").GetComponent<Text>().text = GetPaixingString(cardType);
                        itemSuo.GetComponent<RectTransform>().anchoredPosition = new Vector2(8f, 0);
                        //锁显示的大小
                        itemSuo.GetComponent<RectTransform>().sizeDelta = new Vector2(78f + 66 * (cardsPrefabList.Count - 1), 32f);
                        itemSuo.Find("suo").gameObject.SetActiveEx(true);
                        itemSuo.gameObject.SetActiveEx(true);
                    }
                }
                if (hasSuoPai)
                {
                    item.transform.name = suoPaiDict[i].ToString();//设置锁的级别
                    if (cardType != 13 && cardType != 14)
                    {
                        Transform itemSuo = Instantiate(suo_paixing.gameObject, item).transform;
                        itemSuo.Find("paixing_txt").GetComponent<Text>().text = GetPaixingString(cardType);
                        itemSuo.GetComponent<RectTransform>().anchoredPosition = new Vector2(8, 0);
                        itemSuo.GetComponent<RectTransform>().sizeDelta = new Vector2(78f + 66 * (cardsPrefabList.Count - 1), 32f);
                        itemSuo.Find("suo").gameObject.SetActiveEx(true);
                        itemSuo.gameObject.SetActiveEx(true);
                    }
                }
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(ptrans.GetComponent<RectTransform>());
        }

        private string GetZhaString(int bombType)
        {
            string zhaString = "";
            if (bombType == 3)
            {
                zhaString = "同花顺";
            }
            else if (bombType == 1)
            {
                zhaString = "炸弹";
            }
            else if (bombType == 2)
            {
                zhaString = "五星炸";
            }
            else if (bombType == 4)
            {
                zhaString = "六星炸";
            }
            else if (bombType == 5)
            {
                zhaString = "七星炸";
            }
            else if (bombType == 6)
            {
                zhaString = "八星炸";
            }
            else if (bombType == 7)
            {
                zhaString = "九星炸";
            }
            else if (bombType == 8)
            {
                zhaString = "十星炸";
            }
            else if (bombType == 9)
            {
                zhaString = "十一星炸";
            }
            else if (bombType == 10)
            {
                zhaString = "十二星炸";
            }
            return zhaString;
        }

        private string GetPaixingString(int cardType)
        {
            string paixingString = "";
            if (cardType == 1)
            {
                paixingString = "单牌";
            }
            else if (cardType == 2)
            {
                paixingString = "对子";
            }
            else if (cardType == 3)
            {
                paixingString = "三张";
            }
            else if (cardType == 5)
            {
                paixingString = "三带二";
            }
            else if (cardType == 6)
            {
                paixingString = "顺子";
            }
            else if (cardType == 7)
            {
                paixingString = "连对";
            }
            else if (cardType == 8)
            {
                paixingString = "钢板";
            }
            return paixingString;
        }

        public List<GameObject> guideSelectCards = new List<GameObject>();

        public void SetGuideSelectCards(object param)
        {
            guideSelectCards = param as List<GameObject>;
        }

        /// <summary>
        /// 紧急出牌按下
        /// </summary>
        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            GameCommon.ColorDebug("tester say 点击事件======>>" + go.GetComponent<SuperGuanEggCardEndgameClickable>().cardnum.ToString());
            if (tuoguan)
            {
                return;
            }
            if (_isHandCardsVertical)
            {
                if (_isVerticalSelectingCardsStart || _isVerticalCancelSelectingCardsStart)
                {
                    return;
                }
                SuperGuanEggCardEndgameClickable curClickable = go.GetComponent<SuperGuanEggCardEndgameClickable>();
                Transform itemParent = curClickable.gameObject.transform.parent.parent;
                int childCount = itemParent.childCount;
                bool isSuoPai = IsSuoPaiParent(itemParent);
                bool isAutoSort = IsAutoSortParent(itemParent);
                bool isSuo = isSuoPai || isAutoSort;
                if (!curClickable.IsSelecting())
                {
                    SetOperatingBtnAboveHandcard(false);

                    leftoperaCom.SetDisplayParent(_isWideScreen ? _operatingOldParent : _lowOrderOpeLeftNormalScreen);
                    rightoperaCom.SetDisplayParent(_isWideScreen ? _operatingOldParent : _lowOrderOpeRightNormalScreen);
                    oppositeoperaCom.SetDisplayParent(_isWideScreen ? _operatingOldParent : _lowOrderOpeOpNormalScreen);
                }


                if (curClickable.IsSelecting() && myVerticalSelectCardList.IndexOf(curClickable) != -1 && !isSuo)//取消选牌
                {
                    _isVerticalCancelSelectingCardsStart = true;
                    curClickable.SetSelecting(false);
                    myVerticalSelectCardList.Remove(curClickable);
                }
                else if (!curClickable.IsSelecting() && myVerticalSelectCardList.IndexOf(curClickable) == -1 && !isSuo)//开始选牌
                {
                    if (IsSuoPaiSelecting())//开启新的选牌，要先把上次的选牌清空
                    {
                        ClearVerticalSelectCards();
                    }
                    _isReadySendSuoPai = false;
                    _isVerticalSelectingCardsStart = true;
                    curClickable.SetSelecting(true);
                    myVerticalSelectCardList.Add(curClickable);
                    if (!_liPaiCom.IsSuoPaiBtnVisible)
                    {
                        _liPaiCom.SetSuoPaiVisible(true);
                    }
                }
                if (isSuo)//锁牌点击
                {
                    if (curClickable.IsSelecting() && myVerticalSelectCardList.IndexOf(curClickable) != -1)//取消选牌
                    {
                        for (int i = 0; i < childCount; i++)
                        {
                            Transform child = itemParent.GetChild(i);
                            if (child != null && child.gameObject.activeSelf && child.name.IndexOf("suo") == -1)//非手牌锁牌（自动理牌除外）
                            {
                                for (int k = 0; k < maxNumOfRow; k++)
                                {
                                    Transform card = child.GetChild(k);
                                    if (card != null && card.gameObject.activeSelf)
                                    {
                                        SuperGuanEggCardEndgameClickable cardItem = card.GetComponent<SuperGuanEggCardEndgameClickable>();
                                        if (cardItem != null)
                                        {
                                            cardItem.SetSelecting(false);
                                            myVerticalSelectCardList.Remove(cardItem);
                                        }
                                    }
                                }
                            }
                        }
                        //如果锁按钮是亮的，说明没锁牌，需要把理牌取消加上
                        if (_liPaiCom.IsSuoPaiBtnVisible && !isAutoSort)//非自动理牌才需要加回理牌取消
                        {
                            _liPaiCom.SetSuoPaiVisible(false);
                        }
                    }
                    else if (!curClickable.IsSelecting() && myVerticalSelectCardList.IndexOf(curClickable) == -1)//开始对其他锁牌操作
                    {
                        ClearVerticalSelectCards();
                        _isReadySendSuoPai = true;
                        for (int i = 0; i < childCount; i++)
                        {
                            Transform child = itemParent.GetChild(i);
                            if (child != null && child.gameObject.activeSelf && child.name.IndexOf("suo") == -1)//非手牌锁牌（自动理牌除外）
                            {
                                for (int k = 0; k < maxNumOfRow; k++)
                                {
                                    Transform card = child.GetChild(k);
                                    if (card != null && card.gameObject.activeSelf)
                                    {
                                        SuperGuanEggCardEndgameClickable cardItem = card.GetComponent<SuperGuanEggCardEndgameClickable>();
                                        if (cardItem != null)
                                        {
                                            cardItem.SetSelecting(true);
                                            myVerticalSelectCardList.Add(cardItem);
                                        }
                                    }
                                }
                            }
                        }
                        SetOperatingBtnAboveHandcard(true);
                        //如果理牌按钮取消是亮的，说明没取消理牌，需要把理牌加回去
                        if (_liPaiCom.IsSuoPaiBtnVisible && !isAutoSort)//非自动理牌才需要加回理牌取消
                        {
                            _liPaiCom.SetSuoPaiVisible(false);
                        }
                    }
                }

                int selectCount = 0;
                for (int i = 0; i < myVerticalCardsList.Count; i++)
                {
                    if (myVerticalCardsList[i].IsSelecting() && myVerticalCardsList[i].isActiveAndEnabled)
                    {
                        selectCount++;
                    }
                }
                EventCenter.Instance.SendEvent(EventEnum.DISPLAY_LPBUTTONS, selectCount);//出牌按钮
                return;
            }
            //横版
            idnexCards = go.GetComponent<SuperGuanEggCardEndgameClickable>();
            if (idnexCards.IsSelecting())
            {
                idnexCards.SetSelecting(false);
                idnexCards = null;
                return;
            }
            Transform tempTrans = idnexCards.gameObject.transform.parent;
            bool _isSuoPai = IsSuoPaiParent(tempTrans);
            bool _isAutoSort = IsAutoSortParent(tempTrans);
            if (_liPaiCom.IsSuoPaiBtnVisible & _isSuoPai)//锁牌和取消理牌同时显示时
            {
                _liPaiCom.SetSuoPaiVisible(false);
            }
            else
            {
                _liPaiCom.SetSuoPaiVisible(true);
            }
            //锁牌状态作特殊处理
            if (_isSuoPai || _isAutoSort)
            {
                for (int i = 0; i < tempTrans.childCount; i++)
                {
                    SuperGuanEggCardEndgameClickable item = tempTrans.GetChild(i).GetComponent<SuperGuanEggCardEndgameClickable>();
                    if (item != null)
                    {
                        item.SetSelecting(true);
                    }
                }
                idnexCards = null;
                endindexCards = null;
                return;
            }
            OnPointerEnter_Handler(go, eventData);
        }

        /// <summary>
        /// 紧急出牌滑动结束
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            if (tuoguan)
            {
                return;
            }

            SoundMgr.Instance.PlayVoice("click_cards");

            if (_isHandCardsVertical)
            {
                SoundMgr.Instance.PlayVoice("click_cards");
                SetOperatingBtnAboveHandcard(true);

                leftoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeLeftNormalScreen);
                rightoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeRightNormalScreen);
                oppositeoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeOpNormalScreen);


                if (_isVerticalSelectingCardsStart)
                {
                    _isVerticalSelectingCardsStart = false;
                }
                if (_isVerticalCancelSelectingCardsStart)
                {
                    _isVerticalCancelSelectingCardsStart = false;
                }
                if (GetIsNormalHandCardsSelect())
                {
                    _liPaiCom.SetSuoPaiVisible(true);
                }
                else if (_lockCardsGroupList.Count > 0)//当没有手牌锁牌时，不需要显示理牌取消
                {
                    _liPaiCom.SetSuoPaiVisible(false);
                }
                int selectCount = 0;
                for (int i = 0; i < myVerticalCardsList.Count; i++)
                {
                    if (myVerticalCardsList[i].IsSelecting() && myVerticalCardsList[i].isActiveAndEnabled)
                    {
                        selectCount++;
                    }
                }
                EventCenter.Instance.SendEvent(EventEnum.DISPLAY_LPBUTTONS, selectCount);//出牌按钮
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD_END, selectCount);
                _isVerticalSelectingCardsStart = false;
                return;
            }
            setSelectEndStat();
            EventCenter.Instance.SendEvent(EventEnum.CANCEL_EGG_CARDS_SELECT_STATUS);
        }

        /// <summary>
        /// 紧急出牌滑过
        /// </summary>
        /// <param name="eventData"></param>
        private void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
        {
            if (tuoguan)
            {
                return;
            }
            if (guideEvent.btnNodeList != null && guideEvent.btnNodeList.Contains(go.transform.Find("Panel/Front")))
            {
                if (_isHandCardsVertical)
                {
                    SuperGuanEggCardEndgameClickable curClickable = go.GetComponent<SuperGuanEggCardEndgameClickable>();
                    if (_isVerticalSelectingCardsStart && myVerticalSelectCardList.IndexOf(curClickable) == -1)
                    {
                        curClickable.SetSelecting(true);
                        myVerticalSelectCardList.Add(curClickable);
                    }
                    else if (_isVerticalCancelSelectingCardsStart && myVerticalSelectCardList.IndexOf(curClickable) != -1)
                    {
                        curClickable.SetSelecting(false);
                        myVerticalSelectCardList.Remove(curClickable);
                    }
                    int selectCount = 0;
                    for (int i = 0; i < myVerticalCardsList.Count; i++)
                    {
                        if (myVerticalCardsList[i].IsSelecting() && myVerticalCardsList[i].isActiveAndEnabled)
                        {
                            selectCount++;
                        }
                    }
                    EventCenter.Instance.SendEvent(EventEnum.DISPLAY_LPBUTTONS, selectCount);//出牌按钮
                    if (selectCount == guideEvent.btnNodeList.Count)
                    {
                        _isVerticalSelectingCardsStart = false;//取消选牌，自动结束滑动
                    }
                    return;
                }
                //紧急出牌按下的时候如果和出牌交界的时候不作响应
                if (idnexCards == null)
                {
                    return;
                }
                if (guideSelectCards.Contains(go) == false)
                {
                    return;
                }
                endindexCards = go.GetComponent<SuperGuanEggCardEndgameClickable>();
                setSelectStat();
            }
        }

        /// <summary>
        /// 设置选牌结束
        /// </summary>
        private void setSelectEndStat()
        {
            if (tuoguan)
            {
                return;
            }
            if (idnexCards == null || endindexCards == null)
            {
                return;
            }
            idnexCards = null;
            endindexCards = null;
        }

        /// <summary>
        /// 设置选择状态
        /// </summary>
        private void setSelectStat()
        {
            if (tuoguan)
            {
                return;
            }
            if (idnexCards == null || endindexCards == null)
            {
                return;
            }
            int idnexCardsid = mycardslist.IndexOf(idnexCards);
            int endCardsid = mycardslist.IndexOf(endindexCards);

            if (idnexCardsid > endCardsid)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= idnexCardsid && i >= endCardsid)
                    {
                        //紧急出牌做成滑动选牌
                        mycardslist[i].SetSelecting(true);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= idnexCardsid && i <= endCardsid)
                    {
                        //紧急出牌做成滑动选牌
                        mycardslist[i].SetSelecting(true);
                    }
                }
            }
        }

        /// <summary>
        /// 托管状态set
        /// </summary>
        /// <param name="state"></param>
        private void TuoguanStateSet(bool state)
        {
            bottomCom.TuoguanHandler(state);
            tuoguan = state;

            for (int i = 0; i < mycardslist.Count; i++)
            {
                mycardslist[i].SetSelected(false);
                mycardslist[i].SetCardGray(state);
            }
        }

        private void ChangeBaseHideCardShow(int isShow)
        {
        }

        private void UpdateMyChipInfo()
        {
            myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
        }

        private void SelectedPlayCard(int selectedIndex)
        {
            TableMsgSender.Instance.SendMsg_PlayCard(CardCommon.ConvertEggCardInfoList2ServerNumList(_selectableAllCardGroup[selectedIndex].CardList), MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId, MonoSingleton<DDZSuperGuanEggManager>.Instance.ccrc, MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(_selectableAllCardGroup[selectedIndex].GroupType));
        }

        private void UpdateDecoratin()
        {
            // 获得自动佩戴回调，要重新检查当前挂饰状态
            if (!Singleton<DecorationMgr>.Instance.all_wear_change)
                return;
            myPlayerHead.UpdateMyPlayerDecoratin();
            myoperaCom.tableClock.SetDecoration(1001);//设置右列挂饰
            topCom.Updateredpoint();//更新右上角红点
        }

        #region 横版打牌手牌处理相关

        private Transform GetHandCardsRoot()
        {
            if (_isHandCardsVertical)
            {
                return myCardsVertical;
            }
            else
            {
                return myCardsTran;
            }
        }

        private void DestroyAllMyCards()
        {
            if (_isHandCardsVertical)
            {
                List<GameObject> itemList = new List<GameObject>();
                for (int i = 0, count = myCardsVertical.childCount; i < count; i++)
                {
                    Transform child = myCardsVertical.GetChild(i);
                    for (int j = 0, childCount = child.childCount; j < childCount; j++)
                    {
                        itemList.Add(child.GetChild(j).gameObject);
                    }
                }

                for (int i = 0, count = itemList.Count; i < count; i++)
                {
                    DestroyImmediate(itemList[i]);
                }
                myVerticalCardsList.Clear();
                _suoPaiBombList.Clear();
                _suoPaiNormalList.Clear();

                teamVerticalCardsList.Clear();
                return;
            }
            for (int i = 0, count = myCardsTran.childCount; i < count; i++)
            {
                DestroyImmediate(myCardsTran.GetChild(0).gameObject);
            }
            mycardslist.Clear();
        }

        /// <summary>
        /// 竖版打牌最后一行牌数为0时隐藏
        /// </summary>
        private void SetVerticalCardsTransChildVisible()
        {
            if (_isHandCardsVertical)
            {
                for (int i = 0; i < myCardsVertical.childCount - 1; i++)//最后1个作为缓冲
                {
                    bool isActive = false;
                    Transform child = myCardsVertical.GetChild(i);
                    int childCount = child.childCount;
                    if (childCount > 0)
                    {
                        for (int j = 0; j < childCount; j++)
                        {
                            bool isAnyActive = false;
                            Transform item = child.GetChild(j);
                            if (item != null)
                            {
                                for (int k = 0; k < maxNumOfRow; k++)
                                {
                                    if (item.GetChild(k).gameObject.activeSelf)
                                    {
                                        isActive = true;
                                        isAnyActive = true;
                                        break;
                                    }
                                }
                            }
                            item.gameObject.SetActiveEx(isAnyActive);
                        }
                    }
                    child.gameObject.SetActiveEx(isActive);
                }
                LayoutRebuilder.ForceRebuildLayoutImmediate(myCardsVertical.GetComponent<RectTransform>());
            }
        }

        private void SetVerticalCardsGroupSpacing()
        {
            if (_isHandCardsVertical)
            {
                int activeChildCount = 0;
                for (int i = 0; i < myCardsVertical.childCount - 1; i++)//最后1个作为缓冲
                {
                    Transform child = myCardsVertical.GetChild(i);
                    int childCount = child.childCount;
                    if (childCount > 0)
                    {
                        for (int j = 0; j < childCount; j++)
                        {
                            Transform item = child.GetChild(j);
                            if (item.gameObject.activeSelf)
                            {
                                activeChildCount++;
                                break;
                            }
                        }
                    }
                }
            }
        }

        public void UpdateTongHuaTipData()
        {
            _liPaiCom.UpdateData(3, DDZSuperGuanEggCardHelper.GetTongHuaGroups(unLockCards, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, 3));
            _liPaiCom.UpdateData(2, DDZSuperGuanEggCardHelper.GetTongHuaGroups(unLockCards, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, 2));
        }



        /// <summary>
        /// 点击通花顺提示
        /// </summary>
        public void HandleTongHuaSelect(EggCardTongHuaShunGroup  tongHuaGroup)
        {
            if (_isCanClickTongHua == false)
            {
                return;
            }

            if (MonoSingleton<DDZSuperGuanEggManager>.Instance._isTuoGuan)
            {
                return;
            }
            if (tongHuaGroup != null)
            {
                List<int> tongHuaNumList = tongHuaGroup.CardsServerNumList;
                if (_isHandCardsVertical)
                {
                    ClearVerticalSelectCards();
                    foreach (int cardNum in tongHuaNumList)
                    {
                        bool isFinded = false;
                        for (int i = 0; i < myCardsVertical.childCount - 1; i++)
                        {
                            Transform child = myCardsVertical.GetChild(i);
                            for (int j = 0; j < child.childCount; j++)
                            {
                                Transform item = child.GetChild(j);
                                if (item != null && item.gameObject.activeSelf && item.name.IndexOf("suo") == -1)//非手牌锁牌（自动理牌除外）
                                {
                                    for (int k = 0; k < maxNumOfRow; k++)
                                    {
                                        Transform card = item.GetChild(k);
                                        if (card != null && card.gameObject.activeSelf)
                                        {
                                            SuperGuanEggCardEndgameClickable cardItem = card.GetComponent<SuperGuanEggCardEndgameClickable>();
                                            if (cardItem.cardnum == cardNum && cardItem.gameObject.activeSelf && cardItem.IsSelecting() == false)
                                            {
                                                isFinded = true;
                                                cardItem.SetSelecting(true);
                                                myVerticalSelectCardList.Add(cardItem);
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (isFinded)
                                {
                                    break;
                                }
                            }
                            if (isFinded)
                            {
                                break;
                            }
                        }
                    }
                    _liPaiCom.SetSuoPaiVisible(myVerticalSelectCardList.Count > 0);
                }
                else
                {
                    bool hasFindedOne = false;
                    ClearSelectCards();
                    foreach (int cardNum in tongHuaNumList)
                    {
                        for (int i = 0; i < mycardslist.Count; i++)
                        {
                            if (mycardslist[i].cardnum == cardNum)
                            {
                                hasFindedOne = true;
                                mycardslist[i].SetSelecting(true);
                                break;
                            }
                        }
                    }
                    _liPaiCom.SetSuoPaiVisible(hasFindedOne);
                }
            }
        }

        /// <summary>
        /// 清空竖版手牌的所有选中状态
        /// </summary>
        private void ClearVerticalSelectCards()
        {
            if (myVerticalSelectCardList.Count > 0)
            {
                foreach (SuperGuanEggCardEndgameClickable card in myVerticalSelectCardList)
                {
                    card.SetSelecting(false);
                }
                myVerticalSelectCardList.Clear();
            }
        }

        private void ClearSelectCards()
        {
            if (mycardslist.Count > 0)
            {
                foreach (SuperGuanEggCardEndgameClickable card in mycardslist)
                {
                    card.SetSelecting(false);
                }
                _liPaiCom.SetSuoPaiVisible(true);
            }
        }

        /// <summary>
        /// 手动锁牌方法
        /// </summary>
        public void HandleSuoPai()
        {
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance._isTuoGuan)
            {
                return;
            }
            if (!_isSuoCanClick)
            {
                return;
            }
            List<int> selectCards = new List<int>();
            if (_isHandCardsVertical)
            {
                if (myVerticalSelectCardList.Count > 0 && IsAutoSortItem(myVerticalSelectCardList[0]))
                {
                    return;
                }
                foreach (SuperGuanEggCardEndgameClickable card in myVerticalSelectCardList)
                {
                    selectCards.Add(card.cardnum);
                }
            }
            else
            {
                foreach (SuperGuanEggCardEndgameClickable card in mycardslist)
                {
                    if (card.IsSelecting() && card.gameObject.activeSelf)
                    {
                        selectCards.Add(card.cardnum);
                    }
                }
            }
            //不可锁空牌
            if (selectCards.Count == 0)
            {
                GameCommon.ShowTips("锁定的牌为空");
                return;
            }
            int needDelSuoNormalIndex = 0;
            if (DDZSuperGuanEggCardHelper.GetCardType(selectCards, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out needDelSuoNormalIndex, 0) == 0)
            {
                GameCommon.ShowTips("锁定的牌型不符合规则");
                ClearVerticalSelectCards();
                return;
            }

            for (int i = 0; i < selectCards.Count; i++)
            {
                if (selectCards[i] == MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum)//如果是逢人配
                {
                    selectCards[i] = selectCards[i] + 28;//转变为大逢人配值用来排序
                }
            }
            normalSuoIdx = normalSuoIdx + 1;
            Dictionary<int, List<int>> suoPaiDict = new Dictionary<int, List<int>>();
            suoPaiDict.Add(normalSuoIdx, selectCards);

            _liPaiCom.SetSuoPaiVisible(false);
        }

        /// <summary>
        /// 解锁方法
        /// </summary>
        public void HandleJiesuo(bool isFinial = false)
        {
            if (!_isSuoCanClick && !isFinial)
            {
                return;
            }

            List<int> needRemoveSuoCards = new List<int>();
            if (_isHandCardsVertical)
            {
                for (int j = 0; j < myVerticalSelectCardList.Count; j++)
                {
                    SuperGuanEggCardEndgameClickable mySelectedCard = myVerticalSelectCardList[j];
                    if (IsSuoPaiItem(mySelectedCard))
                    {
                        int cardnum = mySelectedCard.cardnum;
                        if (cardnum == MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum)
                        {
                            cardnum += 28;//要从锁里找到
                        }
                        needRemoveSuoCards.Add(cardnum);
                    }
                }
            }
            else
            {
                for (int j = 0; j < mycardslist.Count; j++)
                {
                    SuperGuanEggCardEndgameClickable mySelectedCard = mycardslist[j];
                    if (IsSuoPaiParent(mySelectedCard.transform.parent))
                    {
                        int cardnum = mySelectedCard.cardnum;
                        if (cardnum == MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum)
                        {
                            cardnum += 28;//要从锁里找到
                        }
                        needRemoveSuoCards.Add(cardnum);
                    }
                }
            }

            //解牌都按照大逢人配进行比较
            needRemoveSuoCards.Sort();

            //解锁逻辑
            for (int i = 0; i < _lockCardsGroupList.Count; i++)
            {
                List<int> suoCards = _lockCardsGroupList[i].lockCards;
                suoCards.Sort();
                if (needRemoveSuoCards.Count == suoCards.Count)
                {
                    int isExactlyTheSame = 0;
                    for (int j = 0; j < needRemoveSuoCards.Count; j++)
                    {
                        if (needRemoveSuoCards[j] == suoCards[j])
                        {
                            isExactlyTheSame++;
                        }
                    }
                    if (isExactlyTheSame == suoCards.Count)
                    {
                        List<int> send = new List<int>();
                        send.Add(_lockCardsGroupList[i].lockId);
                        break;
                    }
                }
            }
            _liPaiCom.SetSuoPaiVisible(_lockCardsGroupList.Count == 0);
            _isReadySendSuoPai = false;
            ClearVerticalSelectCards();
            ClearSelectCards();
        }

        /// <summary>
        /// 智能理牌方法；包含自动强制锁牌
        /// </summary>
        public void HandleAutoSort()
        {
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance._isTuoGuan)
            {
                return;
            }

            if (!_isSuoCanClick)
            {
                return;
            }

            List<EggCardInfo> needAutoSortCardList = new List<EggCardInfo>();//没有锁的牌转成客户端数字
            for (int i = 0; i < unLockCards.Count; i++)
            {
                needAutoSortCardList.Add(new EggCardInfo(unLockCards[i], MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, false));
            }

            GameCommon.ColorDebug("tester say needAutoSortCardList:" + string.Join("  ", unLockCards));
            SuperGuanEggLiPaiPlan plan = DDZSuperGuanEggCardLiPaiHelper.Lipai(needAutoSortCardList, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum);//智能理牌

            if (plan != null)
            {
                //横竖版通用
                SetLipaiBtnState(false);
                Dictionary<int, List<EggCardInfo>> t = plan.TonghuaDic;
                Dictionary<int, List<int>> suoPaiDict = new Dictionary<int, List<int>>();
                foreach (var item in t.Values)
                {
                    List<int> selectCards = new List<int>();
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].ServerNum == MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum)//如果是逢人配
                        {
                            selectCards.Add(item[i].ServerNum + 28);//转变为大逢人配值用来排序
                        }
                        else
                        {
                            selectCards.Add(item[i].ServerNum);
                        }
                    }
                    lipaiSuoIdx = lipaiSuoIdx + 1;
                    suoPaiDict.Add(lipaiSuoIdx, selectCards);
                    GameCommon.ColorDebug("tester say tonghua:" + string.Join("  ", selectCards));
                }
            }
        }

        public void HandleAutoSortCancel(bool isFinial = false)//是否自动理牌中取消，是非理牌取消
        {
            if (!_isSuoCanClick && !isFinial)
            {
                return;
            }

            SetLipaiBtnState(true);
            _suoPaiAutoTongHuaShunList.Clear();
            List<int> needDelIndexList = new List<int>();
            for (int i = 0; i < _lockCardsGroupList.Count; i++)
            {
                if (_lockCardsGroupList[i].lockId > 20000)
                {
                    needDelIndexList.Add(_lockCardsGroupList[i].lockId);
                }
            }
        }

        private bool IsSuoPaiItem(SuperGuanEggCardEndgameClickable item)
        {
            if (item == null)
            {
                return false;
            }
            int key = int.Parse(item.transform.parent.parent.name);
            return key > 10000 && key < 20000;
        }

        private bool IsAutoSortItem(SuperGuanEggCardEndgameClickable item)
        {
            if (item == null)
            {
                return false;
            }
            int key = int.Parse(item.transform.parent.parent.name);
            return key > 20000;
        }

        private bool IsSuoPaiParent(Transform trans)
        {
            if (trans == null)
            {
                return false;
            }
            int key = int.Parse(trans.name);
            return key > 10000 && key < 20000;
        }

        private bool IsAutoSortParent(Transform trans)
        {
            if (trans == null)
            {
                return false;
            }
            int key = int.Parse(trans.name);
            return key > 20000;
        }

        private bool IsSuoPaiSelecting()
        {
            if (_lockCardsGroupList.Count > 0)//有牌锁
            {
                foreach (var suoPai in _suoPaiParentList)
                {
                    int childCount = suoPai.childCount;
                    for (int s = 0; s < childCount; s++)
                    {
                        Transform child = suoPai.GetChild(s);
                        if (child != null && child.gameObject.activeSelf)
                        {
                            for (int k = 0; k < maxNumOfRow; k++)
                            {
                                Transform card = child.GetChild(k);
                                if (card != null && card.gameObject.activeSelf)
                                {
                                    SuperGuanEggCardEndgameClickable cardItem = card.GetComponent<SuperGuanEggCardEndgameClickable>();
                                    if (cardItem.IsSelecting())
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }

                }
            }

            return false;
        }

        /// <summary>
        /// 根据出牌来获取当前选择的组
        /// </summary>
        /// <param name="cards"></param>
        /// <param name="fengRenPeiNum"></param>
        /// <param name="needDelIndex"></param>
        /// <returns></returns>
        private List<SuperGuanEggCardEndgameClickable> GetOutSuoPaiGroup(List<int> cards, int fengRenPeiNum, out int needDelIndex)
        {
            needDelIndex = -1;

            if (cards != null && cards.Count > 0)
            {
                List<int> needCards = new List<int>();
                foreach (int card in cards)
                {
                    if (card > 53)
                    {
                        needCards.Add(fengRenPeiNum);
                    }
                    else
                    {
                        needCards.Add(card);
                    }
                }

                needCards.Sort();

                List<List<int>> suoPaiServerCardsGroup = new List<List<int>>();
                List<List<SuperGuanEggCardEndgameClickable>> suoPaiClickableGroup = new List<List<SuperGuanEggCardEndgameClickable>>();

                foreach (var suoPai in _autoSortParentList.Concat(_suoPaiParentList).ToList())//合并了自动理牌和锁牌列表
                {
                    int childCount = suoPai.childCount;

                    List<int> serverGroup = new List<int>();
                    List<SuperGuanEggCardEndgameClickable> clickableGroup = new List<SuperGuanEggCardEndgameClickable>();

                    for (int i = 0; i < childCount; i++)
                    {
                        Transform child = suoPai.GetChild(i);
                        if (child != null && child.gameObject.activeSelf && child.name.IndexOf("suo") == -1)
                        {
                            for (int k = 0; k < maxNumOfRow; k++)
                            {
                                Transform card = child.GetChild(k);
                                if (card != null && card.gameObject.activeSelf)
                                {
                                    SuperGuanEggCardEndgameClickable cardItem = card.GetComponent<SuperGuanEggCardEndgameClickable>();
                                    clickableGroup.Add(cardItem);
                                    serverGroup.Add(cardItem.cardnum);
                                }
                            }
                        }
                    }
                    serverGroup.Sort();
                    suoPaiServerCardsGroup.Add(serverGroup);
                    suoPaiClickableGroup.Add(clickableGroup);
                }

                int count = needCards.Count;
                for (int i = 0; i < suoPaiServerCardsGroup.Count; i++)
                {
                    List<int> suo = suoPaiServerCardsGroup[i];
                    if (suo.Count == count)//前置条件牌数相同，牌也是和前置相同
                    {
                        bool isAllTheSame = true;
                        for (int j = 0; j < count; j++)
                        {
                            if (suo[j] != needCards[j])
                            {
                                isAllTheSame = false;
                                break;
                            }
                        }
                        if (isAllTheSame)
                        {
                            needDelIndex = i;
                            break;
                        }
                    }
                }
                if (needDelIndex > -1)
                {
                    return suoPaiClickableGroup[needDelIndex];
                }
            }

            return new List<SuperGuanEggCardEndgameClickable>();
        }

        /// <summary>
        /// 设置出牌部分层级
        /// </summary>
        /// <param name="isAbove">手牌之上</param>
        private void SetOperatingBtnAboveHandcard(bool isAbove)
        {
            if (isAbove)
            {
                myoperaCom.gameObject.transform.SetParent(_MyOperatingVerticalParent);
            }
            else
            {
                myoperaCom.gameObject.transform.SetParent(_operatingOldParent);
            }
        }

        private int ConverServerBombTypeToLocal(int serverBombType)
        {
            if (serverBombType > 2)
            {
                return serverBombType + 1;
            }
            return serverBombType;
        }

        /// <summary>
        /// 刷新智能理牌数据
        /// </summary>
        public IEnumerator RefreshTipsData()
        {
            int topCardType = MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId;
            bool includeHuoJian = false;
            if (topCardType == 15)
            {
                topCardType = 13;
                includeHuoJian = true;
            }
            List<int> topCardServerNumList = new List<int>();
            topCardServerNumList.AddRange(MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards);
            DDZSuperGuanEggCardHelper.ConvertServerCardNumToLocal(topCardServerNumList);
            List<List<int>> allLockCardServerNumList = new List<List<int>>();

            for (int i = 0; i < _lockCardsGroupList.Count; i++)
            {
                allLockCardServerNumList.Add(_lockCardsGroupList[i].lockCards);
            }
            yield return DDZSuperGuanEggCardHelperIE.Tips(unLockCards, allLockCardServerNumList, topCardServerNumList, topCardType, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, includeHuoJian);
            tipCard = DDZSuperGuanEggCardHelperIE.allTips;
        }

        private int GetSuoNormalIndex(int originalIndex)
        {
            return originalIndex - _suoPaiBombList.Count - 16 - 1;
        }

        /// <summary>
        /// 用于金币场基本目标状态的展示
        /// </summary>
        public void CheckShowTargetTask()
        {
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                targetTaskNode.gameObject.SetActiveEx(true);
                if (targetTaskNode.childCount < 1)
                    targetTaskNode.gameObject.AddComponent<UITargetTaskBtnView>();
                else
                    targetTaskNode.gameObject.GetComponent<UITargetTaskBtnView>().RefrashUI();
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

        private bool GetIsNormalHandCardsSelect()
        {
            if (myVerticalSelectCardList.Count > 0)
            {
                foreach (SuperGuanEggCardEndgameClickable item in myVerticalSelectCardList)
                {
                    if (item == null)
                    {
                        GameCommon.ColorDebug("tester say 有错误");
                    }
                    if (item.gameObject.activeSelf && item.IsSelecting() && !IsSuoPaiItem(item))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void SetJiesuoOutCardsSelected(List<int> outCards)
        {
            if (outCards == null || outCards.Count == 0)
            {
                return;
            }
            List<EggCardInfo> outGroup = new List<EggCardInfo>();
            foreach (int i in outCards)
            {
                if (i > 53 && i < 67)
                {
                    outGroup.Add(new EggCardInfo(MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, false));
                }
                else
                {
                    outGroup.Add(new EggCardInfo(i, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, false));
                }
            }
        }

        /// <summary>
        /// 因出牌导致的解锁
        /// </summary>
        private void HandleJiesuoBecauseOutCards()
        {
            List<EggCardInfo> needRemoveSuoCards = new List<EggCardInfo>();

            List<Transform> needDelSuoPaiParent = new List<Transform>();
            List<SuperSuoPaiCardGroup> needDelBombSuoPaiList = new List<SuperSuoPaiCardGroup>();
            List<SuperSuoPaiCardGroup> needDelNormalSuoPaiList = new List<SuperSuoPaiCardGroup>();
            foreach (var suoPaiParent in _suoPaiParentList)
            {
                int childCount = suoPaiParent.childCount;
                for (int k = 0; k < childCount; k++)
                {
                    Transform child = suoPaiParent.GetChild(k);
                    if (child != null && child.gameObject.activeSelf)
                    {
                        for (int i = 0; i < maxNumOfRow; i++)
                        {
                            Transform card = child.GetChild(i);
                            if (card != null && card.gameObject.activeSelf)
                            {
                                SuperGuanEggCardEndgameClickable cardItem = card.GetComponent<SuperGuanEggCardEndgameClickable>();
                                needRemoveSuoCards.Add(new EggCardInfo(cardItem.cardnum, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, false));
                            }
                        }
                    }
                }

                if (needDelSuoPaiParent.IndexOf(suoPaiParent) == -1)
                {
                    needDelSuoPaiParent.Add(suoPaiParent);
                    if (suoPaiParent.name.IndexOf("Bomb", StringComparison.Ordinal) != -1)
                    {
                        needDelBombSuoPaiList.Add(_suoPaiBombList[suoPaiParent.GetSiblingIndex()]);
                    }
                    else if (suoPaiParent.name.IndexOf("Normal", StringComparison.Ordinal) != -1)
                    {
                        needDelNormalSuoPaiList.Add(_suoPaiNormalList[GetSuoNormalIndex(suoPaiParent.GetSiblingIndex())]);
                    }
                }
            }

            foreach (var bombGroup in needDelBombSuoPaiList)
            {
                _suoPaiBombList.Remove(bombGroup);
            }

            foreach (var normalGroup in needDelNormalSuoPaiList)
            {
                _suoPaiNormalList.Remove(normalGroup);
            }
            foreach (var delParent in needDelSuoPaiParent)
            {
                GameCommon.ColorDebug("tester say 删除锁牌 needDelSuoPaiParent：" + needDelSuoPaiParent.Count);
            }

            _liPaiCom.SetSuoPaiVisible(_suoPaiParentList.Count == 0);
            _isReadySendSuoPai = false;
            _suoPaiAutoTongHuaShunList.Clear();

            SetLipaiBtnState(true);//现实智能理牌
        }

        #endregion

        private void OutCardsByServer(Table.TableCallCard callCard, int localTopBombType)
        {
            if (FindNeedCardsInlockedCards(callCard.cards).Count > 0)//服务器主动解锁的牌
            {
                HandleJiesuoBecauseOutCards();
            }
            SetJiesuoOutCardsSelected(callCard.cards);
            myoperaCom.OutCardsHandler(callCard.cards, myVerticalCardsList,
                _cardPrefab_M, MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId,
                localTopBombType, true, issvr: callCard.issvr);
            ClearVerticalSelectCards();
        }

        /// <summary>
        /// 找出服务器出牌消息里的所有锁牌,但服务器并没有产生锁牌的牌(可能是火箭单张)
        /// </summary>
        /// <param name="cards"></param>
        /// <returns></returns>
        private List<int> FindNeedCardsInlockedCards(List<int> cards)
        {
            List<int> needCards = new List<int>();
            List<Transform> list = _autoSortParentList.Concat(_suoPaiParentList).ToList();//合并自动理牌和牌锁
            var clickableGroup = new List<int>();
            foreach (var suoPai in list)
            {
                int childCount = suoPai.childCount;
                for (int i = 0; i < childCount; i++)
                {
                    Transform child = suoPai.GetChild(i);
                    if (child != null && child.gameObject.activeSelf)
                    {
                        for (int k = 0; k < maxNumOfRow; k++)
                        {
                            Transform card = child.GetChild(k);
                            if (card != null && card.gameObject.activeSelf)
                            {
                                SuperGuanEggCardEndgameClickable cardItem = card.GetComponent<SuperGuanEggCardEndgameClickable>();
                                clickableGroup.Add(cardItem.cardnum);
                            }
                        }
                    }
                }
            }
            //包含了锁牌的牌
            var copyMyCards = new List<int>(mycards);

            foreach (var i in clickableGroup)//剔除了锁住牌的牌
            {
                copyMyCards.Remove(i);
            }

            for (int i = 0; i < cards.Count; i++)
            {
                bool isSame = false;
                for (int j = 0; j < copyMyCards.Count; j++)
                {
                    if (cards[i] == copyMyCards[j])
                    {
                        copyMyCards.RemoveAt(j);
                        isSame = true;
                        break;
                    }
                }
                if (!isSame)
                {
                    needCards.Add(cards[i]);
                }
            }
            return needCards;
        }
    }
}
