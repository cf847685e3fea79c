using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using Newtonsoft.Json;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI {
    public class UITableSuperGuanEgg : UITableBaseView {
        private Vector2 wideSpace = new Vector2(166, 214);
        private Vector2 narrowSpace = new Vector2(158, 214);

        private const float maxNumOfRow = 5;

        private const string CARD_PREFAB = "UI/Prefabs/Common/GuanEggCard/SuperGuanEggCard.prefab";
        private const string CARD_HAND_PREFAB = "UI/Prefabs/Common/GuanEggCard/GuanEggHandCard.prefab";
        private const string CARD_HAND_GROUP_PREFAB = "UI/Prefabs/Common/GuanEggCard/SuperGuanEggCardGroup.prefab";
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/GuanEggCard/SuperGuanEggOutCard.prefab";

        private List<Transform> _suoPaiParentList = new List<Transform>();

        private List<SuperSuoPaiCardGroup> _suoPaiAutoTongHuaShunList = new List<SuperSuoPaiCardGroup>();
        private List<SuperSuoPaiCardGroup> _suoPaiBombList = new List<SuperSuoPaiCardGroup>();
        private List<SuperSuoPaiCardGroup> _suoPaiNormalList = new List<SuperSuoPaiCardGroup>();

        /// <summary>
        /// Lock-id bases. Group nodes are renamed to their lock id, and the ranges decide what a
        /// node is: below 10000 a plain group, 10001 to 19999 a manual lock, above 20000 an
        /// auto-sort lock.
        /// </summary>
        private int normalSuoIdx = 10000;
        private int lipaiSuoIdx = 20000;

        private List<SuperGuanEggLockCardsGroup> _lockCardsGroupList = new List<SuperGuanEggLockCardsGroup>();
        private List<int> unLockCards = new List<int>();

        private List<Transform> _autoSortParentList = new List<Transform>();

        private bool _isHandCardsVertical = true;

        private GameObject _cardPrefab;

        private GameObject _cardHandPrefab;

        private GameObject _cardHandGroupPrefab;

        private GameObject _cardPrefab_M;

        private GameObject _discardDetailPrefab;

        private Transform myCardGroup_heng;
        private List<SuperGuanEggCardEndgameClickable> mycardslist = new List<SuperGuanEggCardEndgameClickable>();
        private List<SuperGuanEggCardEndgameClickable> myVerticalCardsList = new List<SuperGuanEggCardEndgameClickable>();
        private List<SuperGuanEggCardEndgameClickable> teamVerticalCardsList = new List<SuperGuanEggCardEndgameClickable>();

        private List<SuperGuanEggCardEndgameClickable> myVerticalSelectCardList = new List<SuperGuanEggCardEndgameClickable>();

        private List<Transform> tempCardList = new List<Transform>();

        private List<Sequence> sequences;

        private GameObject _touyouEffectPrefab;
        private GameObject _jiefengEffectPrefab;

        private Button btnMaskBg;

        public const string GANG_BAN_PREFAB = "DDZ_Guan_Egg/gang_ban/TableGangBanEffect.prefab";
        public const string N_XING_ZHA_PREFAB = "DDZ_Guan_Egg/n_xing_zha/TableNXingZhaEffect.prefab"; //其他的星星炸弹特效

        public const string LIU_XING_ZHA_PREFAB = "DDZ_superguandan_lvji_01/DDZ_superguandan_lvji_6X.prefab";
        public const string QI_XING_ZHA_PREFAB = "DDZ_superguandan_lanying_01/DDZ_superguandan_lanyiny_7X.prefab";
        public const string BA_XING_ZHA_PREFAB = "DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_8X.prefab";
        public const string JIU_XING_ZHA_PREFAB = "DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_9X.prefab";
        public const string SHI_XING_ZHA_PREFAB = "DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_10X.prefab";
        public const string SHIYI_XING_ZHA_PREFAB = "DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_11X.prefab";
        public const string SHIER_XING_ZHA_PREFAB = "DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_12X.prefab";
        public const string TIAN_WANG_ZHA_PREFAB = "DDZ_superguandan_tianwangzha/DDZ_superguandan_tianwangzha.prefab";
        public const string TONG_HUA_SHUN_PREFAB = "DDZ_superguandan_xianhe_01/DDZ_superguandan_xianhe_tonghuashun.prefab";
        public const string SHUANGSHANG_PREFAB = "DDZ_superguandan_UI_danshangandshuangshang/DDZ_superguandan_UI_shuangshang.prefab";
        public const string DANSHANG_PREFAB = "DDZ_superguandan_UI_danshangandshuangshang/DDZ_superguandan_UI_danshang.prefab";
        private static Dictionary<string, GameObject> bbEffectDict;
        private int LayerUI;
        private Transform targetTaskNode;
        private int playingEffectCount {
            get => _playingEffectCount;
            set {
                _playingEffectCount = value;
                if (_effectCamera) {
                    // At quality level 2 and up, the effect camera is always off. Below that, it
                    // is on only while at least one effect is playing.
                    if (MonoSingleton<UISettingMgr>.Instance.Quality < 2) {
                        _effectCamera.enabled = _playingEffectCount != 0;
                    } else {
                        _effectCamera.enabled = false;
                    }
                }
            }
        }

        private GameObject _effectCameraObj;
        private Camera _effectCamera;
        private int _playingEffectCount;

        public bool isSuoCanClick {
            get => _isSuoCanClick;
            set => _isSuoCanClick = value;
        }
        
        private bool _isSuoCanClick = false; //是否可以点击锁牌

        private Transform effectPoolTrans;

        private Transform myCardsTran;

        private Transform myCardsVertical;

        private Transform myCardsFireTran;

        private Transform myBombSelectFrameTran;

        private Transform mySelectFrameTran;

        private List<int> mycards;
        private bool _isCanClickTongHua = false;
        private List<List<int>> tipCard;
        private int tipIndex = 0;

        private bool _isVerticalSelectingCardsStart;
        private bool _isVerticalCancelSelectingCardsStart;

        private DDZSuperGuanEggTopComment topCom;

        private DDZSuperGuanEggTipComment tipCom;

        private DDZSuperGuanEggBottomComment bottomCom;

        private Transform suo_zha;

        private Transform suo_paixing;

        private List<Transform> suo_zhaList = new List<Transform>();
        private List<Transform> ssuo_paixingList = new List<Transform>();

        private GameObject multiLock;

        private GameObject multiLockTip;

        private DDZSuperGuanEggMyPlayerComment myoperaCom;

        private DDZSuperGuanEggRightPlayerComment rightoperaCom;

        private DDZSuperGuanEggLeftPlayerComment leftoperaCom;

        private DDZSuperGuanEggOppositePlayerComment oppositeoperaCom;

        private Transform _touYouAniNode;
        private Transform _lowOrderOpeOpNormalScreen;
        private Transform _lowOrderOpeLeftNormalScreen;
        private Transform _lowOrderOpeRightNormalScreen;

        private Transform _highOrderOpeOpNormalScreen;
        private Transform _highOrderOpeLeftNormalScreen;
        private Transform _highOrderOpeRightNormalScreen;

        private DDZSuperGuanEggHeadPlayerInfo leftPlayerHead;

        private DDZSuperGuanEggHeadPlayerInfo rightPlayerHead;

        private DDZSuperGuanEggHeadPlayerInfo myPlayerHead;

        private DDZSuperGuanEggHeadPlayerInfo oppositePlayerHead;

        private UIMagicFaceCom magicFaceCom;

        private UIDizhuMaoFly dizhuMaoFlyCom;

        private bool isinitfinsh;

        private bool canNext;

        private bool tuoguan;

        private bool _isWideScreen;

        SuperGuanEggSelectDiverseOutCard selectDiverseOutCard;
        List<EggCardGroup> _selectableAllCardGroup;
        DateTime TempSetOpTime;
        int nextTime;

        private DDZSuperGuanEggTableFxCtrl _jdTableFxCtrl;

        private bool _usedBaseCardItem;

        private TableGuide tableGuide;

        // 掉落奖励
        private TableBFGetReward tableBFGetReward;

        private GameObject _teamCardTip;

        private DDZSuperGuanEggLiPai _liPaiCom;

        private UISoundButton autoLipai;

        private GameObject autoLipaiEnableIcon;
        private GameObject autoLipaiUnEnableIcon;

        private UISoundButton autoLipai_cancel;

        private bool _isReadySendSuoPai;

        private Transform _MyOperatingVerticalParent; //我的出牌按钮的vertiacl父物体
        private Transform _operatingOldParent; //出牌按钮的原父物体
        private Transform _operatingNewParent; //出牌按钮的新父物体

        private UISoundButton shu_btn;
        private UISoundButton heng_btn;

        private SuperGuanEggCardEndgameClickable idnexCards;
        private SuperGuanEggCardEndgameClickable endindexCards;

        public override void OnAddListener() {
            base.OnAddListener();
            EventCenter.Instance.Register(EventId.BaseView_Enter, StartSupei);
            EventCenter.Instance.Register(EventId.Send_Return2Lobby, Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(EventId.QUIT_FAKE, ReturnFakeTable);
            EventCenter.Instance.Register(EventId.CHANGEBASEHIDECARDTABLESHOW, ChangeBaseHideCardShow);
            EventCenter.Instance.Register(EventId.Local_UpdateChip, UpdateMyChipInfo);
            EventCenter.Instance.Register(EventId.ON_SELECTED_PLAYCARD, SelectedPlayCard);
            EventCenter.Instance.Register(EventId.GUIDE_SKIPOPGUIDELINE, GuideCantAfford);
            EventCenter.Instance.Register(EventId.GUIDE_RESELECTCARDS, GuideReSelectCards);
            EventCenter.Instance.Register(EventId.UpdateDecorations, UpdateDecoratin);
            EventCenter.Instance.Register(EventId.BF_Get_Reward, ShowBFReward);
            EventCenter.Instance.Register(EventId.BF_FojoinChatToBeRoomOwner, BFChatGetForever);
            EventCenter.Instance.Register(EventId.BF_FojoinChatToBeRoomOwnerTryOut, BFChatGetTryOut);
            EventCenter.Instance.Register(EventId.StartupFund_ReOpen, JinbibuzuClose);
            EventCenter.Instance.Register(EventId.Store_Btn_Coin_Data, RefrashBuyCoin);
        }

        public override void OnRemoveListener() {
            base.OnRemoveListener();
            bbEffectDict = null;
            EventCenter.Instance.Unregister(EventId.BaseView_Enter, StartSupei);
            EventCenter.Instance.Unregister(EventId.Send_Return2Lobby, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(EventId.QUIT_FAKE, ReturnFakeTable);

            EventCenter.Instance.Unregister(EventId.CHANGEBASEHIDECARDTABLESHOW, ChangeBaseHideCardShow);
            EventCenter.Instance.Unregister(EventId.Local_UpdateChip, UpdateMyChipInfo);
            EventCenter.Instance.Unregister(EventId.ON_SELECTED_PLAYCARD, SelectedPlayCard);
            EventCenter.Instance.Unregister(EventId.GUIDE_SKIPOPGUIDELINE, GuideCantAfford);
            EventCenter.Instance.Unregister(EventId.GUIDE_RESELECTCARDS, GuideReSelectCards);
            EventCenter.Instance.Unregister(EventId.UpdateDecorations, UpdateDecoratin);
            EventCenter.Instance.Unregister(EventId.BF_Get_Reward, ShowBFReward);
            EventCenter.Instance.Unregister(EventId.BF_FojoinChatToBeRoomOwner, BFChatGetForever);
            EventCenter.Instance.Unregister(EventId.BF_FojoinChatToBeRoomOwnerTryOut, BFChatGetTryOut);
            EventCenter.Instance.Unregister(EventId.StartupFund_ReOpen, JinbibuzuClose);
            EventCenter.Instance.Unregister(EventId.Store_Btn_Coin_Data, RefrashBuyCoin);
        }

        private void RefrashBuyCoin() {
            // paySeatIndex is 0-based, and adding 1 gives the seat id.
            int seatId = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableBuyCoinInfo.paySeatIndex+1;
            if (seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId) {
                leftPlayerHead.UpdatePlayerNormalGold(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableBuyCoinInfo.finalChip);
            } else if (seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId) {
                rightPlayerHead.UpdatePlayerNormalGold(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableBuyCoinInfo.finalChip);
            } else if (seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId) {
                myPlayerHead.UpdatePlayerNormalGold(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableBuyCoinInfo.finalChip,true);
            }else if (seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId) {
                oppositePlayerHead.UpdatePlayerNormalGold(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableBuyCoinInfo.finalChip);
            }
        }

        public void JinbibuzuClose() {
            tipCom.startBtn.gameObject.SetActive(true);
        }

        private void GuideCantAfford() {
            this.tableGuide?.SwitchSkipOpGuideShow();
        }

        private void GuideReSelectCards() {
            this.tableGuide?.SwitchReSelectCardsGuideShow();
        }
        private void ShowBFReward() {
            tableBFGetReward?.ShowReward();
        }
        private void BFChatGetForever() {
        }
        private void BFChatGetTryOut(int countdown) {
        }

        public override void initView() {
            // Other game managers stop listening before this one registers, so only this table
            // handles table messages.
            MonoSingleton<DDZSuperGuanEggManager>.Instance.inTable = true;

            LayerUI = LayerMask.NameToLayer("UI");

            _jdTableFxCtrl = transform.gameObject.GetOrAddComponent<DDZSuperGuanEggTableFxCtrl>();
            _jdTableFxCtrl._uiTable = this;
            tableGuide = transform.Find("UITableGuide").gameObject.GetOrAddComponent<TableGuide>();
            tableBFGetReward = transform.Find("BottomParent/UITableGetReward").gameObject
                .GetOrAddComponent<TableBFGetReward>();
            tableBFGetReward.gameObject.SetActive(false);
            _teamCardTip = transform.Find("BottomParent/otherCardTip").gameObject;
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
            MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
            Singleton<FriendTableManager>.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZSuperGuanEggManager>.Instance.RegisterMsg();
            MonoSingleton<DarkCardManager>.Instance.UNRegisterMsg();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<ScenesMgr>.Instance.EnterTable();

            targetTaskNode = transform.Find("flyParent/taskNode");

            if (GameCommon.IsWideScreen()) {
                targetTaskNode.localPosition += new Vector3(-50, 0, 0);
            }

            topCom = transform.Find("TopParent").gameObject.AddComponent<DDZSuperGuanEggTopComment>();
            topCom.UpdateState(10);

            tipCom = transform.Find("TipParent").gameObject.AddComponent<DDZSuperGuanEggTipComment>();

            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<DDZSuperGuanEggBottomComment>();
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState(10);
            myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.TryAddComponent<DDZSuperGuanEggMyPlayerComment>();
            rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.TryAddComponent<DDZSuperGuanEggRightPlayerComment>();
            leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.TryAddComponent<DDZSuperGuanEggLeftPlayerComment>();
            oppositeoperaCom = transform.Find("Operatings/OppositePlayer").gameObject
                .TryAddComponent<DDZSuperGuanEggOppositePlayerComment>();
            _MyOperatingVerticalParent = transform.Find("Operatings_vertical"); //我的出牌按钮的父物体
            _operatingOldParent = transform.Find("Operatings"); //出牌按钮的原父物体
            _operatingNewParent = transform.Find("Operatings_vertical_other"); //出牌按钮的新父物体
            _touYouAniNode = _MyOperatingVerticalParent.Find("touYouAniNode"); //手牌在最上方时， 头游Ani的父物体
            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject
                .TryAddComponent<DDZSuperGuanEggHeadPlayerInfo>();
            rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject
                .TryAddComponent<DDZSuperGuanEggHeadPlayerInfo>();
            oppositePlayerHead = transform.Find("OtherHeadParent/OppositePlayer/TableHeadOtherPlayer").gameObject.
                TryAddComponent<DDZSuperGuanEggHeadPlayerInfo>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject
                .TryAddComponent<DDZSuperGuanEggHeadPlayerInfo>();
            myPlayerHead.SetMyPlayerNormalInfo();
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(delegate() { SendCardsHandler(); });
            myoperaCom.activeOutCardBtn.onClick.AddListener(delegate() { SendCardsHandler(); });
            myoperaCom.unactiveHintBtn.onClick.AddListener(delegate() { TipCards(); });

            selectDiverseOutCard = transform.Find("TableSelectDiverseOutCard").gameObject
                .GetOrAddComponent<SuperGuanEggSelectDiverseOutCard>();
            selectDiverseOutCard.Init();
            GameObjectEx.SetActiveEx(selectDiverseOutCard.gameObject, false);

            suo_zha = transform.Find("suo_zha");
            suo_paixing = transform.Find("suo_paixing");

            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();

            GameCommon.RegisterButtonClickEvent(btnMaskBg, (Button btn) => {
                EventCenter.Instance.SendEvent(EventId.CloseOtherView);
                tableGuide.ToStopGuide();
                // Tapping the background passes only when it is the player's turn, not a round
                // start, and the server says nothing can be beaten (0).
                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isMyOutTurn && !MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound
                                                                              && MonoSingleton<DDZSuperGuanEggManager>.Instance.canCatchCardsServer == 0) {
                    TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(),
                        MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId,
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId, MonoSingleton<DDZSuperGuanEggManager>.Instance.ccrc);
                }

                if (_isHandCardsVertical) {
                    ClearVerticalSelectCards();
                    // The lock button is shown only when no lock parent groups exist.
                    _liPaiCom.SetSuoPaiVisible(_suoPaiParentList.Count == 0);
                }
                else {
                    if (mycardslist.Count > 0) {
                        foreach (SuperGuanEggCardEndgameClickable cardController in mycardslist) {
                            cardController.SetSelecting(false);
                        }
                    }
                }
            }, true);

            Transform bottomMyOperationTrans;
            if (GameCommon.IsWideScreen()) {
                _isWideScreen = true;
                bottomMyOperationTrans = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else {
                _isWideScreen = false;
                bottomMyOperationTrans = transform.Find("BottomParent/MyPlayerNormalScreen");

                var headOtherLeftTrans = transform.Find("OtherHeadParent/LeftNormalScreen");
                var headOtherRightTrans = transform.Find("OtherHeadParent/RightNormalScreen");
                var headOtherOpTrans = transform.Find("OtherHeadParent/OppositeNormalScreen");

                _lowOrderOpeLeftNormalScreen = transform.Find("Operatings/LeftNormalScreen");
                _lowOrderOpeRightNormalScreen = transform.Find("Operatings/RightNormalScreen");
                _lowOrderOpeOpNormalScreen = transform.Find("Operatings/OppositeNormalScreen");

                _highOrderOpeLeftNormalScreen = transform.Find("Operatings_vertical_other/LeftNormalScreen");
                _highOrderOpeRightNormalScreen = transform.Find("Operatings_vertical_other/RightNormalScreen");
                _highOrderOpeOpNormalScreen = transform.Find("Operatings_vertical_other/OppositeNormalScreen");

                leftoperaCom.transform.parent = _lowOrderOpeLeftNormalScreen;
                rightoperaCom.transform.parent = _lowOrderOpeRightNormalScreen;
                oppositeoperaCom.transform.parent = _lowOrderOpeOpNormalScreen;
                leftPlayerHead.transform.parent = headOtherLeftTrans; //TableHeadOtherPlayer
                rightPlayerHead.transform.parent = headOtherRightTrans;
                oppositePlayerHead.transform.parent = headOtherOpTrans;
            }

            myPlayerHead.transform.SetParent(bottomMyOperationTrans);

            if (!MonoSingleton<DDZSuperGuanEggManager>.Instance.inQuene) {
                tipCom.UpdateState(10);
                topCom.fakeTableBuyPanel.ShowPanel(true);
            }
            else {
                tipCom.UpdateState(99);
            }

            MonoSingleton<DDZSuperGuanEggManager>.Instance.innerTable = 0;

            magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            magicFaceCom.Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos,
                oppositePlayerHead.magicSendPos, myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos,
                rightPlayerHead.magicGetPos, oppositePlayerHead.magicGetPos);

            dizhuMaoFlyCom = transform.gameObject.AddComponent<UIDizhuMaoFly>();
            myCardsTran = transform.Find("MyHandCard");
            myCardsVertical = transform.Find("MyHandCardVertical");
            myCardsFireTran = transform.Find("MyHandCardFire/CardFire");
            myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
            mySelectFrameTran = transform.Find("MySelectFrame");
            myCardGroup_heng = transform.Find("myCardGroup_heng");

            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
            oppositePlayerHead.ChangeAiHeadShow(false);

            autoLipai = transform.Find("BottomParent/bottomRight/auto").GetComponent<UISoundButton>();
            autoLipaiEnableIcon = transform.Find("BottomParent/bottomRight/auto/icon").gameObject;
            autoLipaiUnEnableIcon = transform.Find("BottomParent/bottomRight/auto/unenableIcon").gameObject;
            autoLipai_cancel = transform.Find("BottomParent/bottomRight/auto_cancel").GetComponent<UISoundButton>();
            autoLipai.RemoveAllListeners();
            autoLipai.AddListener(OnClickAutoLipai);
            autoLipai_cancel.RemoveAllListeners();
            autoLipai_cancel.AddListener(OnClickCancelAutoLipai);

            shu_btn = transform.Find("BottomParent/bottomRight/shu").GetComponent<UISoundButton>();
            heng_btn = transform.Find("BottomParent/bottomRight/heng").GetComponent<UISoundButton>();
            shu_btn.RemoveAllListeners();
            shu_btn.AddListener(OnClickShu);
            heng_btn.RemoveAllListeners();
            heng_btn.AddListener(OnClickHeng);

            multiLock = transform.Find("BottomParent/bottomRight/TableMulti/Bg/multiLock").gameObject;
            multiLockTip = transform.Find("BottomParent/bottomRight/TableMulti/multiLockTips").gameObject;

            _liPaiCom = transform.Find("BottomParent/bottomRight/liPai").gameObject
                .TryAddComponent<DDZSuperGuanEggLiPai>();
            _liPaiCom.Init(this);

            // "1" means the vertical hand layout and "2" the horizontal one. Any other value keeps
            // the field default (vertical) and skips the first build.
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.cardSortType == "1") {
                _isHandCardsVertical = true;
                GameObjectEx.SetActiveEx(myCardsTran.gameObject, false);
                GameObjectEx.SetActiveEx(myCardsVertical.gameObject, true);

                myVerticalSelectCardList.Clear();
                DestroyAllMyCards();
                SetCardList(GetHandCardsRoot(), mycardslist, false);
                ResetMyCards(myCardsTran);

                GameObjectEx.SetActiveEx(heng_btn.gameObject, true);
                GameObjectEx.SetActiveEx(shu_btn.gameObject, false);
            } else if (MonoSingleton<DDZSuperGuanEggManager>.Instance.cardSortType == "2") {
                _isHandCardsVertical = false;
                GameObjectEx.SetActiveEx(myCardsTran.gameObject, true);
                GameObjectEx.SetActiveEx(myCardsVertical.gameObject, false);

                myVerticalSelectCardList.Clear();
                DestroyAllMyCards();
                SetCardList(GetHandCardsRoot(), mycardslist, false);
                ResetMyCards(myCardsTran);

                GameObjectEx.SetActiveEx(heng_btn.gameObject, false);
                GameObjectEx.SetActiveEx(shu_btn.gameObject, true);
            }
        }

        /// <summary>
        /// The hand is rebuilt under the new root, and the choice is saved as "1" (vertical).
        /// </summary>
        private void OnClickShu() {
            _isHandCardsVertical = true;
            GameObjectEx.SetActiveEx(myCardsTran.gameObject, false);
            GameObjectEx.SetActiveEx(myCardsVertical.gameObject, true);

            myVerticalSelectCardList.Clear();
            DestroyAllMyCards();
            SetCardList(GetHandCardsRoot(), mycardslist, false);
            ResetMyCards(myCardsTran);

            GameObjectEx.SetActiveEx(heng_btn.gameObject, true);
            GameObjectEx.SetActiveEx(shu_btn.gameObject, false);

            MonoSingleton<DDZSuperGuanEggManager>.Instance.SetSuperGuanEggCardSortTag("1");
        }

        /// <summary>
        /// The hand is rebuilt under the horizontal root, and the choice is saved as "2".
        /// </summary>
        private void OnClickHeng() {
            _isHandCardsVertical = false;
            GameObjectEx.SetActiveEx(myCardsTran.gameObject, true);
            GameObjectEx.SetActiveEx(myCardsVertical.gameObject, false);

            myVerticalSelectCardList.Clear();
            DestroyAllMyCards();
            SetCardList(GetHandCardsRoot(), mycardslist, false);
            ResetMyCards(myCardsTran);

            GameObjectEx.SetActiveEx(heng_btn.gameObject, false);
            GameObjectEx.SetActiveEx(shu_btn.gameObject, true);
            MonoSingleton<DDZSuperGuanEggManager>.Instance.SetSuperGuanEggCardSortTag("2");
        }

        private void OnClickAutoLipai() {
            StartCoroutine(RefreshTipsDataForLipai(true));
        }

        private void OnClickCancelAutoLipai() {
            StartCoroutine(RefreshTipsDataForLipai());
        }

        IEnumerator RefreshTipsDataForLipai(bool isSuo = false) {
            // Auto-sort and its cancel do nothing while autoplay is on or locking is turned off.
            // The tips then refresh for the new grouping.
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance._isTuoGuan || !_isSuoCanClick) {
                yield break;
            }
            //处理锁牌
            if (isSuo) {
                HandleAutoSort();
            }
            else {
                HandleAutoSortCancel();
            }

            yield return RefreshTipsData();
            UpdateTongHuaTipData();
        }

        private void SetLipaiBtnState(bool show) {
            GameObjectEx.SetActiveEx(autoLipai.gameObject, show);
            GameObjectEx.SetActiveEx(autoLipai_cancel.gameObject, !show);
        }

        private void UpdateAutoSortBtnState(List<EggCardInfo> cardInfoList) {
            if (autoLipai.gameObject.activeSelf) {
                // Auto-sort is turned on only when the plan has at least one tong hua group.
                var lipaiPlan = DDZSuperGuanEggCardLiPaiHelper.Lipai(cardInfoList, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum);
                if (lipaiPlan != null && lipaiPlan.TonghuaDic.Count > 0) {
                    autoLipai.interactable = true;
                    GameObjectEx.SetActiveEx(autoLipaiEnableIcon.gameObject, true);
                    GameObjectEx.SetActiveEx(autoLipaiUnEnableIcon.gameObject, false);
                }
                else {
                    autoLipai.interactable = false;
                    GameObjectEx.SetActiveEx(autoLipaiEnableIcon.gameObject, false);
                    GameObjectEx.SetActiveEx(autoLipaiUnEnableIcon.gameObject, true);
                }
            }
        }

        private void ReturnFakeTable() {
            tipCom.UpdateState(199);
            topCom.UpdateState(199);
            myPlayerHead.ResetRefund();
            leftPlayerHead.ResetRefund();
            rightPlayerHead.ResetRefund();
            oppositePlayerHead.ResetRefund();
        }

        private void StartSupei(int enableBaseCardItem) {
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
            SetLipaiBtnState(true);
            dizhuMaoFlyCom.Reset();
            tipCom.UpdateState(99);
            bottomCom.UpdateState(99);
            topCom.UpdateState(99);
            topCom.fakeTableBuyPanel.ShowPanel(false);
            tipCom.ShowRoomDesc();
            ClearDatas();
        }

        private void SendCardsHandler() {
            SoundMgr.Instance.PlayVoice(SoundConst.btn_click_positive);
            List<int> sendCardsList = new List<int>();
            if (_isHandCardsVertical) {
                foreach (var cardController in myVerticalSelectCardList) {
                    sendCardsList.Add(cardController.cardnum);
                }
            }
            else {
                foreach (var cardController in mycardslist) {
                    if (cardController.IsSelecting() && cardController.gameObject.activeSelf) {
                        sendCardsList.Add(cardController.cardnum);
                    }
                }
            }

            // At the start of a round there is nothing to beat, so an empty top is used and the
            // top type is 0.
            List<int> topcards = MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound ? new List<int>() : MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards;
            int topCardTypeId = topcards.Count == 0 ? 0 : MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId;
            int topBombType = 0;
            // Top type 15 is treated as 13 for type checks, as RefreshTipsData does, which marks
            // it as tianwangzha.
            if (topCardTypeId == 15) {
                topCardTypeId = 13;
            }

            DDZSuperGuanEggCardHelper.ConvertServerCardNumToLocal(topcards);
            DDZSuperGuanEggCardHelper.GetCardType(topcards, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out topBombType, topCardTypeId);

            int bombType = 0;
            int cardType = DDZSuperGuanEggCardHelper.GetCardType(sendCardsList, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out bombType, topCardTypeId);
            bool needGuideView;
            if (DDZSuperGuanEggCardHelper.CanSend(sendCardsList, topcards, cardType, topCardTypeId, bombType, topBombType, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out needGuideView)) {
                bool canSend = true;
                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound) {
                    List<EggCardGroup> selectableAllCardGroup = DDZSuperGuanEggCardHelper.GetAllCardGroup(sendCardsList, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum);
                    // At a round start, a selection that can be read as more than one card type
                    // opens a picker instead of sending. SelectedPlayCard then sends the chosen
                    // reading.
                    if (selectableAllCardGroup.Count > 1) {
                        canSend = false;
                        _selectableAllCardGroup = selectableAllCardGroup;
                        selectDiverseOutCard.SetAllCandidateGroups(_selectableAllCardGroup);
                        selectDiverseOutCard.tableClock.PlayCountdown(TempSetOpTime, nextTime);
                    }
                }

                if (canSend) {
                    //出牌时，上传所有锁牌回调中的lockId
                    List<int> lockIdList = GetLockIds();
                    // When CanSend sets needGuideView, type 15 is sent in place of the computed
                    // type.
                    if (needGuideView) {
                        cardType = 15;
                    }

                    // The card list is rebuilt for the chosen type before sending, so the server
                    // gets the cards for that type, not the raw selection.
                    sendCardsList = DDZSuperGuanEggCardHelper.GetSendCardList(sendCardsList, cardType, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, bombType);
                    TableMsgSender.Instance.SendMsg_PlayCardSuperGuan(sendCardsList, MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId,
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId, MonoSingleton<DDZSuperGuanEggManager>.Instance.ccrc, cardType, lockIdList);
                }
            }
            else {
                GameCommon.ShowTips("出牌的牌型不符合规则");
                if (_isHandCardsVertical) {
                    ClearVerticalSelectCards();
                }
                else {
                    foreach (var cardController in mycardslist) {
                        cardController.SetSelected(false, true);
                    }
                }
            }
        }

        private List<int> GetLockIds() {
            List<int> lockIdList = new List<int>();
            if (_isHandCardsVertical) {
                foreach (var card in myVerticalSelectCardList) {
                    if (IsSuoPaiItem(card) || IsAutoSortItem(card)) {
                        // Vertical cards sit two levels below the group node, whose name is the
                        // lock id. A plain group's index parses too, but the IsSuoPaiItem and
                        // IsAutoSortItem checks above keep those indexes out.
                        Int32.TryParse(card.transform.parent.parent.name, out int lockId);
                        if (!lockIdList.Contains(lockId)) {
                            lockIdList.Add(lockId);
                        }
                    }
                }
            }
            else {
                foreach (var card in mycardslist) {
                    if (card.IsSelecting() && card.gameObject.activeSelf) {
                        // Horizontal cards sit directly under the group node. Only names above
                        // 10000 are lock ids; smaller values are plain group indexes and are not
                        // sent.
                        Int32.TryParse(card.transform.parent.name, out int lockId);
                        if (lockId > 10000) {
                            if (!lockIdList.Contains(lockId)) {
                                lockIdList.Add(lockId);
                            }
                        }
                    }
                }
            }

            return lockIdList;
        }

        private void TipCards() {
            if (_isHandCardsVertical) {
                ClearVerticalSelectCards();
                _isReadySendSuoPai = false;

                // tipIndex is always checked before use, because the tips list can shrink between
                // calls when RefreshTipsData runs again.
                if (tipCard.Count > 0 && tipIndex < tipCard.Count && tipIndex > -1) {
                    List<SuperGuanEggCardEndgameClickable> needSelectedTips = new List<SuperGuanEggCardEndgameClickable>();
                    foreach (int card in tipCard[tipIndex]) {
                        bool isFindItem = false;
                        for (int i = 0; i < myCardsVertical.childCount - 1; i++) {
                            Transform tempTrans = myCardsVertical.GetChild(i);
                            // First pass: only plain groups (names under 10000), so a tip takes
                            // free cards before it breaks up a lock.
                            if (int.Parse(tempTrans.name) < 10000) {
                                for (int k = 0, size = tempTrans.childCount; k < size; k++) {
                                    Transform innerTrans = tempTrans.GetChild(k);
                                    if (innerTrans != null
                                        && innerTrans.gameObject.activeSelf
                                        && innerTrans.name.IndexOf("suo") == -1) {
                                        for (int j = 0; j < maxNumOfRow; j++) {
                                            Transform cardTrans = innerTrans.GetChild(j);
                                            if (cardTrans != null && cardTrans.gameObject.activeSelf) {
                                                SuperGuanEggCardEndgameClickable tempCard = cardTrans.GetComponent<SuperGuanEggCardEndgameClickable>();
                                                if (tempCard.cardnum == card && tempCard.gameObject.activeSelf && !tempCard.IsSelecting()) {
                                                    isFindItem = true;
                                                    tempCard.SetSelecting(true);
                                                    myVerticalSelectCardList.Add(tempCard);
                                                    needSelectedTips.Add(tempCard);
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    if (isFindItem) {
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // If plain groups cannot supply every card, the partial pick is undone and
                    // manual lock groups are tried one at a time.
                    if (needSelectedTips.Count != tipCard[tipIndex].Count) {
                        myVerticalSelectCardList.Clear();
                        foreach (SuperGuanEggCardEndgameClickable needSelectedTip in needSelectedTips) {
                            needSelectedTip.SetSelecting(false);
                        }

                        needSelectedTips.Clear();
                        //检查出不管解锁没解锁的情况， 做到不完全符合最优解时， 做选择
                        for (int i = 0; i < myCardsVertical.childCount - 1; i++) {
                            Transform tempTrans = myCardsVertical.GetChild(i);
                            if (needSelectedTips.Count == tipCard[tipIndex].Count) break;
                            // Only a manual lock group that holds every card of the tip alone is
                            // kept. A partial match is cleared before the next group.
                            if (int.Parse(tempTrans.name) > 10000 && int.Parse(tempTrans.name) < 20000) {
                                foreach (int card in tipCard[tipIndex]) {
                                    for (int k = 0, size = tempTrans.childCount; k < size; k++) {
                                        Transform innerTrans = tempTrans.GetChild(k);
                                        if (innerTrans != null
                                            && innerTrans.gameObject.activeSelf
                                            && innerTrans.name.IndexOf("suo") == -1) {
                                            for (int j = 0; j < maxNumOfRow; j++) {
                                                Transform cardTrans = innerTrans.GetChild(j);
                                                if (cardTrans != null && cardTrans.gameObject.activeSelf) {
                                                    SuperGuanEggCardEndgameClickable tempCard = cardTrans.GetComponent<SuperGuanEggCardEndgameClickable>();
                                                    if (tempCard.cardnum == card && tempCard.gameObject.activeSelf && !tempCard.IsSelecting()) {
                                                        tempCard.SetSelecting(true);
                                                        myVerticalSelectCardList.Add(tempCard);
                                                        needSelectedTips.Add(tempCard);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                if (needSelectedTips.Count == tipCard[tipIndex].Count) {
                                    break;
                                }

                                myVerticalSelectCardList.Clear();
                                foreach (var selectedTip in needSelectedTips) {
                                    selectedTip.SetSelecting(false);
                                }
                                needSelectedTips.Clear();
                            }
                        }
                    }

                    // The last fallback is auto-sort groups (names above 20000), under the same
                    // whole-group rule.
                    if (needSelectedTips.Count != tipCard[tipIndex].Count) {
                        myVerticalSelectCardList.Clear();
                        foreach (var selectedTip in needSelectedTips) {
                            selectedTip.SetSelecting(false);
                        }
                        needSelectedTips.Clear();

                        //检查出不管解锁没解锁的情况， 做到不完全符合最优解时， 做选择
                        for (int i = 0; i < myCardsVertical.childCount - 1; i++) {
                            Transform tempTrans = myCardsVertical.GetChild(i);
                            if (needSelectedTips.Count == tipCard[tipIndex].Count) break;
                            if (int.Parse(tempTrans.name) > 20000) {
                                foreach (int card in tipCard[tipIndex]) {
                                    for (int k = 0, size = tempTrans.childCount; k < size; k++) {
                                        Transform innerTrans = tempTrans.GetChild(k);
                                        if (innerTrans != null
                                            && innerTrans.gameObject.activeSelf
                                            && innerTrans.name.IndexOf("suo") == -1) {
                                            for (int j = 0; j < maxNumOfRow; j++) {
                                                Transform cardTrans = innerTrans.GetChild(j);
                                                if (cardTrans != null && cardTrans.gameObject.activeSelf) {
                                                    SuperGuanEggCardEndgameClickable tempCard = cardTrans.GetComponent<SuperGuanEggCardEndgameClickable>();
                                                    if (tempCard.cardnum == card && tempCard.gameObject.activeSelf && !tempCard.IsSelecting()) {
                                                        tempCard.SetSelecting(true);
                                                        myVerticalSelectCardList.Add(tempCard);
                                                        needSelectedTips.Add(tempCard);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                if (needSelectedTips.Count == tipCard[tipIndex].Count) {
                                    break;
                                }

                                myVerticalSelectCardList.Clear();
                                foreach (var selectedTip in needSelectedTips) {
                                    selectedTip.SetSelecting(false);
                                }
                                needSelectedTips.Clear();
                            }
                        }
                    }

                    // Tips cycle in turn: after the last one the index goes back to 0.
                    if (tipIndex >= tipCard.Count - 1 || tipIndex < 0) {
                        tipIndex = 0;
                    }
                    else {
                        tipIndex++;
                    }
                }
                else {
                    GameCommon.ColorDebug("您没有牌大过对手");
                }
            }
            else {
                foreach (var card in mycardslist) {
                    card.SetSelecting(false);
                }

                if (tipCard.Count > 0 && tipIndex < tipCard.Count && tipIndex > -1) {
                    foreach (int card in tipCard[tipIndex]) {
                        for (int j = 0; j < mycardslist.Count; j++) {
                            // Each tip card picks the first visible card of that number that is
                            // not yet selected, so a pair picks two separate copies.
                            if (mycardslist[j].cardnum == card && mycardslist[j].gameObject.activeSelf && !mycardslist[j].IsSelecting()) {
                                mycardslist[j].SetSelecting(true);
                                break;
                            }
                        }
                    }

                    if (tipIndex >= tipCard.Count - 1 || tipIndex < 0) {
                        tipIndex = 0;
                    }
                    else {
                        tipIndex++;
                    }
                }
                else {
                    GameCommon.ColorDebug("您没有牌大过对手");
                }
            }
        }

        protected override void OnEnable() {
            base.OnEnable();
            MonoSingleton<DDZSuperGuanEggManager>.Instance.IsShowedLoading = true;
            gameObject.AddComponent<UIViewResize>();
            float valueX = transform.GetComponent<RectTransform>().offsetMin.x;
            bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(valueX, 145);
            transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta =
                new Vector2(Screen.width, 62);

            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();
            SoundMgr.Instance.PlayBGAudio(SoundConst.bgm_table);
            StartCoroutine(LoadRes());
            StartCoroutine(MonoSingleton<DDZTableCardEff>.Instance.LoadRes());
            
            MonoSingleton<ScenesMgr>.Instance.closeBlur(false);
            MonoSingleton<DDZTableCardEff>.Instance.initData(myCardsTran, myCardsFireTran, null);

            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            MonoSingleton<TableManager>.Instance.CurPlayMode = "super_guandan";
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
        }

        IEnumerator LoadRes() {
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_HAND_PREFAB,
                typeof(GameObject),
                (pref) => { _cardHandPrefab = pref as GameObject; });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_HAND_GROUP_PREFAB,
                typeof(GameObject),
                (pref) => { _cardHandGroupPrefab = pref as GameObject; });
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB,
                typeof(GameObject),
                (pref) => { _cardPrefab = pref as GameObject; });
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M,
                typeof(GameObject),
                (pref) => { _cardPrefab_M = pref as GameObject; });
            yield return null;

            isinitfinsh = true;
            canNext = true;

            Transform cameraTrans = transform.Find("Camera");

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject),
                (pref) => {
                    _effectCameraObj = Instantiate(pref as GameObject, cameraTrans);
                    _effectCamera = _effectCameraObj.GetComponent<Camera>();
                    playingEffectCount = 0;
                    _effectCameraObj.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
                });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab",
                typeof(GameObject),
                (pref) => { Instantiate(pref as GameObject, cameraTrans); });

            StartCoroutine(PreLoadAllEffect());

            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(TOU_YOU_PREFAB,
                typeof(GameObject),
                (pref) => { _touyouEffectPrefab = pref as GameObject; }, false);
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(JIE_FENG_PREFAB,
                typeof(GameObject),
                (pref) => { _jiefengEffectPrefab = pref as GameObject; }, false);
        }

        public IEnumerator PreLoadAllEffect() {
            // The dictionary is static and shared across instances, and OnRemoveListener sets it
            // to null. Preloading is skipped if it already has entries.
            if (bbEffectDict == null) {
                bbEffectDict = new Dictionary<string, GameObject>();
            }

            if (bbEffectDict.Count > 0)
                yield break;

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

        public void PreLoadOneEffect(string path) {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path,
                (go) => {
                    // A load that finishes after the pool is gone, or after the dictionary was
                    // cleared, is dropped.
                    if (go == null || effectPoolTrans == null) return;
                    var gameObject = Instantiate(go, effectPoolTrans);
                    if (gameObject == null) return;
                    gameObject.SetActiveEx(false);
                    Set3DeffectLayer(gameObject.transform);
                    if (bbEffectDict != null) {
                        // Dictionary.Add throws on a duplicate key, so each path must be preloaded
                        // only once while the dictionary is alive.
                        bbEffectDict.Add(path, gameObject);
                    }
                }, false);
        }

        /// <summary>
        /// First pass finds the lowest sorting order among enabled renderers and canvases. Nodes
        /// that set or lower the minimum keep their layer; all others move to the UI layer.
        /// </summary>
        public void Set3DeffectLayer(Transform parent) {
            var rendererTran = parent.GetComponentsInChildren<Transform>(true);
            var orderChange = 10000;
            foreach (var trans in rendererTran) {
                var ps = trans.GetComponent<ParticleSystem>();
                if (ps != null) {
                    var r = ps.GetComponent<Renderer>();
                    if (!r.enabled)
                        continue;
                    var order = r.sortingOrder;
                    if (order < orderChange) {
                        orderChange = order;
                        continue;
                    }
                }

                var c = trans.GetComponent<Canvas>();
                if (c != null && c.enabled) {
                    var order = c.sortingOrder;
                    if (order < orderChange) {
                        orderChange = order;
                        continue;
                    }
                }

                var mesh = trans.GetComponent<MeshRenderer>();
                if (mesh != null && mesh.enabled) {
                    var order = mesh.sortingOrder;
                    if (order < orderChange) {
                        orderChange = order;
                        continue;
                    }
                }

                var skinMesh = trans.GetComponent<SkinnedMeshRenderer>();
                if (skinMesh != null) {
                    var order = skinMesh.sortingOrder;
                    if (order < orderChange) {
                        orderChange = order;
                        continue;
                    }
                }

                trans.gameObject.layer = LayerUI;
            }

            // Second pass moves every order down so the lowest becomes 0. For example, orders 5, 7
            // and 12 become 0, 2 and 7.
            foreach (var trans in rendererTran) {
                var ps = trans.GetComponent<ParticleSystem>();
                if (ps != null) {
                    var r = ps.GetComponent<Renderer>();
                    if (r.enabled) {
                        var order = r.sortingOrder;
                        r.sortingOrder = order - orderChange;
                        continue;
                    }
                }

                var c = trans.GetComponent<Canvas>();
                if (c != null && c.enabled) {
                    var order = c.sortingOrder;
                    c.sortingOrder = order - orderChange;
                    continue;
                }

                var mesh = trans.GetComponent<MeshRenderer>();
                if (mesh != null && mesh.enabled) {
                    var order = mesh.sortingOrder;
                    mesh.sortingOrder = order - orderChange;
                    continue;
                }

                var skinMesh = trans.GetComponent<SkinnedMeshRenderer>();
                if (skinMesh != null && skinMesh.enabled) {
                    var order = skinMesh.sortingOrder;
                    skinMesh.sortingOrder = order - orderChange;
                }
            }

            // Third pass adds 10 to every enabled renderer or canvas; the example above ends at
            // 10, 12 and 17.
            foreach (var trans in rendererTran) {
                var r = trans.GetComponent<Renderer>();
                if (r != null && r.enabled) {
                    r.sortingOrder += 10;
                    continue;
                }

                var c = trans.GetComponent<Canvas>();
                if (c != null && c.enabled) {
                    c.sortingOrder += 10;
                }
            }
        }

        public IEnumerator LoadEffectFromPool(string name, float time = 3f, Transform parentTrans = null,
            float delay = 0f, Vector3 localPosition = default, bool isLast = false, bool isfanzhuan = false, int cardNum = 0) {
            // Depends on PreLoadAllEffect having filled bbEffectDict. An unknown name only logs an
            // error.
            if (bbEffectDict.ContainsKey(name)) {
                GameObject obj = bbEffectDict[name];
                // One pooled object per effect: asking for it while it plays turns it off and
                // returns, so a retrigger does not restart it.
                if (obj.activeSelf) {
                    obj.SetActive(false);
                    yield break;
                }

                if (name.Contains("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab")) {
                    time = 2.7f; //专门 修改 2.7s的虎狸 bb特效
                }
                else if (name.Contains("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab")) {
                    time = 2.5f; //专门 手动 修改 2.5s的狼 bb特效 ，编辑器是3.03s，太长了
                }
                else if (name.Contains("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab")) {
                    time = 2.4f; //专门 手动 修改 2.4 s的白虎 bb特效 ，编辑器是2.57s，太长了
                }
                else if (name.Contains("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab")) {
                    time = 3f; //专门 修改 3s的龙 bb特效
                }
                else if (name.Contains("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab")) {
                    time = 2.8f; //专门 手动 修改 2.8 s的凤凰 bb特效
                }

                Transform tran = obj.transform;
                // The effect is placed in the parent's local space, then put back under the pool
                // so that its world position stays.
                if (parentTrans != null) {
                    tran.SetParent(parentTrans);
                    tran.localPosition = localPosition;
                    tran.SetParent(effectPoolTrans);
                }

                if (isLast) {
                    tran.SetAsLastSibling();
                }

                yield return new WaitForSeconds(delay);
                if (name == "ZhadanEff/BombBlast.prefab") {
                    var animation = obj.GetComponent<UnityEngine.Animation>();
                    if (cardNum == 0) {
                        animation.clip = animation.GetClip("zhadanBlast1");
                    }
                    else {
                        animation.clip = animation.GetClip("zhadanBlast");
                    }
                }

                if (isfanzhuan) {
                    tran.localScale = new Vector3(-1, 1, 1); //让特效的条状光效反转过来
                } else {
                    tran.localScale = new Vector3(Mathf.Abs(tran.localScale.x), tran.localScale.y, tran.localScale.z);
                }

                // Every increment here is matched by the decrement after the wait. Stopping the
                // coroutine in between leaves the counter too high and the effect camera on.
                playingEffectCount++;
                obj.SetActive(true);
                var skeleton = obj.GetComponent<SkeletonGraphic>();
                if (skeleton != null) {
                    if (name == N_XING_ZHA_PREFAB) {
                        // The star-bomb effect picks its animation by card count; for example, 7
                        // gives "7xing".
                        var s = $"{cardNum}xing";
                        skeleton.AnimationState.SetAnimation(0, s, false);
                    }
                    else {
                        skeleton.AnimationState.SetAnimation(0, skeleton.SkeletonData.Animations.Items[0], false);
                    }
                }
                else {
                    var skletonAnimation = obj.GetComponent<SkeletonAnimation>();
                    if (skletonAnimation != null) {
                        obj.transform.localPosition = Vector3.zero;
                        var anims = skletonAnimation.skeleton.Data.Animations;
                        // A single-animation skeleton plays that clip. Otherwise the clip whose
                        // name contains "pad" is picked on pad screens, and the other on normal
                        // screens.
                        if (anims.Count == 1) {
                            string animName = "";
                            foreach (var anim in anims) {
                                animName = anim.Name;
                            }

                            skletonAnimation.AnimationState.SetAnimation(0, animName, false);
                        }
                        else {
                            var adapterType = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
                            if (name == "DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab") {
                                if (GameCommon.IsPadScreen()) {
                                    skletonAnimation.transform.localScale = new Vector3(0.56f, 0.56f, 1f);
                                }
                                else {
                                    skletonAnimation.transform.localScale = Vector3.one;
                                }
                            }

                            foreach (var anim in anims) {
                                var ani_type = anim.Name.Contains("pad") ? "pad_ani" : "normal_ani";
                                if (ani_type.Equals(adapterType)) {
                                    skletonAnimation.AnimationState.SetAnimation(0, anim.Name, false);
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
            else {
                Debug.LogError("no effect!");
            }
        }

        private const string TOU_YOU_PREFAB = "EffPref/DDZ_Guan_Egg/tou_you/TableTouYouEffect.prefab";
        private const string JIE_FENG_PREFAB = "EffPref/DDZ_Guan_Egg/jie_feng/JieFengEffect.prefab";

        /// <summary>
        /// The multi-lock tip hides after 2 s; the lock icon stays.
        /// </summary>
        private void OnTouyou() {
            GameObjectEx.SetActiveEx(multiLock, true);
            GameObjectEx.SetActiveEx(multiLockTip, true);
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(2.0F);
            seq.AppendCallback(() => { GameObjectEx.SetActiveEx(multiLockTip, false); });
        }

        void Update() {
            if (isinitfinsh) {
                HandleMessage();
            }
        }

        private void HandleMessage() {
            UITableSuperGuanEgg parentView = this;
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.actionList.Count > 0) {
                // While a handler is still running (canNext is false), messages wait in the queue.
                // Each branch that clears canNext must set it back, often at the end of a
                // coroutine, or message processing stops for good.
                if (!canNext) {
                    return;
                }

                // A message is taken off the queue only once canNext allows it, so messages are
                // handled one at a time and in order.
                TMsgBody msg = MonoSingleton<DDZSuperGuanEggManager>.Instance.actionList.Dequeue();
                if (msg.Name.Equals("table_info")) {
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.innerTable = 1;
                    canNext = false;
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.inQuene = false;
                    DDZ.Table.TableInfo castTableInfo =
                        (msg.registerObj as TableInfoPackage).result;
                    EventCenter.Instance.SendEvent(EventId.CLOSEJINGDIANMATCH, castTableInfo.tableKindId);

                    MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo = castTableInfo;
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum = castTableInfo.jipai;
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.callModeGrab = castTableInfo.config.grab == 1;
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict =
                        new Dictionary<int, DDZ.Table.TableSeat>();
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict.Add(1,
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.seat1);
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict.Add(2,
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.seat2);
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict.Add(3,
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.seat3);
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict.Add(4,
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.seat4);
                    // Seats go round 1→2→3→4→1. Right is the next seat, opposite the one after,
                    // left the one before. For example, seat 3 has right 4, opposite 1, left 2.
                    if (castTableInfo.seat1.uid == UserData.Instance.userId) {
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId = 1;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId = 2;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId = 3;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId = 4;
                    }
                    else if (castTableInfo.seat2.uid == UserData.Instance.userId) {
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId = 2;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId = 3;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId = 1;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId = 4;
                    }
                    else if (castTableInfo.seat3.uid == UserData.Instance.userId) {
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId = 3;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId = 4;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId = 2;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId = 1;
                    }
                    else if (castTableInfo.seat4.uid == UserData.Instance.userId) {
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId = 4;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId = 1;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId = 3;
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId = 2;
                    }

                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001,
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002,
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003,
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1004,
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId]);

                    //装扮信息下发之前,先广播一下不然第一条牌局记录会看不到装扮
                    EventCenter.Instance.SendEvent(4206);

                    myoperaCom.tableClock.SetDecoration(1001);
                    leftoperaCom.tableClock.SetDecoration(1002);
                    rightoperaCom.tableClock.SetDecoration(1003);
                    oppositeoperaCom.tableClock.SetDecoration(1004);

                    MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender =
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId].sex;
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender =
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId].sex;
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender =
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId].sex;
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender =
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId].sex;
                    Singleton<CardPlayerMgr>.Instance.MyDayCardRecorderCount =
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId].cardNote;
                    Singleton<CardPlayerMgr>.Instance.MyTimeCardRecorderCount =
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId].cardNoteByTimes;
                    Singleton<CardPlayerMgr>.Instance.MyInfiniteCardRecorderCount =
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId].cardNoteInfinite;

                    tipCom.ShowRoomDesc();

                    if (castTableInfo.isReconnect) {
                        tipCom.SetJiPaiTipShowReconnect();
                        if (castTableInfo.completeList != null && castTableInfo.completeList.Count > 0) {
                            int count = castTableInfo.completeList.Count;
                            for (int i = 0; i < count; i++) {
                                // completeList holds 0-based seat indexes in finishing order.
                                // Adding 1 gives the seat id, and i + 1 is the finishing rank.
                                int orderId = castTableInfo.completeList[i] + 1;
                                if (orderId == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId) {
                                    parentView.myoperaCom.DisplayYouPic(i + 1);
                                }
                                else if (orderId == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId) {
                                    parentView.rightoperaCom.DisplayYouPic(i + 1);
                                }
                                else if (orderId == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId) {
                                    parentView.oppositeoperaCom.DisplayYouPic(i + 1);
                                }
                                else if (orderId == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId) {
                                    parentView.leftoperaCom.DisplayYouPic(i + 1);
                                }
                            }
                        }

                        
                        List<int> myCards = MonoSingleton<DDZSuperGuanEggManager>.Instance
                            .tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId]
                            .card;
                        List<int> teamCards = MonoSingleton<DDZSuperGuanEggManager>.Instance
                            .tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId]
                            .card;
                        // A reconnect with an empty hand while the teammate still has cards shows
                        // the teammate's cards, as the team-cards case further down does.
                        if (myCards.Count == 0 && teamCards.Count > 0) {
                            _lockCardsGroupList = new List<SuperGuanEggLockCardsGroup>();
                            unLockCards = teamCards;
                            myVerticalSelectCardList.Clear();
                            DestroyAllMyCards();
                            SetCardList(GetHandCardsRoot(), mycardslist, false);
                            ResetMyCards(myCardsTran);
                            GameObjectEx.SetActiveEx(_teamCardTip, true);
                            UpdateTongHuaTipData();
                        }
                        else if (myCards.Count > 0) {
                            ClearVerticalSelectCards();
                            DestroyAllMyCards();
                        }

                        bool isMyTeamXianShou = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId].isXianshou;

                        if (isMyTeamXianShou) {
                            dizhuMaoFlyCom.SetDizhumaoShow2(myPlayerHead.dizhumaoPos, oppositePlayerHead.dizhumaoPos);
                        } else {
                            dizhuMaoFlyCom.SetDizhumaoShow2(leftPlayerHead.dizhumaoPos, rightPlayerHead.dizhumaoPos);
                        }

                        MonoSingleton<DDZSuperGuanEggManager>.Instance.isMyTeamXianShou = isMyTeamXianShou;
                        myPlayerHead.ShowNongMinTag(!isMyTeamXianShou);
                        oppositePlayerHead.ShowNongMinTag(!isMyTeamXianShou);
                        leftPlayerHead.ShowNongMinTag(isMyTeamXianShou);
                        rightPlayerHead.ShowNongMinTag(isMyTeamXianShou);
                    }

                    myPlayerHead.SetMySeatInfo();
                    myPlayerHead.SetPlayerDataInfo(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId].uid, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId);
                    leftPlayerHead.SetPlayerDataInfo(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId].uid, MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId);
                    rightPlayerHead.SetPlayerDataInfo(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId].uid, MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId);
                    oppositePlayerHead.SetPlayerDataInfo(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId].uid, MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId);

                    // Lock groups and unlocked cards from table_info replace the local ones. Any
                    // branch above that builds the hand from other data runs before this
                    // assignment.
                    _lockCardsGroupList = castTableInfo.lockCardsGroups;
                    unLockCards = castTableInfo.unlockCards;

                    // TableinfoHandler sets canNext back to true when it finishes. Until then no
                    // other message is handled.
                    StartCoroutine(TableinfoHandler(castTableInfo));
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.ccrc = castTableInfo.stat.ccrc;
                    MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
                }
                else if (msg.Name.Equals("table_call")) {
                    int baseMulti = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.config.basemulti;
                    string actionName = msg.ActionName;
                    switch (actionName) {
                        case "next":
                        {
                            canNext = false;
                            TableCallNext callNext = (msg.registerObj as TableCallNextPackage).result;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.ccrc = callNext.stat.ccrc;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.called = callNext.stat.call;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.calledGrab = MonoSingleton<DDZSuperGuanEggManager>.Instance.called >= 1;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.canCatchCardsServer = callNext.canCatchCards;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards = callNext.stat.topcard;

                            // The turn handler runs only in play state 20. In any other state
                            // the queue is released at once.
                            if (callNext.stat.state == 20) {
                                StartCoroutine(NextHandler(callNext));
                            }
                            else {
                                canNext = true;
                            }

                            break;
                        }
                        case "call":
                        {
                            TableCallCAll callCAll = (msg.registerObj as TableCallCAllPackage).result;
                            // A negative call value is treated as 0 for voice selection only. The
                            // seat display still gets the raw value.
                            int tempCall = callCAll.call < 0 ? 0 : callCAll.call;
                            string sound = "";
                            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.callModeGrab) {
                                if (callCAll.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId) {
                                    myoperaCom.OutShowGrab(callCAll.call);
                                    sound =
                                        TableVoiceHelper.QiangDiZhu(
                                            MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender, tempCall == 1,
                                            MonoSingleton<DDZSuperGuanEggManager>.Instance.called);
                                }
                                else if (callCAll.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance
                                    .leftSeatId) {
                                    leftoperaCom.OutShowGrab(callCAll.call);
                                    sound =
                                        TableVoiceHelper.QiangDiZhu(
                                            MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender, tempCall == 1,
                                            MonoSingleton<DDZSuperGuanEggManager>.Instance.called);
                                }
                                else if (callCAll.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance
                                    .rightSeatId) {
                                    rightoperaCom.OutShowGrab(callCAll.call);
                                    sound =
                                        TableVoiceHelper.QiangDiZhu(
                                            MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender, tempCall == 1,
                                            MonoSingleton<DDZSuperGuanEggManager>.Instance.called);
                                }
                                else if (callCAll.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance
                                    .oppositeSeatId) {
                                    oppositeoperaCom.OutShowGrab(callCAll.call);
                                    sound =
                                        TableVoiceHelper.QiangDiZhu(
                                            MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender,
                                            tempCall == 1, MonoSingleton<DDZSuperGuanEggManager>.Instance.called);
                                }
                            }
                            else {
                                if (callCAll.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId) {
                                    myoperaCom.OutShowCall(callCAll.call);
                                    sound =
                                        TableVoiceHelper.JiaoFen(
                                            MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender, tempCall,
                                            MonoSingleton<DDZSuperGuanEggManager>.Instance.called);
                                }
                                else if (callCAll.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance
                                    .leftSeatId) {
                                    leftoperaCom.OutShowCall(callCAll.call);
                                    sound =
                                        TableVoiceHelper.JiaoFen(
                                            MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender, tempCall,
                                            MonoSingleton<DDZSuperGuanEggManager>.Instance.called);
                                }
                                else if (callCAll.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance
                                    .rightSeatId) {
                                    rightoperaCom.OutShowCall(callCAll.call);
                                    sound =
                                        TableVoiceHelper.JiaoFen(
                                            MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender, tempCall,
                                            MonoSingleton<DDZSuperGuanEggManager>.Instance.called);
                                }
                                else if (callCAll.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance
                                    .oppositeSeatId) {
                                    oppositeoperaCom.OutShowCall(callCAll.call);
                                    sound =
                                        TableVoiceHelper.JiaoFen(
                                            MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender,
                                            tempCall, MonoSingleton<DDZSuperGuanEggManager>.Instance.called);
                                }
                            }

                            if (sound != null) {
                                SoundMgr.Instance.PlayVoice(sound);
                            }

                            break;
                        }
                        case "game_start":
                        {
                            EventCenter.Instance.SendEvent(EventId.CLOSESENDECREWARDFIRSTWIN); //关闭福袋的发送记录

                            MonoSingleton<DDZSuperGuanEggManager>.Instance.inGame = true;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.innerTable = 1;
                            _isCanClickTongHua = true;
                            TableCallGameStart gameStart = (msg.registerObj as TableCallGameStartPackage).result;

#region 初始化一些值
                            // Lock-id counters start again each hand. The server replaces the old
                            // groups, so ids can be reused.
                            normalSuoIdx = 10000;
                            lipaiSuoIdx = 20000;
#endregion

                            MonoSingleton<DDZSuperGuanEggManager>.Instance.ccrc = gameStart.stat.ccrc;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.canShowDesignationAni = false;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum = gameStart.jipai;
                            _isSuoCanClick = true;
                            _liPaiCom.SetSuoGray(true);
                            tipCom.UpdateState(20);
                            tipCom.StartShowJiPaiAni();
                            topCom.UpdateState(20);
                            bottomCom.UpdateState(20);
                            myoperaCom.UpdateState(30);
                            leftoperaCom.UpdateState(30);
                            rightoperaCom.UpdateState(30);
                            oppositeoperaCom.UpdateState(30);
                            bool isMyTeamXianShou = gameStart.isXianshou;
                            if (isMyTeamXianShou) {
                                dizhuMaoFlyCom.PlayDizhumaoFly2(myPlayerHead.dizhumaoPos, oppositePlayerHead.dizhumaoPos);
                            } else {
                                dizhuMaoFlyCom.PlayDizhumaoFly2(leftPlayerHead.dizhumaoPos, rightPlayerHead.dizhumaoPos);
                            }

                            MonoSingleton<DDZSuperGuanEggManager>.Instance.isMyTeamXianShou = isMyTeamXianShou;
                            myPlayerHead.ShowNongMinTag(!isMyTeamXianShou);
                            oppositePlayerHead.ShowNongMinTag(!isMyTeamXianShou);
                            leftPlayerHead.ShowNongMinTag(isMyTeamXianShou);
                            rightPlayerHead.ShowNongMinTag(isMyTeamXianShou);

                            mycards = gameStart.seatCards;
                            unLockCards = gameStart.seatCards;

                            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.cardSortType == "1") {
                                //第一次进来的处理方式
                                myCardsVertical.transform.localScale = new Vector3(0, 1, 1);
                                SetCardList(GetHandCardsRoot(), mycardslist, false);
                                ResetMyCards(myCardsTran);

                                UpdateTongHuaTipData();

                                myCardsVertical.transform.DOScale(Vector3.one, 0.5f);

                                bottomCom.multiCom.RefreshMultiWithStat(gameStart.stat, baseMulti);
                                Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameStart.myCardNote;
                                EventCenter.Instance.SendEvent(EventId.UpdateMyPlayerRecordCardInfo);

                            } else if (MonoSingleton<DDZSuperGuanEggManager>.Instance.cardSortType == "2") {
                                //这次，初始化发牌在变换牌的排序显示方式。 因此我们在那个地方有个发牌的动画
                                ClearSendCardAni();

                                tempCardList.Clear();
                                SetTempCardList(mycards); //造一些临时的牌

                                int tempCardCount = this.tempCardList.Count;   //这是临时牌的数量
                                
                                GameCommon.ColorDebug($"本次数量为{tempCardCount}", Color.yellow);

                                for (int i = 0; i < tempCardCount; i++) {

                                    //将发次牌造通过过程得到的位置、大小和角度，装进一个Transform里
                                    var currentPanel = tempCardList[i].transform;
                                    //记录最终发牌的位置
                                    var endPos = Vector3.zero;
                                    currentPanel.DOKill();
                                    currentPanel.localPosition = Vector3.zero;
                                    currentPanel.localScale = Vector3.one;
                                    currentPanel.rotation = new Quaternion(0, 0, 0, 0);

                                    //通过协程来做timmer
                                    Sequence seq = DOTween.Sequence();

                                    //通过定位添加协程
                                    if (sequences == null) {
                                        sequences = new List<Sequence>();
                                    }

                                    sequences.Add(seq);

                                    //添加出牌动画的协程定时器
                                    seq.AppendInterval(0.01f * (i + 10) * Mathf.Pow(i, 1.5f) / tempCardCount);

                                    //走出从牌堆中，到离开牌堆，到牌移动到最终位置
                                    var path = new Vector3[3];
                                    path[0] = endPos - new Vector3(0, 300, 0);
                                    path[1] = endPos + new Vector3(20, 30, 0);
                                    path[2] = endPos;
                                    seq.Append(currentPanel.DOLocalPath(path, 0.3F, PathType.Linear, PathMode.Full3D,10)
                                        .SetEase(Ease.OutQuart));
                                    seq.Join(currentPanel.DORotate(new Vector3(0, 0, 0), 0.3F, RotateMode.Fast));
                                    seq.Join(currentPanel.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.15f)
                                        .OnComplete(() => { currentPanel.DOScale(new Vector3(1, 1, 1), 0.15f); }));

                                    // Each sequence's id is its loop index as a string, so
                                    // ClearSendCardAni can kill them with DOTween.Kill("0"), "1",
                                    // and so on.
                                    seq.SetId(i.ToString());

                                    //变量变量回到起始位置
                                    currentPanel.localPosition = path[0];
                                    currentPanel.Rotate(0, 0, -40f);
                                }
                                
                                //发牌结束，还原到普通情况
                                Sequence seq_end = DOTween.Sequence();
                                // 2 s covers the longest dealing delay plus the 0.3 s flight.
                                // After that the temporary cards are replaced with the real hand.
                                seq_end.AppendInterval(2.0f);
                                seq_end.AppendCallback(() => {

                                    for (int i = 0; i < tempCardCount; i++) {
                                        tempCardList[i].DOKill();
                                    }

                                    DestroyAllMyCards();
                                    SetCardList(GetHandCardsRoot(), mycardslist, false);
                                    ResetMyCards(myCardsTran);

                                    UpdateTongHuaTipData();

                                    bottomCom.multiCom.RefreshMultiWithStat(gameStart.stat, baseMulti);
                                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameStart.myCardNote;
                                    EventCenter.Instance.SendEvent(EventId.UpdateMyPlayerRecordCardInfo);
                                });
                            }

                            break;
                        }
                        case "start_jiabei":
                        {
                            canNext = false;
                            TableCallStartJiabei startJiabei = (msg.registerObj as TableCallStartJiabeiPackage)
                                .result;
                            StartCoroutine(StartJiabeiHandler(startJiabei));
                            break;
                        }
                        case "card":
                        {
                            canNext = false;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.isMyOutTurn = false;
                            TableCallCard callCard = (msg.registerObj as TableCallCardPackage).result;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.ccrc = callCard.stat.ccrc;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId = callCard.topCardTypeId;
                            int localBombType = ConverServerBombTypeToLocal(callCard.topBombTypeId);
                            // A new round starts when the last top-card seat is the one now to act
                            // (everyone else passed) or when there is no top seat (0).
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound =
                                callCard.stat.topseat == callCard.stat.nowop || callCard.stat.topseat == 0;

                            SetOperatingBtnAboveHandcard(callCard.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId);
                            int currentLeftCardCount = 0;
                            if (callCard.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId) {
                                if (callCard.handCards.Count == 0) {
                                    SetOperatingBtnAboveHandcard(false);
                                }

                                mycards = callCard.handCards;
                                DDZSuperGuanEggCardHelper.ConvertServerCardNumToLocal(mycards);

                                currentLeftCardCount = mycards.Count;
                                
                                //先清除没用的牌局记录
                                myoperaCom.ClearOutCards();

                                //如果是竖版的
                                if (_isHandCardsVertical) {
                                    // If the player had cards selected, those are the cards taken
                                    // out. Otherwise the played cards are found from the server
                                    // list (for auto or timed plays).
                                    if (myVerticalSelectCardList.Count > 0) {
                                        if (callCard.cards != null && callCard.cards.Count > 0) {
                                            for (int i = 0; i < myVerticalSelectCardList.Count; i++) {
                                                GameObjectEx.SetActiveEx(myVerticalSelectCardList[i].gameObject, false);
                                                //如果最后一张被打出去， 也要隐藏锁牌
                                                for (int k = 0, size = myVerticalSelectCardList[i].transform.parent.childCount; k < size - 1; k++) {
                                                    Transform tempTrans = myVerticalSelectCardList[i].transform.parent.GetChild(k);
                                                    if (tempTrans.gameObject.activeSelf && tempTrans.name.IndexOf("suo") != -1) {
                                                        GameObjectEx.SetActiveEx(tempTrans.gameObject, false);
                                                    }
                                                }
                                            }
                                        }

                                        myoperaCom.OutCardsHandler(callCard.cards, myVerticalCardsList, _cardPrefab_M, MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId, localBombType, true, false, callCard.issvr);
                                        ClearVerticalSelectCards();
                                    }
                                    else {
                                        //服务器的牌来从解锁的牌组中搜寻
                                        OutCardsByServer(callCard, localBombType);
                                    }
                                } else {
                                    if (callCard.cards != null && callCard.cards.Count > 0) {
                                        for (int i = 0; i < mycardslist.Count; i++) {
                                            if (mycardslist[i].IsSelecting()) {
                                                GameObjectEx.SetActiveEx(mycardslist[i].gameObject, false);

                                                //如果最后一张被打出去， 也要隐藏锁牌
                                                for (int k = 0, size = mycardslist[i].transform.parent.childCount; k < size - 1; k++) {
                                                    Transform tempTrans = mycardslist[i].transform.parent.GetChild(k);
                                                    if (tempTrans.gameObject.activeSelf && tempTrans.name.IndexOf("suo") != -1) {
                                                        GameObjectEx.SetActiveEx(tempTrans.gameObject, false);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    myoperaCom.OutCardsHandler(callCard.cards, mycardslist, _cardPrefab_M, MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId, localBombType, false, false, callCard.issvr);
                                }

                                GameObjectEx.SetActiveEx(selectDiverseOutCard.gameObject, false);
                                myoperaCom.ShowLastCardsVoice(mycards.Count);
                                bottomCom.SetImgCantAffordState(false);
                                EventCenter.Instance.SendEvent(EventId.RisePlayerCanAfford);
                                if (callCard.completeRank == 1) {
                                    myoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touYouAniNode);
                                    OnTouyou();
                                }
                                else {
                                    myoperaCom.DisplayYouPic(callCard.completeRank);
                                    SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender, callCard.completeRank));
                                }

                            }
                            else if (callCard.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId) {
                                leftoperaCom.ClearOutCards();
                                leftoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M, MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId, localBombType, false);
                                leftoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeLeftNormalScreen);
                                tipCom.leftSeatCard = callCard.handCards.Count;
                                currentLeftCardCount = tipCom.leftSeatCard;
                                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                                Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();
                                for (int i = 0; i < callCard.outCards.Count; i++) {
                                    List<CardInfo> tempList = CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[i]);
                                    Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Add(tempList);
                                }

                                if (callCard.completeRank == 1) {
                                    leftoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touYouAniNode);
                                    OnTouyou();
                                }
                                else {
                                    leftoperaCom.DisplayYouPic(callCard.completeRank);
                                    SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender, callCard.completeRank));
                                }
                            }
                            else if (callCard.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId) {
                                rightoperaCom.ClearOutCards();
                                rightoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M, MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId, localBombType, false);
                                rightoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeRightNormalScreen);
                                tipCom.rightSeatCard = callCard.handCards.Count;
                                currentLeftCardCount = tipCom.rightSeatCard;
                                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                                Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();
                                for (int i = 0; i < callCard.outCards.Count; i++) {
                                    List<CardInfo> tempList = CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[i]);
                                    Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Add(tempList);
                                }

                                if (callCard.completeRank == 1) {
                                    rightoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touYouAniNode);
                                    OnTouyou();
                                }
                                else {
                                    rightoperaCom.DisplayYouPic(callCard.completeRank);
                                    SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender, callCard.completeRank));
                                }
                            }
                            else if (callCard.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId) {
                                oppositeoperaCom.ClearOutCards();
                                oppositeoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M, MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId, localBombType, false);
                                oppositeoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeOpNormalScreen);
                                tipCom.oppositeSeatCard = callCard.handCards.Count;
                                currentLeftCardCount = tipCom.oppositeSeatCard;
                                oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
                                Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Clear();
                                for (int i = 0; i < callCard.outCards.Count; i++) {
                                    List<CardInfo> tempList = CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[i]);
                                    Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Add(tempList);
                                }

                                if (callCard.completeRank == 1) {
                                    oppositeoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touYouAniNode);
                                    OnTouyou();
                                }
                                else {
                                    oppositeoperaCom.DisplayYouPic(callCard.completeRank);
                                    SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender, callCard.completeRank));
                                }

								/***************服务端不再下发锁牌组的数据，因此我们这边需要自己维护各种数据_start************/

                                //如果牌的数据是被队友打出去的
                                if (callCard.teamUserCards != null && callCard.teamUserCards.Count > 0) {
                                    _lockCardsGroupList = new List<SuperGuanEggLockCardsGroup>();
                                    unLockCards = callCard.teamUserCards;
                                    myVerticalSelectCardList.Clear();
                                    DestroyAllMyCards();
                                    SetCardList(GetHandCardsRoot(), mycardslist, false);
                                    ResetMyCards(myCardsTran);
                                    GameObjectEx.SetActiveEx(_teamCardTip, true);
                                    autoLipai.interactable = false;
                                    _liPaiCom.SetSuoGray(false);
                                    SetLipaiBtnState(true);
                                }

								/***************服务端不再下发锁牌组的数据，因此我们这边需要自己维护各种数据_end************/
                            }

                            // The low-cards music plays only for a hand of 1 to 10 cards. A count
                            // of 0 (finished) is left out.
                            if (currentLeftCardCount <= 10 && currentLeftCardCount > 0) {
                                SoundMgr.Instance.PlayBGAudio(SoundConst.bgm_table_left2);
                            }

                            // Types 13 and up are bombs. The multiplier animation runs only while
                            // no one has finished, or on the play that gives a first finisher.
                            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId >= 13 && callCard.cards.Count > 0) {
                                if (callCard.completeList.Count == 0 || callCard.completeRank == 1) {
                                    float bombMul1_2 = 1.2f;
                                    MonoSingleton<DDZSuperGuanEggManager>.Instance.multi = (baseMulti + callCard.stat.bombMulti);
                                    GameCommon.DelayExecute(bombMul1_2, (object[] obj) => {
                                        bottomCom.SetBrightMultipleAni(callCard.cardMulti.ToString(), MonoSingleton<DDZSuperGuanEggManager>.Instance.multi);
                                    });
                                }
                            }

                            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = callCard.myCardNote;
                            EventCenter.Instance.SendEvent(EventId.UpdateMyPlayerRecordCardInfo);
                            
                            canNext = true;
                            break;
                        }
                        case "game_win":
                        {
                            Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                            MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                            canNext = false;
                            _isSuoCanClick = false;
                            _isCanClickTongHua = false;

                            DDZSuperGuanEggJiesuanMgr.Instance.isKeepWin = false;
                            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                            TableCallGameWin gameWin = (msg.registerObj as TableCallGameWinPackage).result;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData = gameWin;

                            HideTargetTask();

                            // seatRanksIndex[0] is the 0-based index of the first finisher. The
                            // local side wins when that seat is the local player or the opposite
                            // seat (the teammate).
                            int winId = gameWin.seatRanksIndex[0] + 1;
                            if (winId == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId
                                || winId == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId) {
                                MonoSingleton<DDZSuperGuanEggManager>.Instance.selfIsWin = true;
                            }
                            else {
                                MonoSingleton<DDZSuperGuanEggManager>.Instance.selfIsWin = false;
                            }

                            DDZSuperGuanEggJiesuanMgr.Instance.winType = gameWin.winType;
                            _lockCardsGroupList = new List<SuperGuanEggLockCardsGroup>();
                            unLockCards = new List<int>();

                            EventCenter.Instance.SendEvent(EventId.AutoShowCardResult);

                            myPlayerHead.ChangeAiHeadShow(false);
                            leftPlayerHead.ChangeAiHeadShow(false);
                            rightPlayerHead.ChangeAiHeadShow(false);
                            oppositePlayerHead.ChangeAiHeadShow(false);

                            switch (MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId) {
                                case 1:
                                    // Index 1 of each seat's win record is read as the coin
                                    // balance passed to ResetPlayerTCoin.
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat1[1]));
                                    break;
                                case 2:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat2[1]));
                                    break;
                                case 3:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat3[1]));
                                    break;
                                case 4:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat4[1]));
                                    break;
                            }

                            switch (MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId) {
                                case 1:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat1[1]));
                                    break;
                                case 2:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat2[1]));
                                    break;
                                case 3:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat3[1]));
                                    break;
                                case 4:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat4[1]));
                                    break;
                            }

                            switch (MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId) {
                                case 1:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat1[1]));
                                    break;
                                case 2:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat2[1]));
                                    break;
                                case 3:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat3[1]));
                                    break;
                                case 4:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat4[1]));
                                    break;
                            }

                            bottomCom.multiCom.RefreshMultiWin(MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData.finalmulti, 0, 0);
                            myoperaCom.GameWinCheckRankInfo(gameWin, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId);
                            leftoperaCom.GameWinCheckRankInfo(gameWin, MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId);
                            rightoperaCom.GameWinCheckRankInfo(gameWin, MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId);
                            oppositeoperaCom.GameWinCheckRankInfo(gameWin, MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId);

                            StartCoroutine(GameWinHandler());
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.jiabeiMulti = 1;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatJiabei = 1;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatJiabei = 1;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatJiabei = 1;
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatJiabei = 1;
                            break;
                        }
                        case "rb": {
                            TableCallRobot op = (msg.registerObj as TableCallRbPackage).result;
                            // robots is indexed by 0-based seat. A value is read as on only when
                            // its text is "true", in any case.
                            bool isMyTeamXianShou = op.robots[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId - 1].ToString().ToLower() == "true";
                            MonoSingleton<DDZSuperGuanEggManager>.Instance._isTuoGuan = isMyTeamXianShou;
                            TuoguanStateSet(isMyTeamXianShou);
                            myPlayerHead.ChangeAiHeadShow(isMyTeamXianShou);
                            bool isleftTeamXianShou = op.robots[MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId - 1].ToString().ToLower() == "true";
                            leftPlayerHead.ChangeAiHeadShow(isleftTeamXianShou);
                            bool isrightTeamXianShou = op.robots[MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId - 1].ToString().ToLower() == "true";
                            rightPlayerHead.ChangeAiHeadShow(isrightTeamXianShou);
                            bool isoppositeTeamXianShou = op.robots[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId - 1].ToString().ToLower() == "true";
                            oppositePlayerHead.ChangeAiHeadShow(isoppositeTeamXianShou);
                            canNext = true;
                            break;
                        }

                        case "super_guandan_lock_cards_info": {
                            TableCallSuperGuanEggLockCardInfoResult cardInfo = (msg.registerObj as TableCallSuperGuanEggLockCardInfoPackage)
                                .result;
                            _lockCardsGroupList = cardInfo.lockCardsGroups;
                            unLockCards = cardInfo.unlockCards;
                            myVerticalSelectCardList.Clear();
                            DestroyAllMyCards();
                            SetCardList(GetHandCardsRoot(), mycardslist, false);
                            ResetMyCards(myCardsTran);
                            _liPaiCom.SetSuoPaiVisible(true);
                            StartCoroutine(RefreshTipsData());
                            UpdateTongHuaTipData();

                            if (this._lockCardsGroupList.Count > 0) {
                                bool tongHuaSuoFlag = false;
                                for (int i = 0, size = this._lockCardsGroupList.Count; i < size; i++) {
                                    // Any auto-sort group (id above 20000) means auto-sort is on,
                                    // so the cancel button is shown instead.
                                    if (this._lockCardsGroupList[i].lockId > 20000) {
                                        tongHuaSuoFlag = true;
                                        break;
                                    }
                                }
                                SetLipaiBtnState(!tongHuaSuoFlag);
                            }
                            else {
                                SetLipaiBtnState(true);
                            }

                            break;
                        }
                        default:
                            // Unknown actions only release the queue, so a new message type cannot
                            // block later ones.
                            canNext = true;
                            break;
                    }
                }
            }
        }

        private void ClearSendCardAni() {
            if (sequences != null && sequences.Count > 0) {
                for (int i = 0; i < sequences.Count; i++) {
                    DOTween.Kill(i.ToString());
                }

                sequences.Clear();
            }
        }

        //造一组发牌动画用的临时牌
        private void SetTempCardList(List<int> cards) {
            // Temporary cards for the horizontal deal animation. The seq_end callback replaces
            // them by destroying and rebuilding the hand.
            Transform groupNode = UnityEngine.Object.Instantiate(myCardGroup_heng, GetHandCardsRoot());
            List<EggCardInfo> cardInfoList = new List<EggCardInfo>();
            for (int i = 0; i < cards.Count; i++) {
                cardInfoList.Add(new EggCardInfo(cards[i], MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum));
            }

            cardInfoList = CardCommon.GetEggCardListSorted(cardInfoList);
            for (int i = 0; i < cardInfoList.Count; i++) {
                Transform cardTrans = UnityEngine.Object.Instantiate(_cardPrefab, groupNode).transform;
                UnityExtension.LocalNormalize(cardTrans);

                SuperGuanEggCardEndgameClickable tempCard = cardTrans.gameObject.TryAddComponent<SuperGuanEggCardEndgameClickable>();
                UnityExtension.SetTransActive(tempCard.transform.Find("Panel"), false);
                tempCardList.Add(tempCard.transform.Find("Panel"));
                tempCard.SetCardInfoByNum(cardInfoList[i].ServerNum, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, true);
                tempCard.gameObject.SetActive(true);
                tempCard.ResetLocalPosition();
                tempCard.SetSelected(false, false);
                UnityExtension.SetTransActive(tempCard.transform.Find("Panel"), true);
            }

            GameObjectEx.SetActiveEx(groupNode.gameObject, true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(GetHandCardsRoot().GetComponent<RectTransform>());
        }

        /// <summary>
        /// Releases the message registration taken in initView and drops the prefab references. The
        /// horizontal hand is destroyed here; the vertical one is left.
        /// </summary>
        protected override void OnDisable() {
            base.OnDisable();
            MonoSingleton<DDZSuperGuanEggManager>.Instance.inTable = true;
            SoundMgr.Instance.PlayBGAudio("bgm_hall");
            MonoSingleton<DDZSuperGuanEggManager>.Instance.UNRegisterMsg();
            if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable) {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LEAVE_SCENE);
            }

            _cardPrefab = null;
            _cardHandPrefab = null;
            _cardHandGroupPrefab = null;
            _cardPrefab_M = null;
            for (int i = 0; i < myCardsTran.childCount; i++) {
                Destroy(myCardsTran.GetChild(i).gameObject);
            }

            mycardslist.Clear();
            MonoSingleton<DDZSuperGuanEggManager>.Instance.inQuene = false;
            MonoSingleton<DDZSuperGuanEggManager>.Instance.inTable = false;
            QSequenceMgr.Instance.OnDestroy();
        }

        private void ClearWinds() {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>();
        }

        private void ClearDatas() {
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
            GameObjectEx.SetActiveEx(_teamCardTip, false);
            GameObjectEx.SetActiveEx(multiLock, false);
            DestroyAllMyCards();
        }

        private void Reconnect2Lobby_Handler() {
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo == null) {
                return;
            }

            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }

        IEnumerator TableinfoHandler(DDZ.Table.TableInfo _tableInfo) {
            List<DDZ.Table.XLSitInfo> sitInfoList = new List<DDZ.Table.XLSitInfo>();
            if (_tableInfo.seat1 != null) {
                DDZ.Table.XLSitInfo sitInfo = new DDZ.Table.XLSitInfo();
                sitInfo.playerInfo = _tableInfo.seat1;
                sitInfoList.Add(sitInfo);
            }

            if (_tableInfo.seat2 != null) {
                DDZ.Table.XLSitInfo sitInfo = new DDZ.Table.XLSitInfo();
                sitInfo.playerInfo = _tableInfo.seat2;
                sitInfoList.Add(sitInfo);
            }

            if (_tableInfo.seat3 != null) {
                DDZ.Table.XLSitInfo sitInfo = new DDZ.Table.XLSitInfo();
                sitInfo.playerInfo = _tableInfo.seat3;
                sitInfoList.Add(sitInfo);
            }

            if (_tableInfo.seat4 != null) {
                DDZ.Table.XLSitInfo sitInfo = new DDZ.Table.XLSitInfo();
                sitInfo.playerInfo = _tableInfo.seat4;
                sitInfoList.Add(sitInfo);
            }

            yield return Singleton<UIMatchMgr>.Instance.ShowMatchView(sitInfoList.ToArray());
            myPlayerHead.SetPlayerNormalInfo(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId], myPlayerHead.transform.parent, myPlayerHead.transform.localPosition);
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId].uid > 0) {
                rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId], rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, false);
            }

            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId].uid > 0) {
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId], leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, false);
            }

            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId].uid > 0) {
                oppositePlayerHead.SetPlayerNormalInfo(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId], oppositePlayerHead.transform.parent, oppositePlayerHead.transform.localPosition, false);
            }

            for (int i = 0; i < myCardsTran.childCount; ++i) {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }

            mycardslist.Clear();
            Debug.Log("state=========>>" + MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state);
            switch (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state) {
                case 10:
                    break;
                case 20:
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.inGame = true;
                    _isCanClickTongHua = true;
                    _isSuoCanClick = true;
                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.myCardNote;
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topCardTypeId;
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards = _tableInfo.stat.topcard;
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound =
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topseat == 0
                        || MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topseat ==
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop;
                    EventCenter.Instance.SendEvent(EventId.UpdateMyPlayerRecordCardInfo);
                    myoperaCom.UpdateState(30);
                    leftoperaCom.UpdateState(30);
                    rightoperaCom.UpdateState(30);
                    oppositeoperaCom.UpdateState(30);
                    topCom.UpdateState(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat);
                    tipCom.UpdateState(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state);
                    mycards = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId].card;

                    // On reconnect the hand is rebuilt only when it has cards. An empty hand keeps
                    // the teammate cards drawn by the table_info handler.
                    if (_tableInfo.isReconnect == false || mycards.Count != 0) {

                        DestroyAllMyCards();
                        // mycards is converted in place. It is the same list object held in the
                        // seat data.
                        DDZSuperGuanEggCardHelper.ConvertServerCardNumToLocal(mycards);
                        SetCardList(myCardsTran, mycardslist, true);
                        UpdateTongHuaTipData();
                        ResetMyCards(myCardsTran);

                        yield return null;
                    }

                    MonoSingleton<DDZSuperGuanEggManager>.Instance.canCatchCardsServer =
                        _tableInfo.stat.canCatchCards;

                    myoperaCom.UpdateByTableSeat(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId], MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId], MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId], MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    oppositeoperaCom.UpdateByTableSeat(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId], MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state, _cardPrefab_M);

                    bool myflag = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId].robot == 1;
                    MonoSingleton<DDZSuperGuanEggManager>.Instance._isTuoGuan = myflag;
                    TuoguanStateSet(myflag);

                    tipCom.leftSeatCard = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId].card.Count;
                    tipCom.oppositeSeatCard = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId].card.Count;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                    oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);

                    // Tips are needed only when it is the player's turn to follow. A new round has
                    // nothing to beat.
                    if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop ==
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId &&
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound == false) {
                        yield return RefreshTipsData();
                    }

                    bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat, _tableInfo.config.basemulti);

                    break;
                case 99:
                    topCom.UpdateState(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat);
                    tipCom.UpdateState(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.state);
                    break;
            }

            // Releases the message queue that the table_info handler held.
            canNext = true;
        }

        IEnumerator StartJiabeiHandler(TableCallStartJiabei startJiabei) {
            // A short pause before the double-bet prompt. The queue stays held until it has been
            // shown.
            yield return new WaitForSeconds(0.5f);
            myoperaCom.OpreateStartJiabei(startJiabei.optime);
            leftoperaCom.OpreateAll(startJiabei.optime);
            rightoperaCom.OpreateAll(startJiabei.optime);
            oppositeoperaCom.OpreateAll(startJiabei.optime);
            canNext = true;
        }

        IEnumerator NextHandler(TableCallNext callNext) {
            MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound =
                callNext.stat.topseat == callNext.stat.nowop || callNext.stat.topseat == 0;
            // The card recorder may be shown again at each new round.
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound) {
                Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
                if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow) {
                    this.topCom.cardMakerCom.ResetCardMaker();
                }
            }

            nextTime = 0;
            if (callNext.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId) {
                SetOperatingBtnAboveHandcard(true);
                nextTime = callNext.opTime;
            }
            else {
                nextTime = callNext.seenTime;
            }

            if (callNext.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId) {
                MonoSingleton<DDZSuperGuanEggManager>.Instance.isMyOutTurn = true;
                tipIndex = 0;
                TempSetOpTime = System.DateTime.Now;
                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound) {
                    // At a round start, the 0.5 s pause keeps the last round's played cards
                    // visible before every area is cleared.
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound, nextTime,
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.canCatchCardsServer);
                }
                else {
                    // Tips are computed only when the server says the player can beat the top (1).
                    if (MonoSingleton<DDZSuperGuanEggManager>.Instance.canCatchCardsServer == 1) {
                        yield return RefreshTipsData();
                    }

                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound, nextTime,
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.canCatchCardsServer);
                }

                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.canCatchCardsServer == 0) {
                    bottomCom.SetImgCantAffordState(true);
                }

                if (callNext.isJiefeng) {
                    myoperaCom.ShowJiefengAni(_jiefengEffectPrefab);
                }
            }
            else if (callNext.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId) {
                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound) {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OpreateAll(nextTime);
                }
                else {
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OpreateAll(nextTime);
                }

                if (callNext.isJiefeng) {
                    leftoperaCom.ShowJiefengAni(_jiefengEffectPrefab);
                }
            }
            else if (callNext.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId) {
                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound) {
                    yield return new WaitForSeconds(0.5f);
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OpreateAll(nextTime);
                }
                else {
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OpreateAll(nextTime);
                }

                if (callNext.isJiefeng) {
                    rightoperaCom.ShowJiefengAni(_jiefengEffectPrefab);
                }
            }
            else if (callNext.seatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId) {
                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound) {
                    yield return new WaitForSeconds(0.5f);
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    rightoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    oppositeoperaCom.OpreateAll(nextTime);
                }
                else {
                    oppositeoperaCom.ClearOutCards();
                    oppositeoperaCom.OpreateAll(nextTime);
                }

                if (callNext.isJiefeng) {
                    oppositeoperaCom.ShowJiefengAni(_jiefengEffectPrefab);
                }
            }

            // Releases the queue once the turn is shown.
            canNext = true;
        }

        IEnumerator GameWinHandler() {
            ClearWinds();
            bottomCom.UpdateState(199);
            topCom.ForShowJiesuan();
            
            SetLipaiBtnState(true);
            MonoSingleton<DDZSuperGuanEggManager>.Instance._isTuoGuan = false;
            TuoguanStateSet(false);
            // cards is indexed by 0-based seat, so each seat id has 1 subtracted. An empty entry
            // means that seat finished.
            List<int> cards = MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData.cards[
                MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId - 1];
            if (cards != null && cards.Count > 0) {
                myoperaCom.ClearOutCards();
                
                if (_isHandCardsVertical) {
                    SetOperatingBtnAboveHandcard(false);
                    // With the final flag set, unlock and auto-sort cancel still run after locking
                    // was turned off. The frame wait lets the rebuilt hand settle before the
                    // remaining cards are laid out.
                    HandleJiesuo(true);
                    HandleAutoSortCancel(true);
                    yield return null;
                    myoperaCom.OutCardsHandler(cards, myVerticalCardsList, _cardPrefab_M, 0, 0, true, true, 1);
                }
                else {
                    myoperaCom.OutCardsHandler(cards, mycardslist, _cardPrefab_M, 0, 0, false, true, 1);
                }
            }
            else {
                DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab",
                    myPlayerHead.fxHeadUiPos, 2f, false);
            }

            cards = MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData.cards[
                MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId - 1];
            if (cards != null && cards.Count > 0) {
                rightoperaCom.ClearOutCards();
                rightoperaCom.OutCardsHandler(cards, _cardPrefab_M, 0, 0, true);
            }
            else {
                DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab",
                    rightPlayerHead.fxHeadUiPos, 2f, false);
            }

            cards = MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData.cards[
                MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId - 1];
            if (cards != null && cards.Count > 0) {
                leftoperaCom.ClearOutCards();
                leftoperaCom.OutCardsHandler(cards, _cardPrefab_M, 0, 0, true);
            }
            else {
                DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab",
                    leftPlayerHead.fxHeadUiPos, 2f, false);
            }

            cards = MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData.cards[
                MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId - 1];
            if (cards != null && cards.Count > 0) {
                oppositeoperaCom.ClearOutCards();
                oppositeoperaCom.OutCardsHandler(cards, _cardPrefab_M, 0, 0, true);
            }
            else {
                DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab",
                    oppositePlayerHead.fxHeadUiPos, 2f, false);
            }

            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            oppositePlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);

            SoundMgr.Instance.MuteBGInTime(6);
            SoundMgr.Instance.PlayBGAudio(SoundConst.bgm_table, false, true);
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.selfIsWin
                ? SoundConst.victory
                : SoundConst.failure);
            yield return new WaitForSeconds(1f);

            float t = 0;
            // Top type 14 adds 1.5 s before settlement, and chuntian above 1 adds a longer wait
            // below (1.1 s instead of 0.6 s).
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData.stat.topCardTypeId == 14) {
                t = 1.5f;
            }

            yield return new WaitForSeconds(t);
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff) {
                yield return new WaitForSeconds(1.5f);
            }

            var t2 = MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData.stat.chuntian > 1 ? 1.1f : 0.6f;
            yield return new WaitForSeconds(t2);
            GameObject winEffect = null;

            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.selfIsWin) {
                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData.winType == 0) {
                    // Index lookup throws if the win effects were not preloaded.
                    winEffect = bbEffectDict[SHUANGSHANG_PREFAB];
                    GameObjectEx.SetActiveEx(winEffect, true);
                }
                else if (MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData.winType == 1) {
                    winEffect = bbEffectDict[DANSHANG_PREFAB];
                    GameObjectEx.SetActiveEx(winEffect, true);
                }

                yield return new WaitForSeconds(2.0f);

                if (winEffect) {
                    GameObjectEx.SetActiveEx(winEffect, false);
                }
            }

            yield return PlayJiesuanEffect(MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData.roleEffects);

            DDZSuperGuanEggJiesuanMgr.Instance.ParseMsgGameWin();
            // The queue is released only after the whole settlement sequence.
            canNext = true;
            GameObjectEx.SetActiveEx(_teamCardTip, false);
            DestroyAllMyCards();
            _liPaiCom.SetBtnColorGameWin();
        }

        private void ResetMyCards(Transform ptrans) {
            for (int i = 0; i < mycardslist.Count; i++) {
                if (mycardslist[i].gameObject.activeSelf)
                    mycardslist[i].GetComponent<SuperGuanEggCardEndgameClickable>().SetCardGray(false);
            }
        }

        //这是发牌的样式
        private void SetCardList(Transform ptrans, List<SuperGuanEggCardEndgameClickable> savelist, bool initShow = true) {
            // Without the group prefab (loaded in LoadRes) nothing can be built yet. The method
            // returns before the list is cleared, so earlier entries are kept.
            if (_cardHandGroupPrefab == null) return;
            
            savelist.Clear();

            SuperGuanEggCardEndgameClickable tempCard;
            Dictionary<int, int> unSelectedAutoSortMaps = new Dictionary<int, int>();
            Dictionary<int, int> unSelectedSuoPaiMaps = new Dictionary<int, int>();
            List<List<EggCardInfo>> allCardsGroupList = new List<List<EggCardInfo>>();
            if (_lockCardsGroupList.Count > 0) {
                for (int i = 0, size = _lockCardsGroupList.Count; i < size; i++) {
                    List<EggCardInfo> tempEggCardInfoList = new List<EggCardInfo>();
                    for (int j = 0, size1 = _lockCardsGroupList[i].lockCards.Count; j < size1; j++) {
                        tempEggCardInfoList.Add(
                            new EggCardInfo(_lockCardsGroupList[i].lockCards[j], MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum));
                    }

                    allCardsGroupList.Add(tempEggCardInfoList);
                    // Lock groups come first in allCardsGroupList, so their list index i is also
                    // the index of their group node. The two maps below key on that index and are
                    // used later to rename each node to its lock id.
                    if (_lockCardsGroupList[i].lockId > 20000) {
                        unSelectedAutoSortMaps.Add(i, _lockCardsGroupList[i].lockId);
                    }
                    else {
                        unSelectedSuoPaiMaps.Add(i, _lockCardsGroupList[i].lockId);
                    }
                }
            }

            if (_isHandCardsVertical) {
                // unLockCards is converted from server to local numbering in place. It is
                // converted again on every redraw, so the conversion must give the same result
                // when applied twice.
                DDZSuperGuanEggCardHelper.ConvertServerCardNumToLocal(unLockCards);
                List<EggCardInfo> needAutoSortCards = new List<EggCardInfo>();
                for (int i = 0; i < unLockCards.Count; i++) {
                    needAutoSortCards.Add(new EggCardInfo(unLockCards[i], MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum));
                }

                needAutoSortCards = CardCommon.GetEggCardListSorted(needAutoSortCards);
                UpdateAutoSortBtnState(needAutoSortCards);
                List<List<EggCardInfo>> sortCardList = DDZSuperGuanEggCardLiPaiHelper.SortCardGroup(needAutoSortCards, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum);
                for (int i = 0; i < sortCardList.Count; i++) {
                    allCardsGroupList.Add(sortCardList[i]);
                }

                myVerticalCardsList.Clear();
                // The last child of myCardsVertical is skipped. Every loop over this container
                // stops at childCount - 1, so only the nodes before it are card groups.
                for (int i = 0; i < myCardsVertical.childCount - 1; i++) {
                    Transform tempTrans = myCardsVertical.GetChild(i);
                    tempTrans.gameObject.name = i.ToString();
                    // There are more group nodes than groups in the hand. The spare nodes are
                    // hidden, not destroyed, so they can be reused the next time the hand is laid
                    // out.
                    if (i > allCardsGroupList.Count - 1) {
                        //这里是解锁的锁牌
                        GameObjectEx.SetActiveEx(tempTrans.gameObject, false);
                        continue;
                    }

                    bool isSuoPai = unSelectedSuoPaiMaps.ContainsKey(i);
                    bool isAutoSort = unSelectedAutoSortMaps.ContainsKey(i);
                    List<EggCardInfo> cardGroup = allCardsGroupList[i];
                    int cardsCount = cardGroup.Count;
                    // Each row holds maxNumOfRow (5) cards. For example, 7 cards give Ceil(7 / 5)
                    // = 2 rows, and the second row shows slots 0 and 1 only.
                    int rowCount = Mathf.CeilToInt(cardGroup.Count / maxNumOfRow);

                    for (int j = 0; j < rowCount; j++) {
                        Transform tempLineTran = UnityEngine.Object.Instantiate(_cardHandGroupPrefab, tempTrans).transform;

                        GameObjectEx.SetActiveEx(tempLineTran.gameObject, true);
                        UnityExtension.LocalNormalize(tempLineTran);

                        for (int k = 0; k < maxNumOfRow; k++) {
                            Transform innerTemTran = tempLineTran.GetChild(k).transform;

                            // Flat index into the group. For example, row 1, slot 2 is card 1 * 5
                            // + 2 = 7.
                            int tempCardIndex = j * (int)maxNumOfRow + k;
                            if (tempCardIndex < cardsCount) {
                                GameObjectEx.SetActiveEx(innerTemTran.gameObject, true);
                                tempCard = innerTemTran.gameObject.TryAddComponent<SuperGuanEggCardEndgameClickable>();
                                // Listeners are added only once. Re-adding them on a reused object
                                // would fire each pointer handler several times.
                                if (!tempCard.GetComponent<EventTriggerListener>()) {
                                    EventTriggerListener li = EventTriggerListener.GetListener(tempCard.gameObject);
                                    li.onPointerDown += OnPointerDown_Handler;
                                    li.onPointerUp += OnPointerUp_Handler;
                                    li.onPointerEnter += OnPointerEnter_Handler;
                                }

                                tempCard.SetCardInfoByNum(cardGroup[tempCardIndex].ServerNum,
                                    MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, initShow);
                                tempCard.SetSelected(false, false);
                                tempCard.SetSelecting(false);
                                myVerticalCardsList.Add(tempCard);
                            }
                            else {
                                GameObjectEx.SetActiveEx(innerTemTran.gameObject, false);
                            }
                        }
                    }

                    //添加炸弹提示
                    List<int> tempTipList = new List<int>();
                    for (int j = 0; j < cardGroup.Count; j++) {
                        tempTipList.Add(cardGroup[j].ServerNum);
                    }

                    int bombType = 0;
                    int localBombType = 0;
                    int cardType = DDZSuperGuanEggCardHelper.GetCardType(tempTipList, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out localBombType, 0);

                    if (cardType == 13 || cardType == 14) {
                        GameObject cardMTip = GameObject.Instantiate(suo_zha.gameObject, tempTrans);
                        if (cardType == 13) {
                            var localBombSeqType = DDZSuperGuanEggCardHelper.GetBombType(tempTipList, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out bombType, localBombType);
                            cardMTip.transform.Find("zha_txt").GetComponent<Text>().text = GetZhaString(localBombSeqType);
                        }
                        else if (cardType == 14) {
                            cardMTip.transform.Find("zha_txt").GetComponent<Text>().text = "天王炸";
                        }

                        cardMTip.GetComponent<RectTransform>().anchoredPosition = new Vector2(8, 6);
                        // The tag width follows the row count: 1 row gives 120, 2 rows 200, 3 rows
                        // 280. A group with more than 15 cards keeps the prefab's own width.
                        if (rowCount == 1) {
                            cardMTip.GetComponent<RectTransform>().sizeDelta = new Vector2(120, 32);
                        }
                        else if (rowCount == 2) {
                            cardMTip.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 32);
                        }
                        else if (rowCount == 3) {
                            cardMTip.GetComponent<RectTransform>().sizeDelta = new Vector2(280, 32);
                        }

                        GameObjectEx.SetActiveEx(cardMTip.transform.Find("suo").gameObject, (isSuoPai || isAutoSort));
                        cardMTip.SetActive(true);
                    }

                    //自动理牌的虚线框(同花顺)
                    if (isAutoSort) {
                        // Renaming the node to its lock id is what lets the IsSuoPai and
                        // IsAutoSort helpers and GetLockIds see the group as locked.
                        tempTrans.gameObject.name = unSelectedAutoSortMaps[i].ToString();
                        if (cardType != 13 && cardType != 14) {
                            GameObject cardMTip = GameObject.Instantiate(suo_paixing.gameObject, tempTrans);

                            cardMTip.transform.Find("paixing_txt").GetComponent<Text>().text = GetPaixingString(cardType);

                            cardMTip.GetComponent<RectTransform>().anchoredPosition = new Vector2(8, 6);
                            if (rowCount == 1) {
                                cardMTip.GetComponent<RectTransform>().sizeDelta = new Vector2(120, 32);
                            }
                            else if (rowCount == 2) {
                                cardMTip.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 32);
                            }
                            else if (rowCount == 3) {
                                cardMTip.GetComponent<RectTransform>().sizeDelta = new Vector2(280, 32);
                            }

                            GameObjectEx.SetActiveEx(cardMTip.transform.Find("suo").gameObject, true);
                            GameObjectEx.SetActiveEx(cardMTip.gameObject, true);
                        }
                    }

                    //手动锁牌的虚线框
                    if (isSuoPai) {
                        // The node is renamed to its manual lock id (10001 to 19999) for the same
                        // reason.
                        tempTrans.gameObject.name = unSelectedSuoPaiMaps[i].ToString();
                        if (cardType != 13 && cardType != 14) {
                            GameObject cardMTip = GameObject.Instantiate(suo_paixing.gameObject, tempTrans);

                            cardMTip.transform.Find("paixing_txt").GetComponent<Text>().text = GetPaixingString(cardType);

                            cardMTip.GetComponent<RectTransform>().anchoredPosition = new Vector2(8, 6);
                            if (rowCount == 1) {
                                cardMTip.GetComponent<RectTransform>().sizeDelta = new Vector2(120, 32);
                            }
                            else if (rowCount == 2) {
                                cardMTip.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 32);
                            }
                            else if (rowCount == 3) {
                                cardMTip.GetComponent<RectTransform>().sizeDelta = new Vector2(280, 32);
                            }

                            GameObjectEx.SetActiveEx(cardMTip.transform.Find("suo").gameObject, true);
                            GameObjectEx.SetActiveEx(cardMTip.gameObject, true);
                        }
                    }
                }

                SetVerticalCardsTransChildVisible();
                SetVerticalCardsGroupSpacing();
            }
            else {
                DDZSuperGuanEggCardHelper.ConvertServerCardNumToLocal(unLockCards);
                List<EggCardInfo> needAutoSortCards = new List<EggCardInfo>();
                for (int i = 0; i < unLockCards.Count; i++) {
                    needAutoSortCards.Add(new EggCardInfo(unLockCards[i], MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum));
                }

                needAutoSortCards = CardCommon.GetEggCardListSorted(needAutoSortCards);
                UpdateAutoSortBtnState(needAutoSortCards);
                List<List<EggCardInfo>> sortCardList = DDZSuperGuanEggCardLiPaiHelper.SortCardGroup(needAutoSortCards, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum);
                for (int i = 0; i < sortCardList.Count; i++) {
                    allCardsGroupList.Add(sortCardList[i]);
                }
                
                int cardCount = 0;
                for (int i = 0; i < allCardsGroupList.Count; i++) {
                    List<EggCardInfo> cardGroup = allCardsGroupList[i];
                    bool isSuoPai = unSelectedSuoPaiMaps.ContainsKey(i);
                    bool isAutoSort = unSelectedAutoSortMaps.ContainsKey(i);
                    Transform combeckNode = UnityEngine.Object.Instantiate(myCardGroup_heng, ptrans);

                    for (int j = 0; j < cardGroup.Count; j++) {
                        Transform tempTrans = UnityEngine.Object.Instantiate(_cardPrefab, combeckNode).transform;
                        UnityExtension.LocalNormalize(tempTrans);

                        tempCard = tempTrans.gameObject.TryAddComponent<SuperGuanEggCardEndgameClickable>();
                        UnityExtension.SetTransActive(tempCard.transform.Find("Panel"), false);
                        if (!tempCard.GetComponent<EventTriggerListener>()) {
                            EventTriggerListener li = EventTriggerListener.GetListener(tempCard.gameObject);
                            li.onPointerDown += OnPointerDown_Handler;
                            li.onPointerUp += OnPointerUp_Handler;
                            li.onPointerEnter += OnPointerEnter_Handler;
                        }

                        savelist.Add(tempCard);

                        tempCard.SetCardInfoByNum(cardGroup[j].ServerNum,
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, initShow);
                        tempCard.gameObject.SetActive(true);
                        tempCard.ResetLocalPosition();
                        tempCard.SetSelected(false, false);
                        UnityExtension.SetTransActive(tempCard.transform.Find("Panel"), true);

                        cardCount++;
                    }

                    GameObjectEx.SetActiveEx(combeckNode.gameObject, true);
                    combeckNode.transform.name = i.ToString();
                    //添加炸弹提示
                    List<int> tempTipList = new List<int>();
                    for (int j = 0; j < cardGroup.Count; j++) {
                        tempTipList.Add(cardGroup[j].ServerNum);
                    }

                    int bombType = 0;
                    int localBombType = 0;
                    int cardType = DDZSuperGuanEggCardHelper.GetCardType(tempTipList, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out localBombType, 0);
                    if (cardType == 13 || cardType == 14) {
                        GameObject cardMTip = GameObject.Instantiate(suo_zha.gameObject, combeckNode.transform);
                        if (cardType == 13) {
                            var localBombSeqType = DDZSuperGuanEggCardHelper.GetBombType(tempTipList, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out bombType, localBombType);
                            cardMTip.transform.Find("zha_txt").GetComponent<Text>().text = GetZhaString(localBombSeqType);
                        }
                        else if (cardType == 14) {
                            cardMTip.transform.Find("zha_txt").GetComponent<Text>().text = "天王炸";
                        }

                        cardMTip.GetComponent<RectTransform>().anchoredPosition = new Vector2(8, 0);
                        // Horizontal tag width. The first card is 78 wide and each further card
                        // adds a 66 overlap step; for example, 4 cards give 78 + 66 * 3 = 276.
                        cardMTip.GetComponent<RectTransform>().sizeDelta = new Vector2(78 + 66 * (cardGroup.Count - 1), 32);
                        GameObjectEx.SetActiveEx(cardMTip.transform.Find("suo").gameObject, (isSuoPai || isAutoSort));
                        cardMTip.SetActive(true);
                    }

                    //自动理牌的虚线框(同花顺)
                    if (isAutoSort) {
                        combeckNode.transform.name = unSelectedAutoSortMaps[i].ToString();
                        if (cardType != 13 && cardType != 14) {
                            GameObject cardMTip = GameObject.Instantiate(suo_paixing.gameObject, combeckNode.transform);
                            cardMTip.transform.Find("paixing_txt").GetComponent<Text>().text = GetPaixingString(cardType);
                            cardMTip.GetComponent<RectTransform>().anchoredPosition = new Vector2(8, 0);
                            cardMTip.GetComponent<RectTransform>().sizeDelta = new Vector2(78 + 66 * (cardGroup.Count - 1), 32);
                            GameObjectEx.SetActiveEx(cardMTip.transform.Find("suo").gameObject, true);
                            GameObjectEx.SetActiveEx(cardMTip.gameObject, true);
                        }
                    }

                    //手动锁牌的虚线框
                    if (isSuoPai) {
                        combeckNode.transform.name = unSelectedSuoPaiMaps[i].ToString();
                        if (cardType != 13 && cardType != 14) {
                            GameObject cardMTip = GameObject.Instantiate(suo_paixing.gameObject, combeckNode.transform);
                            cardMTip.transform.Find("paixing_txt").GetComponent<Text>().text = GetPaixingString(cardType);
                            cardMTip.GetComponent<RectTransform>().anchoredPosition = new Vector2(8, 0);
                            cardMTip.GetComponent<RectTransform>().sizeDelta = new Vector2(78 + 66 * (cardGroup.Count - 1), 32);
                            GameObjectEx.SetActiveEx(cardMTip.transform.Find("suo").gameObject, true);
                            GameObjectEx.SetActiveEx(cardMTip.gameObject, true);
                        }
                    }
                }

                //每张牌缩短矩离
                LayoutRebuilder.ForceRebuildLayoutImmediate(ptrans.GetComponent<RectTransform>());
            }
        }

        private string GetZhaString(int bombType) {
            string seqType = "";
            if (bombType == 3) {
                seqType = "同花顺";
            }
            else if (bombType == 1) {
                seqType = "炸弹";
            }
            else if (bombType == 2) {
                seqType = "五星炸";
            } else if (bombType == 4) {
                seqType = "六星炸";
            } else if (bombType == 5) {
                seqType = "七星炸";
            } else if (bombType == 6) {
                seqType = "八星炸";
            } else if (bombType == 7) {
                seqType = "九星炸";
            } else if (bombType == 8) {
                seqType = "十星炸";
            } else if (bombType == 9) {
                seqType = "十一星炸";
            } else if (bombType == 10) {
                seqType = "十二星炸";
            }

            return seqType;
        }

        private string GetPaixingString(int cardType) {
            string name = "";
            switch (cardType) {
                case 1:
                    name = "单牌";
                    break;
                case 2:
                    name = "对子";
                    break;
                case 3:
                    name = "三张";
                    break;
                case 5:
                    name = "三带二";
                    break;
                case 6:
                    name = "顺子";
                    break;
                case 7:
                    name = "连对";
                    break;
                case 8:
                    name = "钢板";
                    break;
            }

            return name;
        }

        //每个牌的滑动
        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData) {
            // Vertical: a press starts a drag-select or a drag-deselect, and OnPointerEnter
            // extends it. Pressing a locked or auto-sort card selects or deselects its whole
            // group.
            GameCommon.ColorDebug("fenrovia say 点击事件======>>" + go.GetComponent<SuperGuanEggCardEndgameClickable>().cardnum);
            if (tuoguan) {
                return;
            }

            if (_isHandCardsVertical) {
                // Ignores a second press while a drag from an earlier one is still running.
                if (_isVerticalSelectingCardsStart || _isVerticalCancelSelectingCardsStart)
                    return;

                //纵版的
                SuperGuanEggCardEndgameClickable tempClickable = go.GetComponent<SuperGuanEggCardEndgameClickable>();
                Transform tempTrans = tempClickable.gameObject.transform.parent.parent;
                int childCount = tempTrans.childCount;
                
                bool isSuoPai = IsSuoPaiParent(tempTrans);
                bool isAutoSort = IsAutoSortParent(tempTrans);
                bool lockOrTonhuaShun = isSuoPai | isAutoSort;
                if (!tempClickable.IsSelecting()) {
                    SetOperatingBtnAboveHandcard(false);
                    leftoperaCom.SetDisplayParent(_isWideScreen ? _operatingOldParent : _lowOrderOpeLeftNormalScreen);
                    rightoperaCom.SetDisplayParent(_isWideScreen ? _operatingOldParent : _lowOrderOpeRightNormalScreen);
                    oppositeoperaCom.SetDisplayParent(_isWideScreen ? _operatingOldParent : _lowOrderOpeOpNormalScreen);
                }

                //手选取消
                if (tempClickable.IsSelecting() && myVerticalSelectCardList.IndexOf(tempClickable) != -1 && !lockOrTonhuaShun) {
                    _isVerticalCancelSelectingCardsStart = true;
                    tempClickable.SetSelecting(false);
                    myVerticalSelectCardList.Remove(tempClickable);
                }
                //手选
                else if (!tempClickable.IsSelecting() && myVerticalSelectCardList.IndexOf(tempClickable) == -1 && !lockOrTonhuaShun) {
                    // A manual pick clears any selected lock group first, so plain and locked
                    // cards are never selected together.
                    if (IsSuoPaiSelecting()) {
                        ClearVerticalSelectCards();
                    }

                    _isReadySendSuoPai = false;
                    _isVerticalSelectingCardsStart = true;
                    tempClickable.SetSelecting(true);
                    myVerticalSelectCardList.Add(tempClickable);
                    if (!_liPaiCom.IsSuoPaiBtnVisible) {
                        _liPaiCom.SetSuoPaiVisible(true);
                    }
                }

                //自动理牌或者锁牌
                if (lockOrTonhuaShun) {
                    //手动锁牌取消
                    if (tempClickable.IsSelecting() && myVerticalSelectCardList.IndexOf(tempClickable) != -1) {
                        for (int i = 0; i < childCount; i++) {
                            Transform cardGroupTranst = tempTrans.GetChild(i);
                            if (cardGroupTranst != null && cardGroupTranst.gameObject.activeSelf && cardGroupTranst.name.IndexOf("suo") == -1) {
                                for (int j = 0; j < maxNumOfRow; j++) {
                                    Transform cardTrans = cardGroupTranst.GetChild(j);
                                    if (cardTrans != null && cardTrans.gameObject.activeSelf) {
                                        SuperGuanEggCardEndgameClickable cardClickable = cardTrans.GetComponent<SuperGuanEggCardEndgameClickable>();
                                        if (cardClickable != null) {
                                            cardClickable.SetSelecting(false);
                                            myVerticalSelectCardList.Remove(cardClickable);
                                        }
                                    }
                                }
                            }
                        }

                        if (_liPaiCom.IsSuoPaiBtnVisible && !isAutoSort) {
                            _liPaiCom.SetSuoPaiVisible(false);
                        }
                    }
                    //手动锁牌
                    else if (!tempClickable.IsSelecting() && myVerticalSelectCardList.IndexOf(tempClickable) == -1) {
                        // Selecting a lock group replaces the selection and marks it ready to send
                        // as a whole.
                        ClearVerticalSelectCards();
                        _isReadySendSuoPai = true;
                        for (int i = 0; i < childCount; i++) {
                            Transform cardGroupTranst = tempTrans.GetChild(i);
                            if (cardGroupTranst != null && cardGroupTranst.gameObject.activeSelf && cardGroupTranst.name.IndexOf("suo") == -1) {
                                for (int j = 0; j < maxNumOfRow; j++) {
                                    Transform cardTrans = cardGroupTranst.GetChild(j);
                                    if (cardTrans != null && cardTrans.gameObject.activeSelf) {
                                        SuperGuanEggCardEndgameClickable cardClickable = cardTrans.GetComponent<SuperGuanEggCardEndgameClickable>();
                                        if (cardClickable != null) {
                                            cardClickable.SetSelecting(true);
                                            myVerticalSelectCardList.Add(cardClickable);
                                        }
                                    }
                                }
                            }
                        }

                        SetOperatingBtnAboveHandcard(true);

                        if (_liPaiCom.IsSuoPaiBtnVisible && !isAutoSort) {
                            _liPaiCom.SetSuoPaiVisible(false);
                        }
                    }
                }
            }
            else {
                //横版的
                idnexCards = go.GetComponent<SuperGuanEggCardEndgameClickable>();
                // Horizontal: pressing a selected card only deselects it, and no drag range
                // starts.
                if (idnexCards.IsSelecting()) {
                    idnexCards.SetSelecting(false);
                    idnexCards = null;
                    return;
                }

                Transform tempTrans = idnexCards.gameObject.transform.parent;
                var isSuoPai = IsSuoPaiParent(tempTrans);
                var isAutoSort = IsAutoSortParent(tempTrans);

                //点击时如果是锁牌或者自动分牌， 取消的时候， 把手选牌的优先级提前
                //点击时 如果当前锁牌按钮可见 表示可被选取， 而点击到的牌又是锁牌时， 把锁牌按钮隐藏
                if (_liPaiCom.IsSuoPaiBtnVisible & isSuoPai) {
                    _liPaiCom.SetSuoPaiVisible(false);
                }
                else {
                    _liPaiCom.SetSuoPaiVisible(true);
                }
                
                // Pressing a locked or auto-sort card selects the whole group and ends any range
                // drag.
                if (isSuoPai | isAutoSort) {
                    for (int i = 0; i < tempTrans.childCount; i++) {
                        SuperGuanEggCardEndgameClickable itemCard =
                            tempTrans.GetChild(i).GetComponent<SuperGuanEggCardEndgameClickable>();
                        if (itemCard != null) {
                            itemCard.SetSelecting(true);
                        }
                    }

                    idnexCards = null;
                    endindexCards = null;
                    return;
                }

                OnPointerEnter_Handler(go, eventData);
            }
        }

        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData) {
            if (tuoguan) {
                return;
            }

            SoundMgr.Instance.PlayVoice(SoundConst.click_cards);

            if (_isHandCardsVertical) {
                //纵版的
                SoundMgr.Instance.PlayVoice(SoundConst.click_cards);
                
                // After release, the buttons and the other players' played cards go back above the
                // hand.
                SetOperatingBtnAboveHandcard(true);
                leftoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeLeftNormalScreen);
                rightoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeRightNormalScreen);
                oppositeoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeOpNormalScreen);
                if (_isVerticalSelectingCardsStart)
                    _isVerticalSelectingCardsStart = false;
                if (_isVerticalCancelSelectingCardsStart)
                    _isVerticalCancelSelectingCardsStart = false;

                if (GetIsNormalHandCardsSelect()) {
                    _liPaiCom.SetSuoPaiVisible(true);
                }
                else {
                    if (this._lockCardsGroupList.Count > 0) {
                        _liPaiCom.SetSuoPaiVisible(false);
                    }
                }
            }
            else {
                setSelectEndStat();
                EventCenter.Instance.SendEvent(EventId.GUIDE_RESELECTCARDS);
            }
        }

        private void OnPointerEnter_Handler(GameObject go, PointerEventData eventData) {
            if (tuoguan) {
                return;
            }

            if (_isHandCardsVertical) {
                //纵版的
                SuperGuanEggCardEndgameClickable tempClickable = go.GetComponent<SuperGuanEggCardEndgameClickable>();
                if (_isVerticalSelectingCardsStart) {
                    if (myVerticalSelectCardList.IndexOf(tempClickable) == -1) {
                        tempClickable.SetSelecting(true);
                        myVerticalSelectCardList.Add(tempClickable);
                    }
                } else if (_isVerticalCancelSelectingCardsStart) {
                    if (myVerticalSelectCardList.IndexOf(tempClickable) != -1) {
                        tempClickable.SetSelecting(false);
                        myVerticalSelectCardList.Remove(tempClickable);
                    }
                }
            }
            else {
                //横版的
                if (idnexCards == null) {
                    return;
                }

                endindexCards = go.GetComponent<SuperGuanEggCardEndgameClickable>();
                setSelectStat();
            }
        }

        private void setSelectEndStat() {
            if (tuoguan) {
                return;
            }

            if (idnexCards == null || endindexCards == null) {
                return;
            }

            idnexCards = null;
            endindexCards = null;
        }

        private void setSelectStat() {
            if (tuoguan) {
                return;
            }

            if (idnexCards == null || endindexCards == null) {
                return;
            }

            int idnexIndex = mycardslist.IndexOf(idnexCards);
            int endindexIndex = mycardslist.IndexOf(endindexCards);

            // Selects every card between the press card and the card now under the pointer, in
            // either direction. Cards are only added; none are deselected.
            if (idnexIndex > endindexIndex) {
                for (int i = 0; i < mycardslist.Count; i++) {
                    if (i <= idnexIndex && i >= endindexIndex) {
                        mycardslist[i].SetSelecting(true);
                    }
                }
            }
            else {
                for (int i = 0; i < mycardslist.Count; i++) {
                    if (i >= idnexIndex && i <= endindexIndex) {
                        mycardslist[i].SetSelecting(true);
                    }
                }
            }
        }

        /// <summary>
        /// Autoplay turns the hand grey and clears selections. The pointer handlers ignore input
        /// while it is on.
        /// </summary>
        private void TuoguanStateSet(bool state) {
            bottomCom.TuoguanHandler(state);
            tuoguan = state;
            foreach (var mCom in mycardslist) {
                mCom.SetSelected(false, true);
                mCom.SetCardGray(state);
            }
        }

        private void ChangeBaseHideCardShow(int isShow) {
        }


        private void UpdateMyChipInfo() {
            myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
        }

        /// <summary>
        /// 因玩家在手消大牌后的选择而出牌
        /// </summary>
        /// <param name="selectedCardIndex">玩家的选择结果</param>
        private void SelectedPlayCard(int selectedCardIndex) {
            // Index comes from the picker built in SendCardsHandler and must be within
            // _selectableAllCardGroup.
            TableMsgSender.Instance.SendMsg_PlayCard(
                CardCommon.ConvertEggCardInfoList2ServerNumList(_selectableAllCardGroup[selectedCardIndex].CardList),
                MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId,
                MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId, MonoSingleton<DDZSuperGuanEggManager>.Instance.ccrc,
                MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(_selectableAllCardGroup[selectedCardIndex]
                    .GroupType));
        }


        private void UpdateDecoratin() {
            if (!Singleton<DecorationMgr>.Instance.all_wear_change) return;
            myPlayerHead.UpdateMyPlayerDecoratin();
            myoperaCom.tableClock.SetDecoration(1001);
            topCom.Updateredpoint();
        }

        private void DestroyAllMyCards() {
            if (_isHandCardsVertical) {
                List<GameObject> cardsTrans = new List<GameObject>();
                for (int i = 0, size1 = myCardsVertical.childCount; i < size1; i++) {
                    Transform tempVerticalChildTrans = myCardsVertical.GetChild(i);
                    for (int j = 0, size2 = tempVerticalChildTrans.childCount; j < size2; j++) {
                        cardsTrans.Add(tempVerticalChildTrans.GetChild(j).gameObject);
                    }
                }

                // Objects are collected first and destroyed after, so destroying does not shift
                // the children still being walked.
                for (int i = 0, size = cardsTrans.Count; i < size; i++) {
                    GameObject.DestroyImmediate(cardsTrans[i]);
                }

                myVerticalCardsList.Clear();
                _suoPaiBombList.Clear();
                _suoPaiNormalList.Clear();
                teamVerticalCardsList.Clear();
            }
            else {
                for (int i = 0, size = myCardsTran.childCount; i < size; i++) {
                    // Always removes child 0 for the starting count. DestroyImmediate removes it
                    // at once, so the next child moves into slot 0.
                    GameObject.DestroyImmediate(myCardsTran.GetChild(0).gameObject);
                }

                mycardslist.Clear();
            }
        }

        private Transform GetHandCardsRoot() {
            if (_isHandCardsVertical) {
                return myCardsVertical;
            }

            return myCardsTran;
        }

        private void SetVerticalCardsTransChildVisible() {
            if (_isHandCardsVertical) {
                for (int i = 0; i < myCardsVertical.childCount - 1; i++) {
                    bool isActiveParent = false;
                    Transform temVerticalTrans = myCardsVertical.GetChild(i);
                    int temGroupSize = temVerticalTrans.childCount;
                    if (temGroupSize > 0) {
                        for (int j = 0; j < temGroupSize; j++) {
                            bool hasActiveInner = false;
                            Transform innerTrans = temVerticalTrans.GetChild(j);
                            if (innerTrans != null) {
                                for (int k = 0; k < maxNumOfRow; k++) {
                                    // A row counts as visible when any of its 5 slots is active. A
                                    // group is shown only when at least one row is.
                                    if (innerTrans.GetChild(k).gameObject.activeSelf) {
                                        isActiveParent = true;
                                        hasActiveInner = true;
                                        break;
                                    }
                                }
                            }

                            GameObjectEx.SetActiveEx(innerTrans.gameObject, hasActiveInner);
                        }
                    }

                    GameObjectEx.SetActiveEx(temVerticalTrans.gameObject, isActiveParent);
                }

                LayoutRebuilder.ForceRebuildLayoutImmediate(myCardsVertical.GetComponent<RectTransform>());
            }
        }

        private void SetVerticalCardsGroupSpacing() {
            if (_isHandCardsVertical) {
                int activeCount = 0;
                for (int i = 0; i < myCardsVertical.childCount - 1; i++) {
                    Transform temVerticalTrans = myCardsVertical.GetChild(i);
                    int temGroupSize = temVerticalTrans.childCount;
                    if (temGroupSize > 0) {
                        for (int j = 0; j < temGroupSize; j++) {
                            Transform innerTrans = temVerticalTrans.GetChild(j);
                            if (innerTrans.gameObject.activeSelf) {
                                activeCount++;
                                break;
                            }
                        }
                    }
                }
            }
        }

        public void UpdateTongHuaTipData() {
            // Passes the tong hua groups of sizes 3 and 2 from the unlocked cards to the sorting
            // panel.
            _liPaiCom.UpdateData(3, DDZSuperGuanEggCardHelper.GetTongHuaGroups(unLockCards, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, 3));
            _liPaiCom.UpdateData(2, DDZSuperGuanEggCardHelper.GetTongHuaGroups(unLockCards, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, 2));
        }

        public void HandleTongHuaSelect(EggCardTongHuaShunGroup tongHuaGroup)
        {
            if (!_isCanClickTongHua) return;
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance._isTuoGuan) {
                return;
            }

            if (tongHuaGroup != null) {
                List<int> currentCardNumList = tongHuaGroup.CardsServerNumList;
                if (_isHandCardsVertical) {
                    ClearVerticalSelectCards();
                    foreach (var card in currentCardNumList) {
                        bool isFindItem = false;
                        for (int i = 0; i < myCardsVertical.childCount - 1; i++) {
                            Transform tempTrans = myCardsVertical.GetChild(i);
                            for (int k = 0, size = tempTrans.childCount; k < size; k++) {
                                Transform innerTrans = tempTrans.GetChild(k);
                                if (innerTrans != null
                                    && innerTrans.gameObject.activeSelf
                                    && innerTrans.name.IndexOf("suo") == -1) {
                                    for (int j = 0; j < maxNumOfRow; j++) {
                                        Transform cardTrans = innerTrans.GetChild(j);
                                        if (cardTrans != null && cardTrans.gameObject.activeSelf) {
                                            SuperGuanEggCardEndgameClickable tempCard = cardTrans.GetComponent<SuperGuanEggCardEndgameClickable>();
                                            // Takes at most five cards, so even a longer match
                                            // never picks more than five.
                                            if (tempCard.cardnum == card && tempCard.gameObject.activeSelf && !tempCard.IsSelecting() && this.myVerticalSelectCardList.Count < 5) {
                                                isFindItem = true;
                                                tempCard.SetSelecting(true);
                                                myVerticalSelectCardList.Add(tempCard);
                                                break;
                                            }
                                        }
                                    }
                                }

                                if (isFindItem) {
                                    break;
                                }
                            }
                        }
                    }

                    //这里判断一下例如：
                    //    已选择 6（选中） 7（选中） 8（选中）
                    //    锁牌同花顺： 3（选中） 4 5 6 7 8（选中） 9（选中） 
                    //我们会点变成绿色的锁牌同花顺时，应该将 3 4 5 选中并且发牌。现在就是走这个路线
                    _liPaiCom.SetSuoPaiVisible(myVerticalSelectCardList.Count > 0);
                }
                else {
                    bool hasSelectedOne = false;
                    ClearSelectCards();
                    foreach (var card in currentCardNumList) {
                        for (int j = 0; j < mycardslist.Count; j++) {
                            if (mycardslist[j].cardnum == card && mycardslist[j].gameObject.activeSelf
                                                               && !mycardslist[j].IsSelecting()
                                                               && int.Parse(mycardslist[j].transform.parent.name) < 10000) {
                                hasSelectedOne = true;
                                mycardslist[j].SetSelecting(true);
                                break;
                            }
                        }
                    }

                    _liPaiCom.SetSuoPaiVisible(hasSelectedOne);
                }
            }
        }

        private void ClearVerticalSelectCards() {
            if (myVerticalSelectCardList.Count > 0) {
                foreach (var card in myVerticalSelectCardList) {
                    card.SetSelecting(false);
                }

                myVerticalSelectCardList.Clear();
            }
        }

        private void ClearSelectCards() {
            if (mycardslist.Count > 0) {
                foreach (var card in mycardslist) {
                    card.SetSelecting(false);
                }

                _liPaiCom.SetSuoPaiVisible(true);
            }
        }

        //锁牌
        public void HandleSuoPai() {
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance._isTuoGuan) {
                return;
            }

            if (!_isSuoCanClick) return;
            List<int> currentCardNumList = new List<int>();
            if (_isHandCardsVertical) {
                if (myVerticalSelectCardList.Count > 0) {
                    //如果自动理牌的牌型被选中了，那么不是手动选牌，直接停止
                    if (IsAutoSortItem(this.myVerticalSelectCardList[0])) {
                        return;
                    }

                    foreach (var card in myVerticalSelectCardList) {
                        currentCardNumList.Add(card.cardnum);
                    }
                }
            }
            else {
                foreach (var card in mycardslist) {
                    if (card.IsSelecting() && card.gameObject.activeSelf) {
                        currentCardNumList.Add(card.cardnum);
                    }
                }
            }

            var currentCardNumCount = currentCardNumList.Count;
            // Rejects an empty selection, a single card, and any selection whose type comes back
            // as 0 (not a valid type).
            if (currentCardNumCount == 0) {
                GameCommon.ShowTips("锁定的牌为空！");
                return;
            }

            if (currentCardNumCount < 2) {
                GameCommon.ShowTips("不可以锁定单张牌！");
                ClearVerticalSelectCards();
                return;
            }

            int bombType = 0;
            if (DDZSuperGuanEggCardHelper.GetCardType(currentCardNumList, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out bombType, 0) == 0) {
                GameCommon.ShowTips("锁定的牌型不符合规则！");
                ClearVerticalSelectCards();
                return;
            }

            for (int i = 0; i < currentCardNumList.Count; i++) {
                // The wild card's number is raised by 28 before it goes into a lock request; the
                // lock groups that come back are compared in this raised form (see HandleJiesuo).
                // With the wild card at 3, for example, a selected 3 is sent as 31.
                if (currentCardNumList[i] == MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum)      //如果是2 变成了 31 的状况
                {
                    currentCardNumList[i] = currentCardNumList[i] + 28;
                }
            }

            // Manual lock ids count up from 10001. Every id from 10001 to 19999 counts as a manual
            // lock in IsSuoPaiItem and IsSuoPaiParent, so the counter must not reach 20000. The
            // "game_start" handler resets it to 10000 each hand.
            this.normalSuoIdx += 1;
            Dictionary<int, List<int>> lockMap = new Dictionary<int, List<int>>() { { normalSuoIdx, currentCardNumList } };
            MonoSingleton<DDZSuperGuanEggManager>.Instance.SendLockCard(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId, lockMap);

            _liPaiCom.SetSuoPaiVisible(false);
        }

        //解锁
        public void HandleJiesuo(bool isFinial = false) {
            if (!_isSuoCanClick && !isFinial) return;
            List<int> currentCardNumList = new List<int>();
            if (_isHandCardsVertical) {
                for (int i = 0; i < myVerticalSelectCardList.Count; i++) {
                    SuperGuanEggCardEndgameClickable item = myVerticalSelectCardList[i];
                    //只允许解锁手牌里的牌  因此这里是10000到20000之间是允许解锁的
                    if (IsSuoPaiItem(item)) {
                        var cardNum = item.cardnum;
                        // Lock groups hold the wild card raised by 28, so the selected number is
                        // raised the same way before the two lists are compared.
                        if (cardNum == MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum) {
                            cardNum += 28;
                        }

                        currentCardNumList.Add(cardNum);
                    }
                }
            }
            else {
                for (int i = 0; i < mycardslist.Count; i++) {
                    SuperGuanEggCardEndgameClickable item = mycardslist[i];
                    //只允许解锁手牌里的牌  因此这里是10000到20000之间是允许解锁的
                    if (IsSuoPaiParent(item.transform.parent) && item.IsSelecting()) {
                        var cardNum = item.cardnum;
                        // The same wild-card raise by 28 as in the vertical branch, so the
                        // comparison with lockCards lines up.
                        if (cardNum == MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum) {
                            cardNum += 28;
                        }

                        currentCardNumList.Add(cardNum);
                    }
                }
            }

            // Both lists are sorted so they can be compared by position. A group unlocks only if
            // the selection matches it exactly, with the same numbers and the same count.
            currentCardNumList.Sort();

            //这里我们要解锁的牌列表是手选牌和锁牌组中的牌交集。错过任何一个都解锁失败
            for (int i = 0; i < this._lockCardsGroupList.Count; i++) {
                List<int> lockCards = this._lockCardsGroupList[i].lockCards;
                // This sorts the stored group in place, which changes the order of
                // _lockCardsGroupList's own data.
                lockCards.Sort();

                if (currentCardNumList.Count == lockCards.Count) {
                    int rightCount = 0;
                    for (int j = 0; j < currentCardNumList.Count; j++) {
                        if (currentCardNumList[j] == lockCards[j]) {
                            rightCount++;
                        }
                    }

                    if (rightCount == lockCards.Count) {
                        List<int> ids = new List<int>() { this._lockCardsGroupList[i].lockId };
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.SendUnLockCard(MonoSingleton<RoomMgr>.Instance.curRoomId,
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId, ids);
                        break;
                    }
                }
            }

            // This reads the local list before the server answers, so the button shows the state
            // from before the unlock.
            _liPaiCom.SetSuoPaiVisible(_lockCardsGroupList.Count == 0);
            _isReadySendSuoPai = false;
            ClearVerticalSelectCards();
            ClearSelectCards();
        }

        //自动理牌
        public void HandleAutoSort() {
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance._isTuoGuan) {
                return;
            }

            //不能锁牌时直接返回
            if (!_isSuoCanClick) return;
            List<EggCardInfo> needAutoSortCardList = new List<EggCardInfo>();
            for (int i = 0; i < unLockCards.Count; i++) {
                needAutoSortCardList.Add(new EggCardInfo(unLockCards[i], MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum));
            }

            GameCommon.ColorDebug("fenrovia say needAutoSortCardList:" + string.Join("  ", unLockCards));
            var lipai = DDZSuperGuanEggCardLiPaiHelper.Lipai(needAutoSortCardList, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum);
            // The button switches to cancel before the server confirms. The lock-info message then
            // sets it again from the groups it returns.
            if (lipai != null) {
                //自动理牌的按钮状态变色并且可点击
                SetLipaiBtnState(false);

                Dictionary<int, List<EggCardInfo>> tonghuaDict = lipai.TonghuaDic;                            //同花的字典
                Dictionary<int, List<int>> lockMap = new Dictionary<int, List<int>>();
                foreach (var keyValue in tonghuaDict) {
                    List<int> convertList = new List<int>();
                    for (int i = 0; i < keyValue.Value.Count; i++) {
                        // Auto-sort locks use the same raised wild-card number as manual locks, so
                        // unlock and tip code can treat both kinds alike.
                        if (keyValue.Value[i].ServerNum == MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum) {
                            convertList.Add(keyValue.Value[i].ServerNum + 28);
                        }
                        else {
                            convertList.Add(keyValue.Value[i].ServerNum);
                        }
                    }

                    // Auto-sort lock ids count up from 20001. Anything above 20000 is read as an
                    // auto-sort group in IsAutoSortItem and HandleAutoSortCancel. The "game_start"
                    // handler resets it each hand.
                    this.lipaiSuoIdx += 1;
                    lockMap.Add(lipaiSuoIdx, convertList);

                    GameCommon.ColorDebug("fenrovia say tonghua:" + (string.Join("  ", convertList)));
                }

                MonoSingleton<DDZSuperGuanEggManager>.Instance.SendLockCard(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId, lockMap);
            }
        }

        //取消自动理牌
        public void HandleAutoSortCancel(bool isFinial = false) {
            // With the final flag set, the lock check is skipped so settlement can clear auto-sort
            // groups. The request goes out even when the list is empty.
            if (!_isSuoCanClick && !isFinial) return;
            this._suoPaiAutoTongHuaShunList.Clear();
            SetLipaiBtnState(true);

            var needDelLockIdxList = new List<int>();
            for (int i = 0; i < this._lockCardsGroupList.Count; i++) {
                if (this._lockCardsGroupList[i].lockId > 20000) {                //idx大于20000是自动分牌块牌组
                    needDelLockIdxList.Add(this._lockCardsGroupList[i].lockId);
                }
            }

            MonoSingleton<DDZSuperGuanEggManager>.Instance.SendUnLockCard(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId, needDelLockIdxList);
        }

        /// <summary>
        /// 是否是纵版手牌的锁牌
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private bool IsSuoPaiItem(SuperGuanEggCardEndgameClickable item) {
            if (item == null) return false;
            // Vertical layout: card, then row node, then group node. The group node's name is its
            // index or its lock id, so it must always parse as an integer or Int32.Parse throws.
            var idx = Int32.Parse(item.transform.parent.parent.name);
            return idx > 10000 && idx < 20000;
        }

        /// <summary>
        /// 是否是纵版手牌的自动理牌
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private bool IsAutoSortItem(SuperGuanEggCardEndgameClickable item) {
            if (item == null) return false;
            // Reads the group node two levels up, the same way as IsSuoPaiItem, so it only fits
            // the vertical layout.
            var idx = Int32.Parse(item.transform.parent.parent.name);
            return idx > 20000;
        }

        /// <summary>
        /// 是否是纵版手牌的锁牌的parent
        /// </summary>
        /// <param name="trans"></param>
        /// <returns></returns>
        private bool IsSuoPaiParent(Transform trans) {
            if (trans == null) {
                return false;
            }
            // The name must be numeric. SetCardList names every group node either by index or by
            // lock id.
            var idx = Int32.Parse(trans.name);
            return idx > 10000 && idx < 20000;
        }

        /// <summary>
        /// 是否是纵版手牌的自动理牌的parent
        /// </summary>
        /// <param name="trans"></param>
        /// <returns></returns>
        private bool IsAutoSortParent(Transform trans) {
            if (trans == null) {
                return false;
            }

            // Same numeric-name rule as IsSuoPaiParent. Only ids above 20000 count as auto-sort.
            var idx = Int32.Parse(trans.name);
            return idx > 20000;
        }

        private bool IsSuoPaiSelecting() {
            if (_lockCardsGroupList.Count > 0) {
                foreach (var ajustTrans in _suoPaiParentList) {
                    var size = ajustTrans.childCount;
                    for (int j = 0; j < size; j++) {
                        Transform cardTrans = ajustTrans.GetChild(j);
                        if (cardTrans != null && cardTrans.gameObject.activeSelf) {
                            for (int i = 0; i < maxNumOfRow; i++) {
                                Transform innerTrans = cardTrans.GetChild(i);
                                if (innerTrans != null && innerTrans.gameObject.activeSelf) {
                                    var card = innerTrans.GetComponent<SuperGuanEggCardEndgameClickable>();
                                    if (card.IsSelecting()) {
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
        /// Moves the player's action buttons above or below the hand by changing their parent.
        /// </summary>
        private void SetOperatingBtnAboveHandcard(bool isAbove) {
            if (isAbove) {
                myoperaCom.gameObject.transform.SetParent(_MyOperatingVerticalParent);
            }
            else {
                myoperaCom.gameObject.transform.SetParent(_operatingOldParent);
            }
        }

        /// <summary>
        /// 转换服务器炸弹类型 因为我的代码会把5张以上的炸弹转成两段  因此 哪怕只有五张牌 也存两种类型 分别是 1:炸弹 2:连炸
        /// </summary>
        /// <param name="serverBombType"></param>
        /// <returns></returns>
        private int ConverServerBombTypeToLocal(int serverBombType) {
            // Server bomb types above 2 are moved up by one, because the local types keep both 1
            // (bomb) and 2 (chained bomb) even for five cards. For example, server 3 becomes local
            // 4.
            if (serverBombType > 2) {
                return serverBombType + 1;
            }

            return serverBombType;
        }

        /// <summary>
        /// 刷新提示数据
        /// </summary>
        /// <returns></returns>
        public IEnumerator RefreshTipsData() {
            int tempType = MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId;
            bool isTianwangzha = false;
            if (tempType == 15) {
                tempType = 13;
                isTianwangzha = true;
            }

            List<int> listTips = new List<int>();
            //服务器数据转为本地数据
            listTips.AddRange(MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards);
            DDZSuperGuanEggCardHelper.ConvertServerCardNumToLocal(listTips);
            //锁牌提示真实牌型
            List<List<int>> suoPaiCardGroupTrueList = new List<List<int>>();

            for (int i = 0; i < this._lockCardsGroupList.Count; i++) {
                List<int> singleList = new List<int>();
                for (int j = 0, size = this._lockCardsGroupList[i].lockCards.Count; j < size; j++) {
                    singleList.Add(this._lockCardsGroupList[i].lockCards[j]);
                }

                suoPaiCardGroupTrueList.Add(singleList);
            }

            // Tips are read from a static result after the coroutine ends, so two searches running
            // at once would overwrite each other.
            yield return DDZSuperGuanEggCardHelperIE.Tips(unLockCards, suoPaiCardGroupTrueList, listTips, tempType,
                MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, isTianwangzha);
            this.tipCard = DDZSuperGuanEggCardHelperIE.allTips;
        }

        private int GetSuoNormalIndex(int originalIndex) {
            // Turns a sibling index into a position in _suoPaiNormalList by removing the bomb
            // entries and 16 more slots before it. For example, sibling 20 with 2 bombs gives 20 -
            // 2 - 16 - 1 = 1.
            return originalIndex - this._suoPaiBombList.Count - 16 - 1;
        }

        public void CheckShowTargetTask() {
            // 有任务完成才显示按钮
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask()) {
                GameObjectEx.SetActiveEx(targetTaskNode.gameObject, true);
                if (targetTaskNode.childCount < 1) {
                    targetTaskNode.gameObject.AddComponent<UITargetTaskBtnView>();
                }
                else {
                    targetTaskNode.gameObject.GetComponent<UITargetTaskBtnView>().RefrashUI();
                }
            }
            else {
                GameObjectEx.SetActiveEx(targetTaskNode.gameObject, false);
            }
        }

        public void HideTargetTask() {
            GameObjectEx.SetActiveEx(targetTaskNode.gameObject, false);
        }


        //纵版手牌是否有选中
        private bool GetIsNormalHandCardsSelect() {
            if (myVerticalSelectCardList.Count > 0) {
                foreach (var item in myVerticalSelectCardList) {
                    if (item == null) {
                        GameCommon.ColorDebug("fenrovia say 有错误");
                    }

                    if (item.gameObject.activeSelf && item.IsSelecting() && !IsSuoPaiItem(item)) {
                        return true;
                    }
                }
            }

            return false;
        }

        //将服务器下发的要打出去的牌转换为枚举，并设置选中态
        private void SetJiesuoOutCardsSelected(List<int> outCards) {
            if (outCards == null || outCards.Count == 0) {
                return;
            }

            List<EggCardInfo> cardInfoList = new List<EggCardInfo>();
            foreach (var item in outCards) {
                if (item > 53 && item < 67)
                {
                    cardInfoList.Add(new EggCardInfo(MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum));
                }
                else {
                    cardInfoList.Add(new EggCardInfo(item, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum));
                }
            }
        }

        //因为其他玩家在出牌，因此我们要解锁这些牌
        private void HandleJiesuoBecauseOutCards() {
            List<EggCardInfo> cardInfoList = new List<EggCardInfo>();
            //此变量用来装需要删除的锁牌
            List<Transform> needDelSuoPaiParent = new List<Transform>();
            //此变量用来装需要删除的已经存在的炸弹锁牌
            List<SuperSuoPaiCardGroup> needDelSuoPaiBombList = new List<SuperSuoPaiCardGroup>();
            //此变量用来装需要删除的已经存在的自动理牌锁牌
            List<SuperSuoPaiCardGroup> needDelSuoPaiNormalList = new List<SuperSuoPaiCardGroup>();
            //分别获取剩下的炸弹锁牌和普通锁牌
            foreach (var item in _suoPaiParentList) {
                for (int i = 0, size = item.childCount; i < size; i++) {
                    Transform parentTrans = item.GetChild(i);
                    if (parentTrans != null && parentTrans.gameObject.activeSelf) {
                        for (int j = 0; j < maxNumOfRow; j++) {
                            Transform cardTrans = parentTrans.GetChild(j);
                            if (cardTrans != null && cardTrans.gameObject.activeSelf) {
                                SuperGuanEggCardEndgameClickable tempCard = cardTrans.GetComponent<SuperGuanEggCardEndgameClickable>();
                                cardInfoList.Add(new EggCardInfo(tempCard.cardnum, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum));
                            }
                        }
                    }
                }


                //这里是拿到需要删除的锁牌父节点
                if (needDelSuoPaiParent.IndexOf(item) == -1) {
                    needDelSuoPaiParent.Add(item);
                    //这里是拿到需要删除的已经存在的炸弹锁牌
                    if (item.name.IndexOf("Bomb", StringComparison.Ordinal) != -1) {
                        // Bomb lock parents are expected at the start of their container, so the
                        // sibling index is also the index in _suoPaiBombList.
                        needDelSuoPaiBombList.Add(_suoPaiBombList[item.GetSiblingIndex()]);
                    }
                    //这里是拿到需要删除的已经存在的普通锁牌
                    else if (item.name.IndexOf("Normal", StringComparison.Ordinal) != -1) {
                        needDelSuoPaiNormalList.Add(_suoPaiNormalList[GetSuoNormalIndex(item.GetSiblingIndex())]);
                    }
                }
            }

            //处理锁牌数据还有界面
            foreach (var item in needDelSuoPaiBombList) {
                this._suoPaiBombList.Remove(item);
            }

            foreach (var item in needDelSuoPaiNormalList) {
                this._suoPaiNormalList.Remove(item);
            }

            foreach (var item in needDelSuoPaiParent) {
                GameCommon.ColorDebug("fenrovia say 删除锁牌 needDelSuoPaiParent：" + needDelSuoPaiParent.Count);
            }

            _liPaiCom.SetSuoPaiVisible(_suoPaiParentList.Count == 0);
            _isReadySendSuoPai = false;
            //这里我们服务器会下发范围锁和获取锁牌组的response 因此这里不需要处理

            //这是处理理牌器的锁牌列表
            _suoPaiAutoTongHuaShunList.Clear();
            SetLipaiBtnState(true);
        }

        /// <summary>
        /// 通过服务器的返Card包来操作逻辑
        /// callCard 服务器返回包
        /// localTopBombType 本地计算的整体包type
        /// </summary>
        /// <param name="callCard"></param>
        /// <param name="localTopBombType"></param>
        private void OutCardsByServer(TableCallCard callCard, int localTopBombType) {
            if (FindNeedCardsInlockedCards(callCard.cards).Count > 0) {
                HandleJiesuoBecauseOutCards();
            }

            SetJiesuoOutCardsSelected(callCard.cards);
            myoperaCom.OutCardsHandler(callCard.cards, myVerticalCardsList, _cardPrefab_M, MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId, localTopBombType, true, false, callCard.issvr); //这是我们要往角落发的牌
            ClearVerticalSelectCards();
        }

        //在output的牌组中寻找需要的牌
        private List<int> FindNeedCardsInlockedCards(List<int> cards) {
            List<int> needUnLockCards = new List<int>();

            List<Transform> allLockParents = System.Linq.Enumerable.ToList(_autoSortParentList.Concat(_suoPaiParentList));
            List<int> currentSelectCards = new List<int>();
            foreach (Transform suoTrans in allLockParents) {
                var size = suoTrans.childCount;
                for (int j = 0; j < size; j++) {
                    Transform parentTrans = suoTrans.GetChild(j);
                    if (parentTrans != null && parentTrans.gameObject.activeSelf) {
                        for (int i = 0; i < maxNumOfRow; i++) {
                            Transform innerParentTrans = parentTrans.GetChild(i);
                            if (innerParentTrans != null && innerParentTrans.gameObject.activeSelf) {
                                SuperGuanEggCardEndgameClickable tempCard = innerParentTrans.GetComponent<SuperGuanEggCardEndgameClickable>();
                                currentSelectCards.Add(tempCard.cardnum);
                            }
                        }
                    }
                }
            }

            // The hand minus the cards in locked groups. A played card not found in what is left
            // must have come from a lock group and is returned for unlocking.
            List<int> unLockCards = new List<int>(mycards);
            foreach (var item in currentSelectCards) {
                unLockCards.Remove(item);
            }

            for (int i = 0; i < cards.Count; i++) {
                bool isFind = false;
                for (int j = 0; j < unLockCards.Count; j++) {
                    // RemoveAt(j) uses up one copy, so duplicate cards in the played list each
                    // need their own match.
                    if (cards[i] == unLockCards[j]) {
                        unLockCards.RemoveAt(j);
                        isFind = true;
                        break;
                    }
                }

                if (!isFind) {
                    needUnLockCards.Add(cards[i]);
                }
            }

            return needUnLockCards;
        }
    }
}
