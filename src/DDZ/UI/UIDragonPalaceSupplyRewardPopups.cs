/*
 * Shows a reward popup that lists the items just obtained and, while tigerInfoResult.unlockState
 * is 0, a second row of locked items with a button that calls BuyGoldTiger. Awake plays the reward
 * voice and hooks every listed button to OnButtonClick. InitUi binds the panel parts from
 * UIRuntimeComponents. Callers then fill the rows with SetDataDragon. SetDataDragon also builds
 * oneClickWearInfoList, which the wear button later hands to DecorationMgr.OneClickWear. Every
 * button closes the window after its action.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace DDZ.UI
{
	public class UIDragonPalaceSupplyRewardPopups : UIBaseView
	{
		public override void initView()
		{
			base.initView ();
			InitUi ();
		}

		public void InitUi()
		{
			UIRuntimeComponents allComponents = gameObject.GetComponent<UIRuntimeComponents> ();
			allComponents.Reset ();

			// After Reset, CurrentObject returns components in the prefab's stored order, so these
			// eight reads must keep that order; any mismatch makes the as-casts yield null.
			m_lockPanel_GameObject = allComponents.CurrentObject () as GameObject;
			m_itemList_lock_RectTransform = allComponents.CurrentObject () as RectTransform;
			m_itemList_get_RectTransform = allComponents.CurrentObject () as RectTransform;
			m_item_GameObject = allComponents.CurrentObject () as GameObject;
			m_descTxt_Text = allComponents.CurrentObject () as UnityEngine.UI.Text;
			m_unLockBtn_GameObject = allComponents.CurrentObject () as GameObject;
			m_wearBtn_GameObject = allComponents.CurrentObject () as GameObject;
			m_unLockDragonBtn_GameObject = allComponents.CurrentObject () as GameObject;
		}
		public GameObject m_lockPanel_GameObject;
		public RectTransform m_itemList_lock_RectTransform;
		public RectTransform m_itemList_get_RectTransform;
		public GameObject m_item_GameObject;
		public UnityEngine.UI.Text m_descTxt_Text;
		public GameObject m_unLockBtn_GameObject;
		public GameObject m_wearBtn_GameObject;
		public GameObject m_unLockDragonBtn_GameObject;

		private enum MButtonEventID
		{
			_closeBtn = 1,
			_okBtn = 2,
			_wearBtn = 3,
			_unLockBtn = 4,
			_unLockDragonBtn = 5,
		}
		private enum RewardType
		{
			NONE = 0,
			NEWPLAYER = 1,
			DRAGON = 2,
		}

		private RewardType rewardType;
		private List<MButton> ButtonList = new List<MButton>();
		private void RegisterButton()
		{
			UIRuntimeComponents allComponents = gameObject.GetComponent<UIRuntimeComponents> ();
			ButtonList = allComponents.ButtonList;
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton mbutton = ButtonList [i];
				AddButtonListener (mbutton);
			}
		}
		private void UnRegisterButton()
		{
			// Iterates backwards because RemoveButtonListener removes the current entry from
			// ButtonList, which would shift later indices in a forward loop.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton mbutton = ButtonList [i];
				RemoveButtonListener (mbutton);
			}
			ButtonList.Clear ();
			ButtonList.TrimExcess ();
			ButtonList = null;
		}


		// 方法：添加监听
		public void AddButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				// Contains prevents duplicates when RegisterButton passes in buttons that
				// ButtonList already holds.
				if (!ButtonList.Contains (mButton)) {
					ButtonList.Add (mButton);
				}
				mButton.RemoveAllListeners ();
				mButton.AddListener (OnButtonClick);
			}
		}
		// 方法：移除监听
		public void RemoveButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				mButton.onClick.RemoveAllListeners ();
				ButtonList.Remove (mButton);
			}
		}
		protected override void Awake ()
		{
			base.Awake ();
			InitView ();
			RegisterEventHandler ();
			RegisterButton ();
		}
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			UnRegisterEventHandler ();
			UnRegisterButton ();
		}

		public void InitView()
		{
			SoundMgr.Instance.PlayVoice ("common_reward_interface");
		}

		public void RegisterEventHandler()
		{
		}

		public void UnRegisterEventHandler()
		{
		}

		public override void OnButtonClick(MButton mButton)
		{
			if (mButton == null)
				return;
			base.OnButtonClick (mButton);
			if (mButton.HasBeenClicked ())
				return;

			var eventId = mButton.eventID;
			if (eventId == (int)MButtonEventID._closeBtn) {
				CloseView ();
			} else if (eventId == (int)MButtonEventID._okBtn) {
				CloseView ();
			} else if (eventId == (int)MButtonEventID._wearBtn) {
				// Uses the list filled by SetDataDragon; if SetDataDragon was never called, the
				// list is empty.
				Singleton<DecorationMgr>.Instance.OneClickWear (oneClickWearInfoList);
				CloseView ();
			} else if (eventId == (int)MButtonEventID._unLockBtn) {
				// The tips window is set up inside the callback passed to OpenWindow, which calls
				// its SetDataDragon; this popup then closes.
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICityTreasuresBuyTips> (delegate(UIBaseView baseView) {
					UICityTreasuresBuyTips buyTips = baseView as UICityTreasuresBuyTips;
					if (buyTips != null) {
						buyTips.SetDataDragon ();
					}
				});
				CloseView ();
			} else if (eventId == (int)MButtonEventID._unLockDragonBtn) {
                Singleton<DragonPalaceMgr>.Instance.BuyGoldTiger();
                CloseView ();
			}
		}

		private List<DecorationItemInfo> oneClickWearInfoList = new List<DecorationItemInfo>();
		/// <summary>
		/// Each entry of list becomes a clone of m_item_GameObject in the obtained row, and its
		/// itemId is offered to AddOneClickWearList. Clearing oneClickWearInfoList first keeps
		/// repeated calls from stacking wear entries. The unlock button is always hidden. The
		/// locked row, description and buy button appear only while unlockState is 0; otherwise the
		/// lock panel is hidden.
		/// </summary>
		public void SetDataDragon(List<DragonPalaceSupplyPopupsInfo> list)
		{
			rewardType = RewardType.DRAGON;
			oneClickWearInfoList.Clear ();

			bool isRoleItem = false;
			for (int i = 0,imax = list.Count; i < imax; i++) {
				GameObject item = GameObject.Instantiate (m_item_GameObject);
				// SetParent keeps world position by default, so local scale and position are reset
				// right after to sit the clone at the parent's origin.
				item.transform.SetParent (m_itemList_get_RectTransform);
				item.transform.localScale = Vector3.one;
				item.transform.localPosition = Vector3.zero;
				showItemInfo (item.transform, list [i]);
				item.SetActive (true);

				// isRoleItem is overwritten on each pass, so after the loop it reflects only the
				// last entry; an empty list leaves it false and also leaves the wear list empty,
				// which hides the wear button.
				isRoleItem = Singleton<DecorationMgr>.Instance.IsRoleItem(list[i].itemId);
				Singleton<DecorationMgr>.Instance.AddOneClickWearList (oneClickWearInfoList, list [i].itemId);
			}

            if (isRoleItem) {
                m_wearBtn_GameObject.SetActiveEx(false);
			} else {
                // Example: three non-role items, of which AddOneClickWearList added two, give
                // Count 2, so the wear button shows; if it added none, the button is hidden.
                bool showWear = oneClickWearInfoList.Count > 0;
                m_wearBtn_GameObject.SetActive(showWear);
			}

			m_unLockBtn_GameObject.SetActive (false);
			if (Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.unlockState == 0) {
                //未购买黄金虎符那么黄金虎符的奖励显示未看到
				DragonPalaceSupplyRewardPackageResult result = Singleton<DragonPalaceMgr>.Instance.tigerInfoResult;
                // Entries returned for the range 0 to result.level are cloned into the lock row
                // with bgIndex 2.
                DragonPalaceSupplyPopupsInfo[] lockArray = Singleton<DragonPalaceMgr>.Instance.GetPopupsBetweenCost(0, result.level);
                for (int i = 0, imax = lockArray.Length; i < imax; i++)
                {
                    GameObject item = GameObject.Instantiate(m_item_GameObject);
                    item.transform.SetParent(m_itemList_lock_RectTransform);
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = Vector3.zero;
                    showItemInfo(item.transform, lockArray[i], 2);
                    item.SetActive(true);
                }

                m_descTxt_Text.text = "现在解锁黄金虎符，可额外领取";
                m_unLockDragonBtn_GameObject.SetActive(true);
			} else {
				m_lockPanel_GameObject.SetActive (false);
                m_unLockDragonBtn_GameObject.SetActive(false);
			}
		}

		private void showItemInfo(Transform item, DragonPalaceSupplyPopupsInfo info, int bgIndex = 1)
		{
			// Reads icon, count, description and two backgrounds in stored order. Only bg2 is
			// shown; it gets the quality background for this item and count.
			UIRuntimeComponents allComponents = item.GetComponent<UIRuntimeComponents> ();
			allComponents.Reset ();
			URLRawImage icon = allComponents.CurrentObject () as URLRawImage;
			UnityEngine.UI.Text count = allComponents.CurrentObject () as UnityEngine.UI.Text;
			UnityEngine.UI.Text desc = allComponents.CurrentObject () as UnityEngine.UI.Text;
			GameObject bg1 = allComponents.CurrentObject () as GameObject;
			GameObject bg2 = allComponents.CurrentObject () as GameObject;
			bg1.SetActive (false);
            bg2.SetActive(true);

			GameCommon.LoadItemQualityBgByItemId (bg2.GetComponent<Image> (), info.itemId, info.count);
            GameCommon.SetItemCountByItemId(count, info.itemId, info.count);
			icon.ImgUrl = info.pic;
			desc.text = info.desc;
		}
		private void CloseView()
		{
			// Unlike the start window's CloseView, this one sends no EventCenter event.
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDragonPalaceSupplyRewardPopups>();
		}
	}
}
