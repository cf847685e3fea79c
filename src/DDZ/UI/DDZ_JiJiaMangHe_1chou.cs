/*
 * Shows the rewards of a draw in a fixed row of slots under m_top_RectTransform, using the
 * DDZ_JiJiaMangHeData passed in when the window opens. Awake binds every prefab button to
 * OnButtonClick, and OnDestroy unbinds them. InitUi fills the control fields from
 * UIRuntimeComponents in a fixed order. UpdateUserDataInfo refreshes the diamond and draw-coin
 * texts on open and whenever event 1100 or the coin-update event arrives. The diamond button
 * raises event 1100 itself. Confirm hands the manager's accumulated rewards to the popup and
 * closes this window. The retry button asks the manager for another draw of the same count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI{
    public class DDZ_JiJiaMangHe_1chou : UIBaseView
    {
		/// <summary>
		/// 窗体控件
		/// </summary>
		public RectTransform m_top_RectTransform;
		public Text m_txt_chouJiangBi_Text;
		public Text m_txtDiamond_Text;
		public GameObject m_topCoins_GameObject;
		public GameObject m_btnGObj_GameObject;
		public Text m_TextDes_Text;
		public Text m_TextCount_Text;

		/// <summary>
		/// 按钮
		/// </summary>
		private List<MButton> ButtonList = new List<MButton>();

		/// <summary>
		/// 按钮事件ID
		/// </summary>
		private enum MButtonEventID
		{
			
            /// <summary>
            /// These values must match the eventID stored on each MButton in the prefab, because
            /// OnButtonClick switches on the integer.
            /// </summary>
            btn_diamond = 1,
            
            btn_chouJiangBi = 2,
            
            btn_queding = 3,
            
            btn__tanbao = 4,
            
		}

		/// <summary>
		/// 窗体初始化
		/// </summary>
		public override void initView()
		{
			base.initView();
			InitUi();
		}

		/// <summary>
		/// 查询控件、绑定按钮、注册事件
		/// </summary>
		public void InitUi()
		{
			UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			uiRuntimeComponents.Reset();
			// After Reset, each CurrentObject call yields the next stored entry. These assignments
			// must therefore keep the component list's order: a swapped line binds the wrong
			// object, or gets null from the as cast.
			m_top_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
			m_txt_chouJiangBi_Text = uiRuntimeComponents.CurrentObject() as Text;
			m_txtDiamond_Text = uiRuntimeComponents.CurrentObject() as Text;
			m_topCoins_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
			m_btnGObj_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
			m_TextDes_Text = uiRuntimeComponents.CurrentObject() as Text;
			m_TextCount_Text = uiRuntimeComponents.CurrentObject() as Text;
		}
		
		/// <summary>
		/// 绑定按钮UI事件
		/// </summary>
		private void RegisterButton()
		{
			UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			// This keeps a reference to the component's own list rather than a copy, so the Clear
			// in UnRegisterButton empties that list too.
			ButtonList = uiRuntimeComponents.ButtonList;
			
			// ButtonList already holds every entry here, so Contains in AddButtonListener is true
			// and nothing is appended while the loop runs.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton mButton = ButtonList[i];
				AddButtonListener(mButton);
			}
		}

		/// <summary>
		/// 取消绑定所有按钮
		/// </summary>
		private void UnRegisterButton()
		{
			// The loop runs backward because RemoveButtonListener deletes the current entry from
			// this same list. A forward loop would skip every other button.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton mButton = ButtonList[i];
				RemoveButtonListener(mButton);
			}
			ButtonList.Clear();
			ButtonList.TrimExcess();
		}
		
		/// <summary>
		/// 绑定事件
		/// </summary>
		public void AddButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				if (!ButtonList.Contains(mButton))
				{
					ButtonList.Add(mButton);
				}
				// Clearing first means a second registration of the same button still leaves
				// exactly one OnButtonClick handler.
				mButton.RemoveAllListeners();
				mButton.AddListener(OnButtonClick);
			}
		}

		/// <summary>
		/// 移除事件
		/// </summary>
		public void RemoveButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				mButton.onClick.RemoveAllListeners();
				ButtonList.Remove(mButton);
			}
		}
		
		/// <summary>
		/// 注册Awake事件
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			RegisterButton();
		}

		/// <summary>
		/// 绑定事件
		/// </summary>
		public void RegisterEventHandler()
		{
			
		}

		/// <summary>
		/// 解绑事件
		/// </summary>
		public void UnRegisterEventHandler()
		{
		}
	
		/// <summary>
		/// 注册Destroy事件
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();
			UnRegisterButton();
		}
		public override void OnAddListener()
        {
	        // Both events lead to the same refresh. The diamond button raises 1100 after opening
	        // the store window, which updates this view's text as well.
	        EventCenter.Instance.Register(1100, UpdateUserDataInfo);
			EventCenter.Instance.Register(UIEventType.UI_JIJIACHOUJIANG_HUODONGBI_UPDATE, UpdateUserDataInfo);
		}
        public override void OnRemoveListener()
        {
	        EventCenter.Instance.Unregister(1100, UpdateUserDataInfo);
			EventCenter.Instance.Unregister(UIEventType.UI_JIJIACHOUJIANG_HUODONGBI_UPDATE, UpdateUserDataInfo);
		}
		
        // 更新钻石、抽奖币
		public void UpdateUserDataInfo()//更新界面数据
		{
			// Both values are read from the singletons at call time, so the texts show whatever
			// the managers hold when the event fires.
			m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(UserData.Instance.diamond);
			m_txt_chouJiangBi_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(JiJiaChouJiangMgr.Instance.MainData.coinItemCount);
		}
		
		/// <summary>
		/// SHOW窗体
		/// </summary>
		private DDZ_JiJiaMangHeData showData;
		public override void InitViewByData( UIBaseViewData viewData )
        {
            base.InitViewByData(viewData);
			// Data of any other type casts to null, and InitView then returns without changing the
			// UI.
			showData = viewData as DDZ_JiJiaMangHeData;
			InitView();
        }

		public void InitView()
		{
			// Missing or empty reward data leaves the texts and slots as they were.
			if(showData == null || showData.rewards == null || showData.rewards.Count < 1)
				return;
			// For example, a count of 1 shows 探宝1次 in the description and 1 in the count text.
			m_TextDes_Text.text = string.Format("探宝{0}次", showData.count);
			m_TextCount_Text.text = string.Format("{0}", showData.count);
			UpdateUserDataInfo();
			UpdateReward();
		}

		/// <summary>
		/// Replaces the data and re-renders only the reward slots. The description, count and
		/// currency texts keep their earlier values.
		/// </summary>
		public void UpdateView(DDZ_JiJiaMangHeData _showData)
		{
			showData = _showData;
			UpdateReward();
		}
		
		public void UpdateReward()
		{
			// Rewards beyond the number of slots are dropped. Slots beyond the reward count keep
			// their previous content and state.
			for(int i = 0; i < showData.rewards.Count; i++)
			{
				if(i < m_top_RectTransform.childCount)
				{
					JiJiaRewards rewardData = showData.rewards[i];
					var itemObj = m_top_RectTransform.GetChild(i).gameObject;
					itemObj.SetActiveEx(false);
					itemObj.SetActiveEx(true);
					var item = itemObj.GetComponent<UIRuntimeComponents>();
					item.Reset();
					// Each slot's UIRuntimeComponents is read in order: background, icon, count
					// text, name text, critical flag.
					Image bgImg = item.CurrentObject() as Image;
					Image rewardImg = item.CurrentObject() as Image;
					Text m_txt_count = item.CurrentObject() as Text;
					Text m_txt_name = item.CurrentObject() as Text;
					GameObject m_flag_go = item.CurrentObject() as GameObject;
					string itemCode;
					// If a config lookup fails, the name or icon keeps whatever the reused slot
					// showed last.
					if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out itemCode, rewardData.itemId, "noUnitName"))
					{
						m_txt_name.text = itemCode;
					}
					string itemImagePath;
					if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out itemImagePath, rewardData.itemId, "imagePath"))
					{
						GameCommon.LoadImage(rewardImg, itemImagePath);
					}
					GameCommon.LoadItemQualityBgByItemId(bgImg, rewardData.itemId, rewardData.count);
					GameCommon.SetItemCountByItemId(m_txt_count, rewardData.itemId, rewardData.count);
					m_flag_go.SetActiveEx(rewardData.critical);
				}
			}
		}
		
        /// <summary>
		/// 按钮事件
		/// </summary>
		public void OnButtonClick(MButton mButton)
		{
			if (mButton == null)
			{
				return;
			}
			// A button that reports HasBeenClicked is ignored, so nothing in the switch runs.
			if (mButton.HasBeenClicked())
			{
				return;
			}
			switch (mButton.eventID)
			{
				
				case (int)MButtonEventID.btn_diamond:
				{
						DDZUIMgr.Instance.OpenWindow<UIStoreViewInGame>((UIBaseView view) =>
						{
							EventCenter.Instance.SendEvent(1100);
						}, null);
					break;
				}
				
				case (int)MButtonEventID.btn_chouJiangBi:
				{
						// Without product data the button does nothing. Otherwise the purchase
						// window opens with a starting quantity of 1.
						if (JiJiaChouJiangMgr.Instance.MainData != null && JiJiaChouJiangMgr.Instance.MainData.product != null)
						{
							UIFestivalZPBuyViewData buyData = new UIFestivalZPBuyViewData();
							buyData.initialVal = 1;
							buyData.product = JiJiaChouJiangMgr.Instance.MainData.product;
							DDZUIMgr.Instance.OpenWindow<JiJiaChouJiangGouMai>(null, buyData);
						}
					break;
				}
				
				case (int)MButtonEventID.btn_queding:
				{
						// The popup opens only when rewards have accumulated, and its confirm
						// callback clears the shared list. This window closes immediately either
						// way.
						if(JiJiaChouJiangMgr.Instance.allRewardList.Count > 0)
                        {
	                        UIRewardPopupsMgr.Instance.OpenWindowNormal(JiJiaChouJiangMgr.Instance.allRewardList, () =>
	                        {
		                        JiJiaChouJiangMgr.Instance.allRewardList.Clear();
		                        UIRewardPopupsMgr.Instance.CloseWindowNormal();
	                        }, "确定", null, "", null, null);
                        }
                        DDZUIMgr.Instance.CloseWindow<DDZ_JiJiaMangHe_1chou>();
					break;
				}
				// 再探
				case (int)MButtonEventID.btn__tanbao:
				{
					// The new request reuses the count this window displayed.
					JiJiaChouJiangMgr.Instance.SendReqTanBao(showData.count, JiJiaChouJiangMgr.Instance.MainData.roleItemId);
					break;
				}
			}
		}
	}
}
