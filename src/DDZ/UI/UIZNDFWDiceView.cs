// 周年大福翁选色子
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
	/// <summary>
	/// Shows one entry per child of m_items_RectTransform for the grids ahead of the player and
	/// sends the chosen step count, 1 to 6, as a controlled-dice use.
	/// </summary>
	public class UIZNDFWDiceView : UIAniBaseView
	{
		private enum MButtonEventID
		{
			/// <summary>
			/// Matched against mButton.eventID in OnButtonClick.
			/// </summary>
			btn_ok = 1,   // 组件ID(Generate UI By Tools),不要删除该行!!!
		}

		private List<MButton> ButtonList = new List<MButton>();

		public RectTransform m_items_RectTransform;   // 组件变量生成类型: RectTransform,如需修改,可直接修改此处;


		public override void initView()
		{
			base.initView();
			//自动生成类型:InitUi---StartInitUi...请勿删除本行
			InitUi();
			//自动生成类型:InitUi---EndInitUi...请勿删除本行
		}

		//自动生成类型:InitUi...请勿删除本行
		public void InitUi()
		{
			UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			//添加组件RectTransform的m_items_RectTransform成员
			uiRuntimeComponents.Reset();
			// The view has only one bound component; Reset makes CurrentObject return it.
			m_items_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
		}

		private void RegisterButton()
		{
			UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			ButtonList = uiRuntimeComponents.ButtonList;
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton tempButton = ButtonList[i];
				AddButtonListener(tempButton);
			}
		}

		private void UnRegisterButton()
		{
			// Iterates backwards because each RemoveButtonListener call removes the entry from
			// ButtonList.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton tempButton = ButtonList[i];
				RemoveButtonListener(tempButton);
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
				// Clearing before adding keeps a single OnButtonClick handler per button.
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

		//自动生成类型:InitData...请勿删除本行
		protected override void Awake()
		{
			// InitView reads the role position and map data from ZhouNianDaFuWengMgr, so these
			// must be current when the view is created.
			base.Awake();

			//自动生成类型:InitData---StartInitData...请勿删除本行
			//自动生成类型:InitData---EndInitData...请勿删除本行

			InitView();

			RegisterButton();
			RegisterEventHandler();
		}

		//自动生成类型:InitEvent...请勿删除本行
		public void RegisterEventHandler()
		{
			// Lets other code close this view through the CloseZNDFWDiceView event; OnDestroy
			// removes the handler.
			EventCenter.Instance.Register(EventEnum.CloseZNDFWDiceView, CloseView);
		}

		public void UnRegisterEventHandler()
		{
			EventCenter.Instance.Unregister(EventEnum.CloseZNDFWDiceView, CloseView);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			//自动生成类型:FullScreen_SetView.StartCode---StartOnEnableFun...请勿删除本行
			//自动生成类型:FullScreen_SetView.EndCode---EndOnEnableFun...请勿删除本行
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			//自动生成类型:FullScreen_UnRegisterEventHandler.StartCode---StartOnDisableFun...请勿删除本行
			//自动生成类型:FullScreen_UnRegisterEventHandler.EndCode---EndOnDisableFun...请勿删除本行
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			//自动生成类型:FullScreen_UnRegisterEventHandler.StartCode---StartOnDestroyFun...请勿删除本行
			//自动生成类型:FullScreen_UnRegisterEventHandler.EndCode---EndOnDestroyFun...请勿删除本行
			UnRegisterButton();
			UnRegisterEventHandler();
		}

		//自动生成类型:CreateOnBaseViewPublicFun.StartCode---StartOnBaseViewPublicFun...请勿删除本行
		public override void OnAddListener()
		{
			//自动生成类型:AddListenerLua.StartCode---StartOnAddListener...请勿删除本行
			//自动生成类型:AddListenerLua.EndCode---EndOnAddListener...请勿删除本行
		}

		public override void OnRemoveListener()
		{
			//自动生成类型:RemoveListenerLua.StartCode---StartOnRemoveListener...请勿删除本行
			//自动生成类型:RemoveListenerLua.EndCode---EndOnRemoveListener...请勿删除本行
		}

		//自动生成类型:BaseViewPublicFun...请勿删除本行
		//自动生成类型:CreateOnBaseViewPublicFun.EndCode---EndOnBaseViewPublicFun...请勿删除本行

		#region 自定义public方法

		public void InitView()
		{
			// The first entry is preselected each time the view is built.
			curSelectIndex = 0;
			for (int i = 0; i < m_items_RectTransform.childCount; i++)
			{
				Transform item = m_items_RectTransform.GetChild(i);
				InitItem(item, i);
			}
		}

		public void SetView()
		{

		}

		#endregion 自定义public方法

		//自动生成类型:NonCommBtnCallbackFun.StartCode---StartNonCommBtnCallbackFun...请勿删除本行
		private int curSelectIndex = 0;
		//自动生成类型:NonCommBtnCallbackFun.EndCode---EndNonCommBtnCallbackFun...请勿删除本行

		public override void OnButtonClick(MButton mButton)
		{
			if (mButton == null)
			{
				return;
			}
			if (mButton.HasBeenClicked())
			{
				return;
			}
			switch (mButton.eventID)
			{
				//自动生成类型:EventIDCallBack.StartCode---StartEventIDLua...请勿删除本行
				case 1://btn_ok
					GameCommon.ColorDebug("devuser say 确定选择", null);
					int choice = 1;

					// The selection index maps to steps 1–6 (index 3 sends 4); any index outside
					// 0..5 falls back to 1.
					if (curSelectIndex >= 0 && curSelectIndex < 6)
					{
						choice = curSelectIndex + 1;
					}
					// Sends the current map type, "ctrlDice", a count of 1 and the chosen step
					// count, then closes the view.
					ZhouNianDaFuWengMgr.Instance.SendUseDiceInfo(ZhouNianDaFuWengMgr.Instance.curMapType, "ctrlDice", 1, choice);
					CloseView();
					break;
					//自动生成类型:EventIDCallBack.EndCode---EndEventIDLua...请勿删除本行
			}
		}

		#region 自定义逻辑方法
		private void InitItem(Transform item, int index)
		{
			// Binds the entry's objects in the prefab's order, from the two backgrounds to the
			// button, so the sequence below must match that order.
			UIRuntimeComponents uiRuntimeComponents = item.GetComponent<UIRuntimeComponents>();
			uiRuntimeComponents.Reset();
			GameObject bg_req = uiRuntimeComponents.CurrentObject() as GameObject;
			GameObject bg_select = uiRuntimeComponents.CurrentObject() as GameObject;
			GameObject pointItem = uiRuntimeComponents.CurrentObject() as GameObject;
			GameObject goldItem = uiRuntimeComponents.CurrentObject() as GameObject;
			GameObject positiveGoldItem = uiRuntimeComponents.CurrentObject() as GameObject;
			GameObject negativeGoldItem = uiRuntimeComponents.CurrentObject() as GameObject;
			GameObject chanceItem = uiRuntimeComponents.CurrentObject() as GameObject;
			GameObject jokerValueItem = uiRuntimeComponents.CurrentObject() as GameObject;
			GameObject bombItem = uiRuntimeComponents.CurrentObject() as GameObject;
			GameObject jokerIconItem = uiRuntimeComponents.CurrentObject() as GameObject;
			GameObject diamondItem = uiRuntimeComponents.CurrentObject() as GameObject;
			UISoundButton btn_item = uiRuntimeComponents.CurrentObject() as UISoundButton;
			int curLoc = ZhouNianDaFuWengMgr.Instance.curRoleLoc;
			var mapInfo = ZhouNianDaFuWengMgr.Instance.zndfwMapInfoResult;
			// The position must leave six grids ahead: with blockCount 30, curLoc may be 0..23,
			// and 23 + 1 + 5 reaches grid 29. Otherwise the entry gets no content and no click
			// handler.
			if (mapInfo == null || curLoc < 0 || curLoc > ZhouNianDaFuWengMgr.Instance.blockCount - 1 - 6)
			{
				GameCommon.ColorDebug("devuser say 玩家位置不允许选择点数", null);
				return;
			}
			bg_req.SetActiveEx(true);
			// Only the preselected entry starts with its selection background shown.
			bg_select.SetActiveEx(index == curSelectIndex);
			// A tap stores this entry's index and shows the child named "bg_select" on this entry
			// only, hiding it on every other child.
			btn_item.AddListener(() => {
				curSelectIndex = index;
				for (int i = 0; i < m_items_RectTransform.childCount; i++)
				{
					GameObject tempObj = m_items_RectTransform.GetChild(i).Find("bg_select").gameObject;
					tempObj.SetActiveEx(i == index);
				}
			}, true, true);
			// Each entry previews the grid index + 1 steps ahead: with curLoc 10, entry 2 shows
			// grid 13.
			int typeIndex = curLoc + 1 + index;
			int gridType2 = mapInfo.gridTypeList[typeIndex];
			long gridValue2 = mapInfo.gridValueList[typeIndex];
			// Displayed amounts are scaled by the dice choice at curChoiceMultiIndex: a grid value
			// of 500 with a choice of 2 shows 1000.
			int choiceMulti = mapInfo.diceChoice[ZhouNianDaFuWengMgr.Instance.curChoiceMultiIndex];
			switch(gridType2)
			{
				// Each grid type turns on its own icon object; any type not listed shows only the
				// request background.
				case 2:
					//计分
					pointItem.SetActiveEx(true);
					pointItem.transform.Find("count").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStrNew(gridValue2 * choiceMulti);
					break;
				case 3:
					//金币
					goldItem.SetActiveEx(true);
					goldItem.transform.Find("count").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStrNew(gridValue2 * choiceMulti);
					break;
				case 4:
					//机会
					chanceItem.SetActiveEx(true);
					break;
				case 5:
					//正负金币
					positiveGoldItem.SetActiveEx(gridValue2 > 0);
					negativeGoldItem.SetActiveEx(gridValue2 < 0);
					break;
				case 6:
					//大小王计分
					jokerValueItem.SetActiveEx(true);
					break;
				case 7:
					//炸弹
					bombItem.SetActiveEx(true);
					break;
				// Types 8 and 9 share the same icon.
				case 8:
				case 9:
					//大王
					jokerIconItem.SetActiveEx(true);
					break;
				case 10:
					//宝石
					diamondItem.SetActiveEx(ZhouNianDaFuWengMgr.Instance.curMapType == "normal");
					diamondItem.transform.Find("count").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStrNew(gridValue2 * choiceMulti);
					break;
					
			}	
		}


		#endregion 自定义逻辑方法

		//自动生成类型:CreateBody.StartCode---StartBody...请勿删除本行

		#region 自动生成触发回调
		private void CloseView()
		{
			if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIZNDFWDiceView>())
			{
				MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZNDFWDiceView>();
			}
		}
		#endregion 自动生成触发回调
		//自动生成类型:CreateBody.EndCode---EndBody...请勿删除本行
	}
}
