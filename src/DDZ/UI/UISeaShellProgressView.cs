/*
 * Shows progress along a reward track from the gourd data held by FeedMonkeyMgr: a slider, a
 * clamped count text, threshold labels and per-reward items. Awake draws the current data,
 * registers the MButtons and subscribes to two events. The info event redraws the view, and the
 * receive event shows a banner that hides after 3 seconds. OnDestroy reverses both registrations.
 * The public initView binds UI references through InitUi, while the private InitView only renders
 * data. The close button, event id 1, closes the window through DDZUIMgr.
 */
using System;
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI  
{
	public class UISeaShellProgressView: UIAniBaseView
	{

		private enum MButtonEventID
		{
			_closeBtn2 = 1,
		}

		public Slider m_expSlider_Slider;
		public RectTransform m_seaShellReward_RectTransform;
		public RectTransform m_seaShellImg_RectTransform;
		public Text m_seaShellTxt_Text;
		public GameObject m_XiuWeiUP_GameObject;
		public GameObject m_WoYaoDaNaoTianGong_GameObject;

		/// <summary>
		/// Colour applied to threshold labels that have been reached. Labels not yet reached are
		/// white.
		/// </summary>
		private readonly Color _mColor32 = new Color32(159, 75, 35, 255);
		
		public override void initView()
		{
			base.initView();
			
			InitUi();
		}

		public void InitUi()
		{
			var components = gameObject.GetComponent<UIRuntimeComponents>();
			// The components are read in their configured order, so swapping lines here misassigns
			// the references.
			components.Reset();
			m_expSlider_Slider = components.CurrentObject() as Slider;
			m_seaShellReward_RectTransform = components.CurrentObject() as RectTransform;
			m_seaShellImg_RectTransform = components.CurrentObject() as RectTransform;
			m_seaShellTxt_Text = components.CurrentObject() as Text;
			m_XiuWeiUP_GameObject = components.CurrentObject() as GameObject;
			m_WoYaoDaNaoTianGong_GameObject = components.CurrentObject() as GameObject;
			
		}

		#region MButton事件注册

		private List<MButton> ButtonList = new List<MButton>();

		private void RegisterButton()
		{
			UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
			// The field now shares the component's list, so clearing it on destroy also empties
			// that list.
			ButtonList = components.ButtonList;
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				var mButton = ButtonList[i];
				AddButtonListener(mButton);
			}
		}

		private void UnRegisterButton()
		{
			// The loop goes backwards because each RemoveButtonListener call shrinks the list
			// being iterated.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton mButton = ButtonList[i];
				RemoveButtonListener(mButton);
			}
			ButtonList.Clear();
            ButtonList.TrimExcess();
		}

		public void AddButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				if (!ButtonList.Contains(mButton))
				{
					ButtonList.Add(mButton);
                }
                // Existing listeners are cleared before adding, so a button never ends up with two
                // click handlers.
                mButton.RemoveAllListeners();
				mButton.AddListener(OnButtonClick);
			}
		}

        public void RemoveButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				mButton.onClick.RemoveAllListeners();
				ButtonList.Remove(mButton);
			}
		}
		#endregion

		#region Unity Evevnt

		protected override void Awake()
		{
			base.Awake();

			// Renders whatever data is already available. Later updates arrive through
			// UI_FEEDMONKEY_INFO, which calls the same method.
			InitView();

			RegisterButton(); // MButton模式注册

			RegisterEventHandler(); // 事件系统 手动注册事件
		}

		private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_FEEDMONKEY_INFO, InitView);
            EventCenter.Instance.Register(UIEventType.UI_MONKEY_SHELL_RECV, ShowUpgradeWindow);
		}

		private void UnRegisterEventHandler()
		{
            EventCenter.Instance.Unregister(UIEventType.UI_FEEDMONKEY_INFO, InitView);
            EventCenter.Instance.Unregister(UIEventType.UI_MONKEY_SHELL_RECV, ShowUpgradeWindow);
        }

		protected override void OnDestroy()
		{
			base.OnDestroy();

			//处理 按钮 及 事件系统 注销操作 解除注册
			UnRegisterButton();
			UnRegisterEventHandler();
		}

		#endregion

        /// <summary>
		/// 显示升级窗口
		/// </summary>
		private void ShowUpgradeWindow()
        {
	        // Only the last reward entry decides which banner appears. If it is received (recv 1)
	        // the final banner shows, otherwise the level-up banner shows, and each hides itself
	        // after 3 seconds.
	        if (MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.gourdInfo != null)
	        {
		        var list = MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.gourdInfo.gourdRewards;
		        if (list[list.Count - 1].recv == 1)
		        {
			        m_WoYaoDaNaoTianGong_GameObject.SetActiveEx(true);
			        GameCommon.DelayExecute(3f, _ =>
			        {
				        m_WoYaoDaNaoTianGong_GameObject.SetActiveEx(false);
			        });
		        }
		        else
		        {
			        m_XiuWeiUP_GameObject.SetActiveEx(true);
			        GameCommon.DelayExecute(3f, _ =>
			        {
				        m_XiuWeiUP_GameObject.SetActiveEx(false);
			        });
		        }
	        }
        }

        /// <summary>
        /// 设置显示
        /// </summary>
        private void InitView()
        {
	        // The null-conditional makes a missing result skip drawing instead of throwing.
	        var gourdInfo = MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult?.gourdInfo;
	        if (gourdInfo != null)
	        {
		        int count = gourdInfo.count;
		        int index = 0;
		        int gourdsCount = gourdInfo.gourdRewards.Count;
		        // index ends as the number of leading rewards whose exp is at most count, with
		        // null entries counted as reached. For example, exps [10, 30, 60] with count 40
		        // gives index 2.
		        for (int i = 0; i < m_seaShellReward_RectTransform.childCount; i++)
		        {
			        if ( gourdInfo.gourdRewards[i] != null &&
			             count < gourdInfo.gourdRewards[i].exp)
			        {
				        break;
			        }
			        index = i + 1;
		        }
		        // Every threshold has been reached, so the bar is full.
		        if (index == gourdsCount)
		        {
			        m_expSlider_Slider.value = 1f;   
		        }
		        else
		        {
			        // Each segment is worth 1/gourdsCount of the bar, plus the fraction covered
			        // inside the current segment. For example, exps [10, 30, 60] with count 40 and
			        // index 2 gives (2 + 10/30) / 3 ≈ 0.78. Count 5 gives index 0 and (0 + 5/10) /
			        // 3 ≈ 0.17.
			        float value = (index * 1f + (count - (index == 0 ? 0 : gourdInfo.gourdRewards[index - 1].exp)) * 1f / (gourdInfo.gourdRewards[index].exp - (index == 0 ? 0 : gourdInfo.gourdRewards[index - 1].exp))) / gourdsCount; 
			        m_expSlider_Slider.value = value;
		        }

		        // count is clamped to the last threshold, so 75 against a final 60 shows 60/60.
		        // The clamped value is also what the reward items receive.
		        count = count > gourdInfo.gourdRewards[gourdInfo.gourdRewards.Count - 1].exp ? gourdInfo.gourdRewards[gourdInfo.gourdRewards.Count - 1].exp : count;
		        m_seaShellTxt_Text.text = string.Format("{0}/{1}",count, gourdInfo.gourdRewards[gourdInfo.gourdRewards.Count - 1].exp);

		        for (int i = 0; i < m_seaShellImg_RectTransform.childCount; i++)
		        {
			        // A label is filled only when the child has a Text and its index is within the
			        // rewards. Labels below index get the reached colour, so index 2 colours
			        // labels 0 and 1.
			        if (m_seaShellImg_RectTransform.GetChild(i).TryGetComponent(out Text txt) && i < gourdInfo.gourdRewards.Count)
			        {
				        txt.text = gourdInfo.gourdRewards[i].exp.ToString();
                        txt.color = index > i?_mColor32:Color.white;
			        }
		        }
		        
		        for (int i = 0; i < m_seaShellReward_RectTransform.childCount; i++)
		        {
			        if (m_seaShellReward_RectTransform.GetChild(i).TryGetComponent(out SeaShellRewarditem item) && i < gourdInfo.gourdRewards.Count)
			        {
				        // Each redraw re-binds the item through InitUi before SetView fills it for
				        // its position.
				        item.InitUi();
				        item.SetView(gourdInfo, i, count);
			        }
		        }
	        }
        }

		/// <summary>
		/// 关闭
		/// </summary>
		private void CloseView()
        {
	        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISeaShellProgressView>();
        }

		public override void OnButtonClick(MButton mButton)
		{
			if (mButton == null)
			{
				return;
			}

			// UIAniBaseView 基类封装相应方法
			base.OnButtonClick(mButton);

			// 防止连点
			bool hasBeenClicked = mButton.HasBeenClicked();
			if (hasBeenClicked)
			{
				return;
			}

			// Only the close button's event id is handled. Any other id does nothing here.
			switch (mButton.eventID)
			{
				case (int)MButtonEventID._closeBtn2:
					CloseView();
					break;
			}
		}
	}
}
