/*
 * Shows a large draw result as a scrolling grid, revealing one reward every 0.1 seconds from a
 * coroutine. InitUi takes the item template, scroll view, texts and button groups from
 * UIRuntimeComponents in stored order. Opening with DDZ_JiJiaMangHeData waits three seconds before
 * InitView fills the texts and starts InitRewards. InitRewards reuses existing content children
 * and instantiates the template when it runs out. It scrolls down as rows fill and keeps the
 * button and currency groups hidden until the last reward appears. UpdateView resets the scroll,
 * hides all children and restarts the reveal. Buttons are bound on Awake, and event 1100 and the
 * coin-update event refresh the currency texts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI{
    public class DDZ_JiJiaMangHe_wushilianchou : UIBaseView
    {
		/// <summary>
		/// 窗体控件
		/// </summary>
		public GameObject m_JiJiaChouJiangRewardItem_GameObject;
		public ScrollRect m_ScrollView_ScrollRect;
		public RectTransform m_ScrollContent_RectTransform;
		public Text m_TextDes_Text;
		public Text m_TextCount_Text;
		public GameObject m_btnGObj_GameObject;
		public GameObject m_topCoins_GameObject;
		public Text m_txtDiamond_Text;
		public Text m_txt_chouJiangBi_Text;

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
            /// The numbering here differs from the other two views: confirm is 1, retry 2, diamond
            /// 3, draw coin 4. This prefab's button eventIDs must follow it.
            /// </summary>
            btn_queding = 1,
            
            btn__tanbao = 2,
            
            btn_diamond = 3,
            
            btn_chouJiangBi = 4,
            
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
			// The assignment order must match UIRuntimeComponents. After Reset, each CurrentObject
			// call advances to the next entry, and a wrong type gives null.
			m_JiJiaChouJiangRewardItem_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
			m_ScrollView_ScrollRect = uiRuntimeComponents.CurrentObject() as ScrollRect;
			m_ScrollContent_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
			m_TextDes_Text = uiRuntimeComponents.CurrentObject() as Text;
			m_TextCount_Text = uiRuntimeComponents.CurrentObject() as Text;
			m_btnGObj_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
			m_topCoins_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
			m_txtDiamond_Text = uiRuntimeComponents.CurrentObject() as Text;
			m_txt_chouJiangBi_Text = uiRuntimeComponents.CurrentObject() as Text;
		}
		
		/// <summary>
		/// 绑定按钮UI事件
		/// </summary>
		private void RegisterButton()
		{
			UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			// This shares the component's list rather than copying it, so UnRegisterButton's Clear
			// also empties the component.
			ButtonList = uiRuntimeComponents.ButtonList;
			
			// The list already holds each button, so AddButtonListener only replaces listeners and
			// appends nothing.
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
			// Iteration is backward because RemoveButtonListener removes the current element from
			// this same list.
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
				// Removing all listeners first keeps exactly one OnButtonClick binding, however
				// often a button is added.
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
	        // Both events call the same refresh. The diamond button raises 1100 after opening the
	        // store.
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
			// The values come from the singletons at each call, so the texts match the managers at
			// the time of the event.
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
			// A cast to anything other than DDZ_JiJiaMangHeData gives null, and InitView then
			// returns without effect.
			showData = viewData as DDZ_JiJiaMangHeData;
			
			// Invoke finds the method by its name string, so renaming InitView makes this call
			// fail silently. The three-second delay passes before anything is shown.
			Invoke("InitView", 3f);
			
        }
		public void InitView()
		{
			// Missing or empty rewards leave the window blank and the coroutine unstarted.
			if(showData == null || showData.rewards == null || showData.rewards.Count < 1)
				return;
			// With a count of 50 this shows 探宝50次 and 50.
			m_TextDes_Text.text = string.Format("探宝{0}次", showData.count);
			m_TextCount_Text.text = string.Format("{0}", showData.count);
			UpdateUserDataInfo();
			StartCoroutine(InitRewards());
		}
		public void UpdateView(DDZ_JiJiaMangHeData _showData)
		{
			showData = _showData;
			// Setting the value to 1 moves the ScrollRect to the top. All existing items are then
			// hidden, so the reveal starts from an empty view.
			m_ScrollView_ScrollRect.verticalNormalizedPosition = 1;
			for(int i = 0; i < m_ScrollContent_RectTransform.childCount; i++)
			{
				m_ScrollContent_RectTransform.GetChild(i).gameObject.SetActiveEx(false);
			}
			StartCoroutine(InitRewards());
		}
		public IEnumerator InitRewards()
		{
			// Both groups stay hidden until the last reward has been revealed.
			m_btnGObj_GameObject.SetActiveEx(false);
			m_topCoins_GameObject.SetActiveEx(false);
			float countLine = 8f;
			// Division is done in floating point because countLine is a float. For example, 50
			// rewards gives ceil(6.25) = 7 rows of 8.
			int allLine = (int) System.Math.Ceiling((showData.rewards.Count/ countLine));
			int allCount = showData.rewards.Count;
			for(int i = 0; i < allCount; i++)
			{
				GameObject itemObj = null;
				// Existing children are reused by index; any reward beyond them gets a new copy of
				// the template parented to the content.
				if(i < m_ScrollContent_RectTransform.childCount)
				{
					itemObj = m_ScrollContent_RectTransform.GetChild(i).gameObject;
					itemObj.SetActiveEx(false);
					itemObj.SetActiveEx(true);
				}
				else
				{
					itemObj = GameObject.Instantiate(m_JiJiaChouJiangRewardItem_GameObject, m_ScrollContent_RectTransform);
				}
				// An item without UIRuntimeComponents gets no data, no scroll and no wait, so the
				// loop moves on immediately.
				var item = itemObj.GetComponent<UIRuntimeComponents>();
				if(item != null)
				{
					JiJiaRewards rewardData = showData.rewards[i];
					item.Reset();
					// The item's entries are read in order: background, icon, count text, name
					// text, critical marker.
					Image bgImg = item.CurrentObject() as Image;
					Image rewardImg = item.CurrentObject() as Image;
					Text m_txt_count = item.CurrentObject() as Text;
					Text m_txt_name = item.CurrentObject() as Text;
					GameObject m_flag_go = item.CurrentObject() as GameObject;
					string itemCode;
					// If a lookup fails, a reused item keeps its previous name or icon.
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
					if(i > 15)
					{
						var line = (int) System.Math.Ceiling((i * 1f / countLine)) + 4;
						var temp = 1f - (line * 1f / allLine);
						temp = temp < 0f ? 0f : temp;
						m_ScrollView_ScrollRect.verticalNormalizedPosition = temp;
					}
					// Each reward waits 0.1 seconds after it appears, so 50 rewards take about
					// five seconds in total.
					yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
					// The groups reappear only through this check, which runs only when the last
					// reward's item has UIRuntimeComponents.
					if(i == showData.rewards.Count-1)
					{
						m_btnGObj_GameObject.SetActiveEx(true);
						m_topCoins_GameObject.SetActiveEx(true);
					}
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
			// A button whose HasBeenClicked returns true is ignored.
			if (mButton.HasBeenClicked())
			{
				return;
			}
			switch (mButton.eventID)
			{
				
				case (int)MButtonEventID.btn_queding:
				{
						// The popup opens only if rewards have accumulated, and its callback
						// empties the manager's list and closes it. This window closes immediately
						// in every case.
						if(JiJiaChouJiangMgr.Instance.allRewardList.Count > 0)
                        {
	                        UIRewardPopupsMgr.Instance.OpenWindowNormal(JiJiaChouJiangMgr.Instance.allRewardList, () =>
	                        {
		                        JiJiaChouJiangMgr.Instance.allRewardList.Clear();
		                        UIRewardPopupsMgr.Instance.CloseWindowNormal();
	                        }, "确定", null, "", null, null);
                        }
                    DDZUIMgr.Instance.CloseWindow<DDZ_JiJiaMangHe_wushilianchou>();
					break;
				}
				// 再探
				case (int)MButtonEventID.btn__tanbao:
				{
						// The draw request repeats the count shown in this window, with the
						// manager's roleItemId.
						JiJiaChouJiangMgr.Instance.SendReqTanBao(showData.count, JiJiaChouJiangMgr.Instance.MainData.roleItemId);
					break;
				}
				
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
						// Nothing happens without product data. Otherwise the purchase window
						// opens with quantity 1.
						if (JiJiaChouJiangMgr.Instance.MainData != null && JiJiaChouJiangMgr.Instance.MainData.product != null)
						{
							UIFestivalZPBuyViewData buyData = new UIFestivalZPBuyViewData();
							buyData.initialVal = 1;
							buyData.product = JiJiaChouJiangMgr.Instance.MainData.product;
							DDZUIMgr.Instance.OpenWindow<JiJiaChouJiangGouMai>(null, buyData);
						}
					break;
				}
			}
		}
	}
}
