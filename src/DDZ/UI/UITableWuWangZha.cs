/*
 * Runs the client side of a three-seat card table: initView finds the prefab's child objects and
 * attaches the WuWangZha top, tip, bottom, seat-panel and head components, LoadRes loads the card
 * prefabs and an effect camera, and from then on Update applies server messages queued in
 * WuWangZhaManager.actionList one at a time. The canNext flag orders that queue: a message whose
 * handling animates sets it false, and the coroutine it starts sets it true again, so the next
 * message waits for the animation. Much of the state is shared with the WuWangZhaManager singleton
 * (seat ids, table info, the top play, ccrc), and seat-indexed server arrays are read at seat id
 * minus 1. The hand is a set of card objects under myCardsTran, mirrored in the same order by
 * mycardslist, which drag selection, hints and play sending all read. Effects are pooled in a
 * static dictionary and counted through playingEffectCount, which switches the effect camera on
 * and off.
 */
using DDZ;
using DDZ.Table;
using DG.Tweening;
using Newtonsoft.Json;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// A UITableBaseView subclass whose state is split between its own fields and the
    /// WuWangZhaManager singleton (seat ids, table info, top play, action queue), so a change to
    /// one flow usually has to keep both sides in step.
    /// </summary>
    public class UITableWuWangZha : UITableBaseView
    {

        /// <summary>
        /// Grid cell size for the hand when it holds 17 cards or fewer, or on any wide screen;
        /// SetCardList and the card handlers choose between this and narrowSpace. Example: a
        /// 20-card hand on a normal screen uses narrowSpace, so each cell is 8 units narrower.
        /// </summary>
        private UnityEngine.Vector2 wideSpace = new UnityEngine.Vector2(166f, 214f);

        /// <summary>
        /// Cell size used only for more than 17 cards on a screen that is not wide, so a larger
        /// hand fits the same row.
        /// </summary>
        private UnityEngine.Vector2 narrowSpace = new UnityEngine.Vector2(158f, 214f);

        /// <summary>
        /// Asset path loaded into _cardPrefab by LoadRes; that prefab is cloned for each card in
        /// this seat's hand.
        /// </summary>
        private const string CARD_PREFAB = "UI/Prefabs/Common/JD/JDCardPrefab.prefab";
        /// <summary>
        /// Asset path loaded into _cardPrefab_M by LoadRes; that prefab is handed to the three seat
        /// panels whenever they lay out played or remaining cards.
        /// </summary>
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/JD/JDCardOutPrefab.prefab";

        //出牌的时候扣牌玩法的时候，保存牌预制体资源
        private GameObject _cardPrefab;

        /// <summary>
        /// Null until LoadRes has loaded it and again after OnDisable, so every OutCardsHandler and
        /// UpdateByTableSeat call that passes it depends on LoadRes having finished.
        /// </summary>
        private GameObject _cardPrefab_M;

        /// <summary>
        /// Parent of the five bomb-count widgets; jizhaeff shows it only while a count of one or
        /// more is being animated and hides it again afterwards.
        /// </summary>
        public GameObject zhaparentObj;

        /// <summary>
        /// Widget for a count of one; jizhaeff also reads the short AnimBombC clip from this
        /// object's Animation and assigns it to all five widgets.
        /// </summary>
        public GameObject zha1Obj;

        /// <summary>
        /// Counts two to five each have their own widget, and only the widget matching the count is
        /// activated.
        /// </summary>
        public GameObject zha2Obj;

        public GameObject zha3Obj;

        public GameObject zha4Obj;

        public GameObject zha5Obj;

        /// <summary>
        /// Container for the blinking frames SetZhaSelectFrame draws around bomb groups; its
        /// children are destroyed at the start of each draw.
        /// </summary>
        private Transform myBombSelectFrameTran;

        /// <summary>
        /// Template frame cloned once per bomb group into myBombSelectFrameTran; the clone destroys
        /// itself when its blink tween ends.
        /// </summary>
        private Transform mySelectFrameTran;

        /// <summary>
        /// Full-screen background button; tapping it can send a pass and always clears the
        /// selection (see initView).
        /// </summary>
        private Button btnMaskBg;

        /// <summary>
        /// Card components of the hand in the same order as the children of myCardsTran, because
        /// SetCardList adds child i at position i; drag selection compares positions in this list,
        /// so the two orders must stay matched.
        /// </summary>
        private List<JDCardEndgameClickable> mycardslist = new List<JDCardEndgameClickable>();

        private Transform myCardsFireTran;

        /// <summary>
        /// Parent holding the hand's card objects; its GridLayoutGroup cell size is switched
        /// between wideSpace and narrowSpace, and old children are hidden for reuse rather than
        /// destroyed while the view is enabled.
        /// </summary>
        private Transform myCardsTran;

        /// <summary>
        /// Server numbers of the cards in hand; replaced from game_ready, card and table-info data,
        /// and extended with the base cards at game_start when this seat becomes dizhu.
        /// </summary>
        private List<int> mycards;

        /// <summary>
        /// Base cards delivered with game_ready or table info while the base-card item is enabled;
        /// SetBaseCardShow reveals them only when this list is non-empty.
        /// </summary>
        public List<int> basecardShow = new List<int>();

        /// <summary>
        /// Card numbers that belong to bombs, from DDZWuWangZhaCardHelper.FindZhadanList; every
        /// hand card whose number is in it gets the bomb marker in SetCardList and ResetMyCards.
        /// </summary>
        private List<int> mycardZhaList;

        /// <summary>
        /// Hint plays from DDZWuWangZhaCardHelperIE.allTips, computed when this seat must follow;
        /// TipCards steps through them.
        /// </summary>
        private List<List<int>> tipCard;

        /// <summary>
        /// Index of the next hint to show; reset to 0 at the start of each of this seat's turns and
        /// wrapped back to 0 after the last hint.
        /// </summary>
        private int tipIndex;

        private WuWangZhaTopComment topCom;

        private WuWangZhaTipComment tipCom;

        private WuWangZhaBottomComment bottomCom;

        /// <summary>
        /// Parent under which pooled effects are instantiated; found in PreLoadAllEffect, and
        /// PreLoadOneEffect discards a load that completes while it is still null.
        /// </summary>
        private Transform effectPoolTrans;

        // 牌局播放动画时启用的相机，避免特效和shader夯爆GPU
        private GameObject _effectCameraObj;
        /// <summary>
        /// Camera instantiated from EffectCamera.prefab in LoadRes; its enabled state is changed
        /// only through playingEffectCount.
        /// </summary>
        private Camera _effectCamera;
        /// <summary>
        /// Number of pooled effects currently playing. Every write also sets the effect camera:
        /// with a quality setting below 2 the camera runs while the count is nonzero, otherwise it
        /// stays off. Example: two effects start (count 2, camera on), both end (count 0, camera
        /// off). Before the camera exists the value is only stored.
        /// </summary>
        private int playingEffectCount
        {
            set 
            {
                _playingEffectCount = value;
                if (_effectCamera)
                {
                    if(MonoSingleton<UISettingMgr>.Instance.Quality < 2)
                    {
                        _effectCamera.enabled = _playingEffectCount != 0;
                    }
                    else
                    {
                        _effectCamera.enabled = false;
                    }
                }
            }
            get 
            {
                return _playingEffectCount;
            }
        }
        private int _playingEffectCount;
        /// <summary>
        /// Panel for this seat; it owns the play, hint and pass-related buttons and receives call,
        /// double and play updates for this seat.
        /// </summary>
        private WuWangZhaMyPlayerComment myoperaCom;

        /// <summary>
        /// Panels for the opponents, receiving the same kind of call, double, play and card-count
        /// updates for their seats.
        /// </summary>
        private WuWangZhaRightPlayerComment rightoperaCom;

        private WuWangZhaLeftPlayerComment leftoperaCom;

        /// <summary>
        /// Head widgets for the three seats, holding coin displays, icons, avatar state and the
        /// anchor points effects fly to.
        /// </summary>
        private WuWangZhaHeadPlayerInfo leftPlayerHead;

        private WuWangZhaHeadPlayerInfo rightPlayerHead;

        private WuWangZhaHeadPlayerInfo myPlayerHead;

        private UIMagicFaceCom magicFaceCom;

        /// <summary>
        /// Places the dizhu marker on a head, flying it there at game_start or setting it directly
        /// on reconnect.
        /// </summary>
        private UIDizhuMaoFly dizhuMaoFlyCom;

        /// <summary>
        /// Set at the end of LoadRes; Update processes messages only while it is true, and
        /// OnDisable clears it.
        /// </summary>
        private bool isinitfinsh = false;

        /// <summary>
        /// Gate for the action queue: HandleMessage dequeues only while it is true. A handler that
        /// starts an animation coroutine sets it false and that coroutine sets it true when done,
        /// so messages are applied in order after each animation.
        /// </summary>
        private bool canNext = false;

        /// <summary>
        /// Robot-play state of this seat from TuoguanStateSet; while true the pointer handlers
        /// ignore touches on the hand.
        /// </summary>
        private bool tuoguan = false;

        /// <summary>
        /// Panel for choosing among several plays; it is kept hidden here and hidden again after
        /// each of this seat's plays.
        /// </summary>
        private WuWangZhaSelectDiverseOutCard selectDiverseOutCard;

        /// <summary>
        /// Every valid group found by SendCardsHandlerGoLaizi for the current selection;
        /// SelectedPlayCard indexes into it, so it must still hold that list when the choice event
        /// arrives.
        /// </summary>
        private List<CardGroupGo> _selectableAllCardGroup;

        /// <summary>
        /// Time at which this seat's turn began, recorded in NextHandler.
        /// </summary>
        private DateTime TempSetOpTime;

        /// <summary>
        /// Countdown passed to the panels in NextHandler: opTime for this seat, seenTime for the
        /// others.
        /// </summary>
        private int nextTime;

        /// <summary>
        /// Effect controller added to this object in initView and pointed back at this view.
        /// </summary>
        WuWangZhaTableFxCtrl _jdTableFxCtrl;

        /// <summary>
        /// True for 1.5 s while AddBaseCards animates the new base cards; the pointer handlers
        /// ignore input meanwhile.
        /// </summary>
        bool lockCards = false;
        /// <summary>
        /// True once the base cards were revealed through the base-card item during game_ready or
        /// SetBaseCardShow; game_start then skips redrawing them and clears the flag for the next
        /// game.
        /// </summary>
        bool _usedBaseCardItem = false;

        private TableGuide tableGuide;

        private TableBFGetReward tableBFGetReward;

        /// <summary>
        /// Bomb groups from DDZWuWangZhaCardHelper.CheckBomb, rebuilt by ResetLianZhaCards; each
        /// group's first number locates its first card and its size gives its length.
        /// SetZhaSelectFrame reads it, so ResetLianZhaCards must run before a frame is drawn.
        /// </summary>
        private List<List<int>> mycardZhaDict;

        /// <summary>
        /// Fx root; its position is the start point of the sniper effect's arc.
        /// </summary>
        private Transform FXBox;

        /// <summary>
        /// Template for the sniper-anchor effect, cloned for each play.
        /// </summary>
        private GameObject sniperAnchorFx;

        /// <summary>
        /// Current clone of sniperAnchorFx; any previous clone is destroyed before a new one is
        /// made.
        /// </summary>
        private GameObject sniperAnchorObj;

        /// <summary>
        /// Target-task button node, moved 50 units left on wide screens in initView.
        /// </summary>
        private Transform targetTaskNode;

        /// <summary>
        /// Panel transform of the seat that held the top play at the last card message; cleared at
        /// game_ready.
        /// </summary>
        private Transform lastbombTrans;

        /// <summary>
        /// Card where the current drag started; null while no drag is in progress, and reset after
        /// each commit.
        /// </summary>
        private JDCardEndgameClickable idnexCards;

        /// <summary>
        /// Card the pointer is currently over during a drag; together with idnexCards it defines
        /// the inclusive range to toggle.
        /// </summary>
        private JDCardEndgameClickable endindexCards;

        /// <summary>
        /// Pooled effect instances keyed by asset path. It is static, so it is shared by every
        /// instance of this view; OnDisable sets it to null and PreLoadAllEffect creates it again.
        /// </summary>
        private static Dictionary<string, GameObject> bbEffectDict;

        /// <summary>
        /// Index of the Unity layer named UI, looked up in initView and applied to effect objects
        /// in Set3DeffectLayer.
        /// </summary>
        private int LayerUI;

        /// <summary>
        /// Subscribes the view's handlers to EventCenter events. Each entry needs a matching
        /// Unregister in OnRemoveListener, otherwise the handler keeps firing after the view is
        /// torn down; two coin-related events both route to JinbibuzuClose.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(EventCenterType.Table_ShowSelectCardsTypeAni, this.showSelectCardsTypeAni);
            EventCenter.Instance.Register(EventCenterType.KeepWinStart, this.StartSupei);
            EventCenter.Instance.Register(EventCenterType.Reconnect2Lobby, this.Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(EventCenterType.ReturnFakeTable, this.ReturnFakeTable);
            EventCenter.Instance.Register(EventCenterType.FishFuckOff, this.JinbibuzuClose);
            EventCenter.Instance.Register(EventCenterType.TableShowBaseCardHide, this.ChangeBaseHideCardShow);
            EventCenter.Instance.Register(EventCenterType.UpdateAvatarDecoration, this.UpdateMyChipInfo);
            EventCenter.Instance.Register(EventCenterType.SelectedPlayCardType, this.SelectedPlayCard);
            EventCenter.Instance.Register(EventCenterType.SetBaseCardShow, this.SetBaseCardShow);
            EventCenter.Instance.Register(EventCenterType.ShowScoreboardBtn, this.ShowScoreboardBtn);
            EventCenter.Instance.Register(EventCenterType.GuideCantAfford, this.GuideCantAfford);
            EventCenter.Instance.Register(EventCenterType.GuideReSelectCards, this.GuideReSelectCards);
            EventCenter.Instance.Register(EventCenterType.ChangeDecorationSucc, this.UpdateDecoratin);
            EventCenter.Instance.Register(EventCenterType.GameFinishShowBFReward, this.ShowBFReward);
            EventCenter.Instance.Register(EventCenterType.RecieveBFChatGetForever, this.BFChatGetForever);
            EventCenter.Instance.Register(EventCenterType.RecieveBFChatTryOut, this.BFChatGetTryOut);
            EventCenter.Instance.Register(EventCenterType.UpAnchorBuyCoin, this.JinbibuzuClose);
            EventCenter.Instance.Register(EventCenterType.Table_SniperAnchorMatchResult, this.SniperAnchorMatchResult);
            EventCenter.Instance.Register(EventCenterType.Table_SniperAnchorGameResult, this.SniperAnchorGameResult);
            EventCenter.Instance.Register(EventCenterType.Table_PlaySniperAnchorEffect, this.SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Register(EventCenterType.Table_RadarEmpty, this.ShowRadarEmpty);
            EventCenter.Instance.Register(EventCenterType.RefrashBuyCoin, this.RefrashBuyCoin);
            EventCenter.Instance.Register(EventCenterType.RefrashNewYearCompetitionInfo, this.RefrashCompetitionInfo);
            EventCenter.Instance.Register(EventCenterType.TableAddPlayingEffectCount, this.AddPlayingEffectCount);
            EventCenter.Instance.Register(EventCenterType.UpdateSystemComparedSitRank, this.UpdateSystemComRank);
            EventCenter.Instance.Register(EventCenterType.SendSystemComparedTableInfo, this.SendSystemComInfo);
            EventCenter.Instance.Register(EventCenterType.StartDefendingChallengeResultResult, this.DefendingAnchorMatchResultHandler);
            EventCenter.Instance.Register(EventCenterType.Table_PlayDefendingAnchorEffect, this.DefendingAnchorPlayEffect);
            EventCenter.Instance.Register(EventCenterType.ShowDefendingAnchorTableResult, this.DefendingAnchorGameResult);
            EventCenter.Instance.Register(EventCenterType.ReloadAllEffectInPool, this.ReLoadAllEffect);

        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            // Removes exactly the set registered in OnAddListener; only the pairing matters, not
            // the order.
            EventCenter.Instance.Unregister(EventCenterType.FishFuckOff, this.JinbibuzuClose);
            EventCenter.Instance.Unregister(EventCenterType.UpAnchorBuyCoin, this.JinbibuzuClose);
            EventCenter.Instance.Unregister(EventCenterType.Table_ShowSelectCardsTypeAni, this.showSelectCardsTypeAni);
            EventCenter.Instance.Unregister(EventCenterType.KeepWinStart, this.StartSupei);
            EventCenter.Instance.Unregister(EventCenterType.Reconnect2Lobby, this.Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(EventCenterType.ReturnFakeTable, this.ReturnFakeTable);
            EventCenter.Instance.Unregister(EventCenterType.TableShowBaseCardHide, this.ChangeBaseHideCardShow);
            EventCenter.Instance.Unregister(EventCenterType.UpdateAvatarDecoration, this.UpdateMyChipInfo);
            EventCenter.Instance.Unregister(EventCenterType.SelectedPlayCardType, this.SelectedPlayCard);
            EventCenter.Instance.Unregister(EventCenterType.SetBaseCardShow, this.SetBaseCardShow);
            EventCenter.Instance.Unregister(EventCenterType.ShowScoreboardBtn, this.ShowScoreboardBtn);
            EventCenter.Instance.Unregister(EventCenterType.GuideCantAfford, this.GuideCantAfford);
            EventCenter.Instance.Unregister(EventCenterType.GuideReSelectCards, this.GuideReSelectCards);
            EventCenter.Instance.Unregister(EventCenterType.ChangeDecorationSucc, this.UpdateDecoratin);
            EventCenter.Instance.Unregister(EventCenterType.GameFinishShowBFReward, this.ShowBFReward);
            EventCenter.Instance.Unregister(EventCenterType.RecieveBFChatGetForever, this.BFChatGetForever);
            EventCenter.Instance.Unregister(EventCenterType.RecieveBFChatTryOut, this.BFChatGetTryOut);
            EventCenter.Instance.Unregister(EventCenterType.Table_SniperAnchorMatchResult, this.SniperAnchorMatchResult);
            EventCenter.Instance.Unregister(EventCenterType.Table_SniperAnchorGameResult, this.SniperAnchorGameResult);
            EventCenter.Instance.Unregister(EventCenterType.Table_PlaySniperAnchorEffect, this.SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Unregister(EventCenterType.RefrashBuyCoin, this.RefrashBuyCoin);
            EventCenter.Instance.Unregister(EventCenterType.RefrashNewYearCompetitionInfo, this.RefrashCompetitionInfo);
            EventCenter.Instance.Unregister(EventCenterType.Table_RadarEmpty, this.ShowRadarEmpty);
            EventCenter.Instance.Unregister(EventCenterType.TableAddPlayingEffectCount, this.AddPlayingEffectCount);
            EventCenter.Instance.Unregister(EventCenterType.UpdateSystemComparedSitRank, this.UpdateSystemComRank);
            EventCenter.Instance.Unregister(EventCenterType.SendSystemComparedTableInfo, this.SendSystemComInfo);
            EventCenter.Instance.Unregister(EventCenterType.StartDefendingChallengeResultResult, this.DefendingAnchorMatchResultHandler);
            EventCenter.Instance.Unregister(EventCenterType.Table_PlayDefendingAnchorEffect, this.DefendingAnchorPlayEffect);
            EventCenter.Instance.Unregister(EventCenterType.ShowDefendingAnchorTableResult, this.DefendingAnchorGameResult);
            EventCenter.Instance.Unregister(EventCenterType.ReloadAllEffectInPool, this.ReLoadAllEffect);

        }

        /// <summary>
        /// Receives +1 and −1 from SetRocketStandBy through the TableAddPlayingEffectCount event;
        /// going through the property keeps the effect camera in step with the count.
        /// </summary>
        public void AddPlayingEffectCount(int count)
        {
            playingEffectCount += count;
        }
        /// <summary>
        /// Shows and refreshes the competition panel when either the new-year competition state or
        /// the anchor competition state is nonzero, and hides it when both are 0. The new-year
        /// state is checked first, but both nonzero branches end with the same refresh.
        /// </summary>
        private void RefrashCompetitionInfo()
        {
            var npc = Singleton<NewYearCompetitionMgr>.Instance;
            var acm = Singleton<AnchorCompetitionMgr>.Instance;
            if (npc.newYearCompetitionState == 0)
            {
                bottomCom.competitionInfo.gameObject.SetActive(false);
                if (acm.competitionState == 0)
                {
                    bottomCom.competitionInfo.gameObject.SetActive(false);
                    return;
                }
                else
                {
                    bottomCom.competitionInfo.gameObject.SetActive(true);
                    bottomCom.competitionInfo.GetComponent<UISelfBuiltComAnchorInTable>().RefrashData();
                    return;
                }
            }
            else
            {
                bottomCom.competitionInfo.gameObject.SetActive(true);
                bottomCom.competitionInfo.GetComponent<UISelfBuiltComAnchorInTable>().RefrashData();
            }
        }

        /// <summary>
        /// Updates the coin display of the seat that just bought coins. paySeatIndex is zero-based
        /// while seat ids start at 1, so an index of 0 maps to seat 1; if the result matches none
        /// of the three seats nothing changes.
        /// </summary>
        private void RefrashBuyCoin()
        {
            int indexSeatId = MonoSingleton<WuWangZhaManager>.Instance.tableBuyCoinInfo.paySeatIndex + 1;
            if (indexSeatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
            {
                leftPlayerHead.UpdatePlayerNormalGold(MonoSingleton<WuWangZhaManager>.Instance.tableBuyCoinInfo.finalChip);
            }
            else if (indexSeatId == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
            {
                rightPlayerHead.UpdatePlayerNormalGold(MonoSingleton<WuWangZhaManager>.Instance.tableBuyCoinInfo.finalChip);
            }
            else if (indexSeatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
            {
                myPlayerHead.UpdatePlayerNormalGold(MonoSingleton<WuWangZhaManager>.Instance.tableBuyCoinInfo.finalChip, true);
            }
        }

        public void JinbibuzuClose()
        {
            GameCommon.ColorDebug("devtester say 显示开始按钮");
            // Makes the start button visible again after either of the two events that route here.
            tipCom.startBtn.gameObject.SetActive(true);
        }

        private void test(List<int> bombTable)
        {
            int index = 0;
            this.transform.Find("Btntest").GetComponent<Button>().onClick.AddListener(() =>
            {
                WuWangZhaTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001, this.transform.Find("BottomParent/FxPai"), bombTable[index]);
                index++;
            });
        }

        /// <summary>
        /// Builds the table: finds child objects by path, attaches the WuWangZha components,
        /// switches server message registration from the other game managers to WuWangZhaManager,
        /// and wires the buttons. Every path passed to Find must exist in the prefab, or a later
        /// line fails with a null reference.
        /// </summary>
        public override void initView()
        {
            List<int> test1 = new List<int>() { 3, 5, 7, 9 };
            var bombTable = test1;
            test(bombTable);
            MonoSingleton<WuWangZhaManager>.Instance.inTable = true;
            // Cached for Set3DeffectLayer, which moves effect objects onto this layer.
            LayerUI = LayerMask.NameToLayer("UI");
            _jdTableFxCtrl = CommonTools.GetOrAddComponent<WuWangZhaTableFxCtrl>(transform.gameObject);
            _jdTableFxCtrl._guideUITable = null;
            _jdTableFxCtrl._uiTable = this;
            tableGuide = CommonTools.GetOrAddComponent<TableGuide>(transform.Find("UITableGuide").gameObject);
            tableBFGetReward = CommonTools.GetOrAddComponent<TableBFGetReward>(transform.Find("BottomParent/UITableGetReward").gameObject);
            tableBFGetReward.gameObject.SetActive(false);
            // Every other game mode's manager is unregistered before WuWangZhaManager registers
            // below, so server messages are queued only for this table type.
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
            MonoSingleton<DarkCardManager>.Instance.UNRegisterMsg();
            MonoSingleton<WuWangZhaManager>.Instance.RegisterMsg();
            MonoSingleton<LWDManager>.Instance.UNRegisterMsg();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<ScenesMgr>.Instance.EnterTable();
            Singleton<AnchorCompetitionMgr>.Instance.SendReqRefrashAnchorTableInfo();
            Singleton<NewYearCompetitionMgr>.Instance.SendReqRefrashNewYearTableInfo();
            // jizha holds the five bomb-count widgets animated by jizhaeff.
            this.zhaparentObj = this.transform.Find("jizha").gameObject;
            this.zha1Obj = this.transform.Find("jizha/BombCount_1").gameObject;
            this.zha2Obj = this.transform.Find("jizha/BombCount_2").gameObject;
            this.zha3Obj = this.transform.Find("jizha/BombCount_3").gameObject;
            this.zha4Obj = this.transform.Find("jizha/BombCount_4").gameObject;
            this.zha5Obj = this.transform.Find("jizha/BombCount_5").gameObject;
            this.targetTaskNode = this.transform.Find("flyParent/taskNode");
            // Wide screens shift the target-task node 50 units left.
            if (GameCommon.IsWideScreen() == true)
            {
                this.targetTaskNode.localPosition = this.targetTaskNode.localPosition + new Vector3(-50.0f, 0.0f, 0.0f);
            }
            this.topCom = this.transform.Find("TopParent").gameObject.AddComponent<WuWangZhaTopComment>();
            // topCom and bottomCom start in the idle state before the first table message arrives.
            this.topCom.UpdateState(WuWangZhaManager.TABLE_STATE_IDLE);
            this.tipCom = this.transform.Find("TipParent").gameObject.AddComponent<WuWangZhaTipComment>();
            this.bottomCom = this.transform.Find("BottomParent").gameObject.AddComponent<WuWangZhaBottomComment>();
            // tiaofuObj must be assigned before Init here and before OnEnable positions it.
            this.bottomCom.tiaofuObj = this.transform.Find("TiaoFu").gameObject;
            this.bottomCom.Init();
            this.bottomCom.UpdateState(WuWangZhaManager.TABLE_STATE_IDLE);

            EventCenter.Instance.SendEvent(EventCenterType.HideStartupFundEntry);

            this.myoperaCom = this.transform.Find("Operatings/MyPlayer").gameObject.AddComponent<WuWangZhaMyPlayerComment>();
            this.rightoperaCom = this.transform.Find("Operatings/RightPlayer").gameObject.AddComponent<WuWangZhaRightPlayerComment>();
            this.leftoperaCom = this.transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<WuWangZhaLeftPlayerComment>();
            this.leftPlayerHead = this.transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<WuWangZhaHeadPlayerInfo>();
            this.rightPlayerHead = this.transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.AddComponent<WuWangZhaHeadPlayerInfo>();
            this.myPlayerHead = this.transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<WuWangZhaHeadPlayerInfo>();
            // Fills this seat's head from local user data until table_info provides seat data.
            this.myPlayerHead.SetMyPlayerNormalInfo();

            FXBox = transform.Find("Fx");
            // The sniper effect template sits under the Fx root and is cloned per play.
            sniperAnchorFx = FXBox.Find("DDZ_UI_touxiang_jvjizhubo").gameObject;

            // All four out-card buttons, active and inactive, with and without hint, share
            // SendCardsHandler, which chooses the normal or GoLaizi path.
            this.myoperaCom.unactiveOutCardBtn.onClick.AddListener(this.SendCardsHandler);
            this.myoperaCom.activeOutCardBtn.onClick.AddListener(this.SendCardsHandler);
            this.myoperaCom.unactiveOutCardNotHintBtn.onClick.AddListener(this.SendCardsHandler);
            this.myoperaCom.activeOutCardNotHintBtn.onClick.AddListener(this.SendCardsHandler);
            // The hint button plays a click and cycles through tipCard on each press.
            this.myoperaCom.unactiveHintBtn.onClick.AddListener(delegate
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                this.TipCards();
            });
            // The choice panel is initialised once and hidden.
            this.selectDiverseOutCard = CommonTools.GetOrAddComponent<WuWangZhaSelectDiverseOutCard>(transform.Find("TableSelectDiverseOutCard").gameObject);
            selectDiverseOutCard.Init();
            this.selectDiverseOutCard.gameObject.SetActive(false);

            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            // Tapping the background closes the guide and, when it is this seat's turn to follow
            // and canCatchCardsServer is 0, sends an empty play list. It then deselects all cards
            // with the rocket voice muted, so clearing a selection does not trigger that voice.
            GameCommon.RegisterButtonClickEvent(btnMaskBg, delegate (Button btn)
            {
                EventCenter.Instance.SendEvent(EventCenterType.GameFinishCtrlCount);
                isPlayHuoJianVoice = false;
                tableGuide.ToStopGuide();
                // The empty list is sent with this seat's id and the latest ccrc only while
                // following, not on a new round.
                if (MonoSingleton<WuWangZhaManager>.Instance.isMyOutTurn == true && MonoSingleton<WuWangZhaManager>.Instance.isNewRound == false && MonoSingleton<WuWangZhaManager>.Instance.canCatchCardsServer == 0)
                {
                    TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.tableId, MonoSingleton<WuWangZhaManager>.Instance.mySeatId, MonoSingleton<WuWangZhaManager>.Instance.ccrc);
                }

                // No hand built yet, so nothing to deselect.
                if (mycardslist.Count <= 0)
                {
                    return;
                }

                isPlayHuoJianVoice = false;
                foreach (JDCardEndgameClickable crd in mycardslist)
                {
                    crd.SetSelected(false, true);
                }
                isPlayHuoJianVoice = true;
            }, true);

            // Wide and normal screens use different anchors for this seat's head.
            Transform myPlayer = GameCommon.IsWideScreen() == true ? this.transform.Find("BottomParent/MyPlayerWideScreen") : this.transform.Find("BottomParent/MyPlayerNormalScreen");

            // On normal screens the opponent heads and panels are reparented under the
            // normal-screen anchors; on wide screens they stay where the prefab placed them.
            if (GameCommon.IsWideScreen() == false)
            {
                Transform LeftPlayerNormal = this.transform.Find("OtherHeadParent/LeftNormalScreen");
                Transform RightPlayerNormal = this.transform.Find("OtherHeadParent/RightNormalScreen");
                Transform LeftOpratingNormal = this.transform.Find("Operatings/LeftNormalScreen");
                Transform RightOpratingNormal = this.transform.Find("Operatings/RightNormalScreen");
                this.leftoperaCom.transform.parent = LeftOpratingNormal;
                this.rightoperaCom.transform.parent = RightOpratingNormal;
                this.leftPlayerHead.transform.parent = LeftPlayerNormal;
                this.rightPlayerHead.transform.parent = RightPlayerNormal;
            }
            this.myPlayerHead.transform.SetParent(myPlayer);
            // If not queued for a game, the table shows idle with the purchase panel and hides the
            // down cards; otherwise it shows waiting-to-start.
            if (MonoSingleton<WuWangZhaManager>.Instance.inQuene == false)
            {
                this.tipCom.UpdateState(WuWangZhaManager.TABLE_STATE_IDLE);
                this.topCom.SwitchDownCardShow(false);
                this.topCom.fakeTableBuyPanel.ShowPanel(true);
                EventCenter.Instance.SendEvent(EventCenterType.HideStartupFundEntry);
            }
            else
            {
                this.tipCom.UpdateState(WuWangZhaManager.TABLE_STATE_WAITING_START);
                EventCenter.Instance.SendEvent(EventCenterType.ShowStartupFundEntry);
            }
            // Marks the view as outside a game until table_info or game_ready sets IN.
            MonoSingleton<WuWangZhaManager>.Instance.innerTable = (int)TableAction.OUT;
            this.magicFaceCom = this.transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            // Magic expressions use the three heads' send and receive points; the fourth slot of
            // each set is null for this three-seat table.
            this.magicFaceCom.Init(this.myPlayerHead.magicSendPos, this.leftPlayerHead.magicSendPos, this.rightPlayerHead.magicSendPos, null,
                this.myPlayerHead.magicGetPos, this.leftPlayerHead.magicGetPos, this.rightPlayerHead.magicGetPos, null);

            // Dizhu-marker component lives on this object and is reset for each match.
            this.dizhuMaoFlyCom = this.transform.gameObject.AddComponent<UIDizhuMaoFly>();

            // The hand container and the container for its fire effect, later handed to
            // DDZTableCardEff in OnEnable.
            this.myCardsTran = this.transform.Find("MyHandCard");
            this.myCardsFireTran = this.transform.Find("MyHandCardFire/CardFire");

            // All three heads start without the robot-play look.
            this.myPlayerHead.ChangeAiHeadShow(false);
            this.leftPlayerHead.ChangeAiHeadShow(false);
            this.rightPlayerHead.ChangeAiHeadShow(false);

            // Containers used by SetZhaSelectFrame for the bomb frames and their template.
            myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
            mySelectFrameTran = transform.Find("MySelectFrame");

            DDZUIMgr.Instance.CloseWindow<UISniperAnchorPopView>();
        }

        /// <summary>
        /// Opens the window for sniper match result 0, 1 or 2 and always closes the radar window.
        /// </summary>
        private void SniperAnchorMatchResult()
        {
            MatchResult matchResult = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (matchResult.result == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchFailView>();
            }
            else if (matchResult.result == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingView>();
            }
            else if (matchResult.result == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchedView>();
            }

            // The radar closes even for a result value not listed above.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorRadarView>();
        }

        /// <summary>
        /// Defending-anchor queue result: 0 opens the fail window and closes the matching radar, 1
        /// opens matched, 2 opens matching. These values map to different windows than in
        /// SniperAnchorMatchResult.
        /// </summary>
        private void DefendingAnchorMatchResultHandler()
        {
            DefendingAnchorMatchResult matchResult = Singleton<DefendingAnchorMgr>.Instance._matchResult;
            if (matchResult.queueResult == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchFailView>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMatchingRadarView>();
            }
            else if (matchResult.queueResult == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchedView>();
            }
            else if (matchResult.queueResult == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingView>();
            }

            // The main and sponsor rank windows close whatever the result.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorSponsorRankView>();
        }

        /// <summary>
        /// Maps sniperResult.result 0 to 3 to a window; for 1, a count of 0 selects the big-success
        /// window instead of the normal one. Other values open nothing.
        /// </summary>
        private void SniperAnchorGameResult()
        {
            SniperResult sniperResult = Singleton<SniperAnchorMgr>.Instance.sniperResult;
            if (sniperResult.result == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperFailView>();
            }
            else if (sniperResult.result == 1)
            {
                if (sniperResult.count == 0)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperBigSuccessView>();
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperSuccessView>();
                }
            }
            else if (sniperResult.result == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendFailView>();
            }
            else if (sniperResult.result == 3)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendSuccessView>();
            }
        }

        /// <summary>
        /// Maps attackResult.gameResult 0 to 4 to one result window each; other values open
        /// nothing.
        /// </summary>
        private void DefendingAnchorGameResult()
        {
            DefendingAnchorAttackResult attackResult = Singleton<DefendingAnchorMgr>.Instance._attackResult;

            if (attackResult.gameResult == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendSuccessView>();
            }
            else if (attackResult.gameResult == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendFailView>();
            }
            else if (attackResult.gameResult == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendFailOutView>();
            }
            else if (attackResult.gameResult == 3)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorChallengeSuccessView>();
            }
            else if (attackResult.gameResult == 4)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorChallengeFailView>();
            }
        }

        /// <summary>
        /// Flies the sniper effect from the Fx root to the head of the seat whose uid equals
        /// matchResult.streamerId, along Parabola with height 3 over 1 s.
        /// </summary>
        private void SniperAnchorPlaySniperEffect()
        {
            // Without a match result there is no streamer to target.
            if (Singleton<SniperAnchorMgr>.Instance.matchResult == null) { return; }

            Transform targetPlayer = null;
            int streamId = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;
            // Seat uids are compared with the streamer id in the order this seat, left, right.
            if (streamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].uid)
            {
                targetPlayer = myPlayerHead.sniperAnchorPos;
            }
            else if (streamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid)
            {
                targetPlayer = leftPlayerHead.sniperAnchorPos;
            }
            else if (streamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid)
            {
                targetPlayer = rightPlayerHead.sniperAnchorPos;
            }
            else
            {
                targetPlayer = rightPlayerHead.sniperAnchorPos;//测试
            }

            // Only one effect clone exists at a time.
            if(sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }
            // Instantiated under the target head keeping its world position, so the tween below
            // can move it in world space.
            sniperAnchorObj = Instantiate(sniperAnchorFx, targetPlayer, true);
            sniperAnchorObj.SetActive(true);

            var anim = sniperAnchorObj.GetComponent<Animator>();
            // Restarts the start state from its first frame on layer 0.
            anim.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0f);

            // The tween drives value from 0 to 1 in 1 s with InSine easing; each step sets the
            // world position on the arc from FXBox to the target head, and the animator is played
            // again on completion.
            DOTween.To(value =>
            {
                sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, targetPlayer.position, 3f, value);
            }, 0, 1, 1f).SetEase(Ease.InSine).onComplete += () =>
            {
                anim.Play(0);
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
        /// Interpolates x and z linearly from start to end, and adds to the interpolated y an arch
        /// 4·height·t·(1−t), which is 0 at both ends and equals height at t = 0.5. Example: start y
        /// 0, end y 2, height 3, t 0.5 gives y = 1 + 3 = 4.
        /// </summary>
        public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
        {
            float Func(float x) => 4 * (-height * x * x + height * x);

            // Lerp clamps t to 0..1, which matches the 0 to 1 range the tweens drive.
            var mid = Vector3.Lerp(start, end, t);

            return new Vector3(mid.x, Func(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        }

        /// <summary>
        /// Same flight as SniperAnchorPlaySniperEffect with the streamer id passed in;
        /// TableinfoHandler uses it to restore a sniping table on reconnect.
        /// </summary>
        private void SniperAnchorPlaySniperEffect2(int streamId)
        {
            Transform targetPlayer = null;
            if (streamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].uid)
            {
                targetPlayer = myPlayerHead.sniperAnchorPos;
            }
            else if (streamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid)
            {
                targetPlayer = leftPlayerHead.sniperAnchorPos;
            }
            else if (streamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid)
            {
                targetPlayer = rightPlayerHead.sniperAnchorPos;
            }
            else
            {
                targetPlayer = rightPlayerHead.sniperAnchorPos;//测试
            }

            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }
            sniperAnchorObj = Instantiate(sniperAnchorFx, targetPlayer, true);
            sniperAnchorObj.SetActive(true);

            var anim = sniperAnchorObj.GetComponent<Animator>();
            anim.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0f);

            DOTween.To(value =>
            {
                sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, targetPlayer.position, 3f, value);
            }, 0, 1, 1f).SetEase(Ease.InSine).onComplete += () =>
            {
                anim.Play(0);
            };
        }

        /// <summary>
        /// Removes the sniper effect clone if there is one; StartSupei calls it before a new match.
        /// </summary>
        private void SniperAnchorFXReset()
        {
            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }
        }


        /// <summary>
        /// These three forward events to the guide and reward components created in initView.
        /// </summary>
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

        /// <summary>
        /// Puts the table back in its final state when returning to the fake table, clears the
        /// refund marks on all heads and leaves GoLaizi mode, so SendCardsHandler uses the normal
        /// path afterwards.
        /// </summary>
        private void ReturnFakeTable()
        {
            this.tipCom.UpdateState(WuWangZhaManager.TABLE_STATE_FINAL);
            this.topCom.UpdateState(WuWangZhaManager.TABLE_STATE_FINAL);
            EventCenter.Instance.SendEvent(EventCenterType.HideStartupFundEntry);
            myPlayerHead.ResetRefund();
            leftPlayerHead.ResetRefund();
            rightPlayerHead.ResetRefund();
            MonoSingleton<WuWangZhaManager>.Instance.isGoLaiziPlayMode = false;
        }

        /// <summary>
        /// Resets the table for the next match: closes pop-ups and the result window, returns
        /// panels and heads to idle, removes sniper and defending markers, then shows the waiting
        /// state. ClearDatas zeroes the seat ids, so nothing seat-dependent should run until
        /// table_info sets them again.
        /// </summary>
        private void StartSupei(int enableBaseCardItem)
        {
            ClearWinds();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanWuWangZha>();
            // Panels go to ST_IDLE, which clears the previous game's prompts and played cards on
            // their side.
            this.myoperaCom.UpdateState(WuWangZhaManager.ST_IDLE);
            this.leftoperaCom.UpdateState(WuWangZhaManager.ST_IDLE);
            this.rightoperaCom.UpdateState(WuWangZhaManager.ST_IDLE);
            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            myPlayerHead.MyHeadReset();
            SniperAnchorFXReset();
            // Hunter icons exist only on some heads, so each is checked before hiding.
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

            //这里也需要重置下攻防局内身份图标状态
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

            // The dizhu marker is taken off the previous dizhu's head.
            this.dizhuMaoFlyCom.Reset();
            this.tipCom.UpdateState(WuWangZhaManager.TABLE_STATE_WAITING_START);
            this.bottomCom.UpdateState(WuWangZhaManager.TABLE_STATE_WAITING_START);
            this.topCom.UpdateState(WuWangZhaManager.TABLE_STATE_WAITING_START);
            EventCenter.Instance.SendEvent(EventCenterType.ShowStartupFundEntry);
            this.topCom.fakeTableBuyPanel.ShowPanel(false);
            tipCom.ShowRoomDesc();
            // An enableBaseCardItem of 1 keeps the down-card display hidden because the item shows
            // base cards instead.
            topCom.SwitchDownCardShow(enableBaseCardItem != 1);
            ClearDatas();

            // Reopens the matching radar windows when a sniper or defending match is pending.
            if(Singleton<SniperAnchorMgr>.Instance.supeiResult != null && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }

            if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null && Singleton<DefendingAnchorMgr>.Instance._supeiResult.isDefending == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingRadarView>();
            }
        }

        /// <summary>
        /// Shows the defend icon on the seat given by direct (0 this seat, 1 left, 2 right) and the
        /// attacker icon on the other two; callers pass the dizhu's position. Example: direct 1
        /// gives left defend, this seat and right attacker. Heads missing either icon are skipped.
        /// </summary>
        private void SetDefendIcon(int direct)
        {
            if (this.myPlayerHead.defending_attackerIcon != null && this.myPlayerHead.defending_defendIcon != null)
            {
                myPlayerHead.defending_attackerIcon.enabled = direct == 0 ? false : true;
                myPlayerHead.defending_defendIcon.enabled = direct == 0 ? true : false;
            }
            if (this.leftPlayerHead.defending_attackerIcon != null && this.leftPlayerHead.defending_defendIcon != null)
            {
                leftPlayerHead.defending_attackerIcon.enabled = direct == 1 ? false : true;
                leftPlayerHead.defending_defendIcon.enabled = direct == 1 ? true : false;
            }
            if (this.rightPlayerHead.defending_attackerIcon != null && this.rightPlayerHead.defending_defendIcon != null)
            {
                rightPlayerHead.defending_attackerIcon.enabled = direct == 2 ? false : true;
                rightPlayerHead.defending_defendIcon.enabled = direct == 2 ? true : false;
            }
        }

        private void SendCardsHandler()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // GoLaizi mode uses CardUtilGo groups instead of the helper's single card type.
            if (MonoSingleton<WuWangZhaManager>.Instance.isGoLaiziPlayMode)
            {
                SendCardsHandlerGoLaizi();
                return;
            }
            SendCardsHandlerNormal();
        }

        /// <summary>
        /// Collects the selected, active cards, works out their type and checks it against the top
        /// play before sending. On a new round the last play is empty and its type 0. A rejected
        /// play shows a tip and clears the selection with the rocket voice muted.
        /// </summary>
        private void SendCardsHandlerNormal()
        {
            List<int> selectCards = new List<int>();
            foreach (JDCardEndgameClickable card in this.mycardslist)
            {
                // A selected card whose object is inactive is skipped, so hidden cards are never
                // sent.
                if (card.IsSelected() && !card.transform.gameObject.activeSelf)
                {
                    continue;
                }
                if (card.IsSelected())
                {
                    selectCards.Add(card.cardnum);
                }
            }
            // On a new round the top cards are ignored.
            List<int> lastSelectedCards = MonoSingleton<WuWangZhaManager>.Instance.isNewRound ? new List<int>() : MonoSingleton<WuWangZhaManager>.Instance.topcards;
            // The top type is forced to 0 whenever there is no last play to beat.
            int topCardTypeId = lastSelectedCards.Count == 0 ? 0 : MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId;

            int mycardvalue = 0;
            int myfeijicount = 0;
            // mycardvalue and myfeijicount are produced by the helper but only the type is used
            // here.
            int myCardType = GetCardTypeByMode(selectCards, out mycardvalue, out myfeijicount);

            // Example: top play of type 9 with 4 cards, selection of 4 cards classed as 8, so the
            // selection is sent as type 9 and CanSend compares them as equal types.
            if (topCardTypeId == 9 && myCardType == 8 && selectCards.Count == lastSelectedCards.Count)
            {//只要是跟一个炸弹  炸弹最大就行
                myCardType = 9;
            }

            // CanSend decides legality from both card lists and both types; the type is sent to
            // the server with the play.
            if (DDZWuWangZhaCardHelper.CanSend(selectCards, lastSelectedCards, myCardType, topCardTypeId))
            {
                TableMsgSender.Instance.SendMsg_PlayCard(selectCards, MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.tableId, MonoSingleton<WuWangZhaManager>.Instance.mySeatId, MonoSingleton<WuWangZhaManager>.Instance.ccrc, myCardType);
            }
            else
            {
                // The tip text tells the player the play does not fit the rules.
                GameCommon.ShowTips("出牌的牌型不符合规则");
                isPlayHuoJianVoice = false;
                foreach (JDCardEndgameClickable crd in this.mycardslist)
                {
                    crd.SetSelected(false, true);
                }
            }
            isPlayHuoJianVoice = true;
        }

        /// <summary>
        /// GoLaizi path: asks CardUtilGo for every valid group for the selection against the top
        /// play. No group: tip and clear the selection. One group: send it with its server type.
        /// Several: send the one GetMaxCardGroupGo picks. The list stays in _selectableAllCardGroup
        /// for SelectedPlayCard.
        /// </summary>
        private void SendCardsHandlerGoLaizi()
        {
            isPlayHuoJianVoice = false;
            // The selection rule matches the normal path: selected cards with inactive objects are
            // left out.
            List<int> selectCards = new List<int>();
            foreach (JDCardEndgameClickable card in mycardslist)
            {
                if (card.IsSelected() && !card.transform.gameObject.activeSelf)
                {
                    continue;
                }
                if (card.IsSelected())
                {
                    selectCards.Add(card.cardnum);
                }
            }
            List<int> lastSelectedCards = MonoSingleton<WuWangZhaManager>.Instance.isNewRound ? new List<int>() : MonoSingleton<WuWangZhaManager>.Instance.topcards;
            int topCardTypeId = MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId;

            // Both lists are converted from server numbers to CardInfoGo for the group search.
            List<CardInfoGo> mySelectCards = CardCommonGo.ConvertServerNumList2CardInfoList(selectCards);
            List<CardInfoGo> myLastSelectCards = CardCommonGo.ConvertServerNumList2CardInfoList(lastSelectedCards);

            _selectableAllCardGroup = CardUtilGo.GetAllValidCardGroupList(mySelectCards, myLastSelectCards, topCardTypeId);

            if (_selectableAllCardGroup == null || _selectableAllCardGroup.Count == 0)
            {
                GameCommon.ShowTips("出牌的牌型不符合规则");
                isPlayHuoJianVoice = false;
                foreach (JDCardEndgameClickable card in mycardslist)
                {
                    card.SetSelected(false, true);
                }
            }
            else
            {
                foreach (var group in _selectableAllCardGroup)
                {
                    // Each candidate group is logged as JSON.
                    QDebug.LogError("出牌组合jd：" + LitJson.JsonMapper.ToJson(group.CardList));
                }

                if (_selectableAllCardGroup.Count == 1)
                {
                    TableMsgSender.Instance.SendMsg_PlayCard(CardCommonGo.ConvertCardInfoList2SeverNumList(_selectableAllCardGroup[0].CardList), MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.tableId, MonoSingleton<WuWangZhaManager>.Instance.mySeatId, MonoSingleton<WuWangZhaManager>.Instance.ccrc, TableManager.Instance.GetServerTypeFromCardGroupType(_selectableAllCardGroup[0].GroupType));
                }
                else
                {
                    // GetMaxCardGroupGo returns null only for fewer than two groups, which this
                    // branch has already excluded.
                    CardGroupGo maxCardGroupGo = GetMaxCardGroupGo();
                    if (maxCardGroupGo != null)
                    {
                        TableMsgSender.Instance.SendMsg_PlayCard(CardCommonGo.ConvertCardInfoList2SeverNumList(maxCardGroupGo.CardList), MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.tableId, MonoSingleton<WuWangZhaManager>.Instance.mySeatId, MonoSingleton<WuWangZhaManager>.Instance.ccrc, TableManager.Instance.GetServerTypeFromCardGroupType(maxCardGroupGo.GroupType));
                    }
                }
            }
            isPlayHuoJianVoice = true;
        }

        /// <summary>
        /// Clears the selection, then selects the cards of the current hint and advances tipIndex,
        /// wrapping to 0 after the last. Example: with three hints, presses select hints 0, 1, 2,
        /// 0. With no hints it shows a no-match tip.
        /// </summary>
        private void TipCards()
        {
            foreach (JDCardEndgameClickable crd in this.mycardslist)
            {
                isPlayHuoJianVoice = false;
                crd.SetSelected(false, true);
            }
            // A null or empty tipCard means Tips found nothing or has not run this turn.
            if (this.tipCard == null || this.tipCard.Count == 0)
            {
                GameCommon.ShowTips("无匹配");
            }
            else
            {
                // tipIndex is pulled back to 0 if the hint list has shrunk since the last press.
                if (this.tipIndex < 0 || this.tipIndex > this.tipCard.Count - 1)
                {
                    this.tipIndex = 0;
                }
                // isPlayHuoJianVoice is true while selecting only when the hint holds exactly two
                // cards numbered 53; it gates the voice in SetRocketStandBy.
                int kingCount = this.tipCard[this.tipIndex].Count((int x) => x == 53);
                foreach (JDCardEndgameClickable crd in this.mycardslist)
                {
                    // Contains compares numbers only, so every hand card whose number appears in
                    // the hint is selected.
                    if (this.tipCard[this.tipIndex].Contains(crd.cardnum))
                    {
                        isPlayHuoJianVoice = kingCount == 2;
                        crd.SetSelected(true, true);
                    }
                }
                // Wraps to the first hint after the last one.
                if (this.tipIndex == this.tipCard.Count - 1)
                {
                    this.tipIndex = 0;
                }
                else
                {
                    this.tipIndex++;
                }
                isPlayHuoJianVoice = true;
            }
        }

        /// <summary>
        /// Drives the message queue only after LoadRes has finished.
        /// </summary>
        private void Update()
        {
            if (this.isinitfinsh == true)
            {
                this.HandleMessage();
            }
        }

        /// <summary>
        /// Gate for the rocket voice in SetRocketStandBy; code that changes many selections at once
        /// sets it false first and true afterwards, so the voice does not play for those bulk
        /// changes.
        /// </summary>
        bool isPlayHuoJianVoice = true;
        /// <summary>
        /// Sets up screen-dependent layout and starts LoadRes each time the view is enabled,
        /// relying on bottomCom created in initView. It also opens any pending sniper or defending
        /// radar windows and clears matchRadarMissInfo, so the miss window opens once.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            // Adds a UIViewResize component on each enable.
            this.gameObject.AddComponent<UIViewResize>();
            var canvasImage = this.transform.GetComponent<RectTransform>();
            float canvasLeft = canvasImage.offsetMin.x;
            //底牌调幅左下角位置处理
            RectTransform tiaofuRect = this.bottomCom.tiaofuObj.GetComponent<RectTransform>();
            // The base-card multiplier widget is pinned to the canvas's left edge at height 145.
            tiaofuRect.anchoredPosition = new Vector2(canvasLeft, 145f);
            RectTransform bottomBgRect = this.transform.Find("BottomBg").GetComponent<RectTransform>();
            // The bottom bar spans the full screen width at height 62.
            bottomBgRect.sizeDelta = new Vector2(Screen.width, 62);

            // Shows the time-limit tip for new players at the table.
            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);

            // Messages are not processed until this coroutine completes.
            StartCoroutine(LoadRes());

            ScenesMgr.Instance.closeBlur();
            // DDZTableCardEff gets the hand and its fire-effect parent so it can place type
            // effects over the hand.
            DDZTableCardEff.Instance.initData(myCardsTran, myCardsFireTran, null);

            UITaskMgr.Instance.SendGetTaskInfoMsg();
            // A bpSwitch of −1 triggers a request for the balloonParty red point.
            if (RedPointMgr.Instance.bpSwitch == -1)
            {
                RedPointMgr.Instance.SendOneRedPoint("balloonParty");
            }
            // A fresh report object for this game; card and user_jiabei messages fill it.
            MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo = new GameFinishGaSendInfo();

            if (MonoSingleton<RoomMgr>.Instance.selectedSession != null)
            {
                // Play mode is taken from the selected session when one exists; game_ready sets it
                // again from the room.
                TableManager.Instance.CurPlayMode = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode;
            }

            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }

            if (Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo != null && Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo.miss)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
            }
            // Cleared so the miss window opens at most once per miss.
            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;

            if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null && Singleton<DefendingAnchorMgr>.Instance._supeiResult.isDefending == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingRadarView>();
            }
        }

        /// <summary>
        /// Loads resources one after another: the two card prefabs, then the effect camera and the
        /// post-process prefab under the Camera child. Only after that are isinitfinsh and canNext
        /// set, so messages queued meanwhile wait in actionList and SetCardList never runs without
        /// _cardPrefab. The effect pool is preloaded last.
        /// </summary>
        private IEnumerator LoadRes()
        {
            yield return null;
            // Each CoLoadAsync is awaited, so the callback has stored the prefab before the next
            // step.
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), (pref) =>
            {
                _cardPrefab = pref as GameObject;
            });

            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), (pref) =>
            {
                _cardPrefab_M = pref as GameObject;
            });

            // Both the effect camera and the post-process prefab are placed under this child.
            var cameraTrans = transform.Find("Camera");
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), (pref) =>
            {
                // 启用牌桌特效相机，实例化
                _effectCameraObj = Instantiate(pref as GameObject, cameraTrans);
                _effectCamera = _effectCameraObj.GetComponent<Camera>();
                // Setting the count through the property applies the camera rule at once, so the
                // new camera starts off.
                playingEffectCount = 0;
                // Aligned with the UI camera so the effects line up with the UI.
                _effectCameraObj.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
            });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), (pref) =>
            {
                Instantiate(pref as GameObject, cameraTrans);
            });


            // From here Update starts dequeuing messages.
            this.isinitfinsh = true;
            this.canNext = true;
            StartCoroutine(PreLoadAllEffect());
        }

        /// <summary>
        /// Applies at most one queued server message per call. table_info sets up the seats and
        /// starts TableinfoHandler; table_call messages are dispatched by ActionName. Nothing is
        /// dequeued while canNext is false.
        /// </summary>
        public void HandleMessage()
        {
            // Empty queue or closed gate: nothing happens this frame and the message stays queued.
            if (MonoSingleton<WuWangZhaManager>.Instance.actionList.Count <= 0)
            {
                return;
            }

            if (this.canNext == false)
            {
                return;
            }
            // Dequeued only after both checks pass, so no message is lost while the gate is
            // closed.
            TMsgBody head = MonoSingleton<WuWangZhaManager>.Instance.actionList.Dequeue();

            // table_info: stores the table data, derives the seat layout, loads seat data into
            // TableManager and restores the view through TableinfoHandler, which reopens the queue
            // when it finishes.
            if (head.Name.Equals("table_info"))
            {
                // Marks the view as inside a game and no longer in the queue.
                MonoSingleton<WuWangZhaManager>.Instance.innerTable = (int)TableAction.IN;
                this.canNext = false;
                MonoSingleton<WuWangZhaManager>.Instance.inQuene = false;
                TableInfo tableInfo = (head.registerObj as TableInfoPackage).result;
                // Tells other components which table kind is active so they can switch items.
                EventCenter.Instance.SendEvent(EventCenterType.SwitchDaoju, tableInfo.tableKindId);

                // Example: a warningCount of 0, or no config, gives 2; a warningCount of 3 gives
                // 3. The card handler switches music once a seat holds this many cards or fewer
                // but at least one.
                MonoSingleton<WuWangZhaManager>.Instance.showSpecialBgMusicThreshold = (tableInfo.config == null || tableInfo.config.warningCount < 1) ? 2 : tableInfo.config.warningCount;

                MonoSingleton<WuWangZhaManager>.Instance.tableInfo = tableInfo;

                // A defence info block turns this into a defending-anchor table: room and anchor
                // ids are stored and the background changes.
                if (tableInfo.defenceInfo != null)
                {
                    Singleton<DefendingAnchorMgr>.Instance.roomId = tableInfo.defenceInfo.roomId;
                    Singleton<DefendingAnchorMgr>.Instance.anchorId = tableInfo.defenceInfo.anchorId;
                    MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIBackgroundView>()?.ChangeBgToDefendingAnchorTable();
                }
                // The table background follows whether defenceInfo exists.
                UISettingMgr.Instance.RefreshTableBg(tableInfo.defenceInfo != null);

                Singleton<AnchorCompetitionMgr>.Instance.curRoomId = tableInfo.roomId;
                Singleton<NewYearCompetitionMgr>.Instance.curRoomId = tableInfo.roomId;

                // Rank data from a previous table is dropped; SendSystemComInfo needs it set again
                // before use.
                MonoSingleton<WuWangZhaManager>.Instance.videoRankData = null;

                // Grab mode requires config.grab == 1; without config it is off.
                MonoSingleton<WuWangZhaManager>.Instance.callModeGrab = tableInfo.config != null && tableInfo.config.grab == 1;
                // Keeps the first jiabei entry for this user; with no entry the previous value
                // stays.
                for (int i = 0; i < tableInfo.jiabeiInfo.Count; i++)
                {
                    if (tableInfo.jiabeiInfo[i].userId == UserData.Instance.userId)
                    {
                        MonoSingleton<WuWangZhaManager>.Instance.myJiabeiInfo = tableInfo.jiabeiInfo[i];
                        break;
                    }
                }
                // Seat dictionary keyed 1 to 3, rebuilt from the table info each time.
                MonoSingleton<WuWangZhaManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                MonoSingleton<WuWangZhaManager>.Instance.tableseatDict.Add(1, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.seat1);
                MonoSingleton<WuWangZhaManager>.Instance.tableseatDict.Add(2, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.seat2);
                MonoSingleton<WuWangZhaManager>.Instance.tableseatDict.Add(3, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.seat3);
                // Seat 1 gets right 2 and left 3, seat 2 gets right 3 and left 1, seat 3 gets
                // right 1 and left 2. If no seat carries this user's id the ids keep their
                // previous values.
                if (tableInfo.seat1.uid == UserData.Instance.userId)
                {
                    MonoSingleton<WuWangZhaManager>.Instance.mySeatId = 1;
                    MonoSingleton<WuWangZhaManager>.Instance.rightSeatId = 2;
                    MonoSingleton<WuWangZhaManager>.Instance.leftSeatId = 3;
                }
                else if (tableInfo.seat2.uid == UserData.Instance.userId)
                {
                    MonoSingleton<WuWangZhaManager>.Instance.mySeatId = 2;
                    MonoSingleton<WuWangZhaManager>.Instance.rightSeatId = 3;
                    MonoSingleton<WuWangZhaManager>.Instance.leftSeatId = 1;
                }
                else if (tableInfo.seat3.uid == UserData.Instance.userId)
                {
                    MonoSingleton<WuWangZhaManager>.Instance.mySeatId = 3;
                    MonoSingleton<WuWangZhaManager>.Instance.rightSeatId = 1;
                    MonoSingleton<WuWangZhaManager>.Instance.leftSeatId = 2;
                }

                // TableManager stores seat data by logical position; the clocks below read it.
                TableManager.Instance.SetPlayerTableSeatData(DDZConstDefine.LogicSeatId.MyPlayerSeatId, MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId]);
                TableManager.Instance.SetPlayerTableSeatData(DDZConstDefine.LogicSeatId.LeftPlayerSeatId, MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId]);
                TableManager.Instance.SetPlayerTableSeatData(DDZConstDefine.LogicSeatId.RightPlayerSeatId, MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId]);

                // Each panel's clock takes the decoration of its logical seat.
                this.myoperaCom.tableClock.SetDecoration(DDZConstDefine.LogicSeatId.MyPlayerSeatId);
                this.leftoperaCom.tableClock.SetDecoration(DDZConstDefine.LogicSeatId.LeftPlayerSeatId);
                this.rightoperaCom.tableClock.SetDecoration(DDZConstDefine.LogicSeatId.RightPlayerSeatId);


                // Genders choose the voices played for calls and doubles.
                MonoSingleton<WuWangZhaManager>.Instance.myGender = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].sex;
                MonoSingleton<WuWangZhaManager>.Instance.leftGender = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].sex;
                MonoSingleton<WuWangZhaManager>.Instance.rightGender = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].sex;

                // The three card-recorder counts come from this seat's data.
                Singleton<CardPlayerMgr>.Instance.MyDayCardRecorderCount = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].cardNote;
                Singleton<CardPlayerMgr>.Instance.MyTimeCardRecorderCount = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].cardNoteByTimes;
                Singleton<CardPlayerMgr>.Instance.MyInfiniteCardRecorderCount = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].cardNoteInfinite;

                tipCom.ShowRoomDesc();
                this.myPlayerHead.SetMySeatInfo();
                // TableinfoHandler needs tableseatDict and the seat ids set above.
                StartCoroutine(TableinfoHandler(tableInfo));

                // ccrc is echoed back with each play sent to the server.
                MonoSingleton<WuWangZhaManager>.Instance.ccrc = tableInfo.stat.ccrc;

                UITaskMgr.Instance.SendGetTaskInfoMsg();
                if (RedPointMgr.Instance.bpSwitch == -1)
                {
                    RedPointMgr.Instance.SendOneRedPoint("balloonParty");
                }

                // refundCardInfo is indexed by seat id minus 1; this seat's head passes true,
                // opponents false.
                if (tableInfo.refundCardInfo != null)
                {
                    if (tableInfo.refundCardInfo[MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1].refundCard == true)
                    {
                        myPlayerHead.ShowRefundCard(true);
                    }
                    if (tableInfo.refundCardInfo[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId - 1].refundCard == true)
                    {
                        leftPlayerHead.ShowRefundCard(false);
                    }
                    if (tableInfo.refundCardInfo[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId - 1].refundCard == true)
                    {
                        rightPlayerHead.ShowRefundCard(false);
                    }
                }
                // Fire and rocket effects from a previous state are hidden.
                DDZTableCardEff.Instance.HideFireEff();
                SetRocketStandBy(false);
            }
            else if (head.Name.Equals("table_call"))
            {
                // Every table_call branch reads the base multiplier, which requires table_info to
                // have supplied tableInfo and its config.
                int baseMul = MonoSingleton<WuWangZhaManager>.Instance.tableInfo.config.basemulti;

                switch (head.ActionName)
                {
                    // game_ready: a new game starts; panels switch to playing, coins are reset
                    // from gameReady.tchip at seat id minus 1, and GameReadyHandler deals the hand
                    // and later reopens the queue.
                    case "game_ready":
                        EventCenter.Instance.SendEvent(EventCenterType.StopSupeiTaskTimer);
                        TableLogicCtrl.Instance.SetReconnectFlag(false);
                        topCom.StopAction();
                        MonoSingleton<WuWangZhaManager>.Instance.innerTable = (int)TableAction.IN;
                        // Pop-ups that would cover the table are closed.
                        GameStartClearWinds();
                        MonoSingleton<WuWangZhaManager>.Instance.inGame = true;
                        EventCenter.Instance.SendEvent(EventCenterType.Table_ResetTargetTask);
                        EventCenter.Instance.SendEvent(EventCenterType.Table_StartResetCardAni);
                        //坐标清空
                        lastbombTrans = null;
                        this.topCom.UpdateState(WuWangZhaManager.TABLE_STATE_PLAYING);
                        this.bottomCom.UpdateState(WuWangZhaManager.TABLE_STATE_PLAYING);
                        this.tipCom.UpdateState(WuWangZhaManager.TABLE_STATE_PLAYING);
                        EventCenter.Instance.SendEvent(EventCenterType.ShowStartupFundEntry);
                        this.myoperaCom.UpdateState(WuWangZhaManager.TABLE_STATE_PLAYING);
                        this.leftoperaCom.UpdateState(WuWangZhaManager.TABLE_STATE_PLAYING);
                        this.rightoperaCom.UpdateState(WuWangZhaManager.TABLE_STATE_PLAYING);
                        this.canNext = false;
                        // The result is stored in the manager before the handlers read it.
                        TableCallGameReady gameReady = (head.registerObj as TableCallGameReadyPackage).result;
                        MonoSingleton<WuWangZhaManager>.Instance.gameReady = gameReady;
                        myPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1], true);
                        leftPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId - 1]);
                        rightPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId - 1]);
                        // With the base-card item: show the item, and if this seat already used it
                        // (showBaseCardStates) reveal the base cards and apply bcmulti; otherwise
                        // the multiplier starts with a base-card factor of 1.
                        if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.enableBaseCardItem == 1)
                        {
                            topCom.SwitchDownCardShow(false);
                            basecardShow = gameReady.basecardShow;
                            _usedBaseCardItem = false;
                            topCom.ShowBaseCardShow(gameReady.baseCardItem);
                            if (gameReady.showBaseCardStates[MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1] == true)
                            {
                                _usedBaseCardItem = true;
                                topCom.SetBaseCardShow(basecardShow, gameReady.bcdesc, gameReady.bcmulti);
                                bottomCom.multiCom.RefreshMultiWithGameReady(baseMul, gameReady.bcmulti);
                            }
                            else
                            {
                                bottomCom.multiCom.RefreshMultiWithGameReady(baseMul, 1);
                            }
                        }
                        else
                        {
                            topCom.HideBaseCardShow();
                        }

                        // Robot play is switched off at the start of each game.
                        TuoguanStateSet(false);
                        StartCoroutine(this.GameReadyHandler(gameReady));
                        // Runs after GameReadyHandler has started; StartCoroutine runs that
                        // coroutine up to its first wait at once, so mycards already holds the new
                        // hand and mycardZhaDict is ready before the frames are drawn 1 s later.
                        ResetLianZhaCards(myCardsTran);
                        // Play mode is taken from the room's session; a missing session leaves
                        // null.
                        TableManager.Instance.CurPlayMode = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(MonoSingleton<RoomMgr>.Instance.curRoomId)?.playMode;
                        LobbyMgr.Instance._isNewUserAutoGoTable = false;
                        Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
                        break;
                    // next: updates call state and the top play. During calling it starts the
                    // calling seat's prompt and reopens the queue; during play NextHandler runs
                    // and reopens it; in other states the queue reopens at once.
                    case "next"://ready阶段的协议
                        this.canNext = false;
                        TableCallNext callNext = (head.registerObj as TableCallNextPackage).result;

                        // ccrc, call state and top cards are updated before any prompt is shown.
                        MonoSingleton<WuWangZhaManager>.Instance.ccrc = callNext.stat.ccrc;
                        MonoSingleton<WuWangZhaManager>.Instance.called = callNext.stat.call;
                        MonoSingleton<WuWangZhaManager>.Instance.calledGrab = MonoSingleton<WuWangZhaManager>.Instance.called >= 1 ? true : false;
                        // canCatchCardsServer decides whether this seat can follow; NextHandler
                        // computes hints only when it is 1.
                        MonoSingleton<WuWangZhaManager>.Instance.canCatchCardsServer = callNext.canCatchCards;
                        MonoSingleton<WuWangZhaManager>.Instance.topcards = callNext.stat.topcard;
                        if (callNext.stat.state == WuWangZhaManager.TABLE_STATE_USER_DIZHU)
                        {
                            if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo == null)
                            {
                                // Defending-anchor tables skip the call prompts but still refresh
                                // the multiplier.
                                int opTime = callNext.opTime;
                                if (callNext.seatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                                {
                                    this.myoperaCom.OpreateCall(opTime);
                                }
                                else if (callNext.seatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                                {
                                    this.leftoperaCom.OpreateAll(opTime);
                                }
                                else if (callNext.seatId == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                                {
                                    this.rightoperaCom.OpreateAll(opTime);
                                }
                            }
                            bottomCom.multiCom.RefreshMultiWithStat(callNext.stat, baseMul, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.playMode);
                            this.canNext = true;
                        }
                        else if (callNext.stat.state == WuWangZhaManager.TABLE_STATE_PLAYING)
                        {
                            StartCoroutine(this.NextHandler(callNext));
                        }
                        else
                        {
                            this.canNext = true;
                        }
                        break;
                    // call: shows a seat's call or grab and plays its voice; the queue is not
                    // paused. Defending-anchor tables ignore the message entirely.
                    case "call":
                        //如果是攻防牌局轮空了 就忽略叫分
                        if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo != null)
                        {
                            return;
                        }

                        TableCallCAll call = (head.registerObj as TableCallCAllPackage).result;
                        // Negative calls count as 0 for the voice, while the panel receives the
                        // raw value. Example: −1 gives grab 0.
                        int grab = call.call < 0 ? 0 : call.call;
                        string jiaoFenVoice = "";
                        // Grab mode shows grab results and uses the grab voice; otherwise calls
                        // show a value and use the call voice.
                        if (MonoSingleton<WuWangZhaManager>.Instance.callModeGrab)
                        {
                            if (call.seatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                            {
                                this.myoperaCom.OutShowGrab(call.call);
                                jiaoFenVoice = TableVoiceHelper.QiangDiZhu(MonoSingleton<WuWangZhaManager>.Instance.myGender, grab == 1, MonoSingleton<WuWangZhaManager>.Instance.called);
                            }
                            else if (call.seatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                            {
                                this.leftoperaCom.OutShowGrab(call.call);
                                jiaoFenVoice = TableVoiceHelper.QiangDiZhu(MonoSingleton<WuWangZhaManager>.Instance.leftGender, grab == 1, MonoSingleton<WuWangZhaManager>.Instance.called);
                            }
                            else if (call.seatId == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                            {
                                this.rightoperaCom.OutShowGrab(call.call);
                                jiaoFenVoice = TableVoiceHelper.QiangDiZhu(MonoSingleton<WuWangZhaManager>.Instance.rightGender, grab == 1, MonoSingleton<WuWangZhaManager>.Instance.called);
                            }
                        }
                        else
                        {
                            if (call.seatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                            {
                                this.myoperaCom.OutShowCall(call.call);
                                jiaoFenVoice = TableVoiceHelper.JiaoFen(MonoSingleton<WuWangZhaManager>.Instance.myGender, grab, MonoSingleton<WuWangZhaManager>.Instance.called);
                            }
                            else if (call.seatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                            {
                                this.leftoperaCom.OutShowCall(call.call);
                                jiaoFenVoice = TableVoiceHelper.JiaoFen(MonoSingleton<WuWangZhaManager>.Instance.leftGender, grab, MonoSingleton<WuWangZhaManager>.Instance.called);
                            }
                            else if (call.seatId == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                            {
                                this.rightoperaCom.OutShowCall(call.call);
                                jiaoFenVoice = TableVoiceHelper.JiaoFen(MonoSingleton<WuWangZhaManager>.Instance.rightGender, grab, MonoSingleton<WuWangZhaManager>.Instance.called);
                            }
                        }
                        if (jiaoFenVoice != null)
                        {
                            SoundMgr.Instance.PlayVoice(jiaoFenVoice);
                        }
                        break;
                    // game_start: records the dizhu and base cards. If this seat is dizhu, the
                    // base cards are added to the hand, which is rebuilt with them animated in; if
                    // an opponent is dizhu, that seat's count becomes 21 and the marker flies to
                    // them. Hunter icons appear when matchResult is 1 or 2.
                    case "game_start":
                        EventCenter.Instance.SendEvent(EventCenterType.StopSupeiTaskTimer);
                        TableCallGameStart gameStart = (head.registerObj as TableCallGameStartPackage).result;
                        // Both competition managers are told the game has started.
                        Singleton<AnchorCompetitionMgr>.Instance.DealGameStart();
                        Singleton<NewYearCompetitionMgr>.Instance.DealGameStart();
                        MonoSingleton<WuWangZhaManager>.Instance.ccrc = gameStart.stat.ccrc;
                        //玩家变成农民需要更新
                        MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId = gameStart.stat.dizhu;

                        // Base cards as server numbers, used both for display and to extend this
                        // seat's hand.
                        List<int> serverBaseCard = gameStart.stat.basecard;
                        this.myoperaCom.UpdateState(WuWangZhaManager.ST_PLAYING);
                        this.leftoperaCom.UpdateState(WuWangZhaManager.ST_PLAYING);
                        this.rightoperaCom.UpdateState(WuWangZhaManager.ST_PLAYING);

                        // Designation animation is held back until game_win sets the flag again.
                        MonoSingleton<WuWangZhaManager>.Instance.canShowDesignationAni = false;
                        // With the base-card item, base cards are shown here only if not already
                        // revealed during game_ready; the flag is then cleared for the next game.
                        if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.enableBaseCardItem == 1)
                        {
                            if (_usedBaseCardItem == false)
                            {
                                topCom.SetBaseCardShow(serverBaseCard, gameStart.stat.bcdesc, gameStart.stat.bcmulti);
                            }
                            _usedBaseCardItem = false;
                        }
                        else
                        {
                            this.topCom.DownCardShow(serverBaseCard, true);
                            this.topCom.ShowBaseCardMultiInfo(gameStart.stat.bcdesc, gameStart.stat.bcmulti);
                            string kiaoFenVoice = TableVoiceHelper.KaiDiPai(MonoSingleton<WuWangZhaManager>.Instance.myGender, serverBaseCard, true);
                            if (kiaoFenVoice != null)
                                SoundMgr.Instance.PlayVoice(kiaoFenVoice);
                        }

                        // Sniper result and streamer id default to 0 without a match result, which
                        // disables the hunter icons below.
                        int matchResult = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.result : 0;
                        int streamId = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;
                        // If the streamer is the dizhu, both other heads show the hunter icon; if
                        // the streamer is another seat, the dizhu's head shows it. The left and
                        // right branches follow the same rule.
                        if (MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                        {
                            myPlayerHead.ResetUserAvatar_AnonyMity(true);
                            // Normal screens switch to narrow cells because the hand has grown.
                            if (GameCommon.IsWideScreen() == false)
                                this.myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                            List<CardInfoGo> serverBaseCardInfoGo = new List<CardInfoGo>();
                            for (int i = 0; i < serverBaseCard.Count; i++)
                            {
                                serverBaseCardInfoGo.Add(new CardInfoGo(serverBaseCard[i]));
                            }
                            // Base cards are sorted like the hand so SetCardList can match them in
                            // order.
                            serverBaseCardInfoGo = CardCommonGo.GetCardListSorted(serverBaseCardInfoGo);
                            List<CardInfoGo> mycardsCardInfoGo = new List<CardInfoGo>();
                            // Base cards are appended to mycards before sorting, so the rebuilt
                            // hand contains them.
                            for (int i = 0; i < serverBaseCard.Count; i++)
                            {
                                this.mycards.Add(serverBaseCard[i]);
                            }
                            for (int i = 0; i < this.mycards.Count; i++)
                            {
                                mycardsCardInfoGo.Add(new CardInfoGo(this.mycards[i]));
                            }
                            mycardsCardInfoGo = CardCommonGo.GetCardListSorted(mycardsCardInfoGo);
                            // Bomb list is recomputed with the base cards included.
                            this.mycardZhaList = DDZWuWangZhaCardHelper.FindZhadanList(this.mycards);
                            GameCommon.ColorDebug("第1处刷新", UnityEngine.Color.yellow);
                            // Passing the sorted base cards makes SetCardList hide up to three
                            // matching cards and AddBaseCards drop them in 0.05 s later.
                            SetCardList(mycardsCardInfoGo, this.myCardsTran, this.mycardslist, false, serverBaseCardInfoGo);
                            // The marker flies to this seat's head.
                            this.dizhuMaoFlyCom.PlayDizhumaoFly(myPlayerHead.dizhumaoPos, null);
                            ResetLianZhaCards(myCardsTran);
                            SetRocketStandBy(false);
                            DDZTableCardEff.Instance.HideFireEff();
                            DDZTableCardEff.Instance.HideAircraftAni();

                            // Defending-anchor tables mark the dizhu as defender.
                            if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo != null)
                            {
                                SetDefendIcon(0);
                            }

                            if ((matchResult == 1 || matchResult == 2)
                                && streamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].uid)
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

                            if ((matchResult == 1 || matchResult == 2)
                               && streamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid)
                            {
                                if (myPlayerHead.sniperAnchorHunter)
                                {
                                    myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                }
                            }

                            if ((matchResult == 1 || matchResult == 2)
                               && streamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid)
                            {
                                if (myPlayerHead.sniperAnchorHunter)
                                {
                                    myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                }
                            }
                        }
                        else if (gameStart.stat.dizhu == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                        {
                            leftPlayerHead.ResetUserAvatar_AnonyMity(true);
                            // Left seat is dizhu: its displayed count becomes 21, the marker flies
                            // there and hunter icons follow the same rule with positions rotated.
                            this.tipCom.leftSeatCard = 21;
                            this.leftoperaCom.UpdateCardsNum(this.tipCom.leftSeatCard);
                            this.dizhuMaoFlyCom.PlayDizhumaoFly(this.leftPlayerHead.dizhumaoPos, null);

                            if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo != null)
                            {
                                SetDefendIcon(1);
                            }

                            if ((matchResult == 1 || matchResult == 2)
                                && streamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid)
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

                            if ((matchResult == 1 || matchResult == 2)
                               && streamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].uid)
                            {
                                if (leftPlayerHead.sniperAnchorHunter)
                                {
                                    leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                }
                            }

                            if ((matchResult == 1 || matchResult == 2)
                               && streamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid)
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
                            // Right seat is dizhu: same handling as the left branch with positions
                            // rotated.
                            this.tipCom.rightSeatCard = 21;
                            this.rightoperaCom.UpdateCardsNum(this.tipCom.rightSeatCard);
                            this.dizhuMaoFlyCom.PlayDizhumaoFly(this.rightPlayerHead.dizhumaoPos, null);

                            if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo != null)
                            {
                                SetDefendIcon(2);
                            }

                            if ((matchResult == 1 || matchResult == 2)
                                && streamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid)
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

                            if ((matchResult == 1 || matchResult == 2)
                               && streamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].uid)
                            {
                                if (rightPlayerHead.sniperAnchorHunter)
                                {
                                    rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                }
                            }

                            if ((matchResult == 1 || matchResult == 2)
                               && streamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid)
                            {
                                if (rightPlayerHead.sniperAnchorHunter)
                                {
                                    rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                }

                            }
                        }
                        this.bottomCom.multiCom.RefreshMultiWithStat(gameStart.stat, baseMul, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.playMode);
                        // Card-recorder data is replaced whenever a message carries it and the
                        // performance event redraws it.
                        Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameStart.myCardNote;
                        EventCenter.Instance.SendEvent(EventCenterType.OnShowPerformance);
                        break;
                    // start_jiabei: pauses the queue; StartJiabeiHandler opens the doubling
                    // prompts after 0.5 s and reopens it.
                    case "start_jiabei":
                        this.canNext = false;
                        TableCallStartJiabei startJiabei = (head.registerObj as TableCallStartJiabeiPackage).result;
                        StartCoroutine(this.StartJiabeiHandler(startJiabei));
                        break;
                    // user_jiabei: StartCoroutine runs JiabeiEndHandler up to its first wait
                    // immediately, so when jiabei_end is set the queue is closed before this
                    // method returns. The multiplier is stored per seat and recorded for the
                    // game-finish report under 1001, 1002 and 1003 for this, left and right seat.
                    case "user_jiabei":
                        TableUserJiaBei userJiaBei = (head.registerObj as TableUserJiaBeiPackage).result;
                        StartCoroutine(this.JiabeiEndHandler(userJiaBei));
                        if (userJiaBei.seatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                        {
                            MonoSingleton<WuWangZhaManager>.Instance.mySeatJiabei = userJiaBei.multi;
                            MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.SetMulti(1001, userJiaBei.multi);
                        }
                        else if (userJiaBei.seatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                        {
                            MonoSingleton<WuWangZhaManager>.Instance.leftSeatJiabei = userJiaBei.multi;
                            MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.SetMulti(1002, userJiaBei.multi);
                        }
                        else if (userJiaBei.seatId == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                        {
                            MonoSingleton<WuWangZhaManager>.Instance.rightSeatJiabei = userJiaBei.multi;
                            MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.SetMulti(1003, userJiaBei.multi);
                        }
                        bottomCom.multiCom.RefreshMultiJiabei();
                        break;
                    // card: a seat has played or passed. Updates ccrc and the top play types,
                    // redraws the acting seat's played cards, and for this seat rebuilds bomb
                    // markers from handCards. It then sets music, the multiplier animation and the
                    // recorder, and reopens the queue in the same call.
                    case "card":
                        this.canNext = false;
                        MonoSingleton<WuWangZhaManager>.Instance.isMyOutTurn = false;
                        // No seat's turn is open until the next message sets one.
                        TableCallCard callCard = (head.registerObj as TableCallCardPackage).result;

                        MonoSingleton<WuWangZhaManager>.Instance.ccrc = callCard.stat.ccrc;
                        // Top card and bomb types steer the played-card effects and the multiplier
                        // delay below.
                        MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId = callCard.topCardTypeId;
                        MonoSingleton<WuWangZhaManager>.Instance.topBombTypeId = callCard.topBombTypeId;

                        // New round when the seat holding the top play is the one to act, or no
                        // seat holds it (topseat 0).
                        MonoSingleton<WuWangZhaManager>.Instance.isNewRound = callCard.stat.topseat == callCard.stat.nowop || callCard.stat.topseat == 0;
                        // The dizhu's played cards are grayed in the top card display.
                        bool isDizhu = callCard.stat.nowop == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId;
                        this.topCom.CardChangeGray(callCard.outCards, isDizhu);

                        // outCardsDic is indexed by seat id minus 1.
                        MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.outCardsDic[callCard.seatId - 1] = callCard.outCards;

                        int mylefttoNuber = 0;
                        // tt keeps the previous top seat's transform before lastbombTrans moves to
                        // the new one; it is handed to OutCardsHandler, but set to null when it is
                        // the acting seat's own panel.
                        Transform tt = this.lastbombTrans;
                        if (callCard.stat.topseat == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                        {
                            this.lastbombTrans = myoperaCom.transform;
                        }
                        else if (callCard.stat.topseat == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                        {
                            this.lastbombTrans = leftoperaCom.transform;
                        }
                        else if (callCard.stat.topseat == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                        {
                            this.lastbombTrans = rightoperaCom.transform;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("未匹配");
                        }

                        // This seat played: the rocket standby is hidden and the hand is refreshed
                        // from handCards.
                        if (callCard.seatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                        {
                            isPlayHuoJianVoice = false;
                            SetRocketStandBy(false);
                            if (tt == myoperaCom.transform)
                            {
                                tt = null;
                            }

                            // The server's hand list replaces the local one.
                            this.mycards = callCard.handCards;
                            mylefttoNuber = this.mycards.Count;
                            // Bomb list is recomputed for the smaller hand.
                            this.mycardZhaList = DDZWuWangZhaCardHelper.FindZhadanList(this.mycards);
                            myoperaCom.ClearOutCards();
                            // The panel hides or lays out the played cards using mycardslist and
                            // the out-card prefab.
                            myoperaCom.OutCardsHandler(callCard.cards, mycardslist, _cardPrefab_M, MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId, MonoSingleton<WuWangZhaManager>.Instance.topBombTypeId, false, tt, myPlayerHead, callCard.handCards, callCard.issvr);
                            ResetDizhuIconShow();
                            // Same rule as in SetCardList: more than 17 cards on a normal screen
                            // uses narrowSpace.
                            if (mycards.Count > 17 && GameCommon.IsWideScreen() == false)
                            {
                                this.myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                            }
                            else
                            {
                                this.myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;
                            }
                            List<CardInfoGo> mycardsc = new List<CardInfoGo>();

                            for (int j = 0; j < this.mycards.Count; j++)
                            {
                                mycardsc.Add(new CardInfoGo(this.mycards[j]));
                            }
                            mycardsc = CardCommonGo.GetCardListSorted(mycardsc);
                            // Only bomb markers are refreshed here; the played card objects were
                            // handled by OutCardsHandler with mycardslist.
                            ResetMyCards(mycardsc, this.myCardsTran);
                            ResetLianZhaCards(myCardsTran);
                            this.selectDiverseOutCard.gameObject.SetActive(false);
                            // The panel plays the remaining-card voice for the new count.
                            myoperaCom.ShowLastCardsVoice(this.mycards.Count);
                            EventCenter.Instance.SendEvent(EventCenterType.ShuoHuaSetShow);
                            // Types 8, 9 and 10 start the aircraft go animation; anything else
                            // hides it.
                            int cardType = GetCardTypeByMode(callCard.cards, out int toussel, out int tousselInt);
                            DDZTableCardEff.Instance.HideFireEff();
                            if (cardType == 8 || cardType == 9 || cardType == 10)
                            {
                                DDZTableCardEff.Instance.showAircraftGoAni();
                            }
                            else
                            {
                                DDZTableCardEff.Instance.HideAircraftAni();
                            }
                        }
                        else if (callCard.seatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                        {
                            // Left seat played: its count and last-person group list are updated;
                            // the right seat fills the next-person list.
                            if (tt == leftoperaCom.transform)
                            {
                                tt = null;
                            }
                            this.leftoperaCom.ClearOutCards();
                            this.leftoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M, MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId, MonoSingleton<WuWangZhaManager>.Instance.topBombTypeId, false, tt, leftPlayerHead, callCard.handCards, callCard.issvr);
                            this.tipCom.leftSeatCard = callCard.handCards.Count;
                            mylefttoNuber = this.tipCom.leftSeatCard;
                            this.leftoperaCom.UpdateCardsNum(this.tipCom.leftSeatCard);
                            Singleton<CardPlayerMgr>.Instance.outCardsLastPersonGoLaizi.Clear();
                            for (int j = 0; j < callCard.outCards.Count; j++)
                            {
                                List<CardInfoGo> tempOut = CardCommonGo.ConvertServerNumList2CardInfoList(callCard.outCards[j]);
                                Singleton<CardPlayerMgr>.Instance.outCardsLastPersonGoLaizi.Add(tempOut);
                            }
                        }
                        else if (callCard.seatId == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                        {
                            if (tt == rightoperaCom.transform)
                            {
                                tt = null;
                            }
                            this.rightoperaCom.ClearOutCards();
                            this.rightoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M, MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId, MonoSingleton<WuWangZhaManager>.Instance.topBombTypeId, false, tt, rightPlayerHead, callCard.handCards, callCard.issvr);
                            this.tipCom.rightSeatCard = callCard.handCards.Count;
                            mylefttoNuber = this.tipCom.rightSeatCard;
                            this.rightoperaCom.UpdateCardsNum(this.tipCom.rightSeatCard);
                            Singleton<CardPlayerMgr>.Instance.outCardsNextPersonGoLaizi.Clear();
                            for (int j = 0; j < callCard.outCards.Count; j++)
                            {
                                List<CardInfoGo> tempOut = CardCommonGo.ConvertServerNumList2CardInfoList(callCard.outCards[j]);
                                Singleton<CardPlayerMgr>.Instance.outCardsNextPersonGoLaizi.Add(tempOut);
                            }
                        }

                        // Example: threshold 2 and the acting seat now holds 1 card, so the
                        // special music starts; 0 cards does not trigger it.
                        if (mylefttoNuber <= MonoSingleton<WuWangZhaManager>.Instance.showSpecialBgMusicThreshold && mylefttoNuber > 0)
                        {
                            SoundMgr.Instance.PlayBGAudio("bgm_table_left2", false, true);
                        }
                        // Multiplier display is refreshed from the new stat.
                        this.bottomCom.multiCom.RefreshMultiWithStat(callCard.stat, baseMul, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.playMode);
                        // For top types of 13 or more with cards actually played, the multiplier
                        // animation waits for the bomb effect: 1.2 s for types in BOMB_NORMAL or
                        // 0, 2 s for 2, 3 s for 18, 2.5 s otherwise. Other plays update the number
                        // at once.
                        if (MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId >= 13 && callCard.cards.Count > 0)
                        {
                            float multiDelay = 2.5f;
                            if (TableManager.BOMB_NORMAL.Contains(MonoSingleton<WuWangZhaManager>.Instance.topBombTypeId) || MonoSingleton<WuWangZhaManager>.Instance.topBombTypeId == 0)
                            {
                                multiDelay = 1.2f;
                            }
                            else if (MonoSingleton<WuWangZhaManager>.Instance.topBombTypeId == 2)
                            {
                                multiDelay = 2f;
                            }
                            else if (MonoSingleton<WuWangZhaManager>.Instance.topBombTypeId == 18)
                            {
                                multiDelay = 3f;
                            }
                            // The delayed callback reads the manager's multi when it fires, not
                            // when it is scheduled.
                            GameCommon.DelayExecute(multiDelay, (obj) =>
                            {
                                this.bottomCom.SetBrightMultipleAni(callCard.cardMulti.ToString(), MonoSingleton<WuWangZhaManager>.Instance.multi);
                            }, null);
                        }
                        else
                        {
                            this.bottomCom.multiCom.ChangeMultiNum(MonoSingleton<WuWangZhaManager>.Instance.multi);
                        }
                        // Recorder data and performance display are refreshed after each play.
                        Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = callCard.myCardNote;
                        EventCenter.Instance.SendEvent(EventCenterType.OnShowPerformance);
                        this.canNext = true;
                        break;
                    // game_win: updates coins from gw.seatN[1], computes this seat's multiplier
                    // and starts GameWinHandler. Errors inside the try are reported to analytics
                    // and the handler still starts. Jiabei multipliers and the music threshold are
                    // reset for the next game.
                    case "game_win":
                        MonoSingleton<WuWangZhaManager>.Instance.inGame = false;
                        try
                        {
                            Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                            MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                            leftPlayerHead.HideRankNode();
                            rightPlayerHead.HideRankNode();
                            HideTargetTask();
                            TableLogicCtrl.Instance.SetReconnectFlag(false);
                            this.canNext = false;
                            MonoSingleton<WuWangZhaJiesuanMgr>.Instance.isKeepWin = false;
                            TableCallGameWin gw = (head.registerObj as TableCallGameWinPackage).result;
                            MonoSingleton<WuWangZhaManager>.Instance.gameWinData = gw;
                            // This seat's title is updated for the settlement.
                            myPlayerHead.JiesuanUpdateTitle(gw.userTitleInfo.title, UserData.Instance.userName);
                            EventCenter.Instance.SendEvent(EventCenterType.LotteryStart);
                            this.myPlayerHead.ChangeAiHeadShow(false);
                            this.leftPlayerHead.ChangeAiHeadShow(false);
                            this.rightPlayerHead.ChangeAiHeadShow(false);

                            // Each opponent's coin total is element 1 of that seat's array in the
                            // win data.
                            switch (MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                            {
                                case 1:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gw.seat1[1]));
                                    break;
                                case 2:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gw.seat2[1]));
                                    break;
                                case 3:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gw.seat3[1]));
                                    break;
                            }
                            switch (MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                            {
                                case 1:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gw.seat1[1]));
                                    break;
                                case 2:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gw.seat2[1]));
                                    break;
                                case 3:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gw.seat3[1]));
                                    break;
                            }
                            int mul = 1;
                            // As dizhu: own multiplier × (left + right). Otherwise: own × dizhu's.
                            // Example: seatmulti [2, 1, 4] with this seat 1 as dizhu: right is
                            // seat 2 (1) and left seat 3 (4), so 2 × (4 + 1) = 10; if instead this
                            // seat is 2 and the dizhu is 1, 1 × 2 = 2.
                            if (MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                            {
                                mul = gw.seatmulti[MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1] * (gw.seatmulti[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId - 1] + gw.seatmulti[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId - 1]);
                            }
                            else
                            {
                                mul = gw.seatmulti[MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1] * gw.seatmulti[MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId - 1];
                            }
                            MonoSingleton<WuWangZhaManager>.Instance.canShowDesignationAni = true;
                            this.bottomCom.multiCom.RefreshMultiWin(MonoSingleton<WuWangZhaManager>.Instance.gameWinData.publicmulti, MonoSingleton<WuWangZhaManager>.Instance.gameWinData.basemulti, mul);
                        }
                        catch (Exception e)
                        {
                            GAManager.Instance.track(GAManager.EventType.game, "errorSend", new string[] { "card1", e.Message });
                        }
                        StartCoroutine(this.GameWinHandler());
                        // Threshold and jiabei values return to their defaults for the next game.
                        MonoSingleton<WuWangZhaManager>.Instance.showSpecialBgMusicThreshold = 2;
                        MonoSingleton<WuWangZhaManager>.Instance.jiabeiMulti = 1;
                        MonoSingleton<WuWangZhaManager>.Instance.mySeatJiabei = 1;
                        MonoSingleton<WuWangZhaManager>.Instance.leftSeatJiabei = 1;
                        MonoSingleton<WuWangZhaManager>.Instance.rightSeatJiabei = 1;
                        break;

                    // rb: robot flags per seat, indexed by seat id minus 1; ToString and
                    // lower-casing accept either a bool or the text true.
                    case "rb":
                        TableCallRobot rb = (head.registerObj as TableCallRbPackage).result;
                        // This seat's flag also drives TuoguanStateSet, which locks the hand.
                        bool meTg = rb.robots[MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1].ToString().ToLower() == "true";
                        this.TuoguanStateSet(meTg);
                        myPlayerHead.ChangeAiHeadShow(meTg);
                        bool lftTg = rb.robots[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId - 1].ToString().ToLower() == "true";
                        leftPlayerHead.ChangeAiHeadShow(lftTg);
                        bool rigTg = rb.robots[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId - 1].ToString().ToLower() == "true";
                        rightPlayerHead.ChangeAiHeadShow(rigTg);
                        this.canNext = true;
                        break;
                    case "showBaseCard":
                        TableCallShowBaseResult showBaseCard = (head.registerObj as TableCallShowBaseCardPackage).result;
                        // Code 0 reveals base cards through SetBaseCardShow; any other code shows
                        // the server's info text.
                        if (showBaseCard.code == 0)
                        {
                            ShowBaseCardParam showBaseCardParam = new ShowBaseCardParam();
                            showBaseCardParam.bcdesc = showBaseCard.bcdesc;
                            showBaseCardParam.bcmulti = showBaseCard.bcmulti;
                            SetBaseCardShow(showBaseCardParam);
                        }
                        else
                        {
                            GameCommon.ShowTips(showBaseCard.info);
                        }
                        break;
                    // Unknown action names leave the queue open.
                    default:
                        this.canNext = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Restores hall music, unregisters the manager, releases prefabs and the static effect
        /// pool, destroys hand cards and clears flags so Update stops processing. The supei timer
        /// stop event is skipped when moving straight to another table.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);
            MonoSingleton<WuWangZhaManager>.Instance.UNRegisterMsg();
            if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable)
            {
                EventCenter.Instance.SendEvent(EventCenterType.StopSupeiTaskTimerOnLeave);
            }
            _cardPrefab = null;
            _cardPrefab_M = null;
            // Clearing the static pool makes the next PreLoadAllEffect build it again.
            bbEffectDict = null;
            this.isinitfinsh = false;
            // Object.Destroy takes effect at the end of the frame, so childCount stays stable
            // during this loop.
            if (this.myCardsTran != null)
            {
                for (int j = 0; j < this.myCardsTran.childCount; j++)
                {
                    UnityEngine.Object.Destroy(this.myCardsTran.GetChild(j).gameObject);
                }
            }
            this.mycardslist.Clear();
            // Queue and table flags are cleared when the view goes away.
            MonoSingleton<WuWangZhaManager>.Instance.inQuene = false;
            MonoSingleton<WuWangZhaManager>.Instance.inTable = false;
            QSequenceMgr.Instance.OnDestroy();
            Singleton<NewYearCompetitionMgr>.Instance.DistoryTableClearnData();
            Singleton<AnchorCompetitionMgr>.Instance.DistoryTableClearnData();

        }

        /// <summary>
        /// Closes the pop-ups that should not stay open when a game starts.
        /// </summary>
        private void GameStartClearWinds()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
        }

        /// <summary>
        /// Closes every in-table window and pop-up, including the settlement view, before a new
        /// match or the win sequence.
        /// </summary>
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

        /// <summary>
        /// Resets seat ids to 0 and dizhu to −1 along with call and jiabei state, before the next
        /// table_info supplies new values.
        /// </summary>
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
        /// Opens the lobby only after a table has been received.
        /// </summary>
        private void Reconnect2Lobby_Handler()
        {
            if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo == null)
            {
                return;
            }
            LobbyMgr.Instance.OpenLobbyView();
        }

        /// <summary>
        /// Restores the table after table_info, including reconnects. It waits for the match view
        /// built from the non-null seats, fills the heads, hides the old hand, then restores state
        /// per table state: calling, doubling and playing rebuild the hand, panels, robot state,
        /// base cards, dizhu and sniper markers and hints. It always refreshes the multiplier and
        /// reopens the queue.
        /// </summary>
        private IEnumerator TableinfoHandler(TableInfo _tableInfo)
        {
            // Up to four seats are passed to the match view; missing ones are left out.
            List<XLSitInfo> datas = new List<XLSitInfo>();
            if (_tableInfo.seat1 != null)
            {
                XLSitInfo info1 = new XLSitInfo();
                info1.playerInfo = _tableInfo.seat1;
                datas.Add(info1);
            }
            if (_tableInfo.seat2 != null)
            {
                XLSitInfo info2 = new XLSitInfo();
                info2.playerInfo = _tableInfo.seat2;
                datas.Add(info2);
            }
            if (_tableInfo.seat3 != null)
            {
                XLSitInfo info3 = new XLSitInfo();
                info3.playerInfo = _tableInfo.seat3;
                datas.Add(info3);
            }
            if (_tableInfo.seat4 != null)
            {
                XLSitInfo info4 = new XLSitInfo();
                info4.playerInfo = _tableInfo.seat4;
                datas.Add(info4);
            }
            // The coroutine waits for the match view before filling heads.
            yield return Singleton<UIMatchMgr>.Instance.ShowMatchView(datas.ToArray());
            // Opponent heads are filled only when their seat uid is above 0.
            myPlayerHead.SetPlayerNormalInfo(MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId], myPlayerHead.transform.parent, myPlayerHead.transform.localPosition, true);
            if(MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid > 0)
            {
                rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId], rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition);
            }
            if (MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid > 0)
            {
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId], leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition);
            }

            // Old card objects are hidden rather than destroyed so SetCardList can reuse them.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            this.mycardslist.Clear();
            // States not listed here only get the multiplier refresh after the switch.
            switch (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state)
            {
                // Idle hides the startup fund entry.
                case WuWangZhaManager.TABLE_STATE_IDLE:
                    EventCenter.Instance.SendEvent(EventCenterType.HideStartupFundEntry);
                    break;
                // Waiting-to-start only updates the three state displays.
                case WuWangZhaManager.TABLE_STATE_WAITING_START:
                    this.topCom.UpdateState(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state);
                    this.bottomCom.UpdateState(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state);
                    this.tipCom.UpdateState(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state);
                    EventCenter.Instance.SendEvent(EventCenterType.ShowStartupFundEntry);
                    break;
                // The three in-game states share one restore path.
                case WuWangZhaManager.TABLE_STATE_USER_DIZHU:
                case WuWangZhaManager.TABLE_STATE_USER_JIABEI:
                case WuWangZhaManager.TABLE_STATE_PLAYING:
                    MonoSingleton<WuWangZhaManager>.Instance.inGame = true;
                    EventCenter.Instance.SendEvent(EventCenterType.ShowStartupFundEntry);
                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = MonoSingleton<WuWangZhaManager>.Instance.tableInfo.myCardNote;

                    // Top card and bomb types are restored from the stat.
                    MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId = MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.topCardTypeId;
                    MonoSingleton<WuWangZhaManager>.Instance.topBombTypeId = MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.topBombTypeId;
                    EventCenter.Instance.SendEvent(EventCenterType.OnShowPerformance);

                    this.myoperaCom.UpdateState(WuWangZhaManager.ST_PLAYING);
                    this.leftoperaCom.UpdateState(WuWangZhaManager.ST_PLAYING);
                    this.rightoperaCom.UpdateState(WuWangZhaManager.ST_PLAYING);

                    this.topCom.UpdateState(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state);
                    this.bottomCom.UpdateState(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state);
                    this.tipCom.UpdateState(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state);

                    // On reconnect the bottom bar is forced to the playing state.
                    if (TableLogicCtrl.Instance.IsReconnect())
                    {
                        this.bottomCom.UpdateState(WuWangZhaManager.TABLE_STATE_PLAYING);
                    }

                    MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId = MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.dizhu;
                    // This seat's hand comes from its seat data.
                    this.mycards = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].card;
                    this.mycardZhaList = DDZWuWangZhaCardHelper.FindZhadanList(this.mycards);
                    List<CardInfoGo> mycardsn = new List<CardInfoGo>();
                    for (int j = 0; j < this.mycards.Count; j++)
                    {
                        mycardsn.Add(new CardInfoGo(this.mycards[j]));
                    }
                    mycardsn = CardCommonGo.GetCardListSorted(mycardsn);

                    GameCommon.ColorDebug("第1处刷新", UnityEngine.Color.yellow);
                    // No base cards are passed, so every card is shown without the base-card
                    // animation.
                    SetCardList(mycardsn, this.myCardsTran, this.mycardslist);
                    ResetLianZhaCards(myCardsTran);
                    yield return null;
                    this.myCardsTran.GetComponent<GridLayoutGroup>().cellSize = new UnityEngine.Vector2(100f, 214f);
                    if (this.mycards.Count > 17 && GameCommon.IsWideScreen() == false)
                    {
                        this.myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                    }
                    else
                    {
                        this.myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;
                    }
                    // Follow permission is restored before the panels rebuild their prompts.
                    MonoSingleton<WuWangZhaManager>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;
                    // Each panel restores its prompts and played cards from seat data and the
                    // table state.
                    this.myoperaCom.UpdateByTableSeat(MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId], MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    this.leftoperaCom.UpdateByTableSeat(MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId], MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    this.rightoperaCom.UpdateByTableSeat(MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId], MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state, _cardPrefab_M);


                    // robot == 1 restores robot play for this seat.
                    bool myTuoGuan = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].robot == 1;
                    this.TuoguanStateSet(myTuoGuan);

                    // Opponent card counts come from the length of their seat card lists.
                    this.tipCom.leftSeatCard = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].card.Count;
                    this.tipCom.rightSeatCard = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].card.Count;
                    this.leftoperaCom.UpdateCardsNum(this.tipCom.leftSeatCard);
                    this.rightoperaCom.UpdateCardsNum(this.tipCom.rightSeatCard);
                    
                    // The base-card item stays visible only during calling.
                    if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state != WuWangZhaManager.TABLE_STATE_USER_DIZHU)
                    {
                        topCom.HideBaseCardShow();
                    }

                    // Seat data used below to gray the dizhu's played cards in the base-card
                    // display.
                    TableSeat mySeat = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId];
                    TableSeat tsLeft = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId];
                    TableSeat tsRight = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId];

                    //重连相关代码
                    if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.enableBaseCardItem == 1)
                    {
                        // With the base-card item during calling: if base cards were already
                        // shown, redraw them with the dizhu's played cards grayed; otherwise show
                        // the item again. In every other case the base cards are drawn directly
                        // with their multiplier info.
                        if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.state == WuWangZhaManager.TABLE_STATE_USER_DIZHU)
                        {
                            if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.showBaseCardState == true)
                            {
                                //已经进入下一阶段了
                                topCom.DownCardShow(_tableInfo.basecardShow, false);
                                if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(mySeat.outCards, true);
                                }
                                else if (MonoSingleton<WuWangZhaManager>.Instance.leftSeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(tsLeft.outCards, true);
                                }
                                else if (MonoSingleton<WuWangZhaManager>.Instance.rightSeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(tsRight.outCards, true);
                                }
                                topCom.ShowBaseCardMultiInfo(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.bcdesc, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.bcmulti);
                            }
                            else
                            {
                                // The item is offered again and basecardShow is refilled so
                                // SetBaseCardShow can reveal it.
                                topCom.SwitchDownCardShow(false);
                                basecardShow = _tableInfo.basecardShow;
                                _usedBaseCardItem = false;
                                topCom.ShowBaseCardShow(MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].baseCardItem);
                            }
                        }
                        else
                        {
                            // Outside calling the real base cards and the dizhu's grayed played
                            // cards are drawn.
                            topCom.DownCardShow(_tableInfo.stat.basecard, false);
                            if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(mySeat.outCards, true);
                            }
                            else if (MonoSingleton<WuWangZhaManager>.Instance.leftSeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(tsLeft.outCards, true);
                            }
                            else if (MonoSingleton<WuWangZhaManager>.Instance.rightSeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(tsRight.outCards, true);
                            }
                            topCom.ShowBaseCardMultiInfo(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.bcdesc, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.bcmulti);
                        }
                    }
                    else
                    {
                        // Without the base-card item the base cards are always drawn directly.
                        topCom.DownCardShow(_tableInfo.stat.basecard, false);
                        if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                        {
                            topCom.CardChangeGray(mySeat.outCards, true);
                        }
                        else if (MonoSingleton<WuWangZhaManager>.Instance.leftSeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                        {
                            topCom.CardChangeGray(tsLeft.outCards, true);
                        }
                        else if (MonoSingleton<WuWangZhaManager>.Instance.rightSeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                        {
                            topCom.CardChangeGray(tsRight.outCards, true);
                        }
                        topCom.ShowBaseCardMultiInfo(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.bcdesc, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.bcmulti);
                    }
                    // The top cards are needed for hints and play checks.
                    MonoSingleton<WuWangZhaManager>.Instance.topcards = _tableInfo.stat.topcard;

                    MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId = MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.dizhu;

                    UnityEngine.Debug.Log("---------------------------牌桌断线重连----------------------------------");


                    // Sniper state on reconnect comes from sniperTableResult rather than
                    // matchResult; both values default to off.
                    var sniperResumed = Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.isSniping : false;
                    var sniperStreamId = Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.streamerId : 0;
                    if (sniperResumed && sniperStreamId > 0)
                    {
                        SniperAnchorPlaySniperEffect2(sniperStreamId);
                    }

                    // The dizhu marker is placed without flight; defend icons and hunter icons
                    // follow the same rules as game_start.
                    if (MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                    {
                        this.dizhuMaoFlyCom.SetDizhumaoShow(this.myPlayerHead.dizhumaoPos);

                        if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo != null)
                        {
                            SetDefendIcon(0);
                        }

                        // Streamer is the dizhu (this seat): both opponents get the hunter icon.
                        if (sniperResumed && sniperStreamId > 0
                            && (sniperStreamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].uid))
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

                        if (sniperResumed && sniperStreamId > 0
                           && (sniperStreamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid))
                        {

                            if (myPlayerHead.sniperAnchorHunter)
                            {
                                myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }

                        }

                        if (sniperResumed && sniperStreamId > 0
                           && (sniperStreamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid))
                        {

                            if (myPlayerHead.sniperAnchorHunter)
                            {
                                myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }

                        }

                    }
                    else if (MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                    {
                        // Left seat is dizhu: same rules with positions rotated.
                        this.dizhuMaoFlyCom.SetDizhumaoShow(this.leftPlayerHead.dizhumaoPos);

                        if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo != null)
                        {
                            SetDefendIcon(1);
                        }

                        if (sniperResumed && sniperStreamId > 0
                            && (sniperStreamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid))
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

                        if (sniperResumed && sniperStreamId > 0
                           && (sniperStreamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].uid))
                        {
                            if (leftPlayerHead.sniperAnchorHunter)
                            {
                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }

                        }

                        if (sniperResumed && sniperStreamId > 0
                           && (sniperStreamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid))
                        {
                            if (leftPlayerHead.sniperAnchorHunter)
                            {
                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }

                        }

                    }
                    else if (MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                    {
                        // Right seat is dizhu: same rules with positions rotated.
                        this.dizhuMaoFlyCom.SetDizhumaoShow(this.rightPlayerHead.dizhumaoPos);

                        if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo != null)
                        {
                            SetDefendIcon(2);
                        }

                        if (sniperResumed && sniperStreamId > 0
                            && (sniperStreamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid))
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

                        if (sniperResumed && sniperStreamId > 0
                           && (sniperStreamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId].uid))
                        {
                            if (rightPlayerHead.sniperAnchorHunter)
                            {
                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                            }

                        }

                        if (sniperResumed && sniperStreamId > 0
                           && (sniperStreamId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid))
                        {
                            if (rightPlayerHead.sniperAnchorHunter)
                            {
                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                            }

                        }

                    }
                    // Same new-round rule as the card message.
                    MonoSingleton<WuWangZhaManager>.Instance.isNewRound = (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.topseat == 0 ||
                                                            MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.topseat == MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.nowop);


                    // Hints are needed only when this seat must follow; the coroutine waits for
                    // Tips to finish.
                    if ((MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.nowop == MonoSingleton<WuWangZhaManager>.Instance.mySeatId) && MonoSingleton<WuWangZhaManager>.Instance.isNewRound == false)
                    {
                        yield return DDZWuWangZhaCardHelperIE.Tips(this.mycards, MonoSingleton<WuWangZhaManager>.Instance.topcards, MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId);
                        this.tipCard = DDZWuWangZhaCardHelperIE.allTips;
                    }
                    // Per-seat jiabei is restored only when dizhuSeatId is positive.
                    if (MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId > 0)
                    {
                        bottomCom.multiCom.ReconnectRefreshMultiJiabei(MonoSingleton<WuWangZhaManager>.Instance.tableseatDict);
                    }
                    break;
            }
            // Runs for every state, so table_info must carry a config.
            bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat, _tableInfo.config.basemulti, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.playMode);
            this.canNext = true;
        }

        /// <summary>
        /// Deals the new hand: picks cards0, cards1 or cards2 for seat 1, 2 or 3, starts the
        /// bomb-count animation, hides the old hand and rebuilds it sorted with the deal animation.
        /// One second later a DOTween sequence draws the bomb frames. The queue reopens after 1 s
        /// if another seat goes first, at once if this seat does.
        /// </summary>
        private IEnumerator GameReadyHandler(TableCallGameReady gameReady)
        {
            // mycards stays null if the seat id is not 1 to 3.
            this.mycards = null;
            if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == 1)
            {
                this.mycards = gameReady.cards0;
            }
            else if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == 2)
            {
                this.mycards = gameReady.cards1;
            }
            else if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == 3)
            {
                this.mycards = gameReady.cards2;
            }
            // jizhaeff runs as its own coroutine and shows the count widget 1 s later.
            int zhaNum = DDZWuWangZhaCardHelper.FindZhadanNum(this.mycards);
            StartCoroutine(this.jizhaeff(zhaNum));
            // Old card objects are hidden and the list cleared before SetCardList reuses them.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            this.mycardslist.Clear();
            List<CardInfoGo> mycardsn = new List<CardInfoGo>();
            for (int j = 0; j < this.mycards.Count; j++)
            {
                mycardsn.Add(new CardInfoGo(this.mycards[j]));
            }
            mycardsn = CardCommonGo.GetCardListSorted(mycardsn);
            this.mycardZhaList = DDZWuWangZhaCardHelper.FindZhadanList(this.mycards);

            GameCommon.ColorDebug("第2处刷新", UnityEngine.Color.yellow);
            SetCardList(mycardsn, this.myCardsTran, this.mycardslist);
            // Deal sound plays with the fly-in animation.
            SoundMgr.Instance.PlayVoice("fapai");

            yield return null;
            // The 1 s delay gives the deal animation and grid layout time before frames read card
            // positions.
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(1);
            sequence.AppendCallback(delegate
            {
                SetZhaSelectFrame(myCardsTran, myBombSelectFrameTran);
            });
            SoundMgr.Instance.PlayVoice("mopai");
            tipCom.ShowRoomDesc();
            // Opponents show 18 cards each at the start.
            this.tipCom.leftSeatCard = 18;
            this.tipCom.rightSeatCard = 18;
            this.leftoperaCom.UpdateCardsNum(this.tipCom.leftSeatCard);
            this.rightoperaCom.UpdateCardsNum(this.tipCom.rightSeatCard);
            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameReady.myCardNote;
            EventCenter.Instance.SendEvent(EventCenterType.OnShowPerformance);
            // Another seat starts: the queue waits 1 s before the next message.
            if (gameReady.firstSeat != MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
            {
                yield return new UnityEngine.WaitForSeconds(1f);
                this.canNext = true;
            }
            else
            {
                this.canNext = true;
            }
        }

        /// <summary>
        /// Waits 0.5 s, opens the doubling prompt for this seat and the waiting state for
        /// opponents, then reopens the queue.
        /// </summary>
        private IEnumerator StartJiabeiHandler(TableCallStartJiabei startJiabei)
        {
            yield return new UnityEngine.WaitForSeconds(0.5f);
            this.myoperaCom.OpreateStartJiabei(startJiabei.optime);
            this.leftoperaCom.OpreateAll(startJiabei.optime);
            this.rightoperaCom.OpreateAll(startJiabei.optime);
            this.canNext = true;
        }

        /// <summary>
        /// Shows a seat's doubling choice and plays its voice. multi 1, 2 and 4 map to the three
        /// voice types; other values keep the default. A 4 from any seat sets hasSuperJiabei. When
        /// jiabei_end is set it pauses the queue, waits 1 s after a super double (clearing the
        /// flag) or 0.5 s otherwise, closes all prompts and reopens the queue.
        /// </summary>
        private IEnumerator JiabeiEndHandler(TableUserJiaBei userJiaBei)
        {
            string jiaBeiVoice = "";
            TableVoiceHelper.JiaBeiType jiaBeiType = TableVoiceHelper.JiaBeiType.BuJiaBei;
            switch (userJiaBei.multi)
            {
                case 1:
                    jiaBeiType = TableVoiceHelper.JiaBeiType.BuJiaBei;
                    break;
                case 2:
                    jiaBeiType = TableVoiceHelper.JiaBeiType.JiaBei;
                    break;
                case 4:
                    jiaBeiType = TableVoiceHelper.JiaBeiType.ChaoJiJiaBei;
                    break;
            }
            // The super flag lengthens the wait at the end of doubling.
            if (userJiaBei.multi == 4)
            {
                MonoSingleton<WuWangZhaManager>.Instance.hasSuperJiabei = true;
            }
            // The seat's panel and head show the choice, and that seat's gender picks the voice.
            if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == userJiaBei.seatId)
            {
                this.myoperaCom.OutShowJiabei(userJiaBei.multi);
                myPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                jiaBeiVoice = TableVoiceHelper.JiaBei(MonoSingleton<WuWangZhaManager>.Instance.myGender, jiaBeiType);
            }
            else if (MonoSingleton<WuWangZhaManager>.Instance.rightSeatId == userJiaBei.seatId)
            {
                this.rightoperaCom.OutShowJiabei(userJiaBei.multi);
                rightPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                jiaBeiVoice = TableVoiceHelper.JiaBei(MonoSingleton<WuWangZhaManager>.Instance.rightGender, jiaBeiType);
            }
            else if (MonoSingleton<WuWangZhaManager>.Instance.leftSeatId == userJiaBei.seatId)
            {
                this.leftoperaCom.OutShowJiabei(userJiaBei.multi);
                leftPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                jiaBeiVoice = TableVoiceHelper.JiaBei(MonoSingleton<WuWangZhaManager>.Instance.leftGender, jiaBeiType);
            }
            if (jiaBeiVoice != null)
            {
                SoundMgr.Instance.PlayVoice(jiaBeiVoice);
            }
            // Only the last doubling message ends the phase; earlier ones leave the queue as it
            // was.
            if (userJiaBei.jiabei_end == true)
            {
                this.canNext = false;
                if (MonoSingleton<WuWangZhaManager>.Instance.hasSuperJiabei)
                {
                    yield return new WaitForSeconds(1.0f);
                    MonoSingleton<WuWangZhaManager>.Instance.hasSuperJiabei = false;
                }
                else
                {
                    yield return new WaitForSeconds(0.5f);
                }
                this.myoperaCom.JiabeiEnd();
                this.leftoperaCom.JiabeiEnd();
                this.rightoperaCom.JiabeiEnd();
                this.canNext = true;
            }
        }

        /// <summary>
        /// Handles the next turn during play: decides new round, picks the timer, clears old played
        /// cards and opens the prompt for the acting seat. On a new round it waits 0.5 s so the
        /// last play stays visible, then clears all three seats; otherwise only the acting seat is
        /// cleared. Reopens the queue at the end.
        /// </summary>
        private IEnumerator NextHandler(TableCallNext callNext)
        {
            // New round when the top seat is the one to act or no seat holds the top play.
            MonoSingleton<WuWangZhaManager>.Instance.isNewRound = callNext.stat.topseat == callNext.stat.nowop || callNext.stat.topseat == 0;
            if (MonoSingleton<WuWangZhaManager>.Instance.isNewRound)
            {
                // A new round re-enables the card recorder and resets it when auto show is on.
                Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
                if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow == true)
                {
                    topCom.cardMakerCom.ResetCardMaker();
                }
            }
            // This seat gets opTime, the others seenTime.
            this.nextTime = 0;
            if (callNext.seatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
            {
                this.nextTime = callNext.opTime;
            }
            else
            {
                nextTime = callNext.seenTime;
            }
            // This seat's turn: hint index reset and start time recorded.
            if (callNext.seatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
            {
                MonoSingleton<WuWangZhaManager>.Instance.isMyOutTurn = true;
                this.tipIndex = 0;
                this.TempSetOpTime = System.DateTime.Now;//做个定时用
                // On a new round no hints are needed because any valid play leads.
                if (MonoSingleton<WuWangZhaManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    this.rightoperaCom.ClearOutCards();
                    this.leftoperaCom.ClearOutCards();
                    this.myoperaCom.ClearOutCards();
                    this.myoperaCom.OpreateNextCard(MonoSingleton<WuWangZhaManager>.Instance.isNewRound, this.nextTime, MonoSingleton<WuWangZhaManager>.Instance.canCatchCardsServer);
                }
                else
                {
                    // Hints are computed only when the server says this seat can follow (1); the
                    // coroutine waits until they are ready.
                    if (MonoSingleton<WuWangZhaManager>.Instance.canCatchCardsServer == 1)
                    {
                        yield return DDZWuWangZhaCardHelperIE.Tips(this.mycards, MonoSingleton<WuWangZhaManager>.Instance.topcards, MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId);
                        this.tipCard = DDZWuWangZhaCardHelperIE.allTips;
                    }
                    this.myoperaCom.ClearOutCards();
                    this.myoperaCom.OpreateNextCard(MonoSingleton<WuWangZhaManager>.Instance.isNewRound, this.nextTime, MonoSingleton<WuWangZhaManager>.Instance.canCatchCardsServer);
                }
            }
            else if (callNext.seatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
            {
                // Left seat's turn: same clearing rules, then its waiting prompt with the timer.
                if (MonoSingleton<WuWangZhaManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    this.rightoperaCom.ClearOutCards();
                    this.myoperaCom.ClearOutCards();
                    this.leftoperaCom.ClearOutCards();
                    this.leftoperaCom.OpreateAll(this.nextTime);
                }
                else
                {
                    this.leftoperaCom.ClearOutCards();
                    this.leftoperaCom.OpreateAll(this.nextTime);
                }
            }
            else if (callNext.seatId == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
            {
                if (MonoSingleton<WuWangZhaManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    this.leftoperaCom.ClearOutCards();
                    this.myoperaCom.ClearOutCards();
                    this.rightoperaCom.ClearOutCards();
                    this.rightoperaCom.OpreateAll(this.nextTime);
                }
                else
                {
                    this.rightoperaCom.ClearOutCards();
                    this.rightoperaCom.OpreateAll(this.nextTime);
                }
            }
            // Reached on every path, including a seat id that matches none of the three.
            this.canNext = true;
        }

        /// <summary>
        /// Game-end sequence: coin flight, close pop-ups, show remaining cards or the finish effect
        /// for an empty hand, gray played cards, disable head clicks, play the result voice, wait,
        /// show the win or lose effect, play role effects, then open settlement. Example timing:
        /// with no type 14 top play, no bullet reward and chuntian of 1 or less, role effects start
        /// 1 + 0.6 = 1.6 s in.
        /// </summary>
        private IEnumerator GameWinHandler()
        {
            // Gold flight starts first, before windows close.
            MonoSingleton<WuWangZhaManager>.Instance.PlayGameWinGoldFly();
            ClearWinds();


            // Bottom bar shows the final state and the top shows the settlement layout.
            this.bottomCom.UpdateState(WuWangZhaManager.TABLE_STATE_FINAL);
            this.topCom.ForShowJiesuan();

            TuoguanStateSet(false);

            // Remaining cards are indexed by seat id minus 1.
            MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.leftCards = MonoSingleton<WuWangZhaManager>.Instance.gameWinData.cards;
            List<int> tCards = MonoSingleton<WuWangZhaManager>.Instance.gameWinData.cards[MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1];
            // Cards left in hand are laid out; an empty hand shows the finish effect at that head
            // instead.
            if (tCards != null && tCards.Count > 0)
            {
                this.myoperaCom.ClearOutCards();
                this.myoperaCom.OutCardsHandler(tCards, mycardslist, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                WuWangZhaTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos, 2);
            }
            tCards = MonoSingleton<WuWangZhaManager>.Instance.gameWinData.cards[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId - 1];
            if (tCards != null && tCards.Count > 0)
            {
                this.rightoperaCom.ClearOutCards();
                this.rightoperaCom.OutCardsHandler(tCards, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                WuWangZhaTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos, 2);

            }
            tCards = MonoSingleton<WuWangZhaManager>.Instance.gameWinData.cards[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId - 1];
            if (tCards != null && tCards.Count > 0)
            {
                this.leftoperaCom.ClearOutCards();
                this.leftoperaCom.OutCardsHandler(tCards, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                WuWangZhaTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos, 2);
            }
            // All played cards are grayed once the remaining cards are on show.
            this.myoperaCom.GrayOutAllCard();
            this.leftoperaCom.GrayOutAllCard();
            this.rightoperaCom.GrayOutAllCard();
            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);

            // Background music is muted for 6 s while the result voices play.
            SoundMgr.Instance.MuteBGInTime(6);
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
            // This seat wins when it is dizhu and dizhuwin is 1, or is not dizhu and dizhuwin is
            // anything else.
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
            // One second before the result effect.
            yield return new UnityEngine.WaitForSeconds(1);
            float delayTime = 0;
            // A top type of 14 adds 1.5 s; a pending bullet reward adds another 1.5 s.
            if (MonoSingleton<WuWangZhaManager>.Instance.gameWinData.stat.topCardTypeId == 14)
            {
                delayTime = 1.5f;
            }
            yield return new UnityEngine.WaitForSeconds(delayTime);
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                yield return new UnityEngine.WaitForSeconds(1.5f);
            }
            var selfWin = false;
            // chuntian above 1 lengthens the effect delay from 0.6 s to 1.1 s and plays the
            // chuntian effect and voice once settlement opens.
            var delay = MonoSingleton<WuWangZhaManager>.Instance.gameWinData.stat.chuntian > 1 ? 1.1f : 0.6f;
            if (MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
            {
                if (MonoSingleton<WuWangZhaManager>.Instance.gameWinData.dizhuwin == 1)
                {
                    WuWangZhaTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("dzWin", false), transform, delay);
                    selfWin = true;
                }
                else
                {
                    WuWangZhaTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("dzLose", false), transform, delay);
                }
            }
            else
            {
                if (MonoSingleton<WuWangZhaManager>.Instance.gameWinData.dizhuwin == 1)
                {
                    WuWangZhaTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("nmLose", false), transform, delay);
                }
                else
                {
                    WuWangZhaTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("nmWin", false), transform, delay);
                    selfWin = true;
                }
            }
            // Waits for the result effect's delay before the role effects.
            yield return new UnityEngine.WaitForSeconds(delay);

            // Role effects must finish before settlement is parsed.
            yield return PlayJiesuanEffect(MonoSingleton<WuWangZhaManager>.Instance.gameWinData.roleEffects);
            MonoSingleton<WuWangZhaJiesuanMgr>.Instance.ParseMsgGameWin();//停在此处打开结算弹窗

            if (MonoSingleton<WuWangZhaManager>.Instance.gameWinData.stat.chuntian > 1)
            {
                WuWangZhaTableFxCtrl.Instance.PlayFx_HML("chuntian/chuntian.prefab", this.transform, 2.5f);
                string chunTianVoice = TableVoiceHelper.ChunTian(MonoSingleton<WuWangZhaManager>.Instance.myGender, selfWin);//春天或反春天
                if (chunTianVoice != null)
                {
                    SoundMgr.Instance.PlayVoice(chunTianVoice);
                }
            }
            // The queue reopens only after the whole sequence.
            this.canNext = true;
        }

        /// <summary>
        /// Refreshes bomb markers: clears them on active cards, then marks every card whose number
        /// is in mycardZhaList. Only the count of cardInfoList matters here.
        /// </summary>
        private void ResetMyCards(List<CardInfoGo> cardInfoList, Transform ptrans)
        {
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                for (int j = 0; j < ptrans.childCount; j++)
                {
                    if (ptrans.GetChild(j).gameObject.activeSelf)
                    {
                        JDCardEndgameClickable tempCrd = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                        tempCrd.SetZhaShow(false);
                    }
                }
            }


            // Marking checks all children, active or not.
            for (int j = 0; j < ptrans.childCount; j++)
            {
                JDCardEndgameClickable tempCrd = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                for (int i = 0; i < this.mycardZhaList.Count; i++)
                {
                    if (tempCrd.cardnum == this.mycardZhaList[i])
                    {
                        tempCrd.SetZhaShow(true);
                    }
                }
            }
        }

        /// <summary>
        /// Deal sequences from SetCardList; their ids are the card index as text.
        /// </summary>
        private List<Sequence> sequences;
        /// <summary>
        /// Kills tweens with ids 0 to count − 1, matching the ids SetCardList gave them, then
        /// forgets the list.
        /// </summary>
        private void ClearSendCardAni()
        {
            if (sequences != null && sequences.Count > 0)
            {
                for (int i = 0; i < sequences.Count; i++)
                {
                    DOTween.Kill(i.ToString());
                }
                sequences.Clear();
            }
        }
        //ptrans父级物体transform  savelist牌  initShow是否初始显示
        private void SetCardList(List<CardInfoGo> cardInfoList, Transform ptrans, List<JDCardEndgameClickable> savelist, bool initShow = true, List<CardInfoGo> baseCardInfoList = null)
        {
            isPlayHuoJianVoice = false;
            List<Transform> transPanels = new List<Transform>();
            // Panels collected here get the deal animation below.
            if (cardInfoList == null || this._cardPrefab == null)
            {
                return;
            }
            // savelist is rebuilt in child order.
            savelist.Clear();
            JDCardEndgameClickable jdCardEG;

            // Captured once; used for the dizhu marker on the last card.
            bool mySeatIdIsDizhu = (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId);
            List<int> baseCardIndexList = new List<int>();
            ClearSendCardAni();
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                // Existing children are reused; their panel tweens are completed and transforms
                // normalized so a reused card starts clean.
                if (i < ptrans.childCount)
                {
                    Transform ttran = ptrans.GetChild(i);
                    Transform panel = ttran.Find("Panel");
                    panel.DOComplete();
                    panel.LocalNormalize();
                    jdCardEG = ttran.GetComponent<JDCardEndgameClickable>();
                }
                else
                {
                    // New cards are created from the hand prefab.
                    Transform ttran = UnityEngine.Object.Instantiate(this._cardPrefab, ptrans).transform;
                    ttran.LocalNormalize();
                    jdCardEG = ttran.gameObject.AddComponent<JDCardEndgameClickable>();
                    // Pointer listeners are attached only to new cards in the hand, once per
                    // object, so reused cards keep theirs.
                    if (ptrans == this.myCardsTran)
                    {
                        EventTriggerListener.GetListener(jdCardEG.gameObject).onPointerDown += this.OnPointerDown_Handler;
                        EventTriggerListener.GetListener(jdCardEG.gameObject).onPointerUp += this.OnPointerUp_Handler;
                        EventTriggerListener.GetListener(jdCardEG.gameObject).onPointerEnter += this.OnPointerEnter_Handler;
                    }
                }
                savelist.Add(jdCardEG);
                // initShow decides whether the card face is shown at once.
                jdCardEG.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);
                jdCardEG.gameObject.SetActive(true);
                // Without base cards every card is reset, deselected and queued for the deal
                // animation.
                if (baseCardInfoList == null)
                {
                    jdCardEG.ResetLocalPosition();
                    jdCardEG.SetSelected(false, false);
                    Transform panel = jdCardEG.transform.Find("Panel");
                    transPanels.Add(panel);
                    panel.SetTransActive(true);
                }
                else
                {
                    // Base cards and hand are both sorted, so the scan resumes after the last
                    // matched base card; a card index is used at most once and at most three cards
                    // are marked.
                    for (int j = baseCardIndexList.Count; j < baseCardInfoList.Count; j++)
                    {
                        if (cardInfoList[i].ServerNum == baseCardInfoList[j].ServerNum
                            && baseCardIndexList.IndexOf(i) == -1
                            && baseCardIndexList.Count < 3)
                        {
                            jdCardEG.SetSelected(false, false);
                            jdCardEG.transform.Find("Panel").SetTransActive(false);
                            baseCardIndexList.Add(i);
                        }
                    }
                }
                // Marker flags are cleared and set again below.
                jdCardEG.SetDizhuShow(false);
                jdCardEG.SetLanZhaShow(false);
                jdCardEG.SetZhaShow(false);
            }
            if (baseCardInfoList != null)
            {
                //测试出现少牌的情况
                GameCommon.ColorDebug(string.Format("本次数量为{0},{1}", cardInfoList.Count, baseCardIndexList.Count), UnityEngine.Color.yellow);
                // AddBaseCards animates 0.05 s later, after this layout pass.
                StartCoroutine(AddBaseCards(cardInfoList, ptrans, baseCardIndexList));
            }

            // The last card shows the dizhu marker when this seat is dizhu. Example: 20 cards
            // gives child 19.
            int lastCardIndex = cardInfoList.Count - 1;
            if (lastCardIndex > -1 && lastCardIndex < ptrans.childCount)
            {
                ptrans.GetChild(lastCardIndex).GetComponent<JDCardEndgameClickable>().SetDizhuShow(mySeatIdIsDizhu);
            }

            // Bomb markers are set across all children, including ones beyond the list.
            for (int j = 0; j < ptrans.childCount; j++)
            {
                jdCardEG = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                if (this.mycardZhaList != null)
                {
                    for (int i2 = 0; i2 < this.mycardZhaList.Count; i2++)
                    {
                        if (jdCardEG.cardnum == this.mycardZhaList[i2])
                        {
                            jdCardEG.SetZhaShow(true);
                        }
                    }
                }
            }
            // Reconnects skip the deal animation and show the hand in place.
            if (!TableLogicCtrl.Instance.IsReconnect())
            {
                int count = transPanels.Count;
                //测试出现少牌的情况
                GameCommon.ColorDebug(string.Format("本次数量为{0}", count), UnityEngine.Color.yellow);
                for (int j = 0; j < count; j++)
                {
                    Transform currentPanel = transPanels[j];
                    Vector3 mPos = Vector3.zero;
                    // Stops tweens from an earlier deal on this panel.
                    currentPanel.DOKill();
                    currentPanel.localPosition = Vector3.zero;
                    currentPanel.localScale = Vector3.one;
                    currentPanel.rotation = new Quaternion(0f, 0f, 0f, 0f);

                    // Each sequence is stored so ClearSendCardAni can kill it by id.
                    Sequence seq = DOTween.Sequence();
                    if (sequences == null)
                    {
                        sequences = new List<Sequence>();
                    }
                    sequences.Add(seq);

                    // Start delay is 0.01·(j+10)·j^1.5/count, so later cards wait
                    // disproportionately longer. Example with 17 cards: card 0 waits 0, card 4
                    // about 0.066 s, card 16 about 0.98 s.
                    seq.AppendInterval(0.01f * (j+10) * Mathf.Pow(j,1.5f) / count);
                    // Path from 300 units below through (20, 30) to rest, over 0.3 s; the scale
                    // rises to 1.4 and returns to 1 during the move.
                    Vector3[] path = new[] { mPos - new Vector3(0, 300, 0), mPos + new Vector3(20, 30, 0), mPos };
                    seq.Append(currentPanel.DOLocalPath(path, 0.3f, PathType.Linear).SetEase(Ease.OutQuart));
                    seq.Join(currentPanel.DORotate(new Vector3(0, 0, 0), 0.3f));
                    seq.Join(currentPanel.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.15f).OnComplete(delegate
                    {
                        currentPanel.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.15f);
                    }));
                    // The id is the index as text, matching what ClearSendCardAni kills.
                    seq.SetId(j.ToString());

                    // The panel waits at the path start, rotated −40°, until its delay ends.
                    currentPanel.localPosition = path[0];
                    currentPanel.Rotate(0, 0, -40);
                }
            }

            // Cell size depends on mycards, which callers must set before calling.
            GridLayoutGroup ptranLayout = this.myCardsTran.GetComponent<GridLayoutGroup>();
            if (mycards.Count > 17 && GameCommon.IsWideScreen() == false)
            {
                ptranLayout.cellSize = narrowSpace;
            }
            else
            {
                ptranLayout.cellSize = wideSpace;
            }

            isPlayHuoJianVoice = true;
        }

        /// <summary>
        /// After 0.05 s, shows and resets the non-base cards and fades base cards from transparent
        /// to opaque in 0.25 s while they play their drop animation. The hand is locked for 1.5 s.
        /// </summary>
        private IEnumerator AddBaseCards(List<CardInfoGo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
        {
            yield return new WaitForSeconds(0.05f);
            isPlayHuoJianVoice = false;
            {
                JDCardEndgameClickable jdCardEG;
                for (int i = 0; i < cardInfoList.Count; i++)
                {
                    jdCardEG = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                    // Indices not in the base list are ordinary cards.
                    if (basecardIndexList.IndexOf(i) == -1)
                    {
                        jdCardEG.ResetLocalPosition();
                        jdCardEG.SetSelected(false, false);
                        Transform panel = jdCardEG.transform.Find("Panel");
                        panel.SetTransActive(true);
                        panel.LocalNormalize();
                    }
                    else
                    {
                        // Base cards start hidden and fade in while dropping.
                        jdCardEG.SetBaseCardAniInitShow();
                        var uiImg = CommonTools.GetOrAddComponent<CanvasGroup>(jdCardEG.gameObject);
                        uiImg.alpha = 0;
                        DOTween.To(() => uiImg.alpha, x => uiImg.alpha = x, 1f, 0.25f).SetEase(Ease.Linear);
                        jdCardEG.SetBaseCardDownAni();
                    }
                }
            }
            // The lock blocks drag selection during the drop.
            lockCards = true;
            yield return new WaitForSeconds(1.5f);
            lockCards = false;
            isPlayHuoJianVoice = true;
        }

        /// <summary>
        /// When this seat is dizhu, puts the dizhu marker on the last active card, scanning from
        /// the end.
        /// </summary>
        private void ResetDizhuIconShow()
        {
            bool mySeatIdIsDizhu = (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId);
            if (!mySeatIdIsDizhu)
            {
                return;
            }

            for (int i = this.myCardsTran.childCount - 1; i >= 0; i--)
            {
                if (this.myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    JDCardEndgameClickable jdCardEG = this.myCardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>();
                    jdCardEG.SetDizhuShow(mySeatIdIsDizhu);
                    return;
                }
            }
        }

        /// <summary>
        /// Start of a drag: remembers the card and highlights it through the enter handler. Ignored
        /// while cards are locked or in robot play.
        /// </summary>
        public void OnPointerDown_Handler(UnityEngine.GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (this.lockCards || this.tuoguan)
            {
                return;
            }
            this.idnexCards = go.GetComponent<JDCardEndgameClickable>();
            this.OnPointerEnter_Handler(go, eventData);
        }

        /// <summary>
        /// End of a drag: commits the highlighted range, then raises the reselect guide event and
        /// plays the click sound.
        /// </summary>
        public void OnPointerUp_Handler(UnityEngine.GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (this.lockCards || this.tuoguan)
            {
                return;
            }
            
            this.setSelectEndStat();
            EventCenter.Instance.SendEvent(EventCenterType.GuideReSelectCards);
            SoundMgr.Instance.PlayVoice("click_cards");
        }

        /// <summary>
        /// Moving over a card during a drag updates the end card and the highlighted range; ignored
        /// while no drag has started.
        /// </summary>
        private void OnPointerEnter_Handler(UnityEngine.GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (this.idnexCards == null)
            {
                return;
            }
            if (this.lockCards || this.tuoguan)
            {
                return;
            }
            this.endindexCards = go.GetComponent<JDCardEndgameClickable>();
            this.setSelectStat();
        }

        /// <summary>
        /// Toggles every active card between start and end inclusive, in either drag direction:
        /// unselected cards become selected and selected ones become unselected. If 20 cards are
        /// newly selected and form type 13, only the selections are applied. Example: dragging over
        /// cards 3 to 7 with 5 already selected selects 3, 4, 6 and 7 and deselects 5.
        /// </summary>
        private void setSelectEndStat()
        {
            if (this.lockCards || this.tuoguan)
            {
                return;
            }
            if (this.idnexCards == null || this.endindexCards == null)
            {
                return;
            }
            List<int> selected = new List<int>();
            List<int> selectindex = new List<int>();
            List<int> hadselindex = new List<int>();
            // Positions in mycardslist, which follow on-screen order.
            int i1 = this.mycardslist.IndexOf(this.idnexCards);
            int i2 = this.mycardslist.IndexOf(this.endindexCards);
            // Dragging right to left reverses the indices; both branches handle the same inclusive
            // range.
            if (i1 > i2)
            {
                for (int i = 0; i < this.mycardslist.Count; i++)
                {
                    if (i <= i1 && i >= i2 && this.mycardslist[i].transform.gameObject.activeSelf)
                    {
                        if (!this.mycardslist[i].IsSelected())
                        {
                            selected.Add(this.mycardslist[i].cardnum);
                            selectindex.Add(i);
                        }
                        else
                        {
                            hadselindex.Add(i);
                        }
                    }
                    // Highlight is removed from every card, in range or not.
                    this.mycardslist[i].SetSelecting(false);
                }
            }
            else
            {
                for (int j = 0; j < this.mycardslist.Count; j++)
                {
                    if (j >= i1 && j <= i2 && this.mycardslist[j].transform.gameObject.activeSelf)
                    {
                        if (!this.mycardslist[j].IsSelected())
                        {
                            selected.Add(this.mycardslist[j].cardnum);
                            selectindex.Add(j);
                        }
                        else
                        {
                            hadselindex.Add(j);
                        }
                    }
                    this.mycardslist[j].SetSelecting(false);
                }
            }
            // Drag state is cleared so the next touch starts fresh.
            this.idnexCards = null;
            this.endindexCards = null;

            DDZWuWangZhaCardHelper.GetStreakList(selected);

            int cardNumValue;
            int feiji;
            // Type of the newly selected cards only, used for the exception below.
            int cardtype = GetCardTypeByMode(selected, out cardNumValue, out feiji);
            if (selected.Count == 20 && cardtype == 13)
            {
                for (int i = 0; i < this.mycardslist.Count; i++)
                {
                    if (selectindex.IndexOf(i) != -1)
                    {
                        this.mycardslist[i].SetSelected(true, true);
                    }
                }
                return;
            }
            else
            {
                for (int i = 0; i < this.mycardslist.Count; i++)
                {
                    if (selectindex.IndexOf(i) != -1)
                    {
                        this.mycardslist[i].SetSelected(true, true);
                    }
                    else if (hadselindex.IndexOf(i) != -1)
                    {
                        this.mycardslist[i].SetSelected(false, true);
                    }
                }
            }
            isPlayHuoJianVoice = true;
        }

        /// <summary>
        /// Highlights cards from the start to the current index inclusive and clears the rest;
        /// selection changes only on pointer up.
        /// </summary>
        private void setSelectStat()
        {
            if (this.tuoguan)
            {
                return;
            }
            if (this.idnexCards == null || this.endindexCards == null)
            {
                return;
            }
            int i1 = this.mycardslist.IndexOf(this.idnexCards);

            int i2 = this.mycardslist.IndexOf(this.endindexCards);
            if (i1 > i2)
            {
                for (int i = 0; i < this.mycardslist.Count; i++)
                {
                    if (i <= i1 && i >= i2)
                    {
                        this.mycardslist[i].SetSelecting(true);
                    }
                    else
                    {
                        this.mycardslist[i].SetSelecting(false);
                    }
                }
            }
            else
            {
                for (int j = 0; j < this.mycardslist.Count; j++)
                {
                    if (j >= i1 && j <= i2)
                    {
                        this.mycardslist[j].SetSelecting(true);
                    }
                    else
                    {
                        this.mycardslist[j].SetSelecting(false);
                    }
                }
            }
        }

        /// <summary>
        /// Bomb-count animation: hides all five widgets, waits 1 s, shows the parent if num is
        /// positive, gives each widget the short clip and the widget for num the long clip, shows
        /// that widget with its particles, then hides the parent. Example: num 3 shows widget 3
        /// from 1 s to 1.9 s. A num above 5 shows the parent with no widget for 0.4 s.
        /// </summary>
        private IEnumerator jizhaeff(int num)
        {
            this.zha1Obj.SetActive(false);
            this.zha2Obj.SetActive(false);
            this.zha3Obj.SetActive(false);
            this.zha4Obj.SetActive(false);
            this.zha5Obj.SetActive(false);
            // Waits for the deal animation before showing the count.
            yield return new WaitForSeconds(1f);
            if (num > 0)
            {
                this.zhaparentObj.SetActive(true);
            }
            else
            {
                this.zhaparentObj.SetActive(false);
            }
            this.zha1Obj.GetComponent<Animation>().clip = this.zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            // All widgets take the short clip from widget 1's Animation.
            this.zha2Obj.GetComponent<Animation>().clip = this.zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            this.zha3Obj.GetComponent<Animation>().clip = this.zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            this.zha4Obj.GetComponent<Animation>().clip = this.zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            this.zha5Obj.GetComponent<Animation>().clip = this.zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            // Only the widget for num gets the long clip.
            switch (num)
            {
                case 1:
                    this.zha1Obj.GetComponent<Animation>().clip = this.zha1Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 2:
                    this.zha2Obj.GetComponent<Animation>().clip = this.zha2Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 3:
                    this.zha3Obj.GetComponent<Animation>().clip = this.zha3Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 4:
                    this.zha4Obj.GetComponent<Animation>().clip = this.zha4Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 5:
                    this.zha5Obj.GetComponent<Animation>().clip = this.zha5Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
            }
            if (num == 1)
            {
                this.zha1Obj.SetActive(true);
                this.zha1Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                this.zha1Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new UnityEngine.WaitForSeconds(0.5f);
            }
            if (num == 2)
            {
                this.zha2Obj.SetActive(true);
                this.zha2Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                this.zha2Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new UnityEngine.WaitForSeconds(0.5f);
            }
            if (num == 3)
            {
                this.zha3Obj.SetActive(true);
                this.zha3Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                this.zha3Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new UnityEngine.WaitForSeconds(0.5f);
            }
            if (num == 4)
            {
                this.zha4Obj.SetActive(true);
                this.zha4Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                this.zha4Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new UnityEngine.WaitForSeconds(0.5f);
            }
            if (num == 5)
            {
                this.zha5Obj.SetActive(true);
                this.zha5Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                this.zha5Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new UnityEngine.WaitForSeconds(0.5f);
            }
            // Final pause before the parent hides.
            yield return new UnityEngine.WaitForSeconds(0.4f);
            this.zhaparentObj.SetActive(false);
        }

        /// <summary>
        /// Sets robot play for this seat: updates the panel, stores the flag that locks pointer
        /// input, deselects every card and grays the hand while on.
        /// </summary>
        private void TuoguanStateSet(bool state)
        {
            isPlayHuoJianVoice = false;
            this.myoperaCom.TuoguanHandler(state);
            this.tuoguan = state;
            foreach (JDCardEndgameClickable crd in this.mycardslist)
            {
                crd.SetSelected(false, true);
                crd.SetCardGray(state);
            }
            isPlayHuoJianVoice = true;
        }

        /// <summary>
        /// isShow 1 moves the down cards to their alternate position.
        /// </summary>
        private void ChangeBaseHideCardShow(int isShow)
        {
            topCom.ChangeDownCardPos(isShow == 1);
        }

        private void UpdateMyChipInfo()
        {
            // Shows the sum of table chips and chips.
            myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
        }


        /// <summary>
        /// Sends the group chosen by index from the list built in SendCardsHandlerGoLaizi.
        /// </summary>
        private void SelectedPlayCard(int selectedIndex)
        {
            TableMsgSender.Instance.SendMsg_PlayCard(CardCommonGo.ConvertCardInfoList2SeverNumList(_selectableAllCardGroup[selectedIndex].CardList), MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<WuWangZhaManager>.Instance.tableInfo.tableId, MonoSingleton<WuWangZhaManager>.Instance.mySeatId, MonoSingleton<WuWangZhaManager>.Instance.ccrc, TableManager.Instance.GetServerTypeFromCardGroupType(_selectableAllCardGroup[selectedIndex].GroupType));
        }

        /// <summary>
        /// Reveals the stored base cards with the multiplier from param and refreshes the
        /// multiplier; ignored when param is null or no base cards were received. Marks the item as
        /// used so game_start does not redraw.
        /// </summary>
        private void SetBaseCardShow(object param)
        {
            var param2 = (ShowBaseCardParam)param;

            if (param != null && basecardShow != null && basecardShow.Count > 0)
            {
                _usedBaseCardItem = true;
                topCom.SetBaseCardShow(basecardShow, param2.bcdesc, param2.bcmulti);
                bottomCom.multiCom.RefreshMultiWithGameReady(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.config.basemulti, param2.bcmulti);
            }
        }

        private void ShowScoreboardBtn()
        {
            bottomCom.ShowScoreboardBtn(true);
        }

        private void UpdateDecoratin()
        {
            // Only acts when the decoration manager reports a change to worn items.
            if (!Singleton<DecorationMgr>.Instance.all_wear_change)
            {
                return;
            }
            myPlayerHead.UpdateMyPlayerDecoratin();
            this.myoperaCom.tableClock.SetDecoration(DDZConstDefine.LogicSeatId.MyPlayerSeatId);
            topCom.Updateredpoint();
        }

        /// <summary>
        /// Shows an effect for the current selection. Type 14: with two cards the rocket standby,
        /// otherwise the type effect at the fire position. Other types: fewer than 4 cards hide
        /// fire and aircraft effects, 4 or more play the type effect. An empty selection re-enables
        /// the rocket voice.
        /// </summary>
        private void showSelectCardsTypeAni()
        {
            int selectCount = GetSelectCards().Count;
            int cardType = checkSelectCardType();

            if (cardType == 14)
            {
                if (selectCount == 2)
                {
                    DDZTableCardEff.Instance.HideFireEff();
                    DDZTableCardEff.Instance.HideAircraftAni();
                    SetRocketStandBy(true);
                }
                else
                {
                    SetRocketStandBy(false);
                    Vector3 firePostion = GetFirePosition();//-1为黑桃3的特殊处理
                    bool isRocket = true;
                    DDZTableCardEff.Instance.showTypeAni(cardType, firePostion, selectCount, isRocket);
                }
            }
            else
            {
                SetRocketStandBy(false);
                if (selectCount < 4)
                {
                    DDZTableCardEff.Instance.HideFireEff();
                    DDZTableCardEff.Instance.HideAircraftAni();
                }
                else
                {
                    Vector3 firePostion = GetFirePosition();//-1为黑桃3的特殊处理
                    bool isRocket = true;
                    DDZTableCardEff.Instance.showTypeAni(cardType, firePostion, selectCount, isRocket);

                }
                if (selectCount == 0)
                {
                    isPlayHuoJianVoice = true;
                }
            }
        }

        /// <summary>
        /// Wraps DDZWuWangZhaCardHelper.GetCardType; card types for sending, drag checks and
        /// effects in this view go through here.
        /// </summary>
        private int GetCardTypeByMode(List<int> selectCards,out int mycardvalue,out int myfeijicount)
        {
            int myCardType = DDZWuWangZhaCardHelper.GetCardType(selectCards, out  mycardvalue, out  myfeijicount);
            return myCardType;
        }

        /// <summary>
        /// Classifies the currently selected, active cards.
        /// </summary>
        private int checkSelectCardType()
        {
            int cardType = checkSelectCardTypeNormal();
            return cardType;
        }

        private int checkSelectCardTypeNormal()
        {
            List<int> selectCards = GetSelectCards();
            int mycardvalue;
            int myfeijicount;
            int myCardType = GetCardTypeByMode(selectCards, out mycardvalue, out myfeijicount);

            return myCardType;
        }

        private int checkSelectCardTypeGoLaizi()
        {
            int result = 0;
            List<int> selectCards = GetSelectCards();
            List<int> lastSelectedCards = MonoSingleton<WuWangZhaManager>.Instance.isNewRound ? new List<int>() : MonoSingleton<WuWangZhaManager>.Instance.topcards;
            int topCardTypeId = MonoSingleton<WuWangZhaManager>.Instance.isNewRound ? 0 : MonoSingleton<WuWangZhaManager>.Instance.topCardTypeId;
            CardGroupGo maxCardGroupGo = CardCommonGo.GetMatchValidCardGroupGo(selectCards, lastSelectedCards, topCardTypeId);
            if (maxCardGroupGo != null)
            {
                result = TableManager.Instance.GetServerTypeFromCardGroupType(maxCardGroupGo.GroupType);
            }
            return result;
        }

        /// <summary>
        /// Picks the highest GroupType among the valid groups, breaking ties by higher GroupLv; on
        /// a full tie the earlier group stays. Returns null when fewer than two groups exist.
        /// Example: types [3, 5, 5] with levels [9, 2, 4] gives the third group.
        /// </summary>
        public CardGroupGo GetMaxCardGroupGo()
        {
            if (_selectableAllCardGroup != null && _selectableAllCardGroup.Count > 1)
            {
                CardGroupGo maxCardGroup = _selectableAllCardGroup[0];
                for (int i = 1; i < _selectableAllCardGroup.Count; i++)
                {
                    CardGroupGo tmpCardGroup = _selectableAllCardGroup[i];
                    if (tmpCardGroup.GroupType > maxCardGroup.GroupType)
                    {
                        maxCardGroup = tmpCardGroup;
                    }
                    else if (tmpCardGroup.GroupType == maxCardGroup.GroupType)
                    {
                        if (tmpCardGroup.GroupLv > maxCardGroup.GroupLv)
                        {
                            maxCardGroup = tmpCardGroup;
                        }
                    }
                }
                return maxCardGroup;
            }
            return null;
        }

        /// <summary>
        /// Returns where to place the type effect: the EffPos of a hand card whose number equals
        /// the first selected number. Later matches overwrite earlier ones, except that a selected,
        /// active card numbered 53 ends the search. With no selection it returns (−1, −1, −1).
        /// </summary>
        private Vector3 GetFirePosition()
        {
            Vector3 firePostion = new Vector3(-1, -1, -1);
            List<int> selectCards = GetSelectCards();
            if (selectCards.Count > 0)
            {
                foreach (JDCardEndgameClickable crd in this.mycardslist)
                {
                    if (selectCards[0] == crd.cardnum && crd.EffPos != null)
                    {
                        firePostion = crd.EffPos.position;
                        if (crd.cardnum == 53 && crd.IsSelected() && crd.isActiveAndEnabled)
                        {
                            break;
                        }
                    }
                }
            }
            return firePostion;
        }

        /// <summary>
        /// Selected cards whose objects are active, in hand order.
        /// </summary>
        private List<int> GetSelectCards()
        {
            List<int> result = new List<int>();
            foreach (JDCardEndgameClickable card in this.mycardslist)
            {
                if (card.IsSelected() && card.transform.gameObject.activeSelf)
                {
                    result.Add(card.cardnum);
                }
            }
            return result;
        }

        /// <summary>
        /// Rebuilds any missing pooled effects on request through the ReloadAllEffectInPool event.
        /// </summary>
        public void ReLoadAllEffect()
        {
            StartCoroutine(PreLoadAllEffect());
        }

        /// <summary>
        /// Fills the static effect pool over several frames: hides any shown effects, finds
        /// EffectPool and puts its canvas on the Effect sorting layer, then requests each theme
        /// effect. Paths already in the pool are skipped, so repeated calls only add missing ones.
        /// The rocket standby is offset 100 units to the right.
        /// </summary>
        public System.Collections.IEnumerator PreLoadAllEffect()
        {
            //预加载炸弹动画
            if (bbEffectDict == null)
            {
                // Created again after OnDisable set it to null.
                bbEffectDict = new Dictionary<string, GameObject>();
            }
            if (this.transform == null)
                yield break;
            // Any pooled effect still showing is hidden before loading more.
            HideCurShowAni();
            yield return null;
            effectPoolTrans = transform.Find("EffectPool");
            effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect2"));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect3"));
            yield return null;
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect4"));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect5"));
            yield return null;
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect3w"));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect4w"));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect5w"));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("rocketReady"), new Vector3(100, 0, 0));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast"));
        }

        public void HideCurShowAni()
        {
            foreach (var obj in bbEffectDict.Values)
            {
                if (obj)
                {
                    obj.SetActiveEx(false);
                }
            }
        }

        /// <summary>
        /// Requests the effect asynchronously; the callback instantiates it hidden under
        /// EffectPool, applies the offset and the layer and sorting fix, and stores it. The key is
        /// checked again in the callback because two requests for one path may both be outstanding.
        /// </summary>
        public void PreLoadOneEffect(string path, Vector3 offset = default)
        {
            if (bbEffectDict.ContainsKey(path))
            {
                return;
            }
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                if (go != null && effectPoolTrans != null && !bbEffectDict.ContainsKey(path))
                {
                    GameObject obj = Instantiate(go, effectPoolTrans);
                    if (obj != null)
                    {
                        obj.SetActiveEx(false);
                        var rt = obj.GetComponent<RectTransform>();
                        // Only effects with a RectTransform receive the offset.
                        if (rt) { rt.localPosition += offset; }
                        Set3DeffectLayer(obj.transform);
                        if (bbEffectDict != null) bbEffectDict.Add(path, obj);
                    }
                }
            });
        }

        /// <summary>
        /// Normalises sorting orders so the effect renders above the UI: finds the lowest
        /// sortingOrder among enabled particle renderers, canvases, mesh renderers and skinned mesh
        /// renderers (starting from 10000), subtracts it from each, then adds 10 to every enabled
        /// renderer and canvas. Example: orders 5 and 8 become 0 and 3, then 10 and 13.
        /// </summary>
        public void Set3DeffectLayer(Transform parent)
        {
            Transform[] effectTrans = parent.GetComponentsInChildren<Transform>(true);
            // Holds the lowest order found so far, despite its name.
            int maxSortingOrder = 10000;
            foreach (Transform tran in effectTrans)
            {
                ParticleSystem parSys = tran.GetComponent<ParticleSystem>();
                if (parSys != null)
                {
                    Renderer rend = parSys.GetComponent<Renderer>();

                    // Particle systems with a disabled renderer take no part in the minimum.
                    if (rend.enabled == false)
                    {
                        continue;
                    }
                    int sortingOrder = rend.sortingOrder;
                    if (sortingOrder < maxSortingOrder) { maxSortingOrder = sortingOrder; continue; }
                }
                Canvas canvas = tran.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled == true)
                {
                    int sortingOrder = canvas.sortingOrder;
                    if (sortingOrder < maxSortingOrder) { maxSortingOrder = sortingOrder; continue; }
                }
                MeshRenderer meshRender = tran.GetComponent<MeshRenderer>();
                if (meshRender != null && meshRender.enabled == true)
                {
                    int sortingOrder = meshRender.sortingOrder;
                    if (sortingOrder < maxSortingOrder) { maxSortingOrder = sortingOrder; continue; }
                }
                SkinnedMeshRenderer skinnedMeshRender = tran.GetComponent<SkinnedMeshRenderer>();
                if (skinnedMeshRender != null)
                {
                    int sortingOrder = skinnedMeshRender.sortingOrder;
                    if (sortingOrder < maxSortingOrder) { maxSortingOrder = sortingOrder; continue; }
                }
                tran.gameObject.layer = LayerUI;
            }
            // Second pass shifts each enabled component so the lowest becomes 0.
            foreach (Transform tran in effectTrans)
            {
                ParticleSystem parSys = tran.GetComponent<ParticleSystem>();
                if (parSys != null)
                {
                    Renderer rend = parSys.GetComponent<Renderer>();

                    if (rend.enabled == true)
                    {
                        int sortingOrder = rend.sortingOrder;
                        rend.sortingOrder = sortingOrder - maxSortingOrder;
                        continue;
                    }
                }
                Canvas canvas = tran.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled == true)
                {
                    int sortingOrder = canvas.sortingOrder;
                    canvas.sortingOrder = sortingOrder - maxSortingOrder;
                    continue;
                }

                MeshRenderer meshRender = tran.GetComponent<MeshRenderer>();
                if (meshRender != null && meshRender.enabled == true)
                {
                    int sortingOrder = meshRender.sortingOrder;
                    meshRender.sortingOrder = sortingOrder - maxSortingOrder;
                    continue;
                }

                SkinnedMeshRenderer skinnedMeshRender = tran.GetComponent<SkinnedMeshRenderer>();
                if (skinnedMeshRender != null && skinnedMeshRender.enabled == true)
                {
                    int sortingOrder = skinnedMeshRender.sortingOrder;
                    skinnedMeshRender.sortingOrder = sortingOrder - maxSortingOrder;
                }
            }
            // Third pass lifts everything by 10; Renderer covers particle, mesh and skinned
            // renderers alike.
            foreach (Transform tran in effectTrans)
            {
                Renderer rend = tran.GetComponent<Renderer>();
                if (rend != null && rend.enabled == true)
                {
                    rend.sortingOrder += 10;
                    continue;
                }
                Canvas canvas = tran.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled == true)
                {
                    canvas.sortingOrder += 10;
                    continue;
                }
            }
        }

        /// <summary>
        /// Shows or hides the rocket standby only on a change of state, adding 1 or −1 to the
        /// playing-effect count so the effect camera follows. Themed resources play the animator
        /// start state and, if isPlayHuoJianVoice allows, the voice; otherwise the legacy clip
        /// plays.
        /// </summary>
        public void SetRocketStandBy(bool isShow)
        {
            string aniName = Singleton<ThemeMgr>.Instance.GetPathByName("rocketReady");
            if (bbEffectDict.ContainsKey(aniName))
            {
                GameObject obj = bbEffectDict[aniName];
                // Repeated calls with the same state do nothing, which keeps the +1 and −1
                // balanced.
                if (obj != null && obj.activeSelf != isShow)
                {
                    obj.SetActive(isShow);
                    if (isShow)
                    {
                        EventCenter.Instance.SendEvent(EventCenterType.TableAddPlayingEffectCount, 1);
                        if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                        {
                            obj.GetComponent<Animator>().Play("DDZ_RocketEffect_start", 0, 0f);
                            if (isPlayHuoJianVoice) { SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha1")); }
                        }
                        else
                        {
                            Animation rocketAnim = obj.GetComponent<Animation>();
                            if (rocketAnim != null)
                            {
                                rocketAnim.clip = rocketAnim.GetClip("DDZ_Rocket_3");
                                rocketAnim.Play();
                            }
                        }
                    }
                    else
                    {
                        EventCenter.Instance.SendEvent(EventCenterType.TableAddPlayingEffectCount, -1);
                    }
                }
            }
        }

        //循环动画特效播放方式
        public System.Collections.IEnumerator LoadEffectFromPool(string name, float time = 3f, Transform parentTrans = null, float delay = 0,
            Vector3 localPosition = default, bool isLast = false, bool isfanzhuan = false, int cardNum = 0, int bombType = 0)
        {
            // A request for an effect already showing hides it and ends, so a second call acts as
            // a toggle. Otherwise: set fixed durations for some prefabs, place it, wait delay,
            // choose clips, flip if asked, show it for time seconds while counted in
            // playingEffectCount, then hide it.
            if (bbEffectDict.ContainsKey(name))
            {
                GameObject obj = bbEffectDict[name];
                if (obj.activeSelf)
                {
                    obj.SetActive(false);
                    yield break;
                }
                else
                {
                    // Fixed display times override the time argument for these prefabs.
                    if (name.Contains("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab")) { time = 2.7f; }
                    else if (name.Contains("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab")) { time = 2.5f; }
                    else if (name.Contains("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab")) { time = 2.4f; }
                    else if (name.Contains("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab")) { time = 3f; }
                    else if (name.Contains("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab")) { time = 2.85f; }
                    Transform tran = obj.transform;
                    //设置父级
                    if (parentTrans != null)
                    {
                        // Parenting to parentTrans sets the local position there, and reparenting
                        // to the pool keeps the world position, so the effect appears at that spot
                        // while staying in the pool.
                        tran.SetParent(parentTrans);
                        tran.localPosition = localPosition;
                        tran.SetParent(effectPoolTrans);
                    }
                    //设置顶层
                    if (isLast) { tran.SetAsLastSibling(); }
                    //延时
                    yield return new WaitForSeconds(delay);
                    //播放动画
                    if (name == "ZhadanEff/BombBlast.prefab")//根据参数播放之前帧动画
                    {
                        // cardNum 0 selects zhadanBlast1, any other value zhadanBlast.
                        var ob = obj.GetComponent<Animation>();
                        if (cardNum == 0)
                        {
                            ob.clip = ob.GetClip("zhadanBlast1");
                        }
                        else
                        {
                            ob.clip = ob.GetClip("zhadanBlast");
                        }
                    }
                    string aniName = this.CheckIsUnityAni(name);
                    // A non-empty state name exists only for the four lianzha prefabs.
                    if (aniName != "")
                    {
                        var animator = obj.GetComponent<Animator>();
                        if (animator != null)
                        {
                            animator.Play(aniName);
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("no ani");
                        }
                    }
                    //翻转处理
                    if (isfanzhuan) { tran.localScale = new Vector3(-1, 1, 1); }
                    else { tran.localScale = new Vector3(Mathf.Abs(tran.localScale.x), tran.localScale.y, tran.localScale.z); }
                    playingEffectCount += 1;
                    //显示
                    obj.SetActive(true);
                    DealSkeletonGraphicAndAnimation(obj);
                    //缓存时间
                    yield return new WaitForSeconds(time);
                    // Counted before showing and uncounted after the wait, keeping the effect
                    // camera on for the display time.
                    playingEffectCount -= 1;
                    //隐藏
                    obj.SetActive(false);
                }
            }
            else
            {
                UnityEngine.Debug.LogError("no effect!");
            }
        }

        //播放跟随主题动画播放方式
        public void PlayAnimatorTheme(string name, string aniName, Transform tran, bool isfanzhuan = false, Vector3 offset = default)
        {
            // Shows a pooled effect and restarts aniName if its controller has a clip with that
            // name. The offset is added to the current local position rather than set, and
            // flipping sets the x scale to −1; LoadEffectFromPool restores a positive x scale when
            // it next plays that object.
            if (string.IsNullOrEmpty(name) || tran == null) { return; }
            if (bbEffectDict.ContainsKey(name))
            {
                GameObject obj = bbEffectDict[name];
                obj.SetActive(true);
                Animator animator = obj.GetComponent<Animator>();
                foreach (AnimationClip clip in animator.runtimeAnimatorController.animationClips)
                {
                    if (clip.name == aniName)
                    {
                        animator.Play(aniName, 0, 0f);
                        break;
                    }
                }
                {
                    var rt = obj.GetComponent<RectTransform>();
                    if (rt) { rt.localPosition += offset; }
                    if (isfanzhuan) { obj.transform.localScale = new Vector3(-1, 1, 1); }
                }
            }
        }

        /// <summary>
        /// Starts Spine animations on the object and all its children, for SkeletonGraphic and
        /// SkeletonAnimation alike.
        /// </summary>
        private void DealSkeletonGraphicAndAnimation(GameObject obj)
        {
            if (obj == null)
            {
                return;
            }
            DealSkeletonGraphic(obj.GetComponent<SkeletonGraphic>());
            SkeletonGraphic[] childs = obj.GetComponentsInChildren<SkeletonGraphic>(true);
            for (int i = 0; i < childs.Length; i++)
            {
                DealSkeletonGraphic(childs[i]);
            }

            DealSkeletonAnimation(obj.GetComponent<SkeletonAnimation>());
            SkeletonAnimation[] childsAni = obj.GetComponentsInChildren<SkeletonAnimation>(true);
            for (int i = 0; i < childsAni.Length; i++)
            {
                DealSkeletonAnimation(childsAni[i]);
            }
        }

        /// <summary>
        /// A skeleton with one animation plays it once. Otherwise the first two animations are
        /// checked and the first whose name contains pad (on pad screens) or lacks it (elsewhere)
        /// plays once. Example: [normal, pad] on a pad screen plays the second.
        /// </summary>
        private void DealSkeletonGraphic(SkeletonGraphic skeleton)
        {
            if (skeleton == null)
            {
                return;
            }

            string aniName = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
            if (skeleton != null)
            {
                var aniNames = skeleton.SkeletonData.Animations.Items;
                if (aniNames.Length == 1)
                {
                    skeleton.AnimationState.SetAnimation(0, aniNames[0], false);
                    return;
                }

                for (int i = 0; i < 2; i++)
                {
                    aniName = aniNames[i].Name.Contains("pad") ? "pad_ani" : "normal_ani";

                    string a = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
                    if (aniName.Equals(a))
                    {
                        skeleton.AnimationState.SetAnimation(0, aniNames[i], false);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same choice as DealSkeletonGraphic, but every animation is checked; with exactly one,
        /// that one plays.
        /// </summary>
        private void DealSkeletonAnimation(SkeletonAnimation skeleto)
        {
            if (skeleto == null)
            {
                return;
            }

            if (skeleto != null)
            {
                string aniName = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
                var aniNames = skeleto.skeleton.Data.Animations;
                if (aniNames.Count == 1)
                {
                    string name = "";
                    foreach (var item in aniNames)
                    {
                        name = item.Name;
                    }
                    skeleto.AnimationState.SetAnimation(0, name, false);
                    return;
                }

                foreach (Spine.Animation item in aniNames)
                {
                    aniName = item.Name.Contains("pad") ? "pad_ani" : "normal_ani";

                    string a = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
                    if (aniName.Equals(a))
                    {
                        skeleto.AnimationState.SetAnimation(0, item.Name, false);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Maps four lianzha prefab paths to Animator state names, using the ipad variant on pad
        /// screens; any other path gives an empty string.
        /// </summary>
        public string CheckIsUnityAni(string name)
        {
            string aniName = "";
            if (name.Equals("DDZ_xiyou_2lianzha/DDZ_xiyou_2lianzha.prefab", StringComparison.Ordinal))
            {
                aniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_2lianzha_ani_ipad" : "DDZ_xiyou_2lianzha_ani";
            }
            else if (name.Equals("DDZ_xiyou_3lianzha/DDZ_xiyou_3lianzha.prefab", StringComparison.Ordinal))
            {
                aniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_3lianzha_ipad" : "DDZ_xiyou_3lianzha";
            }
            else if (name.Equals("DDZ_xiyou_4lianzha/DDZ_xiyou_4lianzha.prefab", StringComparison.Ordinal))
            {
                aniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_4lianzha_ipad" : "DDZ_xiyou_4lianzha";
            }
            else if (name.Equals("DDZ_xiyou_5lianzha/DDZ_xiyou_5lianzha.prefab", StringComparison.Ordinal))
            {
                aniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_5lianzha_ipad" : "DDZ_xiyou_5lianzha";
            }
            return aniName;
        }

        private void ShowAtmosphere(GameObject ptrans, int bombType = 0)
        {
            if (bombType == 0)
            {
                return;
            }
            string atmosphereAniName = "";
            if (bombType == 4)//狼墩
            {
                atmosphereAniName = "DDZ_bigbang_effect_fenwei_lang_Animation";
            }
            else if (bombType == 9)//虎墩
            {
                atmosphereAniName = "DDZ_bigbang_effect_fenwei_baihu_Animation";
            }
            else if (bombType == 15)//凤墩
            {
                atmosphereAniName = "DDZ_bigbang_effect_fenwei_fenghuang_Animation";
            }
            else if (bombType == 18)//龙墩
            {
                atmosphereAniName = "DDZ_bigbang_effect_fenwei_long_Animation";
            }
            if (!string.IsNullOrEmpty(atmosphereAniName))
            {
                Animator anim = ptrans.GetComponent<Animator>();
                if (anim != null)
                {
                    anim.Play(atmosphereAniName);
                }
            }
        }

        /// <summary>
        /// Recomputes bomb groups from mycards, clears the group marker and gray state on active
        /// cards, then marks the first active card of each group with its number of whole sets of
        /// four. Example: a group of 8 shows 2, a group of 5 shows 1. With two or more cards
        /// counted by GetBigJokerNum, the first active card numbered 53 shows that count.
        /// </summary>
        private void ResetLianZhaCards(Transform ptrans)
        {
            this.mycardZhaDict = DDZWuWangZhaCardHelper.CheckBomb(this.mycards);
            JDCardEndgameClickable jdCardEG;
            for (int i = 0; i < ptrans.childCount; i++)
            {
                if (ptrans.GetChild(i).gameObject.activeSelf)
                {
                    jdCardEG = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                    jdCardEG.SetLanZhaShow(false);
                    jdCardEG.SetCardGray(false);
                }
            }
            for (int k = 0; k < this.mycardZhaDict.Count; k++)
            {
                List<int> value = this.mycardZhaDict[k];
                for (int j = 0; j < ptrans.childCount; j++)
                {
                    jdCardEG = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                    if (jdCardEG.gameObject.activeSelf && value[0] == jdCardEG.cardnum)
                    {
                        jdCardEG.SetLanZhaShow(true);
                        // Math.Floor of Count / 4 gives the whole sets of four.
                        jdCardEG.SetZhaText((int)Math.Floor(value.Count / 4f));
                        break;
                    }
                }
            }
            int king = DDZWuWangZhaCardHelper.GetBigJokerNum(this.mycards);
            if (king >= 2)
            {
                for (int j = 0; j < ptrans.childCount; j++)
                {
                    jdCardEG = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                    if (jdCardEG.gameObject.activeSelf && jdCardEG.cardnum == 53)
                    {
                        jdCardEG.SetLanZhaShow(true);
                        jdCardEG.SetWangZhaText(king);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Draws a blinking frame around each bomb group, except on defending-anchor tables. Width
        /// spans first to last card plus one cell when the group ends the hand, else (cell width +
        /// spacing) × group size, plus 22; the frame starts half a cell plus 5 left of the first
        /// card. Example: cell 166, spacing −110, a 4-card group in mid-hand: 56 × 4 + 22 = 246. A
        /// group running past the last child stops the method.
        /// </summary>
        private void SetZhaSelectFrame(Transform cardsTran, Transform ptrans)
        {
            if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo != null)
            {
                return;
            }

            for (int i = 0; i < myBombSelectFrameTran.childCount; i++)
            {
                Destroy(myBombSelectFrameTran.GetChild(i).gameObject);
            }

            JDCardEndgameClickable jdCardEG;

            // Cell and spacing come from the grid so the frame matches the current layout.
            Vector2 rect = cardsTran.GetComponent<GridLayoutGroup>().cellSize;
            var spacing = cardsTran.GetComponent<GridLayoutGroup>().spacing;
            float childWidth = rect.x;
            // Frames are 30 units taller than a card.
            float childHeight = rect.y + 30;

            float sginglewidth = childWidth + spacing.x;
            int myCardNums = 0;
            // Counts active cards to know whether a group ends the hand.
            for (int k = 0; k < cardsTran.childCount; k++)
            {
                jdCardEG = cardsTran.GetChild(k).GetComponent<JDCardEndgameClickable>();
                if (jdCardEG.gameObject.activeSelf)
                {
                    myCardNums++;
                }
            }


            foreach (List<int> value in this.mycardZhaDict)
            {
                for (int j = 0; j < cardsTran.childCount; j++)
                {
                    jdCardEG = cardsTran.GetChild(j).GetComponent<JDCardEndgameClickable>();
                    if (jdCardEG.gameObject.activeSelf && value[0] == jdCardEG.cardnum)
                    {
                        // Example: a 4-card group starting at child 10 ends at child 13.
                        int endIndex = j + value.Count - 1;
                        if (endIndex >= cardsTran.childCount)
                        {
                            return;
                        }
                        Transform item = cardsTran.GetChild(endIndex);
                        Vector3 p1 = cardsTran.GetChild(j).localPosition;
                        Vector3 p2 = item.localPosition;
                        // Card positions of cardsTran are used directly as local positions in the
                        // frame container.
                        Transform frameTran = Instantiate(mySelectFrameTran, ptrans);
                        float childShowWidth = p2.x - p1.x + childWidth;

                        if (endIndex != myCardNums - 1)
                        {
                            childShowWidth = sginglewidth * value.Count;
                        }
                        childShowWidth += 22;
                        frameTran.GetComponent<RectTransform>().sizeDelta = new Vector2(childShowWidth, childHeight);
                        frameTran.localPosition = new Vector3(p1.x - childWidth / 2 - 5, p1.y, p1.z);
                        frameTran.gameObject.SetActive(true);

                        Image img = frameTran.GetComponent<Image>();
                        img.color = new Color(img.color.r, img.color.g, img.color.b, 0);
                        // Six half-second yoyo loops fade in and out, ending transparent after 3
                        // s, then the frame destroys itself.
                        DOTweenModuleUI.DOColor(img, new Color(img.color.r, img.color.g, img.color.b, 1), 0.5f).SetLoops(6, LoopType.Yoyo).OnComplete(() =>
                        {
                            Destroy(frameTran.gameObject);
                        });
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the target-task button when a task exists: adds UITargetTaskBtnView if the node
        /// has no children, otherwise refreshes the existing view; hides the node when there is no
        /// task.
        /// </summary>
        public void CheckShowTargetTask()
        {
            var targetTaskMgr = Singleton<TargetTaskMgr>.Instance;
            if (targetTaskMgr.CheckHaveTargetTask())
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

        /// <summary>
        /// Applies nonzero ranks to the left or right head by matching user ids; this seat's entry
        /// is not applied here.
        /// </summary>
        public void UpdateSystemComRank()
        {
            if (MonoSingleton<WuWangZhaManager>.Instance.videoRankData != null)
            {
                foreach (var item in MonoSingleton<WuWangZhaManager>.Instance.videoRankData.tableRanks)
                {
                    if (item.ranks != 0)
                    {
                        if (item.userId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId].uid)
                        {
                            leftPlayerHead.UpdateSystemComRank(item.ranks);
                        }
                        else if (item.userId == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId].uid)
                        {
                            rightPlayerHead.UpdateSystemComRank(item.ranks);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Requires videoRankData, which table_info clears until rank data arrives again.
        /// </summary>
        public void SendSystemComInfo()
        {
            Singleton<SystemCompetitionMgr>.Instance.SendReqGetPreComDetails(MonoSingleton<WuWangZhaManager>.Instance.videoRankData.matchId);
        }
    }
}
