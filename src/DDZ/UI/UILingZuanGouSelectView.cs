/*
 * Lists the optional rewards passed in a SelectRewardsData and sends an open request for the one
 * the player picks. InitViewByData stores the data and builds one item for each reward. Clicking
 * an item records its itemId in selectId and shows the active claim button. lingquBtn then sends
 * that id with the product id to BagMgr and closes the window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class UILingZuanGouSelectView : UIAniBaseView
    {
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// selectId holds the picked reward's itemId and stays null until an item is clicked.
        /// </summary>
        public string selectId;private SelectRewardsData data;
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            if(mButton.HasBeenClicked())
            {
                return;
            }

            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_close:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILingZuanGouSelectView>();
                    break;
                case (int)MButtonEventID.lingquBtn:
                    // The request carries the box's productId, a count of 1 and a one-element list
                    // with the chosen itemId.
                    var lst = new List<string>();
                    lst.Add(selectId);
                    MonoSingleton<BagMgr>.Instance.SendItemOpenReqMsg(data.productId, 1, lst);
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILingZuanGouSelectView>();
                    break;
            }
        }
        
        public override void InitViewByData(UIBaseViewData viewData)
        {
            // The direct cast throws InvalidCastException if another UIBaseViewData type is
            // passed.
            data = (SelectRewardsData)viewData;
            InitRewards(data.rewards);
        }

        public void InitRewards(List<Rewards> rewards)
        {
	        for (int i = 0; i < rewards.Count; i++)
	        {
		        var reward = rewards[i];
		        // Each clone is created under the content transform; its components give an Image,
		        // a count Text, a name Text and an MButton, in that order.
		        var itemRun = Instantiate(m_item_GameObject,m_Content_RectTransform).GetComponent<UIRuntimeComponents>();
		        itemRun.Reset();
		        var img = itemRun.CurrentObject() as Image;
		        var count = itemRun.CurrentObject() as Text;
		        var name = itemRun.CurrentObject() as Text;
		        var btn = itemRun.CurrentObject() as MButton;
		        btn.onClick.RemoveAllListeners();
		       // reward is declared inside the loop, so each handler captures its own entry; the
		       // active claim button is turned on only here.
		       btn.onClick.AddListener(() =>
		        {
			        m_lingquBtn_GameObject.SetActiveEx(true);
			        m_lingquBtnGray_GameObject.SetActiveEx(false);
			        btn.HasBeenClicked();
			        selectId = reward.itemId;
		        });
		        count.text = "x" + GameCommon.ConvertLongNum2DisplayStr(reward.count);
		        GameCommon.LoadImageByItemId(img, "item", reward.itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
		        
		        // The name is set only when the item config has one; otherwise the template's text
		        // stays.
		        if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var itemName, reward.itemId,
			            "name"))
		        {
			        name.text = itemName;
		        }
	        }
        }
    }
}
