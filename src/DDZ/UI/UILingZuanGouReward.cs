/*
 * Fills the reward popup and passes the optional rewards on to the selection window. InitView
 * plays the reward sound, shows the mail date and calls SetData. SetData lays out the received
 * items in one row and the optional rewards in a locked row, then stores the box id in _productId.
 * Pressing openBtn hands that id and LingZuanGouMgr's optional rewards to UILingZuanGouSelectView,
 * then closes this popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class UILingZuanGouReward : UIBaseView
    {
	    private List<MButton> ButtonList = new List<MButton>();
	    /// <summary>
	    /// Set at the end of SetData from the received list; it is 0 until then.
	    /// </summary>
	    private int _productId;

	    public void InitView()
	    {
		    SoundMgr.Instance.PlayVoice("common_reward_interface", null);
		    // rewards arrive by mail 15 days from now
		    var date = DateTimeOffset.FromUnixTimeSeconds(GameCommon.NowTimerSeconds() + 1296000L).LocalDateTime;
		    // Month and day both keep leading zeros; for example, month 5 and day 3 give
		    // "05月03日通过邮件".
		    m_TextDate_Text.text = date.ToString("MM") + "月" + date.ToString("dd") + "日通过邮件";
		    SetData(UIRewardPopupsMgr.Instance.rewardList);
	    }

	    public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // The base handler runs before the already-clicked check, so it sees every non-null
            // click.
            base.OnButtonClick(mButton);

            if(mButton.HasBeenClicked())
            {
                return;
            }

            switch (mButton.eventID)
            {
                case (int)MButtonEventID._closeBtn:
                    CloseView();
                    break;
                case (int)MButtonEventID.closeBtn:
                    CloseView();
                    break;
                case (int)MButtonEventID.openBtn:
                    // The selection window gets the same optionalRewards list reference and the
                    // box id that SetData computed.
                    SelectRewardsData data = new SelectRewardsData();
                    data.rewards = Singleton<LingZuanGouMgr>.Instance.MainData.optionalRewards;
                    data.productId = _productId;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILingZuanGouSelectView>(null, data);
                    // The selection window is opened before this popup closes.
                    CloseView();
                    break;
            }
        }

        public void SetData(List<RewardItem> list)
        {
	        // A diamond entry holding the rebateDiamond count is appended to the list passed in,
	        // so that list grows by one on each call.
	        var data = new RewardItem();
	        data.itemId = "item:1311";
	        data.count = Singleton<LingZuanGouMgr>.Instance.MainData.rebateDiamond ;
	        list.Add(data);
            var listCount = list.Count;
            for (var i = 0; i < listCount; i++)
            {
                // Each clone of the template goes into the received row; its scale and local
                // position are reset after reparenting.
                var item = Instantiate(m_item_GameObject);
                item.transform.SetParent(m_itemList_get_RectTransform);
				item.transform.localScale = Vector3.one;
				item.transform.localPosition = Vector3.zero;
				showItemInfo(item.transform, list[i].count,list[i].itemId);
                item.SetActive(true);
            }
            // The optional rewards fill the locked row from the same template.
            var currentItems = Singleton<LingZuanGouMgr>.Instance.MainData.optionalRewards;
            var itemCount = currentItems.Count;
            for (var i = 0; i < itemCount; i++)
            {
                var item = Instantiate(m_item_GameObject);
                item.transform.SetParent(m_itemList_lock_RectTransform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                showItemInfo(item.transform, currentItems[i].count,currentItems[i].itemId);
                item.SetActive(true);
            }
            m_descTxt_Text.text = "自选宝箱在背包中查看，奖励如下";
            // The box id is derived from the list after the diamond entry was appended.
            _productId = Singleton<LingZuanGouMgr>.Instance.GetBoxId(list);
        }

        private void showItemInfo(Transform item,long _count, string itemId)
        {
	        // The template's components give an icon Image, a count Text and a name Text, in that
	        // order.
	        var itemRun = item.GetComponent<UIRuntimeComponents>();
	        itemRun.Reset();
	        var img = itemRun.CurrentObject() as Image;
	        var count = itemRun.CurrentObject() as Text;
	        var name = itemRun.CurrentObject() as Text;
	        // The count passes through ConvertLongNum2DisplayStr and gets an "x" prefix.
	        count.text = "x" + GameCommon.ConvertLongNum2DisplayStr(_count);
	        GameCommon.LoadImageByItemId(img, "item", itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);

	        // The name is set only when the item config has one; otherwise the template's text
	        // stays.
	        if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var itemName, itemId,
		        "name"))
	        {
		        name.text = itemName;
	        }
        }

        private void CloseView()
        {
	        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILingZuanGouReward>();
        }
    }
}
