/*
 * Runs one four-seat card table view by draining a queue of server messages held in the
 * DarkCardManager singleton. Each frame Update hands at most one message to HandleMessage, and
 * only while the canNext gate is open; handlers then drive the per-seat operators, head views, the
 * out-card clock and the timed animations. Coroutines and DOTween sequences time the round intro,
 * the deal, the reveal and the battle settlement. Several of them close canNext while they run, so
 * the next message waits until they reopen it. Seat ids, seat dictionaries and round data live in
 * DarkCardManager, and handlers both read and write them. initView must build the prefabs, heads
 * and operators before any handler runs, and LoadRes must finish before Update starts draining the
 * queue; effects are pooled by path under EffectPool.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DDZ.Table;
using Spine.Unity;
using TMPro;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

namespace DDZ.UI
{
    public partial class GuideUITableDarkCard : UITableBaseView
    {
        /// <summary>
        /// Created on TipParent in initView after ClearTable; it is used later for table-state
        /// changes such as CloseJieSuan and OnStartAnotherGame.
        /// </summary>
        private DarkCardTipComponent darkCardTipComponent;
        /// <summary>
        /// Gives the round slot positions that the round-intro nodes fly to, and shows or hides the
        /// round, charge-icon and red-point UI.
        /// </summary>
        private DarkCardTopComponent darkCardTopComponent;
        private DarkCardBottomComponent darkCardBottomComponent;
        /// <summary>
        /// Parent of every pooled effect instance from LoadEffect and LoadBigEffect. ShowEffect and
        /// ShowBigEffect return an effect here after placing it at another transform's position.
        /// </summary>
        private Transform effectPoolTrans;
        /// <summary>
        /// Container for card-type effects created by the operators. ClearCardTypeEffect destroys
        /// all its children. It stays null until initView finds it after its own ClearTable call,
        /// so that first clear returns early.
        /// </summary>
        private Transform cardTypeEffTrans;
        /// <summary>
        /// Shared by this view and the battle code. initView points its _guideUITableDarkCard at
        /// this view and clears _uiTableDarkCard, so the controller reports back to this table.
        /// </summary>
        private DarkCardTableFxCtrl _tableFxCtrl;
        
        /// <summary>
        /// Reactivated on every table_info message, after InitGuide has first activated it.
        /// </summary>
        private GuideUIComment guideUIComment;
        private GuideEvent guideEvent;
        private Button btnGuideClick;
        
        private GameObject targetTask;
        private GameObject _effectCameraObj; //特效专用摄像机
        private Camera _effectCamera; //特效专用摄像机
        private int _playingEffectCount = 0; //播放中的特效数
        private int playingEffectCount //当前特效状态
        {
            // Each change goes through the setter below, so the effect camera follows the count;
            // code should not write _playingEffectCount directly.
            get => _playingEffectCount;
            set
            {
                _playingEffectCount = value; 
                if (_effectCamera)
                {
                    // Below quality 2 the camera is on only while at least one effect plays, e.g.
                    // count 1 turns it on and back to 0 turns it off. At quality 2 or above it
                    // stays off whatever the count. Nothing happens until LoadRes has created the
                    // camera.
                    if (MonoSingleton<UISettingMgr>.Instance.Quality < 2)
                        _effectCamera.enabled = _playingEffectCount != 0;
                    else
                        _effectCamera.enabled = false;
                }
            }
        } 

        /// <summary>
        /// Handles of the four staggered deal coroutines started by Receive_MatchSuccess, one per
        /// seat in my, right, opposite, left order.
        /// </summary>
        private Coroutine _renderingCoroutineMy = null;
        private Coroutine _renderingCoroutineRight = null;
        private Coroutine _renderingCoroutineUp = null;
        private Coroutine _renderingCoroutineLeft = null;
        
        /// <summary>
        /// Assigned by InitHeadInfo from fixed child paths; the four heads are matched to seats
        /// through the seat ids held in DarkCardManager.
        /// </summary>
        public DarkCardHeadPlayerInfo oppositePlayerHead;
        public DarkCardHeadPlayerInfo leftPlayerHead;
        public DarkCardHeadPlayerInfo rightPlayerHead;
        public DarkCardHeadPlayerInfo myPlayerHead;

        private Transform targetTaskNode;
        /// <summary>
        /// Set only at the end of LoadRes; until then Update does not call HandleMessage, so queued
        /// messages wait for the effect camera and post-process prefab to load.
        /// </summary>
        private bool isinitfinsh = false;
        private bool tuoguan = false;
        /// <summary>
        /// Gate for HandleMessage. table_info, dc_round_start and dc_player_game_win close it.
        /// TableinfoHandler, ChongLian, RoundStartHandler and GameWinHandler reopen it once their
        /// work or timing is done.
        /// </summary>
        private bool canNext = false;
        /// <summary>
        /// Set true on each dc_round_start and false after the first battle result of that round,
        /// so the bomb / no-bomb tip plays once per round.
        /// </summary>
        private bool canShowBattleAni = true;
        /// <summary>
        /// Reset to true on table_info and false on dc_player_game_win; ShowTargetTask checks it
        /// before showing a reward popup.
        /// </summary>
        private bool shouldShowTargetTask = true;

        /// <summary>
        /// The reveal and battle coroutines are kept so dc_round_end can stop them if they are
        /// still running when the round ends.
        /// </summary>
        private Coroutine liangpaiCoroutine;
        private Coroutine battleCoroutine;

        /// <summary>
        /// Added to the Player0..Player3 children by InitOperator; the prefabs they use must
        /// already be found by InitCardPrefabs.
        /// </summary>
        public DarkCardMyOperator myOperator;
        public DarkCardLeftOperator leftOperator;
        public DarkCardRightOperator rightOperator;
        public DarkCardOppositeOperator oppositeOperator;

        private bool isGameStartImg1Show;
        public bool btnLockStatus;

        /// <summary>
        /// Routes a score fly to the operator whose seat id matches. A seat id that matches none of
        /// the four does nothing. isMax is passed through unchanged; battle settlement feeds it the
        /// loser's reachLimit.
        /// </summary>
        public void FlyScore(int seatId, long num, int isMax)
        {
            if (seatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
            {
                myOperator.FlyScore(num, isMax);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                rightOperator.FlyScore(num, isMax);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
            {
                oppositeOperator.FlyScore(num, isMax);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                leftOperator.FlyScore(num, isMax);
            }
        }

        public override void OnAddListener()
        {
            // Each Register here has a matching Unregister in OnRemoveListener. An event added
            // here must be removed there too, or the callback stays registered on the shared
            // EventCenter after the view goes away.
            base.OnAddListener();

            // Events 1100 and 1310 are registered by bare number, the rest by UIEventType
            // constants.
            EventCenter.Instance.Register(1100, UpdateMyChipInfo);
            EventCenter.Instance.Register(1310, Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(UIEventType.DarkCard_UPDATE_TUOGUAN, SetTuoGuanObj);
            EventCenter.Instance.Register(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
            EventCenter.Instance.Register(UIEventType.UI_CHENGHAO_ADD_BLOOM, AddPlayingEffectCount);
            EventCenter.Instance.Register(UIEventType.UI_TARGET_TASK_RECEIVE, ShowTargetTask);
            EventCenter.Instance.Register(UIEventType.DarkCard_Enter_Quene, OnEnterQuene);
            EventCenter.Instance.Register(UIEventType.UI_CLICK_TABLE_BG, OnClickTableBg);
            EventCenter.Instance.Register(UIEventType.DarkCard_AnotherGame, OnStartAnotherGame);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            // effectDict is static and shared by every instance of this class, so nulling it here
            // drops the cache for all of them. Load callbacks still in flight see null and then
            // neither add nor show their effect.
            effectDict = null;
            bigEffDict = null;
            
            EventCenter.Instance.Unregister(1100, UpdateMyChipInfo);
            EventCenter.Instance.Unregister(1310, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(UIEventType.DarkCard_UPDATE_TUOGUAN, SetTuoGuanObj);
            EventCenter.Instance.Unregister(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
            EventCenter.Instance.Unregister(UIEventType.UI_CHENGHAO_ADD_BLOOM, AddPlayingEffectCount);
            EventCenter.Instance.Unregister(UIEventType.UI_TARGET_TASK_RECEIVE, ShowTargetTask);
            EventCenter.Instance.Unregister(UIEventType.DarkCard_Enter_Quene, OnEnterQuene);
            EventCenter.Instance.Unregister(UIEventType.UI_CLICK_TABLE_BG, OnClickTableBg);
            EventCenter.Instance.Unregister(UIEventType.DarkCard_AnotherGame, OnStartAnotherGame);
        }

        public void AddPlayingEffectCount(int count)
        {
            // Lets other code, through UI_CHENGHAO_ADD_BLOOM, add to or subtract from the effect
            // count and so toggle the effect camera through the property setter.
            playingEffectCount += count;
        }

        private void UpdateMyChipInfo()
        {
            // In replay the head's coin value is not replaced from the user's own data.
            if(MonoSingleton<ReplayManager>.Instance.isReplay)
                return;

            // The head shows the sum of table chips and the account chip balance.
            long totalChips = UserData.Instance.tableChip + UserData.Instance.chip;
            myPlayerHead.ResetPlayerTCoin(totalChips, true);
        }

        private void Reconnect2Lobby_Handler()
        {
            // The lobby opens only while a table is loaded in DarkCardManager; before any
            // table_info the event is ignored.
            if (MonoSingleton<DarkCardManager>.Instance.tableInfo == null)
                return;
            
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }

        /// <summary>
        /// Value RevertCameraSize restores. It is not the size read before ChangeCameraSize, so the
        /// canvas camera is expected to start at 5.
        /// </summary>
        private float defaultSize = 5;

        private void ChangeCameraSize()
        {
            // For screens narrower than the fixed ratio 1.7765957, the orthographic size is scaled
            // up by standarSize/radio so the layout keeps its width. Example: a 4:3 screen gives
            // radio 1.3333, and size 5 becomes 5 / (1.3333 / 1.7766) ≈ 6.66. Wider screens keep
            // the size as is. The current size is divided, not the default, so each call must be
            // paired with RevertCameraSize (OnEnable and OnDisable do this).
            float standarSize = 1.7765957f;
            Camera camera = transform.parent.GetComponent<Canvas>().worldCamera;
            float cameraScize = camera.orthographicSize;
            float radio = Screen.width * 1f / Screen.height;
            if (radio < standarSize)
            {
                cameraScize = cameraScize / (radio / standarSize);
            }
            camera.orthographicSize = cameraScize;
        }

        private void RevertCameraSize()
        {
            Camera camera = transform.parent.GetComponent<Canvas>().worldCamera;
            camera.orthographicSize = defaultSize;
        }

        private IEnumerator LoadRes()
        {
            // Both prefabs are loaded in sequence under the Camera child. Each yield waits for its
            // CoLoadAsync to finish before the next load starts.
            Transform cameraTrans = transform.Find("Camera");
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(
                "UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), pref =>
                {
                    _effectCameraObj = Instantiate(pref as GameObject, cameraTrans);
                    _effectCamera = _effectCameraObj.GetComponent<Camera>();
                    // Assigning through the property runs the setter once, so the new camera
                    // starts in the state its quality rule gives for zero effects.
                    playingEffectCount = 0;
                    // The effect camera is placed at the UI camera's position so effects line up
                    // with the UI.
                    _effectCameraObj.transform.position =
                        MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
                });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(
                "EffPref/common/XLPostProcess.prefab", typeof(GameObject), pref =>
                {
                    var go =Instantiate(pref as GameObject,cameraTrans);
                });
            // Both flags are set together, so message handling starts only after the two loads
            // complete.
            isinitfinsh = true;
            canNext = true;
        }

        #region round animation
        private Transform kaijuTrans;
        private Text kaijuRoundTxt;

        private Transform baseScoreBg;
        private Text baseScoreTxt;

        private void InitKaijuAnimation()
        {
            // kaijudonghua is the round-intro node; shuzi holds the round number, and benlundifen
            // with its score text sits under root.
            kaijuTrans = transform.Find("kaijudonghua");
            kaijuRoundTxt = kaijuTrans.Find("shuzi").GetComponent<Text>();
            baseScoreBg = kaijuTrans.Find("root/benlundifen");
            baseScoreTxt = kaijuTrans.Find("root/benlundifen/score/baseScore").GetComponent<Text>();
            
            // The node starts hidden; PlayKaijuAnimation is what shows it.
            HideKaijuNode();
        }
        
        private void HideKaijuNode()
        {
            GameObjectEx.SetActiveEx(kaijuTrans.gameObject, false);
        }
        
        /// <summary>
        /// Two DOTween sequences run side by side. The first waits 1.23 s, moves the node in 0.2 s
        /// to the round slot, hides it, flashes the round slot, and clears the slot 0.2 s later.
        /// The second shows the base-rate node at 1.23 s and hides it at 2.5 s. RoundStartHandler
        /// waits 1.6 s, or 2.8 s when baseRate &gt; 1, before dealing, which covers the 2.5 s
        /// base-rate display.
        /// </summary>
        private void PlayKaijuAnimation(int round, int baseRate)
        {
            SoundMgr.Instance.PlayVoice("darkcard_round_battle");

            // The embedded base-score background is hidden; the separate difen node from
            // PlayDifenAnimation shows the rate instead.
            GameObjectEx.SetActiveEx(baseScoreBg.gameObject, false);

            kaijuRoundTxt.text = string.Format("{0}", round);
            // Resetting to local zero first matters because the last run left the node at the
            // round slot position.
            kaijuTrans.localPosition = Vector3.zero;
            GameObjectEx.SetActiveEx(kaijuTrans.gameObject, true);
            
            // The result is passed to DOMove, so it is used as a world position.
            Vector3 posInTopParent = darkCardTopComponent.GetRoundInfoPos(round);
            
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(1.23f);
            sequence.Append(kaijuTrans.DOMove(posInTopParent, 0.2f));
            sequence.AppendCallback( ()=>
            {
                HideKaijuNode();
            });
            sequence.AppendCallback(() =>
            {
                darkCardTopComponent.ShowRoundAni(round);
            });
            sequence.AppendInterval(0.2f);
            sequence.AppendCallback(() =>
            {
                darkCardTopComponent.HideAllRoundAni();
            });
            
            Sequence sequence2 = DOTween.Sequence();
            sequence2.AppendInterval(1.23f);
            sequence2.AppendCallback(() =>
            {
                PlayDifenAnimation(baseRate);
            });
            sequence2.AppendInterval(1.27f);
            sequence2.AppendCallback(() =>
            {
                HideDifenNode();
            });
        }
        
        private Transform juezhanTrans;
        
        private Transform juezhanBaseScoreBg;
        private Text juezhanBaseScoreTxt;

        /// <summary>
        /// Same layout as the round intro but for the last round; only its base-score background
        /// and text are looked up, not a round number.
        /// </summary>
        private void InitJuezhanAnimation()
        {
            juezhanTrans = transform.Find("juezhandonghua");
            juezhanBaseScoreBg= transform.Find("juezhandonghua/root/wenzi/benlundifen");
            juezhanBaseScoreTxt= transform.Find("juezhandonghua/root/wenzi/benlundifen/score/baseScore").GetComponent<Text>();
            HideJuezhanNode();
        }
        
        private void HideJuezhanNode()
        {
            GameObjectEx.SetActiveEx(juezhanTrans.gameObject, false);
        }
        
        /// <summary>
        /// Same two-sequence timeline as PlayKaijuAnimation with a 1.53 s lead instead of 1.23 s.
        /// The slot flight starts at 1.53 s, and the base-rate node shows at 1.53 s and hides at
        /// 2.8 s. RoundStartHandler waits 1.9 s, or 3.1 s with a base rate above 1.
        /// </summary>
        private void PlayJuezhanAnimation(int round, int baseRate)
        {
            SoundMgr.Instance.PlayVoice("darkcard_final_battle");
            
            // The round number is not written for this node; only position and visibility are
            // reset.
            GameObjectEx.SetActiveEx(juezhanBaseScoreBg.gameObject, false);
            juezhanTrans.localPosition = Vector3.zero;
            GameObjectEx.SetActiveEx(juezhanTrans.gameObject, true);
            
            Vector3 posInTopParent = darkCardTopComponent.GetRoundInfoPos(round);

            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(1.53f);
            sequence.Append(juezhanTrans.DOMove(posInTopParent, 0.2f));
            sequence.AppendCallback( ()=>
            {
                HideJuezhanNode();
            });
            sequence.AppendCallback(() =>
            {
                darkCardTopComponent.ShowRoundAni(round);
            });
            sequence.AppendInterval(0.2f);
            sequence.AppendCallback(() =>
            {
                darkCardTopComponent.HideAllRoundAni();
            });
            
            Sequence sequence2 = DOTween.Sequence();
            sequence2.AppendInterval(1.53f);
            sequence2.AppendCallback(() =>
            {
                PlayDifenAnimation(baseRate);
            });
            sequence2.AppendInterval(1.27f);
            sequence2.AppendCallback(() =>
            {
                HideDifenNode();
            });
        }
        #endregion

        #region difen animation
        private Transform difenTrans;
        private Text difenRateTxt;

        private void InitDifenAnimation()
        {
            // The x{rate} text sits at a fixed path under the difendonghua node.
            difenTrans = transform.Find("difendonghua");
            difenRateTxt = difenTrans.Find("root/zi/zi_02/rate").GetComponent<Text>();
            HideDifenNode();
        }
        
        private void HideDifenNode()
        {
            GameObjectEx.SetActiveEx(difenTrans.gameObject, false);
        }
        
        private void PlayDifenAnimation(int baseRate)
        {
            // Rates of 1 or less show nothing, e.g. 1 is skipped and 3 shows "x3". The delayed
            // HideDifenNode still runs harmlessly.
            if (baseRate <= 1)
            {
                return;
            }
            
            // The node is switched off and on again, so one that is already visible is re-enabled
            // at local zero with the new text.
            GameObjectEx.SetActiveEx(difenTrans.gameObject, false);
            difenRateTxt.text = string.Format("x{0}", baseRate);
            difenTrans.localPosition = Vector3.zero;
            GameObjectEx.SetActiveEx(difenTrans.gameObject, true);
        }
        #endregion
        
        #region card prefab
        
        public GameObject tempCardPrefab;
        public GameObject tempOutCardPrefab;
        public GameObject tempSamllCardPrefab;
        /// <summary>
        /// The three templates are taken from scene children, not loaded. InitOperator hands them
        /// to each operator, so this must run first, as initView does.
        /// </summary>
        public void InitCardPrefabs()
        {
            tempCardPrefab = transform.Find("DarkCardPrefab").gameObject;
            tempOutCardPrefab = transform.Find("DarkCardOutPrefab").gameObject;
            tempSamllCardPrefab = transform.Find("DarkCardSmallPrefab").gameObject;
        }
        #endregion
        
        #region 牌桌信息
        private Text roomDesc;
        private Text roomRuleDesc;

        private void InitRoomDesc()
        {
            roomDesc = transform.Find("RoomDesc").GetComponent<Text>();
            roomRuleDesc = transform.Find("RoomRuleDesc").GetComponent<Text>();
            // Both texts start empty until UpdateRoomDesc fills them on table_info.
            roomDesc.text = null;
            roomRuleDesc.text = null;
        }
        
        /// <summary>
        /// Builds the description from RoomMgr's current room, e.g. name plus "  封顶 " plus the
        /// formatted win-coin limit plus "金币". The rule text has its newlines replaced by spaces so
        /// it fits on one line.
        /// </summary>
        public void UpdateRoomDesc()
        {
            if (roomDesc != null)
            {
                GameObjectEx.SetActiveEx(roomDesc.gameObject, true);
                RoomInfo roomInfo = RoomMgr.Instance.curRoomInfo;
                string desc = roomInfo.name + "  封顶 " +
                              GameCommon.ConvertLongNum2DisplayStrStore(roomInfo.winCoinLimit) + "金币";
                roomDesc.text = desc;
            }
            
            if (roomRuleDesc != null)
            {
                GameObjectEx.SetActiveEx(roomRuleDesc.gameObject, true);
                // specialRules must be non-null here, because Replace is called on it directly.
                string strRule = RoomMgr.Instance.curRoomInfo.specialRules.Replace("\n", " ");
                roomRuleDesc.text = strRule;
            }
        }
        #endregion
        
        #region 对战结束动画
        private Transform battleBombTipTrans;
        private Transform battleNoBombTipTrans;
        
        private void InitBattleBombTipAnimation()
        {
            // One node for rounds that had a bomb and one for rounds that did not;
            // PlayBattleBombTipAnimation shows exactly one of them.
            battleBombTipTrans = transform.Find("battleBombTipAni");
            battleNoBombTipTrans = transform.Find("battleNoBombTipAni");
            HideBattleBombTipNode();
        }
        
        private void HideBattleBombTipNode()
        {
            GameObjectEx.SetActiveEx(battleBombTipTrans.gameObject, false);
            GameObjectEx.SetActiveEx(battleNoBombTipTrans.gameObject, false);
        }
        
        private void PlayBattleBombTipAnimation()
        {
            // hasBombInRound is set by LiangCardHander when a revealed play's type contains
            // "zhadan".
            if (MonoSingleton<DarkCardManager>.Instance.hasBombInRound)
            {
                GameObjectEx.SetActiveEx(battleBombTipTrans.gameObject, true);
            }
            else
            { 
                GameObjectEx.SetActiveEx(battleNoBombTipTrans.gameObject, true);
            }
            
            SoundMgr.Instance.PlayVoice("dardcard_start_settle");
        }
        
        Transform battleZhadanTrans;
        Transform battleSandaiTrans;
        Transform battleDuiziTrans;
        Transform battleDanpaiTrans;
        
        private void InitBattleAnimation()
        {
            // Four group nodes; PlayBattleAnimation shows at most one of them.
            battleZhadanTrans = transform.Find("battleZhadanAni");
            battleSandaiTrans = transform.Find("battleSandaiAni");
            battleDuiziTrans = transform.Find("battleDuiziAni");
            battleDanpaiTrans = transform.Find("battleDanpaiAni");
            HideBattleNode();
        }
        
        private void HideBattleNode()
        {
            GameObjectEx.SetActiveEx(battleZhadanTrans.gameObject, false);
            GameObjectEx.SetActiveEx(battleSandaiTrans.gameObject, false);
            GameObjectEx.SetActiveEx(battleDuiziTrans.gameObject, false);
            GameObjectEx.SetActiveEx(battleDanpaiTrans.gameObject, false);
        }

        private void PlayBattleAnimation(string cardType)
        {
            // The card type is first reduced to its group string; each node is active only if the
            // group equals its name. A group matching none of the four shows nothing, but the
            // sound still plays.
            string battleStr = DarkCardHelper.GetCardTypeStrByGroup(cardType);
            GameObjectEx.SetActiveEx(battleZhadanTrans.gameObject, battleStr == "zhadan");
            GameObjectEx.SetActiveEx(battleSandaiTrans.gameObject, battleStr == "sandai");
            GameObjectEx.SetActiveEx(battleDuiziTrans.gameObject, battleStr == "duizi");
            GameObjectEx.SetActiveEx(battleDanpaiTrans.gameObject, battleStr == "danpai");
            
            SoundMgr.Instance.PlayVoice("darkcard_card_type_battle");
        }
        #endregion
        
        #region 开始对战
        Transform startBattleTrans;
        
        private void InitStartBattleAnimation()
        {
            // Shown by LiangCardHander for 1 s before the reveals start.
            startBattleTrans = transform.Find("startBattleAni");
            HideStartBattleNode();
        }
        
        private void HideStartBattleNode()
        {
            GameObjectEx.SetActiveEx(startBattleTrans.gameObject, false);
        }
        
        private void PlayStartBattleAnimation()
        {
            GameObjectEx.SetActiveEx(startBattleTrans.gameObject, true);
            SoundMgr.Instance.PlayVoice("darkcard_start_battle");
            
            // A second voice line is chosen from the user's sex and played after the fixed sound.
            string startBattleVoice = TableVoiceHelper.DarkCardStartBattleAudio(UserData.Instance.sex);
            SoundMgr.Instance.PlayVoice(startBattleVoice);
        }
        #endregion
        
        #region 出牌时间
        /// <summary>
        /// QUICountdown that shows the out-card phase; it is hidden by scaling, not by
        /// deactivation.
        /// </summary>
        private QUICountdown outCardClock;

        public void InitOutCardClock()
        {
            outCardClock = transform.Find("outCardClock").GetComponent<QUICountdown>();
            // Set up once here with the left label "出牌阶段"; each later Play only supplies a time.
            outCardClock.InitUI("", "", 3);
            outCardClock.SetLeftAndRightStr("出牌阶段", "", "0");
            StopOutCardClock();
        }
        
        public void StopOutCardClock()
        {
            // Hiding first and stopping second leaves the clock both invisible and idle;
            // StopOutCardClock is also the completion callback of Play.
            HideOutCardClock();
            outCardClock.Stop();
        }

        public void PlayOutCardClock(int opTime)
        {
            // Counts opTime seconds in SS format; when it finishes it calls StopOutCardClock,
            // which hides it again.
            outCardClock.Play(opTime, CountdownFormat.SS, -1,
                delegate(object obj) { StopOutCardClock(); });
        }
        
        public void ShowOutCardClock()
        {
            // Scale one and zero are used instead of SetActive, so the countdown component stays
            // enabled while hidden.
            outCardClock.transform.localScale = Vector3.one;
        }
      
        public void HideOutCardClock()
        {
            outCardClock.transform.localScale = Vector3.zero;
        }
        #endregion
        
        #region 总牌
        private DarkCardDeck darkCardDeck;
        public void InitCardDeck()
        {
            // TryAddComponent reuses an existing DarkCardDeck component; the deck starts hidden
            // until a deal begins.
            darkCardDeck = transform.Find("cardDeck").gameObject.TryAddComponent<DarkCardDeck>();
            darkCardDeck.Init();
            HideCardDeck();
        }

        public void HideCardDeck()
        {
            darkCardDeck.Hide();
        }

        public void ShowCardDeck()
        {
            darkCardDeck.Show();
        }

        /// <summary>
        /// The optional callback is passed straight to the deck's animation. ClearTableByRoundEnd
        /// uses it to clear hands once the deck has grown.
        /// </summary>
        public void ShowCardDeckBigByAni(System.Action callback = null)
        {
            darkCardDeck.ShowBigByAni(callback);
        }

        public void ShowCardDeckNormalByAni(System.Action callback = null)
        {
            darkCardDeck.ShowNormalByAni(callback);
        }

        #endregion
        
        #region guide
        private void InitGuide()
        {
            // The guide overlay is shown at once; guideEvent is taken from its
            // CircleNode/CircleMask child.
            guideUIComment = transform.Find("GuideUIComment").gameObject.TryAddComponent<GuideUIComment>();
            GameObjectEx.SetActiveEx(guideUIComment.gameObject,true);
            guideEvent = guideUIComment.transform.Find("CircleNode/CircleMask").GetComponent<GuideEvent>();
            
        }
        #endregion
        
        #region 发牌动画
        public void Receive_MatchSuccess()
        {
            // The deck is shown before the deal so cards appear to come from it.
            ShowCardDeck();
            // Deals start 0.05 s apart in my, right, opposite, left order: 0.2, 0.25, 0.3 and 0.35
            // s.
            _renderingCoroutineMy = StartCoroutine(myOperator.StartDealCardsOnStart(0.2f));
            _renderingCoroutineRight = StartCoroutine(rightOperator.StartDealCardsOnStart(0.25f));
            _renderingCoroutineUp = StartCoroutine(oppositeOperator.StartDealCardsOnStart(0.3f));
            _renderingCoroutineLeft = StartCoroutine(leftOperator.StartDealCardsOnStart(0.35f));
            
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CHAT_BTN_SHOW);
        }

        /// <summary>
        /// 根据刚发的牌更新提示
        /// </summary>
        public void DealCardTips()
        {
            // Builds hint data for my new hand from the round-start data stored by DealRoundStart.
            // Nothing happens if the dictionary is null.
            var roundStartCardsDic = MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic;
            if (roundStartCardsDic == null)
                return;
            
            // If my seat has no start-of-round data, or an explicit null entry, no tips are built.
            DarkCardSeatInfo myRoundStartCards;
            roundStartCardsDic.TryGetValue(MonoSingleton<DarkCardManager>.Instance.mySeatId, out myRoundStartCards);
            if (myRoundStartCards == null)
                return;

            // The new hand is last round's remaining cards plus this round's fill cards, e.g. [5,
            // 9] and [2] give [5, 9, 2], sorted by real value before the hints are built.
            var myOldHandCards = myRoundStartCards.lastRoundCards;
            var fillCards = myRoundStartCards.fillCards;
            List<int> myHandCards = myOldHandCards.Concat(fillCards).ToList();
            myHandCards.Sort(DarkCardHelper.CompareByRealVal);
            DarkCardHelper.Tips(myHandCards);
        }
        #endregion

        #region copy

        private Transform[] _fourPlayerTrans = new Transform[4];

        /// <summary>
        /// 初始化操作层级
        /// </summary>
        public void InitOperator()
        {
            // Looks up Player0..Player3. Index 0 is my seat, 1 right, 2 opposite, 3 left; the
            // order is fixed and must match the scene children.
            for (int i = 0; i < 4; i++)
            {
                _fourPlayerTrans[i] = transform.Find(string.Format("Player{0}", i));
            }
            
            // AddComponent, not TryAddComponent, so calling InitOperator twice would put a second
            // operator on each player node. initView calls it once.
            myOperator = _fourPlayerTrans[0].gameObject.AddComponent<DarkCardMyOperator>();
            myOperator.InitCardPrefab(tempCardPrefab, tempOutCardPrefab, tempSamllCardPrefab);
            // Each operator keeps a reference back to this view through guideDarkCardTable.
            myOperator.guideDarkCardTable = this;
            
            rightOperator = _fourPlayerTrans[1].gameObject.AddComponent<DarkCardRightOperator>();
            rightOperator.InitCardPrefab(tempCardPrefab, tempOutCardPrefab, tempSamllCardPrefab);
            rightOperator.guideDarkCardTable = this;
            
            oppositeOperator = _fourPlayerTrans[2].gameObject.AddComponent<DarkCardOppositeOperator>();
            oppositeOperator.InitCardPrefab(tempCardPrefab, tempOutCardPrefab, tempSamllCardPrefab);
            oppositeOperator.guideDarkCardTable = this;
            
            leftOperator = _fourPlayerTrans[3].gameObject.AddComponent<DarkCardLeftOperator>();
            leftOperator.InitCardPrefab(tempCardPrefab, tempOutCardPrefab, tempSamllCardPrefab);
            leftOperator.guideDarkCardTable = this;
        }

        private void ClearHeadState()
        {
            // My head stays visible; only the three other heads are hidden until table data shows
            // them.
            GameObjectEx.SetActiveEx(oppositePlayerHead.gameObject, false);
            GameObjectEx.SetActiveEx(leftPlayerHead.gameObject, false);
            GameObjectEx.SetActiveEx(rightPlayerHead.gameObject, false);

            // The AI badge and honor designation are cleared on all four heads, including mine.
            myPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
            oppositePlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            myPlayerHead.ClearHonorDesignation();
            oppositePlayerHead.ClearHonorDesignation();
            leftPlayerHead.ClearHonorDesignation();
            rightPlayerHead.ClearHonorDesignation();
        }

        /// <summary>
        /// 人物头像信息
        /// </summary>
        public void InitHeadInfo()
        {
            // The other three heads share one prefab under their own parent; my head is found
            // under BottomParent.
            oppositePlayerHead = transform.Find("OtherHeadParent/UpPlayer/TableHeadOtherPlayer").gameObject.AddComponent<DarkCardHeadPlayerInfo>();
            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<DarkCardHeadPlayerInfo>();
            rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.AddComponent<DarkCardHeadPlayerInfo>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<DarkCardHeadPlayerInfo>();

            // Init runs on all four heads before ClearHeadState, which already calls methods on
            // them.
            myPlayerHead.Init();
            leftPlayerHead.Init();
            rightPlayerHead.Init();
            oppositePlayerHead.Init();
            
            ClearHeadState();
            
            // My head decoration is applied once here and again whenever
            // UI_DECORATION_REFRESH_SCENE_SWITCH fires.
            myPlayerHead.UpdateMyPlayerDecoratin();
        }

        private void SetTuoGuanObj(object isTuoGuan)
        {
            // The event payload must be a boxed bool, because it is cast directly. This only sends
            // the request; the local state changes when the server answers with dc_robot.
            MonoSingleton<DarkCardManager>.Instance.SendTuoGuan((bool)isTuoGuan);
        }

        public void SetTuoGuan(bool isTuoGuan)
        {
            // The manager flag is stored first and then read back for the button and my head, so
            // all three agree. tuoGuanObj and myPlayerHead use ?. so calls made before init do not
            // throw.
            MonoSingleton<DarkCardManager>.Instance.isTuoGuan = isTuoGuan;
            tuoGuanObj?.SetActive(MonoSingleton<DarkCardManager>.Instance.isTuoGuan);
            myPlayerHead?.ChangeAiHeadShow(MonoSingleton<DarkCardManager>.Instance.isTuoGuan);
        }

        /// <summary>
        /// Applies a server-reported state to the seat that owns it. Only my seat also updates the
        /// manager flag and the on-table button; other seats show just the AI badge on their head.
        /// </summary>
        private void SetTuoGuan(bool isTuoGuan,int seatId)
        {
            if (seatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
            {
                MonoSingleton<DarkCardManager>.Instance.isTuoGuan = isTuoGuan;
                tuoGuanObj.SetActive(isTuoGuan);
                myPlayerHead.ChangeAiHeadShow(isTuoGuan);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                rightPlayerHead.ChangeAiHeadShow(isTuoGuan);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.ChangeAiHeadShow(isTuoGuan);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                leftPlayerHead.ChangeAiHeadShow(isTuoGuan);
            }
        }
        
        private GameObject tuoGuanObj;
        private UIButtonScale tuoGuanBtn;
        public void InitTuoGuan()
        {
            // The button starts hidden and shows only when SetTuoGuan turns the state on.
            tuoGuanObj = transform.Find("btn_TuoGuan").gameObject;
            tuoGuanBtn = tuoGuanObj.GetComponent<UIButtonScale>();
            GameObjectEx.SetActiveEx(tuoGuanObj, false);
            GameCommon.RegisterButtonClickEvent(tuoGuanBtn, (Button btn) =>
            {
                // Clicking records an analytics event, clears the state locally at once, and then
                // tells the server.
                string[] config = new string[] { "card1", "table", "card2", "quxiaotuoguan" };
                GAManager.Instance.track(GAManager.EventType.game, "darkCardTableClick", config);
                SetTuoGuan(false);
                MonoSingleton<DarkCardManager>.Instance.SendTuoGuan(false);
            });
        }
        
        private Transform myTableHeadParent;
        public override void initView()
        {
            // Sets up this table scene. It unregisters the message handlers of the other game
            // managers so only DarkCardManager receives table messages, starts loading assets, and
            // builds every child component in a fixed order. innerTable is reset to 0 here and set
            // to 1 on table_info.
            MonoSingleton<DarkCardManager>.Instance.inTable = true;
            
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
            FriendTableManager.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
            MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
            // DarkCardManager is registered after the others are unregistered; the later
            // UNRegisterMsg on LWDManager does not touch it.
            MonoSingleton<DarkCardManager>.Instance.RegisterMsg(null);
            
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<ScenesMgr>.Instance.EnterTable();
            MonoSingleton<DarkCardManager>.Instance.innerTable = 0;
            MonoSingleton<LWDManager>.Instance.UNRegisterMsg();

            // GetOrAddComponent keeps an existing controller if one is present on this object.
            _tableFxCtrl = CommonTools.GetOrAddComponent<DarkCardTableFxCtrl>(transform.gameObject);
            _tableFxCtrl._uiTableDarkCard = null;
            _tableFxCtrl._guideUITableDarkCard = this;

            // The target-task prefab loads asynchronously; targetTask stays null until the
            // callback runs, which is why its users check for null.
            StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(
                Singleton<TargetTaskMgr>.Instance.targetTaskPrefab, typeof(GameObject), obj =>
                {
                    targetTask = Instantiate((GameObject)obj, transform.Find("TopParent").transform);
                    RectTransform rectTransform = targetTask.transform as RectTransform;
                    // With both anchors at (1,1) the prefab pins to its parent's top-right corner;
                    // the anchored position places it 200 units left and 45 down from that corner.
                    rectTransform.anchorMin = Vector2.one;
                    rectTransform.anchorMax = Vector2.one;
                    rectTransform.anchoredPosition = new Vector2(-200, -45f);
                    GameObjectEx.SetActiveEx(targetTask, false);
                }, true)
            );

            myTableHeadParent = GameCommon.IsWideScreen() ? transform.Find("BottomParent/MyPlayerWideScreen") : transform.Find("BottomParent/MyPlayerNormalScreen");
            
            StartCoroutine(LoadRes());
            StartCoroutine(MonoSingleton<DDZTableCardEff>.Instance.LoadRes());
            // The guide key is written as 1 and saved to disk as soon as this view opens.
            PlayerPrefs.SetInt("DARK_CARD_GUIDE", 1);
            PlayerPrefs.Save();

            sendCardCenter = transform.Find("sendCardNode");

            // Order matters. Prefabs come before operators, which receive them; heads and
            // operators come before ClearTable, which calls methods on both.
            InitCardPrefabs();
            InitRoomDesc();
            InitHeadInfo();
            InitOperator();
            InitCardDeck();
            InitTuoGuan();
            InitCostPanel();
            InitTargetTask();

            InitKaijuAnimation();
            InitJuezhanAnimation();
            InitDifenAnimation();
            InitBattleBombTipAnimation();
            InitBattleAnimation();
            InitStartBattleAnimation();
            InitOutCardClock();
            InitGuide();
            InitTestBtn();

            // ClearTable also resets DarkCardManager's info and closes open windows. It runs
            // before cardTypeEffTrans is found below, so its card-type clear does nothing this
            // time.
            ClearTable();
            MonoSingleton<DDZGlobleFunc>.Instance.ShowLogoImage(transform.Find("logo").gameObject);
            
            darkCardTipComponent = transform.Find("TipParent").gameObject.TryAddComponent<DarkCardTipComponent>();
            darkCardTopComponent = transform.Find("TopParent").gameObject.TryAddComponent<DarkCardTopComponent>();
            darkCardBottomComponent = transform.Find("BottomParent").gameObject.TryAddComponent<DarkCardBottomComponent>();
            effectPoolTrans = transform.Find("EffectPool");
            cardTypeEffTrans = transform.Find("CardTypeEff");

            // The top and bottom components are initialised after they are created and before
            // ShowMyHead and the chat button call into them.
            darkCardTopComponent.Init();
            darkCardBottomComponent.Init();
            ShowMyHead();
            darkCardBottomComponent.SetChatButton(false);

            // The magic-expression component gets the send and receive points of all four heads in
            // my, left, right, opposite order, so the heads must already be initialised.
            transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>().Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos, oppositePlayerHead.magicSendPos,
                myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos, rightPlayerHead.magicGetPos, oppositePlayerHead.magicGetPos);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            AnchorCompetitionMgr.Instance.SendReqRefrashAnchorTableInfo();
            NewYearCompetitionMgr.Instance.SendReqRefrashNewYearTableInfo();
        }

        private void InitTestBtn()
        {
            // The test button is always hidden when the view is built.
            GameObjectEx.SetActiveEx(transform.Find("TestBtn").GetComponent<Button>().gameObject, false);
        }

        Transform tiaofu;
        Text costText;
        Text bigWinFeeText;
        
        private void InitCostPanel()
        {
            // The fee panel reads HallInfo's fake table info. A room fee above 0 shows the panel,
            // and the big-win fee text appears only when that fee is also above 0. A missing room
            // list or a fee of 0 or less hides the panel and logs an error.
            tiaofu = transform.Find("TiaoFu");
            costText = tiaofu.Find("Text").GetComponent<Text>();
            bigWinFeeText = tiaofu.Find("BigWinFee").GetComponent<Text>();
            RoomList roomList = HallInfo.Instance.roomList;
            if (roomList != null)
            {
                FakeTableInfo fti = roomList.fakeTableInfo;
                if (fti != null && fti.roomFee > 0)
                {
                    ShowCostPanel(fti.roomFee);
                    if (fti.bigWinFee > 0)
                    {
                        bigWinFeeText.text = GameCommon.ConvertLongNum2DisplayStrNew(fti.bigWinFee);
                        GameObjectEx.SetActiveEx(bigWinFeeText.gameObject, true);
                    }
                    else
                    {
                        GameObjectEx.SetActiveEx(bigWinFeeText.gameObject, false);
                    }
                }
                else
                {
                    CloseCostPanel();
                    Debug.LogError("roomFee error");
                }
            }
            else
            {
                CloseCostPanel();
                Debug.LogError("roomList error");
            }
        }

        /// <summary>
        /// The panel is hidden by scale, not deactivation, and the call does nothing before
        /// InitCostPanel has found it.
        /// </summary>
        private void CloseCostPanel()
        {
            if (tiaofu != null)
                tiaofu.localScale = Vector3.zero;
        }

        /// <summary>
        /// Shows the panel with the fee formatted by ConvertLongNum2DisplayStrNew.
        /// </summary>
        private void ShowCostPanel(long num)
        {
            if (tiaofu != null)
            {
                tiaofu.localScale = Vector3.one;
                costText.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            }
        }

        private void CloseJieSuan()
        {
            // Moves the tip component back to its TableInit state.
            darkCardTipComponent.UpdateState((int) DarkCardStatus.TableInit);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // A UIViewResize component is added each time the view becomes enabled.
            this.gameObject.AddComponent<UIViewResize>();
            // moveX is this view's left offset. TiaoFu is placed at x = moveX, and EffectPool and
            // juezhandonghua are widened by moveX on each side. Example: moveX 40 gives offsetMin
            // (-40, 0) and offsetMax (40, 0), stretching both nodes 40 units past each edge.
            float moveX = ((RectTransform)transform).GetComponent<RectTransform>().offsetMin.x;
            ((RectTransform)transform.Find("TiaoFu")).GetComponent<RectTransform>().anchoredPosition =
                new Vector2(moveX, 145);
            ((RectTransform)transform.Find("bottom_back")).GetComponent<RectTransform>().sizeDelta =
                new Vector2(Screen.width, 62);
            ((RectTransform)transform.Find("EffectPool")).GetComponent<RectTransform>().offsetMin =
                new Vector2(-moveX, 0);
            ((RectTransform)transform.Find("EffectPool")).GetComponent<RectTransform>().offsetMax =
                new Vector2(moveX, 0);
            ((RectTransform)transform.Find("juezhandonghua")).GetComponent<RectTransform>().offsetMin =
                new Vector2(-moveX, 0);
            ((RectTransform)transform.Find("juezhandonghua")).GetComponent<RectTransform>().offsetMax =
                new Vector2(moveX, 0);
            // Must be paired with RevertCameraSize in OnDisable, because ChangeCameraSize scales
            // the current size rather than a fixed one.
            ChangeCameraSize();
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
            // Marks the play mode on TableManager before any table message is handled.
            MonoSingleton<TableManager>.Instance.CurPlayMode = "dark_cards";

            // A matching radar window opens only when the manager holds a result with a streamer
            // id above 0.
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }
            if (Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo != null && Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo.miss)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
            }
            // The miss info is cleared after its check, so the miss radar opens once per miss.
            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;
             if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null && Singleton<DefendingAnchorMgr>.Instance._supeiResult.isDefending == 1)
             {
                 MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingRadarView>();
             }
            UpdateDecoratin();

            // The reward popup is hidden on each enable until a reward event shows it.
            if (targetTask != null)
                GameObjectEx.SetActiveEx(targetTask, false);
        }


        Transform sendCardCenter;

        protected override void OnDisable()
        {
            base.OnDisable();
            // Undoes what the table set up: defending-anchor data is cleared, the camera size is
            // restored, hall music plays, and DarkCardManager stops receiving messages.
            MonoSingleton<LobbyMgr>.Instance.defendingAnchorInfo = null;
            Singleton<DefendingAnchorMgr>.Instance.Clear();
            RevertCameraSize();
            SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);
            MonoSingleton<DarkCardManager>.Instance.UNRegisterMsg();
            // UI_TABLE_ENTER_SCENE is sent on leaving, after this manager is unregistered.
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ENTER_SCENE);
            QSequenceMgr.Instance.OnDestroy();
            // inTable drops back to false, mirroring initView setting it true.
            MonoSingleton<DarkCardManager>.Instance.inTable = false;
            NewYearCompetitionMgr.Instance.DistoryTableClearnData();
            AnchorCompetitionMgr.Instance.DistoryTableClearnData();
        }

        /// <summary>
        /// Cache of pooled big-effect controllers keyed by resource path with ordinal comparison;
        /// it is per instance and nulled by OnRemoveListener.
        /// </summary>
        private Dictionary<string, DDZDarkCardEffCtrl> bigEffDict = null;
        public void LoadBigEffect(string resPath, float time = 4f, Transform parentTrans = null, float delay = 0f, Vector3 localPosition = default, string roleId = "")
        {
            GameCommon.ColorDebug("kestrel say LoadBigEffect resPath："+resPath);
            // Shows a pooled big effect, loading and pooling it on first use. A cached path shows
            // at once. Otherwise the prefab loads asynchronously, is instantiated inactive under
            // EffectPool with a DDZDarkCardEffCtrl, cached, and then shown.
            if (bigEffDict == null)
            {
                bigEffDict = new Dictionary<string, DDZDarkCardEffCtrl>(System.StringComparer.Ordinal);
            }

            if (bigEffDict.ContainsKey(resPath))
            {
                GameCommon.ColorDebug("kestrel say LoadBigEffect contain resPath：");
                StartCoroutine(ShowBigEffect(resPath, time, parentTrans, delay, localPosition, roleId));
            }

            else
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPath, typeof(GameObject), (Object go) =>
                {
                    GameCommon.ColorDebug("kestrel say LoadBigEffect 1");
                    // The callback checks the pool still exists and the key is not yet cached. If
                    // two loads of the same uncached path overlap, only the first instantiates and
                    // shows; the later callback finds the key and does nothing.
                    if (effectPoolTrans != null && go != null && bigEffDict != null && !bigEffDict.ContainsKey(resPath))
                    {
                        GameCommon.ColorDebug("kestrel say LoadBigEffect 2");
                        GameObject eff = Instantiate(go as GameObject, effectPoolTrans);
                        
                        DDZDarkCardEffCtrl script = eff.TryAddComponent<DDZDarkCardEffCtrl>();
                        GameObjectEx.SetActiveEx(eff, false);
                        
                        if (bigEffDict != null)
                        {
                            bigEffDict.Add(resPath, script);
                        }

                        StartCoroutine(ShowBigEffect(resPath, time, parentTrans, delay, localPosition, roleId));
                    }
                }, false, false);
        }

        /// <summary>
        /// Static cache of pooled plain effects keyed by name, shared by every instance of this
        /// view.
        /// </summary>
        private static Dictionary<string, GameObject> effectDict;

        public void LoadEffect(string name, float time = 4f, Transform parentTrans = null, float delay = 0f, Vector3 localPosition = default, string roleId = "")
        {
            // Same flow as LoadBigEffect but with plain GameObjects and LoadEff. A cached name
            // starts ShowEffect at once; otherwise the load callback instantiates it inactive
            // under EffectPool, caches it and shows it.
            if (effectDict == null)
            {
                effectDict = new Dictionary<string, GameObject>();
            }

            if (effectDict.ContainsKey(name))
            {
                StartCoroutine(ShowEffect(name, time, parentTrans, delay, localPosition, roleId));
            }

            else
                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(name, (go) =>
                {
                    // The instance is cached only if the pool and cache still exist and no earlier
                    // load added this name.
                    if (effectPoolTrans != null && go != null && effectDict != null && !effectDict.ContainsKey(name))
                    {
                        GameObject eff = Instantiate(go, effectPoolTrans);
                        eff.SetActive(false);
                        if (effectDict != null)
                        {
                            effectDict.Add(name, eff);
                        }

                        StartCoroutine(ShowEffect(name, time, parentTrans, delay, localPosition, roleId));
                    }
                }, false, false, false);
        }

        public IEnumerator ShowBigEffect(string respath,float time = 4f, Transform parentTrans = null, float delay = 0f, Vector3 localPosition = default, string roleId = "")
        {
            // Plays a cached big effect for time seconds after delay seconds. A missing path only
            // logs an error.
            if (bigEffDict != null && bigEffDict.ContainsKey(respath))
            {
                var obj = bigEffDict[respath];
                
                // An effect that is still visible is turned off for one frame so the new play
                // starts from an inactive state.
                if (obj.isActiveAndEnabled)
                {
                    GameObjectEx.SetActiveEx(obj.gameObject, false);
                    yield return 0;
                }

                Transform eft = obj.transform;
                // Parenting to parentTrans, setting localPosition, then returning to the pool
                // keeps the world position that SetParent preserves by default. The effect ends up
                // at localPosition relative to parentTrans while staying a child of EffectPool.
                if (parentTrans != null)
                {
                    eft.SetParent(parentTrans);
                    eft.localPosition = localPosition;
                    eft.SetParent(effectPoolTrans);
                }

                yield return new WaitForSeconds(delay);
                // The count goes up only after the delay and down when time has passed, so the
                // effect camera is on only while the effect is visible.
                playingEffectCount++;
                GameObjectEx.SetActiveEx(obj.gameObject,true);
                
                obj.Play();
                yield return new WaitForSeconds(time);
                playingEffectCount--;
                GameObjectEx.SetActiveEx(obj.gameObject,false);
            }
            else
            {
                Debug.LogError("no effect!");
            }
        }
        
        public IEnumerator ShowEffect(string name, float time = 4f, Transform parentTrans = null, float delay = 0f, Vector3 localPosition = default, string roleId = "")
        {
            // Same as ShowBigEffect for plain pooled effects, with two extra steps once visible:
            // an optional Animator state and the Spine animation choice.
            if (effectDict != null && effectDict.ContainsKey(name))
            {
                GameObject eft = effectDict[name];
                if (eft.activeSelf)
                {
                    eft.SetActive(false);
                    yield return 0;
                }

                Transform obj = eft.transform;
                if (parentTrans != null)
                {
                    obj.SetParent(parentTrans);
                    obj.localPosition = localPosition;
                    obj.SetParent(effectPoolTrans);
                }

                yield return new WaitForSeconds(delay);
                string flag;
                playingEffectCount++;
                eft.SetActive(true);
                // An Animator state is played only when CheckIsUnityAni returns a non-empty state
                // name; a missing Animator then only logs.
                flag = CheckIsUnityAni(name);
                if (flag != "")
                {
                    Animator aniController = eft.GetComponent<Animator>();
                    if(aniController !=  null)
                        aniController.Play(flag);
                    else
                        Debug.LogError("no ani");
                }

                // Starts a one-shot Spine animation on the root and on every child skeleton,
                // picking pad or normal variants.
                DealSkeletonGraphicAndAnimation(eft);

                yield return new WaitForSeconds(time);
                playingEffectCount--;
                eft.SetActive(false);
            }
            else
            {
                Debug.LogError("no effect!");
            }
        }

        private void DealSkeletonGraphicAndAnimation(GameObject obj)
        {
            // Handles both Spine component kinds: SkeletonGraphic for UI and SkeletonAnimation for
            // world objects. The child lookups include inactive children.
            if (obj == null)
            {
                return;
            }
            DealSkeletonGraphic(obj.GetComponent<SkeletonGraphic>());
            var skeleletonGraphicArray = obj.GetComponentsInChildren<SkeletonGraphic>(true);
            for (int i = 0; i < skeleletonGraphicArray.Length; i++)
            {
                DealSkeletonGraphic(skeleletonGraphicArray[i]);
            }

            DealSkeletonAnimation(obj.GetComponent<SkeletonAnimation>());
            var skeleletonAnimationArray = obj.GetComponentsInChildren<SkeletonAnimation>(true);
            for (int i = 0; i < skeleletonAnimationArray.Length; i++)
            {
                DealSkeletonAnimation(skeleletonAnimationArray[i]);
            }
        }
        
        private void DealSkeletonGraphic(SkeletonGraphic skeleton)
        {
            if (skeleton == null)
            {
                return;
            }
            // pad_ani is chosen on pad screens and normal_ani elsewhere; an animation counts as
            // pad when its name contains "pad".
            var aniType = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
            if (skeleton != null)
            {
                Spine.Animation[] items = skeleton.SkeletonData.Animations.Items;
                // A skeleton with one animation plays it whatever its name.
                if (items.Length == 1)
                {
                    skeleton.AnimationState.SetAnimation(0, items[0], false);
                }
                else
                {
                    // With several animations, only the first two are checked. The first whose pad
                    // or normal kind matches the screen plays, e.g. ["idle", "idle_pad"] on a pad
                    // screen plays index 1. If neither matches, nothing is set.
                    for (int i = 0; i < 2; i++)
                    {
                        var type = "";
                        if (items[i].Name.Contains("pad"))
                            type = "pad_ani";
                        else
                            type = "normal_ani";
                        if (type.Equals(aniType))
                        {
                            skeleton.AnimationState.SetAnimation(0, items[i], false);
                            return;
                        }
                    }
                }
            }
        }
        
        private void DealSkeletonAnimation(SkeletonAnimation skeAni)
        {
            // Same rule as DealSkeletonGraphic, except that all animations are scanned, and a
            // single animation is played by name.
            if (skeAni == null)
            {
                return;
            }

            if (skeAni != null)
            {
                var aniType = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
                Spine.ExposedList<Spine.Animation> items = skeAni.skeleton.Data.Animations;
                if (items.Count == 1)
                {
                    string aniName = "";
                    // With exactly one entry, the loop just reads that one name.
                    foreach (var ani in items)
                    {
                        aniName = ani.Name;
                    }
                    skeAni.AnimationState.SetAnimation(0, aniName, false);
                }
                else
                {
                    // The first animation whose kind matches the screen type plays once on track
                    // 0, and the scan stops there.
                    foreach (var it in items)
                    {
                        var type = "";
                        if (it.Name.Contains("pad"))
                            type = "pad_ani";
                        else
                            type = "normal_ani";
                        if (type.Equals(aniType))
                        {
                            skeAni.AnimationState.SetAnimation(0, it.Name, false);
                            return;
                        }
                    }
                }
            }
        }
        
        public string CheckIsUnityAni(string name)
        {
            // Returns an empty string for every name.
            return "";
        }
        #endregion
        
        #region 接收消息

        public void HandleMessage()
        {
            // Handles at most one queued message per call, and only while canNext is open. Message
            // and state queues are dequeued together, so they must stay the same length. Handlers
            // that return early on a null result have still used up their message.
            if (MonoSingleton<DarkCardManager>.Instance.actionList.Count > 0 && canNext)
            {
                TMsgBody bodyMsg = MonoSingleton<DarkCardManager>.Instance.actionList.Dequeue();
                string requestName = bodyMsg.Name;
                string responseName = bodyMsg.ActionName;
                // A state entry of 1 marks the message for the isBackgroundMsg path, which applies
                // final chips at once and skips the fly animations in BattleResultHandler.
                bool isBackgroundMsg = MonoSingleton<DarkCardManager>.Instance.actionListState.Dequeue() == 1;
                
                // While the state is on, my action buttons are turned off before each message,
                // whatever its kind.
                if (MonoSingleton<DarkCardManager>.Instance.isTuoGuan)
                {
                    myOperator.SetButtonState(false, 20);
                }
                
                if (requestName.Equals("table_info"))
                {
                    // A table_info message rebuilds the whole table. The gate closes, the table is
                    // cleared, seat dictionaries and my seat are derived from the table info,
                    // heads and operators are bound to seats, and then the reconnect or fresh path
                    // reopens the gate.
                    GameObjectEx.SetActiveEx(guideUIComment.gameObject,true);
                    canNext = false;
                    ClearTable();
                    
                    MonoSingleton<DarkCardManager>.Instance.inQuene = false;
                    MonoSingleton<DarkCardManager>.Instance.innerTable = 1;
                    XLManager.Instance.inGame = true;
                    shouldShowTargetTask = true;
                    darkCardTopComponent.ShowSharkChargeIcon();
                    CloseCostPanel();
                    MonoSingleton<DarkCardManager>.Instance.videoRankData = null; 
                    
                    // The payload cast assumes registerObj is a TableInfoPackage; any other type
                    // gives null and a NullReferenceException on .result.
                    TableInfo tableInfo = (bodyMsg.registerObj as TableInfoPackage).result;
                    MonoSingleton<DarkCardManager>.Instance.tableInfo = tableInfo;
                    NewYearCompetitionMgr.Instance.curRoomId =tableInfo.roomId;
                    MonoSingleton<RoomMgr>.Instance.curRoomId = tableInfo.roomId;
                    darkCardTopComponent.InitRoundInfo(tableInfo.totalRound); 
                    darkCardBottomComponent.SetChatButton(true);
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHANGE_TABLE_BG_TEMP, tableInfo.tableKindId);
                    EventCenter.Instance.SendEvent(UIEventType.DarkCard_UpdateBackState, 0);
                    
                    // Both dictionaries are rebuilt from scratch. Seats map 1..4 to seat data, and
                    // user ids map back to seat numbers. Dictionary.Add throws if two seats carry
                    // the same uid.
                    MonoSingleton<DarkCardManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                    MonoSingleton<DarkCardManager>.Instance.tableInfo = tableInfo;
                    MonoSingleton<DarkCardManager>.Instance.tableseatDict.Add(1, MonoSingleton<DarkCardManager>.Instance.tableInfo.seat1);
                    MonoSingleton<DarkCardManager>.Instance.tableseatDict.Add(2, MonoSingleton<DarkCardManager>.Instance.tableInfo.seat2);
                    MonoSingleton<DarkCardManager>.Instance.tableseatDict.Add(3, MonoSingleton<DarkCardManager>.Instance.tableInfo.seat3);
                    MonoSingleton<DarkCardManager>.Instance.tableseatDict.Add(4, MonoSingleton<DarkCardManager>.Instance.tableInfo.seat4);
                    MonoSingleton<DarkCardManager>.Instance.tableUserIdDict = new Dictionary<int, int>();
                    MonoSingleton<DarkCardManager>.Instance.tableUserIdDict.Add(MonoSingleton<DarkCardManager>.Instance.tableInfo.seat1.uid, 1);
                    MonoSingleton<DarkCardManager>.Instance.tableUserIdDict.Add(MonoSingleton<DarkCardManager>.Instance.tableInfo.seat2.uid, 2);
                    MonoSingleton<DarkCardManager>.Instance.tableUserIdDict.Add(MonoSingleton<DarkCardManager>.Instance.tableInfo.seat3.uid, 3);
                    MonoSingleton<DarkCardManager>.Instance.tableUserIdDict.Add(MonoSingleton<DarkCardManager>.Instance.tableInfo.seat4.uid, 4);
                    
                    // Seats turn around the table from the viewed player's seat k: right is k+1,
                    // opposite k+2 and left k+3, wrapping 4 to 1. Example: seat 3 gives right 4,
                    // opposite 1, left 2. If viewPlayerId matches no seat, none of the four ids is
                    // assigned here.
                    if (tableInfo.seat1.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<DarkCardManager>.Instance.mySeatId = 1;
                        MonoSingleton<DarkCardManager>.Instance.rightSeatId = 2;
                        MonoSingleton<DarkCardManager>.Instance.oppositeSeatId = 3;
                        MonoSingleton<DarkCardManager>.Instance.leftSeatId = 4;
                    }
                    else if (tableInfo.seat2.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<DarkCardManager>.Instance.mySeatId = 2;
                        MonoSingleton<DarkCardManager>.Instance.rightSeatId = 3;
                        MonoSingleton<DarkCardManager>.Instance.oppositeSeatId = 4;
                        MonoSingleton<DarkCardManager>.Instance.leftSeatId = 1;
                    }
                    else if (tableInfo.seat3.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<DarkCardManager>.Instance.mySeatId = 3;
                        MonoSingleton<DarkCardManager>.Instance.rightSeatId = 4;
                        MonoSingleton<DarkCardManager>.Instance.oppositeSeatId = 1;
                        MonoSingleton<DarkCardManager>.Instance.leftSeatId = 2;
                    }
                    else if (tableInfo.seat4.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<DarkCardManager>.Instance.mySeatId = 4;
                        MonoSingleton<DarkCardManager>.Instance.rightSeatId = 1;
                        MonoSingleton<DarkCardManager>.Instance.oppositeSeatId = 2;
                        MonoSingleton<DarkCardManager>.Instance.leftSeatId = 3;
                    }

                    // Seat data is stored in TableManager under 1001 for mine, 1002 left, 1003
                    // right and 1004 opposite. BattleResultHandler uses the same keys for the gold
                    // fly.
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.mySeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.rightSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1004, MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.oppositeSeatId]);
                    // Event 4206 is sent after all four seats are stored in TableManager.
                    EventCenter.Instance.SendEvent(4206); 
                    myOperator.tableClock.SetDecoration(1001);
                    // The four genders are cached on the manager from the seat data for later
                    // voice choices.
                    MonoSingleton<DarkCardManager>.Instance.myGender = MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.mySeatId].sex;
                    MonoSingleton<DarkCardManager>.Instance.leftGender = MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.leftSeatId].sex;
                    MonoSingleton<DarkCardManager>.Instance.rightGender = MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.rightSeatId].sex;
                    MonoSingleton<DarkCardManager>.Instance.oppositeGender = MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.oppositeSeatId].sex;
                    
                    UpdateRoomDesc();
                    darkCardBottomComponent.UpdateInfoContent(tableInfo.config.roommulti);
                    
                    // Heads and operators are bound to their seat ids before either the reconnect
                    // or the fresh-table path runs, since both read from them.
                    myPlayerHead.SetPlayerDataInfo(MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.mySeatId].uid, MonoSingleton<DarkCardManager>.Instance.mySeatId);
                    leftPlayerHead.SetPlayerDataInfo(MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.leftSeatId].uid, MonoSingleton<DarkCardManager>.Instance.leftSeatId);
                    rightPlayerHead.SetPlayerDataInfo(MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.rightSeatId].uid, MonoSingleton<DarkCardManager>.Instance.rightSeatId);
                    oppositePlayerHead.SetPlayerDataInfo(MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.oppositeSeatId].uid, MonoSingleton<DarkCardManager>.Instance.oppositeSeatId);
                    myOperator.SetPlayerDataInfo(MonoSingleton<DarkCardManager>.Instance.mySeatId);
                    leftOperator.SetPlayerDataInfo(MonoSingleton<DarkCardManager>.Instance.leftSeatId);
                    rightOperator.SetPlayerDataInfo(MonoSingleton<DarkCardManager>.Instance.rightSeatId);
                    oppositeOperator.SetPlayerDataInfo(MonoSingleton<DarkCardManager>.Instance.oppositeSeatId);
                    
                    MonoSingleton<DarkCardManager>.Instance.ccrc = tableInfo.stat.ccrc;
                    // A reconnect rebuilds the state at once in ChongLian, which reopens the gate.
                    // A fresh table waits in TableinfoHandler for the match view first.
                    if (tableInfo.isReconnect)
                    {
                        ChongLian();
                        
                        MonoSingleton<DarkCardManager>.Instance.canTuoGuan = true;
                        MonoSingleton<DarkCardManager>.Instance.canShowJiesuan = true;
                    }
                    else
                    {
                        StartCoroutine(TableinfoHandler(tableInfo));
                    }

                    MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
                }
                else if (requestName.Equals("table_call") && responseName != null)
                {
                    if (responseName.Equals("dc_cards_rate"))
                    {
                        // The rate result is only stored on the manager; no UI changes here.
                        GameCommon.ColorDebug("kestrel say 接收 dc_cards_rate");
                        TableCallCardsRateResult cardsRateResult = (bodyMsg.registerObj as TableCallCardsRatePackage).result;
                        if (cardsRateResult == null)
                        {
                            return;
                        }
                        MonoSingleton<DarkCardManager>.Instance.cardsRateResult = cardsRateResult;
                    }
                    else if (responseName.Equals("dc_round_start"))
                    {
                        // A new round. Battle tips may show again, old card-type effects are
                        // cleared, MyCurState becomes 9, and DealRoundStart closes the gate until
                        // the intro and deal finish.
                        GameCommon.ColorDebug("kestrel say 接收 dc_round_start");
                        TableCallRoundStartResult roundStartResult = (bodyMsg.registerObj as TableCallRoundStartPackage).result;
                        if (roundStartResult == null)
                        {
                            return;
                        }

                        canShowBattleAni = true;

                        ClearCardTypeEffect();
                        MonoSingleton<DarkCardManager>.Instance.MyCurState = 9;
                        darkCardBottomComponent.UpdateInfoContent(roundStartResult.roommulti);
                        DealRoundStart(roundStartResult);
                    }
                    else if (responseName.Equals("dc_start_out_card"))
                    {
                        // The selection phase opens; MyCurState becomes 10, the value
                        // InitCardsByReConnect treats as still choosing.
                        GameCommon.ColorDebug("kestrel say 接收 dc_start_out_card");
                        TableCallDarkCardStartOutCardResult kaiPaiInfo = (bodyMsg.registerObj as TableCallDarkCardStartOutCardPackage).result;
                        if (kaiPaiInfo == null)
                        {
                            return;
                        }

                        MonoSingleton<DarkCardManager>.Instance.MyCurState = 10;
                        DealStartOutCard(kaiPaiInfo);
                    }
                    else if (responseName.Equals("dc_out_card"))
                    {
                        // Only my own play moves MyCurState to 20; other seats' plays leave my
                        // state alone.
                        GameCommon.ColorDebug("kestrel say 接收 dc_out_card");
                        TableCallDarkCardChuPaiResult chuPaiResult = (bodyMsg.registerObj as TableCallDarkCardChuPaiPackage).result;
                        if (chuPaiResult == null)
                        {
                            return;
                        }

                        if (chuPaiResult.seatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
                        {
                            MonoSingleton<DarkCardManager>.Instance.MyCurState = 20;
                        }
                        
                        DealOutCard(chuPaiResult);
                    }
                    else if (responseName.Equals("dc_show_card"))
                    {
                        // The clock stops and the reveal runs as a coroutine. The handle is kept
                        // so dc_round_end can stop it.
                        GameCommon.ColorDebug("kestrel say 接收 dc_show_card");
                        TableCallDarkCardLiangPaiResult liangPaiResult = (bodyMsg.registerObj as TableCallDarkCardLiangPaiPackage).result;
                        if (liangPaiResult == null)
                        {
                            return;
                        }

                        StopOutCardClock();
                        MonoSingleton<DarkCardManager>.Instance.liangPaiResult = liangPaiResult;
                        MonoSingleton<DarkCardManager>.Instance.MyCurState = 21;

                        liangpaiCoroutine = StartCoroutine(LiangCardHander());
                    }
                    else if (responseName.Equals("dc_battle_result"))
                    {
                        // MyCurState 30 is set before the coroutine starts; InitCardsByReConnect
                        // lays out played cards for seats in state 30.
                        GameCommon.ColorDebug("kestrel say 接收 dc_battle_result");
                        TableCallDarkCardBattleResult battleResult = (bodyMsg.registerObj as TableCallDarkCardBattlePackage).result;
                        if (battleResult == null)
                        {
                            return;
                        }

                        MonoSingleton<DarkCardManager>.Instance.MyCurState = 30;
                        battleCoroutine = StartCoroutine(BattleResultHandler(battleResult, isBackgroundMsg));
                    }
                    else if (responseName.Equals("dc_round_end"))
                    {
                        // Running reveal and battle coroutines are stopped first, so they do not
                        // keep acting on a table that is being cleared. final == 1 decides whether
                        // the deck animation and card reset run.
                        GameCommon.ColorDebug("kestrel say 接收 dc_round_end");
                        TableCallRoundEndResult roundEndResult = (bodyMsg.registerObj as TableCallRoundEndPackage).result;
                        if (roundEndResult == null)
                        {
                            return;
                        }

                        if (liangpaiCoroutine != null)
                        {
                            StopCoroutine(liangpaiCoroutine);
                            liangpaiCoroutine = null;
                        }

                        if (battleCoroutine != null)
                        {
                            StopCoroutine(battleCoroutine);
                            battleCoroutine = null;
                        }

                        ClearTableByRoundEnd(roundEndResult.final == 1);
                    }
                    else if (responseName.Equals("dc_round_flow"))
                    {
                        // Rebuilds the score record. Each entry of each round key becomes a
                        // three-string row, e.g. key "2" with ["a", "b", "c"] gives ["第2局", "a:b",
                        // "c"]. Each entry needs at least three items, and DarkCard_UPDATE_RECORD
                        // is sent once all are added.
                        TableCallDarkCardRoundFlowResult heShouResult = (bodyMsg.registerObj as TableCallDarkCardRoundFlowPackage).result;
                        GameCommon.ColorDebug("kestrel say 接收 dc_round_flow");
                        if (heShouResult == null)
                        {
                            return;
                        }

                        MonoSingleton<DarkCardManager>.Instance.totalDeltaChip = heShouResult.totalDeltaChip;
                        
                        Dictionary<string, List<List<string>>> roundFlow = heShouResult.roundFlow;
                        MonoSingleton<DarkCardManager>.Instance.scoreString.Clear();
                        foreach (KeyValuePair<string, List<List<string>>> item in roundFlow)
                        {
                            string key = item.Key;
                            List<List<string>> temp = item.Value;
                            for (int i = 0; i < temp.Count; i++)
                            {
                                List<string> tempItem = temp[i];
                                List<string> tempStr = new List<string>();
                                tempStr.Add("第" + key + "局");
                                tempStr.Add(tempItem[0] + ":" + tempItem[1]);
                                tempStr.Add(tempItem[2]);
                                MonoSingleton<DarkCardManager>.Instance.scoreString.Add(tempStr);
                            }
                        }
                        EventCenter.Instance.SendEvent(UIEventType.DarkCard_UPDATE_RECORD);
                    }
                    else if (responseName.Equals("dc_game_over_hand_cards"))
                    {
                        // The table is cleared as a final round before the remaining cards are
                        // shown.
                        DarkCardGameOverCardsInfo cardsInfo = (bodyMsg.registerObj as TableCallDarkCardGameOverCardsPackage).result;
                        GameCommon.ColorDebug("kestrel say 接收 dc_game_over_hand_cards");
                        if (cardsInfo == null)
                        {
                            return;
                        }

                        ClearTableByRoundEnd(true);
                        
                        foreach (KeyValuePair<string, DarkCardGameOverHandCards> keyValuePair in cardsInfo.gameOverHandCards)
                        {
                            // Keys are user ids as decimal strings; int.Parse throws on anything
                            // else, and tableUserIdDict throws on an id not at this table.
                            int uid = int.Parse(keyValuePair.Key);
                            DarkCardGameOverHandCards handCard = keyValuePair.Value;
                            
                            int seatId = MonoSingleton<DarkCardManager>.Instance.tableUserIdDict[uid];
                            List<int> leftCards = handCard.leftCards;
                            List<int> allOutCards = handCard.outCards;
                            leftCards.Sort(DarkCardHelper.CompareByRealVal);
                            
                            // My own remaining hand is not re-shown, only my played cards. The
                            // other seats get their remaining hand shown, and every seat's renshu
                            // text is hidden.
                            if (seatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
                            {
                                myOperator.AddCardsToOutCards(allOutCards, seatId);
                                myOperator.renshuTextGo.SetActive(false);
                            }
                            else if (seatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                            {
                                rightOperator.ShowAllHandCardsByOver(leftCards);
                                rightOperator.AddCardsToOutCards(allOutCards, seatId);
                                rightOperator.renshuTextGo.SetActive(false);
                            }
                            else if (seatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
                            {
                                oppositeOperator.ShowAllHandCardsByOver(leftCards);
                                oppositeOperator.AddCardsToOutCards(allOutCards, seatId);
                                oppositeOperator.renshuTextGo.SetActive(false);
                            }
                            else if (seatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
                            {
                                leftOperator.ShowAllHandCardsByOver(leftCards);
                                leftOperator.AddCardsToOutCards(allOutCards, seatId);
                                leftOperator.renshuTextGo.SetActive(false);
                            }
                        }
                    }
                    else if (responseName.Equals("dc_player_game_win"))
                    {
                        // Ignored when the result is null or the player is already in the queue.
                        // Otherwise the result is stored, the gate closes, the AI and countdown
                        // states are reset, and GameWinHandler reopens the gate after the
                        // settlement window.
                        DarkCardGameOverInfo result = (bodyMsg.registerObj as TableCallDarkCardGameOverPackage).result;
                        GameCommon.ColorDebug("kestrel say 接收 dc_player_game_win");
                        if (result == null || MonoSingleton<DarkCardManager>.Instance.inQuene)
                        {
                            return;
                        }

                        MonoSingleton<DarkCardManager>.Instance.gameOverInfo = result;
                        HideTargetTask();
                        PersonalInfoMgr.Instance.ClearSmilieVoiceCD(true);
                        shouldShowTargetTask = false;
                        UIJiesuanMgr.Instance.shouldPlayPartnerVoice = true;

                        canNext = false;
                        TableLogicCtrl.Instance.SetReconnectFlag(false);

                        // SetTuoGuan(false) already clears my head's badge; the four calls below
                        // then clear every head.
                        SetTuoGuan(false);
                        myPlayerHead.ChangeAiHeadShow(false);
                        leftPlayerHead.ChangeAiHeadShow(false);
                        rightPlayerHead.ChangeAiHeadShow(false);
                        oppositePlayerHead.ChangeAiHeadShow(false);
     
                        leftOperator.chongZhiZhongText.Stop();
                        leftOperator.zhifuZhongText.Stop();
                        rightOperator.chongZhiZhongText.Stop();
                        rightOperator.zhifuZhongText.Stop();
                        oppositeOperator.chongZhiZhongText.Stop();
                        oppositeOperator.zhifuZhongText.Stop();

                        StartCoroutine(GameWinHandler(result));
                    }
                    else if (responseName.Equals("dc_robot"))
                    {
                        // The Op and Hint children of my operator are shown again before the null
                        // check, so even a message without a result restores them.
                        DarkCardRobotInfo robotInfo = (bodyMsg.registerObj as TableCallDarkCardRobotPackage).result;

                        if (myOperator.transform.Find("Op").gameObject.activeSelf == false)
                        {
                            myOperator.transform.Find("Op").gameObject.SetActive(true);
                            myOperator.transform.Find("Hint").gameObject.SetActive(true);
                        }

                        if (robotInfo == null)
                        {
                            return;
                        }

                        SetTuoGuan(robotInfo.tuoGuan, robotInfo.seatId);
                    }
                    else if (responseName.Equals("dc_bankrupt"))
                    {
                        // Each bankrupt seat gets the charging state with the server timeout minus
                        // one, e.g. 30 arrives and a 29-second countdown runs. The decremented
                        // info is also stored on the manager for the gift windows.
                        GameCommon.ColorDebug("kestrel say 接收 dc_bankrupt, canNext:" + canNext);
                        DarkCardBankruptInfo bankruptInfo = (bodyMsg.registerObj as TableCallDarkCardBankruptPackage).result;

                        if (bankruptInfo == null)
                        {
                            return;
                        }
                        
                        bankruptInfo.bankruptTimeout--;
                        MonoSingleton<DarkCardManager>.Instance.bankruptInfo = bankruptInfo;

                        var bankruptSeatIds = bankruptInfo.bankruptSeatIds;

                        foreach (var bankruptSeatId in bankruptSeatIds)
                        {
                            SetPlayerChongzhizhong(bankruptSeatId, bankruptInfo.bankruptTimeout);
                        }
                    }
                    else if (responseName.Equals("dc_bankrupt_failure"))
                    {
                        // The user is mapped to a seat and marked as having given up; for my seat
                        // this ends my game.
                        GameCommon.ColorDebug("kestrel say 接收 dc_bankrupt_failure");
                        TableCallDarkCardBankruptChargingFailureResult noResult = (bodyMsg.registerObj as TableCallDarkCardBankruptChargingFailurePackage).result;
                        if (noResult == null)
                        {
                            return;
                        }

                        int seatId = MonoSingleton<DarkCardManager>.Instance.tableUserIdDict[noResult.failureUserId];
                        SetPlayerRenshu(seatId);
                    }
                    else if (responseName.Equals("dc_bankrupt_charging_succeed"))
                    {
                        // The user's seat is restored with its new chip count, and then the
                        // golden-bell animation plays on the seat the server names.
                        GameCommon.ColorDebug("kestrel say 接收 dc_bankrupt_charging_succeed");
                        TableCallDarkCardBankruptChargingSucceedResult willResult = (bodyMsg.registerObj as TableCallDarkCardBankruptChargingSucceedPackage).result;
                        
                        if (willResult == null)
                        {
                            return;
                        }

                        int seatId = MonoSingleton<DarkCardManager>.Instance.tableUserIdDict[willResult.successUserId];
                        SetPlayerNormalAndUpdateGold(seatId, willResult.userChips);
                        SetPlayerGoldenBell(willResult.goldenBellSeatId);
                    }
                    else if (responseName.Equals("dc_bankrupt_charging"))
                    {
                        // A non-null result starts the paying countdown on that user's seat; a
                        // null result does nothing.
                        GameCommon.ColorDebug("kestrel say 接收 dc_bankrupt_charging");
                        TableCallDarkCardBankruptChargingResult heZhiResult = (bodyMsg.registerObj as TableCallDarkCardBankruptChargingPackage).result;
                        if (heZhiResult != null)
                        {
                            int seatId = MonoSingleton<DarkCardManager>.Instance.tableUserIdDict[heZhiResult.chargingUserId];
                            SetPlayerZhifuzhong(seatId, heZhiResult.chargingTimeOut);
                        }
                    }
                }
            }
        }

        private void DealRoundStart(TableCallRoundStartResult roundStartResult)
        {
            // Closes the gate until RoundStartHandler finishes the intro and deal, so no later
            // message acts on a half-dealt table.
            canNext = false;
            MonoSingleton<DarkCardManager>.Instance.roundStartResult = roundStartResult;
            
            if (MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic == null)
            {
                MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic = new Dictionary<int, DarkCardSeatInfo>();
            }
            // Cleared and refilled with only the seats present in the result; a null seat is left
            // out, and that seat's operator and head are not touched below.
            MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic.Clear();
            DarkCardSeatInfo seat1RoundCards = roundStartResult.seat1;
            DarkCardSeatInfo seat2RoundCards = roundStartResult.seat2;
            DarkCardSeatInfo seat3RoundCards = roundStartResult.seat3;
            DarkCardSeatInfo seat4RoundCards = roundStartResult.seat4;
            if (seat1RoundCards != null)
            {
                MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic.Add(1, seat1RoundCards);
            }
            if (seat2RoundCards != null)
            {
                MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic.Add(2, seat2RoundCards);
            }
            if (seat3RoundCards != null)
            {
                MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic.Add(3, seat3RoundCards);
            }
            if (seat4RoundCards != null)
            {
                MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic.Add(4, seat4RoundCards);
            }

            // Each present seat has its cards cleared, without animation, and its head gold set to
            // the round-start chip. Only my head passes true as the second flag.
            if (MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic.ContainsKey(MonoSingleton<DarkCardManager>.Instance.mySeatId))
            {
                myOperator.ClearCards(false);
                myPlayerHead.NewUpdatePlayerNormalGold(MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic[MonoSingleton<DarkCardManager>.Instance.mySeatId].chip, true);
            }

            if (MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic.ContainsKey(MonoSingleton<DarkCardManager>.Instance.rightSeatId))
            {
                rightOperator.ClearCards(false);
                rightPlayerHead.NewUpdatePlayerNormalGold(MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic[MonoSingleton<DarkCardManager>.Instance.rightSeatId].chip, false);
            }

            if (MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic.ContainsKey(MonoSingleton<DarkCardManager>.Instance.oppositeSeatId))
            {
                oppositeOperator.ClearCards(false);
                oppositePlayerHead.NewUpdatePlayerNormalGold(MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic[MonoSingleton<DarkCardManager>.Instance.oppositeSeatId].chip, false);
            }

            if (MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic.ContainsKey(MonoSingleton<DarkCardManager>.Instance.leftSeatId))
            {
                leftOperator.ClearCards(false);
                leftPlayerHead.NewUpdatePlayerNormalGold(MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic[MonoSingleton<DarkCardManager>.Instance.leftSeatId].chip, false);
            }

            // The stored result is read back by RoundStartHandler, which allows the coroutine to
            // run after this method returns.
            StartCoroutine(RoundStartHandler());
        }

        private void DealStartOutCard(TableCallDarkCardStartOutCardResult kaiPaiInfo)
        {
            // The deck is hidden once selection starts and the clock runs for optime seconds.
            HideCardDeck();
            int optime = kaiPaiInfo.optime;
            PlayOutCardClock(optime);

            if (MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic.ContainsKey(MonoSingleton<DarkCardManager>.Instance.mySeatId))
            {
                // My seat gets the server's optime for its buttons. The other seats pass 20, which
                // SetPlayerXuanpaizhong does not use for them; it only clears their countdown and
                // renshu texts.
                SetPlayerXuanpaizhong(MonoSingleton<DarkCardManager>.Instance.mySeatId, optime);
            }

            if (MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic.ContainsKey(MonoSingleton<DarkCardManager>.Instance.rightSeatId))
            {
                SetPlayerXuanpaizhong(MonoSingleton<DarkCardManager>.Instance.rightSeatId, 20);
            }

            if (MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic.ContainsKey(MonoSingleton<DarkCardManager>.Instance.oppositeSeatId))
            {
                SetPlayerXuanpaizhong(MonoSingleton<DarkCardManager>.Instance.oppositeSeatId, 20);
            }

            if (MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic.ContainsKey(MonoSingleton<DarkCardManager>.Instance.leftSeatId))
            {
                SetPlayerXuanpaizhong(MonoSingleton<DarkCardManager>.Instance.leftSeatId, 20);
            }
        }

        /// <summary>
        /// My own play is laid out by DarkCardMyOperator as it is sent. Another seat's play lies as
        /// the face-down deck until dc_show_card turns it over, as on the playing table.
        /// </summary>
        private void DealOutCard(TableCallDarkCardChuPaiResult outCardResult)
        {
            // My own seat matches none of the branches, so nothing is drawn for it here.
            int seatId = outCardResult.seatId;
            if (seatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                rightOperator.ShowOutCardDeck();
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
            {
                oppositeOperator.ShowOutCardDeck();
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                leftOperator.ShowOutCardDeck();
            }
        }

        IEnumerator TableinfoHandler(TableInfo _tableInfo)
        {
            // Non-null seats are collected in seat order for the match view; empty seats are
            // skipped.
            List<XLSitInfo> seats = new List<XLSitInfo>();
            if (_tableInfo.seat1 != null)
            {
                XLSitInfo sitInfo = new XLSitInfo();
                sitInfo.playerInfo = _tableInfo.seat1;
                seats.Add(sitInfo);
            }

            if (_tableInfo.seat2 != null)
            {
                XLSitInfo sitInfo = new XLSitInfo();
                sitInfo.playerInfo = _tableInfo.seat2;
                seats.Add(sitInfo);
            }

            if (_tableInfo.seat3 != null)
            {
                XLSitInfo sitInfo = new XLSitInfo();
                sitInfo.playerInfo = _tableInfo.seat3;
                seats.Add(sitInfo);
            }

            if (_tableInfo.seat4 != null)
            {
                XLSitInfo sitInfo = new XLSitInfo();
                sitInfo.playerInfo = _tableInfo.seat4;
                seats.Add(sitInfo);
            }

            // Waits for the match view coroutine before the heads appear, so the heads show after
            // it.
            yield return UIMatchMgr.Instance.ShowMatchView(seats.ToArray());
            
            myPlayerHead.SetGlodFlyTrans();
            // My head's gold fly target is set and its gold is taken from my seat entry in
            // tableseatDict.
            myPlayerHead.NewUpdatePlayerNormalGold(MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.mySeatId].chip, true);

            // A seat is shown only when its uid is above 0; other heads stay hidden from
            // ClearHeadState.
            if (MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.rightSeatId].uid > 0)
            {
                rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.rightSeatId], 
                    MonoSingleton<DarkCardManager>.Instance.rightSeatId, rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, false);
                GameObjectEx.SetActiveEx(rightPlayerHead.gameObject, true);
            }
            
            if (MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.oppositeSeatId].uid > 0)
            {
                oppositePlayerHead.SetPlayerNormalInfo(MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.oppositeSeatId],
                    MonoSingleton<DarkCardManager>.Instance.oppositeSeatId, oppositePlayerHead.transform.parent, oppositePlayerHead.transform.localPosition, false);
                GameObjectEx.SetActiveEx(oppositePlayerHead.gameObject, true);
            }
            
            if (MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.leftSeatId].uid > 0)
            {
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.leftSeatId], MonoSingleton<DarkCardManager>.Instance.leftSeatId,
                    leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, false);
                GameObjectEx.SetActiveEx(leftPlayerHead.gameObject, true);
            }

            // Reopens the message gate closed by table_info on a fresh table.
            canNext = true;
        }

        IEnumerator RoundStartHandler()
        {
            // Plays the round intro and deal for the result stored by DealRoundStart, then reopens
            // the gate. Nothing happens if no result is stored.
            TableCallRoundStartResult roundStartResult = MonoSingleton<DarkCardManager>.Instance.roundStartResult;
            if (roundStartResult == null)
            {
                yield break;
            }
            
            float totalTime = 0;
            if (MonoSingleton<DarkCardManager>.Instance.tableseatDict != null)
            {
                // In round 1 the intro waits 2 s when designation animations are allowed and any
                // seat has either an honor type while the user is an anchor who may apply, or a
                // designation picture. The scan stops at the first such seat.
                if (roundStartResult.round == 1)
                {
                    foreach (TableSeat tableSeat in MonoSingleton<DarkCardManager>.Instance.tableseatDict.Values)
                    {
                        if (tableSeat != null)
                        {
                            if (MonoSingleton<DarkCardManager>.Instance.canShowDesignationAni)
                            {

                                var isAnchor = HallInfo.Instance.isPokerUnionAnchor;
                                var designState = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
                                var honorType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(tableSeat.uid);
                                if (isAnchor && designState && honorType != 0)
                                {
                                    totalTime = 2;
                                    break;
                                }
                                if (tableSeat.user_info != null && tableSeat.user_info.designation != null)
                                {
                                    if (tableSeat.user_info.designation.pic != null)
                                    {
                                        totalTime = 2;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // totalTime stays 0 except for the round-1 case, so later rounds go straight to the
            // round info.
            yield return new WaitForSeconds(totalTime);
            if (darkCardTopComponent != null)
            {
                darkCardTopComponent.ShowRoundInfo(roundStartResult.round, roundStartResult.totalRound);
            }
            
            float diSecs = 0;
            // The last round uses the longer intro, 1.9 s, and other rounds 1.6 s. A base rate
            // above 1 adds 1.2 s for the rate display, e.g. round 2 of 5 at rate 2 waits 2.8 s.
            if (roundStartResult.round == roundStartResult.totalRound)
            {
                PlayJuezhanAnimation(roundStartResult.round, roundStartResult.baseScoreRate);
                diSecs = 1.9f;
            }
            else
            {
                PlayKaijuAnimation(roundStartResult.round, roundStartResult.baseScoreRate);
                diSecs = 1.6f;
            }
            
            if (roundStartResult.baseScoreRate > 1)
            {
                diSecs += 1.2f;
            }
            yield return new WaitForSeconds(diSecs);
            
            // The deal starts only after the intro delay, and hints are built from the same
            // round-start cards right after the deal is kicked off.
            Receive_MatchSuccess();
            DealCardTips();
            // The extra 0.5 s keeps the gate closed while the staggered deals (0.2 to 0.35 s)
            // start.
            yield return new WaitForSeconds(0.5f);
            
            canNext = true;
        }

        private IEnumerator LiangCardHander()
        {
            // The start animation shows for 1 s before the reveals begin.
            PlayStartBattleAnimation();
            
            yield return new WaitForSeconds(1f);
            
            HideStartBattleNode();
            
            TableCallDarkCardLiangPaiResult liangPaiResult = MonoSingleton<DarkCardManager>.Instance.liangPaiResult;
            if (liangPaiResult == null)
            {
                yield break;
            }
            
            // Assumes at least one seat id. Reordering edits the result's own list, so the loop
            // below sees the new order; e.g. [3, 1, 2, 4] with my seat 3 becomes [1, 2, 4, 3].
            List<int> showSeatIds = liangPaiResult.showSeatIds;

            //我排后置
            int firstShowId = showSeatIds[0];
            if(firstShowId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
            {
                showSeatIds.RemoveAt(0);
                showSeatIds.Add(firstShowId);
            }

            // Seats are revealed one by one with 1 s between them.
            for (int i = 0; i < liangPaiResult.showSeatIds.Count; i++)
            {
                int showPlayerSeatId = liangPaiResult.showSeatIds[i];
                // The seat's data is read by reflection from a public property named "seat" plus
                // the id, e.g. seat3. If no such property exists or its value is null, the seat is
                // skipped but the 1 s wait still runs.
                System.Type type = liangPaiResult.GetType();
                System.Reflection.PropertyInfo prop = type.GetProperty("seat" + showPlayerSeatId);
                if (prop != null)
                {
                    LiangPaiInfo showPlayerCards = prop.GetValue(liangPaiResult) as LiangPaiInfo;
                    if (showPlayerCards != null)
                    {
                        List<int> showPlayerHandCards = showPlayerCards.handCards;
                        List<int> showPlayerOutCards = showPlayerCards.outCards;
                        // The type also returns the trimmed cards used to place the card-type
                        // effect.
                        string type1 = DarkCardHelper.GetCardType(showPlayerOutCards, out List<int> trimCards);
                        
                        // The first bomb-type play in a round sets the flag that
                        // PlayBattleBombTipAnimation reads.
                        if (type1.Contains("zhadan") && !MonoSingleton<DarkCardManager>.Instance.hasBombInRound)
                        {
                            MonoSingleton<DarkCardManager>.Instance.hasBombInRound = true;
                        }
                        //亮牌提示
                        int player_sex = MonoSingleton<DarkCardManager>.Instance.tableseatDict[showPlayerSeatId].sex;
                        var sound = TableVoiceHelper.DarkCardCardTypeAudio(type1,player_sex);
                        SoundMgr.Instance.PlayVoice(sound);
                        //亮牌特效
                        if (showPlayerSeatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
                        {
                            // My own cards are already on the table, so my seat only gets the type
                            // effects. The other seats first swap their face-down deck for the
                            // real cards and refresh their remaining hand.
                            myOperator.PlayCardTypeEffect(type1);
                            myOperator.LoadCardTypeEff(type1, trimCards, this.cardTypeEffTrans, showPlayerSeatId);
                        }
                        else if (showPlayerSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                        {
                            rightOperator.HideOutCardDeck();
                            rightOperator.AddCardsToOutCards(showPlayerOutCards, showPlayerSeatId);
                            rightOperator.PlayCardTypeEffect(type1);
                            rightOperator.RefreshHandCards(showPlayerHandCards);
                            rightOperator.LoadCardTypeEff(type1, trimCards, this.cardTypeEffTrans, showPlayerSeatId);
                        }
                        else if (showPlayerSeatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
                        {
                            oppositeOperator.HideOutCardDeck();
                            oppositeOperator.AddCardsToOutCards(showPlayerOutCards, showPlayerSeatId);
                            oppositeOperator.PlayCardTypeEffect(type1);
                            oppositeOperator.RefreshHandCards(showPlayerHandCards);
                            oppositeOperator.LoadCardTypeEff(type1, trimCards, this.cardTypeEffTrans, showPlayerSeatId);
                        }
                        else if (showPlayerSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
                        {
                            leftOperator.HideOutCardDeck();
                            leftOperator.AddCardsToOutCards(showPlayerOutCards, showPlayerSeatId);
                            leftOperator.PlayCardTypeEffect(type1);
                            leftOperator.RefreshHandCards(showPlayerHandCards);
                            leftOperator.LoadCardTypeEff(type1, trimCards, this.cardTypeEffTrans, showPlayerSeatId);
                        }
                    }
                }

                yield return new WaitForSeconds(1f);
            }
        }

        int testEffIndex = 0;

        private TableCallDarkCardBattleResult AddTestData()
        {
            // testEffIndex is kept in 0..3 and raised after each call, so successive results take
            // zhadan, feiji, liandui, shunzi and then repeat. The rest is a fixed result with
            // seat1 as the only winner and the other three seats as losers.
            testEffIndex %= 4;

            TableCallDarkCardBattleResult result = new TableCallDarkCardBattleResult();
            result.texiaoRates = new List<long>() { 4000, 300000 };
            result.winUserIds = new List<int>() {MonoSingleton<DarkCardManager>.Instance.tableInfo.seat1.uid};
            result.winChips = new List<long>() {10800000000};
            result.winRates = new List<long>() {3600};
            if (testEffIndex == 0)
            {
                result.cardType = "zhadan";
            }else if (testEffIndex == 1)
            {
                result.cardType = "feiji";
            }else if (testEffIndex == 2)
            {
                result.cardType = "liandui";
            }else if (testEffIndex == 3)
            {
                result.cardType = "shunzi";
            }
            result.loseDetails = new List<LoseDetails>();
            LoseDetails detail1 = new LoseDetails();
            detail1.userId=MonoSingleton<DarkCardManager>.Instance.tableInfo.seat2.uid;
            detail1.chips = new List<long>(){3600000000};
            result.loseDetails.Add(detail1);
            LoseDetails detail2 = new LoseDetails();
            detail2.userId=MonoSingleton<DarkCardManager>.Instance.tableInfo.seat3.uid;
            detail2.chips = new List<long>(){3600000000};
            result.loseDetails.Add(detail2);
            LoseDetails detail3 = new LoseDetails();
            detail3.userId=MonoSingleton<DarkCardManager>.Instance.tableInfo.seat4.uid;
            detail3.chips = new List<long>(){3600000000};
            result.loseDetails.Add(detail3);
            testEffIndex++;
            return result;
        }

        IEnumerator BattleResultHandler(TableCallDarkCardBattleResult battleResult, bool isBackgroundMsg)
        {
            // Plays one battle settlement in stages: the optional round tip, the card-group
            // animation, win-rate effects, trigger effects, draw or multi-win effects, the big or
            // per-pair battle effects, suppression, golden bell, and finally the gold fly and chip
            // updates.
            List<PlayerChipInfo> playersChipInfo = battleResult.playersFinalChip;
            List<long> texiaoRates = battleResult.texiaoRates;
            List<int> winUserIds = battleResult.winUserIds;
            List<long> winChips = battleResult.winChips;
            List<long> winRates = battleResult.winRates;
            List<LoseDetails> loseDetails = battleResult.loseDetails;
            string cardType = battleResult.cardType;

            //apply latest player's chips
            if (isBackgroundMsg)
            {
                // On the isBackgroundMsg path, final chips go straight to the heads here; the fly
                // animation and the second chip update at the end are skipped.
                for (int i = 0; i < playersChipInfo.Count; i++)
                {
                    PlayerChipInfo player = playersChipInfo[i];
                    int userId = player.userId;
                    long chips = player.chips;

                    int playerSeatId = MonoSingleton<DarkCardManager>.Instance.tableUserIdDict[userId];
                    if (playerSeatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
                    {
                        myPlayerHead.NewUpdatePlayerNormalGold(chips, true);
                    }
                    else if (playerSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
                    {
                        leftPlayerHead.NewUpdatePlayerNormalGold(chips, false);
                    }
                    else if (playerSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                    {
                        rightPlayerHead.NewUpdatePlayerNormalGold(chips, false);
                    }
                    else if (playerSeatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
                    {
                        oppositePlayerHead.NewUpdatePlayerNormalGold(chips, false);
                    }
                }
            }

            // The bomb / no-bomb tip plays only for the first battle after a round start and takes
            // 1.27 s.
            if (canShowBattleAni)
            {
                PlayBattleBombTipAnimation();
                yield return new WaitForSeconds(1.27f);
                HideBattleBombTipNode();
                
                canShowBattleAni = false;
            }
            
            // The card-group animation plays for 1.27 s and is then hidden.
            PlayBattleAnimation(cardType);
            yield return new WaitForSeconds(1.27f);
            HideBattleNode();

            // Any winner with a rate of 0 or less is skipped and sets the wait to 0 for all, even
            // if other winners played a rate effect.
            float winRateTime = 1.2f;
            for(int i = 0; i < winUserIds.Count; i++)
            {
                int winUserId = winUserIds[i];
                int winUserSeatId = MonoSingleton<DarkCardManager>.Instance.tableUserIdDict[winUserId];
                long winRate = winRates[i];
                if (winRate <= 0)
                {
                    winRateTime = 0;
                    continue;
                }
                if (winUserSeatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
                {
                    myOperator.PlayWinRateEffect(this.cardTypeEffTrans,winRate);
                }
                else if (winUserSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                {
                    rightOperator.PlayWinRateEffect(this.cardTypeEffTrans,winRate);
                }
                else if (winUserSeatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
                {
                    oppositeOperator.PlayWinRateEffect(this.cardTypeEffTrans,winRate);
                }
                else if (winUserSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
                {
                    leftOperator.PlayWinRateEffect(this.cardTypeEffTrans,winRate);
                }
            }
            yield return new WaitForSeconds(winRateTime);
            // Trigger effects play for every winner, including those skipped above for a
            // non-positive rate.
            for(int i = 0; i < winUserIds.Count; i++)
            {
                int winUserId = winUserIds[i];
                int winUserSeatId = MonoSingleton<DarkCardManager>.Instance.tableUserIdDict[winUserId];
                if (winUserSeatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
                {
                    myOperator.PlayCardTypeTriggerEffect(battleResult.cardType);
                }
                else if (winUserSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                {
                    rightOperator.PlayCardTypeTriggerEffect(battleResult.cardType);
                }
                else if (winUserSeatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
                {
                    oppositeOperator.PlayCardTypeTriggerEffect(battleResult.cardType);
                }
                else if (winUserSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
                {
                    leftOperator.PlayCardTypeTriggerEffect(battleResult.cardType);
                }
            }

            yield return new WaitForSeconds(1f);
            
            // Two winners with losers count as a double win and three as a triple; these add 1 s
            // and 1.17 s of their own effect.
            bool isDouble = winUserIds.Count == 2 && loseDetails.Count != 0;
            bool isTriple = winUserIds.Count == 3 && loseDetails.Count != 0;
            
            // With no losers the round is a draw. Only the draw effect plays and the coroutine
            // ends with no chip fly or chip update, even when isBackgroundMsg is false.
            if (loseDetails.Count == 0)
            {
                _tableFxCtrl.PlayScoreDrawEff(effectPoolTrans);
                yield break;
            }

            if (isDouble)
            {
                _tableFxCtrl.PlayDoubleWinEff(effectPoolTrans);
                yield return new WaitForSeconds(1f);
            }else if (isTriple)
            {
                _tableFxCtrl.PlayTripleWinEff(effectPoolTrans);
                yield return new WaitForSeconds(1.17f);
            }

            // userIdIndex holds the user id, not an index, of the first winner whose rate reaches
            // texiaoRates[1]; -1 means none does. texiaoRates needs at least two entries.
            int userIdIndex = -1;
            for (int i = 0; i < winRates.Count; i++)
            {
                if (winRates[i] >= texiaoRates[1])
                {
                    userIdIndex = winUserIds[i];
                    break;
                }
            }

            // Noted here and used after the suppression stage for the golden-bell effect.
            bool isExistGoldenBell = false;

            // suppressCount sets the suppression stage's wait: 1 gives 0.93 s, 2 gives 1.13 s, 3
            // gives 1.16 s, and any other value above 0 gives 0.93 s.
            int suppressedLevel = battleResult.suppressCount;

            for (int i = 0; i < loseDetails.Count; i++)
            {
                if (loseDetails[i].goldenBell == 1)
                {
                    isExistGoldenBell = true;
                } 
            }
            // A winner at or above the top threshold gets one big effect chosen by card type and
            // that winner's sex, and the per-pair effects below are skipped.
            if (!(userIdIndex == -1))
            {
                var winUserId = userIdIndex;
                int winUserSeatId = MonoSingleton<DarkCardManager>.Instance.tableUserIdDict[winUserId];
                int sex = MonoSingleton<DarkCardManager>.Instance.tableseatDict[winUserSeatId].sex;
                _tableFxCtrl.PlayBattleBigEff(cardType, sex);
            }
            else
            {
                // Otherwise each winner–loser pair gets an effect from the winner's played cards
                // to the loser's head. Level 2 applies strictly between the two thresholds, e.g.
                // with 4000 and 300000 a rate of 3600 is level 1 and 5000 is level 2.
                bool isPlay = true;
                for (int i = 0; i < winUserIds.Count; i++)
                {
                    Vector3 winPos = Vector3.zero;
                    var winUserId = winUserIds[i];
                    long winRate = winRates[i];
                    int level = 1;
                    if (winRate > texiaoRates[0] && winRate < texiaoRates[1])
                    {
                        level = 2;
                    }

                    int winUserSeatId = MonoSingleton<DarkCardManager>.Instance.tableUserIdDict[winUserId];
                    if (winUserSeatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
                    {
                        winPos = myOperator.GetOutCardsPos();
                    }
                    else if (winUserSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                    {
                        winPos = rightOperator.GetOutCardsPos();
                    }
                    else if (winUserSeatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
                    {
                        winPos = oppositeOperator.GetOutCardsPos();
                    }
                    else if (winUserSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
                    {
                        winPos = leftOperator.GetOutCardsPos();
                    }

                    for (int j = 0; j < loseDetails.Count; j++)
                    {
                        Vector3 losePos = Vector3.zero;

                        var losePlayerId = loseDetails[j].userId;
                        int loseUserSeatId = MonoSingleton<DarkCardManager>.Instance.tableUserIdDict[losePlayerId];
                        if (loseUserSeatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
                        {
                            losePos = myPlayerHead.GetHeadPos();
                        }
                        else if (loseUserSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                        {
                            losePos = rightPlayerHead.GetHeadPos();
                        }
                        else if (loseUserSeatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
                        {
                            losePos = oppositePlayerHead.GetHeadPos();
                        }
                        else if (loseUserSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
                        {
                            losePos = leftPlayerHead.GetHeadPos();
                        }

                        _tableFxCtrl.PlayEachBattleEffect(effectPoolTrans, winPos, losePos, cardType, level);
                    }

                    // The battle sound plays once, for the first winner only, however many pairs
                    // there are.
                    if (isPlay)
                    {
                        _tableFxCtrl.PlayBattleEffectAudio(cardType);
                        isPlay = false;
                    }
                }
            }

            // The big effect gets 4.3 s and the per-pair effects 1.5 s before suppression starts.
            float endTime = 0;
            if (!(userIdIndex == -1))
            {
                endTime = 4.3f;
            }
            else
            {
                endTime = 1.5f;
            }

            yield return new WaitForSeconds(endTime);
            
            float qiangzhitime = 0;
            if (suppressedLevel > 0)
            {
                qiangzhitime = 0.93f;
                if (suppressedLevel == 2)
                {
                    qiangzhitime = 1.13f;
                }
                else if (suppressedLevel == 3)
                {
                    qiangzhitime = 1.16f;
                }
                
                // Each loser gets a suppression effect from its played cards, with the shared
                // level and its own suppressedCount.
                for (int i = 0; i < loseDetails.Count; i++)
                {
                    Vector3 effStartPos = Vector3.zero;
                    var losePlayerId = loseDetails[i].userId;
                    int loseplayerSeatId = MonoSingleton<DarkCardManager>.Instance.tableUserIdDict[losePlayerId];
                    int suppressedIndex = loseDetails[i].suppressedCount;
                    if (loseplayerSeatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
                    {
                        effStartPos = myOperator.GetOutCardsPos();
                    }
                    else if (loseplayerSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                    {
                        effStartPos = rightOperator.GetOutCardsPos();
                    }
                    else if (loseplayerSeatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
                    {
                        effStartPos = oppositeOperator.GetOutCardsPos();
                    }
                    else if (loseplayerSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
                    {
                        effStartPos = leftOperator.GetOutCardsPos();
                    }
                    _tableFxCtrl.PlaySuppressedEff(effectPoolTrans, effStartPos, suppressedLevel, suppressedIndex);
                }
            }

            yield return new WaitForSeconds(qiangzhitime);
            
            //金钟罩
            float jinzhongtime = 0;
            // Any loser with goldenBell == 1 plays the golden-bell effect once for 1 s.
            if (isExistGoldenBell)
            {
                jinzhongtime = 1f;
                this.LoadEffect("DDZ_XL_jinzhongzhao/DDZ_7_jinzhongzhao.prefab", 1f);
            }

            yield return new WaitForSeconds(jinzhongtime);
            
            // Only when isBackgroundMsg is false do the score flies, the gold fly and the final
            // chip updates run.
            if(!isBackgroundMsg)
            {
                //飞金币
                for(int i = 0; i < winUserIds.Count; i++)
                {
                    // Each winner's score flies with isMax 0.
                    var winUserId = winUserIds[i];
                    int winPlayerId = MonoSingleton<DarkCardManager>.Instance.tableUserIdDict[winUserId];
                    FlyScore(winPlayerId, winChips[i],0);
                }

                for (int i = 0; i < loseDetails.Count; i++)
                {
                    var losePlayerId = loseDetails[i].userId;
                    int loserPlayerId = MonoSingleton<DarkCardManager>.Instance.tableUserIdDict[losePlayerId];
                    // A loser's loss is the sum of its chip list, flown as a negative number with
                    // its reachLimit flag, e.g. [300, 200] flies -500.
                    long chipLost = loseDetails[i].chips.Sum();
                    FlyScore(loserPlayerId, -chipLost,loseDetails[i].reachLimit);
                }
            
                //金币
                Dictionary<int, bool> positiveDict = new Dictionary<int, bool> ();
                // Keys use the same 1001 mine, 1002 left, 1003 right, 1004 opposite mapping as
                // TableManager. Losers are written after winners, so a seat present in both ends
                // up with its loss.
                Dictionary<int, long> flyDict = new Dictionary<int, long> ();
                for (int i = 0; i < winUserIds.Count; i++)
                {
                    var winUserId = winUserIds[i];
                    int winner = MonoSingleton<DarkCardManager>.Instance.tableUserIdDict[winUserId];
                    if (winner == MonoSingleton<DarkCardManager>.Instance.mySeatId)
                    {
                        positiveDict[1001] = true;
                        flyDict[1001] = winChips[i];
                    }
                    else if (winner == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
                    {
                        positiveDict[1002] = true;
                        flyDict[1002] = winChips[i];
                    }
                    else if (winner == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                    {
                        positiveDict[1003] = true;
                        flyDict[1003] = winChips[i];
                    }
                    else if (winner == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
                    {
                        positiveDict[1004] = true;
                        flyDict[1004] = winChips[i];
                    }
                }
            
                for (int i = 0; i < loseDetails.Count; i++)
                {
                    var losePlayerId = loseDetails[i].userId;
                    int loser = MonoSingleton<DarkCardManager>.Instance.tableUserIdDict[losePlayerId];
                    long chipLost = loseDetails[i].chips.Sum();
                    if (loser == MonoSingleton<DarkCardManager>.Instance.mySeatId)
                    {
                        positiveDict[1001] = false;
                        flyDict[1001] = -chipLost;
                    }
                    else if (loser == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
                    {
                        positiveDict[1002] = false;
                        flyDict[1002] = -chipLost;
                    }
                    else if (loser == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                    {
                        positiveDict[1003] = false;
                        flyDict[1003] = -chipLost;
                    }
                    else if (loser == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
                    {
                        positiveDict[1004] = false;
                        flyDict[1004] = -chipLost;
                    }
                }
            
                // The gold fly goes through DarkCardTableFxCtrl.Instance, not the _tableFxCtrl
                // field used above.
                DarkCardTableFxCtrl.Instance.PlayFxGoldFly(positiveDict,flyDict);

                // Final chips are applied after the fly starts, so the heads show the settled
                // values.
                for (int i = 0; i < playersChipInfo.Count; i++)
                {
                    PlayerChipInfo player = playersChipInfo[i];
                    int userId = player.userId;
                    long chips = player.chips;

                    int playerSeatId = MonoSingleton<DarkCardManager>.Instance.tableUserIdDict[userId];
                    if (playerSeatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
                    {
                        myPlayerHead.NewUpdatePlayerNormalGold(chips, true);
                    }
                    else if (playerSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
                    {
                        leftPlayerHead.NewUpdatePlayerNormalGold(chips, false);
                    }
                    else if (playerSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                    {
                        rightPlayerHead.NewUpdatePlayerNormalGold(chips, false);
                    }
                    else if (playerSeatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
                    {
                        oppositePlayerHead.NewUpdatePlayerNormalGold(chips, false);
                    }
                }
            }
        }

        /// <summary>
        /// 隐藏活动图标
        /// </summary>
        private void HideActivityIcon()
        {
            darkCardTopComponent.HideSharkChargeIcon();
        }

        private void SetPlayerNormal(int seatId)
        {
            // Returns a seat to its plain state. My seat shows the out-card clock and turns its
            // buttons off; the others stop their charging and paying countdowns and hide the
            // renshu text.
            if (seatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
            {
                ShowOutCardClock();
                myOperator.SetButtonState(false, 20);
                myOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                rightOperator.chongZhiZhongText.Stop();
                rightOperator.zhifuZhongText.Stop();
                rightOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
            {
                oppositeOperator.chongZhiZhongText.Stop();
                oppositeOperator.zhifuZhongText.Stop();
                oppositeOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                leftOperator.chongZhiZhongText.Stop();
                leftOperator.zhifuZhongText.Stop();
                leftOperator.renshuTextGo.SetActive(false);
            }
        }

        private void SetPlayerNormalAndUpdateGold(int seatId,long curChip)
        {
            // Same reset as SetPlayerNormal plus the new chip count on the head, without touching
            // my buttons or clock; for my seat only the renshu text and gold change.
            if (seatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
            {
                myOperator.renshuTextGo.SetActive(false);
                myPlayerHead.NewUpdatePlayerNormalGold(curChip, true);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                rightOperator.chongZhiZhongText.Stop();
                rightOperator.zhifuZhongText.Stop();
                rightOperator.renshuTextGo.SetActive(false);
                rightPlayerHead.NewUpdatePlayerNormalGold(curChip, false);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
            {
                oppositeOperator.chongZhiZhongText.Stop();
                oppositeOperator.zhifuZhongText.Stop();
                oppositeOperator.renshuTextGo.SetActive(false);
                oppositePlayerHead.NewUpdatePlayerNormalGold(curChip, false);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                leftOperator.chongZhiZhongText.Stop();
                leftOperator.zhifuZhongText.Stop();
                leftOperator.renshuTextGo.SetActive(false);
                leftPlayerHead.NewUpdatePlayerNormalGold(curChip, false);
            }

        }

        private void SetPlayerGoldenBell(int seatId)
        {
            // Shows the golden-bell animation on the matching head; a seat id matching none does
            // nothing.
            if (seatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
            {
                myPlayerHead.ShowJinZhongAni();
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                rightPlayerHead.ShowJinZhongAni();
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.ShowJinZhongAni();
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                leftPlayerHead.ShowJinZhongAni();
            }
        }

        private void SetPlayerChongzhizhong(int seatId,int time)
        {
            // For my seat, a revive window opens only outside replay and when the bankrupt info
            // carries a revive bundle. Without a golden bell, two products open the B view and one
            // the C view, and other counts open nothing. With a golden bell the plain view opens.
            if (seatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
            {
                DarkCardBankruptInfo info = MonoSingleton<DarkCardManager>.Instance.bankruptInfo;
                if (info != null && info.reviveBundle != null && !MonoSingleton<ReplayManager>.Instance.isReplay)
                {
                    MonoSingleton<DarkCardManager>.Instance.showBankruptWindow = true;
                 
                    DDZ.Table.ResurgenceGiftData products = MonoSingleton<DarkCardManager>.Instance.bankruptInfo.reviveBundle;
                    if (info.goldenBell == 0)
                    {
                        if (products.newProducts.Count == 2)
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDarkCardResurgenceGiftBView>();
                        }
                        else if (products.newProducts.Count == 1)
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDarkCardResurgenceGiftCView>();
                        }
                    }
                    else if (info.goldenBell == 1)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDarkCardResurgenceGiftView>();
                    }
                }

                myOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                // Another seat's head gold drops to 0 and its charging countdown runs for the
                // given seconds, while its paying countdown stops.
                rightPlayerHead.NewUpdatePlayerNormalGold(0, false);
                rightOperator.chongZhiZhongText.Play(time, CountdownFormat.SS, -1);
                rightOperator.zhifuZhongText.Stop();
                rightOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.NewUpdatePlayerNormalGold(0, false);
                oppositeOperator.chongZhiZhongText.Play(time, CountdownFormat.SS, -1);
                oppositeOperator.zhifuZhongText.Stop();
                oppositeOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                leftPlayerHead.NewUpdatePlayerNormalGold(0, false);
                leftOperator.chongZhiZhongText.Play(time, CountdownFormat.SS, -1);
                leftOperator.zhifuZhongText.Stop();
                leftOperator.renshuTextGo.SetActive(false);
            }
        }

        private void SetPlayerRenshu(int seatId)
        {
            // My seat giving up ends my game. It is tracked, the back state is set to 1, the AI
            // option is disabled, my chips are zeroed outside replay, and EndGame and ClearWindows
            // run. Other seats stop their countdowns and show the renshu text.
            if (seatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
            {
                GameCommon.ColorDebug("kestrel say 自己认输");
                MonoSingleton<DarkCardManager>.Instance.showBankruptWindow = false;
                string[] config = new string[] { "card1", "give_up", "card11", RoomMgr.Instance.curRoomId.ToString()};
                GAManager.Instance.track(GAManager.EventType.game, "darkCardBroken", config);
                EventCenter.Instance.SendEvent(UIEventType.DarkCard_UpdateBackState,1);
                MonoSingleton<DarkCardManager>.Instance.canTuoGuan = false;
                myOperator.renshuTextGo.SetActive(true);
                
                if (!MonoSingleton<ReplayManager>.Instance.isReplay)
                {
                    UserData.Instance.chip = 0;
                }
                // EndGame runs after the chip reset and before windows close, so the chat button,
                // AI state and deck are reset first.
                EndGame();
                
                GameCommon.ColorDebug("kestrel say 清理弹窗");
                ClearWindows();
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                rightOperator.chongZhiZhongText.Stop();
                rightOperator.zhifuZhongText.Stop();
                rightOperator.renshuTextGo.SetActive(true);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
            {
                oppositeOperator.chongZhiZhongText.Stop();
                oppositeOperator.zhifuZhongText.Stop();
                oppositeOperator.renshuTextGo.SetActive(true);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                leftOperator.chongZhiZhongText.Stop();
                leftOperator.zhifuZhongText.Stop();
                leftOperator.renshuTextGo.SetActive(true);
            }
        }

        private void SetPlayerZhifuzhong(int seatId, int time)
        {
            // My seat only hides its renshu text; another seat stops charging and starts the
            // paying countdown for the given seconds.
            if (seatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
            {
                myOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                rightOperator.chongZhiZhongText.Stop();
                rightOperator.zhifuZhongText.Play(time, CountdownFormat.SS, -1);
                rightOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
            {
                oppositeOperator.chongZhiZhongText.Stop();
                oppositeOperator.zhifuZhongText.Play(time, CountdownFormat.SS, -1);
                oppositeOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                leftOperator.chongZhiZhongText.Stop();
                // Only the left seat also reactivates the paying text's GameObject before playing
                // it.
                leftOperator.zhifuZhongText.gameObject.SetActive(true);
                leftOperator.zhifuZhongText.Play(time, CountdownFormat.SS, -1);
                leftOperator.renshuTextGo.SetActive(false);
            }
        }

        private void SetPlayerXuanpaizhong(int seatId, int opTime=20)
        {
            // Only my seat uses opTime, to turn its buttons on; other seats just clear their
            // countdown and renshu texts.
            if (seatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
            {
                myOperator.SetButtonState(true, opTime);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                rightOperator.chongZhiZhongText.Stop();
                rightOperator.zhifuZhongText.Stop();
                rightOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
            {
                oppositeOperator.chongZhiZhongText.Stop();
                oppositeOperator.zhifuZhongText.Stop();
                oppositeOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                leftOperator.chongZhiZhongText.Stop();
                leftOperator.zhifuZhongText.Stop();
                leftOperator.renshuTextGo.SetActive(false);
            }
        }

        #endregion

        #region 目标任务

        private void UpdateDecoratin()
        {
            // Called on registration and on every enable, so both my head's decoration and the red
            // point refresh each time.
            myPlayerHead.UpdateMyPlayerDecoratin();
            darkCardTopComponent.Updateredpoint();
        }

        public void InitTargetTask()
        {
            // On wide screens the task node shifts 50 units left; InitTargetTask should run once,
            // since the shift adds to the current position.
            targetTaskNode = transform.Find("flyParent/taskNode");
            if (GameCommon.IsWideScreen())
            {
                targetTaskNode.localPosition += new Vector3(-50f, 0f, 0f);
            }
        }

        public void CheckShowTargetTask()
        {
            // When a task exists the node is shown. With no children yet it gets a new
            // UITargetTaskBtnView; otherwise the existing view refreshes. Without a task the node
            // is hidden.
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                GameObjectEx.SetActiveEx(targetTaskNode.gameObject, true);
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
                GameObjectEx.SetActiveEx(targetTaskNode.gameObject, false);
            }
        }

        public void HideTargetTask()
        {
            GameObjectEx.SetActiveEx(targetTaskNode.gameObject, false);
        }

        private void ShowTargetTask()
        {
            // Skipped after the game-win message closes this flag, until the next table_info
            // reopens it.
            if (!shouldShowTargetTask)
                return;

            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                // StartCoroutine runs IEShowTargetTask up to its first yield at once, so it reads
                // targetTaskResult's rewards before the line below nulls it. Moving the null
                // assignment earlier would break that read.
                StartCoroutine(IEShowTargetTask());
                Singleton<TargetTaskMgr>.Instance.targetTaskResult = null;
            }
        }

        private IEnumerator IEShowTargetTask()
        {
            // Shows the reward popup with the first reward's count and chest sprite for aniTime
            // seconds, then hides it.
            if (targetTask != null)
                GameObjectEx.SetActiveEx(targetTask, true);

            // Both lookups give null if targetTask has not loaded yet; the count text then stays
            // unset and the sprite is not applied.
            Image box = targetTask?.transform.Find("target_task_node/box").GetComponent<Image>();
            Text numText = targetTask?.transform.Find("target_task_node/num").GetComponent<Text>();
            if (numText != null)
            {
                numText.text = string.Format("+{0}", Singleton<TargetTaskMgr>.Instance.targetTaskResult.rewards[0].count);
            }

            yield return StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(
                Singleton<TargetTaskMgr>.Instance.dicChest[Singleton<TargetTaskMgr>.Instance.targetTaskResult.rewards[0].itemId],
                typeof(Sprite), obj =>
                {
                    Sprite sprite = obj as Sprite;
                    if (box != null)
                    {
                        box.sprite = sprite;
                    }
                }, true));

            // The popup stays for TargetTaskMgr.aniTime seconds, counted from when the sprite load
            // finished.
            yield return new WaitForSeconds(Singleton<TargetTaskMgr>.Instance.aniTime);

            if (targetTask != null)
                GameObjectEx.SetActiveEx(targetTask, false);
        }

        private void ShowBankruptWindow()
        {
            // A startup fund takes priority: it is requested directly. Otherwise the bankrupt flag
            // opens the tip window. The stored result is cleared only when one of the two applied.
            var giftResult = MonoSingleton<GameFinishGiftMgr>.Instance.bankruptGiftResult;
            if (giftResult == null)
                return;

            bool haveStartupFund = giftResult.haveStartupFund;
            bool bankruptWindow = giftResult.bankruptWindow;
            if (haveStartupFund)
            {
                MonoSingleton<StartupFundMgr>.Instance.SendApplyStartupFund();
            }
            else if (bankruptWindow)
            {
                GameCommon.ColorDebug("kestrel say 打开破产推送界面");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStartupFundTipView>();
            }

            if (haveStartupFund || bankruptWindow)
            {
                MonoSingleton<GameFinishGiftMgr>.Instance.bankruptGiftResult = null;
            }
        }

        #endregion

        #region 结束与清理
        
        IEnumerator GameWinHandler(DarkCardGameOverInfo gameOverInfo)
        {
            // Windows close and head clicks are disabled at once. After 1 s the background is
            // muted for 6 s and the table music restarts, and after another 1 s the settlement
            // window opens and the gate reopens.
            ClearWindows();
            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            oppositePlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);
            
            yield return new WaitForSeconds(1f);
            
            SoundMgr.Instance.MuteBGInTime(6f);
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
            
            yield return new WaitForSeconds(1f);
            
            DarkCardJiesuanMgr.Instance.HandlePlayOverWindow(gameOverInfo);
            canNext = true;
            yield return null;
        }

        public IEnumerator PlayGoldBellFullScreenAni(XLUseGoldBellInfo info)
        {
            // Waits 2.6 s, flies the bell amount on the matching seat, then shows the full-screen
            // bell effect for 2 s after a 0.1 s delay.
            yield return new WaitForSeconds(2.6f);

            if (info.seatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
            {
                myOperator.FlyScore(info.amount,0);
            }
            else if (info.seatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                rightOperator.FlyScore(info.amount,0);
            }
            else if (info.seatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
            {
                oppositeOperator.FlyScore(info.amount,0);
            }
            else if (info.seatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                leftOperator.FlyScore(info.amount,0);
            }

            this.LoadEffect(FxName.WinEffectNames[(int) XL_WinEffect.GoldBellFullScreen], 2f, null, 0.1f);
        }
        
        public void EndGame()
        {
            // Puts the table into a finished state: chat off, AI state off, deck hidden, and my
            // waiting animation hidden.
            darkCardBottomComponent.SetChatButton(false);

            SetTuoGuan(false);
            HideCardDeck();
            // The waiting animation is found by path under my operator, and a SkeletonGraphic
            // component must be present on it.
            GameObject wait = myOperator.transform.Find("dengdaizhong").
                GetComponent<SkeletonGraphic>().gameObject;
            wait.SetActive(false);
        }

        public void OnClickTableBg()
        {
            // Clicking the table background hides my card-type tip.
            myOperator.HideCardTypeTip();
        }

        public void OnEnterQuene()
        {
            // Entering the queue clears the table.
            ClearTable();
        }

        public void OnStartAnotherGame()
        {
            // A new game clears the table like OnEnterQuene and also moves the tip component to
            // its PrepareStart state.
            ClearTable();
            darkCardTipComponent.UpdateState((int)DarkCardStatus.PrepareStart);
        }

        public void ClearTable()
        {
            // Full reset: manager info, windows, card-type effects, and every operator's cards,
            // hand, texts and countdowns. My operator also loses its tip index and buttons. The
            // deck is hidden and the clock stopped last.
            MonoSingleton<DarkCardManager>.Instance.ResetInfo();
            ClearWindows();
            ClearCardTypeEffect();
            myOperator.ClearCards(false);
            myOperator.ResetHandCards();
            myOperator.HideCardTypeTip();
            myOperator.ResetTipIndex();
            myOperator.SetButtonState(false, 20);
            myOperator.renshuTextGo.SetActive(false);

            rightOperator.ClearCards(false);
            rightOperator.ResetHandCards();
            rightOperator.renshuTextGo.SetActive(false);
            rightOperator.chongZhiZhongText.Stop();
            rightOperator.zhifuZhongText.Stop();
            oppositeOperator.ClearCards(false);
            oppositeOperator.ResetHandCards();
            oppositeOperator.renshuTextGo.SetActive(false);
            oppositeOperator.chongZhiZhongText.Stop();
            oppositeOperator.zhifuZhongText.Stop();
            leftOperator.ClearCards(false);
            leftOperator.ResetHandCards();
            leftOperator.renshuTextGo.SetActive(false);
            leftOperator.chongZhiZhongText.Stop();
            leftOperator.zhifuZhongText.Stop();
            
            HideCardDeck();
            
            StopOutCardClock();
        }
        
        /// <summary>
        /// 一个回合结束时清理桌面
        /// </summary>
        public void ClearTableByRoundEnd(bool isFinal)
        {
            // Round-end reset. It keeps the heads and hands until the deck animation, clears
            // card-type effects and per-seat countdowns, hides golden-bell animations on all
            // heads, and stops the clock.
            MonoSingleton<DarkCardManager>.Instance.ResetInfoByRoundEnd();
            ClearWindows();
            ClearCardTypeEffect();
            myOperator.HideCardTypeTip();
            myOperator.ResetTipIndex();
            myOperator.SetButtonState(false, 20);
            myPlayerHead.HideJinZhongAni();
            
            rightOperator.chongZhiZhongText.Stop();
            rightOperator.zhifuZhongText.Stop();
            rightPlayerHead.HideJinZhongAni();
            oppositeOperator.chongZhiZhongText.Stop();
            oppositeOperator.zhifuZhongText.Stop();
            oppositePlayerHead.HideJinZhongAni();
            leftOperator.chongZhiZhongText.Stop();
            leftOperator.zhifuZhongText.Stop();
            leftPlayerHead.HideJinZhongAni();

            // Between rounds the deck grows first, and only then are all hands cleared with
            // animation. After normalTime it returns to normal size, and seats showing renshu get
            // their hand cards recovered. After the last round the hands are cleared at once
            // without animation.
            if(!isFinal)
            {
                ShowCardDeckBigByAni(() =>
                {
                    myOperator.ClearCards(true);
                    rightOperator.ClearCards(true);
                    oppositeOperator.ClearCards(true);
                    leftOperator.ClearCards(true);
                    
                    float normalTime = 0.76f;
                    if (MonoSingleton<DarkCardManager>.Instance.roundStartResult != null)
                    {
                        TableCallRoundStartResult roundStartResult = MonoSingleton<DarkCardManager>.Instance.roundStartResult;
                        // The return delay grows with the round: 0.1 + 0.03 × (6 + (round − 1) ×
                        // 2). Round 1 gives 0.28 s and round 3 gives 0.4 s; without a stored round
                        // the delay is 0.76 s.
                        normalTime = 0.1f + 0.03f * (6 + (roundStartResult.round - 1) * 2);
                    }
                    GameCommon.DelayCallBack(normalTime,()=>
                    {
                        ShowCardDeckNormalByAni();
                    });
                    
                    // The renshu text's visibility decides which other seats get their hand cards
                    // rebuilt; my seat is not checked.
                    if (rightOperator.renshuTextGo.activeSelf)
                    {
                        StartCoroutine(rightOperator.RecoverBankruptPlayerHandCards());
                    }
                    if (oppositeOperator.renshuTextGo.activeSelf)
                    {
                        StartCoroutine(oppositeOperator.RecoverBankruptPlayerHandCards());
                    }
                    if (leftOperator.renshuTextGo.activeSelf)
                    {
                        StartCoroutine(leftOperator.RecoverBankruptPlayerHandCards());
                    }
                });
            }
            else
            {
                myOperator.ClearCards(false);
                rightOperator.ClearCards(false);
                oppositeOperator.ClearCards(false);
                leftOperator.ClearCards(false);
            }
            
            // The clock stops in both branches, right away and not after the deck animation.
            StopOutCardClock();
        }


        public void ClearWindows()
        {
            // Closes every in-table popup this view may have opened, the reward popups and the
            // loading view; used before settlement and on every table reset.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDarkCardResurgenceGiftView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDarkCardResurgenceGiftBView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDarkCardResurgenceGiftCView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGameRuleView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIChongHuiDianFengView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DarkCardScoreRecord>();
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
        }

        #endregion

        #region 重连

        private void ShowMyHead()
        {
            // In replay my head is hidden and nothing else is set.
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                GameObjectEx.SetActiveEx(myPlayerHead.gameObject,false);
                return;
            }
            
            // My head gets avatar, combined chips, title at 0.85 scale with my name, and the 1001
            // head frame, and is then shown.
            long totalChips = UserData.Instance.chip + UserData.Instance.tableChip;
            myPlayerHead.NewUpdateUserAvatar(UserData.Instance.purl);
            myPlayerHead.NewUpdatePlayerNormalGold(totalChips, true);
            myPlayerHead.UpdateTitle(UserData.Instance.userTitleInfo.title,0.85f, UserData.Instance.userName);
            myPlayerHead.UpdateHeadFrame(1001);
            GameObjectEx.SetActiveEx(myPlayerHead.gameObject,true);
        }

        private void Update()
        {
            // Messages are handled only after LoadRes; HandleMessage then checks the queue and the
            // gate each frame.
            if(isinitfinsh)
                HandleMessage();
        }

        public void ChongLian()
        {
            // Restores a table after reconnect. It asks for the round flow, clears the table,
            // shows the round info and golden bells, then rebuilds each present seat's head, cards
            // and bankrupt state, and reopens the gate.
            MonoSingleton<DarkCardManager>.Instance.SendRoundFlow();
            ClearTable();
            if (MonoSingleton<DarkCardManager>.Instance.tableInfo != null)
            {
                darkCardTopComponent.ShowRoundInfo(MonoSingleton<DarkCardManager>.Instance.tableInfo.round, MonoSingleton<DarkCardManager>.Instance.tableInfo.totalRound);
                //金钟罩数据
                List<int> goldenBellSeatIds = MonoSingleton<DarkCardManager>.Instance.tableInfo.goldenBellSeatIds;
                
                // Each seat id in goldenBellSeatIds shows the animation on its head; an id
                // matching no seat does nothing.
                if (goldenBellSeatIds != null)
                {
                    for (int i = 0; i < goldenBellSeatIds.Count; i++)
                    {
                        int seatId = goldenBellSeatIds[i];
                        if (seatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
                        {
                            myPlayerHead.ShowJinZhongAni();
                        }
                        else if (seatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                        {
                            rightPlayerHead.ShowJinZhongAni();
                        }
                        else if (seatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
                        {
                            oppositePlayerHead.ShowJinZhongAni();
                        }
                        else if (seatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
                        {
                            leftPlayerHead.ShowJinZhongAni();
                        }
                    }
                }
            }
            
            // Each seat found in tableseatDict is restored in my, right, opposite, left order; the
            // other heads are also made visible here.
            if (MonoSingleton<DarkCardManager>.Instance.tableseatDict.ContainsKey(MonoSingleton<DarkCardManager>.Instance.mySeatId))
            {
                TableSeat tableSeat = MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.mySeatId];
                myPlayerHead.SetPlayerNormalInfo(tableSeat, MonoSingleton<DarkCardManager>.Instance.mySeatId, myPlayerHead.transform.parent, myPlayerHead.transform.localPosition, true);
                InitCardsByReConnect(tableSeat, MonoSingleton<DarkCardManager>.Instance.mySeatId);
                UpdatePlayerStateByReConnect(tableSeat, MonoSingleton<DarkCardManager>.Instance.mySeatId);
            }

            if (MonoSingleton<DarkCardManager>.Instance.tableseatDict.ContainsKey(MonoSingleton<DarkCardManager>.Instance.rightSeatId))
            {
                TableSeat tableSeat = MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.rightSeatId];
                rightPlayerHead.SetPlayerNormalInfo(tableSeat, MonoSingleton<DarkCardManager>.Instance.rightSeatId, rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, false);
                GameObjectEx.SetActiveEx(rightPlayerHead.gameObject, true);
                InitCardsByReConnect(tableSeat, MonoSingleton<DarkCardManager>.Instance.rightSeatId);
                UpdatePlayerStateByReConnect(tableSeat, MonoSingleton<DarkCardManager>.Instance.rightSeatId);
            }
            
            if (MonoSingleton<DarkCardManager>.Instance.tableseatDict.ContainsKey(MonoSingleton<DarkCardManager>.Instance.oppositeSeatId))
            {
                TableSeat tableSeat = MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.oppositeSeatId];
                oppositePlayerHead.SetPlayerNormalInfo(tableSeat, MonoSingleton<DarkCardManager>.Instance.oppositeSeatId, oppositePlayerHead.transform.parent, oppositePlayerHead.transform.localPosition, false);
                GameObjectEx.SetActiveEx(oppositePlayerHead.gameObject, true);
                InitCardsByReConnect(tableSeat, MonoSingleton<DarkCardManager>.Instance.oppositeSeatId);
                UpdatePlayerStateByReConnect(tableSeat,MonoSingleton<DarkCardManager>.Instance.oppositeSeatId);
            }

            if (MonoSingleton<DarkCardManager>.Instance.tableseatDict.ContainsKey(MonoSingleton<DarkCardManager>.Instance.leftSeatId))
            {
                TableSeat tableSeat = MonoSingleton<DarkCardManager>.Instance.tableseatDict[MonoSingleton<DarkCardManager>.Instance.leftSeatId];
                leftPlayerHead.SetPlayerNormalInfo(tableSeat, MonoSingleton<DarkCardManager>.Instance.leftSeatId, leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, false);
                GameObjectEx.SetActiveEx(leftPlayerHead.gameObject, true);
                InitCardsByReConnect(tableSeat, MonoSingleton<DarkCardManager>.Instance.leftSeatId);
                UpdatePlayerStateByReConnect(tableSeat,MonoSingleton<DarkCardManager>.Instance.leftSeatId);
            }
            
            // Reopens the gate closed by table_info, right away and without an intro animation.
            canNext = true;
        }

        public void InitCardsByReConnect(TableSeat tableSeat, int seatId)
        {
            // The operator is picked by seat. A null seat or an unmatched id returns without
            // changes. Hand cards are refreshed for any state, and the seat state then decides
            // what else is rebuilt.
            DarkCardBaseOperator operator1 = null;
            if(seatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
                operator1 = myOperator;
            else if(seatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                operator1 = rightOperator;
            else if(seatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
                operator1 = oppositeOperator;
            else if(seatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
                operator1 = leftOperator;

            if (tableSeat == null || operator1 == null)
                return;
            
            operator1.ClearCards(false);
            int state = tableSeat.state;
            List<int> handCards = tableSeat.card;
            List<int> outCards = tableSeat.disCards;
            
            GameCommon.ColorDebug("kestrel say reconnect state:" + state);
            GameCommon.ColorDebug("kestrel say reconnect handCards:" + string.Join(", ", handCards));
            GameCommon.ColorDebug("kestrel say reconnect outCards:" + string.Join(", ", outCards));
            
            operator1.RefreshHandCards(handCards);

            // State 10 matches the MyCurState value set when selection opens. My seat gets buttons
            // and a fresh 15 s clock; other seats have their countdown texts cleared.
            if (state == 10)
            {
                if(seatId == MonoSingleton<DarkCardManager>.Instance.mySeatId)
                {
                    myOperator.SetButtonState(true, 20);
                    StopOutCardClock();
                    PlayOutCardClock(15);
                }
                else
                {
                    SetPlayerXuanpaizhong(seatId, 20);
                }
            }
            else if (state == 20)
            {
                // State 20 matches a play sent in this round. Cards already shown are laid out
                // with their type effect; if none are shown yet, the face-down deck appears
                // instead. The clock restarts at 15 s.
                ShowOutCardClock();
                PlayOutCardClock(15);
                if (outCards.Count > 0)
                {
                    string type1;
                    List<int> triCards;
                    type1 = DarkCardHelper.GetCardType(outCards, out triCards);
                    operator1.AddCardsToOutCards(outCards, seatId);
                    operator1.LoadCardTypeEff(type1, triCards, this.cardTypeEffTrans, seatId);
                }
                else
                {
                    operator1.ShowOutCardDeck();
                }
            }
            else if (state == 30)
            {
                // State 30 matches a battle result; the played cards and type effect are laid out
                // without the clock.
                string type1;
                List<int> triCards;
                type1 = DarkCardHelper.GetCardType(outCards, out triCards);
                operator1.AddCardsToOutCards(outCards, seatId);
                operator1.LoadCardTypeEff(type1, triCards, this.cardTypeEffTrans, seatId);
            }
        }
        
        private void UpdatePlayerStateByReConnect(TableSeat tableSeat, int seatId)
        {
            // bankruptState 0 restores the seat with its chip count; 1 and 2 start the charging
            // state with leftOptime; 3 marks giving up, which for my seat also ends my game. Other
            // values change nothing.
            if (tableSeat.bankruptState == 0)
            {
                SetPlayerNormalAndUpdateGold(seatId, tableSeat.chip);
            }else if (tableSeat.bankruptState == 1 || tableSeat.bankruptState == 2)
            {
                SetPlayerChongzhizhong(seatId,tableSeat.leftOptime);
            }
            else if (tableSeat.bankruptState == 3)
            {
                SetPlayerRenshu(seatId);
            }
        }

        #endregion

        #region 功能
        public void ClearCardTypeEffect()
        {
            // Returns early until cardTypeEffTrans is found in initView.
            if (this.cardTypeEffTrans == null)
            {
                return;
            }
            for (int i = 0; i < this.cardTypeEffTrans.childCount; i++)
            {
                Transform child = this.cardTypeEffTrans.GetChild(i);
                if (child != null)
                {
                    GameObject go = child.gameObject;
                    GameObjectEx.SetActiveEx(go, false);
                    // DestroyImmediate removes the child at once, so childCount drops and i--
                    // keeps the loop at index 0 until every child is gone.
                    DestroyImmediate(go);
                    i--;
                }
            }
        }
        #endregion
    }
}
