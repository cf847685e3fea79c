/*
 * Drives the post-game settlement screen for match tables, shared by the concrete settlement views
 * that derive from it. initView runs once: it finds the child objects, wires the buttons and the
 * long-press area, and starts loading the scoreboard details. Each OnEnable then reads
 * UIJiesuanMgr.gameWinData, rebuilds listSeat, hides everything through ClearView, fills one row
 * per seat, shows the local avatar and plays the win or loss clip. The result buttons appear only
 * later, when the JieSuan_ShowJiesuanBtn event reaches ShowJiesuanBtn. Update and the pointer
 * handlers let a held press hide the screen until release, and subclasses fill in the virtual
 * hooks for clicks, tracking and win streaks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DDZ.Table;
using DG.Tweening;
using LitJson;
using QFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ
{
	/// <summary>
	/// 牌局结算的预制之间so有功能和结构相似的地方就抽象出来，降低重复代码
	/// </summary>
	public abstract class UIJiesuanMatchNode : UI.UIAniBaseView
	{
		#region Variables
		/// <summary>
		/// Snapshot of UIJiesuanMgr.gameWinData, taken again on every OnEnable; SetPlayersInfo,
		/// SetRefund and UpdateGoldPig read it, so they must run after that assignment.
		/// </summary>
		protected TableCallGameWin gameWin;
		/// <summary>
		/// Scaled to zero together with contentRoot while a long press is held, and restored to one
		/// on release.
		/// </summary>
		private Transform bgRoot;
		protected Transform contentRoot;
		protected GameObject jiesuanShowGO;
		protected GameObject combineShowGO;
		protected GameObject victoryGObj;
		protected GameObject failGObj;
		protected GameObject titleInfo; //称号滚动显示界面

		/// <summary>
		/// Animator on contentRoot; ShowJiesuanAnimationNew enables it and plays the victory or
		/// defeat clip by name.
		/// </summary>
		protected Animator _animator;

		protected Transform playerInfosParent;
		/// <summary>
		/// Rows looked up by the names PlayInfo1..PlayInfoN; row i is filled from listSeat[i] and
		/// treated as seat id i+1.
		/// </summary>
		protected List<Transform> playerInfos;
		/// <summary>
		/// One inner list per present seat, in seat order; element 0 is read as the chip delta and
		/// element 1 is tested against zero for bankruptcy.
		/// </summary>
		protected List<List<object>> listSeat = new List<List<object>>();

		//任务详情
		protected GameObject xiangqingWindow; //显示详情
		protected GameObject xiangqingMask; //遮罩
		protected Text desc; //详情描述

		//玩家头像昵称界面
		protected GameObject jiesuanUserGO; //左侧点击部分
		protected RawImage userPic; //玩家头像
		protected GameObject _rewardKuang; //玩家个性化头像奖励
		protected DDZ.UI.URLRawImage _userPendant; //玩家挂件部分
		protected string[] statusName = { "淘汰", "晋级", "待定", "冠军", "亚军", "季军" };

		protected Transform btnParent;
		protected Transform buttonReturnGobj;
		protected Transform buttonContinueGameGobj;
		protected GameObject buttonShowCardPrioritGobj; //亮牌优先奖励buff
		protected Transform _btnMingPaiStart;

		/// <summary>
		/// Tip bubbles that are currently shown; ClearView empties it and SetPlayersInfo replaces
		/// it before adding the bubbles of this round.
		/// </summary>
		protected List<GameObject> bubbleList;
		protected const string MULTI_DETAILS_PREFAB = "UI/Prefabs/Common/MultiDetails.prefab";
		protected const string SCOREBOARD_DETAILS_PREFAB = "UI/Prefabs/Common/ScoreboardDetails.prefab";
		/// <summary>
		/// Holder for the instantiated scoreboard details; it is set only when score-ranking data
		/// existed at initView, and OnEnable shows the scoreboard only when it is non-null.
		/// </summary>
		protected Transform _scoreboardDetailsParent;
		/// <summary>
		/// Recomputed on each OnEnable; it selects the scoreboard branch over the private-money
		/// branch for the first row.
		/// </summary>
		protected bool showScoreboard;
		protected Color32 colorPlayer;
		protected Color32 colorOtherPlayer;

		protected JiesuanBFShow jsBFShow;

		private bool _isShowCoinAni = true; // 是否需要金币动画

		/// <summary>
		/// Chip delta of the local seat, recorded by SetPlayersInfo for later use by subclasses.
		/// </summary>
		protected long deltaCoinSelf;

		/// <summary>
		/// Whether the local seat's second value was zero, set in the same pass as deltaCoinSelf.
		/// </summary>
		protected bool isPochanSelf;
		//任务按钮
		protected GameObject _taskBtnObj;
		/// <summary>
		/// Used without a null check by SetKeepSuccessUi and ReturnLostMedalsProtectTitle, so it
		/// must be assigned before either event fires.
		/// </summary>
		protected IJiesuanUserTitle jiesuanUserData;
		#endregion

		#region Ilistener
		public override void initView()
		{
			// Runs before any lookup because ReSetPosWithScoreboard further down reads the
			// manager's gameWinData during this same call.
			MonoSingleton<UIJiesuanMgr>.Instance.SetData();
			bgRoot = transform.Find("BgRoot");
			contentRoot = transform.Find("ContentRoot");
			_animator = contentRoot.GetComponent<Animator>();
			victoryGObj = contentRoot.Find("VictoryComponent").gameObject;
			failGObj = contentRoot.Find("FailComponent").gameObject;
			jiesuanShowGO = contentRoot.Find("jiesuanShow").gameObject;
			combineShowGO = contentRoot.Find("combineShow").gameObject;
			titleInfo = jiesuanShowGO.transform.Find("titleInfo").gameObject;

			playerInfosParent = jiesuanShowGO.transform.Find("playInfos");
			playerInfos = new List<Transform>();
			// The loop count comes from childCount but each row is found by name, so rows are
			// ordered PlayInfo1, PlayInfo2 and so on regardless of sibling order; a child without
			// a matching name leaves a null entry.
			for (int seat = 0; seat < playerInfosParent.childCount; seat++)
			{
				playerInfos.Add(playerInfosParent.Find(string.Format("PlayInfo{0}", seat + 1)));
			}

			//返回，继续游戏，欣赏下家退出的界面上按钮
			buttonReturnGobj = contentRoot.Find("return");
			GameCommon.RegisterButtonClickEvent(buttonReturnGobj, OnClickBtnReturn, true, false);

			//任务详情
			xiangqingWindow = contentRoot.Find("xiangqing").gameObject;
			desc = xiangqingWindow.transform.Find("desc").GetComponent<Text>();
			xiangqingMask = contentRoot.Find("xiangqing_mask").gameObject;

			var Closeimg = contentRoot.Find("xiangqing/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
			// Closing the details window hides its mask as well, so the two never stay out of
			// step.
			Closeimg.onClick.AddListener(() =>
			{
				{
					xiangqingWindow.SetActive(false);
					xiangqingMask.SetActive(false);
				}
			});

			//玩家个人信息赛事胜利
			jiesuanUserGO = combineShowGO.transform.Find("User").gameObject;
			userPic = jiesuanUserGO.transform.Find("userAvatar/maskBg/img_userAvatar").GetComponent<RawImage>();
			_rewardKuang = jiesuanUserGO.transform.Find("userAvatar/reward_kuang").gameObject;
			_userPendant = jiesuanUserGO.transform.Find("userAvatar/guajian").GetComponent<DDZ.UI.URLRawImage>();

			// Hook for subclasses to attach their title display under contentRoot; it runs before
			// the buttons are looked up.
			AddUserTitle(contentRoot);
			btnParent = contentRoot.Find("BtnsParent");
			buttonContinueGameGobj = btnParent.Find("btn_jiesuan_continueGame");
			GameCommon.RegisterButtonClickEvent(buttonContinueGameGobj, OnClickBtnContinue, true, true);

			buttonShowCardPrioritGobj = btnParent.Find("btn_jiesuan_showCardPriority").gameObject;
			// This button only plays a click sound and shows a tip; ShowJiesuanBtn and ClearView
			// both keep it hidden.
			buttonShowCardPrioritGobj.GetComponent<Button>().onClick.AddListener(() =>
			{
				SoundMgr.Instance.PlayVoice("btn_click_positive");
				GameCommon.ShowTips("功能暂未开放");
			});

			_btnMingPaiStart = btnParent.Find("BtnMingPaiStart");
			GameCommon.RegisterButtonClickEvent(_btnMingPaiStart, OnClickBtnMingPaiStart, true, true);

			// Must come after playerInfosParent is assigned, since the scoreboard holder is looked
			// up under the first row.
			ReSetPosWithScoreboard();

			// GetOrAddComponent guarantees the component exists, so UpdateGoldPig can call it
			// without a check.
			jsBFShow = transform.Find("ContentRoot/jiesuanShow/BulletFestival").gameObject.GetOrAddComponent<JiesuanBFShow>();
			_taskBtnObj = contentRoot.Find("BtnTask").gameObject;
			MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();

			// Press-and-hold area; these two handlers work with Update to hide the screen while
			// the finger stays down.
			UnityEngine.Component longPressRoot = transform.Find("ContentRoot/long_press");
			EventTriggerListener.GetListener(longPressRoot.gameObject).onPointerDown += OnPointerDown_Handler;
			EventTriggerListener.GetListener(longPressRoot.gameObject).onPointerUp += OnPointerUp_Handler;

			_sharkBtnPos = transform.Find("ContentRoot/sharkBtnPos");
			// The return button starts hidden here, and ClearView hides it again on every enable.
			buttonReturnGobj.gameObject.SetActive(false);
		}

		public override void OnAddListener()
		{
			base.OnAddListener();

			// Each registration here has a matching Unregister in OnRemoveListener with the same
			// method; adding an event to one list without the other would leave a stale handler.
			EventCenter.Instance.Register(EventConst.JieSuan_KeepWinStreakSuccess, KeepWinStreakSuccess);
			EventCenter.Instance.Register(EventConst.JieSuan_PaySuccessForKeepWinStreak, PaySuccessForKeepWinStreak);
			EventCenter.Instance.Register(EventConst.JieSuan_ReturnLostMedalsProtectTitle, ReturnLostMedalsProtectTitle);
			EventCenter.Instance.Register(EventConst.JieSuan_ShowJiesuanBtn, ShowJiesuanBtn);
			EventCenter.Instance.Register(EventConst.RefreshTaskBtn, RefreshTaskBtn);
		}

		public override void OnRemoveListener()
		{
			base.OnRemoveListener();

			EventCenter.Instance.Unregister(EventConst.JieSuan_KeepWinStreakSuccess, KeepWinStreakSuccess);
			EventCenter.Instance.Unregister(EventConst.JieSuan_PaySuccessForKeepWinStreak, PaySuccessForKeepWinStreak);
			EventCenter.Instance.Unregister(EventConst.JieSuan_ReturnLostMedalsProtectTitle, ReturnLostMedalsProtectTitle);
			EventCenter.Instance.Unregister(EventConst.JieSuan_ShowJiesuanBtn, ShowJiesuanBtn);
			EventCenter.Instance.Unregister(EventConst.RefreshTaskBtn, RefreshTaskBtn);
		}
		#endregion

		#region Scoreboard
		/// <summary>
		/// Does nothing unless both gameWinData and its scoreRankingScoreUpDetail exist. The
		/// details prefab is then loaded asynchronously under the first row's scoreboard_info
		/// holder.
		/// </summary>
		private void ReSetPosWithScoreboard()
		{
			if (MonoSingleton<UIJiesuanMgr>.Instance.gameWinData == null)
			{
				return;
			}
			if (MonoSingleton<UIJiesuanMgr>.Instance.gameWinData.scoreRankingScoreUpDetail == null)
			{
				return;
			}

			if (playerInfosParent != null)
			{
				_scoreboardDetailsParent = playerInfosParent.Find("PlayInfo1/txt_scoreboard/btn_scoreboard_info/scoreboard_info");
				// Only an initial value; OnEnable recomputes showScoreboard from the holder and
				// the current data.
				showScoreboard = true;
			}

			LoadScoreboardDetailsPrefab();
		}
		#endregion
		private void ShowBtnTask()
		{
			_taskBtnObj.SetActive(true);
		}
		/// <summary>
		/// Switches the screen to the victory state and lets the title data play its streak-kept
		/// effect; KeepWinStreakSuccess calls it by default.
		/// </summary>
		private void SetKeepSuccessUi()
		{
			victoryGObj.SetActive(true);
			failGObj.SetActive(false);
			jiesuanUserData.KeepWinStreakShow();
		}

		/// <summary>
		/// Reached through the JieSuan_ShowJiesuanBtn event once the settlement animations end; it
		/// pops in the continue button, hides the priority button, loads the shark button and shows
		/// the task button.
		/// </summary>
		protected void ShowJiesuanBtn()
		{
			//这里是牌局结算所有动画结束后的时候才会调用的android返回键界面处理器
			MonoSingleton<ShutDownMgr>.Instance.CheckAndShowShutDownView();
			ShowBtnWithScale(buttonContinueGameGobj);
			buttonShowCardPrioritGobj.SetActive(false);
			ShowSharkChargeIcon();
			ShowBtnTask();
		}

		/// <summary>
		/// DOKill stops any earlier pop on the same button first. The button then tweens from 0.1
		/// to 1.2 over 0.33 s and back to 1 over 0.12 s after a 0.05 s delay, and only then enables
		/// the Animator that OnEnable switched off.
		/// </summary>
		private void ShowBtnWithScale(Transform btn)
		{
			btn.gameObject.SetActive(true);
			btn.DOKill();
			btn.localScale = Vector3.one * 0.1f;
			btn.DOScale(1.2f, 0.33f).onComplete += () =>
			{
				btn.DOScale(1f, 0.12f).SetDelay(0.05f).onComplete += () =>
				{
					btn.GetComponent<Animator>().enabled = true;
				};
			};
		}

		private void ReturnLostMedalsProtectTitle()
		{
			jiesuanUserData.ReturnLostMedalsProtectTitle();
		}

		/// <summary>
		/// listSeat is cleared and refilled here, so indexes 0 to 3 line up with the seats on
		/// every enable; order is seat1..seat4 with null seats skipped.
		/// </summary>
		protected override void OnEnable()
		{
			base.OnEnable();

			// Read fresh on each enable, so a reused view always shows the latest game result.
			gameWin = MonoSingleton<UIJiesuanMgr>.Instance.gameWinData;
			// Needs both the holder found in initView and current score data; if either is
			// missing, the first row falls back to the private-money and badge logic.
			showScoreboard = _scoreboardDetailsParent != null && gameWin.scoreRankingScoreUpDetail != null;
			listSeat.Clear();

			if (gameWin.seat1 != null)
			{
				listSeat.Add(gameWin.seat1);
			}
			if (gameWin.seat2 != null)
			{
				listSeat.Add(gameWin.seat2);
			}
			if (gameWin.seat3 != null)
			{
				listSeat.Add(gameWin.seat3);
			}
			if (gameWin.seat4 != null)
			{
				listSeat.Add(gameWin.seat4);
			}

			// These Animators stay off until ShowBtnWithScale finishes its pop tween for the
			// button.
			buttonShowCardPrioritGobj.GetComponent<Animator>().enabled = false;
			buttonContinueGameGobj.GetComponent<Animator>().enabled = false;
			_btnMingPaiStart.GetComponent<Animator>().enabled = false;

			// ClearView must come before UpdateUIJiesuanView so that objects switched on by an
			// earlier game don't survive into this one.
			ClearView();
			UpdateUIJiesuanView();
			UpdateGoldPig();
			GaFinishGame();

		}

		protected void UpdateGoldPig()
		{
			// The bullet bubble is shown only when bulletCount is positive; zero or negative hides
			// it.
			bool isShow = gameWin.bulletCount > 0;
			jsBFShow.SwitchBubbleShow(isShow);
		}

		/// <summary>
		/// Puts the screen back into its hidden state: win and fail components, all buttons, the
		/// details window and the shark button are switched off, and the bubble list is emptied.
		/// </summary>
		public void ClearView()
		{
			victoryGObj.SetActive(false);
			failGObj.SetActive(false);

			buttonReturnGobj.gameObject.SetActive(false);
			buttonContinueGameGobj.gameObject.SetActive(false);
			_btnMingPaiStart.gameObject.SetActive(false);
			buttonShowCardPrioritGobj.SetActive(false);

			xiangqingWindow.SetActive(false);
			xiangqingMask.SetActive(false);
			desc.text = "";

			// Keeps the existing list when there is one and creates it on first use, so later
			// Contains and Add calls never see null.
			if (bubbleList != null)
			{
				bubbleList.Clear();
			}
			else
			{
				bubbleList = new List<GameObject>();
			}

			// The shark button is instantiated asynchronously by ShowSharkChargeIcon, so it can
			// still be null at this point.
			if(_sharkChargeBtn != null)
			{
				_sharkChargeBtn.gameObject.SetActive(false);
			}
		}
		#region InitView update

		/// <summary>
		/// Fills the seat rows, then the local avatar, then starts the animation coroutine; the
		/// rows depend on listSeat built in OnEnable.
		/// </summary>
		public void UpdateUIJiesuanView()
		{
			SetPlayersInfo();
			ShowUserInfo();
			StartCoroutine(DoJieSuan());
		}

		/// <summary>
		/// Starts the animation clip and the bubbles in the same frame, then waits 0.1 s before the
		/// coroutine ends.
		/// </summary>
		private IEnumerator DoJieSuan()
		{
			ShowJiesuanAnimationNew();
			ShowPlayerInfoBubble();
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
		}
		#endregion

		#region JiesuanAnimation
		private void ShowJiesuanAnimationNew()
		{
			_animator.enabled = true;
			// Any non-zero status counts as a win; the seat id comes from MatchTableManager, not
			// from UIJiesuanMgr.
			int status = MonoSingleton<MatchJiesuanManager>.Instance.GetRusultStatus(MonoSingleton<MatchTableManager>.Instance.mySeatId);
			string animName;
			if (status != 0)
			{
				// Medal icons are children named by their status number, so status 3 activates
				// victoryNode/Status/3.
				Transform medal = victoryGObj.transform.Find(string.Format("{0}", "victoryNode/Status"));
				victoryGObj.SetActive(true);
				jiesuanShowGO.SetActive(true);
				// Invitational games show no medal and use their own victory clip.
				if (!MonoSingleton<MatchJiesuanManager>.Instance.isInvitational)
				{
					medal.Find(string.Format("{0}", status)).gameObject.SetActiveEx(true);
				}
				animName = MonoSingleton<MatchJiesuanManager>.Instance.isInvitational ? "DDZ_XL_Vectory" : "DDZ_XL_jinji_01";
				_animator.Play(animName);
				SoundMgr.Instance.PlayVoice("effect_medal_upgrade");
			}
			else
			{
				// The loss path switches on the combined user panel, the fail component and the
				// button parent itself, while the win path leaves those to other code.
				combineShowGO.SetActive(true);
				jiesuanUserGO.SetActive(true);
				failGObj.SetActive(true);
				jiesuanShowGO.SetActive(true);
				btnParent.gameObject.SetActive(true);
				animName = MonoSingleton<MatchJiesuanManager>.Instance.isInvitational ? "DDZ_XL_Defeat" : "DDZ_XL_jinji_02";
				_animator.Play(animName);
				SoundMgr.Instance.PlayVoice("effect_medal_degrade");
			}
		}
		#endregion

		#region ShowUserInfo
		/// <summary>
		/// Fills the large avatar in the combined panel with the local user's picture, head frame
		/// and pendant.
		/// </summary>
		protected void ShowUserInfo()
		{
			// A missing picture URL is replaced by an empty string before it is assigned to the
			// image.
			if (UserData.Instance.purl == null)
			{
				UserData.Instance.purl = "";
			}
			userPic.GetComponent<DDZ.UI.URLRawImage>().imgSizeType = ImageSizeType.NativeSizeScale;
			userPic.GetComponent<DDZ.UI.URLRawImage>().ImgUrl = UserData.Instance.purl;

			DecorationRewardData rewardData;
			// Returns the worn head-frame data through rewardData, which the next call uses
			// without a null check.
			Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out rewardData);
			LoadItemPicFromLocalOrWebForJiesuan(_rewardKuang, rewardData);
			Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_userPendant);
		}
		#endregion
		#region PlayerInfo
		/// <summary>
		/// For each entry in listSeat, fills row i with the chip delta, refund, room multiplier,
		/// name, colours, medals and multiplier. It then decides which badge and tip bubble to
		/// show, in this order: private money or scoreboard, calculation details, room upgrade, win
		/// or loss cap, and bankruptcy. A later step can hide what an earlier step showed.
		/// </summary>
		private void SetPlayersInfo()
		{
			bubbleList = new List<GameObject>();
			//紫色底Text
			Text rankText = transform.Find("ContentRoot/jiesuanShow/playInfos/PlayInfo1/txt_rank").GetComponent<Text>();
			for (int i = 0; i < listSeat.Count; ++i)
			{
				Transform medal = playerInfos[i].Find(string.Format("{0}", "Status"));
				Text name = playerInfos[i].Find("txt_name").GetComponent<Text>();
				Text rate = playerInfos[i].Find("txt_point").GetComponent<Text>();
				Text multiply = playerInfos[i].Find("txt_chip").GetComponent<Text>();
				Text transMultiply = playerInfos[i].Find("txt_multiple").GetComponent<Text>();
				GameObject dizhuFlagGo = playerInfos[i].Find("dizhu_label").gameObject;
				GameObject victoryGo = playerInfos[i].Find("imgBG_victory").gameObject;
				GameObject failGo = playerInfos[i].Find("imgBG_fail").gameObject;
				Text grayRate = playerInfos[i].Find("txt_point_under").GetComponent<Text>();
				Text grayTransMultiply = playerInfos[i].Find("txt_multiple_under").GetComponent<Text>();

				Text refundText = playerInfos[i].Find("refund/Text").GetComponent<Text>();

				Text grayCoin = playerInfos[i].Find("txt_fen_under").GetComponent<Text>();
				Text coin = playerInfos[i].Find("txt_fen").GetComponent<Text>();
				Text grayRankupScore = playerInfos[i].Find("txt_totalfen_under").GetComponent<Text>();
				Text rankupScore = playerInfos[i].Find("txt_totalfen").GetComponent<Text>();
				Text grayGold = playerInfos[i].Find("txt_gold_under").GetComponent<Text>();

				DDZ.UI.URLRawImage urlPic = null;
				DDZ.UI.URLRawImage urlReward = null;
				DDZ.UI.URLRawImage urlFrame = null;
				Image localReward = null;
				// Only rows after the first have per-row head, frame and pendant images; for row 0
				// they stay null and the image branch below is skipped.
				if (i != 0)
				{
					urlPic = playerInfos[i].Find("head").GetComponent<DDZ.UI.URLRawImage>();
					urlReward = playerInfos[i].Find("reward_kuang/pic").GetComponent<DDZ.UI.URLRawImage>();
					localReward = playerInfos[i].Find("reward_kuang/local_reward_pic").GetComponent<Image>();
					urlFrame = playerInfos[i].Find("guajian").GetComponent<DDZ.UI.URLRawImage>();
				}

				// Treating index i as seat i+1 holds only when no earlier seat was null in
				// OnEnable, because null seats are skipped and later seats shift down.
				int seatId = i + 1;
				int seat = i;
				long deltaChipCount = 0L;

				// A null delta leaves the count at 0, which is shown without a plus sign.
				if (listSeat[seat][0] != null)
				{
					deltaChipCount = Convert.ToInt64(listSeat[seat][0]);
				}

				//统一转型为常见的加减格式
				if (deltaChipCount > 0)
				{
					multiply.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
				}
				else
				{
					multiply.text = GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
				}

				// A refunded row shows the refund panel: the local seat goes through DoRefundAni,
				// and other seats switch the panel on directly.
				bool isRefund = SetRefund(refundText, seat, deltaChipCount);
				if (isRefund)
				{
					Transform refund = playerInfos[i].Find("refund");
					if (seatId == MonoSingleton<UIJiesuanMgr>.Instance.mySeatId)
					{
						StartCoroutine(DoRefundAni(refund));
					}
					else
					{
						refund.gameObject.SetActive(true);
					}
				}

				// Every row shows the same room multiplier taken from the table config.
				rate.text = MonoSingleton<UIJiesuanMgr>.Instance.tableInfo.config.roommulti.ToString();

				// The first row allows six characters of the nickname, and all other rows allow
				// four.
				int nickNameMaxLen = 4;
				if (i == 0)
				{
					nickNameMaxLen = 6;
				}
				//更新玩家的昵称
				name.text = GameCommon.ConvertLongStr2Short(MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict[seatId].name, nickNameMaxLen);

				int status = MonoSingleton<MatchJiesuanManager>.Instance.GetRusultStatus(seatId);
				bool isWin = status != 0;

				if (i == 0) //当前玩家特殊处理
				{
					// When the game is invitational, the fail font goes to the coin text instead
					// of the rank text. The callback checks for null because the text can be
					// destroyed before loading finishes.
					Text temp = MonoSingleton<MatchJiesuanManager>.Instance.isInvitational ? coin : rankText;
					Color32 color;
					if (!isWin)
					{
						color = new Color32(73, 80, 108, 255);
						MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Fonts/settlement_fail_w/settlement_fail_w.fontsettings", typeof(Font), res =>
						{
							if (res == null || temp == null)
							{
								return;
							}
							temp.font = res as Font;
						});
					}
					else
					{
						color = new Color32(146, 74, 36, 255);
					}
					// The chained assignment gives every listed text the same colour; coin is left
					// out when the game is invitational.
					multiply.color = name.color = grayRate.color = rate.color = grayTransMultiply.color = transMultiply.color = grayCoin.color = grayRankupScore.color = rankupScore.color = grayGold.color = color;
					if (!MonoSingleton<MatchJiesuanManager>.Instance.isInvitational)
					{
						coin.color = color;
					}
				}
				else
				{
					// Other rows use one colour for a win and another for a loss, judged by their
					// own status.
					Color32 color = isWin ? new Color32(172, 77, 20, 255) : new Color32(73, 80, 108, 255);
					name.color = rate.color = multiply.color = transMultiply.color = grayRate.color = grayTransMultiply.color = grayCoin.color = coin.color = grayRankupScore.color = rankupScore.color = grayGold.color = color;
				}

				// Only the local seat records its delta and sets up the scoreboard toggle.
				// Listeners are removed before being added so that repeated enables do not stack
				// handlers.
				if (seatId == MonoSingleton<UIJiesuanMgr>.Instance.mySeatId)
				{
					deltaCoinSelf = deltaChipCount;

					GameObject scoreboardBtn = playerInfos[i].transform.Find("txt_scoreboard/btn_scoreboard_info").gameObject;
					scoreboardBtn.SetActive(showScoreboard);

					if (showScoreboard)
					{
						GameObject scoreboardInfo = scoreboardBtn.transform.Find("scoreboard_info").gameObject;
						scoreboardBtn.GetComponent<Image>().color = colorPlayer;
						scoreboardBtn.SetActive(true);
						scoreboardInfo.SetActive(false);
						scoreboardBtn.GetComponent<Button>().onClick.RemoveAllListeners();
						scoreboardBtn.GetComponent<Button>().onClick.AddListener(() =>
						{
							SoundMgr.Instance.PlayVoice("btn_click_positive");
							scoreboardInfo.SetActive(!scoreboardInfo.activeSelf);
						});
					}
				}
				else
				{
					// Only rows that found a head image load avatar, frame and pendant from that
					// seat's table data.
					if (urlPic != null)
					{
						urlPic.ImgUrl = MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict[seatId].purl;
						SetFrame(urlReward, localReward, seatId);
						SetGuajian(urlFrame, seatId);
					}
				}
				if (seatId == MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId)//地主
				{
					// The landlord row shows SetDizhuMulti; its flag is shown only on rows after
					// the first.
					transMultiply.text = SetDizhuMulti();
					dizhuFlagGo.SetActive(i != 0);
				}
				else//农民
				{
					// seatmulti is indexed from zero, so seat 2 reads seatmulti[1].
					transMultiply.text = SetNongMinMulti(MonoSingleton<UIJiesuanMgr>.Instance.gameWinData.seatmulti[seatId - 1]);
					dizhuFlagGo.SetActive(false);
				}
				if (!MonoSingleton<MatchJiesuanManager>.Instance.isInvitational)
				{
					// The medal container is hidden for the local seat because its medal appears
					// in the victory node instead.
					medal.gameObject.SetActiveEx(seatId != MonoSingleton<UIJiesuanMgr>.Instance.mySeatId);
					medal.Find(string.Format("{0}", status)).gameObject.SetActiveEx(true);
				}

				// The local row's victory and fail backgrounds are left as the prefab has them;
				// only other rows are switched by result.
				if (seatId != MonoSingleton<UIJiesuanMgr>.Instance.mySeatId)
				{
					victoryGo.SetActive(isWin);
					failGo.SetActive(!isWin);
				}

				//气泡显示情况
				GameObject rateGO = multiply.gameObject;
				GameObject tipsGO = rateGO.transform.Find("tips").gameObject;
				GameObject txtTips = tipsGO.transform.Find("txt_tips").gameObject;
				// The bubble starts hidden, and every badge below toggles this same bubble through
				// QipaoBtnFunc.
				tipsGO.SetActive(false);
				tipsGO.GetComponent<Button>().onClick.RemoveAllListeners();
				tipsGO.GetComponent<Button>().onClick.AddListener(() =>
				{
					SoundMgr.Instance.PlayVoice("btn_click_positive");
					QipaoBtnFunc(tipsGO);
				});

				GameObject sifangbgGO = rateGO.transform.Find("img_sifang_bg").gameObject;
				GameObject sifangGO = rateGO.transform.Find("img_sifang1").gameObject;
				GameObject sifangnumGO = rateGO.transform.Find("txt_sifang_num").gameObject;

				GameObject pochangGO = rateGO.transform.Find("btn_pochan").gameObject;
				GameObject xiangqingGO = rateGO.transform.Find("btn_xiangqing").gameObject;
				GameObject fengdingGO = rateGO.transform.Find("btn_fengding").gameObject;
				GameObject baopeiGO = rateGO.transform.Find("btn_baopei").gameObject;
				GameObject fanbeiGO = rateGO.transform.Find("btn_fanbei").gameObject;

				sifangbgGO.GetComponent<Button>().onClick.RemoveAllListeners();
				sifangbgGO.GetComponent<Button>().onClick.AddListener(() =>
				{
					SoundMgr.Instance.PlayVoice("btn_click_positive");
					QipaoBtnFunc(tipsGO);
				});
				sifangGO.GetComponent<Button>().onClick.RemoveAllListeners();
				sifangGO.GetComponent<Button>().onClick.AddListener(() =>
				{
					SoundMgr.Instance.PlayVoice("btn_click_positive");
					QipaoBtnFunc(tipsGO);
				});
				pochangGO.GetComponent<Button>().onClick.RemoveAllListeners();
				pochangGO.GetComponent<Button>().onClick.AddListener(() =>
				{
					SoundMgr.Instance.PlayVoice("btn_click_positive");
					QipaoBtnFunc(tipsGO);
				});
				fengdingGO.GetComponent<Button>().onClick.RemoveAllListeners();
				fengdingGO.GetComponent<Button>().onClick.AddListener(() =>
				{
					SoundMgr.Instance.PlayVoice("btn_click_positive");
					QipaoBtnFunc(tipsGO);
				});
				baopeiGO.GetComponent<Button>().onClick.RemoveAllListeners();
				baopeiGO.GetComponent<Button>().onClick.AddListener(() =>
				{
					SoundMgr.Instance.PlayVoice("btn_click_positive");
					QipaoBtnFunc(tipsGO);
				});
				fanbeiGO.GetComponent<Button>().onClick.RemoveAllListeners();
				fanbeiGO.GetComponent<Button>().onClick.AddListener(() =>
				{
					SoundMgr.Instance.PlayVoice("btn_click_positive");
					QipaoBtnFunc(tipsGO);
				});

				// The private-money, scoreboard, details and room-upgrade badges apply only to the
				// first row, and only when it was not refunded.
				if (i == 0 && !isRefund)
				{
					if (!showScoreboard)
					{
						// With a room fee and the pending reward flag, the text shows fee plus
						// delta, for example fee 200 and delta 1000 give "+" with 1200 formatted.
						// The flag is then cleared so it is used only once. The background width
						// is the text's preferred width plus 25.
						if (gameWin.mendRoomFee > 0)
						{
							sifangbgGO.SetActive(true);
							sifangGO.SetActive(true);
							sifangnumGO.SetActive(true);
							sifangbgGO.GetComponent<Button>().enabled = true;
							sifangGO.GetComponent<Button>().enabled = true;
							if (Singleton<SpecialJiesuanMgr>.Instance.getReward == true)
							{
								rateGO.transform.Find("txt_sifang_num").GetComponent<Text>().text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(gameWin.mendRoomFee + deltaChipCount);
								sifangbgGO.GetComponent<RectTransform>().sizeDelta = new Vector2(rateGO.transform.Find("txt_sifang_num").GetComponent<Text>().preferredWidth + 25f, sifangbgGO.GetComponent<RectTransform>().sizeDelta.y);
								Singleton<SpecialJiesuanMgr>.Instance.getReward = false;
							}
							else
							{
								rateGO.transform.Find("txt_sifang_num").GetComponent<Text>().text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(gameWin.mendRoomFee);
								sifangbgGO.GetComponent<RectTransform>().sizeDelta = new Vector2(rateGO.transform.Find("txt_sifang_num").GetComponent<Text>().preferredWidth + 25f, sifangbgGO.GetComponent<RectTransform>().sizeDelta.y);
								Text tips = txtTips.GetComponent<Text>();
								tips.text = "哇，发现地主哥一笔私房钱";
								tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, (tips.preferredHeight + 20f));
								bubbleList.Add(tipsGO);
							}
						}
						else
						{
							// Without a fee, a pending reward shows only the delta and clears the
							// flag; this branch does not activate the three objects, so they keep
							// their current active state.
							if (Singleton<SpecialJiesuanMgr>.Instance.getReward == true)
							{
								rateGO.transform.Find("txt_sifang_num").GetComponent<Text>().text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
								sifangbgGO.GetComponent<RectTransform>().sizeDelta = new Vector2(rateGO.transform.Find("txt_sifang_num").GetComponent<Text>().preferredWidth + 25f, sifangbgGO.GetComponent<RectTransform>().sizeDelta.y);
								Singleton<SpecialJiesuanMgr>.Instance.getReward = false;
							}
							else
							{
								sifangbgGO.SetActive(false);
								sifangGO.SetActive(false);
								sifangnumGO.SetActive(false);
							}
						}
					}
					else
					{
						sifangbgGO.SetActive(false);
						sifangGO.SetActive(false);
						sifangnumGO.SetActive(false);
						// In scoreboard mode the private-money badge is hidden, and the row shows
						// the total score gain in the player colour.
						ScoreRankingScoreUpDetail scorebattleup = MonoSingleton<UIJiesuanMgr>.Instance.gameWinData.scoreRankingScoreUpDetail;
						Text scoreboardText = playerInfos[i].transform.Find("txt_scoreboard").GetComponent<Text>();
						scoreboardText.text = "+" + scorebattleup.scoreUpTotal.ToString();
						scoreboardText.color = colorPlayer;
					}


					// Calculation details take the place of every other badge and bubble; the
					// bubble is also taken out of bubbleList so it won't be counted as shown.
					if (gameWin.calcDetails != null && gameWin.calcDetails.Count > 0)
					{
						sifangbgGO.SetActive(false);
						sifangGO.SetActive(false);
						sifangnumGO.SetActive(false);
						fengdingGO.SetActive(false);
						pochangGO.SetActive(false);
						baopeiGO.SetActive(false);
						fanbeiGO.SetActive(false);
						xiangqingGO.SetActive(true);
						tipsGO.SetActive(false);
						if (bubbleList.Contains(tipsGO))
						{
							bubbleList.Remove(tipsGO);
						}
						string nameVar1;
						string nameVar2;
						string nameVar3;

						// Maps the placeholders [1], [2] and [3] to names based on the local seat;
						// for seat 1, [1] is the local name, [2] the right seat and [3] the left
						// seat. The local name has emoji removed.
						if (MonoSingleton<UIJiesuanMgr>.Instance.mySeatId == 1)
						{
							nameVar1 = GameCommon.DeleteEmojiFromStr(UserData.Instance.userName);
							nameVar2 = MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict[MonoSingleton<UIJiesuanMgr>.Instance.rightSeatId].name;
							nameVar3 = MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict[MonoSingleton<UIJiesuanMgr>.Instance.leftSeatId].name;
						}
						else if (MonoSingleton<UIJiesuanMgr>.Instance.mySeatId == 2)
						{
							nameVar1 = MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict[MonoSingleton<UIJiesuanMgr>.Instance.leftSeatId].name;
							nameVar2 = GameCommon.DeleteEmojiFromStr(UserData.Instance.userName);
							nameVar3 = MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict[MonoSingleton<UIJiesuanMgr>.Instance.rightSeatId].name;
						}
						else if (MonoSingleton<UIJiesuanMgr>.Instance.mySeatId == 3)
						{
							nameVar1 = MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict[MonoSingleton<UIJiesuanMgr>.Instance.rightSeatId].name;
							nameVar2 = MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict[MonoSingleton<UIJiesuanMgr>.Instance.leftSeatId].name;
							nameVar3 = GameCommon.DeleteEmojiFromStr(UserData.Instance.userName);
						}
						else
						{
							// For any other seat id the placeholders map to themselves, so the
							// text keeps [1], [2] and [3], padded with spaces.
							nameVar1 = "[1]";
							nameVar2 = "[2]";
							nameVar3 = "[3]";
						}
						QDebug.Log("jiesuan--->" + nameVar1 + "," + nameVar2 + "," + nameVar3);


						string content = "";

						// Numbers each entry and separates entries with a blank line; for two
						// entries A and B the result is "1.A", a blank line, "2.B", and a trailing
						// blank line.
						for (int j = 0; j < gameWin.calcDetails.Count; j++)
						{
							string contentsub = gameWin.calcDetails[j].ToString();
							contentsub = contentsub.Replace("[1]", " " + nameVar1 + " ");
							contentsub = contentsub.Replace("[2]", " " + nameVar2 + " ");
							contentsub = contentsub.Replace("[3]", " " + nameVar3 + " ");

							content = content + (j + 1) + "." + contentsub + "\n";
							content = content + "\n";
						}
						desc.text = content;
						xiangqingGO.GetComponent<Button>().onClick.RemoveAllListeners();
						// Opens the details window with the same pop as the buttons, from zero up
						// to 1.2 and then back to 1; the mask is switched off here, not on.
						xiangqingGO.GetComponent<Button>().onClick.AddListener(() =>
						{
							xiangqingWindow.SetActive(true);
							xiangqingMask.SetActive(false);
							xiangqingWindow.transform.localScale = Vector3.zero;
							xiangqingWindow.transform.DOScale(1.2f, 0.33f).onComplete += () =>
							{
								xiangqingWindow.transform.DOScale(1f, 0.12f).SetDelay(0.05f);
							};
						});
					}
					else
					{
						xiangqingGO.SetActive(false);
					}

					// A room-upgrade prompt hides the other badges and shows either the
					// double-on-win or the pay-back-on-loss badge, depending on selfIsWin.
					if (gameWin.roomLevelUpPromptReward)
					{
						sifangbgGO.SetActive(false);
						sifangGO.SetActive(false);
						sifangnumGO.SetActive(false);
						fengdingGO.SetActive(false);
						pochangGO.SetActive(false);
						baopeiGO.SetActive(false);
						fanbeiGO.SetActive(false);

						if (MonoSingleton<UIJiesuanMgr>.Instance.selfIsWin)
						{
							fanbeiGO.SetActive(true);
							Text tips = txtTips.GetComponent<Text>();
							tips.text = "主动升场，赢了翻倍";
							tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, (tips.preferredHeight + 20f));
							bubbleList.Add(tipsGO);
						}
						else
						{
							baopeiGO.SetActive(true);
							Text tips = txtTips.GetComponent<Text>();
							tips.text = "主动升场，输了包赔";
							tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, (tips.preferredHeight + 20f));
							bubbleList.Add(tipsGO);
						}
					}
				}

				// limitInfo is indexed by row like listSeat, holding a pair of limit type and
				// limit amount; the cap applies only when the delta equals the amount exactly and
				// the type is non-zero.
				long limitType = gameWin.limitInfo[seat][0];
				long limitNum = gameWin.limitInfo[seat][1];

				if (limitType != 0 && deltaChipCount == limitNum)
				{
					sifangbgGO.SetActive(false);
					sifangGO.SetActive(false);
					sifangnumGO.SetActive(false);
					baopeiGO.SetActive(false);
					fanbeiGO.SetActive(false);
					fengdingGO.SetActive(false);

					Text tips = txtTips.GetComponent<Text>();
					// Type 1 words the cap by the coins held and type 2 or -2 by the room limit;
					// any other non-zero type gets the generic text. For example, type 2 with
					// limit 5000 and a delta of 5000 reads as a 5000-coin room win limit.
					if (limitType == 1)
					{
						if (deltaChipCount > 0)
						{
							tips.text = "有" + GameCommon.ConvertLongNum2DisplayStrNew(limitNum) + "金币，最多也只能赢" + GameCommon.ConvertLongNum2DisplayStrNew(limitNum) + "金币!";
						}
						else
						{
							tips.text = "有" + GameCommon.ConvertLongNum2DisplayStrNew(limitNum) + "金币，最多也只能输" + GameCommon.ConvertLongNum2DisplayStrNew(limitNum) + "金币!";
						}
					}
					else if (limitType == 2)
					{
						if (deltaChipCount > 0)
						{
							tips.text = "该房间最多只能赢" + GameCommon.ConvertLongNum2DisplayStrNew(limitNum) + "金币!";
						}
						else
						{
							tips.text = "该房间最多只能输" + GameCommon.ConvertLongNum2DisplayStrNew(limitNum) + "金币!";
						}
					}
					else if (limitType == -2)
					{
						if (deltaChipCount > 0)
						{
							tips.text = "该房间最多只能赢" + GameCommon.ConvertLongNum2DisplayStrNew(limitNum) + "金币!";
						}
						else
						{
							tips.text = "该房间最多只能输" + GameCommon.ConvertLongNum2DisplayStrNew(limitNum) + "金币!";
						}
					}
					else
					{
						tips.text = "输赢金币封顶!";
					}
					// Each bubble's height is the text's preferred height plus 20, while its width
					// stays unchanged.
					tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, (tips.preferredHeight + 20f));
					bubbleList.Add(tipsGO);
				}
				else
				{
					fengdingGO.SetActive(false);
				}

				// Convert.ToInt64 turns a null second value into 0, so a missing value also counts
				// as bankrupt.
				bool isPochan = Convert.ToInt64(listSeat[seat][1]) == 0;
				if (seatId == MonoSingleton<UIJiesuanMgr>.Instance.mySeatId)
				{
					isPochanSelf = isPochan;
				}

				// Bankruptcy overrides the earlier badges and shows its own bubble unless the row
				// was refunded.
				if (isPochan && !isRefund)
				{
					sifangbgGO.SetActive(false);
					sifangGO.SetActive(false);
					sifangnumGO.SetActive(false);
					fengdingGO.SetActive(false);
					baopeiGO.SetActive(false);
					fanbeiGO.SetActive(false);
					pochangGO.SetActive(true);
					Text tips = txtTips.GetComponent<Text>();
					tips.text = "金币都输光了哦!";
					tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, (tips.preferredHeight + 20f));
					bubbleList.Add(tipsGO);
				}
				else
				{
					pochangGO.SetActive(false);
				}
			}
		}

		private WoreItemData GetWoreItemData(int seatId)
		{
			return MonoSingleton<UIJiesuanMgr>.Instance.GetWoreItemData(seatId);
		}

		private WoreItemData GetGuajianItemData(int seatId)
		{
			return MonoSingleton<UIJiesuanMgr>.Instance.GetGuajianItemData(seatId);
		}

		/// <summary>
		/// Shows a seat's head frame from the first source found: a prefab effect from the item
		/// config, then a config image, then an asynchronously loaded local sprite, then the web
		/// picture. If the seat has no item data, the images are left unchanged.
		/// </summary>
		protected void SetFrame(DDZ.UI.URLRawImage urlImg, Image localImg, int seatId)
		{
			WoreItemData itemData = GetWoreItemData(seatId);
			if (itemData == null)
			{
				return;
			}
			Transform parent = localImg.transform;
			MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(parent);

			string key = string.Format("item:{0}", itemData.kindId);
			string prefabPath;
			int sortingOrder;

			if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out prefabPath, key, "prefabPath"))
			{
				localImg.gameObject.SetActiveEx(true);
				urlImg.gameObject.SetActiveEx(false);
				// The local image is made fully transparent so that only the effect prefab is
				// seen; the effect uses the sorting order of the enclosing layer's Canvas.
				localImg.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);
				sortingOrder = this.gameObject.GetComponentInParent(typeof(UI.UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
				MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortingOrder, parent, Convert.ToInt32(itemData.kindId), prefabPath);
			}
			else
			{
				string imagePath;
				if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out imagePath, key, "imagePath"))
				{
					GameCommon.LoadImage(localImg, imagePath);
					localImg.gameObject.SetActiveEx(true);
					urlImg.gameObject.SetActiveEx(false);
				}
				else
				{
					string localPicPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemData.kindId.ToString(), 1L);
					if (localPicPath != "")
					{
						MonoSingleton<ResourceMgr>.Instance.LoadAsync(localPicPath, typeof(Sprite), imgSp =>
							{
								// The async callback checks both images for null because the row
								// can be destroyed before loading finishes.
								if (localImg == null || urlImg == null)
								{
									return;
								}
								if (imgSp != null)
								{
									localImg.sprite = imgSp as Sprite;
									localImg.gameObject.SetActiveEx(true);
									urlImg.gameObject.SetActiveEx(false);
								}
								else
								{
									localImg.gameObject.SetActiveEx(false);
									urlImg.gameObject.SetActiveEx(true);
									urlImg.ClearImgUrl();
									urlImg.ImgUrl = itemData.webPic;
									urlImg.imgSizeType = ImageSizeType.NativeSize;
								}
							}
						);
					}
					else
					{

						if (urlImg != null && localImg != null)
						{
							localImg.gameObject.SetActiveEx(false);
							urlImg.gameObject.SetActiveEx(true);
							urlImg.ClearImgUrl();
							urlImg.ImgUrl = itemData.webPic;
							urlImg.imgSizeType = ImageSizeType.NativeSize;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same source order as SetFrame without the local-sprite step. A seat without a pendant
		/// gets its effect cleared and its image made transparent.
		/// </summary>
		protected void SetGuajian(DDZ.UI.URLRawImage _guajianImg, int seatId)
		{
			WoreItemData itemData = GetGuajianItemData(seatId);
			if (itemData == null)
			{
				MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
				_guajianImg.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);
				return;
			}
			Transform parent = _guajianImg.transform;
			MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(parent);

			int sortingOrder = this.gameObject.GetComponentInParent(typeof(UI.UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
			// A Canvas with override sorting puts the pendant at the layer's order plus the
			// PicFrameEffect offset, so it draws above the rest of the row.
			Canvas tempCanvas = parent.gameObject.TryAddComponent<Canvas>();
			parent.gameObject.SetActiveEx(true);
			tempCanvas.pixelPerfect = false;
			tempCanvas.overrideSorting = true;
			tempCanvas.sortingOrder = sortingOrder + (int)DecorateRelative.PicFrameEffect;
			string key = string.Format("item:{0}", itemData?.kindId);
			string prefabPath;

			if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out prefabPath, key, "prefabPath"))
			{
				_guajianImg.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);
				MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortingOrder, parent, Convert.ToInt32(itemData.kindId), prefabPath);
			}
			else
			{
				string imagePath;
				if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out imagePath, key, "imagePath"))
				{
					GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(), imagePath);
				}
				else
				{
					_guajianImg.gameObject.SetActive(true);
					_guajianImg.ImgUrl = itemData.webPic;
					_guajianImg.imgSizeType = ImageSizeType.NativeSize;
				}
			}
		}

		/// <summary>
		/// Maps each refund text to its original text, which serves as the format template after
		/// the first fill has overwritten it.
		/// </summary>
		private readonly Dictionary<Text, string> _refundFormats = new Dictionary<Text, string>();

		/// <summary>
		/// Returns whether this seat's card was refunded. refundCardInfo is indexed from zero by
		/// seat, and a short or null list means no refund. The text object's first text is kept as
		/// its format template, so a second call on the same text fills it again.
		/// </summary>
		protected bool SetRefund(Text refundText, int seatId, long deltaChipCount)
		{
			bool isRefund = false;
			if (gameWin.refundCardInfo != null && gameWin.refundCardInfo.Count > seatId)
			{
				isRefund = gameWin.refundCardInfo[seatId];
				if (isRefund)
				{
					string refundFormat;
					if (!_refundFormats.TryGetValue(refundText, out refundFormat))
					{
						refundFormat = refundText.text;
						_refundFormats[refundText] = refundFormat;
					}
					// With a template holding {0} and a delta of -3000, {0} becomes the formatted
					// 3000 with its minus sign removed.
					refundText.text = string.Format(refundFormat, GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount).Replace("-", ""));
				}
			}
			return isRefund;
		}

		/// <summary>
		/// Yields for one frame and ends; SetPlayersInfo starts it only for the local seat's
		/// refund.
		/// </summary>
		protected IEnumerator DoRefundAni(Transform refund)
		{
			yield return null;
		}

		private void ShowPlayerInfoBubble()
		{
		}

		private void QipaoBtnFunc(GameObject tipsGO)
		{
			// Stops any tween on the bubble before toggling it, so a running tween does not keep
			// changing it after it is shown or hidden.
			tipsGO.transform.DOKill();
			if (tipsGO.activeSelf == true)
			{
				tipsGO.SetActive(false);
			}
			else
			{
				tipsGO.SetActive(true);
			}
		}

		//刷新任务按钮
		private void RefreshTaskBtn(int flag)
		{

		}

		/// <summary>
		/// Calls SetActive only when the state actually changes.
		/// </summary>
		private void SetBtnActive(GameObject obj, bool active)
		{
			if (obj.activeSelf != active)
			{
				obj.SetActive(active);
			}
		}

		/// <summary>
		/// Expects the reward object to have children named pic and local_reward_pic, and passes
		/// both with the frame's kind id and URL to the shared head-frame loader.
		/// </summary>
		private void LoadItemPicFromLocalOrWebForJiesuan(GameObject rewardGO, DecorationRewardData rewardData)
		{
			GameObject urlPic = rewardGO.transform.Find("pic").gameObject;
			GameObject localPic = rewardGO.transform.Find("local_reward_pic").gameObject;
			GameCommon.ShowPlayerHeadFrame(urlPic, localPic, rewardData.kindId, rewardData.picUrl, ImageSizeType.NativeSize);
		}

		/// <summary>
		/// kingmulti is the landlord's seatmulti times the sum of the other two seats' values,
		/// chosen by which of me, left or right is the landlord; if none of them matches, it stays
		/// 0. Outside match rooms, base 1, call 3, bombs 2 (giving 4), bcmulti 1, all seatmulti 1
		/// (giving kingmulti 2) and chuntian 1 produce "24".
		/// </summary>
		private string SetDizhuMulti()
		{
			TableCallGameWin gameInfo = MonoSingleton<UIJiesuanMgr>.Instance.gameWinData;
			int bombMulit = (int)Math.Pow(2, gameInfo.stat.bomb);
			int basemulti = MonoSingleton<UIJiesuanMgr>.Instance.tableInfo.config.basemulti;
			// A call value of zero or below is treated as 1, so it cannot zero the product.
			int callmulti = gameInfo.stat.call <= 0 ? 1 : gameInfo.stat.call;
			int kingmulti = 0;
			if (MonoSingleton<UIJiesuanMgr>.Instance.mySeatId == MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId)
			{
				kingmulti = gameInfo.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId - 1] * (gameInfo.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.leftSeatId - 1] + gameInfo.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.rightSeatId - 1]);
			}
			else if (MonoSingleton<UIJiesuanMgr>.Instance.leftSeatId == MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId)
			{
				kingmulti = gameInfo.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId - 1] * (gameInfo.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.mySeatId - 1] + gameInfo.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.rightSeatId - 1]);
			}
			else if (MonoSingleton<UIJiesuanMgr>.Instance.rightSeatId == MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId)
			{
				kingmulti = gameInfo.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId - 1] * (gameInfo.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.leftSeatId - 1] + gameInfo.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.mySeatId - 1]);
			}
			//多人模式倍数计算
			if (MonoSingleton<MatchMgr>.Instance.IsMatchRoom((int)gameInfo.roomId))
			{
				// Match rooms use only the public and base multipliers from MatchTableManager's
				// result times kingmulti.
				return (MonoSingleton<MatchTableManager>.Instance.gameWinData.publicmulti * MonoSingleton<MatchTableManager>.Instance.gameWinData.basemulti * kingmulti).ToString();
			}
			else
			{
				return (basemulti * callmulti * bombMulit * gameInfo.stat.bcmulti * kingmulti * gameInfo.stat.chuntian).ToString();
			}
		}

		/// <summary>
		/// Multiplies the table factors by the farmer's own seatMulti and the landlord's seatmulti.
		/// Outside match rooms, base 1, call 2, bombs 1 (giving 2), bcmulti 1, seatMulti 2,
		/// chuntian 1 and landlord 1 produce "8".
		/// </summary>
		private string SetNongMinMulti(int seatMulti)
		{
			TableCallGameWin gameInfo = MonoSingleton<UIJiesuanMgr>.Instance.gameWinData;
			int bombMulit = (int)Math.Pow(2, gameInfo.stat.bomb);
			int basemulti = MonoSingleton<UIJiesuanMgr>.Instance.tableInfo.config.basemulti;
			//地主斗地主的倍数计算传进来的地主seat比平台上的座位数量少导致的Index溢出
			int kingmulti = 1;
			// The landlord seat id must be between 1 and seatmulti.Count; otherwise the error is
			// logged with the raw data and kingmulti stays 1.
			if (MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId > 0 && MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId < gameInfo.seatmulti.Count + 1)
			{
				kingmulti = gameInfo.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId - 1];
			}
			else
			{
				int userId = UserData.Instance.userId;
				string seatMultiString = JsonMapper.ToJson(gameInfo.seatmulti);
				Debug.LogError(string.Format("SetNongMinMulti Error,the userid is {0},the server mulit info is {1},the dizhuSeatId is {2}", userId, seatMultiString, MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId));
			}

			int callmulti = gameInfo.stat.call <= 0 ? 1 : gameInfo.stat.call;

			string mulit = "";
			// If an ArgumentOutOfRangeException is thrown inside, it is logged and the method
			// returns an empty string.
			try
			{
				if (MonoSingleton<MatchMgr>.Instance.IsMatchRoom((int)gameInfo.roomId))
				{
					mulit = (MonoSingleton<MatchTableManager>.Instance.gameWinData.publicmulti * MonoSingleton<MatchTableManager>.Instance.gameWinData.basemulti * seatMulti * kingmulti).ToString();
				}
				else
				{
					mulit = (basemulti * callmulti * bombMulit * gameInfo.stat.bcmulti * seatMulti * gameInfo.stat.chuntian * kingmulti).ToString();
				}
			}
			catch (ArgumentOutOfRangeException argException)
			{
				Debug.LogError(string.Format("Error seatMulti is {0},the info is {1}", seatMulti, argException.Message));
			}
			return mulit;
		}

		/// <summary>
		/// Captures the score data at call time, then instantiates the details prefab under the
		/// scoreboard holder, resets its local transform and initialises it with that data. Each
		/// call adds another instance; initView calls it once.
		/// </summary>
		private void LoadScoreboardDetailsPrefab()
		{
			ScoreRankingScoreUpDetail scoreboardData = MonoSingleton<UIJiesuanMgr>.Instance.gameWinData.scoreRankingScoreUpDetail;

			MonoSingleton<ResourceMgr>.Instance.LoadAsync(SCOREBOARD_DETAILS_PREFAB, typeof(GameObject), pref =>
			{
				Transform scoreboardDetailsTrans = Instantiate(pref as GameObject).transform;
				scoreboardDetailsTrans.SetParent(_scoreboardDetailsParent);
				scoreboardDetailsTrans.LocalNormalize();
				scoreboardDetailsTrans.gameObject.SetActive(true);
				UITableScoreboardDetails scoreboardDetails = scoreboardDetailsTrans.gameObject.GetOrAddComponent<UITableScoreboardDetails>();
				scoreboardDetails.Init(scoreboardData);
			});
		}
		#endregion
		#region 需子类实现的方法

		/// <summary>
		/// 需要义赛/公会轰趴赛子类实现的游戏埋点
		/// </summary>
		protected virtual void GaFinishGame() { }

		/// <summary>
		/// 需要义赛/公会轰趴赛子类实现的只显示称号绑定的地方
		/// </summary>
		protected virtual void AddUserTitle(Transform parent) { }

		/// <summary>
		/// 需要义赛/公会轰趴赛子类实现的胜利者连胜成功后的逻辑
		/// </summary>
		protected virtual void KeepWinStreakSuccess()
		{
			SetKeepSuccessUi();
		}

		/// <summary>
		/// 需要义赛/公会轰趴赛子类实现的点击返回按钮之后的处理逻辑
		/// </summary>
		protected virtual void OnClickBtnReturn(Button btn) { }

		/// <summary>
		/// 需要义赛/公会轰趴赛子类实现的点击继续游戏按钮之后的处理逻辑
		/// </summary>
		protected virtual void OnClickBtnContinue(Button btn) { }

		/// <summary>
		/// 需要义赛/公会轰趴赛子类实现的连胜赛连胜成功后刷新界面的逻辑
		/// </summary>
		protected virtual void PaySuccessForKeepWinStreak() { }

		/// <summary>
		/// 需要义赛/公会轰趴赛子类实现的赛事点击先手率功能按钮的处理逻辑
		/// </summary>
		protected virtual void OnClickBtnMingPaiStart(Button btn) { }
		#endregion
		#region LongPress
		/// <summary>
		/// Hold threshold in seconds, measured with unscaled time.
		/// </summary>
		private const float longPressDurationTime = 0.2f;
		private bool isLongPress = false;
		private float curLongPressTime = 0f;
		/// <summary>
		/// Set once the screen is hidden so that Update stops re-hiding it on every frame during
		/// the same press.
		/// </summary>
		private bool isHideContentRoot = false;

		/// <summary>
		/// Starts timing a new press; the screen is not hidden until Update passes the threshold.
		/// </summary>
		private void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
		{
			curLongPressTime = 0f;
			isLongPress = true;
			isHideContentRoot = false;
		}

		/// <summary>
		/// Restores only when the hold passed the threshold, which is when Update hid the screen;
		/// IsWin chooses the same component that Update switched off.
		/// </summary>
		private void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
		{
			isLongPress = false;
			if (curLongPressTime > longPressDurationTime)
			{
				bgRoot.localScale = Vector3.one;
				contentRoot.localScale = Vector3.one;
				if (MonoSingleton<UIJiesuanMgr>.Instance.IsWin())
				{
					victoryGObj.SetActive(true);
				}
				else
				{
					failGObj.SetActive(true);
				}
				isHideContentRoot = false;
			}
			curLongPressTime = 0f;
		}
		#endregion
		#region 提示功能
		protected Transform _sharkBtnPos;
		private Button _sharkChargeBtn;
		private bool _isCallSharkBtnInit;

		/// <summary>
		/// Loads the shark button prefab and instantiates it under the position captured at call
		/// time; it gives up if the prefab, its Button or the parent is missing. desc or desc2 is
		/// shown depending on the privilege flag.
		/// </summary>
		private void ShowSharkChargeIcon()
		{
			Transform sharkBtnParent = _sharkBtnPos;
			ResourceMgr.Instance.LoadAsync("Prefab/SharkButton", typeof(GameObject), obj =>
			{
				if (obj == null)
				{
					return;
				}
				Button tempbtn = (obj as GameObject).GetComponent<Button>();
				if (tempbtn == null)
				{
					return;
				}
				if (sharkBtnParent == null)
				{
					return;
				}
				_sharkChargeBtn = UnityEngine.GameObject.Instantiate(tempbtn, sharkBtnParent);
				if (_sharkChargeBtn != null)
				{
					_sharkChargeBtn.onClick.RemoveAllListeners();
					_sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);

					_sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
					_sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
				}
			});
		}

		private void SharkChargeBtnFunc()
		{
			// Reports the settlement button as the click source.
			MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn((int)DDZSharkBtnSource.JiesuanBtn);
		}
		#endregion

		public void Update()
		{
			if (isLongPress && !isHideContentRoot)
			{
				// Unscaled time keeps the hold length independent of Time.timeScale. For example,
				// a press lasting 0.25 s hides the screen once the total passes 0.2 s, and
				// releasing it restores the screen.
				curLongPressTime += Time.unscaledDeltaTime;
				if (curLongPressTime > longPressDurationTime)
				{
					// Scaling to zero hides both roots while leaving them active, so their state
					// survives until release.
					bgRoot.localScale = Vector3.zero;
					contentRoot.localScale = Vector3.zero;
					if (MonoSingleton<UIJiesuanMgr>.Instance.IsWin())
					{
						victoryGObj.SetActive(false);
					}
					else
					{
						failGObj.SetActive(false);
					}
					isHideContentRoot = true;
				}
			}
		}
	}
}
