/*
 * Shows a draw result spread over two slot containers, filling m_top_RectTransform first and
 * continuing into m_bottom_RectTransform. Awake binds the prefab's buttons to OnButtonClick and
 * OnDestroy releases them. InitUi takes the control fields from UIRuntimeComponents in the fixed
 * order that component stores them. Opening the window with DDZ_JiJiaMangHeData sets the
 * description, count and currency texts before rendering the rewards. Later data arrives through
 * UpdateView, which re-renders only the slots. Event 1100 and the coin-update event both refresh
 * the diamond and draw-coin amounts. Buttons open the store or purchase window, hand the rewards
 * to the popup and close, or request another draw.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI{
    public class DDZ_JiJiaMangHe_shilianchou : UIBaseView
    {
		/// <summary>
		/// 窗体控件
		/// </summary>
		public RectTransform m_top_RectTransform;
		public RectTransform m_bottom_RectTransform;
		public GameObject m_topCoins_GameObject;
		public Text m_txtDiamond_Text;
		public Text m_txt_chouJiangBi_Text;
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
            /// OnButtonClick compares these numbers with each MButton's eventID, so the prefab's
            /// button IDs must use the same values.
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
			// The lines must follow the order of entries in UIRuntimeComponents. Each
			// CurrentObject call after Reset moves on to the next one, and a type mismatch yields
			// null.
			m_top_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
			m_bottom_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
			m_topCoins_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
			m_txtDiamond_Text = uiRuntimeComponents.CurrentObject() as Text;
			m_txt_chouJiangBi_Text = uiRuntimeComponents.CurrentObject() as Text;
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
			// The field now aliases the component's list, so clearing it later also clears the
			// component's copy.
			ButtonList = uiRuntimeComponents.ButtonList;
			
			// Every button is already in the list, so AddButtonListener only rebinds the handler
			// and appends nothing.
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
			// Walking from the end is needed because each RemoveButtonListener call shrinks this
			// list.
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
				// Dropping existing listeners before adding means repeated calls never stack
				// duplicate handlers.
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
			// Binding happens once per instance here, paired with UnRegisterButton in OnDestroy.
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
		/// 注册OnEnable事件
		/// </summary>
		protected override void OnEnable()
		{
			base.OnEnable();
		}
		
		/// <summary>
		/// 注册OnDisable事件（如果OnEnable中有绑定的话必须加上，因为UIBaseView.OnDisable移除了UI物体，物体反向激活启用后，GetComponent可能获取不到组件）
		/// </summary>
		protected override void OnDisable()
		{
			base.OnDisable();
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
	        // Registered on the same handler as the coin-update event. The diamond button fires
	        // 1100 after opening the store, so this view refreshes too.
	        EventCenter.Instance.Register(1100, UpdateUserDataInfo);
			EventCenter.Instance.Register(UIEventType.UI_JIJIACHOUJIANG_HUODONGBI_UPDATE, UpdateUserDataInfo);
		}
        public override void OnRemoveListener()
        {
	        EventCenter.Instance.Unregister(1100, UpdateUserDataInfo);
			EventCenter.Instance.Unregister(UIEventType.UI_JIJIACHOUJIANG_HUODONGBI_UPDATE, UpdateUserDataInfo);
		}
		
		public void UpdateUserDataInfo()//更新界面数据
		{
			// The amounts are pulled from UserData and JiJiaChouJiangMgr at each call, never
			// cached in this view.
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
			// A null or differently typed data object becomes null, and InitView then leaves the
			// window untouched.
			showData = viewData as DDZ_JiJiaMangHeData;
			InitView();
        }
		public void InitView()
		{
			// The window is filled only when at least one reward is present.
			if(showData == null || showData.rewards == null || showData.rewards.Count < 1)
				return;
			// With a count of 10 the description reads 探宝10次 and the count text reads 10.
			m_TextDes_Text.text = string.Format("探宝{0}次", showData.count);
			m_TextCount_Text.text = string.Format("{0}", showData.count);
			UpdateUserDataInfo();
			UpdateReward();
		}

		/// <summary>
		/// Only the slots are refreshed. The description and count texts stay as set by InitView.
		/// </summary>
		public void UpdateView(DDZ_JiJiaMangHeData _showData)
		{
			showData = _showData;
			UpdateReward();
		}
		
		public void UpdateReward()
		{
			// Indices are split across the two containers: with 5 slots in each, rewards 0–4 go to
			// the top at the same index, and rewards 5–9 go to bottom children 0–4 (i minus the
			// top count). Slots past the reward count keep their old content.
			for(int i = 0; i < showData.rewards.Count; i++)
			{
				UIRuntimeComponents item = null;
				GameObject itemObj = null;
				if(i < m_top_RectTransform.childCount)
				{
					itemObj = m_top_RectTransform.GetChild(i).gameObject;
				}
				else if(i < m_bottom_RectTransform.childCount + m_top_RectTransform.childCount)
				{
					itemObj = m_bottom_RectTransform.GetChild(i-m_top_RectTransform.childCount).gameObject;
				}
				itemObj.SetActiveEx(false);
				itemObj.SetActiveEx(true);
				// A slot without UIRuntimeComponents is activated but left unfilled.
				item = itemObj.GetComponent<UIRuntimeComponents>();
				if(item != null)
				{
					JiJiaRewards rewardData = showData.rewards[i];
					item.Reset();
					// The slot's components are read in order: background, icon, count text, name
					// text, critical marker.
					Image bgImg = item.CurrentObject() as Image;
					Image rewardImg = item.CurrentObject() as Image;
					Text m_txt_count = item.CurrentObject() as Text;
					Text m_txt_name = item.CurrentObject() as Text;
					GameObject m_flag_go = item.CurrentObject() as GameObject;
					string itemCode;
					// When the item id has no config entry, the name and icon keep the previous
					// contents of the reused slot.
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
					// The marker is visible only for critical rewards and is hidden otherwise.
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
			// Clicks on a button that reports HasBeenClicked are discarded before the switch.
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
						// The purchase window opens only when the manager has product data,
						// starting at quantity 1.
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
						// Rewards are handed to the popup only if any have accumulated; its
						// callback clears the manager's list and closes the popup. This window
						// closes at once regardless.
						if(JiJiaChouJiangMgr.Instance.allRewardList.Count > 0)
                        {
	                        UIRewardPopupsMgr.Instance.OpenWindowNormal(JiJiaChouJiangMgr.Instance.allRewardList, () =>
	                        {
		                        JiJiaChouJiangMgr.Instance.allRewardList.Clear();
		                        UIRewardPopupsMgr.Instance.CloseWindowNormal();
	                        }, "确定", null, "", null, null);
                        }
                        DDZUIMgr.Instance.CloseWindow<DDZ_JiJiaMangHe_shilianchou>();
					break;
				}
				// 再探
				case (int)MButtonEventID.btn__tanbao:
				{
					// The request uses the count of the draw now shown, together with the
					// manager's roleItemId.
					JiJiaChouJiangMgr.Instance.SendReqTanBao(showData.count, JiJiaChouJiangMgr.Instance.MainData.roleItemId);
					break;
				}
			}
		}
	}
}
