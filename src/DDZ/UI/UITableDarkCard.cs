/*
 * Runs the four-seat dark-card table view. initView builds the child components, the per-position
 * operators and heads, the hidden banner nodes and the out-card clock. Once LoadRes finishes,
 * Update feeds DarkCardManager's queued messages into HandleMessage, at most one per call. The
 * canNext flag serialises that queue: table_info, dc_round_start and dc_player_game_win close it,
 * and the coroutines they start reopen it, while other messages apply at once. table_info maps
 * server seat ids onto my, right, opposite and left positions, and per-seat dispatch throughout
 * compares against those four ids. ClearTable and ClearTableByRoundEnd reset the view between
 * games and rounds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using Spine.Unity;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
	public partial class UITableDarkCard : UITableBaseView
	{
		/// <summary>
		/// InitHeadInfo adds the four head widgets at runtime. The three other heads start hidden
		/// and are switched on once seat data for their position arrives, in TableinfoHandler or
		/// ChongLian.
		/// </summary>
		public DarkCardHeadPlayerInfo oppositePlayerHead;

		public DarkCardHeadPlayerInfo leftPlayerHead;

		public DarkCardHeadPlayerInfo rightPlayerHead;

		public DarkCardHeadPlayerInfo myPlayerHead;

		/// <summary>
		/// The tip, top and bottom components are attached in initView after the first ClearTable
		/// call. That is why ClearTable null-checks darkCardTopComponent.
		/// </summary>
		private DarkCardTipComponent darkCardTipComponent;

		private DarkCardTopComponent darkCardTopComponent;

		private DarkCardBottomComponent darkCardBottomComponent;

		/// <summary>
		/// Parent of the pooled effect instances. LoadEffect and LoadBigEffect skip instantiation
		/// while it is null, and the Show coroutines move each instance back under it after
		/// positioning.
		/// </summary>
		private Transform effectPoolTrans;

		/// <summary>
		/// Holds card-type effects for each play. ClearCardTypeEffect destroys every child under it
		/// at round start and on table clears.
		/// </summary>
		private Transform cardTypeEffTrans;

		/// <summary>
		/// Set true by each dc_round_start and cleared after the first battle result of that round.
		/// As a result, the bomb or no-bomb tip plays once per round.
		/// </summary>
		private bool canShowBattleAni = true;

		private DarkCardTableFxCtrl _tableFxCtrl;

		/// <summary>
		/// Children Player0 to Player3. InitOperator assigns them in this order: index 0 mine, 1
		/// right, 2 opposite, 3 left.
		/// </summary>
		private Transform[] _fourPlayerTrans = new Transform[4];

		private GameObject targetTask;

		private Transform targetTaskNode;

		/// <summary>
		/// True from table_info until dc_player_game_win. While false, ShowTargetTask ignores
		/// target task events.
		/// </summary>
		private bool shouldShowTargetTask = true;

		private GameObject _effectCameraObj;

		private Camera _effectCamera;

		/// <summary>
		/// Number of effects currently showing. Change it through playingEffectCount, so that the
		/// effect camera follows the count.
		/// </summary>
		private int _playingEffectCount;

		/// <summary>
		/// Set by LoadRes once both camera prefabs have loaded. Update handles no queued message
		/// before that.
		/// </summary>
		private bool isinitfinsh;

		private bool tuoguan;

		/// <summary>
		/// Gate for HandleMessage. While false, queued messages wait in DarkCardManager.
		/// </summary>
		private bool canNext;

		/// <summary>
		/// TableinfoHandler clears this when a fans match table arrives. After that, the start
		/// view's close handler no longer shows the matching prompt over the live table.
		/// </summary>
		private bool canShowPromptMessage = true;

		/// <summary>
		/// Orthographic size that RevertCameraSize restores when the view is disabled.
		/// </summary>
		private float defaultSize = 5f;

		/// <summary>
		/// Handles of the staggered deal coroutines that Receive_MatchSuccess starts for each
		/// position.
		/// </summary>
		private Coroutine _renderingCoroutineMy;

		private Coroutine _renderingCoroutineRight;

		private Coroutine _renderingCoroutineUp;

		private Coroutine _renderingCoroutineLeft;

		/// <summary>
		/// The running reveal and battle coroutines. dc_round_end stops both before clearing, so
		/// their remaining steps do not run on the cleared table.
		/// </summary>
		private Coroutine liangpaiCoroutine;

		private Coroutine battleCoroutine;

		/// <summary>
		/// Per-position operators added to Player0 to Player3 by InitOperator. Each one receives
		/// the three card templates and a back reference to this table.
		/// </summary>
		public DarkCardMyOperator myOperator;

		public DarkCardLeftOperator leftOperator;

		public DarkCardRightOperator rightOperator;

		public DarkCardOppositeOperator oppositeOperator;

		private Transform sendCardCenter;

		private bool isGameStartImg1Show;

		public bool btnLockStatus;

		[HideInInspector]
		private Transform FXBox;

		private GameObject sniperAnchorFx;

		private GameObject sniperAnchorObj;

		private PromptMessage fansMatchPromptMessage;

		private FansMatchTableNode310 fansMatchTableNode;

		private Transform kaijuTrans;

		private Text kaijuRoundTxt;

		private Transform baseScoreBg;

		private Text baseScoreTxt;

		private Transform juezhanTrans;

		private Transform juezhanBaseScoreBg;

		private Text juezhanBaseScoreTxt;

		private Transform difenTrans;

		private Text difenRateTxt;

		private Transform mingpaiTrans;

		/// <summary>
		/// Template objects found under this view by InitCardPrefabs. They must be set before
		/// InitOperator hands them to the operators.
		/// </summary>
		public GameObject tempCardPrefab;

		public GameObject tempOutCardPrefab;

		public GameObject tempSamllCardPrefab;

		private Text roomDesc;

		private Text roomRuleDesc;

		private Transform battleBombTipTrans;

		private Transform battleNoBombTipTrans;

		private Transform battleZhadanTrans;

		private Transform battleSandaiTrans;

		private Transform battleDuiziTrans;

		private Transform battleDanpaiTrans;

		private Transform startBattleTrans;

		/// <summary>
		/// Countdown for the out-card phase. It is hidden by scaling to zero; the object itself
		/// stays active.
		/// </summary>
		private QUICountdown outCardClock;

		private DarkCardDeck darkCardDeck;

		/// <summary>
		/// One child per health point, cloned from myHeartItem by InitMyHeart. heartAniPos is where
		/// the add and reduce heart effects are spawned.
		/// </summary>
		public Transform heartContainer;

		public Transform myHeartItem;

		public Transform heartAniPos;

		/// <summary>
		/// The running heart tween. An animated heart change kills it before starting a new one, so
		/// at most one runs.
		/// </summary>
		private Sequence heartAniSeq;

		private GameObject tuoGuanObj;

		private UIButtonScale tuoGuanBtn;

		private Transform myTableHeadParent;

		private Transform tiaofu;

		private Text costText;

		private Text bigWinFeeText;

		/// <summary>
		/// Static, so every instance shares one cache of pooled small effects keyed by name.
		/// OnRemoveListener sets it to null, and the next LoadEffect builds a fresh dictionary.
		/// </summary>
		private static Dictionary<string, GameObject> effectDict;

		/// <summary>
		/// Pooled big effects keyed by resource path, compared ordinally.
		/// </summary>
		private Dictionary<string, DDZDarkCardEffCtrl> bigEffDict;

		private int testEffIndex;

		/// <summary>
		/// Writing the count also toggles the effect camera. The camera is enabled only while the
		/// count is non-zero and UISettingMgr quality is below 2; at quality 2 or higher it stays
		/// off. For example, at quality 0 a count going from 0 to 1 enables it, and dropping back
		/// to 0 disables it.
		/// </summary>
		private int playingEffectCount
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
					if (UISettingMgr.Instance.Quality < 2)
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

		/// <summary>
		/// Routes a score flight to the operator at the matching position. A seat id that matches
		/// none of the four positions is ignored. isMax passes through unchanged;
		/// BattleResultHandler sends a loser's reachLimit here and 0 for winners.
		/// </summary>
		public void FlyScore(int seatId, long num, int isMax)
		{
			if (seatId == DarkCardManager.Instance.mySeatId)
			{
				myOperator.FlyScore(num, isMax);
				return;
			}
			if (seatId == DarkCardManager.Instance.rightSeatId)
			{
				rightOperator.FlyScore(num, isMax);
				return;
			}
			if (seatId == DarkCardManager.Instance.oppositeSeatId)
			{
				oppositeOperator.FlyScore(num, isMax);
				return;
			}
			if (seatId == DarkCardManager.Instance.leftSeatId)
			{
				leftOperator.FlyScore(num, isMax);
			}
		}

		/// <summary>
		/// Every Register here has a matching Unregister in OnRemoveListener with the same key and
		/// handler. When adding an event, keep the two lists in step.
		/// </summary>
		public override void OnAddListener()
		{
			base.OnAddListener();
			EventCenter.Instance.Register(1100, UpdateMyChipInfo);
			EventCenter.Instance.Register(1310, Reconnect2Lobby_Handler);
			EventCenter.Instance.Register(1312, QuickStartError);
			EventCenter.Instance.Register(UIEventType.DarkCard_UPDATE_TUOGUAN, SetTuoGuanObj);
			EventCenter.Instance.Register(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
			EventCenter.Instance.Register(UIEventType.UI_CHENGHAO_ADD_BLOOM, AddPlayingEffectCount);
			EventCenter.Instance.Register(UIEventType.UI_TARGET_TASK_RECEIVE, ShowTargetTask);
			EventCenter.Instance.Register(UIEventType.DarkCard_Enter_Quene, OnEnterQuene);
			EventCenter.Instance.Register(UIEventType.UI_CLICK_TABLE_BG, OnClickTableBg);
			EventCenter.Instance.Register(UIEventType.DarkCard_AnotherGame, OnStartAnotherGame);
			EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MATCHRESULT_UPDATE, SniperAnchorMatchResult);
			EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_SNIPERRESULT_UPDATE, SniperAnchorGameResult);
			EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MatchViewClosed, SniperAnchorPlaySniperEffect);
			EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MATCHRADARMISS_UPDATE, ShowRadarEmpty);
			EventCenter.Instance.Register(UIEventType.UI_FANSMATCH_TABLESHOW_REFRESH, RefreshFansMatchTableShow);
			EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_ONANCHORMATCHEDCLOSE, ShowSniperEffects);
			EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_ONRECONNECT, ReconnectOnMatching);
			EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_ONREVIVE, OnFansMatchRevive);
			EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_RECONNECT_TO_LOBBY, FansMatchReconnect2Lobby);
		}

		/// <summary>
		/// Both effect caches are nulled here. Load callbacks still in flight test the dictionaries
		/// for null, so they skip instantiating after removal.
		/// </summary>
		public override void OnRemoveListener()
		{
			base.OnRemoveListener();
			effectDict = null;
			bigEffDict = null;
			EventCenter.Instance.Unregister(1100, UpdateMyChipInfo);
			EventCenter.Instance.Unregister(1310, Reconnect2Lobby_Handler);
			EventCenter.Instance.Unregister(1312, QuickStartError);
			EventCenter.Instance.Unregister(UIEventType.DarkCard_UPDATE_TUOGUAN, SetTuoGuanObj);
			EventCenter.Instance.Unregister(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
			EventCenter.Instance.Unregister(UIEventType.UI_CHENGHAO_ADD_BLOOM, AddPlayingEffectCount);
			EventCenter.Instance.Unregister(UIEventType.UI_TARGET_TASK_RECEIVE, ShowTargetTask);
			EventCenter.Instance.Unregister(UIEventType.DarkCard_Enter_Quene, OnEnterQuene);
			EventCenter.Instance.Unregister(UIEventType.UI_CLICK_TABLE_BG, OnClickTableBg);
			EventCenter.Instance.Unregister(UIEventType.DarkCard_AnotherGame, OnStartAnotherGame);
			EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MATCHRESULT_UPDATE, SniperAnchorMatchResult);
			EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_SNIPERRESULT_UPDATE, SniperAnchorGameResult);
			EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MatchViewClosed, SniperAnchorPlaySniperEffect);
			EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MATCHRADARMISS_UPDATE, ShowRadarEmpty);
			EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH_TABLESHOW_REFRESH, RefreshFansMatchTableShow);
			EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_ONANCHORMATCHEDCLOSE, ShowSniperEffects);
			EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_ONRECONNECT, ReconnectOnMatching);
			EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_ONREVIVE, OnFansMatchRevive);
			EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_RECONNECT_TO_LOBBY, FansMatchReconnect2Lobby);
		}

		/// <summary>
		/// Handler for the bloom event. It goes through the property, so the effect camera updates;
		/// a negative count lowers the total.
		/// </summary>
		public void AddPlayingEffectCount(int count)
		{
			playingEffectCount += count;
		}

		/// <summary>
		/// Shows free chips plus table chips on my head. Replays and fans matches are skipped, so
		/// the head keeps the values that other code set there.
		/// </summary>
		private void UpdateMyChipInfo()
		{
			if (!ReplayManager.Instance.isReplay && !FansMatchManager310.Instance.isFansMatchMode)
			{
				myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip);
			}
		}

		/// <summary>
		/// Returns to the lobby only once a table has been received and only outside fans match
		/// mode. Fans match has its own path, FansMatchReconnect2Lobby.
		/// </summary>
		private void Reconnect2Lobby_Handler()
		{
			if (DarkCardManager.Instance.tableInfo == null)
			{
				return;
			}
			if (FansMatchManager310.Instance.isFansMatchMode)
			{
				return;
			}
			LobbyMgr.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
		}

		/// <summary>
		/// Clears the quick-start flag in LobbyMgr before moving the tip component to its error
		/// state.
		/// </summary>
		private void QuickStartError()
		{
			LobbyMgr.Instance.isQuickStart = false;
			darkCardTipComponent.UpdateState(10);
		}

		/// <summary>
		/// Grows the orthographic size by target aspect over screen aspect on screens narrower than
		/// the target; wider screens keep the size. Example: a 4:3 screen has aspect 1.3333, the
		/// ratio to 1.7766 is 0.7505, and a size of 5 becomes about 6.66. The size is read from the
		/// camera, not from defaultSize.
		/// </summary>
		private void ChangeCameraSize()
		{
			float targetAspect = 1.7765957f;
			Camera worldCamera = transform.parent.GetComponent<Canvas>().worldCamera;
			float orthographicSize = worldCamera.orthographicSize;
			float aspect = Screen.width * 1f / Screen.height;
			if (aspect < targetAspect)
			{
				orthographicSize /= aspect / targetAspect;
			}
			worldCamera.orthographicSize = orthographicSize;
		}

		/// <summary>
		/// Restores the fixed defaultSize, not the size read before ChangeCameraSize.
		/// </summary>
		private void RevertCameraSize()
		{
			transform.parent.GetComponent<Canvas>().worldCamera.orthographicSize = defaultSize;
		}

		/// <summary>
		/// Loads the effect camera, then the post-process prefab, both under the Camera child. Only
		/// after both loads does it set isinitfinsh and canNext, so no queued message is handled
		/// before the effect camera exists.
		/// </summary>
		private IEnumerator LoadRes()
		{
			Transform cameraTrans = transform.Find("Camera");
			yield return ResourceMgr.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), delegate(UnityEngine.Object pref)
			{
				_effectCameraObj = UnityEngine.Object.Instantiate(pref as GameObject, cameraTrans);
				_effectCamera = _effectCameraObj.GetComponent<Camera>();
				// Assigning zero through the property applies the quality rule to the new camera
				// at once, leaving it disabled until an effect plays.
				playingEffectCount = 0;
				// The effect camera is placed at the UI camera's position.
				_effectCameraObj.transform.position = DDZUIMgr.Instance.uicamera.transform.position;
			});
			yield return ResourceMgr.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), delegate(UnityEngine.Object pref)
			{
				UnityEngine.Object.Instantiate(pref as GameObject, cameraTrans);
			});
			isinitfinsh = true;
			canNext = true;
		}

		/// <summary>
		/// Caches the round banner nodes and hides them. PlayKaijuAnimation reuses them every
		/// round.
		/// </summary>
		private void InitKaijuAnimation()
		{
			kaijuTrans = transform.Find("kaijudonghua");
			kaijuRoundTxt = kaijuTrans.Find("shuzi").GetComponent<Text>();
			baseScoreBg = kaijuTrans.Find("root/benlundifen");
			baseScoreTxt = kaijuTrans.Find("root/benlundifen/score/baseScore").GetComponent<Text>();
			HideKaijuNode();
		}

		private void HideKaijuNode()
		{
			kaijuTrans.gameObject.SetActiveEx(false);
		}

		/// <summary>
		/// Runs two sequences on the same clock. The first holds the round banner for 1.23 s,
		/// slides it to this round's slot in the top bar in 0.2 s, hides it, and flashes the round
		/// marker for 0.2 s. The second, also at 1.23 s, shows the mingpai banner in star rooms on
		/// rounds 3, 5 and 7, otherwise the base-rate banner. It hides both 1.27 s later, about 2.5
		/// s after the call.
		/// </summary>
		private void PlayKaijuAnimation(int round, int baseRate)
		{
			SoundMgr.Instance.PlayVoice("darkcard_round_battle");
			// The base score box inside this banner stays hidden; the rate appears on the difen
			// node instead.
			baseScoreBg.gameObject.SetActiveEx(false);
			kaijuRoundTxt.text = $"{round}";
			kaijuTrans.localPosition = Vector3.zero;
			kaijuTrans.gameObject.SetActiveEx(true);
			Vector3 roundInfoPos = darkCardTopComponent.GetRoundInfoPos(round);
			DOTween.Sequence().AppendInterval(1.23f).Append(kaijuTrans.DOMove(roundInfoPos, 0.2f))
				.AppendCallback(HideKaijuNode)
				.AppendCallback(delegate
				{
					darkCardTopComponent.ShowRoundAni(round);
				})
				.AppendInterval(0.2f)
				.AppendCallback(delegate
				{
					darkCardTopComponent.HideAllRoundAni();
				});
			DOTween.Sequence().AppendInterval(1.23f).AppendCallback(delegate
			{
				if (DarkCardManager.Instance.isDarkCardStarRoom)
				{
					if (round == 3 || round == 5 || round == 7)
					{
						PlayMingPaiAnimation();
						return;
					}
				}
				PlayDifenAnimation(baseRate);
			})
				.AppendInterval(1.27f)
				.AppendCallback(delegate
				{
					HideMingPaiNode();
					HideDifenNode();
				});
		}

		private void InitJuezhanAnimation()
		{
			juezhanTrans = transform.Find("juezhandonghua");
			juezhanBaseScoreBg = transform.Find("juezhandonghua/root/wenzi/benlundifen");
			juezhanBaseScoreTxt = transform.Find("juezhandonghua/root/wenzi/benlundifen/score/baseScore").GetComponent<Text>();
			HideJuezhanNode();
		}

		private void HideJuezhanNode()
		{
			juezhanTrans.gameObject.SetActiveEx(false);
		}

		/// <summary>
		/// Same two-sequence layout as PlayKaijuAnimation, used for the last round, with 1.53 s in
		/// place of 1.23 s. The banners therefore clear about 2.8 s after the call.
		/// RoundStartHandler waits 1.95 s for this banner against 1.65 s for the ordinary one.
		/// </summary>
		private void PlayJuezhanAnimation(int round, int baseRate)
		{
			SoundMgr.Instance.PlayVoice("darkcard_final_battle");
			juezhanBaseScoreBg.gameObject.SetActiveEx(false);
			juezhanTrans.localPosition = Vector3.zero;
			juezhanTrans.gameObject.SetActiveEx(true);
			Vector3 roundInfoPos = darkCardTopComponent.GetRoundInfoPos(round);
			DOTween.Sequence().AppendInterval(1.53f).Append(juezhanTrans.DOMove(roundInfoPos, 0.2f))
				.AppendCallback(HideJuezhanNode)
				.AppendCallback(delegate
				{
					darkCardTopComponent.ShowRoundAni(round);
				})
				.AppendInterval(0.2f)
				.AppendCallback(delegate
				{
					darkCardTopComponent.HideAllRoundAni();
				});
			DOTween.Sequence().AppendInterval(1.53f).AppendCallback(delegate
			{
				if (DarkCardManager.Instance.isDarkCardStarRoom)
				{
					if (round == 3 || round == 5 || round == 7)
					{
						PlayMingPaiAnimation();
						return;
					}
				}
				PlayDifenAnimation(baseRate);
			})
				.AppendInterval(1.27f)
				.AppendCallback(delegate
				{
					HideMingPaiNode();
					HideDifenNode();
				});
		}

		private void InitDifenAnimation()
		{
			difenTrans = transform.Find("difendonghua");
			difenRateTxt = difenTrans.Find("root/zi/zi_02/rate").GetComponent<Text>();
			HideDifenNode();
		}

		private void HideDifenNode()
		{
			difenTrans.gameObject.SetActiveEx(false);
		}

		/// <summary>
		/// Shows only for a rate above 1; for example, rate 3 shows "x3" and rate 1 shows nothing.
		/// The node is switched off before being switched on, so every call enables it afresh even
		/// if it was still showing.
		/// </summary>
		private void PlayDifenAnimation(int baseRate)
		{
			if (baseRate > 1)
			{
				difenTrans.gameObject.SetActiveEx(false);
				difenRateTxt.text = $"x{baseRate}";
				difenTrans.localPosition = Vector3.zero;
				difenTrans.gameObject.SetActiveEx(true);
			}
		}

		private void InitMingPaiAnimation()
		{
			mingpaiTrans = transform.Find("mingpaidonghua");
			HideMingPaiNode();
		}

		private void HideMingPaiNode()
		{
			mingpaiTrans.gameObject.SetActiveEx(false);
		}

		/// <summary>
		/// Switched off, re-centred and switched on again, so each call enables it afresh, as in
		/// PlayDifenAnimation.
		/// </summary>
		private void PlayMingPaiAnimation()
		{
			mingpaiTrans.gameObject.SetActiveEx(false);
			mingpaiTrans.localPosition = Vector3.zero;
			mingpaiTrans.gameObject.SetActiveEx(true);
		}

		public void InitCardPrefabs()
		{
			tempCardPrefab = transform.Find("DarkCardPrefab").gameObject;
			tempOutCardPrefab = transform.Find("DarkCardOutPrefab").gameObject;
			tempSamllCardPrefab = transform.Find("DarkCardSmallPrefab").gameObject;
		}

		/// <summary>
		/// Both texts start empty. UpdateRoomDesc fills them once a table_info has arrived.
		/// </summary>
		private void InitRoomDesc()
		{
			roomDesc = transform.Find("RoomDesc").GetComponent<Text>();
			roomRuleDesc = transform.Find("RoomRuleDesc").GetComponent<Text>();
			roomDesc.text = null;
			roomRuleDesc.text = null;
		}

		/// <summary>
		/// Fans match rooms show the room name and the match base score; other rooms show the name
		/// and the win coin limit. Both values are formatted by GameCommon. Line breaks in the
		/// special rules are replaced with spaces, so the rule text reads as one line.
		/// </summary>
		public void UpdateRoomDesc()
		{
			if (roomDesc != null)
			{
				roomDesc.gameObject.SetActiveEx(true);
				RoomInfo curRoomInfo = RoomMgr.Instance.curRoomInfo;
				string desc = "";
				if (FansMatchManager310.Instance.isFansMatchMode)
				{
					// Needs tableInfo with fansMatchInfo set. The table_info handler assigns
					// tableInfo before calling this method.
					desc = curRoomInfo.name + "  底分 " + GameCommon.ConvertLongNum2DisplayStrStore(DarkCardManager.Instance.tableInfo.fansMatchInfo.baseScore);
				}
				else
				{
					desc = curRoomInfo.name + "  封顶 " + GameCommon.ConvertLongNum2DisplayStrStore(curRoomInfo.winCoinLimit) + "金币";
				}
				roomDesc.text = desc;
			}
			if (roomRuleDesc != null)
			{
				roomRuleDesc.gameObject.SetActiveEx(true);
				string ruleDesc = RoomMgr.Instance.curRoomInfo.specialRules.Replace("\n", " ");
				roomRuleDesc.text = ruleDesc;
			}
		}

		private void InitBattleBombTipAnimation()
		{
			battleBombTipTrans = transform.Find("battleBombTipAni");
			battleNoBombTipTrans = transform.Find("battleNoBombTipAni");
			HideBattleBombTipNode();
		}

		private void HideBattleBombTipNode()
		{
			battleBombTipTrans.gameObject.SetActiveEx(false);
			battleNoBombTipTrans.gameObject.SetActiveEx(false);
		}

		/// <summary>
		/// Shows the bomb tip if any reveal this round set hasBombInRound (LiangCardHander sets it
		/// for a bomb type), otherwise the no-bomb tip. BattleResultHandler hides both after 1.27
		/// s.
		/// </summary>
		private void PlayBattleBombTipAnimation()
		{
			if (DarkCardManager.Instance.hasBombInRound)
			{
				battleBombTipTrans.gameObject.SetActiveEx(true);
			}
			else
			{
				battleNoBombTipTrans.gameObject.SetActiveEx(true);
			}
			SoundMgr.Instance.PlayVoice("dardcard_start_settle");
		}

		private void InitBattleAnimation()
		{
			battleZhadanTrans = transform.Find("battleZhadanAni");
			battleSandaiTrans = transform.Find("battleSandaiAni");
			battleDuiziTrans = transform.Find("battleDuiziAni");
			battleDanpaiTrans = transform.Find("battleDanpaiAni");
			HideBattleNode();
		}

		private void HideBattleNode()
		{
			battleZhadanTrans.gameObject.SetActiveEx(false);
			battleSandaiTrans.gameObject.SetActiveEx(false);
			battleDuiziTrans.gameObject.SetActiveEx(false);
			battleDanpaiTrans.gameObject.SetActiveEx(false);
		}

		/// <summary>
		/// Maps the card type to one of four groups and shows only that group's node. A group
		/// outside the four shows no node but still plays the sound.
		/// </summary>
		private void PlayBattleAnimation(string cardType)
		{
			string cardTypeStrByGroup = DarkCardHelper.GetCardTypeStrByGroup(cardType);
			battleZhadanTrans.gameObject.SetActiveEx(cardTypeStrByGroup == "zhadan");
			battleSandaiTrans.gameObject.SetActiveEx(cardTypeStrByGroup == "sandai");
			battleDuiziTrans.gameObject.SetActiveEx(cardTypeStrByGroup == "duizi");
			battleDanpaiTrans.gameObject.SetActiveEx(cardTypeStrByGroup == "danpai");
			SoundMgr.Instance.PlayVoice("darkcard_card_type_battle");
		}

		private void InitStartBattleAnimation()
		{
			startBattleTrans = transform.Find("startBattleAni");
			HideStartBattleNode();
		}

		private void HideStartBattleNode()
		{
			startBattleTrans.gameObject.SetActiveEx(false);
		}

		/// <summary>
		/// Plays a shared sound, then a voice chosen by my own sex from UserData.
		/// </summary>
		private void PlayStartBattleAnimation()
		{
			startBattleTrans.gameObject.SetActiveEx(true);
			SoundMgr.Instance.PlayVoice("darkcard_start_battle");
			string audioName = TableVoiceHelper.DarkCardStartBattleAudio(UserData.Instance.sex);
			SoundMgr.Instance.PlayVoice(audioName);
		}

		/// <summary>
		/// The countdown starts stopped and hidden; PlayOutCardClock later starts it with the phase
		/// time.
		/// </summary>
		public void InitOutCardClock()
		{
			outCardClock = transform.Find("outCardClock").GetComponent<QUICountdown>();
			outCardClock.InitUI("", "", 3);
			outCardClock.SetLeftAndRightStr("出牌阶段", "", "0");
			StopOutCardClock();
		}

		public void StopOutCardClock()
		{
			HideOutCardClock();
			outCardClock.Stop();
		}

		/// <summary>
		/// Counts down from opTime seconds, then stops and hides itself at zero. Starting does not
		/// change the scale, so callers that need the clock visible must also call
		/// ShowOutCardClock.
		/// </summary>
		public void PlayOutCardClock(int opTime)
		{
			outCardClock.Play(opTime, CountdownFormat.SS, -1, delegate
			{
				StopOutCardClock();
			});
		}

		public void ShowOutCardClock()
		{
			outCardClock.transform.localScale = Vector3.one;
		}

		public void HideOutCardClock()
		{
			outCardClock.transform.localScale = Vector3.zero;
		}

		/// <summary>
		/// Adds the deck controller to the cardDeck child and starts it hidden. Round ends show it
		/// large and then normal through ShowCardDeckBigByAni and ShowCardDeckNormalByAni.
		/// </summary>
		public void InitCardDeck()
		{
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

		public void ShowCardDeckBigByAni(Action callback = null)
		{
			darkCardDeck.ShowBigByAni(callback);
		}

		public void ShowCardDeckNormalByAni(Action callback = null)
		{
			darkCardDeck.ShowNormalByAni(callback);
		}

		/// <summary>
		/// Sizes the heart row to the table's total health points. If children are missing, clones
		/// of the myHeartItem template are added and switched on; if there are enough, the first N
		/// are shown and the rest hidden. With 3 children and 5 points, two clones are added. With
		/// 5 children and 3 points, children 3 and 4 are hidden. The row ends hidden, and outside
		/// star rooms nothing is sized.
		/// </summary>
		public void InitMyHeart()
		{
			heartContainer = transform.Find("BottomParent/heartContainer");
			myHeartItem = transform.Find("BottomParent/myHeartItem");
			heartAniPos = transform.Find("BottomParent/heartAniPos");
			if (!DarkCardManager.Instance.isDarkCardStarRoom)
			{
				HideMyHeart();
				return;
			}
			int totalHealthPoint = DarkCardManager.Instance.tableInfo.totalHealthPoint;
			if (heartContainer.childCount < totalHealthPoint)
			{
				for (int i = heartContainer.childCount; i < totalHealthPoint; i++)
				{
					Instantiate(myHeartItem, heartContainer).gameObject.SetActiveEx(true);
				}
			}
			else
			{
				for (int j = 0; j < totalHealthPoint; j++)
				{
					heartContainer.GetChild(j).gameObject.SetActiveEx(true);
				}
				for (int k = totalHealthPoint; k < heartContainer.childCount; k++)
				{
					heartContainer.GetChild(k).gameObject.SetActiveEx(false);
				}
			}
			HideMyHeart();
		}

		/// <summary>
		/// Without animation, hearts below finalHeartCount show lit and the rest gray. With
		/// animation, the row first shows the old count, an add or reduce effect plays, and the
		/// changed hearts flip when it ends. Both paths store finalHeartCount in preHealthPoints at
		/// index mySeatId - 1, which becomes the next call's starting count.
		/// </summary>
		public void UpdateMyHeart(int finalHeartCount, int preHeartCount, int deltaCount, bool showAni, Vector3 parentPos)
		{
			if (!DarkCardManager.Instance.isDarkCardStarRoom)
			{
				HideMyHeart();
				return;
			}
			heartContainer.gameObject.SetActiveEx(true);
			if (showAni)
			{
				// No change means nothing to animate. The return happens before any store, so the
				// saved previous count is left as it was.
				if (deltaCount == 0 || finalHeartCount == preHeartCount)
				{
					return;
				}
				// Killing the earlier tween skips its final callback. The loop below redraws the
				// whole row from preHeartCount anyway.
				if (heartAniSeq != null)
				{
					heartAniSeq.Kill();
					heartAniSeq = null;
				}
				// heartAniPos sits under BottomParent, the bottom component's object. Converting
				// the world position into that space therefore gives its local position, which
				// places the effect over the played cards that BattleResultHandler passes in.
				heartAniPos.localPosition = darkCardBottomComponent.transform.InverseTransformPoint(parentPos);
				heartAniPos.gameObject.SetActiveEx(true);
				for (int i = 0; i < heartContainer.childCount; i++)
				{
					Transform child = heartContainer.GetChild(i);
					if (child != null)
					{
						Transform heart = child.Find("heart");
						Transform heartGray = child.Find("heart_gray");
						heart.gameObject.SetActiveEx(i < preHeartCount);
						heartGray.gameObject.SetActiveEx(i >= preHeartCount);
					}
				}
				string path = "";
				// Example: pre 2, final 4, delta 2. The effect shows "+2" and flies to heart index
				// 3, and when it lands indices 2 and 3 turn lit. finalHeartCount must be at least
				// 1 to name a target heart.
				if (deltaCount > 0)
				{
					path = "EffPref/DDZ_AnPaiMingXingSai_JiaJianXie/DDZ_AnPaiMingXingSai_JiaXie.prefab";
					GameCommon.LoadPrefab(heartAniPos, path, delegate(GameObject obj)
					{
						obj.transform.Find("root/count").GetComponent<Text>().text = $"+{deltaCount}";
						obj.transform.localPosition = Vector3.zero;
						Transform targetHeart = heartContainer.GetChild(finalHeartCount - 1);
						Vector3 endPos = heartAniPos.InverseTransformPoint(targetHeart.position);
						ShowAddBloodAni(obj.transform, endPos, delegate
						{
							for (int index = preHeartCount; index < finalHeartCount; index++)
							{
								Transform heartItem = heartContainer.GetChild(index);
								Transform heart = heartItem.Find("heart");
								Transform heartGray = heartItem.Find("heart_gray");
								heart.gameObject.SetActiveEx(true);
								heartGray.gameObject.SetActiveEx(false);
							}
							DarkCardManager.Instance.preHealthPoints[DarkCardManager.Instance.mySeatId - 1] = finalHeartCount;
						});
					});
				}
				else
				{
					// Example: pre 4, final 3, delta -1. The effect shows "-1" starting at heart
					// index 3, and afterwards index 3 turns gray. preHeartCount must be at least 1
					// to name a source heart.
					path = "EffPref/DDZ_AnPaiMingXingSai_JiaJianXie/DDZ_AnPaiMingXingSai_JianXie.prefab";
					GameCommon.LoadPrefab(heartAniPos, path, delegate(GameObject obj)
					{
						obj.transform.Find("root/Heart_root/count").GetComponent<Text>().text = $"{deltaCount}";
						Transform sourceHeart = heartContainer.GetChild(preHeartCount - 1);
						Vector3 startPos = heartAniPos.InverseTransformPoint(sourceHeart.position);
						GameCommon.ColorDebug("fenrovia say startPos:" + startPos.x + "  startPos.y:" + startPos.y);
						obj.transform.localPosition = startPos;
						Vector3 endPos = sourceHeart.InverseTransformPoint(heartAniPos.position);
						GameCommon.ColorDebug("fenrovia say endPos:" + endPos.x + "  endPos.y:" + endPos.y);
						ShowReduceBloodAni(obj.transform, endPos, delegate
						{
							for (int index = finalHeartCount; index < preHeartCount; index++)
							{
								Transform heartItem = heartContainer.GetChild(index);
								Transform heart = heartItem.Find("heart");
								Transform heartGray = heartItem.Find("heart_gray");
								heart.gameObject.SetActiveEx(false);
								heartGray.gameObject.SetActiveEx(true);
							}
							DarkCardManager.Instance.preHealthPoints[DarkCardManager.Instance.mySeatId - 1] = finalHeartCount;
						});
					});
				}
			}
			else
			{
				heartAniPos.gameObject.SetActiveEx(false);
				for (int j = 0; j < heartContainer.childCount; j++)
				{
					Transform child = heartContainer.GetChild(j);
					if (child != null)
					{
						Transform heart = child.Find("heart");
						Transform heartGray = child.Find("heart_gray");
						heart.gameObject.SetActiveEx(j < finalHeartCount);
						heartGray.gameObject.SetActiveEx(j >= finalHeartCount);
					}
				}
				DarkCardManager.Instance.preHealthPoints[DarkCardManager.Instance.mySeatId - 1] = finalHeartCount;
			}
		}

		/// <summary>
		/// Holds the effect at the anchor for 1.3 s, then moves its root to the target heart in 0.2
		/// s with an accelerating ease; Eff_shouji is placed at the target beforehand. When the
		/// move ends, the object is hidden, the callback flips the hearts, and the object is
		/// destroyed. The tween is stored in heartAniSeq so a later change can kill it.
		/// </summary>
		public void ShowAddBloodAni(Transform trans, Vector3 endPos, Action callback)
		{
			Transform root = trans.Find("root");
			Transform effChuxian = trans.Find("Eff_chuxian");
			Transform effChuxianDi = trans.Find("Eff_chuxian_di");
			Transform effShouji = trans.Find("Eff_shouji");
			root.localPosition = Vector3.zero;
			effChuxian.localPosition = Vector3.zero;
			effChuxianDi.localPosition = Vector3.zero;
			effShouji.localPosition = endPos;
			heartAniSeq = DOTween.Sequence();
			heartAniSeq.AppendInterval(1.3f).Append(root.DOLocalMove(endPos, 0.2f).SetEase(Ease.InCubic))
				.AppendCallback(delegate
				{
					trans.gameObject.SetActiveEx(false);
					callback?.Invoke();
					UnityEngine.Object.Destroy(trans.gameObject);
				});
		}

		/// <summary>
		/// Reverse order of ShowAddBloodAni: the root moves first in 0.2 s, then it waits 1.3 s,
		/// then the callback runs and the object is destroyed. That is 1.5 s in total, the same
		/// length BattleResultHandler waits after heart updates.
		/// </summary>
		public void ShowReduceBloodAni(Transform trans, Vector3 endPos, Action callback)
		{
			Transform root = trans.Find("root");
			root.localPosition = Vector3.zero;
			heartAniSeq = DOTween.Sequence();
			heartAniSeq.Append(root.DOLocalMove(endPos, 0.2f).SetEase(Ease.OutCubic)).AppendInterval(1.3f).AppendCallback(delegate
			{
				trans.gameObject.SetActiveEx(false);
				callback?.Invoke();
				UnityEngine.Object.Destroy(trans.gameObject);
			});
		}

		/// <summary>
		/// The null checks are needed because ClearTable runs in initView before InitMyHeart has
		/// looked these nodes up.
		/// </summary>
		public void HideMyHeart()
		{
			if (heartContainer != null)
			{
				heartContainer.gameObject.SetActiveEx(false);
			}
			if (heartAniPos != null)
			{
				heartAniPos.gameObject.SetActiveEx(false);
			}
		}

		/// <summary>
		/// Shows the deck and starts dealing to all four positions, staggered from 0.2 s for mine
		/// to 0.35 s for left. When the sniper match result is 1 or 2, the three heads other than
		/// the streamer's get the hunter mark; a streamer who is not seated marks nobody. Fans
		/// match applies its own hunter rule afterwards.
		/// </summary>
		public void Receive_MatchSuccess()
		{
			ShowCardDeck();
			_renderingCoroutineMy = StartCoroutine(myOperator.StartDealCardsOnStart(0.2f));
			_renderingCoroutineRight = StartCoroutine(rightOperator.StartDealCardsOnStart(0.25f));
			_renderingCoroutineUp = StartCoroutine(oppositeOperator.StartDealCardsOnStart(0.3f));
			_renderingCoroutineLeft = StartCoroutine(leftOperator.StartDealCardsOnStart(0.35f));
			EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CHAT_BTN_SHOW);
			EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_MATCHRADAROVER);
			if (Singleton<SniperAnchorMgr>.Instance.matchResult != null)
			{
				if (Singleton<SniperAnchorMgr>.Instance.matchResult.result == 1 || Singleton<SniperAnchorMgr>.Instance.matchResult.result == 2)
				{
					int streamerId = ((Singleton<SniperAnchorMgr>.Instance.matchResult != null) ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0);
					if (streamerId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.mySeatId].uid)
					{
						leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
						rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
						oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					}
					else if (streamerId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.leftSeatId].uid)
					{
						myPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
						rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
						oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					}
					else if (streamerId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.rightSeatId].uid)
					{
						myPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
						leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
						oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					}
					else if (streamerId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.oppositeSeatId].uid)
					{
						myPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
						leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
						rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					}
				}
			}
			if (FansMatchManager310.Instance.isFansMatchMode)
			{
				ShowFansMatchHunters();
			}
		}

		/// <summary>
		/// Builds my hand as last round's kept cards followed by the fill cards, sorts it by real
		/// value and passes it to the tip helper.
		/// </summary>
		public void DealCardTips()
		{
			Dictionary<int, DarkCardSeatInfo> roundStartCardsDic = DarkCardManager.Instance.roundStartCardsDic;
			if (roundStartCardsDic != null)
			{
				// If my seat has no start-of-round data, or an explicit null entry, no tips are built.
				DarkCardSeatInfo seatInfo;
				roundStartCardsDic.TryGetValue(DarkCardManager.Instance.mySeatId, out seatInfo);
				if (seatInfo == null)
				{
					return;
				}
				List<int> cards = seatInfo.lastRoundCards.Concat(seatInfo.fillCards).ToList();
				cards.Sort(DarkCardHelper.CompareByRealVal);
				DarkCardHelper.Tips(cards);
			}
		}

		/// <summary>
		/// Finds Player0 to Player3 and adds one operator type to each in my, right, opposite, left
		/// order. Every operator gets the same three templates and this view as darkCardTable.
		/// InitCardPrefabs must run first, or the templates are null.
		/// </summary>
		public void InitOperator()
		{
			for (int i = 0; i < 4; i++)
			{
				_fourPlayerTrans[i] = transform.Find($"Player{i}");
			}
			myOperator = _fourPlayerTrans[0].gameObject.AddComponent<DarkCardMyOperator>();
			myOperator.InitCardPrefab(tempCardPrefab, tempOutCardPrefab, tempSamllCardPrefab);
			myOperator.darkCardTable = this;
			rightOperator = _fourPlayerTrans[1].gameObject.AddComponent<DarkCardRightOperator>();
			rightOperator.InitCardPrefab(tempCardPrefab, tempOutCardPrefab, tempSamllCardPrefab);
			rightOperator.darkCardTable = this;
			oppositeOperator = _fourPlayerTrans[2].gameObject.AddComponent<DarkCardOppositeOperator>();
			oppositeOperator.InitCardPrefab(tempCardPrefab, tempOutCardPrefab, tempSamllCardPrefab);
			oppositeOperator.darkCardTable = this;
			leftOperator = _fourPlayerTrans[3].gameObject.AddComponent<DarkCardLeftOperator>();
			leftOperator.InitCardPrefab(tempCardPrefab, tempOutCardPrefab, tempSamllCardPrefab);
			leftOperator.darkCardTable = this;
		}

		/// <summary>
		/// Hides the three other heads; my head stays visible. It also clears the AI marks and
		/// honor designations on all four.
		/// </summary>
		private void ClearHeadState()
		{
			oppositePlayerHead.gameObject.SetActiveEx(false);
			leftPlayerHead.gameObject.SetActiveEx(false);
			rightPlayerHead.gameObject.SetActiveEx(false);
			myPlayerHead.ChangeAiHeadShow(showAi: false);
			rightPlayerHead.ChangeAiHeadShow(showAi: false);
			oppositePlayerHead.ChangeAiHeadShow(showAi: false);
			leftPlayerHead.ChangeAiHeadShow(showAi: false);
			myPlayerHead.ClearHonorDesignation();
			oppositePlayerHead.ClearHonorDesignation();
			leftPlayerHead.ClearHonorDesignation();
			rightPlayerHead.ClearHonorDesignation();
		}

		/// <summary>
		/// Adds head components at fixed paths: up, left and right under OtherHeadParent, and mine
		/// under BottomParent. This must run before ClearTable and before the magic expression
		/// setup in initView, because both read these heads.
		/// </summary>
		public void InitHeadInfo()
		{
			oppositePlayerHead = transform.Find("OtherHeadParent/UpPlayer/TableHeadOtherPlayer").gameObject.AddComponent<DarkCardHeadPlayerInfo>();
			leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<DarkCardHeadPlayerInfo>();
			rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.AddComponent<DarkCardHeadPlayerInfo>();
			myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<DarkCardHeadPlayerInfo>();
			myPlayerHead.Init();
			leftPlayerHead.Init();
			rightPlayerHead.Init();
			oppositePlayerHead.Init();
			ClearHeadState();
			myPlayerHead.UpdateMyPlayerDecoratin();
		}

		/// <summary>
		/// The event payload must be a boxed bool, or the cast throws. This handler only sends the
		/// request. The local flag here changes through SetTuoGuan, for example when dc_robot
		/// arrives.
		/// </summary>
		private void SetTuoGuanObj(object isTuoGuan)
		{
			DarkCardManager.Instance.SendTuoGuan((bool)isTuoGuan);
		}

		/// <summary>
		/// Null-conditional calls let this run before InitTuoGuan or InitHeadInfo have set the
		/// button and head.
		/// </summary>
		public void SetTuoGuan(bool isTuoGuan)
		{
			DarkCardManager.Instance.isTuoGuan = isTuoGuan;
			tuoGuanObj?.SetActive(DarkCardManager.Instance.isTuoGuan);
			myPlayerHead?.ChangeAiHeadShow(DarkCardManager.Instance.isTuoGuan);
		}

		/// <summary>
		/// Applies a robot-mode message to one position. Only my seat updates the shared isTuoGuan
		/// flag and the cancel button; the other seats only switch their AI head.
		/// </summary>
		private void SetTuoGuan(bool isTuoGuan, int seatId)
		{
			if (seatId == DarkCardManager.Instance.mySeatId)
			{
				DarkCardManager.Instance.isTuoGuan = isTuoGuan;
				tuoGuanObj.SetActive(isTuoGuan);
				myPlayerHead.ChangeAiHeadShow(isTuoGuan);
			}
			else if (seatId == DarkCardManager.Instance.rightSeatId)
			{
				rightPlayerHead.ChangeAiHeadShow(isTuoGuan);
			}
			else if (seatId == DarkCardManager.Instance.oppositeSeatId)
			{
				oppositePlayerHead.ChangeAiHeadShow(isTuoGuan);
			}
			else if (seatId == DarkCardManager.Instance.leftSeatId)
			{
				leftPlayerHead.ChangeAiHeadShow(isTuoGuan);
			}
		}

		/// <summary>
		/// The cancel button clears robot mode locally first, so the button hides at once, then
		/// records the click and sends the cancel to the server.
		/// </summary>
		public void InitTuoGuan()
		{
			tuoGuanObj = transform.Find("btn_TuoGuan").gameObject;
			tuoGuanBtn = tuoGuanObj.GetComponent<UIButtonScale>();
			tuoGuanObj.SetActiveEx(false);
			GameCommon.RegisterButtonClickEvent(tuoGuanBtn, delegate ()
			{
				string[] extras = new string[4] { "card1", "table", "card2", "quxiaotuoguan" };
				GAManager.Instance.track(GAManager.EventType.game, "darkCardTableClick", extras);
				SetTuoGuan(isTuoGuan: false);
				DarkCardManager.Instance.SendTuoGuan(isTuoGuan: false);
			});
		}

		public override void initView()
		{
			// Each other mode's manager unregisters its messages before DarkCardManager registers
			// its own, and the table scene is entered.
			DarkCardManager.Instance.inTable = true;
			PaodekuaiManager.Instance.UNRegisterMsg();
			JingdianManager.Instance.UNRegisterMsg();
			Singleton<FriendTableManager>.Instance.UNDYRegisterMsg();
			FriendJingdianManager.Instance.UNRegisterMsg();
			TiandilaiziManager.Instance.UNRegisterMsg();
			ErDouManager.Instance.UNRegisterMsg();
			Normal4Manager.Instance.UNRegisterMsg();
			DDZBigBangManager.Instance.UNRegisterMsg();
			GDYManager.Instance.UNRegisterMsg();
			TALVARIOManager.Instance.UNRegisterMsg();
			DarkCardManager.Instance.RegisterMsg();
			UILoadingView.Instance.CloseLoading();
			ScenesMgr.Instance.EnterTable();
			DarkCardManager.Instance.innerTable = 0;
			LWDManager.Instance.UNRegisterMsg();
			_tableFxCtrl = CommonTools.GetOrAddComponent<DarkCardTableFxCtrl>(base.gameObject);
			_tableFxCtrl._uiTableDarkCard = this;
			// The target task prefab loads asynchronously, so targetTask stays null until the
			// callback runs; OnEnable and IEShowTargetTask use null-conditional access for that
			// window. The instance is anchored to the top-right of TopParent, 200 left and 45
			// down.
			StartCoroutine(ResourceMgr.Instance.CoLoadAsync(Singleton<TargetTaskMgr>.Instance.targetTaskPrefab, typeof(GameObject), delegate(UnityEngine.Object obj)
			{
				targetTask = UnityEngine.Object.Instantiate((GameObject)obj, transform.Find("TopParent").transform);
				RectTransform rectTransform = targetTask.transform as RectTransform;
				rectTransform.anchorMin = Vector2.one;
				rectTransform.anchorMax = Vector2.one;
				rectTransform.anchoredPosition = new Vector2(-200f, -45f);
				targetTask.SetActiveEx(false);
			}));
			if (GameCommon.IsWideScreen())
			{
				myTableHeadParent = transform.Find("BottomParent/MyPlayerWideScreen");
			}
			else
			{
				myTableHeadParent = transform.Find("BottomParent/MyPlayerNormalScreen");
			}
			// LoadRes yields on its first load, so the synchronous setup below always completes
			// before isinitfinsh and canNext let Update handle messages.
			StartCoroutine(LoadRes());
			StartCoroutine(DDZTableCardEff.Instance.LoadRes());
			PlayerPrefs.SetInt("DARK_CARD_GUIDE", 1);
			PlayerPrefs.Save();
			sendCardCenter = transform.Find("sendCardNode");
			// Order matters. The templates must exist before InitOperator, and the heads,
			// operators, deck and clock must exist before ClearTable, which touches all of them.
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
			InitMingPaiAnimation();
			InitBattleBombTipAnimation();
			InitBattleAnimation();
			InitStartBattleAnimation();
			InitOutCardClock();
			InitTestBtn();
			// ClearTable runs before the top component and the effect transforms are found below.
			// That is why it null-checks darkCardTopComponent and ClearCardTypeEffect null-checks
			// cardTypeEffTrans.
			ClearTable();
			DDZGlobleFunc.Instance.ShowLogoImage(transform.Find("logo").gameObject);
			darkCardTipComponent = transform.Find("TipParent").gameObject.TryAddComponent<DarkCardTipComponent>();
			darkCardTopComponent = transform.Find("TopParent").gameObject.TryAddComponent<DarkCardTopComponent>();
			darkCardBottomComponent = transform.Find("BottomParent").gameObject.TryAddComponent<DarkCardBottomComponent>();
			effectPoolTrans = transform.Find("EffectPool");
			cardTypeEffTrans = transform.Find("CardTypeEff");
			darkCardTopComponent.Init();
			darkCardBottomComponent.Init();
			darkCardBottomComponent.SetChatButton(active: false);
			// Passes the magic send anchors, then the receive anchors, of the four heads in my,
			// left, right, opposite order.
			transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>().Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos, oppositePlayerHead.magicSendPos, myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos, rightPlayerHead.magicGetPos, oppositePlayerHead.magicGetPos);
			DDZUIMgr.Instance.CloseWindow<UISniperAnchorPopView>();
			Singleton<AnchorCompetitionMgr>.Instance.SendReqRefrashAnchorTableInfo();
			Singleton<NewYearCompetitionMgr>.Instance.SendReqRefrashNewYearTableInfo();
			FXBox = transform.Find("Fx");
			sniperAnchorFx = FXBox.Find("DDZ_UI_touxiang_jvjizhubo").gameObject;
			fansMatchPromptMessage = transform.Find("FansMatchCom/FansMatchPromptMessage310").gameObject.AddComponent<PromptMessage>();
			fansMatchTableNode = transform.Find("FansMatchCom/FansMatchTableNode310").gameObject.AddComponent<FansMatchTableNode310>();
			// On a fresh fans match entry, the start view opens and the matching prompt appears
			// when it closes, unless a table already arrived and cleared canShowPromptMessage. On
			// reconnecting to the waiting table, the prompt shows at once. The reconnect flag is
			// consumed here either way.
			if (FansMatchManager310.Instance.isFansMatchMode)
			{
				EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ENTER_SCENE);
				if (!FansMatchManager310.Instance.isReconnectToFaketable)
				{
					DDZUIMgr.Instance.OpenWindow<UIFansMatchStartView310>(delegate(UIBaseView view)
					{
						(view as UIFansMatchStartView310).onClose = delegate
						{
							if (canShowPromptMessage)
							{
								fansMatchPromptMessage.gameObject.SetActiveEx(true);
								fansMatchPromptMessage.FansMatchSupeiTipShow(true);
							}
						};
					});
				}
				else
				{
					fansMatchPromptMessage.gameObject.SetActiveEx(true);
					fansMatchPromptMessage.FansMatchSupeiTipShow(true);
				}
				FansMatchManager310.Instance.isReconnectToFaketable = false;
			}
		}

		private void InitTestBtn()
		{
			transform.Find("TestBtn").GetComponent<Button>().gameObject.SetActiveEx(false);
		}

		/// <summary>
		/// Shows the room fee when fakeTableInfo has a positive roomFee, plus the big-win fee only
		/// when that is also positive. A missing room list or a non-positive fee closes the panel
		/// and logs an error. table_info closes it again later.
		/// </summary>
		private void InitCostPanel()
		{
			tiaofu = transform.Find("TiaoFu");
			costText = tiaofu.Find("Text").GetComponent<Text>();
			bigWinFeeText = tiaofu.Find("BigWinFee").GetComponent<Text>();
			RoomList roomList = HallInfo.Instance.roomList;
			if (roomList != null)
			{
				FakeTableInfo fakeTableInfo = roomList.fakeTableInfo;
				if (fakeTableInfo != null && fakeTableInfo.roomFee > 0)
				{
					ShowCostPanel(fakeTableInfo.roomFee);
					if (fakeTableInfo.bigWinFee > 0)
					{
						bigWinFeeText.text = GameCommon.ConvertLongNum2DisplayStrNew(fakeTableInfo.bigWinFee);
						bigWinFeeText.gameObject.SetActiveEx(true);
					}
					else
					{
						bigWinFeeText.gameObject.SetActiveEx(false);
					}
					return;
				}
				CloseCostPanel();
				Debug.LogError("roomFee error");
			}
			else
			{
				CloseCostPanel();
				Debug.LogError("roomList error");
			}
		}

		/// <summary>
		/// Hides by scaling to zero. This and ShowCostPanel both do nothing when InitCostPanel has
		/// not found TiaoFu.
		/// </summary>
		private void CloseCostPanel()
		{
			if (tiaofu != null)
			{
				tiaofu.localScale = Vector3.zero;
			}
		}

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
			darkCardTipComponent.UpdateState(31);
		}

		/// <summary>
		/// Re-lays out edge-anchored nodes from the view's left inset x. TiaoFu sits at x with
		/// height 145, and EffectPool and the juezhan node are stretched by x past both edges. Then
		/// it applies the camera size, the table music and the play mode, and opens any sniper or
		/// defending radar view that is still pending.
		/// </summary>
		protected override void OnEnable()
		{
			base.OnEnable();
			// A UIViewResize component is added on every enable.
			base.gameObject.AddComponent<UIViewResize>();
			float x = transform.GetComponent<RectTransform>().offsetMin.x;
			(transform.Find("TiaoFu") as RectTransform).anchoredPosition = new Vector2(x, 145f);
			(transform.Find("bottom_back") as RectTransform).sizeDelta = new Vector2(Screen.width, 62f);
			RectTransform effectPoolRect = transform.Find("EffectPool") as RectTransform;
			effectPoolRect.offsetMin = new Vector2(0f - x, 0f);
			effectPoolRect.offsetMax = new Vector2(x, 0f);
			RectTransform juezhanRect = transform.Find("juezhandonghua") as RectTransform;
			juezhanRect.offsetMin = new Vector2(0f - x, 0f);
			juezhanRect.offsetMax = new Vector2(x, 0f);
			ChangeCameraSize();
			SoundMgr.Instance.PlayBGAudio("bgm_table");
			TableManager.Instance.CurPlayMode = "dark_cards";
			if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
			{
				DDZUIMgr.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
			}
			if (Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo != null && Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo.miss)
			{
				DDZUIMgr.Instance.OpenWindow<UISniperAnchorRadarView>();
			}
			// The radar-miss info is cleared right after being read, so its view opens only once.
			Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;
			if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null && Singleton<DefendingAnchorMgr>.Instance._supeiResult.isDefending == 1)
			{
				DDZUIMgr.Instance.OpenWindow<UIDefendingAnchorMatchingRadarView>();
			}
			UpdateDecoratin();
			targetTask?.SetActiveEx(false);
		}

		/// <summary>
		/// Undoes the table's global state: clears defending anchor data, restores the camera size
		/// and hall music, unregisters DarkCardManager's messages, tears down QSequenceMgr, marks
		/// the player out of the table and clears the competition table data.
		/// </summary>
		protected override void OnDisable()
		{
			base.OnDisable();
			LobbyMgr.Instance.defendingAnchorInfo = null;
			Singleton<DefendingAnchorMgr>.Instance.Clear();
			RevertCameraSize();
			SoundMgr.Instance.PlayBGAudio("bgm_hall");
			DarkCardManager.Instance.UNRegisterMsg();
			EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ENTER_SCENE);
			QSequenceMgr.Instance.OnDestroy();
			DarkCardManager.Instance.inTable = false;
			Singleton<NewYearCompetitionMgr>.Instance.DistoryTableClearnData();
			Singleton<AnchorCompetitionMgr>.Instance.DistoryTableClearnData();
		}

		/// <summary>
		/// Instantiates one hidden instance per resource path into the pool, then plays it through
		/// ShowBigEffect; later calls with the same path reuse that instance. The load callback
		/// re-checks the dictionary because two calls for one path can both start loading before
		/// either finishes. The callback also does nothing if the pool transform or the dictionary
		/// is gone.
		/// </summary>
		public void LoadBigEffect(string resPath, float time = 4f, Transform parentTrans = null, float delay = 0f, Vector3 localPosition = default(Vector3), string roleId = "")
		{
			GameCommon.ColorDebug("fenrovia say LoadBigEffect resPath：" + resPath);
			if (bigEffDict == null)
			{
				bigEffDict = new Dictionary<string, DDZDarkCardEffCtrl>(StringComparer.Ordinal);
			}
			if (bigEffDict.ContainsKey(resPath))
			{
				GameCommon.ColorDebug("fenrovia say LoadBigEffect contain resPath：");
				StartCoroutine(ShowBigEffect(resPath, time, parentTrans, delay, localPosition, roleId));
			}
			else
			{
				ResourceMgr.Instance.LoadAsync(resPath, typeof(GameObject), delegate(UnityEngine.Object go)
				{
					GameCommon.ColorDebug("fenrovia say LoadBigEffect 1");
					if (effectPoolTrans != null && go != null && bigEffDict != null && !bigEffDict.ContainsKey(resPath))
					{
						GameCommon.ColorDebug("fenrovia say LoadBigEffect 2");
						GameObject effectObj = UnityEngine.Object.Instantiate(go as GameObject, effectPoolTrans);
						DDZDarkCardEffCtrl effCtrl = effectObj.TryAddComponent<DDZDarkCardEffCtrl>();
						effectObj.SetActiveEx(false);
						bigEffDict?.Add(resPath, effCtrl);
						StartCoroutine(ShowBigEffect(resPath, time, parentTrans, delay, localPosition, roleId));
					}
				});
			}
		}

		/// <summary>
		/// Same pooling as LoadBigEffect, for effects loaded by name through ResourceMgr.LoadEff
		/// and kept as plain GameObjects in the static effectDict.
		/// </summary>
		public void LoadEffect(string name, float time = 4f, Transform parentTrans = null, float delay = 0f, Vector3 localPosition = default(Vector3), string roleId = "")
		{
			if (effectDict == null)
			{
				effectDict = new Dictionary<string, GameObject>();
			}
			if (effectDict.ContainsKey(name))
			{
				StartCoroutine(ShowEffect(name, time, parentTrans, delay, localPosition, roleId));
			}
			else
			{
				ResourceMgr.Instance.LoadEff(name, delegate(GameObject go)
				{
					if (effectPoolTrans != null && go != null && effectDict != null && !effectDict.ContainsKey(name))
					{
						GameObject effectObj = UnityEngine.Object.Instantiate(go, effectPoolTrans);
						effectObj.SetActive(value: false);
						effectDict?.Add(name, effectObj);
						StartCoroutine(ShowEffect(name, time, parentTrans, delay, localPosition, roleId));
					}
				});
			}
		}

		/// <summary>
		/// Each path has a single pooled instance, so replaying one that is still showing switches
		/// it off and waits a frame before reuse. After delay seconds it counts as playing for time
		/// seconds; for example, delay 0.1 and time 2 show it from 0.1 s to 2.1 s. A path not in
		/// the cache only logs an error.
		/// </summary>
		public IEnumerator ShowBigEffect(string respath, float time = 4f, Transform parentTrans = null, float delay = 0f, Vector3 localPosition = default(Vector3), string roleId = "")
		{
			if (bigEffDict != null && bigEffDict.ContainsKey(respath))
			{
				DDZDarkCardEffCtrl effect = bigEffDict[respath];
				if (effect.isActiveAndEnabled)
				{
					effect.gameObject.SetActiveEx(false);
					yield return 0;
				}
				Transform effTrans = effect.transform;
				if (parentTrans != null)
				{
					// SetParent keeps the world position by default. Placing the instance under
					// parentTrans and then moving it back to the pool therefore leaves it where
					// localPosition put it relative to parentTrans.
					effTrans.SetParent(parentTrans);
					effTrans.localPosition = localPosition;
					effTrans.SetParent(effectPoolTrans);
				}
				yield return new WaitForSeconds(delay);
				playingEffectCount++;
				effect.gameObject.SetActiveEx(true);
				effect.Play();
				yield return new WaitForSeconds(time);
				playingEffectCount--;
				effect.gameObject.SetActiveEx(false);
			}
			else
			{
				Debug.LogError("no effect!");
			}
		}

		/// <summary>
		/// Same steps as ShowBigEffect for plain GameObjects from effectDict, and it also starts
		/// every Spine skeleton on the object once, through DealSkeletonGraphicAndAnimation.
		/// </summary>
		public IEnumerator ShowEffect(string name, float time = 4f, Transform parentTrans = null, float delay = 0f, Vector3 localPosition = default(Vector3), string roleId = "")
		{
			if (effectDict != null && effectDict.ContainsKey(name))
			{
				GameObject effect = effectDict[name];
				if (effect.activeSelf)
				{
					effect.SetActive(value: false);
					yield return 0;
				}
				Transform effTrans = effect.transform;
				if (parentTrans != null)
				{
					effTrans.SetParent(parentTrans);
					effTrans.localPosition = localPosition;
					effTrans.SetParent(effectPoolTrans);
				}
				yield return new WaitForSeconds(delay);
				playingEffectCount++;
				effect.SetActive(value: true);
				string aniName = CheckIsUnityAni(name);
				if (aniName != "")
				{
					Animator animator = effect.GetComponent<Animator>();
					if (animator != null)
					{
						animator.Play(aniName);
					}
					else
					{
						Debug.LogError("no ani");
					}
				}
				DealSkeletonGraphicAndAnimation(effect);
				yield return new WaitForSeconds(time);
				playingEffectCount--;
				effect.SetActive(value: false);
			}
			else
			{
				Debug.LogError("no effect!");
			}
		}

		/// <summary>
		/// Starts the skeleton on the object itself and on all children, including inactive ones,
		/// for both the UI and the world Spine component types.
		/// </summary>
		private void DealSkeletonGraphicAndAnimation(GameObject obj)
		{
			if (obj == null)
			{
				return;
			}
			DealSkeletonGraphic(obj.GetComponent<SkeletonGraphic>());
			SkeletonGraphic[] skeletonGraphics = obj.GetComponentsInChildren<SkeletonGraphic>(includeInactive: true);
			for (int i = 0; i < skeletonGraphics.Length; i++)
			{
				DealSkeletonGraphic(skeletonGraphics[i]);
			}
			DealSkeletonAnimation(obj.GetComponent<SkeletonAnimation>());
			SkeletonAnimation[] skeletonAnimations = obj.GetComponentsInChildren<SkeletonAnimation>(includeInactive: true);
			for (int j = 0; j < skeletonAnimations.Length; j++)
			{
				DealSkeletonAnimation(skeletonAnimations[j]);
			}
		}

		/// <summary>
		/// With a single animation, it plays that one once. Otherwise it checks only the first two
		/// animations and plays the first whose name contains "pad" on pad screens, or lacks it
		/// elsewhere. For example, with animations ["idle", "idle_pad"], a pad screen plays
		/// "idle_pad" and other screens play "idle".
		/// </summary>
		private void DealSkeletonGraphic(SkeletonGraphic skeleton)
		{
			if (skeleton == null)
			{
				return;
			}
			string targetName = (GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani");
			if (skeleton != null)
			{
				Spine.Animation[] items = skeleton.SkeletonData.Animations.Items;
				if (items.Length == 1)
				{
					skeleton.AnimationState.SetAnimation(0, items[0], loop: false);
					return;
				}
				for (int i = 0; i < 2; i++)
				{
					string aniName = ((!items[i].Name.Contains("pad")) ? "normal_ani" : "pad_ani");
					if (aniName.Equals(targetName))
					{
						skeleton.AnimationState.SetAnimation(0, items[i], loop: false);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Same rule as DealSkeletonGraphic, but for SkeletonAnimation, and it scans every
		/// animation instead of the first two. With one animation, the loop only reads that
		/// animation's name.
		/// </summary>
		private void DealSkeletonAnimation(SkeletonAnimation skeAni)
		{
			if (skeAni == null)
			{
				return;
			}
			if (skeAni != null)
			{
				string targetName = (GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani");
				Spine.ExposedList<Spine.Animation> animations = skeAni.skeleton.Data.Animations;
				if (animations.Count == 1)
				{
					string animationName = "";
					foreach (Spine.Animation ani in animations)
					{
						animationName = ani.Name;
					}
					skeAni.AnimationState.SetAnimation(0, animationName, loop: false);
				}
				else
				{
					foreach (Spine.Animation ani in animations)
					{
						string aniName = ((!ani.Name.Contains("pad")) ? "normal_ani" : "pad_ani");
						if (aniName.Equals(targetName))
						{
							skeAni.AnimationState.SetAnimation(0, ani.Name, loop: false);
							break;
						}
					}
				}
			}
		}

		public string CheckIsUnityAni(string name)
		{
			return "";
		}

		/// <summary>
		/// DestroyImmediate removes the child from the hierarchy at once, so the next child shifts
		/// into index i. Stepping i back keeps the loop on that slot until childCount reaches zero.
		/// </summary>
		public void ClearCardTypeEffect()
		{
			if (cardTypeEffTrans == null)
			{
				return;
			}
			for (int i = 0; i < cardTypeEffTrans.childCount; i++)
			{
				Transform child = cardTypeEffTrans.GetChild(i);
				if (child != null)
				{
					GameObject effectObj = child.gameObject;
					effectObj.SetActiveEx(false);
					UnityEngine.Object.DestroyImmediate(effectObj);
					i--;
				}
			}
		}

		/// <summary>
		/// Waits 2.6 s, flies the bell amount at the bell holder's position, then shows a pooled
		/// win effect 0.1 s later for 2 s. A seat id matching no position skips the flight but
		/// still plays the effect.
		/// </summary>
		public IEnumerator PlayGoldBellFullScreenAni(Table.XLUseGoldBellInfo info)
		{
			yield return new WaitForSeconds(2.6f);
			if (info.seatId == DarkCardManager.Instance.mySeatId)
			{
				myOperator.FlyScore(info.amount, 0);
			}
			else if (info.seatId == DarkCardManager.Instance.rightSeatId)
			{
				rightOperator.FlyScore(info.amount, 0);
			}
			else if (info.seatId == DarkCardManager.Instance.oppositeSeatId)
			{
				oppositeOperator.FlyScore(info.amount, 0);
			}
			else if (info.seatId == DarkCardManager.Instance.leftSeatId)
			{
				leftOperator.FlyScore(info.amount, 0);
			}
			LoadEffect(FxName.WinEffectNames[30], 2f, null, 0.1f);
		}

		/// <summary>
		/// Called when my seat gives up. It turns off chat and robot mode, hides the deck and my
		/// waiting animation, and removes sniper marks.
		/// </summary>
		public void EndGame()
		{
			darkCardBottomComponent.SetChatButton(active: false);
			SetTuoGuan(isTuoGuan: false);
			HideCardDeck();
			myOperator.transform.Find("dengdaizhong").GetComponent<SkeletonGraphic>().gameObject.SetActive(value: false);
			ClearSniperEffect();
		}

		public void OnClickTableBg()
		{
			myOperator.HideCardTypeTip();
		}

		/// <summary>
		/// Clears the table for the queue, then opens the matching radar only while a sniper match
		/// with a streamer is pending; otherwise it closes the radar.
		/// </summary>
		public void OnEnterQuene()
		{
			ClearTable();
			if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
			{
				DDZUIMgr.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
			}
			else
			{
				DDZUIMgr.Instance.CloseWindow<UISniperAnchorMatchingRadarView>();
			}
		}

		public void OnStartAnotherGame()
		{
			ClearTable();
			darkCardTipComponent.UpdateState(20);
		}

		/// <summary>
		/// Full reset: DarkCardManager state, popups, card-type effects and hearts. All hands and
		/// out cards are cleared without recovery, countdown texts are stopped, and round info,
		/// deck and clock are hidden. Sniper marks are removed. It runs at startup, on queue entry,
		/// on new games, on every table_info and on reconnects.
		/// </summary>
		public void ClearTable()
		{
			DarkCardManager.Instance.ResetInfo();
			ClearWindows();
			ClearCardTypeEffect();
			HideMyHeart();
			myOperator.ClearCards(recoverOutCard: false);
			myOperator.ResetHandCards();
			myOperator.HideCardTypeTip();
			myOperator.ResetTipIndex();
			myOperator.SetButtonState(show: false);
			myOperator.renshuTextGo.SetActive(value: false);
			rightPlayerHead.HideHeartInfo();
			rightOperator.ClearCards(recoverOutCard: false);
			rightOperator.ResetHandCards();
			rightOperator.renshuTextGo.SetActive(value: false);
			rightOperator.chongZhiZhongText.Stop();
			rightOperator.zhifuZhongText.Stop();
			oppositePlayerHead.HideHeartInfo();
			oppositeOperator.ClearCards(recoverOutCard: false);
			oppositeOperator.ResetHandCards();
			oppositeOperator.renshuTextGo.SetActive(value: false);
			oppositeOperator.chongZhiZhongText.Stop();
			oppositeOperator.zhifuZhongText.Stop();
			leftPlayerHead.HideHeartInfo();
			leftOperator.ClearCards(recoverOutCard: false);
			leftOperator.ResetHandCards();
			leftOperator.renshuTextGo.SetActive(value: false);
			leftOperator.chongZhiZhongText.Stop();
			leftOperator.zhifuZhongText.Stop();
			if (darkCardTopComponent != null)
			{
				darkCardTopComponent.HideRoundInfo();
			}
			HideCardDeck();
			StopOutCardClock();
			ClearSniperEffect();
		}

		/// <summary>
		/// Round-level reset that keeps hands on screen. A non-final round plays the deck animation
		/// and clears out cards with recovery; the final round clears them without recovery and no
		/// deck shows. Both paths stop the clock.
		/// </summary>
		public void ClearTableByRoundEnd(bool isFinal)
		{
			DarkCardManager.Instance.ResetInfoByRoundEnd();
			ClearWindows();
			ClearCardTypeEffect();
			myOperator.HideCardTypeTip();
			myOperator.ResetTipIndex();
			myOperator.SetButtonState(show: false);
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
			if (!isFinal)
			{
				ShowCardDeckBigByAni(delegate
				{
					myOperator.ClearCards(recoverOutCard: true);
					rightOperator.ClearCards(recoverOutCard: true);
					oppositeOperator.ClearCards(recoverOutCard: true);
					leftOperator.ClearCards(recoverOutCard: true);
					// Wait before the deck shrinks back. With round start data it is 0.1 + 0.03 ×
					// (6 + 2 × (round − 1)), so round 1 gives 0.28 s and round 3 gives 0.4 s;
					// without that data it is 0.76 s.
					float delaySec = 0.76f;
					if (DarkCardManager.Instance.roundStartResult != null)
					{
						TableCallRoundStartResult roundStartResult = DarkCardManager.Instance.roundStartResult;
						delaySec = 0.1f + 0.03f * (6 + (roundStartResult.round - 1) * 2);
					}
					GameCommon.DelayCallBack(delaySec, delegate
					{
						ShowCardDeckNormalByAni();
					});
					// Positions whose renshu text is showing get their hand cards back through the
					// operator's recovery coroutine. My position is not checked.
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
				myOperator.ClearCards(recoverOutCard: false);
				rightOperator.ClearCards(recoverOutCard: false);
				oppositeOperator.ClearCards(recoverOutCard: false);
				leftOperator.ClearCards(recoverOutCard: false);
			}
			StopOutCardClock();
		}

		/// <summary>
		/// Closes the table's popups and the loading view. Clears, game wins and my own renshu call
		/// it.
		/// </summary>
		public void ClearWindows()
		{
			DDZUIMgr.Instance.CloseWindow<UIStartupFundTipView>();
			DDZUIMgr.Instance.CloseWindow<UIStartupFundView>();
			DDZUIMgr.Instance.CloseWindow<UIPersonalInfoInGameView>();
			DDZUIMgr.Instance.CloseWindow<DDZSendMagicView>();
			DDZUIMgr.Instance.CloseWindow<DDZMagicSmilesTipView>();
			DDZUIMgr.Instance.CloseWindow<UIBagView>();
			DDZUIMgr.Instance.CloseWindow<UISettingView>();
			DDZUIMgr.Instance.CloseWindow<UITargetTaskView>();
			DDZUIMgr.Instance.CloseWindow<UIStoreViewInGame>();
			DDZUIMgr.Instance.CloseWindow<ChatPanelView>();
			DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftView>();
			DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftBView>();
			DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftCView>();
			DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftFansMatchView>();
			DDZUIMgr.Instance.CloseWindow<UIGameRuleView>();
			DDZUIMgr.Instance.CloseWindow<UIChongHuiDianFengView>();
			DDZUIMgr.Instance.CloseWindow<DarkCardScoreRecord>();
			DDZUIMgr.Instance.CloseWindow<DarkCardObtainTicket>();
			DDZUIMgr.Instance.CloseWindow<DarkCardObtainTicketTip>();
			DDZUIMgr.Instance.CloseWindow<DarkCardLoseTicket>();
			UIRewardPopupsMgr.Instance.CloseWindowNormal();
			UILoadingView.Instance.CloseLoading();
		}

		/// <summary>
		/// Hidden during replays. Otherwise it fills my head from UserData: avatar, free plus table
		/// chips, title and frame.
		/// </summary>
		private void ShowMyHead()
		{
			if (ReplayManager.Instance.isReplay)
			{
				myPlayerHead.gameObject.SetActiveEx(false);
				return;
			}
			long curChip = UserData.Instance.chip + UserData.Instance.tableChip;
			myPlayerHead.NewUpdateUserAvatar(UserData.Instance.purl);
			myPlayerHead.NewUpdatePlayerNormalGold(curChip);
			myPlayerHead.UpdateTitle(UserData.Instance.userTitleInfo.title, 0.85f, UserData.Instance.userName);
			myPlayerHead.UpdateHeadFrame(1001);
			myPlayerHead.gameObject.SetActiveEx(true);
		}

		/// <summary>
		/// Each call handles at most one queued message. Nothing is handled before LoadRes
		/// finishes, or while the fans match settlement view is open.
		/// </summary>
		private void Update()
		{
			if (!isinitfinsh || (FansMatchManager310.Instance.isFansMatchMode && DDZUIMgr.Instance.GetWindowActive<UIFansMatchSettlementView310>()))
			{
				return;
			}
			HandleMessage();
		}

		/// <summary>
		/// Rebuilds a running game after reconnect. It asks the server for the round flow, clears
		/// the table, and restores round info and golden bell marks. Then, for each position
		/// present in tableseatDict, it fills the head, cards and bankrupt state, followed by
		/// hearts, sniper marks and fans match nodes. Finally it reopens the message gate that
		/// table_info closed.
		/// </summary>
		public void ChongLian()
		{
			DarkCardManager.Instance.SendRoundFlow();
			ClearTable();
			if (DarkCardManager.Instance.tableInfo != null)
			{
				darkCardTopComponent.ShowRoundInfo(DarkCardManager.Instance.tableInfo.round, DarkCardManager.Instance.tableInfo.totalRound);
				List<int> goldenBellSeatIds = DarkCardManager.Instance.tableInfo.goldenBellSeatIds;
				if (goldenBellSeatIds != null)
				{
					for (int i = 0; i < goldenBellSeatIds.Count; i++)
					{
						int seatId = goldenBellSeatIds[i];
						if (seatId == DarkCardManager.Instance.mySeatId)
						{
							myPlayerHead.ShowJinZhongAni();
						}
						else if (seatId == DarkCardManager.Instance.rightSeatId)
						{
							rightPlayerHead.ShowJinZhongAni();
						}
						else if (seatId == DarkCardManager.Instance.oppositeSeatId)
						{
							oppositePlayerHead.ShowJinZhongAni();
						}
						else if (seatId == DarkCardManager.Instance.leftSeatId)
						{
							leftPlayerHead.ShowJinZhongAni();
						}
					}
				}
			}
			if (DarkCardManager.Instance.tableseatDict.ContainsKey(DarkCardManager.Instance.mySeatId))
			{
				Table.TableSeat mySeat = DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.mySeatId];
				myPlayerHead.SetPlayerNormalInfo(mySeat, DarkCardManager.Instance.mySeatId, myPlayerHead.transform.parent, myPlayerHead.transform.localPosition);
				InitCardsByReConnect(mySeat, DarkCardManager.Instance.mySeatId);
				UpdatePlayerStateByReConnect(mySeat, DarkCardManager.Instance.mySeatId);
			}
			if (DarkCardManager.Instance.tableseatDict.ContainsKey(DarkCardManager.Instance.rightSeatId))
			{
				Table.TableSeat rightSeat = DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.rightSeatId];
				rightPlayerHead.SetPlayerNormalInfo(rightSeat, DarkCardManager.Instance.rightSeatId, rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, isSelf: false);
				rightPlayerHead.gameObject.SetActiveEx(true);
				InitCardsByReConnect(rightSeat, DarkCardManager.Instance.rightSeatId);
				UpdatePlayerStateByReConnect(rightSeat, DarkCardManager.Instance.rightSeatId);
			}
			if (DarkCardManager.Instance.tableseatDict.ContainsKey(DarkCardManager.Instance.oppositeSeatId))
			{
				Table.TableSeat oppositeSeat = DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.oppositeSeatId];
				oppositePlayerHead.SetPlayerNormalInfo(oppositeSeat, DarkCardManager.Instance.oppositeSeatId, oppositePlayerHead.transform.parent, oppositePlayerHead.transform.localPosition, isSelf: false);
				oppositePlayerHead.gameObject.SetActiveEx(true);
				InitCardsByReConnect(oppositeSeat, DarkCardManager.Instance.oppositeSeatId);
				UpdatePlayerStateByReConnect(oppositeSeat, DarkCardManager.Instance.oppositeSeatId);
			}
			if (DarkCardManager.Instance.tableseatDict.ContainsKey(DarkCardManager.Instance.leftSeatId))
			{
				Table.TableSeat leftSeat = DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.leftSeatId];
				leftPlayerHead.SetPlayerNormalInfo(leftSeat, DarkCardManager.Instance.leftSeatId, leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, isSelf: false);
				leftPlayerHead.gameObject.SetActiveEx(true);
				InitCardsByReConnect(leftSeat, DarkCardManager.Instance.leftSeatId);
				UpdatePlayerStateByReConnect(leftSeat, DarkCardManager.Instance.leftSeatId);
			}
			// Indexes tableseatDict for the three other positions without checking the keys.
			// table_info adds keys 1 to 4 before calling here. Health lists are indexed by seat id
			// − 1.
			if (DarkCardManager.Instance.isDarkCardStarRoom && DarkCardManager.Instance.tableInfo != null)
			{
				UpdateMyHeart(DarkCardManager.Instance.tableInfo.healthPoints[DarkCardManager.Instance.mySeatId - 1], DarkCardManager.Instance.preHealthPoints[DarkCardManager.Instance.mySeatId - 1], 0, showAni: false, Vector3.zero);
				if (DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.rightSeatId].uid > 0)
				{
					rightPlayerHead.UpdateHeartInfo(DarkCardManager.Instance.tableInfo.healthPoints[DarkCardManager.Instance.rightSeatId - 1], DarkCardManager.Instance.preHealthPoints[DarkCardManager.Instance.rightSeatId - 1], 0, showAni: false, Vector3.zero);
				}
				if (DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.oppositeSeatId].uid > 0)
				{
					oppositePlayerHead.UpdateHeartInfo(DarkCardManager.Instance.tableInfo.healthPoints[DarkCardManager.Instance.oppositeSeatId - 1], DarkCardManager.Instance.preHealthPoints[DarkCardManager.Instance.oppositeSeatId - 1], 0, showAni: false, Vector3.zero);
				}
				if (DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.leftSeatId].uid > 0)
				{
					leftPlayerHead.UpdateHeartInfo(DarkCardManager.Instance.tableInfo.healthPoints[DarkCardManager.Instance.leftSeatId - 1], DarkCardManager.Instance.preHealthPoints[DarkCardManager.Instance.leftSeatId - 1], 0, showAni: false, Vector3.zero);
				}
			}
			else
			{
				HideMyHeart();
				rightPlayerHead.HideHeartInfo();
				oppositePlayerHead.HideHeartInfo();
				leftPlayerHead.HideHeartInfo();
			}
			// An active sniping state with a streamer replays the flying mark and puts hunter
			// marks on the three other heads, as in Receive_MatchSuccess.
			bool isSniping = ((Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null) ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.isSniping : false);
			int streamerId = ((Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null) ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.streamerId : 0);
			if (isSniping && streamerId > 0)
			{
				SniperAnchorPlaySniperEffect2(streamerId);
				if (streamerId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.mySeatId].uid)
				{
					leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
				}
				else if (streamerId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.leftSeatId].uid)
				{
					myPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
				}
				else if (streamerId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.rightSeatId].uid)
				{
					myPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
				}
				else if (streamerId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.oppositeSeatId].uid)
				{
					myPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
				}
			}
			// In fans match, the settlement view and the prompt close, and the table node shows
			// the elimination score.
			if (FansMatchManager310.Instance.isFansMatchMode)
			{
				ShowFansMatchHunters();
				ShowSniperEffects();
				DDZUIMgr.Instance.CloseWindow<UIJiesuanDarkCard>();
				fansMatchPromptMessage.gameObject.SetActiveEx(false);
				fansMatchTableNode.gameObject.SetActiveEx(true);
				fansMatchTableNode.SetEliminateScore(DarkCardManager.Instance.tableInfo.fansMatchInfo.outScore);
			}
			canNext = true;
		}

		/// <summary>
		/// Picks the operator for the seat and redraws its hand from the seat data. It then
		/// restores the phase by state: 10 shows my buttons with a 15 s clock, or the other seat's
		/// choosing state. 20 shows the clock, plus the out cards and card-type effect, or the
		/// face-down deck when no cards were played. 30 shows the out cards and effect.
		/// HandleMessage writes these same numbers into MyCurState on dc_start_out_card, my
		/// dc_out_card and dc_battle_result. Other states only redraw the hand.
		/// </summary>
		public void InitCardsByReConnect(Table.TableSeat tableSeat, int seatId)
		{
			DarkCardBaseOperator darkCardBaseOperator = null;
			if (seatId == DarkCardManager.Instance.mySeatId)
			{
				darkCardBaseOperator = myOperator;
			}
			else if (seatId == DarkCardManager.Instance.rightSeatId)
			{
				darkCardBaseOperator = rightOperator;
			}
			else if (seatId == DarkCardManager.Instance.oppositeSeatId)
			{
				darkCardBaseOperator = oppositeOperator;
			}
			else if (seatId == DarkCardManager.Instance.leftSeatId)
			{
				darkCardBaseOperator = leftOperator;
			}
			if (tableSeat == null || darkCardBaseOperator == null)
			{
				return;
			}
			darkCardBaseOperator.ClearCards(recoverOutCard: false);
			int state = tableSeat.state;
			List<int> handCards = tableSeat.card;
			List<int> disCards = tableSeat.disCards;
			GameCommon.ColorDebug("fenrovia say reconnect state:" + state);
			GameCommon.ColorDebug("fenrovia say reconnect handCards:" + string.Join(", ", handCards));
			GameCommon.ColorDebug("fenrovia say reconnect outCards:" + string.Join(", ", disCards));
			darkCardBaseOperator.RefreshHandCards(handCards);
			switch (state)
			{
			case 10:
				if (seatId == DarkCardManager.Instance.mySeatId)
				{
					myOperator.SetButtonState(show: true);
					StopOutCardClock();
					PlayOutCardClock(15);
				}
				else
				{
					SetPlayerXuanpaizhong(seatId);
				}
				break;
			case 20:
				ShowOutCardClock();
				PlayOutCardClock(15);
				if (disCards.Count > 0)
				{
					string cardType = DarkCardHelper.GetCardType(disCards, out List<int> maxCards);
					darkCardBaseOperator.AddCardsToOutCards(disCards, seatId);
					darkCardBaseOperator.LoadCardTypeEff(cardType, maxCards, cardTypeEffTrans, seatId);
				}
				else
				{
					darkCardBaseOperator.ShowOutCardDeck();
				}
				break;
			case 30:
			{
				string cardType = DarkCardHelper.GetCardType(disCards, out List<int> maxCards);
				darkCardBaseOperator.AddCardsToOutCards(disCards, seatId);
				darkCardBaseOperator.LoadCardTypeEff(cardType, maxCards, cardTypeEffTrans, seatId);
				break;
			}
			}
		}

		/// <summary>
		/// bankruptState 0 marks the seat normal with its chip count, 1 or 2 starts the recharge
		/// countdown from leftOptime, and 3 shows renshu. Any other value changes nothing.
		/// </summary>
		private void UpdatePlayerStateByReConnect(Table.TableSeat tableSeat, int seatId)
		{
			if (tableSeat.bankruptState == 0)
			{
				SetPlayerNormalAndUpdateGold(seatId, tableSeat.chip);
			}
			else if (tableSeat.bankruptState == 1 || tableSeat.bankruptState == 2)
			{
				SetPlayerChongzhizhong(seatId, tableSeat.leftOptime);
			}
			else if (tableSeat.bankruptState == 3)
			{
				SetPlayerRenshu(seatId);
			}
		}

		public void HandleMessage()
		{
			if (DarkCardManager.Instance.actionList.Count > 0 && canNext)
			{
				TMsgBody msgBody = DarkCardManager.Instance.actionList.Dequeue();
				string name = msgBody.Name;
				string actionName = msgBody.ActionName;
				// actionListState is dequeued in step with actionList, so the two queues must be
				// filled together. A state of 1 reaches BattleResultHandler as isBackgroundMsg:
				// chips are set at once and score flights are skipped.
				bool isBackgroundMsg = DarkCardManager.Instance.actionListState.Dequeue() == 1;
				if (DarkCardManager.Instance.isTuoGuan)
				{
					myOperator.SetButtonState(show: false);
				}
				// Closes the gate until ChongLian or TableinfoHandler reopens it, resets the
				// table, and records the new table's room, seats and positions.
				if (name.Equals("table_info"))
				{
					canNext = false;
					ClearTable();
					DarkCardManager.Instance.inQuene = false;
					DarkCardManager.Instance.innerTable = 1;
					XLManager.Instance.inGame = true;
					shouldShowTargetTask = true;
					darkCardTopComponent.ShowSharkChargeIcon();
					DarkCardsKingMgr.Instance.SendDarkCardsKingInfo();
					CloseCostPanel();
					DarkCardManager.Instance.videoRankData = null;
					Table.TableInfo tableInfo = (msgBody.registerObj as TableInfoPackage).result;
					DarkCardManager.Instance.tableInfo = tableInfo;
					Singleton<NewYearCompetitionMgr>.Instance.curRoomId = tableInfo.roomId;
					RoomMgr.Instance.curRoomId = tableInfo.roomId;
					darkCardTopComponent.InitRoundInfo(tableInfo.totalRound);
					darkCardBottomComponent.SetChatButton(active: true);
					EventCenter.Instance.SendEvent(UIEventType.UI_CHANGE_TABLE_BG_TEMP, tableInfo.tableKindId);
					EventCenter.Instance.SendEvent(UIEventType.DarkCard_UpdateBackState, 0);
					// Seats are keyed 1 to 4 in server order; every later per-seat lookup reads
					// this dictionary.
					DarkCardManager.Instance.tableseatDict = new Dictionary<int, Table.TableSeat>();
					DarkCardManager.Instance.tableseatDict.Add(1, DarkCardManager.Instance.tableInfo.seat1);
					DarkCardManager.Instance.tableseatDict.Add(2, DarkCardManager.Instance.tableInfo.seat2);
					DarkCardManager.Instance.tableseatDict.Add(3, DarkCardManager.Instance.tableInfo.seat3);
					DarkCardManager.Instance.tableseatDict.Add(4, DarkCardManager.Instance.tableInfo.seat4);
					DarkCardManager.Instance.tableUserIdDict = new Dictionary<int, int>();
					// Two seats may report the same uid, for example two empty seats that both
					// carry uid 0; the later seat then holds that key.
					DarkCardManager.Instance.tableUserIdDict[DarkCardManager.Instance.tableInfo.seat1.uid] = 1;
					DarkCardManager.Instance.tableUserIdDict[DarkCardManager.Instance.tableInfo.seat2.uid] = 2;
					DarkCardManager.Instance.tableUserIdDict[DarkCardManager.Instance.tableInfo.seat3.uid] = 3;
					DarkCardManager.Instance.tableUserIdDict[DarkCardManager.Instance.tableInfo.seat4.uid] = 4;
					if (tableInfo.seat1.uid == UserData.Instance.userId)
					{
						DarkCardManager.Instance.mySeatId = 1;
						DarkCardManager.Instance.rightSeatId = 2;
						DarkCardManager.Instance.oppositeSeatId = 3;
						DarkCardManager.Instance.leftSeatId = 4;
					}
					else if (tableInfo.seat2.uid == UserData.Instance.userId)
					{
						DarkCardManager.Instance.mySeatId = 2;
						DarkCardManager.Instance.rightSeatId = 3;
						DarkCardManager.Instance.oppositeSeatId = 4;
						DarkCardManager.Instance.leftSeatId = 1;
					}
					else if (tableInfo.seat3.uid == UserData.Instance.userId)
					{
						DarkCardManager.Instance.mySeatId = 3;
						DarkCardManager.Instance.rightSeatId = 4;
						DarkCardManager.Instance.oppositeSeatId = 1;
						DarkCardManager.Instance.leftSeatId = 2;
					}
					else if (tableInfo.seat4.uid == UserData.Instance.userId)
					{
						DarkCardManager.Instance.mySeatId = 4;
						DarkCardManager.Instance.rightSeatId = 1;
						DarkCardManager.Instance.oppositeSeatId = 2;
						DarkCardManager.Instance.leftSeatId = 3;
					}
					// TableManager stores positions under fixed keys: 1001 mine, 1002 left, 1003
					// right, 1004 opposite. BattleResultHandler uses the same keys for the gold
					// flights.
					TableManager.Instance.SetPlayerTableSeatData(1001, DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.mySeatId]);
					TableManager.Instance.SetPlayerTableSeatData(1002, DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.leftSeatId]);
					TableManager.Instance.SetPlayerTableSeatData(1003, DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.rightSeatId]);
					TableManager.Instance.SetPlayerTableSeatData(1004, DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.oppositeSeatId]);
					EventCenter.Instance.SendEvent(4206);
					myOperator.tableClock.SetDecoration(1001);
					DarkCardManager.Instance.myGender = DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.mySeatId].sex;
					DarkCardManager.Instance.leftGender = DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.leftSeatId].sex;
					DarkCardManager.Instance.rightGender = DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.rightSeatId].sex;
					DarkCardManager.Instance.oppositeGender = DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.oppositeSeatId].sex;
					UpdateRoomDesc();
					darkCardBottomComponent.UpdateInfoContent(tableInfo.config.roommulti);
					darkCardBottomComponent.AutoShowRuleTip();
					myPlayerHead.SetPlayerDataInfo(DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.mySeatId].uid, DarkCardManager.Instance.mySeatId);
					leftPlayerHead.SetPlayerDataInfo(DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.leftSeatId].uid, DarkCardManager.Instance.leftSeatId);
					rightPlayerHead.SetPlayerDataInfo(DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.rightSeatId].uid, DarkCardManager.Instance.rightSeatId);
					oppositePlayerHead.SetPlayerDataInfo(DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.oppositeSeatId].uid, DarkCardManager.Instance.oppositeSeatId);
					myOperator.SetPlayerDataInfo(DarkCardManager.Instance.mySeatId);
					leftOperator.SetPlayerDataInfo(DarkCardManager.Instance.leftSeatId);
					rightOperator.SetPlayerDataInfo(DarkCardManager.Instance.rightSeatId);
					oppositeOperator.SetPlayerDataInfo(DarkCardManager.Instance.oppositeSeatId);
					DarkCardManager.Instance.ccrc = tableInfo.stat.ccrc;
					DarkCardManager.Instance.preHealthPoints = tableInfo.healthPoints;
					InitMyHeart();
					// A reconnect rebuilds the running game immediately and allows robot mode and
					// settlement. A fresh table first plays the match view in TableinfoHandler.
					if (tableInfo.isReconnect)
					{
						ChongLian();
						DarkCardManager.Instance.canTuoGuan = true;
						DarkCardManager.Instance.canShowJiesuan = true;
					}
					else
					{
						StartCoroutine(TableinfoHandler(tableInfo));
					}
					UITaskMgr.Instance.SendGetTaskInfoMsg();
				}
				else if (name.Equals("table_call") && actionName != null)
				{
					switch (actionName)
					{
					default:
						break;
					case "dc_cards_rate":
					{
						GameCommon.ColorDebug("fenrovia say 接收 dc_cards_rate");
						TableCallCardsRateResult cardsRateResult = (msgBody.registerObj as TableCallCardsRatePackage).result;
						if (cardsRateResult != null)
						{
							DarkCardManager.Instance.cardsRateResult = cardsRateResult;
						}
						break;
					}
					// Round 1 closes the match view. Every round re-enables the battle tip and
					// clears card-type effects, then hands off to DealRoundStart, which keeps the
					// gate closed until RoundStartHandler ends.
					case "dc_round_start":
					{
						GameCommon.ColorDebug("fenrovia say 接收 dc_round_start");
						TableCallRoundStartResult roundStartResult = (msgBody.registerObj as TableCallRoundStartPackage).result;
						if (roundStartResult != null)
						{
							if (roundStartResult.round == 1)
							{
								EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
							}
							canShowBattleAni = true;
							ClearCardTypeEffect();
							DarkCardManager.Instance.MyCurState = 9;
							darkCardBottomComponent.UpdateInfoContent(roundStartResult.roommulti);
							DealRoundStart(roundStartResult);
						}
						break;
					}
					case "dc_start_out_card":
					{
						GameCommon.ColorDebug("fenrovia say 接收 dc_start_out_card");
						TableCallDarkCardStartOutCardResult startOutCardResult = (msgBody.registerObj as TableCallDarkCardStartOutCardPackage).result;
						if (startOutCardResult != null)
						{
							DarkCardManager.Instance.MyCurState = 10;
							DealStartOutCard(startOutCardResult);
						}
						break;
					}
					case "dc_out_card":
					{
						GameCommon.ColorDebug("fenrovia say 接收 dc_out_card");
						TableCallDarkCardChuPaiResult outCardResult = (msgBody.registerObj as TableCallDarkCardChuPaiPackage).result;
						if (outCardResult != null)
						{
							if (outCardResult.seatId == DarkCardManager.Instance.mySeatId)
							{
								DarkCardManager.Instance.MyCurState = 20;
							}
							DealOutCard(outCardResult);
						}
						break;
					}
					case "dc_show_card":
					{
						GameCommon.ColorDebug("fenrovia say 接收 dc_show_card");
						TableCallDarkCardLiangPaiResult liangPaiResult = (msgBody.registerObj as TableCallDarkCardLiangPaiPackage).result;
						if (liangPaiResult != null)
						{
							StopOutCardClock();
							DarkCardManager.Instance.liangPaiResult = liangPaiResult;
							DarkCardManager.Instance.MyCurState = 21;
							liangpaiCoroutine = StartCoroutine(LiangCardHander());
						}
						break;
					}
					case "dc_battle_result":
					{
						GameCommon.ColorDebug("fenrovia say 接收 dc_battle_result");
						TableCallDarkCardBattleResult battleResult = (msgBody.registerObj as TableCallDarkCardBattlePackage).result;
						if (battleResult != null)
						{
							DarkCardManager.Instance.MyCurState = 30;
							battleCoroutine = StartCoroutine(BattleResultHandler(battleResult, isBackgroundMsg));
						}
						break;
					}
					case "dc_round_end":
					{
						GameCommon.ColorDebug("fenrovia say 接收 dc_round_end");
						TableCallRoundEndResult roundEndResult = (msgBody.registerObj as TableCallRoundEndPackage).result;
						if (roundEndResult != null)
						{
							// Any reveal or battle sequence still running is stopped before the
							// round's cards are cleared.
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
						break;
					}
					// Each flow entry needs at least three fields. An entry ["a","b","c"] under
					// key "2" becomes a row of the round label for 2, "a:b" and "c". scoreString
					// is rebuilt from scratch on every message.
					case "dc_round_flow":
					{
						TableCallDarkCardRoundFlowResult roundFlowResult = (msgBody.registerObj as TableCallDarkCardRoundFlowPackage).result;
						GameCommon.ColorDebug("fenrovia say 接收 dc_round_flow");
						if (roundFlowResult != null)
						{
							DarkCardManager.Instance.totalDeltaChip = roundFlowResult.totalDeltaChip;
							Dictionary<string, List<List<string>>> roundFlow = roundFlowResult.roundFlow;
							DarkCardManager.Instance.scoreString.Clear();
							foreach (KeyValuePair<string, List<List<string>>> item in roundFlow)
							{
								string roundKey = item.Key;
								List<List<string>> flows = item.Value;
								for (int j = 0; j < flows.Count; j++)
								{
									List<string> flow = flows[j];
									List<string> row = new List<string>();
									row.Add("第" + roundKey + "局");
									row.Add(flow[0] + ":" + flow[1]);
									row.Add(flow[2]);
									DarkCardManager.Instance.scoreString.Add(row);
								}
							}
							EventCenter.Instance.SendEvent(UIEventType.DarkCard_UPDATE_RECORD);
						}
						break;
					}
					// Clears the table as a final round. Then, for each user id key, parsed as an
					// int, it shows the other seats' remaining cards face up, sorted by real
					// value, and lays out every seat's out cards; my seat only gets its out cards.
					// Each id must be in tableUserIdDict, or the lookup throws.
					case "dc_game_over_hand_cards":
					{
						DarkCardGameOverCardsInfo gameOverCardsResult = (msgBody.registerObj as TableCallDarkCardGameOverCardsPackage).result;
						GameCommon.ColorDebug("fenrovia say 接收 dc_game_over_hand_cards");
						if (gameOverCardsResult != null)
						{
							ClearTableByRoundEnd(isFinal: true);
							foreach (KeyValuePair<string, DarkCardGameOverHandCards> gameOverHandCard in gameOverCardsResult.gameOverHandCards)
							{
								int userId = int.Parse(gameOverHandCard.Key);
								DarkCardGameOverHandCards overHandCards = gameOverHandCard.Value;
								int overSeatId = DarkCardManager.Instance.tableUserIdDict[userId];
								List<int> leftCards = overHandCards.leftCards;
								List<int> outCards = overHandCards.outCards;
								leftCards.Sort(DarkCardHelper.CompareByRealVal);
								if (overSeatId == DarkCardManager.Instance.mySeatId)
								{
									myOperator.AddCardsToOutCards(outCards, overSeatId);
									myOperator.renshuTextGo.SetActiveEx(false);
								}
								else if (overSeatId == DarkCardManager.Instance.rightSeatId)
								{
									rightOperator.ShowAllHandCardsByOver(leftCards);
									rightOperator.AddCardsToOutCards(outCards, overSeatId);
									rightOperator.renshuTextGo.SetActiveEx(false);
								}
								else if (overSeatId == DarkCardManager.Instance.oppositeSeatId)
								{
									oppositeOperator.ShowAllHandCardsByOver(leftCards);
									oppositeOperator.AddCardsToOutCards(outCards, overSeatId);
									oppositeOperator.renshuTextGo.SetActiveEx(false);
								}
								else if (overSeatId == DarkCardManager.Instance.leftSeatId)
								{
									leftOperator.ShowAllHandCardsByOver(leftCards);
									leftOperator.AddCardsToOutCards(outCards, overSeatId);
									leftOperator.renshuTextGo.SetActiveEx(false);
								}
							}
						}
						break;
					}
					case "dc_player_game_win":
					{
						DarkCardGameOverInfo gameOverInfo = (msgBody.registerObj as TableCallDarkCardGameOverPackage).result;
						GameCommon.ColorDebug("fenrovia say 接收 dc_player_game_win");
						// Ignored while waiting in the queue for the next game. Otherwise it
						// closes the gate until GameWinHandler has shown the settlement, and stops
						// robot mode, AI marks and countdown texts first.
						if (gameOverInfo == null || DarkCardManager.Instance.inQuene)
						{
							break;
						}
						DarkCardManager.Instance.gameOverInfo = gameOverInfo;
						HideTargetTask();
						Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(isReStartGame: true);
						shouldShowTargetTask = false;
						UIJiesuanMgr.Instance.shouldPlayPartnerVoice = true;
						canNext = false;
						TableLogicCtrl.Instance.SetReconnectFlag(isReconnect: false);
						SetTuoGuan(isTuoGuan: false);
						myPlayerHead.ChangeAiHeadShow(showAi: false);
						leftPlayerHead.ChangeAiHeadShow(showAi: false);
						rightPlayerHead.ChangeAiHeadShow(showAi: false);
						oppositePlayerHead.ChangeAiHeadShow(showAi: false);
						leftOperator.chongZhiZhongText.Stop();
						leftOperator.zhifuZhongText.Stop();
						rightOperator.chongZhiZhongText.Stop();
						rightOperator.zhifuZhongText.Stop();
						oppositeOperator.chongZhiZhongText.Stop();
						oppositeOperator.zhifuZhongText.Stop();
						StartCoroutine(GameWinHandler(gameOverInfo));
						break;
					}
					case "dc_robot":
					{
						DarkCardRobotInfo robotInfo = (msgBody.registerObj as TableCallDarkCardRobotPackage).result;
						// My Op and Hint nodes are switched on if Op was off, before the robot
						// flag is applied to the named seat.
						if (!myOperator.transform.Find("Op").gameObject.activeSelf)
						{
							myOperator.transform.Find("Op").gameObject.SetActive(value: true);
							myOperator.transform.Find("Hint").gameObject.SetActive(value: true);
						}
						if (robotInfo != null)
						{
							SetTuoGuan(robotInfo.tuoGuan, robotInfo.seatId);
						}
						break;
					}
					case "dc_bankrupt":
					{
						GameCommon.ColorDebug("fenrovia say 接收 dc_bankrupt, canNext:" + canNext);
						DarkCardBankruptInfo bankruptInfo = (msgBody.registerObj as TableCallDarkCardBankruptPackage).result;
						if (bankruptInfo != null)
						{
							// The timeout is lowered by one in place, so both the stored
							// bankruptInfo and the countdowns use the reduced value; for example,
							// 30 becomes 29.
							bankruptInfo.bankruptTimeout--;
							DarkCardManager.Instance.bankruptInfo = bankruptInfo;
							foreach (int bankruptSeatId in bankruptInfo.bankruptSeatIds)
							{
								SetPlayerChongzhizhong(bankruptSeatId, bankruptInfo.bankruptTimeout);
							}
							// effects_defaultAll and effects_default each trigger the role's
							// killAct effect, with 1 and 0 as the third argument respectively.
							// Both can fire for one message.
							if (bankruptInfo.roleEffects != null && !string.IsNullOrEmpty(bankruptInfo.roleEffects.roleId))
							{
								if (bankruptInfo.roleEffects.effects.Contains("effects_defaultAll"))
								{
									RoleEffectManager.Instance.ShowRoleEffect(bankruptInfo.roleEffects.roleId, "killAct", 1, 1);
								}
								if (bankruptInfo.roleEffects.effects.Contains("effects_default"))
								{
									RoleEffectManager.Instance.ShowRoleEffect(bankruptInfo.roleEffects.roleId, "killAct", 0, 1);
								}
							}
						}
						break;
					}
					case "dc_bankrupt_failure":
					{
						GameCommon.ColorDebug("fenrovia say 接收 dc_bankrupt_failure");
						TableCallDarkCardBankruptChargingFailureResult failureResult = (msgBody.registerObj as TableCallDarkCardBankruptChargingFailurePackage).result;
						if (failureResult != null)
						{
							int failureSeatId = DarkCardManager.Instance.tableUserIdDict[failureResult.failureUserId];
							SetPlayerRenshu(failureSeatId);
							if (failureResult.roleEffects != null && !string.IsNullOrEmpty(failureResult.roleEffects.roleId))
							{
								if (failureResult.roleEffects.effects.Contains("effects_defaultAll"))
								{
									RoleEffectManager.Instance.ShowRoleEffect(failureResult.roleEffects.roleId, "killAct", 1, 1);
								}
								if (failureResult.roleEffects.effects.Contains("effects_default"))
								{
									RoleEffectManager.Instance.ShowRoleEffect(failureResult.roleEffects.roleId, "killAct", 0, 1);
								}
							}
						}
						break;
					}
					case "dc_bankrupt_charging_succeed":
					{
						GameCommon.ColorDebug("fenrovia say 接收 dc_bankrupt_charging_succeed");
						TableCallDarkCardBankruptChargingSucceedResult succeedResult = (msgBody.registerObj as TableCallDarkCardBankruptChargingSucceedPackage).result;
						if (succeedResult != null)
						{
							// The recharged seat returns to normal with its new chips, and the
							// golden bell seat named in the result gets the bell mark.
							int successSeatId = DarkCardManager.Instance.tableUserIdDict[succeedResult.successUserId];
							SetPlayerNormalAndUpdateGold(successSeatId, succeedResult.userChips);
							SetPlayerGoldenBell(succeedResult.goldenBellSeatId);
						}
						break;
					}
					case "dc_bankrupt_charging":
					{
						GameCommon.ColorDebug("fenrovia say 接收 dc_bankrupt_charging");
						TableCallDarkCardBankruptChargingResult chargingResult = (msgBody.registerObj as TableCallDarkCardBankruptChargingPackage).result;
						if (chargingResult != null)
						{
							int chargingSeatId = DarkCardManager.Instance.tableUserIdDict[chargingResult.chargingUserId];
							SetPlayerZhifuzhong(chargingSeatId, chargingResult.chargingTimeOut);
						}
						break;
					}
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds roundStartCardsDic from the non-null seats. Only positions present in it get
		/// their cards cleared and chips updated; the right, opposite and left positions also set
		/// their shown-card count. Then RoundStartHandler runs while canNext stays false.
		/// </summary>
		private void DealRoundStart(TableCallRoundStartResult roundStartResult)
		{
			canNext = false;
			DarkCardManager.Instance.roundStartResult = roundStartResult;
			if (DarkCardManager.Instance.roundStartCardsDic == null)
			{
				DarkCardManager.Instance.roundStartCardsDic = new Dictionary<int, DarkCardSeatInfo>();
			}
			DarkCardManager.Instance.roundStartCardsDic.Clear();
			DarkCardSeatInfo seat1 = roundStartResult.seat1;
			DarkCardSeatInfo seat2 = roundStartResult.seat2;
			DarkCardSeatInfo seat3 = roundStartResult.seat3;
			DarkCardSeatInfo seat4 = roundStartResult.seat4;
			if (seat1 != null)
			{
				DarkCardManager.Instance.roundStartCardsDic.Add(1, seat1);
			}
			if (seat2 != null)
			{
				DarkCardManager.Instance.roundStartCardsDic.Add(2, seat2);
			}
			if (seat3 != null)
			{
				DarkCardManager.Instance.roundStartCardsDic.Add(3, seat3);
			}
			if (seat4 != null)
			{
				DarkCardManager.Instance.roundStartCardsDic.Add(4, seat4);
			}
			if (DarkCardManager.Instance.roundStartCardsDic.ContainsKey(DarkCardManager.Instance.mySeatId))
			{
				myOperator.ClearCards(recoverOutCard: false);
				myPlayerHead.NewUpdatePlayerNormalGold(DarkCardManager.Instance.roundStartCardsDic[DarkCardManager.Instance.mySeatId].chip);
			}
			if (DarkCardManager.Instance.roundStartCardsDic.ContainsKey(DarkCardManager.Instance.rightSeatId))
			{
				rightOperator.ClearCards(recoverOutCard: false);
				rightOperator.UpdateLiangCards(roundStartResult.mingPaiCount);
				rightPlayerHead.NewUpdatePlayerNormalGold(DarkCardManager.Instance.roundStartCardsDic[DarkCardManager.Instance.rightSeatId].chip, isSelf: false);
			}
			if (DarkCardManager.Instance.roundStartCardsDic.ContainsKey(DarkCardManager.Instance.oppositeSeatId))
			{
				oppositeOperator.ClearCards(recoverOutCard: false);
				oppositeOperator.UpdateLiangCards(roundStartResult.mingPaiCount);
				oppositePlayerHead.NewUpdatePlayerNormalGold(DarkCardManager.Instance.roundStartCardsDic[DarkCardManager.Instance.oppositeSeatId].chip, isSelf: false);
			}
			if (DarkCardManager.Instance.roundStartCardsDic.ContainsKey(DarkCardManager.Instance.leftSeatId))
			{
				leftOperator.ClearCards(recoverOutCard: false);
				leftOperator.UpdateLiangCards(roundStartResult.mingPaiCount);
				leftPlayerHead.NewUpdatePlayerNormalGold(DarkCardManager.Instance.roundStartCardsDic[DarkCardManager.Instance.leftSeatId].chip, isSelf: false);
			}
			StartCoroutine(RoundStartHandler());
		}

		/// <summary>
		/// Hides the deck and starts the clock with the server's time. Only positions dealt in this
		/// round enter the choosing state; my seat gets the server time, while the others ignore
		/// the time argument.
		/// </summary>
		private void DealStartOutCard(TableCallDarkCardStartOutCardResult kaiPaiInfo)
		{
			HideCardDeck();
			int optime = kaiPaiInfo.optime;
			PlayOutCardClock(optime);
			if (DarkCardManager.Instance.roundStartCardsDic.ContainsKey(DarkCardManager.Instance.mySeatId))
			{
				SetPlayerXuanpaizhong(DarkCardManager.Instance.mySeatId, optime);
			}
			if (DarkCardManager.Instance.roundStartCardsDic.ContainsKey(DarkCardManager.Instance.rightSeatId))
			{
				SetPlayerXuanpaizhong(DarkCardManager.Instance.rightSeatId);
			}
			if (DarkCardManager.Instance.roundStartCardsDic.ContainsKey(DarkCardManager.Instance.oppositeSeatId))
			{
				SetPlayerXuanpaizhong(DarkCardManager.Instance.oppositeSeatId);
			}
			if (DarkCardManager.Instance.roundStartCardsDic.ContainsKey(DarkCardManager.Instance.leftSeatId))
			{
				SetPlayerXuanpaizhong(DarkCardManager.Instance.leftSeatId);
			}
		}

		/// <summary>
		/// My own play is laid out by DarkCardMyOperator.SendCards as it is sent. Another seat's play
		/// lies as the face-down deck until dc_show_card turns it over (LiangCardHander).
		/// </summary>
		private void DealOutCard(TableCallDarkCardChuPaiResult outCardResult)
		{
			// A seat id matching none of the three other positions changes nothing here.
			int seatId = outCardResult.seatId;
			if (seatId == DarkCardManager.Instance.rightSeatId)
			{
				rightOperator.ShowOutCardDeck();
			}
			else if (seatId == DarkCardManager.Instance.oppositeSeatId)
			{
				oppositeOperator.ShowOutCardDeck();
			}
			else if (seatId == DarkCardManager.Instance.leftSeatId)
			{
				leftOperator.ShowOutCardDeck();
			}
		}

		/// <summary>
		/// Wraps each non-null seat in a sit info for the match view and waits for that view's
		/// coroutine to finish. It then fills my head and the heads of positions with a uid above
		/// 0, and sets hearts for star rooms. In fans match it also clears the table again and
		/// shows the start tip and table node. Finally it opens the message gate.
		/// </summary>
		private IEnumerator TableinfoHandler(Table.TableInfo _tableInfo)
		{
			List<Table.XLSitInfo> sitInfos = new List<Table.XLSitInfo>();
			if (_tableInfo.seat1 != null)
			{
				Table.XLSitInfo sitInfo1 = new Table.XLSitInfo();
				sitInfo1.playerInfo = _tableInfo.seat1;
				sitInfos.Add(sitInfo1);
			}
			if (_tableInfo.seat2 != null)
			{
				Table.XLSitInfo sitInfo2 = new Table.XLSitInfo();
				sitInfo2.playerInfo = _tableInfo.seat2;
				sitInfos.Add(sitInfo2);
			}
			if (_tableInfo.seat3 != null)
			{
				Table.XLSitInfo sitInfo3 = new Table.XLSitInfo();
				sitInfo3.playerInfo = _tableInfo.seat3;
				sitInfos.Add(sitInfo3);
			}
			if (_tableInfo.seat4 != null)
			{
				Table.XLSitInfo sitInfo4 = new Table.XLSitInfo();
				sitInfo4.playerInfo = _tableInfo.seat4;
				sitInfos.Add(sitInfo4);
			}
			yield return Singleton<UIMatchMgr>.Instance.ShowMatchView(sitInfos.ToArray());
			myPlayerHead.SetPlayerNormalInfo(DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.mySeatId], DarkCardManager.Instance.mySeatId, myPlayerHead.transform.parent, myPlayerHead.transform.localPosition);
			if (DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.rightSeatId].uid > 0)
			{
				rightPlayerHead.SetPlayerNormalInfo(DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.rightSeatId], DarkCardManager.Instance.rightSeatId, rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, isSelf: false);
				rightPlayerHead.gameObject.SetActiveEx(true);
			}
			if (DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.oppositeSeatId].uid > 0)
			{
				oppositePlayerHead.SetPlayerNormalInfo(DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.oppositeSeatId], DarkCardManager.Instance.oppositeSeatId, oppositePlayerHead.transform.parent, oppositePlayerHead.transform.localPosition, isSelf: false);
				oppositePlayerHead.gameObject.SetActiveEx(true);
			}
			if (DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.leftSeatId].uid > 0)
			{
				leftPlayerHead.SetPlayerNormalInfo(DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.leftSeatId], DarkCardManager.Instance.leftSeatId, leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, isSelf: false);
				leftPlayerHead.gameObject.SetActiveEx(true);
			}
			if (DarkCardManager.Instance.isDarkCardStarRoom)
			{
				UpdateMyHeart(_tableInfo.healthPoints[DarkCardManager.Instance.mySeatId - 1], DarkCardManager.Instance.preHealthPoints[DarkCardManager.Instance.mySeatId - 1], 0, showAni: false, Vector3.zero);
				if (DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.rightSeatId].uid > 0)
				{
					rightPlayerHead.UpdateHeartInfo(_tableInfo.healthPoints[DarkCardManager.Instance.rightSeatId - 1], DarkCardManager.Instance.preHealthPoints[DarkCardManager.Instance.rightSeatId - 1], 0, showAni: false, Vector3.zero);
				}
				if (DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.oppositeSeatId].uid > 0)
				{
					oppositePlayerHead.UpdateHeartInfo(_tableInfo.healthPoints[DarkCardManager.Instance.oppositeSeatId - 1], DarkCardManager.Instance.preHealthPoints[DarkCardManager.Instance.oppositeSeatId - 1], 0, showAni: false, Vector3.zero);
				}
				if (DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.leftSeatId].uid > 0)
				{
					leftPlayerHead.UpdateHeartInfo(_tableInfo.healthPoints[DarkCardManager.Instance.leftSeatId - 1], DarkCardManager.Instance.preHealthPoints[DarkCardManager.Instance.leftSeatId - 1], 0, showAni: false, Vector3.zero);
				}
			}
			else
			{
				HideMyHeart();
				rightPlayerHead.HideHeartInfo();
				oppositePlayerHead.HideHeartInfo();
				leftPlayerHead.HideHeartInfo();
			}
			if (FansMatchManager310.Instance.isFansMatchMode)
			{
				canShowPromptMessage = false;
				ClearTable();
				DDZUIMgr.Instance.CloseWindow<UIJiesuanDarkCard>();
				fansMatchPromptMessage.gameObject.SetActiveEx(false);
				UIFansMatchStartTipView310.ViewData viewData = new UIFansMatchStartTipView310.ViewData();
				viewData.baseScore = _tableInfo.fansMatchInfo.baseScore;
				DDZUIMgr.Instance.OpenWindow<UIFansMatchStartTipView310>(null, viewData);
				fansMatchTableNode.gameObject.SetActiveEx(true);
				fansMatchTableNode.SetEliminateScore(_tableInfo.fansMatchInfo.outScore);
				ShowAnchorMatchedView(_tableInfo);
			}
			canNext = true;
		}

		/// <summary>
		/// Waits 2 s on round 1 when designation animations are on and any seat has a designation
		/// picture. It then shows the round info and the matching banner and waits for it: 1.95 s
		/// on the last round, 1.65 s otherwise, plus 1.3 s when the base rate is above 1. For
		/// example, round 2 of 6 at rate 2 waits 2.95 s. Then it deals, builds tips and reopens the
		/// gate 0.5 s later.
		/// </summary>
		private IEnumerator RoundStartHandler()
		{
			TableCallRoundStartResult rStartResult = DarkCardManager.Instance.roundStartResult;
			if (rStartResult != null)
			{
				float waitTime = 0f;
				if (DarkCardManager.Instance.tableseatDict != null && rStartResult.round == 1)
				{
					foreach (Table.TableSeat value in DarkCardManager.Instance.tableseatDict.Values)
					{
						if (value != null && DarkCardManager.Instance.canShowDesignationAni && value.user_info != null && value.user_info.designation != null && value.user_info.designation.pic != null)
						{
							waitTime = 2f;
							break;
						}
					}
				}
				yield return new WaitForSeconds(waitTime);
				if (darkCardTopComponent != null)
				{
					darkCardTopComponent.ShowRoundInfo(rStartResult.round, rStartResult.totalRound);
				}
				float totalTime = 0f;
				if (rStartResult.round == rStartResult.totalRound)
				{
					PlayJuezhanAnimation(rStartResult.round, rStartResult.baseScoreRate);
					totalTime = 1.95f;
				}
				else
				{
					PlayKaijuAnimation(rStartResult.round, rStartResult.baseScoreRate);
					totalTime = 1.65f;
				}
				if (rStartResult.baseScoreRate > 1)
				{
					totalTime += 1.3f;
				}
				yield return new WaitForSeconds(totalTime);
				Receive_MatchSuccess();
				DealCardTips();
				yield return new WaitForSeconds(0.5f);
				canNext = true;
			}
		}

		private IEnumerator LiangCardHander()
		{
			PlayStartBattleAnimation();
			yield return new WaitForSeconds(1f);
			HideStartBattleNode();
			TableCallDarkCardLiangPaiResult liangPaiResult = DarkCardManager.Instance.liangPaiResult;
			if (liangPaiResult != null)
			{
				List<int> showSeatIds = liangPaiResult.showSeatIds;
				// If my seat is listed first, it is moved to the end so the others reveal first.
				// For example, [2,3,4,1] with my seat 2 becomes [3,4,1,2]. The result's own list
				// is reordered in place, and only the first entry is checked.
				int firstSeatId = showSeatIds[0];
				if (firstSeatId == DarkCardManager.Instance.mySeatId)
				{
					showSeatIds.RemoveAt(0);
					showSeatIds.Add(firstSeatId);
				}
				for (int i = 0; i < liangPaiResult.showSeatIds.Count; i++)
				{
					int seatId = liangPaiResult.showSeatIds[i];
					// The seat's reveal data is read through reflection from the property named
					// "seat" plus the id, such as seat3. A missing property or a null value skips
					// that seat but still waits 1 s.
					PropertyInfo property = liangPaiResult.GetType().GetProperty("seat" + seatId);
					if (property != null)
					{
						LiangPaiInfo liangPaiInfo = property.GetValue(liangPaiResult) as LiangPaiInfo;
						if (liangPaiInfo != null)
						{
							List<int> handCards = liangPaiInfo.handCards;
							List<int> outCards = liangPaiInfo.outCards;
							string cardType = DarkCardHelper.GetCardType(outCards, out List<int> maxCards);
							if (cardType.Contains("zhadan") && !DarkCardManager.Instance.hasBombInRound)
							{
								DarkCardManager.Instance.hasBombInRound = true;
							}
							int sex = DarkCardManager.Instance.tableseatDict[seatId].sex;
							string audioName = TableVoiceHelper.DarkCardCardTypeAudio(cardType, sex);
							SoundMgr.Instance.PlayVoice(audioName);
							// My seat only gets the card-type effects. Other positions turn the
							// face-down deck into the revealed out cards and redraw their hands
							// from the reveal data.
							if (seatId == DarkCardManager.Instance.mySeatId)
							{
								myOperator.PlayCardTypeEffect(cardType);
								myOperator.LoadCardTypeEff(cardType, maxCards, cardTypeEffTrans, seatId);
							}
							else if (seatId == DarkCardManager.Instance.rightSeatId)
							{
								rightOperator.HideOutCardDeck();
								rightOperator.AddCardsToOutCards(outCards, seatId);
								rightOperator.PlayCardTypeEffect(cardType);
								rightOperator.RefreshHandCards(handCards);
								rightOperator.LoadCardTypeEff(cardType, maxCards, cardTypeEffTrans, seatId);
							}
							else if (seatId == DarkCardManager.Instance.oppositeSeatId)
							{
								oppositeOperator.HideOutCardDeck();
								oppositeOperator.AddCardsToOutCards(outCards, seatId);
								oppositeOperator.PlayCardTypeEffect(cardType);
								oppositeOperator.RefreshHandCards(handCards);
								oppositeOperator.LoadCardTypeEff(cardType, maxCards, cardTypeEffTrans, seatId);
							}
							else if (seatId == DarkCardManager.Instance.leftSeatId)
							{
								leftOperator.HideOutCardDeck();
								leftOperator.AddCardsToOutCards(outCards, seatId);
								leftOperator.PlayCardTypeEffect(cardType);
								leftOperator.RefreshHandCards(handCards);
								leftOperator.LoadCardTypeEff(cardType, maxCards, cardTypeEffTrans, seatId);
							}
						}
					}
					yield return new WaitForSeconds(1f);
				}
			}
		}

		/// <summary>
		/// Plays one battle result in order: bomb tip (first battle only), card-type banner,
		/// win-rate and trigger effects, and win banners, followed by battle effects, the
		/// suppression effect, heart changes and the golden bell. Chip flights come last. A draw
		/// ends after the trigger effects. Messages flagged as background set chips first and end
		/// before any flight. All user ids must be in tableUserIdDict.
		/// </summary>
		private IEnumerator BattleResultHandler(TableCallDarkCardBattleResult battleResult, bool isBackgroundMsg)
		{
			List<PlayerChipInfo> playersChipInfo = battleResult.playersFinalChip;
			List<long> texiaoRates = battleResult.texiaoRates;
			List<int> winUserIds = battleResult.winUserIds;
			List<long> winChips = battleResult.winChips;
			List<long> winRates = battleResult.winRates;
			List<LoseDetails> loseDetails = battleResult.loseDetails;
			string cardType = battleResult.cardType;
			if (isBackgroundMsg)
			{
				for (int i = 0; i < playersChipInfo.Count; i++)
				{
					PlayerChipInfo playerChipInfo = playersChipInfo[i];
					int userId = playerChipInfo.userId;
					long chips = playerChipInfo.chips;
					int seatId = DarkCardManager.Instance.tableUserIdDict[userId];
					if (seatId == DarkCardManager.Instance.mySeatId)
					{
						myPlayerHead.NewUpdatePlayerNormalGold(chips);
					}
					else if (seatId == DarkCardManager.Instance.leftSeatId)
					{
						leftPlayerHead.NewUpdatePlayerNormalGold(chips, isSelf: false);
					}
					else if (seatId == DarkCardManager.Instance.rightSeatId)
					{
						rightPlayerHead.NewUpdatePlayerNormalGold(chips, isSelf: false);
					}
					else if (seatId == DarkCardManager.Instance.oppositeSeatId)
					{
						oppositePlayerHead.NewUpdatePlayerNormalGold(chips, isSelf: false);
					}
				}
			}
			if (canShowBattleAni)
			{
				PlayBattleBombTipAnimation();
				yield return new WaitForSeconds(1.27f);
				HideBattleBombTipNode();
				canShowBattleAni = false;
			}
			PlayBattleAnimation(cardType);
			yield return new WaitForSeconds(1.27f);
			HideBattleNode();
			// One non-positive win rate drops the whole wait to 0, and that winner gets no rate
			// effect.
			float texiaoDelay = 1.2f;
			for (int i = 0; i < winUserIds.Count; i++)
			{
				int winUserId = winUserIds[i];
				int winSeatId = DarkCardManager.Instance.tableUserIdDict[winUserId];
				long winRate = winRates[i];
				if (winRate <= 0)
				{
					texiaoDelay = 0f;
				}
				else if (winSeatId == DarkCardManager.Instance.mySeatId)
				{
					myOperator.PlayWinRateEffect(cardTypeEffTrans, winRate);
				}
				else if (winSeatId == DarkCardManager.Instance.rightSeatId)
				{
					rightOperator.PlayWinRateEffect(cardTypeEffTrans, winRate);
				}
				else if (winSeatId == DarkCardManager.Instance.oppositeSeatId)
				{
					oppositeOperator.PlayWinRateEffect(cardTypeEffTrans, winRate);
				}
				else if (winSeatId == DarkCardManager.Instance.leftSeatId)
				{
					leftOperator.PlayWinRateEffect(cardTypeEffTrans, winRate);
				}
			}
			yield return new WaitForSeconds(texiaoDelay);
			for (int i = 0; i < winUserIds.Count; i++)
			{
				int winUserId = winUserIds[i];
				int winSeatId = DarkCardManager.Instance.tableUserIdDict[winUserId];
				if (winSeatId == DarkCardManager.Instance.mySeatId)
				{
					myOperator.PlayCardTypeTriggerEffect(battleResult.cardType);
				}
				else if (winSeatId == DarkCardManager.Instance.rightSeatId)
				{
					rightOperator.PlayCardTypeTriggerEffect(battleResult.cardType);
				}
				else if (winSeatId == DarkCardManager.Instance.oppositeSeatId)
				{
					oppositeOperator.PlayCardTypeTriggerEffect(battleResult.cardType);
				}
				else if (winSeatId == DarkCardManager.Instance.leftSeatId)
				{
					leftOperator.PlayCardTypeTriggerEffect(battleResult.cardType);
				}
			}
			yield return new WaitForSeconds(1f);
			// Double and triple wins count winners only when someone lost. With no losers, the
			// result is a draw: it plays the draw effect and ends, with no flights or chip
			// updates.
			bool isDoubleWin = winUserIds.Count == 2 && loseDetails.Count != 0;
			bool isTripleWin = winUserIds.Count == 3 && loseDetails.Count != 0;
			if (loseDetails.Count == 0)
			{
				_tableFxCtrl.PlayScoreDrawEff(effectPoolTrans);
				yield break;
			}
			if (isDoubleWin)
			{
				_tableFxCtrl.PlayDoubleWinEff(effectPoolTrans);
				yield return new WaitForSeconds(1f);
			}
			else if (isTripleWin)
			{
				_tableFxCtrl.PlayTripleWinEff(effectPoolTrans);
				yield return new WaitForSeconds(1.17f);
			}
			// The first winner, in winRates order, whose rate reaches texiaoRates[1] triggers one
			// big effect instead of the per-pair effects. winRates and winUserIds are parallel,
			// and texiaoRates needs at least two entries.
			int greatTexiaoUserId = -1;
			for (int i = 0; i < winRates.Count; i++)
			{
				if (winRates[i] >= texiaoRates[1])
				{
					greatTexiaoUserId = winUserIds[i];
					break;
				}
			}
			bool isExistGoldenBell = false;
			int suppressedLevel = battleResult.suppressCount;
			for (int i = 0; i < loseDetails.Count; i++)
			{
				if (loseDetails[i].goldenBell == 1)
				{
					isExistGoldenBell = true;
				}
			}
			if (greatTexiaoUserId != -1)
			{
				int greatSeatId = DarkCardManager.Instance.tableUserIdDict[greatTexiaoUserId];
				int sex = DarkCardManager.Instance.tableseatDict[greatSeatId].sex;
				_tableFxCtrl.PlayBattleBigEff(cardType, sex);
			}
			else
			{
				bool isFirst = true;
				for (int i = 0; i < winUserIds.Count; i++)
				{
					Vector3 endPos = Vector3.zero;
					int winUserId = winUserIds[i];
					long winRate = winRates[i];
					// Level 2 applies when the rate is strictly between the two thresholds, and
					// level 1 otherwise. With texiaoRates [10, 20], rate 15 gives level 2 and rate
					// 10 gives level 1. One effect plays per winner and loser pair, from the
					// loser's head to the winner's out cards; for example, two winners and two
					// losers give four. The effect sound plays once.
					int effectLevel = 1;
					if (winRate > texiaoRates[0] && winRate < texiaoRates[1])
					{
						effectLevel = 2;
					}
					int winSeatId = DarkCardManager.Instance.tableUserIdDict[winUserId];
					if (winSeatId == DarkCardManager.Instance.mySeatId)
					{
						endPos = myOperator.GetOutCardsPos();
					}
					else if (winSeatId == DarkCardManager.Instance.rightSeatId)
					{
						endPos = rightOperator.GetOutCardsPos();
					}
					else if (winSeatId == DarkCardManager.Instance.oppositeSeatId)
					{
						endPos = oppositeOperator.GetOutCardsPos();
					}
					else if (winSeatId == DarkCardManager.Instance.leftSeatId)
					{
						endPos = leftOperator.GetOutCardsPos();
					}
					for (int loseIndex = 0; loseIndex < loseDetails.Count; loseIndex++)
					{
						Vector3 startPos = Vector3.zero;
						int loseUserId = loseDetails[loseIndex].userId;
						int loseSeatId = DarkCardManager.Instance.tableUserIdDict[loseUserId];
						if (loseSeatId == DarkCardManager.Instance.mySeatId)
						{
							startPos = myPlayerHead.GetHeadPos();
						}
						else if (loseSeatId == DarkCardManager.Instance.rightSeatId)
						{
							startPos = rightPlayerHead.GetHeadPos();
						}
						else if (loseSeatId == DarkCardManager.Instance.oppositeSeatId)
						{
							startPos = oppositePlayerHead.GetHeadPos();
						}
						else if (loseSeatId == DarkCardManager.Instance.leftSeatId)
						{
							startPos = leftPlayerHead.GetHeadPos();
						}
						_tableFxCtrl.PlayEachBattleEffect(effectPoolTrans, endPos, startPos, cardType, effectLevel);
					}
					if (isFirst)
					{
						_tableFxCtrl.PlayBattleEffectAudio(cardType);
						isFirst = false;
					}
				}
			}
			// Time for the battle effects to play out: 4.3 s after the big effect and 1.5 s after
			// the per-pair effects.
			float goldenBellDelay = 0f;
			if (greatTexiaoUserId != -1)
			{
				goldenBellDelay = 4.3f;
			}
			else
			{
				goldenBellDelay = 1.5f;
			}
			yield return new WaitForSeconds(goldenBellDelay);
			float suppressEffDelay = 0f;
			// The wait depends on the suppression level: 1.13 s for level 2, 1.16 s for level 3,
			// and 0.93 s for any other positive level. Each loser gets a suppression effect at
			// their out cards.
			if (suppressedLevel > 0)
			{
				suppressEffDelay = 0.93f;
				if (suppressedLevel == 2)
				{
					suppressEffDelay = 1.13f;
				}
				else if (suppressedLevel == 3)
				{
					suppressEffDelay = 1.16f;
				}
				for (int i = 0; i < loseDetails.Count; i++)
				{
					Vector3 startPos = Vector3.zero;
					int loseUserId = loseDetails[i].userId;
					int loseSeatId = DarkCardManager.Instance.tableUserIdDict[loseUserId];
					int suppressedCount = loseDetails[i].suppressedCount;
					if (loseSeatId == DarkCardManager.Instance.mySeatId)
					{
						startPos = myOperator.GetOutCardsPos();
					}
					else if (loseSeatId == DarkCardManager.Instance.rightSeatId)
					{
						startPos = rightOperator.GetOutCardsPos();
					}
					else if (loseSeatId == DarkCardManager.Instance.oppositeSeatId)
					{
						startPos = oppositeOperator.GetOutCardsPos();
					}
					else if (loseSeatId == DarkCardManager.Instance.leftSeatId)
					{
						startPos = leftOperator.GetOutCardsPos();
					}
					_tableFxCtrl.PlaySuppressedEff(effectPoolTrans, startPos, suppressedLevel, suppressedCount, battleResult.winUserIds);
				}
			}
			yield return new WaitForSeconds(suppressEffDelay);
			// Hearts change only in star rooms and only when suppression occurred. healthPoints
			// and deltaHealthPoints are indexed by seat id − 1, and the add and reduce sounds each
			// play once, 0.9 s in.
			if (DarkCardManager.Instance.isDarkCardStarRoom && suppressedLevel > 0)
			{
				bool hasAddBlood = false;
				bool hasReduceBlood = false;
				List<int> healthPoints = battleResult.healthPoints;
				List<int> deltaHealthPoints = battleResult.deltaHealthPoints;
				for (int i = 0; i < healthPoints.Count; i++)
				{
					int healthPoint = healthPoints[i];
					int deltaHealthPoint = deltaHealthPoints[i];
					int seatId = i + 1;
					if (deltaHealthPoint > 0)
					{
						hasAddBlood = true;
					}
					else if (deltaHealthPoint < 0)
					{
						hasReduceBlood = true;
					}
					if (seatId == DarkCardManager.Instance.mySeatId)
					{
						Vector3 outCardsPos = myOperator.GetOutCardsPos();
						UpdateMyHeart(healthPoint, DarkCardManager.Instance.preHealthPoints[i], deltaHealthPoint, showAni: true, outCardsPos);
					}
					else if (seatId == DarkCardManager.Instance.rightSeatId)
					{
						Vector3 outCardsPos = rightOperator.GetOutCardsPos();
						rightPlayerHead.UpdateHeartInfo(healthPoint, DarkCardManager.Instance.preHealthPoints[i], deltaHealthPoint, showAni: true, outCardsPos);
					}
					else if (seatId == DarkCardManager.Instance.oppositeSeatId)
					{
						Vector3 outCardsPos = oppositeOperator.GetOutCardsPos();
						oppositePlayerHead.UpdateHeartInfo(healthPoint, DarkCardManager.Instance.preHealthPoints[i], deltaHealthPoint, showAni: true, outCardsPos);
					}
					else if (seatId == DarkCardManager.Instance.leftSeatId)
					{
						Vector3 outCardsPos = leftOperator.GetOutCardsPos();
						leftPlayerHead.UpdateHeartInfo(healthPoint, DarkCardManager.Instance.preHealthPoints[i], deltaHealthPoint, showAni: true, outCardsPos);
					}
				}
				if (hasAddBlood)
				{
					GameCommon.DelayCallBack(0.9f, delegate
					{
						SoundMgr.Instance.PlayVoice("audio_darkcard_add_blood");
					});
				}
				if (hasReduceBlood)
				{
					GameCommon.DelayCallBack(0.9f, delegate
					{
						SoundMgr.Instance.PlayVoice("audio_darkcard_reduce_blood");
					});
				}
				yield return new WaitForSeconds(1.5f);
			}
			float showScoreDelay = 0f;
			// A golden bell on any loser adds a 1 s bell effect before the scores fly.
			if (isExistGoldenBell)
			{
				showScoreDelay = 1f;
				LoadEffect("DDZ_XL_jinzhongzhao/DDZ_7_jinzhongzhao.prefab", 1f);
			}
			yield return new WaitForSeconds(showScoreDelay);
			if (isBackgroundMsg)
			{
				yield break;
			}
			for (int i = 0; i < winUserIds.Count; i++)
			{
				int winUserId = winUserIds[i];
				int seatId = DarkCardManager.Instance.tableUserIdDict[winUserId];
				FlyScore(seatId, winChips[i], 0);
			}
			for (int i = 0; i < loseDetails.Count; i++)
			{
				int loseUserId = loseDetails[i].userId;
				int seatId = DarkCardManager.Instance.tableUserIdDict[loseUserId];
				long loseChips = loseDetails[i].chips.Sum();
				FlyScore(seatId, -loseChips, loseDetails[i].reachLimit);
			}
			// Keyed by the TableManager position keys from table_info. Losers are written after
			// winners, so a seat found in both lists ends as a loss.
			Dictionary<int, bool> isWinDict = new Dictionary<int, bool>();
			Dictionary<int, long> deltaChipDict = new Dictionary<int, long>();
			for (int i = 0; i < winUserIds.Count; i++)
			{
				int winUserId = winUserIds[i];
				int winSeatId = DarkCardManager.Instance.tableUserIdDict[winUserId];
				if (winSeatId == DarkCardManager.Instance.mySeatId)
				{
					isWinDict[1001] = true;
					deltaChipDict[1001] = winChips[i];
				}
				else if (winSeatId == DarkCardManager.Instance.leftSeatId)
				{
					isWinDict[1002] = true;
					deltaChipDict[1002] = winChips[i];
				}
				else if (winSeatId == DarkCardManager.Instance.rightSeatId)
				{
					isWinDict[1003] = true;
					deltaChipDict[1003] = winChips[i];
				}
				else if (winSeatId == DarkCardManager.Instance.oppositeSeatId)
				{
					isWinDict[1004] = true;
					deltaChipDict[1004] = winChips[i];
				}
			}
			for (int i = 0; i < loseDetails.Count; i++)
			{
				int loseUserId = loseDetails[i].userId;
				int loseSeatId = DarkCardManager.Instance.tableUserIdDict[loseUserId];
				long loseChips = loseDetails[i].chips.Sum();
				if (loseSeatId == DarkCardManager.Instance.mySeatId)
				{
					isWinDict[1001] = false;
					deltaChipDict[1001] = -loseChips;
				}
				else if (loseSeatId == DarkCardManager.Instance.leftSeatId)
				{
					isWinDict[1002] = false;
					deltaChipDict[1002] = -loseChips;
				}
				else if (loseSeatId == DarkCardManager.Instance.rightSeatId)
				{
					isWinDict[1003] = false;
					deltaChipDict[1003] = -loseChips;
				}
				else if (loseSeatId == DarkCardManager.Instance.oppositeSeatId)
				{
					isWinDict[1004] = false;
					deltaChipDict[1004] = -loseChips;
				}
			}
			DarkCardTableFxCtrl.Instance.PlayFxGoldFly(isWinDict, deltaChipDict);
			// Final chip totals are written last, after the gold flights start.
			for (int i = 0; i < playersChipInfo.Count; i++)
			{
				PlayerChipInfo playerChipInfo = playersChipInfo[i];
				int userId = playerChipInfo.userId;
				long chips = playerChipInfo.chips;
				int seatId = DarkCardManager.Instance.tableUserIdDict[userId];
				if (seatId == DarkCardManager.Instance.mySeatId)
				{
					myPlayerHead.NewUpdatePlayerNormalGold(chips);
				}
				else if (seatId == DarkCardManager.Instance.leftSeatId)
				{
					leftPlayerHead.NewUpdatePlayerNormalGold(chips, isSelf: false);
				}
				else if (seatId == DarkCardManager.Instance.rightSeatId)
				{
					rightPlayerHead.NewUpdatePlayerNormalGold(chips, isSelf: false);
				}
				else if (seatId == DarkCardManager.Instance.oppositeSeatId)
				{
					oppositePlayerHead.NewUpdatePlayerNormalGold(chips, isSelf: false);
				}
			}
		}

		/// <summary>
		/// Hides the shark charge icon that table_info shows in the top bar.
		/// </summary>
		private void HideActivityIcon()
		{
			darkCardTopComponent.HideSharkChargeIcon();
		}

		/// <summary>
		/// Returns one position to the idle look: for my seat the clock shows and the buttons hide;
		/// for the others the countdown texts stop. The renshu text is hidden either way.
		/// </summary>
		private void SetPlayerNormal(int seatId)
		{
			if (seatId == DarkCardManager.Instance.mySeatId)
			{
				ShowOutCardClock();
				myOperator.SetButtonState(show: false);
				myOperator.renshuTextGo.SetActive(value: false);
			}
			else if (seatId == DarkCardManager.Instance.rightSeatId)
			{
				rightOperator.chongZhiZhongText.Stop();
				rightOperator.zhifuZhongText.Stop();
				rightOperator.renshuTextGo.SetActive(value: false);
			}
			else if (seatId == DarkCardManager.Instance.oppositeSeatId)
			{
				oppositeOperator.chongZhiZhongText.Stop();
				oppositeOperator.zhifuZhongText.Stop();
				oppositeOperator.renshuTextGo.SetActive(value: false);
			}
			else if (seatId == DarkCardManager.Instance.leftSeatId)
			{
				leftOperator.chongZhiZhongText.Stop();
				leftOperator.zhifuZhongText.Stop();
				leftOperator.renshuTextGo.SetActive(value: false);
			}
		}

		/// <summary>
		/// Like SetPlayerNormal, but it also writes the seat's chip count to its head, and my seat
		/// leaves the clock and buttons alone.
		/// </summary>
		private void SetPlayerNormalAndUpdateGold(int seatId, long curChip)
		{
			if (seatId == DarkCardManager.Instance.mySeatId)
			{
				myOperator.renshuTextGo.SetActive(value: false);
				myPlayerHead.NewUpdatePlayerNormalGold(curChip);
			}
			else if (seatId == DarkCardManager.Instance.rightSeatId)
			{
				rightOperator.chongZhiZhongText.Stop();
				rightOperator.zhifuZhongText.Stop();
				rightOperator.renshuTextGo.SetActive(value: false);
				rightPlayerHead.NewUpdatePlayerNormalGold(curChip, isSelf: false);
			}
			else if (seatId == DarkCardManager.Instance.oppositeSeatId)
			{
				oppositeOperator.chongZhiZhongText.Stop();
				oppositeOperator.zhifuZhongText.Stop();
				oppositeOperator.renshuTextGo.SetActive(value: false);
				oppositePlayerHead.NewUpdatePlayerNormalGold(curChip, isSelf: false);
			}
			else if (seatId == DarkCardManager.Instance.leftSeatId)
			{
				leftOperator.chongZhiZhongText.Stop();
				leftOperator.zhifuZhongText.Stop();
				leftOperator.renshuTextGo.SetActive(value: false);
				leftPlayerHead.NewUpdatePlayerNormalGold(curChip, isSelf: false);
			}
		}

		private void SetPlayerGoldenBell(int seatId)
		{
			if (seatId == DarkCardManager.Instance.mySeatId)
			{
				myPlayerHead.ShowJinZhongAni();
			}
			else if (seatId == DarkCardManager.Instance.rightSeatId)
			{
				rightPlayerHead.ShowJinZhongAni();
			}
			else if (seatId == DarkCardManager.Instance.oppositeSeatId)
			{
				oppositePlayerHead.ShowJinZhongAni();
			}
			else if (seatId == DarkCardManager.Instance.leftSeatId)
			{
				leftPlayerHead.ShowJinZhongAni();
			}
		}

		/// <summary>
		/// For my seat it opens a gift window instead of a countdown. The fans match revive view
		/// takes precedence. Otherwise, outside replays, a revive bundle opens the new-style view
		/// when reviveNewShow is set, or else the B view for two products and the C view for one;
		/// any other count opens none. Other positions show 0 chips and run the recharge countdown.
		/// </summary>
		private void SetPlayerChongzhizhong(int seatId, int time)
		{
			if (seatId == DarkCardManager.Instance.mySeatId)
			{
				DarkCardBankruptInfo bankruptInfo = DarkCardManager.Instance.bankruptInfo;
				if (bankruptInfo != null && bankruptInfo.fansMatchRevive != null)
				{
					DDZUIMgr.Instance.OpenWindow<UIDarkCardResurgenceGiftFansMatchView>();
					return;
				}
				if (bankruptInfo != null && bankruptInfo.reviveBundle != null && !ReplayManager.Instance.isReplay)
				{
					DarkCardManager.Instance.showBankruptWindow = true;
					Table.ResurgenceGiftData reviveBundle = DarkCardManager.Instance.bankruptInfo.reviveBundle;
					if (bankruptInfo.reviveNewShow)
					{
						DDZUIMgr.Instance.OpenWindow<UIDarkCardResurgenceGiftView>();
					}
					else
					{
						switch (reviveBundle.newProducts.Count)
						{
						case 2:
							DDZUIMgr.Instance.OpenWindow<UIDarkCardResurgenceGiftBView>();
							break;
						case 1:
							DDZUIMgr.Instance.OpenWindow<UIDarkCardResurgenceGiftCView>();
							break;
						}
					}
				}
				myOperator.renshuTextGo.SetActive(value: false);
			}
			else if (seatId == DarkCardManager.Instance.rightSeatId)
			{
				rightPlayerHead.NewUpdatePlayerNormalGold(0L, isSelf: false);
				rightOperator.chongZhiZhongText.Play(time, CountdownFormat.SS);
				rightOperator.zhifuZhongText.Stop();
				rightOperator.renshuTextGo.SetActive(value: false);
			}
			else if (seatId == DarkCardManager.Instance.oppositeSeatId)
			{
				oppositePlayerHead.NewUpdatePlayerNormalGold(0L, isSelf: false);
				oppositeOperator.chongZhiZhongText.Play(time, CountdownFormat.SS);
				oppositeOperator.zhifuZhongText.Stop();
				oppositeOperator.renshuTextGo.SetActive(value: false);
			}
			else if (seatId == DarkCardManager.Instance.leftSeatId)
			{
				leftPlayerHead.NewUpdatePlayerNormalGold(0L, isSelf: false);
				leftOperator.chongZhiZhongText.Play(time, CountdownFormat.SS);
				leftOperator.zhifuZhongText.Stop();
				leftOperator.renshuTextGo.SetActive(value: false);
			}
		}

		/// <summary>
		/// For my seat it records the give-up event and sets the back-button state to 1. It blocks
		/// robot mode, zeroes my chips outside replays and fans matches, then ends my game and
		/// closes popups. Other positions stop their countdowns and show renshu.
		/// </summary>
		private void SetPlayerRenshu(int seatId)
		{
			if (seatId == DarkCardManager.Instance.mySeatId)
			{
				GameCommon.ColorDebug("fenrovia say 自己认输");
				DarkCardManager.Instance.showBankruptWindow = false;
				string[] extras = new string[4] { "card1", "give_up", "card11", RoomMgr.Instance.curRoomId.ToString() };
				GAManager.Instance.track(GAManager.EventType.game, "darkCardBroken", extras);
				EventCenter.Instance.SendEvent(UIEventType.DarkCard_UpdateBackState, 1);
				DarkCardManager.Instance.canTuoGuan = false;
				myOperator.renshuTextGo.SetActive(value: true);
				if (!ReplayManager.Instance.isReplay && !FansMatchManager310.Instance.isFansMatchMode)
				{
					UserData.Instance.chip = 0L;
				}
				EndGame();
				GameCommon.ColorDebug("fenrovia say 清理弹窗");
				ClearWindows();
			}
			else if (seatId == DarkCardManager.Instance.rightSeatId)
			{
				rightOperator.chongZhiZhongText.Stop();
				rightOperator.zhifuZhongText.Stop();
				rightOperator.renshuTextGo.SetActive(value: true);
			}
			else if (seatId == DarkCardManager.Instance.oppositeSeatId)
			{
				oppositeOperator.chongZhiZhongText.Stop();
				oppositeOperator.zhifuZhongText.Stop();
				oppositeOperator.renshuTextGo.SetActive(value: true);
			}
			else if (seatId == DarkCardManager.Instance.leftSeatId)
			{
				leftOperator.chongZhiZhongText.Stop();
				leftOperator.zhifuZhongText.Stop();
				leftOperator.renshuTextGo.SetActive(value: true);
			}
		}

		/// <summary>
		/// Starts the payment countdown for another position and stops its recharge countdown. For
		/// my seat it only hides the renshu text.
		/// </summary>
		private void SetPlayerZhifuzhong(int seatId, int time)
		{
			if (seatId == DarkCardManager.Instance.mySeatId)
			{
				myOperator.renshuTextGo.SetActive(value: false);
			}
			else if (seatId == DarkCardManager.Instance.rightSeatId)
			{
				rightOperator.chongZhiZhongText.Stop();
				rightOperator.zhifuZhongText.Play(time, CountdownFormat.SS);
				rightOperator.renshuTextGo.SetActive(value: false);
			}
			else if (seatId == DarkCardManager.Instance.oppositeSeatId)
			{
				oppositeOperator.chongZhiZhongText.Stop();
				oppositeOperator.zhifuZhongText.Play(time, CountdownFormat.SS);
				oppositeOperator.renshuTextGo.SetActive(value: false);
			}
			else if (seatId == DarkCardManager.Instance.leftSeatId)
			{
				leftOperator.chongZhiZhongText.Stop();
				leftOperator.zhifuZhongText.gameObject.SetActive(value: true);
				leftOperator.zhifuZhongText.Play(time, CountdownFormat.SS);
				leftOperator.renshuTextGo.SetActive(value: false);
			}
		}

		/// <summary>
		/// For my seat it shows the play buttons with opTime. The other positions only stop their
		/// countdowns and hide renshu, so they ignore opTime.
		/// </summary>
		private void SetPlayerXuanpaizhong(int seatId, int opTime = 20)
		{
			if (seatId == DarkCardManager.Instance.mySeatId)
			{
				myOperator.SetButtonState(show: true, opTime);
			}
			else if (seatId == DarkCardManager.Instance.rightSeatId)
			{
				rightOperator.chongZhiZhongText.Stop();
				rightOperator.zhifuZhongText.Stop();
				rightOperator.renshuTextGo.SetActive(value: false);
			}
			else if (seatId == DarkCardManager.Instance.oppositeSeatId)
			{
				oppositeOperator.chongZhiZhongText.Stop();
				oppositeOperator.zhifuZhongText.Stop();
				oppositeOperator.renshuTextGo.SetActive(value: false);
			}
			else if (seatId == DarkCardManager.Instance.leftSeatId)
			{
				leftOperator.chongZhiZhongText.Stop();
				leftOperator.zhifuZhongText.Stop();
				leftOperator.renshuTextGo.SetActive(value: false);
			}
		}

		/// <summary>
		/// Refreshes my head decoration and the top bar's red point.
		/// </summary>
		private void UpdateDecoratin()
		{
			myPlayerHead.UpdateMyPlayerDecoratin();
			darkCardTopComponent.Updateredpoint();
		}

		/// <summary>
		/// On wide screens the task button node moves 50 units left.
		/// </summary>
		public void InitTargetTask()
		{
			targetTaskNode = transform.Find("flyParent/taskNode");
			if (GameCommon.IsWideScreen())
			{
				targetTaskNode.localPosition += new Vector3(-50f, 0f);
			}
		}

		/// <summary>
		/// When a target task exists, the node shows. The first time, the button view is added;
		/// afterwards the existing one refreshes.
		/// </summary>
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

		/// <summary>
		/// StartCoroutine runs IEShowTargetTask up to its first yield at once. The coroutine
		/// therefore reads targetTaskResult before the next line clears it.
		/// </summary>
		private void ShowTargetTask()
		{
			if (shouldShowTargetTask && Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
			{
				StartCoroutine(IEShowTargetTask());
				Singleton<TargetTaskMgr>.Instance.targetTaskResult = null;
			}
		}

		/// <summary>
		/// Shows the count of the first reward and loads that reward's chest sprite, looked up by
		/// item id. It keeps the popup up for the manager's animation time, then hides it.
		/// </summary>
		private IEnumerator IEShowTargetTask()
		{
			targetTask?.SetActiveEx(true);
			Image box = targetTask?.transform.Find("target_task_node/box").GetComponent<Image>();
			Text numTx = targetTask?.transform.Find("target_task_node/num").GetComponent<Text>();
			if (numTx != null)
			{
				numTx.text = $"+{Singleton<TargetTaskMgr>.Instance.targetTaskResult.rewards[0].count}";
			}
			yield return StartCoroutine(ResourceMgr.Instance.CoLoadAsync(Singleton<TargetTaskMgr>.Instance.dicChest[Singleton<TargetTaskMgr>.Instance.targetTaskResult.rewards[0].itemId], typeof(Sprite), delegate(UnityEngine.Object obj)
			{
				Sprite sprite = obj as Sprite;
				if (box != null)
				{
					box.sprite = sprite;
				}
			}));
			yield return new WaitForSeconds(Singleton<TargetTaskMgr>.Instance.aniTime);
			targetTask?.SetActiveEx(false);
		}

		/// <summary>
		/// A startup fund is applied for before the bankrupt window is considered. The stored gift
		/// result is cleared only when one of the two acted, so a result that triggers neither
		/// stays for a later check.
		/// </summary>
		private void ShowBankruptWindow()
		{
			if (GameFinishGiftMgr.Instance.bankruptGiftResult == null)
			{
				return;
			}
			bool haveStartupFund = GameFinishGiftMgr.Instance.bankruptGiftResult.haveStartupFund;
			bool bankruptWindow = GameFinishGiftMgr.Instance.bankruptGiftResult.bankruptWindow;
			if (haveStartupFund)
			{
				StartupFundMgr.Instance.SendApplyStartupFund();
			}
			else if (bankruptWindow)
			{
				GameCommon.ColorDebug("fenrovia say 打开破产推送界面");
				DDZUIMgr.Instance.OpenWindow<UIStartupFundTipView>();
			}
			if (haveStartupFund || bankruptWindow)
			{
				GameFinishGiftMgr.Instance.bankruptGiftResult = null;
			}
		}

		/// <summary>
		/// Closes popups and locks head clicks. After 1 s it mutes the background music for 6 s
		/// while restarting the table track. After another 1 s it plays the settlement effect,
		/// hands off to the settlement manager and reopens the message gate.
		/// </summary>
		private IEnumerator GameWinHandler(DarkCardGameOverInfo gameOverInfo)
		{
			ClearWindows();
			leftPlayerHead.SwitchHeadClick(isable: false);
			rightPlayerHead.SwitchHeadClick(isable: false);
			oppositePlayerHead.SwitchHeadClick(isable: false);
			myPlayerHead.SwitchHeadClick(isable: false);
			yield return new WaitForSeconds(1f);
			SoundMgr.Instance.MuteBGInTime(6f);
			SoundMgr.Instance.PlayBGAudio("bgm_table");
			yield return new WaitForSeconds(1f);
			yield return PlayJiesuanEffect(gameOverInfo.roleEffects);
			DarkCardJiesuanMgr.Instance.HandlePlayOverWindow(gameOverInfo);
			canNext = true;
			yield return null;
		}

		/// <summary>
		/// Result 0 closes the matching radar and shows the fail view, 1 opens the matching view
		/// and 2 the matched view. The radar view closes for every result.
		/// </summary>
		private void SniperAnchorMatchResult()
		{
			MatchResult matchResult = Singleton<SniperAnchorMgr>.Instance.matchResult;
			if (matchResult.result == 0)
			{
				DDZUIMgr.Instance.CloseWindow<UISniperAnchorMatchingRadarView>();
				DDZUIMgr.Instance.OpenWindow<UISniperAnchorMatchFailView>();
			}
			else if (matchResult.result == 1)
			{
				DDZUIMgr.Instance.OpenWindow<UISniperAnchorMatchingView>();
			}
			else if (matchResult.result == 2)
			{
				DDZUIMgr.Instance.OpenWindow<UISniperAnchorMatchedView>();
			}
			DDZUIMgr.Instance.CloseWindow<UISniperAnchorRadarView>();
		}

		/// <summary>
		/// Result 1 opens the big-success view when count is 0 and the normal success view
		/// otherwise. Results outside 0 to 3 open nothing.
		/// </summary>
		private void SniperAnchorGameResult()
		{
			SniperResult sniperResult = Singleton<SniperAnchorMgr>.Instance.sniperResult;
			if (sniperResult.result == 0)
			{
				DDZUIMgr.Instance.OpenWindow<UISniperAnchorSniperFailView>();
			}
			else if (sniperResult.result == 1)
			{
				if (sniperResult.count == 0)
				{
					DDZUIMgr.Instance.OpenWindow<UISniperAnchorSniperBigSuccessView>();
				}
				else
				{
					DDZUIMgr.Instance.OpenWindow<UISniperAnchorSniperSuccessView>();
				}
			}
			else if (sniperResult.result == 2)
			{
				DDZUIMgr.Instance.OpenWindow<UISniperAnchorDefendFailView>();
			}
			else if (sniperResult.result == 3)
			{
				DDZUIMgr.Instance.OpenWindow<UISniperAnchorDefendSuccessView>();
			}
		}

		/// <summary>
		/// Flies the sniper mark from the FX box to the streamer's head over 1 s, then plays the
		/// animator's next state. An unseated streamer falls back to my head. Any previous mark is
		/// destroyed first, so at most one exists.
		/// </summary>
		private void SniperAnchorPlaySniperEffect()
		{
			if (Singleton<SniperAnchorMgr>.Instance.matchResult != null && Singleton<SniperAnchorMgr>.Instance.matchResult.result != 0)
			{
				Transform parent = null;
				int streamerId = ((Singleton<SniperAnchorMgr>.Instance.matchResult != null) ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0);
				if (streamerId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.mySeatId].uid)
				{
					parent = myPlayerHead.sniperAnchorPos;
				}
				else if (streamerId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.leftSeatId].uid)
				{
					parent = leftPlayerHead.sniperAnchorPos;
				}
				else if (streamerId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.rightSeatId].uid)
				{
					parent = rightPlayerHead.sniperAnchorPos;
				}
				else if (streamerId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.oppositeSeatId].uid)
				{
					parent = oppositePlayerHead.sniperAnchorPos;
				}
				else
				{
					parent = myPlayerHead.sniperAnchorPos;
				}
				if ((bool)sniperAnchorObj)
				{
					UnityEngine.Object.Destroy(sniperAnchorObj);
				}
				sniperAnchorObj = UnityEngine.Object.Instantiate(sniperAnchorFx, parent, true);
				sniperAnchorObj.SetActive(value: true);
				Animator animator = sniperAnchorObj.GetComponent<Animator>();
				animator.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0f);
				DOTween.To(delegate(float value)
				{
					sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, parent.position, 3f, value);
				}, 0f, 1f, 1f).SetEase(Ease.InSine).onComplete = delegate
				{
					animator.Play(0);
				};
			}
		}

		/// <summary>
		/// Same flight as SniperAnchorPlaySniperEffect for a given uid. A uid seated at none of the
		/// four positions returns without creating a mark; any previous mark has already been
		/// destroyed by then.
		/// </summary>
		private void SniperAnchorPlaySniperEffect2(int streamId)
		{
			if ((bool)sniperAnchorObj)
			{
				UnityEngine.Object.Destroy(sniperAnchorObj);
			}
			Transform parent = null;
			if (streamId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.mySeatId].uid)
			{
				parent = myPlayerHead.sniperAnchorPos;
			}
			else if (streamId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.leftSeatId].uid)
			{
				parent = leftPlayerHead.sniperAnchorPos;
			}
			else if (streamId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.rightSeatId].uid)
			{
				parent = rightPlayerHead.sniperAnchorPos;
			}
			else
			{
				if (streamId != DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.oppositeSeatId].uid)
				{
					return;
				}
				parent = oppositePlayerHead.sniperAnchorPos;
			}
			sniperAnchorObj = UnityEngine.Object.Instantiate(sniperAnchorFx, parent, true);
			sniperAnchorObj.SetActive(value: true);
			Animator animator = sniperAnchorObj.GetComponent<Animator>();
			animator.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0f);
			DOTween.To(delegate(float value)
			{
				sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, parent.position, 3f, value);
			}, 0f, 1f, 1f).SetEase(Ease.InSine).onComplete = delegate
			{
				animator.Play(0);
			};
		}

		public void ShowRadarEmpty()
		{
			DDZUIMgr.Instance.OpenWindow<UISniperAnchorRadarView>();
		}

		private void SniperAnchorFXReset()
		{
			if ((bool)sniperAnchorObj)
			{
				UnityEngine.Object.Destroy(sniperAnchorObj);
			}
		}

		/// <summary>
		/// Hides all four hunter marks and destroys the flying sniper mark.
		/// </summary>
		private void ClearSniperEffect()
		{
			myPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: false);
			rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: false);
			oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(value: false);
			leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: false);
			if ((bool)sniperAnchorObj)
			{
				UnityEngine.Object.Destroy(sniperAnchorObj);
			}
		}

		/// <summary>
		/// Moves linearly in x and z and adds an arch of 4h(t − t²) to the straight y line. With
		/// height 3, t = 0.5 adds 3 (the peak), t = 0.25 adds 2.25, and both ends add 0.
		/// </summary>
		public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
		{
			float Func(float x)
			{
				return 4f * (-height * x * x + height * x);
			}
			Vector3 result = Vector3.Lerp(start, end, t);
			return new Vector3(result.x, Func(t) + Mathf.Lerp(start.y, end.y, t), result.z);
		}

		private void RefreshFansMatchTableShow()
		{
			fansMatchTableNode.gameObject.SetActiveEx(true);
			fansMatchTableNode.RefreshData();
		}

		private void ShowAnchorMatchedView(Table.TableInfo _tableInfo)
		{
			if (_tableInfo.fansMatchInfo != null && _tableInfo.fansMatchInfo.anchorId > 0)
			{
				foreach (KeyValuePair<int, Table.TableSeat> item in DarkCardManager.Instance.tableseatDict)
				{
					if (_tableInfo.fansMatchInfo.anchorId != item.Value.uid)
					{
						continue;
					}
					if (_tableInfo.fansMatchInfo.anchorId != UserData.Instance.userId)
					{
						Timer.DelayCallBack(1.2f, delegate
						{
							if (!DDZUIMgr.Instance.GetWindowActive<UIFansMatchSettlementView310>())
							{
								DDZUIMgr.Instance.OpenWindow<UIFansMatchAnchorMatchedView310>();
							}
						});
						return;
					}
					ShowSniperEffects();
				}
			}
		}

		/// <summary>
		/// Captures the current tableInfo, which must be set, and after 1.2 s flies the sniper mark
		/// to its anchor.
		/// </summary>
		private void ShowSniperEffects()
		{
			Table.TableInfo _tableInfo = DarkCardManager.Instance.tableInfo;
			if (_tableInfo.fansMatchInfo != null && _tableInfo.fansMatchInfo.anchorId > 0)
			{
				Timer.DelayCallBack(1.2f, delegate
				{
					SniperAnchorPlaySniperEffect2(_tableInfo.fansMatchInfo.anchorId);
				});
			}
		}

		/// <summary>
		/// Marks every head except the anchor's as a hunter. An anchor who is not seated clears all
		/// four marks.
		/// </summary>
		private void ShowFansMatchHunters()
		{
			Table.TableInfo tableInfo = DarkCardManager.Instance.tableInfo;
			if (tableInfo.fansMatchInfo != null && tableInfo.fansMatchInfo.anchorId > 0)
			{
				int anchorId = tableInfo.fansMatchInfo.anchorId;
				if (anchorId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.mySeatId].uid)
				{
					myPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: false);
					leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
				}
				else if (anchorId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.leftSeatId].uid)
				{
					myPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: false);
					rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
				}
				else if (anchorId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.rightSeatId].uid)
				{
					myPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: false);
					oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
				}
				else if (anchorId == DarkCardManager.Instance.tableseatDict[DarkCardManager.Instance.oppositeSeatId].uid)
				{
					myPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: true);
					oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(value: false);
				}
				else
				{
					myPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: false);
					leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: false);
					rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(value: false);
					oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(value: false);
				}
			}
		}

		/// <summary>
		/// Resets the table and heads, then shows the matching prompt again, as while waiting for a
		/// fans match.
		/// </summary>
		private void ReconnectOnMatching()
		{
			ClearTable();
			ClearHeadState();
			fansMatchPromptMessage.gameObject.SetActiveEx(true);
			fansMatchPromptMessage.FansMatchSupeiTipShow(true);
		}

		/// <summary>
		/// Shows the revive score on my head when a revive result is present.
		/// </summary>
		private void OnFansMatchRevive()
		{
			FansMatchReviveResult310 reviveResult = FansMatchManager310.Instance.reviveResult;
			if (reviveResult != null)
			{
				myPlayerHead.UpdatePlayerNormalGold(reviveResult.score);
			}
		}

		/// <summary>
		/// Leaves for the lobby only in fans match mode with no settlement view open, and then
		/// turns fans match mode off.
		/// </summary>
		private void FansMatchReconnect2Lobby()
		{
			if (FansMatchManager310.Instance.isFansMatchMode && !DDZUIMgr.Instance.GetWindowActive<UIFansMatchSettlementView310>())
			{
				LobbyMgr.Instance.OpenLobbyView();
				FansMatchManager310.Instance.isFansMatchMode = false;
			}
		}
	}
}
