/*
 * Fills the purchase window from LingZuanGouMgr's MainData and handles its clicks. InitView copies
 * the coin, price, diamond and purchase-limit values into the texts and starts a countdown that
 * ticks once a second. It also shows the role picture when a roleId is set and fills the reward
 * slots. The data it keeps in mainData is read later by the buy button and by ShowTips. The reward
 * slots and the empty area both drive the single bubble tip through ShowTips.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class DDZ_UI_0zuangou : UIBaseView
    {
	    /// <summary>
	    /// RegisterButton replaces this with the runtime component's list.
	    /// </summary>
	    private List<MButton> ButtonList = new List<MButton>();
		private LingZuanGouMainResult mainData;

		/// <summary>
		/// Maps a roleId to its role picture. InitView indexes this directly, so a non-empty roleId
		/// that is not a key here throws KeyNotFoundException.
		/// </summary>
		private Dictionary<string, string> imagePath=new Dictionary<string, string>()
		{
			{ "item:17011", "EffPref/DDZ_UI_0zuangou/UI_0zuangou/pic_lzg_leichong_01.png" },
			{ "item:17014", "EffPref/DDZ_UI_0zuangou/UI_0zuangou/pic_lzg_leichong_02.png" },
			{ "item:17019", "EffPref/DDZ_UI_0zuangou/UI_0zuangou/pic_lzg_leichong_03.png" },
		};

		public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // A click that HasBeenClicked() reports as already taken is ignored.
            if(mButton.HasBeenClicked())
            {
                return;
            }

            switch (mButton.eventID)
            {
                case (int)MButtonEventID.close:
                    CloseSelf();
                    EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
                    break;
                case (int)MButtonEventID.wenhao:
	                // The rule window opens only when the "rule" config has a "lingZuanGou" entry;
	                // a missing title or content keeps the CommonRuleViewData default.
	                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out var configItem,"lingZuanGou"))
	                {
		                CommonRuleViewData viewData=new CommonRuleViewData();
		                
		                if (configItem.TryGetString(out var title, "title"))
		                {
			                viewData.title = title;
		                }

		                if (configItem.TryGetString(out var content, "content"))
		                {
			                viewData.content = content;
		                }
		                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null,viewData);
	                }
                    
                    break;
                case (int)MButtonEventID.btn_buy:
	                // The pending push-window list is cleared before the purchase starts. The
	                // price is passed as text, so a price of 6 becomes "6".
	                Singleton<PushWindowMgr>.Instance.ClearPushList();
	                MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", mainData.productId,mainData.price.ToString(),"零钻购", "1", "", SKProductType.XYNormal);
                    break;
                case (int)MButtonEventID.EmptyBtn:
	                // State 0 only hides the bubble, so the index and position are never read.
	                ShowTips(0,Vector3.zero,0);
                    break;
            }
        }
        public void InitView()
        {
	        mainData =Singleton<LingZuanGouMgr>.Instance.MainData;
	        m_Text_coin_Text.text = "立得" + GameCommon.ConvertLongNum2DisplayStr(mainData.chipCount)+"金币";
	        // For example, a price of 6 shows "6元"; the coin and diamond counts go through
	        // ConvertLongNum2DisplayStr first.
	        m_Text_buy_Text.text =  $"{mainData.price}元";
	        m_Text_diamond_Text.text =GameCommon.ConvertLongNum2DisplayStr(mainData.rebateDiamond) + "钻石";
	        // The countdown runs as a coroutine on this MonoBehaviour, so it stops when the
	        // window's object is destroyed.
	        StartCoroutine(SetLeftTime(m_TextTime_Text,mainData.leftTime));
	        m_Text_xianGou_Text.text = mainData.buyTimes;
	        
	        // The role block is hidden first so that it shows only when roleId is non-empty.
	        GameObjectEx.SetActiveEx(m_leichongjuese_GameObject,false);
	        if (!string.IsNullOrEmpty(mainData.roleId))
	        {
		        GameObjectEx.SetActiveEx(m_leichongjuese_GameObject,true);
		        GameCommon.LoadImage(m_ImageRole_Image,imagePath[mainData.roleId]);
	        }

	        InitRewards();

	        // The gift tip is anchored on the bubble's grandparent transform.
	        Singleton<GiftRecommendMgr>.Instance.ShowGiftTip(m_BubbleTips_GameObject.transform.parent.parent, null, GiftType.Pay0);
        }

        private void InitRewards()
        {
	        // The loop walks the slot children, not the rewards. Slots past optionalRewards.Count
	        // stay as laid out, and rewards past the last slot are not shown. Each slot's
	        // components give an Image, a Text and an MButton, in that order.
	        for (int i = 0; i < m_baoxiang02_icon_RectTransform.childCount; i++)
	        {
		        if (i < mainData.optionalRewards.Count)
		        {
			        var reward = mainData.optionalRewards[i];
			        var itemRun =m_baoxiang02_icon_RectTransform.GetChild(i).GetComponent<UIRuntimeComponents>();
			        itemRun.Reset();
			        var img = itemRun.CurrentObject() as Image;
			        var count = itemRun.CurrentObject() as Text;
			        var btn = itemRun.CurrentObject() as MButton;
			        btn.onClick.AddListener(()=>
			        {
				        // The slot's sibling index at click time picks the reward, so it must
				        // equal i for the tip to show this slot's item.
				        ShowTips(itemRun.transform.GetSiblingIndex(),img.transform.position);
			        });
			        count.text = GameCommon.ConvertLongNum2DisplayStr(reward.count);

			        // The icon is loaded only when the item config has an imagePath; otherwise the
			        // slot keeps its current image.
			        if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var path, reward.itemId,
				        "imagePath"))
			        {
				        GameCommon.LoadImage(img, path);
			        }
		        }
	        }
        }

        public void ShowTips(int rewardIndex , Vector3 pos, int state=1)
        {
	        // Any state other than 1 hides the bubble and skips the rest; EmptyBtn's ShowTips(0,
	        // Vector3.zero, 0) is such a call.
	        GameObjectEx.SetActiveEx(m_BubbleTips_GameObject, state == 1);
	        if (state== 1)
	        {
		        m_BubbleTips_GameObject.transform.position=pos;
		        // rewardIndex must be below optionalRewards.Count, or the list indexer throws.
		        var data = mainData.optionalRewards[rewardIndex];
		        // Each text and the icon change only when its config field exists, so a missing
		        // field keeps the previous reward's value.
		        if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var desc, data.itemId,
			            "desc"))
		        {
			        m_bubbleTips_text_des_Text.text=desc;
		        }
		        if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var name, data.itemId,
			            "noUnitName"))
		        {
			        m_bubbleTips_text_name_Text.text=name;
		        }
		        if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var path, data.itemId,
			            "imagePath"))
		        {
			        GameCommon.LoadImage(m_tips_img_reward_Image, path);
		        }
	        }
        }

        public void CloseSelf()
        {
	        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZ_UI_0zuangou>();
        }

        public IEnumerator SetLeftTime(Text tex,long time)
        {
	        var leftTime = time;
	        // The one-second wait is fetched once and yielded on every tick.
	        var waitTime = WaitForTimeMgr.Instance.GetWaitForSeconds(1);
	        // The value is shown before it is decremented. For example, time 3 shows 3, then 2,
	        // then 1, and ends after the last wait with 1 still displayed. A time of 0 or less
	        // never sets the text.
	        while (leftTime>0)
	        {
		        tex.text = $"剩余时间：{GameUtils.GetLastTimeStrFor2Unit((int)leftTime,false)}";
		        leftTime--;
		        yield return waitTime;
	        }
        }

    }
}
