/*
 * Shows the rewards granted for finishing the new-player guide. Components are bound from
 * UIRuntimeComponents, and Awake wires both buttons and hides the row template. Each enable
 * rebuilds the reward rows from GuideMgr's current finishResult. Both the OK and close buttons
 * send the same reward request for GuideManager's current mode.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
	public class GuideReward:UIAniBaseView
	{
		public FinishNewPlayerGuideResult finishResult;

		#region UI Component
		public UISoundButton m_oK_UISoundButton;
		public GameObject m_itemPre_GameObject;
		public GameObject m_rewardPanel_GameObject;
		public Button m_btn_close_Button;
		#endregion

		#region On View Load
		public override void initView()
		{
			base.initView();
			InitUi();
		}
		public void InitUi()
		{
			var uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			// Reset rewinds the component list so that each CurrentObject call takes the next
			// stored entry; the assignment order below must match the stored order.
			uiRuntimeComponents.Reset();
			m_oK_UISoundButton = uiRuntimeComponents.CurrentObject() as UISoundButton;
			m_itemPre_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
			m_rewardPanel_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
			m_btn_close_Button = uiRuntimeComponents.CurrentObject() as Button;
		}
		#endregion
		#region On Show
		protected override void Awake()
		{
			base.Awake();
			RegisterBtnClickEvent();
			InitView();
		}
		public void RegisterEventHandler()
		{
		}
		public void UnRegisterEventHandler()
		{
		}
		#endregion
		#region On Hide
		protected override void OnEnable()
		{
			base.OnEnable();
			RegisterEventHandler();
			SetView();
		}
		protected override void OnDisable()
		{
			base.OnDisable();
			UnRegisterEventHandler();
		}
		#endregion
		#region On Destroy
		private void RegisterBtnClickEvent()
		{
			// Listeners are cleared first so that wiring again does not stack duplicate handlers;
			// the only difference between the buttons is that close also plays the negative click
			// voice.
			m_oK_UISoundButton.RemoveAllListeners();
			m_oK_UISoundButton.AddListener(() =>
			{
				MonoSingleton<GuideMgr>.Instance.SendMsgGetReward(MonoSingleton<GuideManager>.Instance.curModeStr);
			}, true, true);
			m_btn_close_Button.onClick.RemoveAllListeners();
			m_btn_close_Button.onClick.AddListener(() =>
			{
				SoundMgr.Instance.PlayVoice("btn_click_negative");
				MonoSingleton<GuideMgr>.Instance.SendMsgGetReward(MonoSingleton<GuideManager>.Instance.curModeStr);
			});
		}
		public void InitView()
		{
			// The template stays inactive, so it never shows as a row itself.
			m_itemPre_GameObject.SetActiveEx(false);
		}
		public void SetView()
		{
			this.finishResult = MonoSingleton<GuideMgr>.Instance.finishResult;
			// The loop walks backwards and skips the template because it sits under the same panel
			// and is still needed for cloning.
			for (int i = m_rewardPanel_GameObject.transform.childCount - 1; i >= 0; i--)
			{
				Transform child = m_rewardPanel_GameObject.transform.GetChild(i);
				if (child != m_itemPre_GameObject.transform)
				{
					GameObject.Destroy(child.gameObject);
				}
			}
			for (int i = 0; i < this.finishResult.rewards.Count; i++)
			{
				CommonReward item = this.finishResult.rewards[i];
				// Clones from a previous enable are removed above, so each enable shows one
				// set of rows; with zero rewards the panel stays
				// empty.
				var rewardItem = GameObject.Instantiate(m_itemPre_GameObject.transform, m_rewardPanel_GameObject.transform);
				rewardItem.Find("txt_count").GetComponent<Text>().text = "x"+GameCommon.ConvertLongNum2DisplayStrStore(item.count);
                // Clones copy the template's inactive state, so each one must be switched on.
                rewardItem.gameObject.SetActiveEx(true);
			}
		}
		#endregion
	}
}
