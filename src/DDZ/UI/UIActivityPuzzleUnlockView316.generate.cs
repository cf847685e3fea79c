/*
 * Shows the cost and the reward lists for unlocking a puzzle activity, and lets the player pay
 * with diamonds or open the diamond store. Each time the window is enabled, UpdateUnlockInfo
 * rebuilds the reward rows from ActivityPuzzleMgr's puzzleUnlockInfo by cloning two template
 * nodes. Buttons taken from UIRuntimeComponents in Awake are all routed to OnButtonClick and told
 * apart by event ID. Event center subscriptions refresh the diamond text, and after a store
 * payment succeeds they send the unlock request unless the in-game store window is still active.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using QFramework;

namespace DDZ.UI
{
	public class UIActivityPuzzleUnlockView316 : UIBaseView
	{
		/// <summary>
		/// OnButtonClick compares each button's eventID with these values, so a button's eventID
		/// must equal one of these numbers.
		/// </summary>
		private enum MButtonEventID
		{
			btnClose = 1, 		// btnClose
			btnBuy = 2, 		// btnBuy
			btn_diamond = 3, 		// diamond
		}

		public UnityEngine.UI.Image m_icon_Image;
		public UnityEngine.UI.Text m_num_Text;
		public UnityEngine.GameObject m_rewards_GameObject;
		public UnityEngine.GameObject m_itemNode_GameObject;
		public UnityEngine.GameObject m_rewards2_GameObject;
		public UnityEngine.GameObject m_itemNode2_GameObject;
		public UnityEngine.UI.Text m_txtDiamond_Text;
		public override void initView()
		{
			base.initView();
			InitUi();
		}

		public void InitUi()
		{
			var uiRCom = this.gameObject.GetComponent<UIRuntimeComponents>();
			uiRCom.Reset();
			// Each field comes from a separate CurrentObject call after Reset, in the numbered
			// order shown. If an object has the wrong type, the as cast yields null rather than
			// throwing.
			m_icon_Image = uiRCom.CurrentObject() as UnityEngine.UI.Image;                                              //1 icon_Image
			m_num_Text = uiRCom.CurrentObject() as UnityEngine.UI.Text;                                                 //2 num_Text
			m_rewards_GameObject = uiRCom.CurrentObject() as UnityEngine.GameObject;                                    //3 rewards_GameObject
			m_itemNode_GameObject = uiRCom.CurrentObject() as UnityEngine.GameObject;                                   //4 itemNode_GameObject
			m_rewards2_GameObject = uiRCom.CurrentObject() as UnityEngine.GameObject;                                   //5 rewards2_GameObject
			m_itemNode2_GameObject = uiRCom.CurrentObject() as UnityEngine.GameObject;                                  //6 itemNode2_GameObject
			m_txtDiamond_Text = uiRCom.CurrentObject() as UnityEngine.UI.Text;                                          //7 txtDiamond_Text
		}
		
		/// <summary>
		/// RegisterButton replaces this with the component's own list, so the Contains, Add and
		/// Remove calls below act on that shared list.
		/// </summary>
		private List<MButton> ButtonList = new List<MButton>();
		private void RegisterButton()
		{
			var uiRCom = this.gameObject.GetComponent<UIRuntimeComponents>();
			ButtonList = uiRCom.ButtonList;
			for (var i = ButtonList.Count - 1; i >= 0; i--)
			{
				var mButton = ButtonList[i];
				AddButtonListener(mButton);
			}
		}
		private void UnRegisterButton()
		{
			// RemoveButtonListener removes entries from this same list, so counting down from the
			// end keeps the remaining indices valid.
			for (var i = ButtonList.Count - 1; i >= 0; i--)
			{
				var mButton = ButtonList[i];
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
				// Clearing listeners before adding one means a button that is registered twice
				// still calls OnButtonClick only once.
				mButton.RemoveAllListeners();
				mButton.AddListener(OnButtonClick);
			}
		}
		public void RemoveButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				// This clears every onClick handler on the button, including any added elsewhere,
				// and then drops the button from ButtonList.
				mButton.onClick.RemoveAllListeners();
				ButtonList.Remove(mButton);
			}
		}

		protected override void Awake()
		{
			base.Awake();
			RegisterButton();
		}
		
		protected override void OnEnable()
        {
	        base.OnEnable();
	        UpdateUnlockInfo();
        }
		
		protected override void OnDisable()
		{
			base.OnDisable();
		}
        
		protected override void OnDestroy()
		{
			base.OnDestroy();
			UnRegisterButton();
		}
		
		public override void OnAddListener()
		{
			// OnRemoveListener must unregister the same event keys with the same handlers so that
			// each subscription is undone.
			EventCenter.Instance.Register(1100, UpdateUserDataInfo);
			EventCenter.Instance.Register(UIEventType.UI_STORE_PAY_SUCCESS, OnPaySuccess);
		}
		
		public override void OnRemoveListener()
		{
			EventCenter.Instance.Unregister(1100, UpdateUserDataInfo);
			EventCenter.Instance.Unregister(UIEventType.UI_STORE_PAY_SUCCESS, OnPaySuccess);
		}

		#region private func
		/// <summary>
		/// Holds every cloned row from both reward lists so the next rebuild can destroy them. The
		/// template nodes are never added.
		/// </summary>
		private List<GameObject> m_rewardClones = new List<GameObject>();

		void UpdateUnlockInfo()
		{
			AcSignInUnlockInfo info = ActivityPuzzleMgr.Instance.puzzleUnlockInfo;
			foreach (GameObject clone in m_rewardClones)
			{
				Destroy(clone);
			}
			m_rewardClones.Clear();
			
			// set cost
			m_num_Text.text = info.price.count.ToString();
			
			// set reward item
			for (int i = 0; i < info.rewards.Count; i++)
			{
				// Items are cloned from the template node; clones from an earlier enable are
				// removed first, so reopening the window shows the reward list once.
				GameObject obj = Instantiate(m_itemNode_GameObject, m_rewards_GameObject.transform);
				m_rewardClones.Add(obj);
				obj.SetActiveEx(true);
				UnlockRewardItem rewardItem = new UnlockRewardItem(obj);
				// i!=0 shows the gift marker on every row except the first. For example, with
				// three rewards, rows 1 and 2 show it.
				rewardItem.SetData(info.rewards[i].itemId, info.rewards[i].count, i!=0);
			}
			
			// other reward item
			for (int i = 0; i < info.otherRewards.Count; i++)
			{
				GameObject rewardObj2 = Instantiate(m_itemNode2_GameObject, m_rewards2_GameObject.transform);
				m_rewardClones.Add(rewardObj2);
				rewardObj2.SetActiveEx(true);
				UnlockRewardItem rewardItem2 = new UnlockRewardItem(rewardObj2);
				// Other rewards never show the gift marker, but they also get a quality background
				// chosen from the item id and count.
				rewardItem2.SetData(info.otherRewards[i].itemId, info.otherRewards[i].count, false);
				rewardItem2.SetQualityBG(info.otherRewards[i].itemId, info.otherRewards[i].count);
			}
			
			UpdateUserDataInfo();
		}
		
		void UpdateUserDataInfo()
		{
			// Called at the end of each rebuild and again whenever event 1100 fires.
			m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
		}
		
		void OnPaySuccess()
		{
			// If the in-game store window is still active, the payment success is ignored here.
			// Otherwise the unlock is sent with the current price.
			if(!DDZUIMgr.Instance.GetWindowActive<UIStoreViewInGame>())
			{
				ActivityPuzzleMgr.Instance.SendAcSignInUnlockVo(ActivityPuzzleMgr.Instance.puzzleUnlockInfo.price);
			}
		}
		#endregion
		
		public override void OnButtonClick(MButton mButton)
		{
			base.OnButtonClick(mButton);
			// base.OnButtonClick has already run even when this guard returns early.
			if (mButton == null || mButton.HasBeenClicked())
				return;

			int eventId = mButton.eventID;
			switch (eventId)
			{
				case (int)MButtonEventID.btnClose:
					DDZUIMgr.Instance.CloseWindow<UIActivityPuzzleUnlockView316>(true, null);
					break;
				
				case (int)MButtonEventID.btnBuy:
					long diamondNum = UserData.Instance.diamond;
					long needDiamond = ActivityPuzzleMgr.Instance.puzzleUnlockInfo.price.count;
					// For example, with 50 diamonds and a price of 80, the store pay-method query
					// is sent with need 80 and have 50. With exactly 80 diamonds, the else branch
					// requests the unlock.
					if(diamondNum < needDiamond)
					{
						string productInfo = StoreMgr.Instance.GetExchangeProductInfoStr(null, null, null, needDiamond.ToString(), "", "", "1", "");
						StoreMgr.Instance.SendReqStoreQueryPayMethod(needDiamond, diamondNum, UserData.Instance.isFullPay, "shop", productInfo);
					}
					else
					{
						// 兑换拼图
						ActivityPuzzleMgr.Instance.SendAcSignInUnlockVo(ActivityPuzzleMgr.Instance.puzzleUnlockInfo.price);
					}
					break;
				
				case (int)MButtonEventID.btn_diamond:
					StoreMgr.Instance.ShowStoreViewInGameOutSide("diamond");
					break;
			}
		}
		/// <summary>
		/// Wraps one cloned row. The root supplies the background Image, and the children icon,
		/// num, gift and desc are found by name, so a row missing any of them throws in the
		/// constructor.
		/// </summary>
		public class UnlockRewardItem
		{
			Image bg;
			Image icon;
			Text num;
			GameObject gift;
			Text desc;
			public UnlockRewardItem(GameObject obj)
			{
				Transform trans = obj.transform;
				bg = trans.GetComponent<Image>();
				icon = trans.Find("icon").GetComponent<Image>();
				num = trans.Find("num").GetComponent<Text>();
				gift = trans.Find("gift").gameObject;
				desc = trans.Find("desc").GetComponent<Text>();
			}
			
			public void SetData(string itemId, long count, bool isGift)
			{
				BaseConfigItem item;
				if(Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out item, itemId))
				{
					if(item.TryGetString(out var path, "imagePath"))
					{
						// The sprite is set only when the asynchronous load completes, and
						// SetNativeSize then resizes the icon to that sprite. If the item has no
						// config entry, the icon and desc keep the template's values.
						ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
						{
							this.icon.sprite = obj as Sprite;
							this.icon.SetNativeSize();
						}, false, false);
					}
					if(item.TryGetString(out var nameStr, "name"))
					{
						this.desc.text = nameStr;
					}
				}
				// The ?? "" ensures the count text is never null.
				this.num.text = GameCommon.ConvertLongNum2DisplayStrStore(count) ?? "";
				this.gift.SetActiveEx(isGift);
			}

			public void SetQualityBG(string itemId, long count)
			{
				GameCommon.LoadItemQualityBgByItemId(bg, itemId, count);
			}
		}
	}
}	
