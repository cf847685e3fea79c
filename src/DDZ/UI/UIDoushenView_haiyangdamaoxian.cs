/*
 * Drives a level-based reward pass screen whose data all comes from the DoushenMgr singleton.
 * InitUi binds the view's references, Awake builds the screen and registers the EventCenter
 * handlers and buttons, and OnDestroy undoes both. Server replies come back as events:
 * DoushenDataInfo, TaskDataInfo, LevelUpdate, BoxExpUpdate and the claim and purchase handlers
 * read the manager again and rewrite texts, sliders and visibility. Most click handlers only send
 * a request or open another window. The reward strip is a horizontal ScrollRect that reuses a
 * fixed pool of loopItemCount items, and a separate large item follows the next milestone level
 * while a repeating invoke rotates the featured reward.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

using EvmeTia;

namespace DDZ.UI
{
	/// <summary>
	/// Screen controller for the reward pass. Its lowercase initView override binds references
	/// through InitUi, and Awake calls the capitalised InitView, which builds the screen and starts
	/// the requests.
	/// </summary>
	public class UIDoushenView_haiyangdamaoxian : UIBaseView
	{
		/// <summary>
		/// InitUi fills each of these public references from successive CurrentObject calls after a
		/// Reset, so the order of the assignments there has to follow the order in which the
		/// UIRuntimeComponents list holds the objects.
		/// </summary>
		public GameObject m_ContentRoot_GameObject;
		public Text m_nameTxt_Text;
		public GameObject m_getAllBtnReward_GameObject;
		public GameObject m_buyCommonBtn_GameObject;
		public GameObject m_buyAdvancedBtn_GameObject;
		public Slider m_expSlider_Slider;
		public Text m_currentLevelTxt_Text;
		public Text m_levelExpTxt_Text;
		public Text m_showRewardName_Text;
		public RectTransform m_itemRewardPanel_RectTransform;
		public RectTransform m_listReward_RectTransform;
		public GameObject m_ItemRewardDoushenBig_GameObject;
		public GameObject m_rewardBox_GameObject;
		public GameObject m_top_GameObject;
		public GameObject m_bottom_GameObject;
		public GameObject m_right_GameObject;
		public GameObject m_left_GameObject;
		public GameObject m_reward_GameObject;
		public GameObject m_task_GameObject;
		public RectTransform m_itemTaskPanel_RectTransform;
		public GameObject m_getAllBtnTask_GameObject;
		public Text m_txtCoin_Text;
		public Text m_txtDiamond_Text;
		public Text m_openTimeTxt_Text;
		public Text m_boxTxt_Text;
		public Text m_boxExpTxt_Text;
		public Slider m_boxExpSlider_Slider;
		public GameObject m_boxLockImg_GameObject;
		public GameObject m_boxRewardShow_GameObject;
		public RectTransform m_boxRewardList_RectTransform;
		public GameObject m_boxRewardList_Item_GameObject;
		public GameObject m_dayRedPoint_GameObject;
		public GameObject m_weekRedPoint_GameObject;
		public GameObject m_levelMax_GameObject;
		public GameObject m_buyLevelBtn_GameObject;
		public GameObject m_rewardBtnRedPoint_GameObject;
		public GameObject m_taskBtnRedPoint_GameObject;
		public Text m_dayBtnTxt_Text;
		public Text m_dayBtnTxt_select_Text;
		public Text m_weekBtnTxt_Text;
		public Text m_weekBtnTxt_select_Text;
        public GameObject m_expSliderEffect_GameObject;
		public GameObject m_boxExpSliderEffect_GameObject;
		public GameObject m_boxCanGetImg_GameObject;
        public GameObject m_ItemRewardDoushen_GameObject;
        public GameObject m_ItemTaskDoushen_GameObject;
		public MImage m_showReward_MImage;
		public MButton m_rewardBtn_MButton;
		public MButton m_taskBtn_MButton;
        public GameObject m_JuanZhou_GameObject;
		public GameObject m_showReward_paizhuo_GameObject;
		public UIRuntimeComponents m_rewardPreView_UIRuntimeComponents;
		public GameObject m_previewView_GameObject;
        public RectTransform m_changeRewardBtn_RectTransform;

        public GameObject m_jumpToCollect_RedPoint_GameObject;
        public GameObject m_jumpToCollectBtn_GameObject;

		public GameObject m_tuoWei_GameObject;
		public GameObject m_jieshou_GameObject;
		/// <summary>
		/// Fetched in DoushenDataInfo; showRewardScrollTo and the scroll listener read it after
		/// that.
		/// </summary>
		private ScrollRect m_listReward_ScrollRect;

		/// <summary>
		/// RegisterButton replaces this with the component's own ButtonList, so the two share one
		/// list object and UnRegisterButton's Clear empties that shared list.
		/// </summary>
		private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Pool of reused reward items; scrollValueChange moves each one by whole pool widths
        /// instead of creating an item per level.
        /// </summary>
        private List<ItemRewardDoushen_haiyangdamaoxian> loopItems = new List<ItemRewardDoushen_haiyangdamaoxian>();
        /// <summary>
        /// Pool size, and also the step between milestone levels that showItemRewardBig rounds up
        /// to.
        /// </summary>
        private int loopItemCount = 10;
        /// <summary>
        /// Replaced in initScrollview by the item prefab's width. It is the horizontal step between
        /// levels in the strip and also the row height of the task list.
        /// </summary>
        private float loopItem_width = 135f;
		/// <summary>
		/// True while the large item is hidden because the strip was scrolled forward past 0.99; it
		/// stops scrollValueChange from toggling the object on every scroll event.
		/// </summary>
		private bool isShowRewardBig;
		/// <summary>
		/// Horizontal normalized position from the previous scroll event; the sign of the
		/// difference from it gives the scroll direction.
		/// </summary>
		private float oldDir;
        /// <summary>
        /// Large item on its own object that shows one milestone level, chosen by
        /// showItemRewardBig.
        /// </summary>
        private ItemRewardDoushen_haiyangdamaoxian itemRewardBig;
        private DoushenPopupsInfo currPopupsInfo;
        /// <summary>
        /// Index into GetShowRewards() for the featured reward. It wraps to 0 once it reaches the
        /// list count and is captured by showPreviewView.
        /// </summary>
        private int showRewardIndex;
        /// <summary>
        /// Handle of the running LoopPlayEffect, kept so the next featured reward can stop it.
        /// </summary>
        private Coroutine showEffect_Coroutine;
        /// <summary>
        /// 1 selects the daily task list and any other value the weekly one; TaskDataInfo redraws
        /// whichever tab was last chosen.
        /// </summary>
        private int taskTabType = 1;
        /// <summary>
        /// Lets the first TaskDataInfo reply pick the opening tab; later replies keep the tab the
        /// player is on.
        /// </summary>
        private bool isInit = true;

		/// <summary>
		/// OnButtonClick compares these values with each MButton's eventID. They count up from 1
		/// (_closeBtn is 1, jumpToCollectBtn is 19), so inserting or reordering a member shifts
		/// every value after it and breaks the IDs already set on the buttons.
		/// </summary>
		private enum MButtonEventID
		{
			_closeBtn = 1,
			_ruleBtn,
			_coinBtn,
			_diamondBtn,
			_previewBtn,
            showVideoBtn,
			_rewardBtn,
			_taskBtn,
			_boxImg,
			_getAllBtnReward,
			_buyCommonBtn,
			_buyAdvancedBtn,
			_dayBtnTask,
			_weekBtnTask,
			_getAllBtnTask,
			_showAllRewardBtn,
			_buyLevelBtn,
            changeRewardBtn,
            jumpToCollectBtn,
		}

        /// <summary>
        /// Makes the scroll-to-first-unclaimed animation run only on the first showReward call.
        /// </summary>
        private bool isShowRewardScrollTo = true;
        /// <summary>
        /// Opening rich-text tag that colours the current experience; the code that uses it closes
        /// it with "&lt;/color&gt;".
        /// </summary>
        private string curLevel_color = "<color=#e9ff2b>";

		/// <summary>
		/// Runs the base setup and then binds the serialized references through InitUi.
		/// </summary>
		public override void initView()
		{
			base.initView();
			InitUi();
		}

		public void InitUi()
		{
			UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
			// Rewinds the component cursor so binding always starts at the first entry, even if
			// InitUi runs more than once.
			components.Reset();
			m_ContentRoot_GameObject = components.CurrentObject() as GameObject;
			m_nameTxt_Text = components.CurrentObject() as Text;
			m_getAllBtnReward_GameObject = components.CurrentObject() as GameObject;
			m_buyCommonBtn_GameObject = components.CurrentObject() as GameObject;
			m_buyAdvancedBtn_GameObject = components.CurrentObject() as GameObject;
			m_expSlider_Slider = components.CurrentObject() as Slider;
			m_currentLevelTxt_Text = components.CurrentObject() as Text;
			m_levelExpTxt_Text = components.CurrentObject() as Text;
			m_showRewardName_Text = components.CurrentObject() as Text;
			m_itemRewardPanel_RectTransform = components.CurrentObject() as RectTransform;
			m_listReward_RectTransform = components.CurrentObject() as RectTransform;
			m_ItemRewardDoushenBig_GameObject = components.CurrentObject() as GameObject;
			m_rewardBox_GameObject = components.CurrentObject() as GameObject;
			m_top_GameObject = components.CurrentObject() as GameObject;
			m_bottom_GameObject = components.CurrentObject() as GameObject;
			m_right_GameObject = components.CurrentObject() as GameObject;
			m_left_GameObject = components.CurrentObject() as GameObject;
			m_reward_GameObject = components.CurrentObject() as GameObject;
			m_task_GameObject = components.CurrentObject() as GameObject;
			m_itemTaskPanel_RectTransform = components.CurrentObject() as RectTransform;
			m_getAllBtnTask_GameObject = components.CurrentObject() as GameObject;
			m_txtCoin_Text = components.CurrentObject() as Text;
			m_txtDiamond_Text = components.CurrentObject() as Text;
			m_openTimeTxt_Text = components.CurrentObject() as Text;
			m_boxTxt_Text = components.CurrentObject() as Text;
			m_boxExpTxt_Text = components.CurrentObject() as Text;
			m_boxExpSlider_Slider = components.CurrentObject() as Slider;
			m_boxLockImg_GameObject = components.CurrentObject() as GameObject;
			m_boxRewardShow_GameObject = components.CurrentObject() as GameObject;
			m_boxRewardList_RectTransform = components.CurrentObject() as RectTransform;
			m_boxRewardList_Item_GameObject = components.CurrentObject() as GameObject;
			m_dayRedPoint_GameObject = components.CurrentObject() as GameObject;
			m_weekRedPoint_GameObject = components.CurrentObject() as GameObject;
			m_levelMax_GameObject = components.CurrentObject() as GameObject;
			m_buyLevelBtn_GameObject = components.CurrentObject() as GameObject;
			m_rewardBtnRedPoint_GameObject = components.CurrentObject() as GameObject;
			m_taskBtnRedPoint_GameObject = components.CurrentObject() as GameObject;
			m_dayBtnTxt_Text = components.CurrentObject() as Text;
			m_dayBtnTxt_select_Text = components.CurrentObject() as Text;
			m_weekBtnTxt_Text = components.CurrentObject() as Text;
			m_weekBtnTxt_select_Text = components.CurrentObject() as Text;
			m_expSliderEffect_GameObject = components.CurrentObject() as GameObject;
			m_boxExpSliderEffect_GameObject = components.CurrentObject() as GameObject;
			m_boxCanGetImg_GameObject = components.CurrentObject() as GameObject;
            m_ItemRewardDoushen_GameObject = components.CurrentObject() as GameObject;
            m_ItemTaskDoushen_GameObject = components.CurrentObject() as GameObject;
			m_showReward_MImage = components.CurrentObject() as MImage;
			m_rewardBtn_MButton = components.CurrentObject() as MButton;
			m_taskBtn_MButton = components.CurrentObject() as MButton;
            m_JuanZhou_GameObject = components.CurrentObject() as GameObject;
			m_showReward_paizhuo_GameObject = components.CurrentObject() as GameObject;
			m_rewardPreView_UIRuntimeComponents = components.CurrentObject() as UIRuntimeComponents;
			m_previewView_GameObject = components.CurrentObject() as GameObject;
            m_changeRewardBtn_RectTransform = components.CurrentObject() as RectTransform;
            m_jumpToCollect_RedPoint_GameObject = components.CurrentObject() as GameObject;
            m_jumpToCollectBtn_GameObject = components.CurrentObject() as GameObject;
			m_tuoWei_GameObject = components.CurrentObject() as GameObject;
			m_jieshou_GameObject = components.CurrentObject() as GameObject;
		}

		/// <summary>
		/// Takes over the component's button list and attaches OnButtonClick to each button.
		/// </summary>
		private void RegisterButton()
		{
			UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
			ButtonList = components.ButtonList;
			// Walks from the end so that an entry appended to the list during the loop is not
			// visited.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton mButton = ButtonList[i];
				AddButtonListener(mButton);
			}
		}

		private void UnRegisterButton()
		{
			// Goes backwards because RemoveButtonListener removes the current entry; from the end,
			// removing it does not shift entries that are still to be visited.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton mButton = ButtonList[i];
				RemoveButtonListener(mButton);
			}
			ButtonList.Clear();
			ButtonList.TrimExcess();
		}

		/// <summary>
		/// Ignores null, adds the button to ButtonList only if it is not already there, then clears
		/// the button's listeners before attaching OnButtonClick.
		/// </summary>
		public void AddButtonListener(MButton mButton)
		{
			if (mButton == null)
			{
				return;
			}
			if (!ButtonList.Contains(mButton))
			{
				ButtonList.Add(mButton);
			}
			mButton.RemoveAllListeners();
			mButton.AddListener(OnButtonClick);
        }

		/// <summary>
		/// Clears the button's onClick listeners and drops the button from ButtonList; null is
		/// ignored.
		/// </summary>
		public void RemoveButtonListener(MButton mButton)
		{
			if (mButton == null)
			{
				return;
			}
			mButton.onClick.RemoveAllListeners();
			ButtonList.Remove(mButton);
		}

		/// <summary>
		/// Builds the screen first and registers event handlers and buttons after that, so anything
		/// InitView sends out goes out before this view is listening.
		/// </summary>
		override protected void Awake()
		{
			base.Awake();

			InitView();
			RegisterEventHandler();
			RegisterButton();
		}
		/// <summary>
		/// Unregisters from the global EventCenter so later events do not reach this destroyed
		/// view, then asks for coin effects to be cleared.
		/// </summary>
		override protected void OnDestroy()
		{
			base.OnDestroy();

			UnRegisterEventHandler();
			UnRegisterButton();

            EventCenter.Instance.SendEvent(UIEventType.UI_COINEFFECT_CLEAR);
		}

		/// <summary>
		/// Any new touch closes the box reward tooltip that a _boxImg click opens. Input.touchCount
		/// counts touches only, so mouse input never closes it here.
		/// </summary>
		void Update()
		{
			if (Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					m_boxRewardShow_GameObject.SetActiveEx(false);
				}
			}
		}

		/// <summary>
		/// Builds the parts that need no pass data. The data-driven parts are filled later by
		/// DoushenDataInfo when the manager raises UI_DOUSHEN_INFO.
		/// </summary>
		public void InitView()
		{
            // May open the return start window on top of this one before the rest of the setup
            // runs.
            if (Singleton<DoushenMgr>.Instance.IsShowDoushenReturnStart())
			{
                Singleton<UIDoushenReturnMgr>.Instance.doushenReturnStart_from = "doushenling";
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDoushenReturnStart>();
			}
            
            Singleton<DoushenMgr>.Instance.SendReqDoushenCollectSwitch();

            EventCenter.Instance.SendEvent(UIEventType.UI_DOUSHEN_VIEW_OPEN);
            SoundMgr.Instance.PlayBGAudio("zhounianqing_bgm", false, true);

			// Creates the reward item pool; DoushenDataInfo indexes loopItems, so this has to run
			// before any pass data is shown.
			initScrollview();

			UpdateUserTopAssets();

			// The large item's component is added at runtime and kept hidden until DoushenDataInfo
			// turns it on.
			itemRewardBig = m_ItemRewardDoushenBig_GameObject.AddComponent<ItemRewardDoushen_haiyangdamaoxian>();
			m_ItemRewardDoushenBig_GameObject.SetActive(false);
			itemRewardBig.InitUi();

			// Only the top bar shows until data arrives; DoushenDataInfo turns on the bottom, left
			// and right parts.
			m_top_GameObject.SetActive(true);
			m_bottom_GameObject.SetActive(false);
			m_left_GameObject.SetActive(false);
			m_right_GameObject.SetActive(false);

			EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall_doushen");

            // Two nested async loads: the effect camera is created as a child of this view with
            // its CameraSetting disabled, and only after that does the post-process prefab load
            // and go under that camera.
            ResourceMgr.Instance.LoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), delegate (Object pref)
            {
                GameObject effectCameraObj = Instantiate(pref as GameObject, this.transform);
                CameraSetting setting = effectCameraObj?.GetComponent<CameraSetting>();
                if (null != setting)
                {
                    setting.enabled = false;
                }
                ResourceMgr.Instance.LoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), delegate (Object a)
                {
                    Instantiate(a as GameObject, effectCameraObj.transform);
                });
            });

            // On screens at least twice as wide as they are tall (2340x1080 gives 2.17, for
            // example) the change-reward button moves 30 units to the right.
            if(UnityEngine.Screen.width*1.0f/UnityEngine.Screen.height >= 2f)
            {
                Vector2 pos = m_changeRewardBtn_RectTransform.anchoredPosition;
                m_changeRewardBtn_RectTransform.anchoredPosition = new Vector2(pos.x + 30f, pos.y);
            }
		}

        /// <summary>
        /// Writes the player's chip and diamond counts to the top bar; it also runs on event 1100.
        /// </summary>
        private void UpdateUserTopAssets()
        {
			m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
			m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
		}

		/// <summary>
		/// Every Register here has a matching Unregister in UnRegisterEventHandler, in the same
		/// order; a new handler needs an entry in both.
		/// </summary>
		public void RegisterEventHandler()
		{
			EventCenter.Instance.Register(1100, UpdateUserTopAssets);
			EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_INFO, DoushenDataInfo);
			EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_TASK_INFO, TaskDataInfo);
			EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_LEVELUPDATE, LevelUpdate);
			EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_GETSINGLEREWARD, GetSingleReward);
			EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_GETALLREWARD, GetAllReward);
			EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_TASK_GETSINGLEREWARD, GetTaskSingleReward);
			EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_TASK_GETALLREWARD, GetTaskAllReward);
			EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_BUYPRODUCT, BuyProduct);
			EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_ONCLICKREWAED, ShowRewardTip);
			EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_GETBOXREWARD, GetBoxReward);
			EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_BOXEXPUPDATE, BoxExpUpdate);
			EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_GOGETREWARD, ToShowRewardPanel);
			EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_TASK_REFRESH, RefreshTask);
			EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_CLOSEPREVIEW, ClosePreView);
			EventCenter.Instance.Register(UIEventType.UI_COLLECTION_VIEW_OPEN, CloseView);
            EventCenter.Instance.Register(UIEventType.UI_CLOSE_UIDoushenAnimation, playVideoOver);
            EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_DOUSHENRETURNSWITCH, refreshDoushenCollectBtn);
            EventCenter.Instance.Register(UIEventType.UI_DOUSHENRETURN_CLOSE, doushenReturnClose);
		}

		public void UnRegisterEventHandler()
		{
			EventCenter.Instance.Unregister(1100, UpdateUserTopAssets);
			EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_INFO, DoushenDataInfo);
			EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_TASK_INFO, TaskDataInfo);
			EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_LEVELUPDATE, LevelUpdate);
			EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_GETSINGLEREWARD, GetSingleReward);
			EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_GETALLREWARD, GetAllReward);
			EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_TASK_GETSINGLEREWARD, GetTaskSingleReward);
			EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_TASK_GETALLREWARD, GetTaskAllReward);
			EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_BUYPRODUCT, BuyProduct);
			EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_ONCLICKREWAED, ShowRewardTip);
			EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_GETBOXREWARD, GetBoxReward);
			EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_BOXEXPUPDATE, BoxExpUpdate);
			EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_GOGETREWARD, ToShowRewardPanel);
			EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_TASK_REFRESH, RefreshTask);
			EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_CLOSEPREVIEW, ClosePreView);
			EventCenter.Instance.Unregister(UIEventType.UI_COLLECTION_VIEW_OPEN, CloseView);
            EventCenter.Instance.Unregister(UIEventType.UI_CLOSE_UIDoushenAnimation, playVideoOver);
            EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_DOUSHENRETURNSWITCH, refreshDoushenCollectBtn);
            EventCenter.Instance.Unregister(UIEventType.UI_DOUSHENRETURN_CLOSE, doushenReturnClose);
		}

        /// <summary>
        /// Runs on UI_DOUSHENRETURN_CLOSE. The tuoWei object starts at its local origin and tweens
        /// over 0.5 s to the collect button's world position, then jieshou shows for one second.
        /// The null checks skip the callbacks if the view's objects were destroyed before the tween
        /// or the delay finished.
        /// </summary>
        private void doushenReturnClose()
		{
			m_tuoWei_GameObject.transform.localPosition = Vector3.zero;
			m_tuoWei_GameObject.SetActiveEx(true);
			m_tuoWei_GameObject.transform.DOMove(m_jumpToCollectBtn_GameObject.transform.position, 0.5f).OnComplete(() =>
			{
				if (m_tuoWei_GameObject != null)
				{
					m_tuoWei_GameObject.SetActiveEx(false);
					m_jieshou_GameObject.SetActiveEx(true);
					GameCommon.DelayCallBack(1f, () =>
					{
						if (m_jieshou_GameObject != null)
						{
							m_jieshou_GameObject.SetActiveEx(false);
						}
					});
				}
			});
		}

        /// <summary>
        /// The collect button follows ShowDoushensCollection. Its red point is on whenever the
        /// manager reports one. Otherwise a per-app-version PlayerPrefs value of -1 forces it off,
        /// and any other value, including the default 0 for a missing key, defers to
        /// DoushensCollectionIsNew.
        /// </summary>
        private void refreshDoushenCollectBtn()
		{
			m_jumpToCollectBtn_GameObject.SetActiveEx(Singleton<DoushenMgr>.Instance.ShowDoushensCollection());
            if(Singleton<DoushenMgr>.Instance.ShowDoushensCollectionRedpoint())
			{
				m_jumpToCollect_RedPoint_GameObject.SetActiveEx(true);
			}
			else
			{
				if (PlayerPrefs.GetInt($"doushenCollectIsNew_{EvmeTia.AppInfoManager.Version}") == -1)
				{
					m_jumpToCollect_RedPoint_GameObject.gameObject.SetActiveEx(false);
				}
				else
				{
					m_jumpToCollect_RedPoint_GameObject.gameObject.SetActiveEx(Singleton<DoushenMgr>.Instance.DoushensCollectionIsNew());
				}
			}
		}
        /// <summary>
        /// Shows this view again after the animation window that showVideoBtn opened has closed.
        /// </summary>
        private void playVideoOver()
		{
			gameObject.SetActiveEx(true);
		}

		/// <summary>
		/// ToShowRewardPanel and TaskDataInfo also call this directly with m_rewardBtn_MButton, so
		/// those calls pass through the same base handling and HasBeenClicked check as a real tap.
		/// </summary>
		public override void OnButtonClick(MButton mButton)
		{
			if (mButton == null)
			{
				return;
			}
			base.OnButtonClick(mButton);
			if (mButton.HasBeenClicked())
			{
				return;
			}
			switch (mButton.eventID)
			{
				// Besides closing, it announces the scene change back to "hall".
				case (int)MButtonEventID._closeBtn:
					CloseView();
					EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
					break;
				case (int)MButtonEventID._ruleBtn:
					string[] keylist = new string[] { "card1", "rule_btn" };
					GAManager.Instance.track(GAManager.EventType.game, "doushen_btn", keylist);
					showRule();
					break;
				case (int)MButtonEventID._coinBtn:
					MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
					GAManager.Instance.track("ClickTopCoinButtonFromDoushen");
					break;
				case (int)MButtonEventID._diamondBtn:
					MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
					GAManager.Instance.track("ClickTopDiamondButtonFromDoushen");
					break;
				case (int)MButtonEventID._buyLevelBtn:
					keylist = new string[] { "card1", "buy_levels" };
					GAManager.Instance.track(GAManager.EventType.game, "doushen_btn", keylist);
					buyLevel();
					break;
				case (int)MButtonEventID._getAllBtnReward:
					getAllReward();
					break;
				// Both purchase buttons log the same analytics keys and open the same purchase
				// window.
				case (int)MButtonEventID._buyCommonBtn:
					keylist = new string[] { "card1", "unlock_doushen", "card2", "main_skip" };
					GAManager.Instance.track(GAManager.EventType.game, "doushen_btn", keylist);
					buyPass();
					break;
				case (int)MButtonEventID._buyAdvancedBtn:
					keylist = new string[] { "card1", "unlock_doushen", "card2", "main_skip" };
					GAManager.Instance.track(GAManager.EventType.game, "doushen_btn", keylist);
					buyPass();
					break;
				case (int)MButtonEventID._getAllBtnTask:
					getAllTask();
					break;
				case (int)MButtonEventID._dayBtnTask:
					keylist = new string[] { "card1", "daily_task" };
					GAManager.Instance.track(GAManager.EventType.game, "doushen_btn", keylist);
					showTaskTab(1);
					break;
				case (int)MButtonEventID._weekBtnTask:
					keylist = new string[] { "card1", "weekly_task" };
					GAManager.Instance.track(GAManager.EventType.game, "doushen_btn", keylist);
					showTaskTab(2);
					break;
				case (int)MButtonEventID._showAllRewardBtn:
					MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDoushenAllReward_haiyangdamaoxian>();
					keylist = new string[] { "card1", "preview_rewards" };
					GAManager.Instance.track(GAManager.EventType.game, "doushen_btn", keylist);
					break;
				case (int)MButtonEventID._previewBtn:
					showPreviewView();
					keylist = new string[] { "card1", "yulan" };
					GAManager.Instance.track(GAManager.EventType.game, "doushen_btn", keylist);
					break;
				// With a full box the reward is requested; otherwise the reward tooltip opens, and
				// the next touch closes it in Update.
				case (int)MButtonEventID._boxImg:
					if (Singleton<DoushenMgr>.Instance.GetBoxExp() >= Singleton<DoushenMgr>.Instance.GetBoxLevelExp())
					{
						sendGetBoxReward();
					}
					else
					{
						m_boxRewardShow_GameObject.SetActive(true);
					}
					break;
				case (int)MButtonEventID._rewardBtn:
					keylist = new string[] { "card1", "gift_btn" };
					GAManager.Instance.track(GAManager.EventType.game, "doushen_btn", keylist);
					showReward();
					break;
				case (int)MButtonEventID._taskBtn:
					keylist = new string[] { "card1", "task_btn" };
					GAManager.Instance.track(GAManager.EventType.game, "doushen_btn", keylist);
					showTask();
					break;
				// Restarting the 5-second invoke means the automatic rotation does not fire right
				// after a manual switch. The index wraps: with 3 rewards it goes 1, 2, then 0.
				case (int)MButtonEventID.changeRewardBtn:
					CancelInvoke("ChangeShowReward");
					InvokeRepeating("ChangeShowReward", 5f, 5f);
					showRewardIndex++;
					List<ShowRewardInfo> list = Singleton<DoushenMgr>.Instance.GetShowRewards();
					if (showRewardIndex >= list.Count)
					{
						showRewardIndex = 0;
					}
					ShowBigRewardInfo(list[showRewardIndex]);
					keylist = new string[] { "card1", "qiehuan" };
					GAManager.Instance.track(GAManager.EventType.game, "doushen_btn", keylist);
					break;
				// Only requests the collection's base info. When the collection view later raises
				// UI_COLLECTION_VIEW_OPEN, this screen closes through CloseView.
				case (int)MButtonEventID.jumpToCollectBtn:
                    Singleton<UICollectionMgr>.Instance.SendReqBaseInfo();
					keylist = new string[] { "card1", "fanchang" };
					GAManager.Instance.track(GAManager.EventType.game, "doushen_shouji_btn", keylist);
					break;
				// Hides this whole view once the animation window is open; playVideoOver shows it
				// again when UI_CLOSE_UIDoushenAnimation arrives.
				case (int)MButtonEventID.showVideoBtn:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDoushenAnimation>(delegate (UIBaseView b)
                    {
						(b as UIDoushenAnimation).SetData("", false);
						gameObject.SetActiveEx(false);
                    });
                    break;
                default:
					break;
			}
		}

        /// <summary>
        /// Hides the main content, shows JuanZhou, and two seconds later opens the preview at the
        /// reward that was featured at call time; capturing showIndex keeps the rotation during the
        /// wait from changing it. ClosePreView undoes the first two steps.
        /// </summary>
        private void showPreviewView()
        {
			m_ContentRoot_GameObject.SetActiveEx(false);
            m_JuanZhou_GameObject.SetActiveEx(true);

            int showIndex = showRewardIndex;
            GameCommon.DelayCallBack(2, () =>
            {
                if (m_JuanZhou_GameObject != null)
                {
                    m_previewView_GameObject.SetActiveEx(true);
                    m_previewView_GameObject.GetComponent<UIDoushenPreviewView_haiyangdamaoxian>().InitRewardShow(showIndex);
                }
            });
        }

		#region 初始化

        /// <summary>
        /// Sets the content width for the pool alone (10 × item width + box width; 10 × 135 + 200 =
        /// 1550, say) and creates 10 hidden item clones at x = width × i. DoushenDataInfo then
        /// resizes the content to the full level count and moves each item to its level.
        /// </summary>
        private void initScrollview()
        {
			loopItem_width = m_ItemRewardDoushen_GameObject.GetComponent<RectTransform>().sizeDelta.x;
            m_itemRewardPanel_RectTransform.sizeDelta = new Vector2(loopItemCount * loopItem_width + m_rewardBox_GameObject.GetComponent<RectTransform>().sizeDelta.x, m_itemRewardPanel_RectTransform.sizeDelta.y);
            m_itemRewardPanel_RectTransform.anchoredPosition = Vector2.zero;
            for (int i = 0; i < loopItemCount; i++)
			{
                GameObject go = GameObject.Instantiate(m_ItemRewardDoushen_GameObject);
				go.transform.SetParent(m_itemRewardPanel_RectTransform);
				go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(loopItem_width * i, 0, 0);
                ItemRewardDoushen_haiyangdamaoxian itemloop = go.AddComponent<ItemRewardDoushen_haiyangdamaoxian>();
				itemloop.InitUi();
				loopItems.Add(itemloop);
				go.SetActive(false);
			}

            GameObject obj = m_previewView_GameObject;
            // Adds the preview view component only if it is missing and initialises it;
            // DoushenDataInfo and showPreviewView fetch it from this object later.
            UIDoushenPreviewView_haiyangdamaoxian uiDoushenPreviewView = obj.TryAddComponent<UIDoushenPreviewView_haiyangdamaoxian>();
            uiDoushenPreviewView.initView();
        }

		/// <summary>
		/// Main refresh, run when the manager raises UI_DOUSHEN_INFO. It may close the screen, may
		/// open reminder windows, then fills the header, experience bar, reward strip, purchase
		/// buttons, box, side panels and featured reward, and finally asks for task data.
		/// </summary>
		public void DoushenDataInfo()
		{
			// Any enabled value other than 1 shows a tip, closes the screen, switches the scene
			// name back to "hall" and stops here.
			if (Singleton<DoushenMgr>.Instance.GetDoushenEnabled() != 1)
			{
				GameCommon.ShowTips("本期斗神令已结束!");
				CloseView();
				EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
				return;
			}
			// The left-days tip opens only when fewer than 6 days remain, the player is below max
			// level and the manager allows the tip.
			if (Singleton<DoushenMgr>.Instance.GetLeftDaysDesc() < 6 && Singleton<DoushenMgr>.Instance.GetCurrentLevel() < Singleton<DoushenMgr>.Instance.GetMaxLevel() && Singleton<DoushenMgr>.Instance.IsShowLeftDaysTip())
			{
				Singleton<DoushenMgr>.Instance.OpenLeftDaysTip();
			}
			if (Singleton<DoushenMgr>.Instance.IsLastDay() && Singleton<DoushenMgr>.Instance.GetCurrentLevel() != Singleton<DoushenMgr>.Instance.GetMaxLevel())
			{
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDoushenBuyAllLevel_haiyangdamaoxian>();
			}
			m_nameTxt_Text.text = Singleton<DoushenMgr>.Instance.GetSubjectName();
			m_openTimeTxt_Text.text = Singleton<DoushenMgr>.Instance.GetOpenTimeDesc();
			m_currentLevelTxt_Text.text = Singleton<DoushenMgr>.Instance.GetCurrentLevel().ToString();
			if (Singleton<DoushenMgr>.Instance.GetCurrentLevel() == Singleton<DoushenMgr>.Instance.GetMaxLevel())
			{
				m_levelExpTxt_Text.text = "";
				m_expSlider_Slider.value = 1f;
				m_levelMax_GameObject.SetActive(true);
				m_buyLevelBtn_GameObject.SetActive(false);
			}
			else
			{
				// Shows current/needed experience with the current value coloured, and sets the
				// bar to their ratio: 40 of 100 gives 0.4.
				m_levelExpTxt_Text.text = curLevel_color + Singleton<DoushenMgr>.Instance.GetExp().ToString() + "</color>/" + Singleton<DoushenMgr>.Instance.GetLevelExp().ToString();
                float expSlidderValue = Singleton<DoushenMgr>.Instance.GetExp() * 1f / Singleton<DoushenMgr>.Instance.GetLevelExp();
                m_expSlider_Slider.value = expSlidderValue;
                m_levelMax_GameObject.SetActive(false);
				m_buyLevelBtn_GameObject.SetActive(true);
			}

			int maxLevel = Singleton<DoushenMgr>.Instance.GetMaxLevel();
			// Widens the content to hold every level plus the box, so the scroll range covers the
			// whole pass: 30 levels × 135 gives 4050 plus the box width.
			m_itemRewardPanel_RectTransform.sizeDelta = new Vector2(maxLevel * loopItem_width + m_rewardBox_GameObject.GetComponent<RectTransform>().sizeDelta.x, m_itemRewardPanel_RectTransform.sizeDelta.y);
			m_itemRewardPanel_RectTransform.anchoredPosition = Vector2.zero;
			int hasNotGetLevel = 0;
			bool isShowAll = Singleton<DoushenMgr>.Instance.HasNotGetReward(out hasNotGetLevel);
			m_getAllBtnReward_GameObject.SetActive(isShowAll);
            m_rewardBtnRedPoint_GameObject.SetActive(isShowAll);
			int startLevel = 0;
			int endLevel = 0;
			// Puts the 10 pooled items on 10 consecutive levels starting at the first unclaimed
			// level, moved back so the window never passes maxLevel. With maxLevel 30, level 5
			// gives 5 to 14 and level 25 gives 21 to 30. In both branches the range spans 10
			// levels, so loopItems is indexed 0 to 9.
			if (hasNotGetLevel <= maxLevel - loopItemCount)
			{
				startLevel = hasNotGetLevel;
				endLevel = hasNotGetLevel + loopItemCount - 1;
			}
			else
			{
				startLevel = maxLevel - loopItemCount + 1;
				endLevel = maxLevel;
			}
			for (int i = startLevel; i <= endLevel; i++)
            {
                loopItems[i - startLevel].SetData(i);
                // Level i sits at x = (i − 1) × width, so level 1 is at 0 and a level of 0 would
                // sit one item width to the left of it.
                loopItems[i - startLevel].transform.localPosition = new Vector3((i - 1) * loopItem_width, 0, 0);
			}
			m_listReward_ScrollRect = m_listReward_RectTransform.GetComponent<ScrollRect>();
			// Clears earlier listeners first so that repeated data refreshes do not add
			// scrollValueChange more than once.
			m_listReward_ScrollRect.onValueChanged.RemoveAllListeners();
			m_listReward_ScrollRect.onValueChanged.AddListener(scrollValueChange);
			showRewardScrollTo();
			// Unlock state 0 shows the common purchase button, 1 the advanced one and 2 neither;
			// any other value leaves both as they were.
			int state = Singleton<DoushenMgr>.Instance.GetUnlockState();
			if (state == 0)
			{
				m_buyCommonBtn_GameObject.SetActive(true);
				m_buyAdvancedBtn_GameObject.SetActive(false);
			}
			else if (state == 1)
			{
				m_buyCommonBtn_GameObject.SetActive(false);
				m_buyAdvancedBtn_GameObject.SetActive(true);
			}
			else if (state == 2)
			{
				m_buyCommonBtn_GameObject.SetActive(false);
				m_buyAdvancedBtn_GameObject.SetActive(false);
			}
			m_ItemRewardDoushenBig_GameObject.SetActive(true);
			initBoxInfo();
			m_bottom_GameObject.SetActive(true);
			m_left_GameObject.SetActive(true);
			m_right_GameObject.SetActive(true);
			m_previewView_GameObject.GetComponent<UIDoushenPreviewView_haiyangdamaoxian>().SetData();

            List<ShowRewardInfo> showList = Singleton<DoushenMgr>.Instance.GetShowRewards();
            // A previewItemId set elsewhere opens the preview straight at the matching featured
            // reward. The id is cleared afterwards whether or not a match was found, so this
            // happens once.
            if (!string.IsNullOrEmpty(Singleton<DoushenMgr>.Instance.previewItemId))
            {
                for (int i = 0; i < showList.Count; i++)
                {
                    if (showList[i].itemId == Singleton<DoushenMgr>.Instance.previewItemId)
                    {
                        showRewardIndex = i;
                        showPreviewView();
                        break;
                    }
                }
                Singleton<DoushenMgr>.Instance.previewItemId = "";
            }
            ShowBigRewardInfo(showList[showRewardIndex]);
            // Starts the 5-second rotation that ChangeShowReward performs.
            InvokeRepeating("ChangeShowReward", 5f, 5f);

			// Asks for task data; the reply arrives as TaskDataInfo.
			RefreshTask();
		}

        /// <summary>
        /// Scrolls so the first unclaimed level sits at the left edge. The target is (level − 1) ×
        /// width divided by the scrollable width (content minus viewport), capped at 1: level 6,
        /// width 135, content 4200 and viewport 1200 give 675 / 3000 = 0.225. Levels 0 and 1 give
        /// 0.
        /// </summary>
        private void showRewardScrollTo()
        {
            int hasNotGetLevel;
            Singleton<DoushenMgr>.Instance.HasNotGetReward(out hasNotGetLevel);
            float scrollTo = 0;
            if (hasNotGetLevel > 1)
            {
                float space = (hasNotGetLevel - 1) * loopItem_width;
                scrollTo = space / (m_itemRewardPanel_RectTransform.sizeDelta.x - m_listReward_RectTransform.sizeDelta.x);
                scrollTo = CommonTools.MathMin(scrollTo, 1f);
            }

            float divide = 0;
            divide = loopItem_width / (m_itemRewardPanel_RectTransform.sizeDelta.x - m_listReward_RectTransform.sizeDelta.x);
            // Jumps to the target, tweens back by one item's share (135 / 3000 = 0.045 here) over
            // 0.3 s, then returns to the target over 0.5 s, which gives a small bounce. The scroll
            // listener recycles the items as the content moves.
            m_listReward_ScrollRect.normalizedPosition = new Vector2(scrollTo, 0);
            m_listReward_ScrollRect.DOHorizontalNormalizedPos(scrollTo - divide, 0.3f).OnComplete(() =>
            {
                m_listReward_ScrollRect.DOHorizontalNormalizedPos(scrollTo, 0.5f);
            });
        }

        /// <summary>
        /// Runs on UI_DOUSHEN_CLOSEPREVIEW and brings back the content that showPreviewView hid.
        /// </summary>
        private void ClosePreView()
        {
            m_ContentRoot_GameObject.SetActiveEx(true);
            m_JuanZhou_GameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Called by name through InvokeRepeating and CancelInvoke, so renaming it breaks those
        /// string calls. Advances the featured reward and wraps to the start of the list.
        /// </summary>
        private void ChangeShowReward()
        {
            showRewardIndex++;
            List<ShowRewardInfo> list = Singleton<DoushenMgr>.Instance.GetShowRewards();
            if (showRewardIndex >= list.Count)
            {
                showRewardIndex = 0;
            }
            ShowBigRewardInfo(list[showRewardIndex]);
        }
		/// <summary>
		/// Takes six children from the preview components in a fixed order. An empty itemId clears
		/// the image and hides the tip. Types 1, 2 and 3 each turn on one badge, and any other type
		/// shows none. The tip is then filled and placed at info.pos in world space.
		/// </summary>
		private void ShowRewardTip(object ob)
		{
			m_rewardPreView_UIRuntimeComponents.Reset();
			GameObject roomReward = m_rewardPreView_UIRuntimeComponents.CurrentObject() as GameObject;
			GameObject tubiao = m_rewardPreView_UIRuntimeComponents.CurrentObject() as GameObject;
			GameObject tubiao_prop = m_rewardPreView_UIRuntimeComponents.CurrentObject() as GameObject;
			MImage rewardImg = m_rewardPreView_UIRuntimeComponents.CurrentObject() as MImage;
			Text txtNum = m_rewardPreView_UIRuntimeComponents.CurrentObject() as Text;
			Text itemName = m_rewardPreView_UIRuntimeComponents.CurrentObject() as Text;
			DoushenPopupsInfo info = (DoushenPopupsInfo)ob;
			if (string.IsNullOrEmpty(info.itemId))
			{
				rewardImg.Clear();
				m_rewardPreView_UIRuntimeComponents.gameObject.SetActiveEx(false);
				return;
			}
			roomReward.SetActiveEx(false);
			tubiao.SetActiveEx(false);
			tubiao_prop.SetActiveEx(false);
			if (info.type == 1)
			{
				roomReward.SetActiveEx(true);
			}
			else if (info.type == 2)
			{
				tubiao.SetActiveEx(true);
			}
			else if (info.type == 3)
			{
				tubiao_prop.SetActiveEx(true);
			}
			GameCommon.LoadImageByItemId(rewardImg, "item", info.itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
			txtNum.text = "x" + GameCommon.ConvertLongNum2DisplayStr(info.count);
			GameCommon.SetTextByItemId(itemName, "item", info.itemId, "name");
			m_rewardPreView_UIRuntimeComponents.transform.position = info.pos;
			m_rewardPreView_UIRuntimeComponents.gameObject.SetActiveEx(true);
		}

		/// <summary>
		/// Adds a header line, then one line per box reward with the description, the count of its
		/// first item, spacing and the weight as a percentage. The rows are added under
		/// m_boxRewardList_RectTransform each time this runs.
		/// </summary>
		private void initBoxInfo()
		{
			showBoxInfo();
			GameObject go = GameObject.Instantiate(m_boxRewardList_Item_GameObject);
			go.transform.SetParent(m_boxRewardList_RectTransform);
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			go.GetComponent<Text>().text = "开启后随机获得1种奖励：";
			go.SetActive(true);
			List<BoxRewardInfo> list = Singleton<DoushenMgr>.Instance.GetBoxRewards();
			int itemCount = list.Count;
			for (int i = 0; i < itemCount; i++)
			{
				go = GameObject.Instantiate(m_boxRewardList_Item_GameObject);
				go.transform.SetParent(m_boxRewardList_RectTransform);
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;
				int weight = list[i].weight;
				DoushenPopupsInfo popInfo = list[i].item[0];
				go.GetComponent<Text>().text = popInfo.desc + "x" + GameCommon.ConvertLongNum2DisplayStr(popInfo.count) + "      " + weight + "%";
				go.SetActive(true);
			}
		}

		#endregion


		#region 滚动层

		/// <summary>
		/// Reuses the pool while the strip scrolls. x is the item's position relative to the
		/// content's start. Scrolling forward, an item whose x is at or below −width moves ahead by
		/// 10 widths and takes level + 10. Scrolling back, an item whose x is at or past the
		/// viewport width moves back and takes level − 10. Example with width 135: level 3 at 270
		/// with content at −420 gives x = −150, so it moves to 1620 as level 13. Moves that would
		/// leave levels 1 to maxLevel are skipped.
		/// </summary>
		private void scrollValueChange(Vector2 ve2)
		{
			int count = loopItems.Count;
			for (int i = 0; i < count; i++)
			{
				ItemRewardDoushen_haiyangdamaoxian item = loopItems[i];
				float x = item.transform.localPosition.x + m_itemRewardPanel_RectTransform.anchoredPosition.x;
				int level = item.GetLevel();
				if (ve2.x - oldDir > 0)
				{
					if (x <= -loopItem_width)
					{
						int nextLevel = level + loopItemCount;
						if (nextLevel >= 1 && nextLevel <= Singleton<DoushenMgr>.Instance.GetMaxLevel())
						{
							item.transform.localPosition = new Vector3(item.transform.localPosition.x + loopItemCount * loopItem_width, 0, 0);
							item.SetData(nextLevel);
						}
					}
				}
				else if (x >= m_listReward_RectTransform.sizeDelta.x)
				{
					int nextLevel = level - loopItemCount;
					if (nextLevel >= 1 && nextLevel <= Singleton<DoushenMgr>.Instance.GetMaxLevel())
					{
						item.transform.localPosition = new Vector3(item.transform.localPosition.x - loopItemCount * loopItem_width, 0, 0);
						item.SetData(nextLevel);
					}
				}
			}
			showItemRewardBig(ve2.x);
			// Scrolling forward to 0.99 or beyond hides the large item once; any scroll back shows
			// it again.
			if (ve2.x - oldDir > 0)
			{
				if (ve2.x >= 0.99f && !isShowRewardBig)
				{
					m_ItemRewardDoushenBig_GameObject.SetActive(false);
					isShowRewardBig = true;
				}
			}
			else if (isShowRewardBig)
			{
				m_ItemRewardDoushenBig_GameObject.SetActive(true);
				isShowRewardBig = false;
			}
			oldDir = ve2.x;
		}

		/// <summary>
		/// Runs on UI_DOUSHEN_LEVELUPDATE. It updates the level text and animates the experience
		/// bar over 1 s with its effect on. If the level did not change it stops there; otherwise
		/// it refreshes the claim buttons, opens the level-up window with both levels, and redraws
		/// every pooled item, the large item and the box, since claim and lock states depend on the
		/// level.
		/// </summary>
		private void LevelUpdate(object ob)
		{
			DoushenLevelUpPackageResult result = ob as DoushenLevelUpPackageResult;
			m_currentLevelTxt_Text.text = Singleton<DoushenMgr>.Instance.GetCurrentLevel().ToString();
			if (Singleton<DoushenMgr>.Instance.GetCurrentLevel() == Singleton<DoushenMgr>.Instance.GetMaxLevel())
			{
				m_levelExpTxt_Text.text = "";
				m_expSlider_Slider.value = 1f;
				m_levelMax_GameObject.SetActive(true);
				m_buyLevelBtn_GameObject.SetActive(false);
			}
			else
			{
				m_levelExpTxt_Text.text = curLevel_color + Singleton<DoushenMgr>.Instance.GetExp().ToString() + "</color>/" + Singleton<DoushenMgr>.Instance.GetLevelExp().ToString();
				float expSlidderValue = Singleton<DoushenMgr>.Instance.GetExp() * 1f / Singleton<DoushenMgr>.Instance.GetLevelExp();
				m_expSliderEffect_GameObject.SetActive(true);
				m_expSlider_Slider.DOValue(expSlidderValue, 1).OnComplete(() =>
				{
					m_expSliderEffect_GameObject.SetActive(false);
				});
				m_levelMax_GameObject.SetActive(false);
				m_buyLevelBtn_GameObject.SetActive(true);
			}
			if (result.oldLevel == result.newLevel)
			{
				return;
			}
			int hasNotGetLevel = 0;
			bool isShowAll = Singleton<DoushenMgr>.Instance.HasNotGetReward(out hasNotGetLevel);
			m_getAllBtnReward_GameObject.SetActive(isShowAll);
            m_rewardBtnRedPoint_GameObject.SetActive(isShowAll);

            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDoushenLevelUp_haiyangdamaoxian>(delegate (UIBaseView baseView)
            {
				(baseView as UIDoushenLevelUp_haiyangdamaoxian).SetData(result.oldLevel, result.newLevel);
            });

			int count = loopItems.Count;
			for (int i = 0; i < count; i++)
			{
				ItemRewardDoushen_haiyangdamaoxian item = loopItems[i];
				item.SetData(item.GetLevel());
			}
			itemRewardBig.SetData(itemRewardBig.GetLevel());
			showBoxInfo();
		}

		/// <summary>
		/// Goes through OnButtonClick so the switch to the reward tab is tracked and checked
		/// exactly as a tap would be.
		/// </summary>
		public void ToShowRewardPanel()
		{
			OnButtonClick(m_rewardBtn_MButton);
		}

		/// <summary>
		/// The box is usable only at max level with a purchase state other than 0. It then shows
		/// box experience over the needed amount (30 of 100 gives 0.3 on the bar) and the claimable
		/// marker once it is full. Otherwise the lock shows with one of two messages depending on
		/// the purchase state.
		/// </summary>
		private void showBoxInfo()
		{
			m_boxCanGetImg_GameObject.SetActive(false);
			int state = Singleton<DoushenMgr>.Instance.GetUnlockState();
			if (Singleton<DoushenMgr>.Instance.GetCurrentLevel() == Singleton<DoushenMgr>.Instance.GetMaxLevel() && state != 0)
			{
				m_boxTxt_Text.text = "继续获取经验可开启";
				if (Singleton<DoushenMgr>.Instance.GetBoxExp() >= Singleton<DoushenMgr>.Instance.GetBoxLevelExp())
				{
					m_boxTxt_Text.text = "宝箱可领取！";
					m_boxCanGetImg_GameObject.SetActive(true);
				}
				m_boxExpTxt_Text.text = "<color=#FF0000>" + Singleton<DoushenMgr>.Instance.GetBoxExp().ToString() + "</color>/" + Singleton<DoushenMgr>.Instance.GetBoxLevelExp().ToString();
                float expSlidderValue1 = Singleton<DoushenMgr>.Instance.GetBoxExp() * 1f / Singleton<DoushenMgr>.Instance.GetBoxLevelExp();
                m_boxExpSlider_Slider.value = expSlidderValue1;
                m_boxExpSlider_Slider.gameObject.SetActive(true);
				m_boxLockImg_GameObject.SetActive(false);
			}
			else
			{
				m_boxExpSlider_Slider.gameObject.SetActive(false);
				m_boxLockImg_GameObject.SetActive(true);
				if (state != 0)
				{
					m_boxTxt_Text.text = "满级后可解锁";
				}
				else
				{
					m_boxTxt_Text.text = "购买斗神令且满级后可解锁";
				}
			}
		}

		/// <summary>
		/// Refreshes the claim-all button and red point, and redraws the large item only when its
		/// level is the one just claimed.
		/// </summary>
		private void GetSingleReward(object ob)
		{
			DoushenGetSingleRewardPackageResult result = ob as DoushenGetSingleRewardPackageResult;
			int hasNotGetLevel = 0;
			bool isShowAll = Singleton<DoushenMgr>.Instance.HasNotGetReward(out hasNotGetLevel);
			m_getAllBtnReward_GameObject.SetActive(isShowAll);
            m_rewardBtnRedPoint_GameObject.SetActive(isShowAll);
            if (itemRewardBig.GetLevel() == result.level)
            {
                itemRewardBig.SetData(itemRewardBig.GetLevel());
            }
		}

		/// <summary>
		/// After claiming everything, hides the claim-all button and red point and redraws the
		/// large item.
		/// </summary>
		private void GetAllReward()
		{
			m_getAllBtnReward_GameObject.SetActive(false);
            m_rewardBtnRedPoint_GameObject.SetActive(false);
            itemRewardBig.SetData(itemRewardBig.GetLevel());
		}

		private void GetTaskSingleReward(int taskId)
		{
			refreshTaskRedPointAndButton();
            m_getAllBtnTask_GameObject.SetActive(Singleton<DoushenMgr>.Instance.HasNotGetTask());
        }

		private void GetTaskAllReward()
		{
			refreshTaskRedPointAndButton();
            m_getAllBtnTask_GameObject.SetActive(Singleton<DoushenMgr>.Instance.HasNotGetTask());
        }

		/// <summary>
		/// After a purchase, recomputes the claim buttons, the purchase buttons by unlock state,
		/// and the box, whose lock depends on that state.
		/// </summary>
		private void BuyProduct()
		{
			int hasNotGetLevel = 0;
			bool isShowAll = Singleton<DoushenMgr>.Instance.HasNotGetReward(out hasNotGetLevel);
			m_getAllBtnReward_GameObject.SetActive(isShowAll);
            m_rewardBtnRedPoint_GameObject.SetActive(isShowAll);
			int state = Singleton<DoushenMgr>.Instance.GetUnlockState();
			if (state == 0)
			{
				m_buyCommonBtn_GameObject.SetActive(true);
				m_buyAdvancedBtn_GameObject.SetActive(false);
			}
			else if (state == 1)
			{
				m_buyCommonBtn_GameObject.SetActive(false);
				m_buyAdvancedBtn_GameObject.SetActive(true);
			}
			else if (state == 2)
			{
				m_buyCommonBtn_GameObject.SetActive(false);
				m_buyAdvancedBtn_GameObject.SetActive(false);
			}
			showBoxInfo();
		}

		/// <summary>
		/// An empty itemId leaves the previous display in place, and a missing config name keeps
		/// the old text. Tab 1 shows the paizhuo object and clears the image. Other tabs first
		/// destroy the image's children, then tab 17 loads the painting path, while the rest load
		/// an image or prefab.
		/// </summary>
		public void ShowBigRewardInfo(ShowRewardInfo info)
		{
			string itemId = info.itemId;
			if (!string.IsNullOrEmpty(itemId))
			{
				m_showReward_MImage.transform.localScale = Vector3.one;
				if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var vString, itemId, "name"))
				{
					m_showRewardName_Text.text = vString;
				}
				if (info.tabId == 1)
				{
					m_showReward_paizhuo_GameObject.SetActiveEx(true);
					m_showReward_MImage.Clear();
				}
				else
				{
					m_showReward_paizhuo_GameObject.SetActiveEx(false);
					GameCommon.DestroyAllChild(m_showReward_MImage.transform);
					if (info.tabId == 17)
					{
						GameCommon.LoadImageByItemId(m_showReward_MImage, "item", itemId, "paintingPath", null, ImageSizeType.NativeSizeScale, false);
					}
					else
					{
						GameCommon.LoadImageOrPrefabByItemId("item", itemId, m_showReward_MImage, ImageSizeType.NativeSizeScale, delegate (GameObject o)
                        {
                            // Once the new content has loaded, it stops any effect loop left from
                            // the previous featured reward. For tab 9 it lowers the loaded object
                            // by 150 and starts a new loop.
                            if (showEffect_Coroutine != null)
                            {
                                StopCoroutine(showEffect_Coroutine);
                                showEffect_Coroutine = null;
                            }
                            ResetOrderArrayAfterInitView();
                            if (info.tabId == 9)
                            {
                                Vector3 pos = o.transform.localPosition;
                                o.transform.localPosition = new Vector3(pos.x, pos.y - 150, pos.z);
                                showEffect_Coroutine = StartCoroutine(LoopPlayEffect());
                            }
                        });
					}
				}
			}
		}

        /// <summary>
        /// Shows the image, waits 2 s, hides it and starts a fresh copy of itself. StartCoroutine
        /// runs the new copy up to its first yield at once, so the new copy shows the image again
        /// in the same frame it was hidden. CloseView's StopAllCoroutines ends the chain.
        /// </summary>
        private IEnumerator LoopPlayEffect()
        {
            m_showReward_MImage.gameObject.SetActiveEx(true);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2f);
            m_showReward_MImage.gameObject.SetActiveEx(false);
            StopCoroutine(showEffect_Coroutine);
            showEffect_Coroutine = StartCoroutine(LoopPlayEffect());
        }
        /// <summary>
        /// Finds the milestone at the viewport's right edge. The edge is x × scrollable width +
        /// viewport width, the level index is floor((edge − width) / width), and that is rounded to
        /// the next multiple of 10, capped at maxLevel. Width 135, content 4200 and viewport 1200:
        /// x = 0 gives floor(1065 / 135) = 7, so 10; x = 0.5 gives 19, so 20.
        /// </summary>
        private void showItemRewardBig(float x)
        {
            if (itemRewardBig != null)
            {
                int level = ((System.Convert.ToInt32(System.Math.Floor((x * (m_itemRewardPanel_RectTransform.sizeDelta.x - m_listReward_RectTransform.sizeDelta.x) + m_listReward_RectTransform.sizeDelta.x - (loopItem_width)) / (loopItem_width))) / loopItemCount) + 1) * loopItemCount;
                level = CommonTools.MathMin(level, Singleton<DoushenMgr>.Instance.GetMaxLevel());
                if (itemRewardBig.GetLevel() != level)
                {
                    itemRewardBig.SetData(level);
                }
            }
        }
		#endregion


		#region 任务

		/// <summary>
		/// Only sends the request; TaskDataInfo handles the reply. It also runs on
		/// UI_DOUSHEN_TASK_REFRESH.
		/// </summary>
		public void RefreshTask()
		{
			Singleton<DoushenMgr>.Instance.SendReqTaskInfo();
		}

		/// <summary>
		/// Counts tasks whose state is not 0 for each list and writes "done/total" into both the
		/// normal and the selected tab label, for example 3/5. It then redraws the current tab, and
		/// on the first reply opens the reward tab if rewards are unclaimed, else the task tab if
		/// tasks are, and otherwise the reward tab.
		/// </summary>
		public void TaskDataInfo()
		{
			refreshTaskRedPointAndButton();
			int count = 0;
			List<DoushenTaskInfo> list = Singleton<DoushenMgr>.Instance.DailyTasks();
			int allCount = list.Count;
			for (int i = 0; i < allCount; i++)
			{
				if (list[i].state != 0)
				{
					count++;
				}
			}
			string temp = string.Format("每日任务（{0}/{1}）", count, allCount);
			m_dayBtnTxt_Text.text = temp;
			m_dayBtnTxt_select_Text.text = temp;
			count = 0;
			list = Singleton<DoushenMgr>.Instance.WeeklyTasks();
			allCount = list.Count;
			for (int j = 0; j < allCount; j++)
			{
				if (list[j].state != 0)
				{
					count++;
				}
			}
			temp = string.Format("每周任务（{0}/{1}）", count, allCount);
			m_weekBtnTxt_Text.text = temp;
			m_weekBtnTxt_select_Text.text = temp;
			showTaskTab(taskTabType);

			if(isInit)
			{
				isInit = false;

				int hasNotGetLevel;
				if (Singleton<DoushenMgr>.Instance.HasNotGetReward(out hasNotGetLevel))
				{
					OnButtonClick(m_rewardBtn_MButton);
				}
				else if(Singleton<DoushenMgr>.Instance.HasNotGetTask())
				{
					OnButtonClick(m_taskBtn_MButton);
				}
				else
				{
					OnButtonClick(m_rewardBtn_MButton);
				}
			}
		}

        /// <summary>
        /// Stores the tab even when its list is null. The panel height is count × loopItem_width (6
        /// tasks × 135 = 810). It creates missing rows, reuses existing children by index and hides
        /// extra ones, so the panel must hold no children other than these rows.
        /// </summary>
        private void showTaskTab(int type)
        {
            taskTabType = type;
            List<DoushenTaskInfo> list = null;
            if (type == 1)
            {
                list = Singleton<DoushenMgr>.Instance.DailyTasks();
            }
            else
            {
                list = Singleton<DoushenMgr>.Instance.WeeklyTasks();
            }
            if (list == null)
            {
                return;
            }
            m_itemTaskPanel_RectTransform.sizeDelta = new Vector2(m_itemTaskPanel_RectTransform.sizeDelta.x, list.Count * (loopItem_width));
            m_itemTaskPanel_RectTransform.anchoredPosition = Vector2.zero;
            int ii = CommonTools.MathMax(list.Count, m_itemTaskPanel_RectTransform.childCount);
            for (int i = 0; i < ii; i++)
            {
                if (i >= m_itemTaskPanel_RectTransform.childCount)
                {
                    GameObject go = GameObject.Instantiate(m_ItemTaskDoushen_GameObject);
                    go.transform.SetParent(m_itemTaskPanel_RectTransform);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    ItemTaskDoushen_haiyangdamaoxian task = go.AddComponent<ItemTaskDoushen_haiyangdamaoxian>();
                    task.initView();
                }
                Transform m_contentItem = m_itemTaskPanel_RectTransform.GetChild(i);
                if (i < list.Count)
                {
                    m_contentItem.GetComponent<ItemTaskDoushen_haiyangdamaoxian>().SetData(list[i]);
                    m_contentItem.gameObject.SetActive(true);
                }
                else
                {
                    m_contentItem.gameObject.SetActive(false);
                }
            }
        }
		#endregion


		#region 点击操作

		private void buyPass()
		{
			MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDoushenBuyPass_haiyangdamaoxian>();
		}

		/// <summary>
		/// Switches to the reward tab; the first switch also runs the scroll-to-first-unclaimed
		/// animation.
		/// </summary>
		private void showReward()
		{
			m_task_GameObject.SetActive(false);
			m_reward_GameObject.SetActive(true);
			if(isShowRewardScrollTo)
			{
				isShowRewardScrollTo = false;
				showRewardScrollTo();
			}
		}

		private void showTask()
		{
			m_task_GameObject.SetActive(true);
			m_reward_GameObject.SetActive(false);
		}

		private void showRule()
		{
			MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDoushenRule>();
		}

		/// <summary>
		/// At max level it only shows a tip; otherwise it opens the level purchase window.
		/// </summary>
		private void buyLevel()
		{
			if (Singleton<DoushenMgr>.Instance.GetCurrentLevel() == Singleton<DoushenMgr>.Instance.GetMaxLevel())
			{
				GameCommon.ShowTips("您已满级");
				return;
			}
			MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDoushenBuyLevel>();
		}

		private void sendGetBoxReward()
		{
			Singleton<DoushenMgr>.Instance.SendReqBoxReward();
		}

		private void getAllReward()
		{
			Singleton<DoushenMgr>.Instance.SendReqAllReward();
		}

		private void getAllTask()
		{
			Singleton<DoushenMgr>.Instance.SendReqTaskAllReward();
		}

		/// <summary>
		/// Runs on UI_DOUSHEN_GETBOXREWARD. It shows the box as 0 over the needed amount and
		/// empties the bar; the lock and slider visibility stay as showBoxInfo left them.
		/// </summary>
		public void GetBoxReward()
		{
			m_boxTxt_Text.text = "继续获取经验可开启";
			m_boxExpTxt_Text.text = "<color=#FF0000>" + 0.ToString() + "</color>/" + Singleton<DoushenMgr>.Instance.GetBoxLevelExp();
			m_boxExpSlider_Slider.value = 0;
			m_boxCanGetImg_GameObject.SetActive(false);
		}

		/// <summary>
		/// The text and bar use the packet's newExp, while the claimable check reads the manager's
		/// box experience. The bar animates for 1 s with its effect on.
		/// </summary>
		private void BoxExpUpdate(object ob)
		{
			DoushenBoxExpUpdatePackageResult result = ob as DoushenBoxExpUpdatePackageResult;
			m_boxExpTxt_Text.text = "<color=#FF0000>" + result.newExp.ToString() + "</color>/" + Singleton<DoushenMgr>.Instance.GetBoxLevelExp();
            float expSlidderValue1 = result.newExp * 1f / Singleton<DoushenMgr>.Instance.GetBoxLevelExp();
            m_boxExpSliderEffect_GameObject.SetActive(true);
			m_boxExpSlider_Slider.DOValue(expSlidderValue1, 1).OnComplete(() =>
			{
				m_boxExpSliderEffect_GameObject.SetActive(false);
			});
			if (Singleton<DoushenMgr>.Instance.GetBoxExp() >= Singleton<DoushenMgr>.Instance.GetBoxLevelExp())
			{
				m_boxTxt_Text.text = "宝箱可领取！";
				m_boxCanGetImg_GameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Sets the claim-all task button and task red point from any unclaimed task, and each
		/// tab's red point from its own list.
		/// </summary>
		private void refreshTaskRedPointAndButton()
		{
			bool isShowRedPoint = Singleton<DoushenMgr>.Instance.HasNotGetTask();
			m_getAllBtnTask_GameObject.SetActive(isShowRedPoint);
			m_taskBtnRedPoint_GameObject.SetActive(isShowRedPoint);
			isShowRedPoint = Singleton<DoushenMgr>.Instance.HasNotGetTaskDay();
			m_dayRedPoint_GameObject.SetActive(isShowRedPoint);
			isShowRedPoint = Singleton<DoushenMgr>.Instance.HasNotGetTaskWeek();
			m_weekRedPoint_GameObject.SetActive(isShowRedPoint);
		}
		/// <summary>
		/// Switches back to the hall music, stops coroutines such as LoopPlayEffect, asks for three
		/// red point keys to be refreshed, then closes this window through the UI manager.
		/// </summary>
		private void CloseView()
		{
			SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);
			StopAllCoroutines();
			RedPointMgr.Instance.SendMoreRedPoint(new List<string>
			{
				"doushen",
				"newcomerGuideAct",
				"collection"
			});
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDoushenView_haiyangdamaoxian>();
		}

		#endregion
	}
}
