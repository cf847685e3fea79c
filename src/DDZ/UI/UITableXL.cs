/*
 * Drives the table view for a four-seat card table. OnAddListener subscribes handlers to
 * EventCenter, and OnRemoveListener unsubscribes them and drops the static effect dictionaries.
 * The LoadRes coroutine loads effect prefabs one at a time. It instantiates some under the table
 * and stores others on XLManager, and it sets isinitfinsh only after the last load. A count of
 * playing effects, changed only through one property, decides whether the effect camera renders.
 * Other members refresh room text, chips, the competition panel and the remaining-card counter,
 * widen the UI camera on narrow screens, and finish the year-card reveal by shrinking cuoPaiGo and
 * handing the card to the local operator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using YooAsset;

namespace DDZ.UI
{

	public partial class UITableXL : UITableBaseView
	{
		private Transform effectPoolTrans;

		private XLTopComponent xlTopComponent;

		private XLBottomComponent xLBottomComponent;

		/// <summary>
		/// Root of the table layout; its parent must carry a Canvas whose worldCamera is resized by
		/// ChangeCameraSize, and it must contain the "Camera" and "CardNums" children that LoadRes
		/// and InitCardNum look up.
		/// </summary>
		public Transform SelfTrans;
		public XLDisCardComponent lastDiscard;

		private UIButtonScale infoButton;

		private GameObject targetTask;

		/// <summary>
		/// Instance of the EffectCamera prefab created by LoadRes under the "Camera" child;
		/// _effectCamera is its Camera component, and it stays null until that load finishes.
		/// </summary>
		private GameObject _effectCameraObj;
		private Camera _effectCamera;

		/// <summary>
		/// Backing count of effects that are playing; write it only through playingEffectCount so
		/// that the camera's enabled state follows every change.
		/// </summary>
		private int _playingEffectCount;

		private Coroutine _renderingCoroutineMy;
		private Coroutine _renderingCoroutineRight;
		private Coroutine _renderingCoroutineUp;
		private Coroutine _renderingCoroutineLeft;

		/// <summary>
		/// The setter stores the count and then, if the effect camera exists, sets whether it
		/// renders. A destroyed or unassigned camera converts to false through UnityEngine.Object,
		/// so before LoadRes creates it only the number is kept.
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
					// At quality settings below 2, the camera renders only while the count is
					// non-zero; for example, Quality 1 with count 0 to 2 enables it, and back to 0
					// disables it. At 2 or above it stays disabled whatever the count.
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

		/// <summary>
		/// Seat heads; myPlayerHead receives the chip total from UpdateMyChipInfo.
		/// </summary>
		public XLHeadPlayerInfo upPlayerHead;
		public XLHeadPlayerInfo leftPlayerHead;
		public XLHeadPlayerInfo rightPlayerHead;
		public XLHeadPlayerInfo myPlayerHead;

		private Transform targetTaskNode;

		/// <summary>
		/// Set to true as the last step of LoadRes, after every prefab load in it has yielded back.
		/// </summary>
		private bool isinitfinsh;
		private bool tuoguan;

		/// <summary>
		/// Local seat operator; OnNianPaiPlayEnd needs its SelfTrans to have "Op" and "Hint"
		/// children and calls its CuoPaiAndInsertCard coroutine.
		/// </summary>
		public XLMyOperator myOperator;
		public XLLeftOperator leftOperator;
		public XLRightOperator rightOperator;
		public XLUpOperator upOperator;
		private Transform sendCardCenter;
		private bool isGameStartImg1Show;

		private GameObject NianPaiRoot;//年牌动画生存的root
		private Image NianpaiPanel;

		/// <summary>
		/// Shown by ShowNianPaiMax on the UI_NIANPAI_SHOW_MAX event and hidden again by
		/// OnNianPaiPlayEnd.
		/// </summary>
		private GameObject nianPaiMax;
		private Transform nianPaiEndTran;
		private Transform FXBox;
		private GameObject sniperAnchorFx;
		private GameObject sniperAnchorObj;
		/// <summary>
		/// 当前是否显示了一键出牌的锁
		/// </summary>
		public bool btnLockStatus = false;
		private GameObject anonyMityObj;



		/// <summary>
		/// Holds the controller for the decisive-battle view.
		/// </summary>
		private UIDecisiveBattleControler _decisiveBattleControler;

		/// <summary>
		/// Parent for every decisive-battle and ZhuLu effect that LoadRes instantiates; it must be
		/// assigned before LoadRes reaches those loads, or Instantiate gets a null parent
		/// transform.
		/// </summary>
		private GameObject zhuLuRootBg;
		private Transform xlZhuLuCard;
		private Image xlZhuLuCardImg;
		private GameObject xlZhuLuCardBack;
		private Animator zhuLuWuJiangAnim;
		private MeshRenderer zhuLuWuJiangRaodong;
        private RawImage zhuLuWuJiangImg;
		private Image zhuLuWuJiangNameImg;
		private Image zhuLuWuJiangCardImg;
		private Image zhuLuWuJiangTypeBgImg;
		private Image zhuLuWuJiangTypeNameImg;
		private Text zhuLuWuJiangTypeCount;
		private Animator zhuLuCardAnim;
		private Image zhuLuCardNumImg;
		private GameObject zhuLuFlyCardObj;
		/// <summary>
		/// Resolved once with Shader.PropertyToID, so material calls can pass the integer id
		/// instead of hashing the "texIndex" string each time.
		/// </summary>
		private int shaderPropertyId = Shader.PropertyToID("texIndex");
		private Animator zhuLuDBQJAnim;
        /// <summary>
        /// The _xiao fields mirror the fields above for the second decisive-battle prefab, which
        /// LoadRes fills through the same child paths.
        /// </summary>
        private Animator zhuLuWuJiangAnim_xiao;
        private MeshRenderer zhuLuWuJiangRaodong_xiao;
        private RawImage zhuLuWuJiangImg_xiao;
        private Image zhuLuWuJiangNameImg_xiao;
        private Image zhuLuWuJiangCardImg_xiao;
        private Image zhuLuWuJiangTypeBgImg_xiao;
        private Image zhuLuWuJiangTypeNameImg_xiao;
        private Text zhuLuWuJiangTypeCount_xiao;

        /// <summary>
        /// Each Register here has a matching Unregister in OnRemoveListener with the same event id.
        /// The removal builds a new delegate over the same method on this, and C# delegates built
        /// that way compare equal.
        /// </summary>
        public override void OnAddListener()
		{
			// The base listeners are registered first, before this view's own handlers.
			base.OnAddListener();

            EventCenter.Instance.Register(UIEventType.UI_XL_TABLE_INFO_REFRESH, new EventCenter.EventNoneHandler(this.RefreshRoomInfoText));
            EventCenter.Instance.Register(1100, new EventCenter.EventNoneHandler(this.UpdateMyChipInfo));
            EventCenter.Instance.Register(UIEventType.UI_REFRESH_TABLE_COIN, new EventCenter.EventObjectHandler(this.RefreshMyChip));
            EventCenter.Instance.Register(UIEventType.UI_JINBIBUZU_CLOSE, new EventCenter.EventNoneHandler(this.JinbibuzuClose));
            EventCenter.Instance.Register(1310, new EventCenter.EventNoneHandler(this.Reconnect2Lobby_Handler));
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MATCHRESULT_UPDATE, new EventCenter.EventNoneHandler(SniperAnchorMatchResult));
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_SNIPERRESULT_UPDATE, new EventCenter.EventNoneHandler(SniperAnchorGameResult));
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MatchViewClosed, new EventCenter.EventNoneHandler(SniperAnchorPlaySniperEffect));
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MATCHRADARMISS_UPDATE, new EventCenter.EventNoneHandler(ShowRadarEmpty));
            EventCenter.Instance.Register(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, new EventCenter.EventNoneHandler(this.UpdateDecoratin));
            //新年赛制
            EventCenter.Instance.Register(UIEventType.UI_ANCHOR_REFRASH_TABLE_INFOS, new EventCenter.EventNoneHandler(this.RefrashCompetitionInfo));
            // StartSupei and AddPlayingEffectCount take an int argument, so they go through
            // EventIntHandler instead of the no-argument handler type.
            EventCenter.Instance.Register(UIEventType.UI_TABLE_JD_IN_SUPEI, new EventCenter.EventIntHandler(StartSupei));
			EventCenter.Instance.Register(UIEventType.UI_CHENGHAO_ADD_BLOOM, new EventCenter.EventIntHandler(this.AddPlayingEffectCount));
            EventCenter.Instance.Register(UIEventType.UI_SYSTEM_REFRASH_TABLERANK, new EventCenter.EventNoneHandler(this.UpdateSystemComRank));
            EventCenter.Instance.Register(UIEventType.UI_SYSTEM_COMPETITION_CLICK, new EventCenter.EventNoneHandler(this.SendSystemComInfo));

            //年牌
            EventCenter.Instance.Register(UIEventType.UI_NIANPAI_SETTING_UPDATE, new EventCenter.EventNoneHandler(this.UpdateNianpaiSetting));
            //镜像玩法相关
            EventCenter.Instance.Register(UIEventType.UI_MIRROR_DOWN_UPDATE_HAND_CARDS, new EventCenter.EventNoneHandler(this.RefrashCardsAfterMirror));

			//新增一个年牌旋转完成回调
            EventCenter.Instance.Register(UIEventType.UI_NIANPAI_SHOW_MAX, new EventCenter.EventNoneHandler(this.ShowNianPaiMax));

            EventCenter.Instance.Register(UIEventType.UI_NIANPAI_PLAY_END, new EventCenter.EventNoneHandler(this.OnNianPaiPlayEnd));
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_MATCHRESULT_UPDATE, new EventCenter.EventNoneHandler(this.DefendingAnchorMatchResultHandler));
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_ATTACKRESULT_UPDATE, new EventCenter.EventNoneHandler(this.DefendingAnchorGameResult));
            EventCenter.Instance.Register(UIEventType.XL_UpdateOBInfo, new EventCenter.EventNoneHandler(this.UpdateObInfo));
            EventCenter.Instance.Register(UIEventType.XL_EnterObClearTable, new EventCenter.EventNoneHandler(this.EnterObClearTable));
            EventCenter.Instance.Register(UIEventType.XL_LeaveObResetTable, new EventCenter.EventNoneHandler(this.LeaveObResetTable));

			EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_INFOUPDATE, new EventCenter.EventNoneHandler(this.OpenDefendingAnchorMain));
            EventCenter.Instance.Register(UIEventType.UI_CLOSE_ACTIVITY_UPDATE_SUIPEI, new EventCenter.EventNoneHandler(this.UpdateSupeiAndBtn));

            //财神面板任务
            EventCenter.Instance.Register(UIEventType.UI_TARGET_TASK_RECEIVE, new EventCenter.EventNoneHandler(this.ShowTargetTask));
            EventCenter.Instance.Register(UIEventType.UI_BANKRUPT_WINDOW, new EventCenter.EventNoneHandler(this.ShowBankruptWindow));

            EventCenter.Instance.Register(UIEventType.UI_TYZB_CLOSESUPEI, new EventCenter.EventNoneHandler(this.CloseSupei));
            EventCenter.Instance.Register(4206, new EventCenter.EventNoneHandler(this.UpdateMyDecoration));

        }

		/// <summary>
		/// Runs base removal first, then nulls both effect dictionaries. They are static, so this
		/// clears them for every UITableXL, not just this instance.
		/// </summary>
		public override void OnRemoveListener()
		{
			base.OnRemoveListener();

			effectDict = null;
			effectHuDict = null; 

            EventCenter.Instance.Unregister(1100, new EventCenter.EventNoneHandler(this.UpdateMyChipInfo));
            EventCenter.Instance.Unregister(UIEventType.XL_UPDATE_TUOGUAN, new EventCenter.EventObjectHandler(this.SetTuoGuanObj));
            EventCenter.Instance.Unregister(UIEventType.UI_REFRESH_TABLE_COIN, new EventCenter.EventObjectHandler(this.RefreshMyChip));
            EventCenter.Instance.Unregister(UIEventType.UI_JINBIBUZU_CLOSE, new EventCenter.EventNoneHandler(this.JinbibuzuClose));
            EventCenter.Instance.Unregister(1310, new EventCenter.EventNoneHandler(this.Reconnect2Lobby_Handler));
            EventCenter.Instance.Unregister(UIEventType.UI_XL_TABLE_INFO_REFRESH, new EventCenter.EventNoneHandler(this.RefreshRoomInfoText));
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MATCHRESULT_UPDATE, new EventCenter.EventNoneHandler(SniperAnchorMatchResult));
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_SNIPERRESULT_UPDATE, new EventCenter.EventNoneHandler(SniperAnchorGameResult));
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MatchViewClosed, new EventCenter.EventNoneHandler(SniperAnchorPlaySniperEffect));
            EventCenter.Instance.Unregister(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, new EventCenter.EventNoneHandler(this.UpdateDecoratin));
            EventCenter.Instance.Unregister(UIEventType.UI_ANCHOR_REFRASH_TABLE_INFOS, new EventCenter.EventNoneHandler(this.RefrashCompetitionInfo));
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_JD_IN_SUPEI, new EventCenter.EventIntHandler(StartSupei));
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MATCHRADARMISS_UPDATE, new EventCenter.EventNoneHandler(ShowRadarEmpty));
			
			EventCenter.Instance.Unregister(UIEventType.UI_CHENGHAO_ADD_BLOOM, new EventCenter.EventIntHandler(this.AddPlayingEffectCount));
            EventCenter.Instance.Unregister(UIEventType.UI_SYSTEM_REFRASH_TABLERANK, new EventCenter.EventNoneHandler(this.UpdateSystemComRank));
            EventCenter.Instance.Unregister(UIEventType.UI_SYSTEM_COMPETITION_CLICK, new EventCenter.EventNoneHandler(this.SendSystemComInfo));
            //年牌
            EventCenter.Instance.Unregister(UIEventType.UI_NIANPAI_SETTING_UPDATE, new EventCenter.EventNoneHandler(this.UpdateNianpaiSetting));

            //镜像玩法相关
            EventCenter.Instance.Unregister(UIEventType.UI_MIRROR_DOWN_UPDATE_HAND_CARDS, new EventCenter.EventNoneHandler(this.RefrashCardsAfterMirror));

            EventCenter.Instance.Unregister(UIEventType.UI_NIANPAI_SHOW_MAX, new EventCenter.EventNoneHandler(this.ShowNianPaiMax));

            EventCenter.Instance.Unregister(UIEventType.UI_NIANPAI_PLAY_END, new EventCenter.EventNoneHandler(this.OnNianPaiPlayEnd));

            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_MATCHRESULT_UPDATE, new EventCenter.EventNoneHandler(this.DefendingAnchorMatchResultHandler));

            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_ATTACKRESULT_UPDATE, new EventCenter.EventNoneHandler(this.DefendingAnchorGameResult));

            EventCenter.Instance.Unregister(UIEventType.XL_UpdateOBInfo, new EventCenter.EventNoneHandler(this.UpdateObInfo));
            EventCenter.Instance.Unregister(UIEventType.XL_EnterObClearTable, new EventCenter.EventNoneHandler(this.EnterObClearTable));
            EventCenter.Instance.Unregister(UIEventType.XL_LeaveObResetTable, new EventCenter.EventNoneHandler(this.LeaveObResetTable));

			EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_INFOUPDATE, new EventCenter.EventNoneHandler(this.OpenDefendingAnchorMain));
            EventCenter.Instance.Unregister(UIEventType.UI_CLOSE_ACTIVITY_UPDATE_SUIPEI, new EventCenter.EventNoneHandler(this.UpdateSupeiAndBtn));
 			
			//财神面板任务
			EventCenter.Instance.Unregister(UIEventType.UI_TARGET_TASK_RECEIVE, new EventCenter.EventNoneHandler(this.ShowTargetTask));
            EventCenter.Instance.Unregister(UIEventType.UI_BANKRUPT_WINDOW, new EventCenter.EventNoneHandler(this.ShowBankruptWindow));
			
            EventCenter.Instance.Unregister(UIEventType.UI_TYZB_CLOSESUPEI, new EventCenter.EventNoneHandler(this.CloseSupei));
            EventCenter.Instance.Unregister(4206, new EventCenter.EventNoneHandler(this.UpdateMyDecoration));
        }

		/// <summary>
		/// 新增年牌旋转完成播放年牌特效 旋转完成后开始播放其他特效
		/// </summary>
		void ShowNianPaiMax()
		{
			// The year-card rotation has finished, so the max-card effect is shown;
			// OnNianPaiPlayEnd hides it again.
			nianPaiMax.SetActiveEx(true);
		}

		/// <summary>
		/// Hides the max-card effect, restores the local operator's "Op" and "Hint" nodes, then
		/// runs a 0.2 s sequence. In it cuoPaiGo shrinks to half scale while moving +0.003 on world
		/// x and +0.038 on world z, and at 0.1 s the card number in cuopaiCardNum is passed to
		/// CuoPaiAndInsertCard.
		/// </summary>
		void OnNianPaiPlayEnd(){
			nianPaiMax.SetActiveEx(false);
			myOperator.SelfTrans.Find("Op").gameObject.SetActive(true);
			myOperator.SelfTrans.Find("Hint").gameObject.SetActive(true);
			Sequence tween = DOTween.Sequence();
			var currCardPos = cuoPaiGo.transform.position;
			tween.Append(cuoPaiGo.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.2f));
			// Join runs the move alongside the scale that Append started, so both take the same
			// 0.2 s instead of 0.4 s in a row.
			tween.Join(cuoPaiGo.transform.DOMove(new Vector3(currCardPos.x+0.003f, currCardPos.y, currCardPos.z+0.038f), 0.2f));
			// At 0.1 s, halfway through the shrink, the hand insertion starts as a coroutine on
			// this view, so it keeps running after the sequence ends.
			tween.InsertCallback(0.1f, () =>
			{
				StartCoroutine(myOperator.CuoPaiAndInsertCard(cuopaiCardNum));
			});
			tween.InsertCallback(0.2f, () =>
			{
				// Stops any tween still targeting the transform, so none writes the scale after it
				// is set to zero here; the zero scale hides the card without deactivating it.
				cuoPaiGo.transform.DOKill();
				cuoPaiGo.transform.localScale = Vector3.zero;
				// Leaves the NianPai animator on frame 0 of "NianPaiTest01" with Speed 0, so it
				// sits paused at its first frame.
				var anim = cuoPaiGo.transform.Find("NianPai").gameObject.GetComponent<Animator>();
				anim.SetFloat("Speed",0);
				anim.Play("NianPaiTest01",0, 0);
			});
		}

		private void UpdateNianpaiSetting()
		{
			// A year-card setting change only affects the top bar's buttons, so refreshing them is
			// all this does.
			xlTopComponent.UpdateBtnsStatus();
		}

		public void AddPlayingEffectCount(int count)
		{
			playingEffectCount += count;
		}
		
        void RefrashCompetitionInfo()
        {
            // Replays leave the competition panel as it is.
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                return;
            }
            // The panel is shown and refreshed when either the new-year state or the anchor
            // competition state is non-zero, and hidden only when both are 0; for example,
            // new-year 0 with anchor 1 shows it.
            if (Singleton<NewYearCompetitionMgr>.Instance.newYearCompetitionState == 0)
            {
                xLBottomComponent.competitionInfo.gameObject.SetActive(false);
                if (Singleton<AnchorCompetitionMgr>.Instance.competitionState == 0)
                {
                    xLBottomComponent.competitionInfo.gameObject.SetActive(false);
                    return;
                }
                xLBottomComponent.competitionInfo.gameObject.SetActive(true);
                xLBottomComponent.competitionInfo.GetComponent<UISelfBuiltComAnchorInTable>().RefrashData();
            }
            else
            {
                xLBottomComponent.competitionInfo.gameObject.SetActive(true);
                xLBottomComponent.competitionInfo.GetComponent<UISelfBuiltComAnchorInTable>().RefrashData();
            }
        }

        void UpdateMyChipInfo()
        {

            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                return;
            }
            
            // The shown balance is table chips plus carried chips; for example, tableChip 500 and
            // chip 1000 display 1500.
            myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
            // Any entry-ticket tip is anchored to the start button's transform.
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform);
        }

		/// <summary>
		/// Overwrites the room label only when info is non-null and has a non-empty roomName;
		/// otherwise the current text stays.
		/// </summary>
		private void RefreshRoomInfoNameText(DDZ.Table.DefenceInfo info = null)
		{
			if(info != null)
			{
				if(!string.IsNullOrEmpty(info.roomName))
				{
					infoText.text = info.roomName;
				}
			}
		}

        void RefreshRoomInfoText()
        {
            RoomInfo roomInfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
            infoText.text = string.Format("{0}", roomInfo.name);
            // Called with no argument, so the room name written just above stays on the label.
            RefreshRoomInfoNameText();

            // A negative multiplelimit selects the uncapped label; 0 or more prints the cap. For
            // example, -1 shows only the base score, while 64 shows base score and a cap of 64.
            if (roomInfo.multiplelimit < 0)
            {
                infoBeiText.text = string.Format("底分{0} 不封顶", GameCommon.ConvertLongNum2DisplayStrStore(roomInfo.roomMutil));
            }
            else
            {
                infoBeiText.text = string.Format("底分{0} 封顶倍数{1}", GameCommon.ConvertLongNum2DisplayStrStore(roomInfo.roomMutil),
                    GameCommon.ConvertLongNum2DisplayStrStore(roomInfo.multiplelimit));
            }
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform);
        }


        /// <summary>
        /// Acts only in mirror play mode for the current room. toCards is read only when isShow is
        /// true, and "cardNode" must have at least toCards.Count children.
        /// </summary>
        private void SetMirrorCardNodeState(bool isShow, List<int> toCards)
		{
            if (MonoSingleton<RoomMgr>.Instance.isMirrorPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
			{
				//存在于小游戏镜像玩法中
				mirrorCardNode.gameObject.SetActiveEx(isShow);
				if (isShow)
				{
					Transform cardParent = mirrorCardNode.Find("cardNode");
					for (int i = 0; i < toCards.Count; i++)
					{
						if (cardParent.GetChild(i) != null)
						{
							// Card values are zero-based ranks shown as value+1, with face names
							// replacing 1, 11, 12 and 13. For example, 0 shows "A", 4 shows "5"
							// and 12 shows "K".
							string cardText = (toCards[i] + 1).ToString();
							if (string.Equals(cardText, "11"))
							{
								cardText = "J";
							}
							else if (string.Equals(cardText, "12"))
							{
								cardText = "Q";
							}
							else if (string.Equals(cardText, "13"))
							{
								cardText = "K";
							}
							else if (string.Equals(cardText, "1"))
							{
								cardText = "A";
							}

							cardParent.GetChild(i).Find("Text").GetComponent<Text>().text = cardText;
						}
					}
				}
			}
		}

		private void Reconnect2Lobby_Handler()
		{
			// Without table info, the lobby is not opened.
			if (MonoSingleton<XLManager>.Instance.tableInfo == null)
			{
				return;
			}
			MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
		}

		/// <summary>
		/// Widens the orthographic view on screens narrower than the target ratio so the width that
		/// ratio would show stays visible. For example, at 4:3 (1.333) the size is divided by
		/// 1.333/1.7766 ≈ 0.75, so it grows by about 1.33×; wider screens keep their size.
		/// </summary>
		private void ChangeCameraSize()
		{
			float targetRatio = 1.7765957f; //可视范围设为16:9
			var canvas = SelfTrans.parent.GetComponent<Canvas>().worldCamera;
			// The current size is the base, so a second call compounds the growth;
			// RevertCameraSize restores defaultSize.
			var size = canvas.orthographicSize;
			var screenRatio = Screen.width * 1.0f / Screen.height;

			if (screenRatio < targetRatio)
			{
				size /= screenRatio / targetRatio;
			}
			canvas.orthographicSize = size;
		}

		void RevertCameraSize()
		{
			SelfTrans.parent.GetComponent<Canvas>().worldCamera.orthographicSize = defaultSize;
		}

		/// <summary>
		/// Loads table resources strictly one after another, since each CoLoadAsync is yielded
		/// before the next starts. Some loads depend on the room's play mode or XLManager flags,
		/// and isinitfinsh is set only after all of them.
		/// </summary>
		private System.Collections.IEnumerator LoadRes()
		{
			// Waits one frame before the first lookup and load.
			yield return null;
			Transform cameraTrans = SelfTrans.Find("Camera");
			yield return ResourceMgr.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), delegate (UnityEngine.Object pref)
			{
				_effectCameraObj = GameObject.Instantiate(pref as GameObject, cameraTrans);
				_effectCamera = _effectCameraObj.GetComponent<Camera>();
				// Assigning through the property right after creation sets the camera's enabled
				// state at once; with a count of 0 it starts disabled.
				playingEffectCount = 0;
				// The effect camera is placed at the UI camera's position.
				_effectCameraObj.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;

			}, true);
            yield return ResourceMgr.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), delegate (UnityEngine.Object pref)
            {
                GameObject.Instantiate(pref as GameObject, cameraTrans);

            }, true);

            // The mirror swap effect is only stored on XLManager here; nothing in this method
            // instantiates it.
            if (MonoSingleton<XLManager>.Instance.isShowBurstEff)
			{
                yield return ResourceMgr.Instance.CoLoadAsync("EffPref/DDZ_jingxiang7xing_paizhuo_effect_huanpai/DDZ_jingxiang7xing_paizhuo_effect_huanpai.prefab", typeof(GameObject), delegate (UnityEngine.Object pref)
                {
                    MonoSingleton<XLManager>.Instance.mirrorTransformEffPrefab = pref as GameObject;
                }, false);
            }

			//小牌粒子效果
			yield return ResourceMgr.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/XLHintCardPrefab.prefab", typeof(GameObject), delegate (UnityEngine.Object pref)
				{
					MonoSingleton<XLManager>.Instance.xlHintCardPrefab = pref as GameObject;
				}, true);

			if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
			{
				yield return ResourceMgr.Instance.CoLoadAsync("UI/Prefabs/View/table/UIHundredFlowerFlowerCard.prefab", typeof(GameObject), delegate (UnityEngine.Object pref)
				{
					MonoSingleton<XLManager>.Instance.hundredFlowersCardPrefab = pref as GameObject;
				}, true);
			}

            // 决胜特效
            yield return ResourceMgr.Instance.CoLoadAsync("EffPref/DDZ_Decisive_battle_bao/DDZ_Decisive_battle_bao_anima.prefab", typeof(GameObject), delegate (UnityEngine.Object pref)
            {
                // The child paths must exist in the prefab: if Find returns null, the following
                // GetComponent call throws and the remaining fields stay unset.
                GameObject obj = UnityEngine.Object.Instantiate(pref as GameObject, zhuLuRootBg.transform);
                zhuLuWuJiangAnim = obj.GetComponent<Animator>();
                zhuLuWuJiangImg = zhuLuWuJiangAnim.transform.Find("Zong/ContentRoot/Wujiang/general_raodo").GetComponent<RawImage>();
                zhuLuWuJiangRaodong = zhuLuWuJiangAnim.transform.Find("Zong/ContentRoot/Wujiang/general_raodon").GetComponent<MeshRenderer>();
                zhuLuWuJiangNameImg = zhuLuWuJiangAnim.transform.Find("Zong/ContentRoot/typeBg/name-X/name").GetComponent<Image>();
                zhuLuWuJiangCardImg = zhuLuWuJiangAnim.transform.Find("Zong/Card-zong/Card/Xiahoudun").GetComponent<Image>();
                zhuLuWuJiangTypeBgImg = zhuLuWuJiangAnim.transform.Find("Zong/ContentRoot/typeBg").GetComponent<Image>();
                zhuLuWuJiangTypeNameImg = zhuLuWuJiangAnim.transform.Find("Zong/ContentRoot/typeBg/type-suijibianbao/type").GetComponent<Image>();
                zhuLuWuJiangTypeCount = zhuLuWuJiangAnim.transform.Find("Zong/ContentRoot/typeBg/count-30/count").GetComponent<Text>();
                // Kept inactive until a decisive-battle moment activates it.
                GameObjectEx.SetActiveEx(zhuLuWuJiangAnim.gameObject, false);
            }, true);

            // 年年有牌决胜特效
            yield return ResourceMgr.Instance.CoLoadAsync("EffPref/DDZ_Decisive_battle_bao/DDZ_Decisive_battle_bao_anima_xiao.prefab", typeof(GameObject), delegate (UnityEngine.Object pref)
            {
                // Second decisive-battle variant, read through the same child paths into the _xiao
                // fields and also hidden at once.
                GameObject obj = UnityEngine.Object.Instantiate(pref as GameObject, zhuLuRootBg.transform);
                zhuLuWuJiangAnim_xiao = obj.GetComponent<Animator>();
                zhuLuWuJiangImg_xiao = zhuLuWuJiangAnim_xiao.transform.Find("Zong/ContentRoot/Wujiang/general_raodo").GetComponent<RawImage>();
                zhuLuWuJiangRaodong_xiao = zhuLuWuJiangAnim_xiao.transform.Find("Zong/ContentRoot/Wujiang/general_raodon").GetComponent<MeshRenderer>();
                zhuLuWuJiangNameImg_xiao = zhuLuWuJiangAnim_xiao.transform.Find("Zong/ContentRoot/typeBg/name-X/name").GetComponent<Image>();
                zhuLuWuJiangCardImg_xiao = zhuLuWuJiangAnim_xiao.transform.Find("Zong/Card-zong/Card/Xiahoudun").GetComponent<Image>();
                zhuLuWuJiangTypeBgImg_xiao = zhuLuWuJiangAnim_xiao.transform.Find("Zong/ContentRoot/typeBg").GetComponent<Image>();
                zhuLuWuJiangTypeNameImg_xiao = zhuLuWuJiangAnim_xiao.transform.Find("Zong/ContentRoot/typeBg/type-suijibianbao/type").GetComponent<Image>();
                zhuLuWuJiangTypeCount_xiao = zhuLuWuJiangAnim_xiao.transform.Find("Zong/ContentRoot/typeBg/count-30/count").GetComponent<Text>();
                GameObjectEx.SetActiveEx(zhuLuWuJiangAnim_xiao.gameObject, false);
            }, true);

            yield return ResourceMgr.Instance.CoLoadAsync("EffPref/DDZ_Decisive_battle_bao/DDZ_Decisive_battle_bao_bianbao_card.prefab", typeof(GameObject), delegate (UnityEngine.Object pref)
            {
                // Card-flip effect; only its Animator and the "num" Image under cardObj are kept.
                GameObject obj = UnityEngine.Object.Instantiate(pref as GameObject, zhuLuRootBg.transform);
                zhuLuCardAnim = obj.GetComponent<Animator>();
                zhuLuCardNumImg = obj.transform.Find("Zong/ContentRoot/cardObj/num").GetComponent<Image>();
                GameObjectEx.SetActiveEx(zhuLuCardAnim.gameObject, false);
            }, true);

            // Only ZhuLu rooms load this effect; elsewhere zhuLuDBQJAnim stays null.
            if (MonoSingleton<RoomMgr>.Instance.isZhuLuPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                yield return ResourceMgr.Instance.CoLoadAsync("EffPref/DDZ_zhuluqixing_diaobingqianjiang/DDZ_zhuluqixing_diaobingqianjiang.prefab", typeof(GameObject), delegate (UnityEngine.Object pref)
                {
                    GameObject obj = UnityEngine.Object.Instantiate(pref as GameObject, zhuLuRootBg.transform);
                    zhuLuDBQJAnim = obj.GetComponent<Animator>();
                    GameObjectEx.SetActiveEx(zhuLuDBQJAnim.gameObject, false);
                }, true);
            }

            isinitfinsh = true;
		}

		/// <summary>
		/// Must run before ShowCardNum, CloseCardNum or UpdateCardBack, since all three use
		/// cardNumObj directly.
		/// </summary>
		private void InitCardNum()
		{
			cardNumObj = SelfTrans.Find("CardNums").gameObject;
			cardNumText = cardNumObj.transform.Find("num").GetComponent<Text>();
			UpdateCardBack();
		}

		/// <summary>
		/// The counter's background is reskinned through TableManager, and only when the CardNums
		/// object has an Image.
		/// </summary>
		private void UpdateCardBack()
		{
			Image numBg = cardNumObj.GetComponent<Image>();
			if(numBg != null)
			{
                MonoSingleton<TableManager>.Instance.ChangeCardBg(numBg);
			}
		}
		#region 设置修改回调

		/// <summary>
		/// 修改装饰回调
		/// </summary>
		void UpdateMyDecoration()
		{ 
			// Registered in OnAddListener, so a decoration change reskins the remaining-card
			// counter background.
			UpdateCardBack();
		}

		#endregion

		/// <summary>
		/// 显示剩余牌数
		/// </summary>
		/// <param name="num"></param>
		public void ShowCardNum(int num)
		{
			// SetActive is called only on a state change, and the text is updated on every call.
			if (!cardNumObj.activeSelf)
			{
				cardNumObj.SetActive(true);
			}

			cardNumText.text = num.ToString();
		}

		/// <summary>
		/// 关闭剩余牌数
		/// </summary>
		private void CloseCardNum()
		{
			// Deactivates the counter only if it is active; the last number shown stays in the
			// text.
			if(cardNumObj.activeSelf)
			{
				cardNumObj.SetActive(false);
			}
		}

		private GameObject cardNumObj;
		private Text cardNumText;

		private Transform nodeDuobao;
		private Transform topDuobao;
		private Transform duobaoTitle;
		private Transform duobaoBg;
		private Transform duobaoTipTxt;
		public Transform topDuobao_8;

		/// <summary>
		/// Every lookup is relative to this view's transform, and a missing child leaves its field
		/// null.
		/// </summary>
		void InitDuoBao()
		{
			nodeDuobao = transform.Find("nodeDuobao");
			topDuobao = transform.Find("topDuobao");
			duobaoTitle = transform.Find("nodeDuobao/title");
			duobaoBg = transform.Find("nodeDuobao/bg");
			duobaoTipTxt = transform.Find("nodeDuobao/txtTip");
			topDuobao_8 = transform.Find("topDuobao_8");
		}

		private Transform _nodeCuoPai;
		private Transform _cardShow;
		private Transform _cardBack;
		///搓牌的牌号
		private int cuopaiCardNum = 0;
		/// <summary>
		/// OnNianPaiPlayEnd shrinks, moves and zero-scales this object, and needs a "NianPai" child
		/// that carries an Animator.
		/// </summary>
		public GameObject cuoPaiGo;

		private XLClock xLClock;

        private PromptMessage promptLoading;
        private PromptMessage prompt;

		private UIButtonScale startBtn;




		private Button btnChangeTablecloth;
		private Button btnShuffleCards;

        /// <summary>
        /// Public flag that other code can read to tell whether the player is ready for the next
        /// game.
        /// </summary>
        public bool isReadyToNextGame = false;
        private bool isChuPai;

		private GameObject tuoGuanObj;
        private UIButtonScale tuoGuanBtn;

		private Text infoText;
		private Text infoBeiText;
		private Transform lockHint;
		private Transform mirrorCardNode;

		private Transform myTableHeadParent;

		private Transform obInfo;
		private Transform obInfoBg;
		private URLRawImage icon1;
		private Image icon2;
		private Text txtCount;
		private Transform obMask;
		private UISoundButton obBtnBack;
		private Transform tiaofu;
		private Text costText;
		private Text bigWinFeeText;
		private bool isHindingLock;
		/// <summary>
		/// Static, so all UITableXL instances share one dictionary each; OnRemoveListener sets both
		/// to null.
		/// </summary>
		private static Dictionary<string, GameObject> effectDict;
		private static Dictionary<string, GameObject> effectHuDict;
		private GameObject huObj;
		private Dictionary<int, Texture> fontTextureDict;
		private Material fontSharedMaterial;
		private bool isFirebiankuangEffectLoading;
		private int LayerUI;
		public bool isInsertOneCard;

		/// <summary>
		/// Seat index 0 is the local player, 1 right, 2 up and 3 left; any other value is ignored,
		/// and every seat is called with 1 as the second argument.
		/// </summary>
		public void FlyScore(int playerId, long num)
		{
			switch (playerId)
			{
				case 0:
					myOperator.FlyScore(num, 1);
					break;
				case 1:
					rightOperator.FlyScore(num, 1);
					break;
				case 2:
					upOperator.FlyScore(num, 1);
					break;
				case 3:
					leftOperator.FlyScore(num, 1);
					break;
				default:
					break;
			}
		}
    }
}
