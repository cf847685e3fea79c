/*
 * Displays one daily treasure hunt shop product and starts its purchase. Awake binds the UI fields
 * from the object's UIRuntimeComponents, then hooks every listed button to OnButtonClick. SetData
 * fills the row from a DailyTreasureHuntProductInfo and keeps it in productInfo, which the buy
 * click later reads, so SetData has to run before any click. OnDestroy detaches the listeners and
 * drops the button list.
 */
using DDZ;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
#pragma warning disable 1591  
	public class ItemShopDailyTreasureHunt : DDZMonoBehaviour
	{
		public  Text    m_name_Text;
		public  Text    m_costNum_Text;
		public  GameObject m_sellOut_GameObject;
		public Text m_limitBuy_Text;
		public  Image   m_icon_1_Image;
		public  Image   m_icon_2_Image;

		/// <summary>
		/// Set only by SetData; OnButtonClick reads remain, price and the ids from it.
		/// </summary>
		private DailyTreasureHuntProductInfo productInfo;
		public void InitUi()
		{
			UIRuntimeComponents Pic_uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			// Reset comes first because successive CurrentObject calls hand out the bound objects
			// in sequence, so these six lines must stay in the component's order; a mismatched
			// object becomes null through the as cast.
			Pic_uiRuntimeComponents.Reset();
			this.m_name_Text = Pic_uiRuntimeComponents.CurrentObject() as Text;
			this.m_costNum_Text = Pic_uiRuntimeComponents.CurrentObject() as Text;
			m_sellOut_GameObject= Pic_uiRuntimeComponents.CurrentObject() as GameObject;
			this.m_limitBuy_Text = Pic_uiRuntimeComponents.CurrentObject() as Text;
			this.m_icon_1_Image = Pic_uiRuntimeComponents.CurrentObject() as Image;
			this.m_icon_2_Image = Pic_uiRuntimeComponents.CurrentObject() as Image;
		}

 		private List<MButton>  ButtonList = new List<MButton>();
		enum MButtonEventID
		{
            _buyBtn = 1,
		}
		private void RegisterButton()
		{
			UIRuntimeComponents Pic_uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			ButtonList = Pic_uiRuntimeComponents.ButtonList;
			for (int i = ButtonList.Count - 1; i >= 0; --i)
			{
				MButton mButton = ButtonList[i];
				AddButtonListener(mButton);
			}
		}

		private void UnRegisterButton()
		{
			// Iterates from the end because RemoveButtonListener removes each button from this
			// same list, and a forward loop would have indices shift under it.
			for (int i = ButtonList.Count - 1; i >= 0; --i)
			{
				MButton mButton = ButtonList[i];
				RemoveButtonListener(mButton);
			}

			ButtonList.Clear();
			ButtonList.TrimExcess();
			ButtonList = null;
		}
		
		public void AddButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				if (false == ButtonList.Contains(mButton))
				{
					ButtonList.Add(mButton);
				}
				// Clearing first leaves exactly one OnButtonClick handler even if a button is
				// registered more than once.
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


		protected void Awake()
		{
			InitView();
			RegisterEventHandler();
			RegisterButton();
		}
		
		protected void OnDestroy()
		{
			UnRegisterEventHandler();
			UnRegisterButton();
		}
		
		public void RegisterEventHandler()
		{
		}
		public void UnRegisterEventHandler()
		{
		}

		public void InitView()
		{
			InitUi();
		}

		public void SetData(DailyTreasureHuntProductInfo info)
		{
			productInfo = info;
			m_name_Text.text = productInfo.name;
      // Assumes items has at least one entry; items[0] sets the first icon and the x-prefixed
      // count on its child Text.
      GameCommon.LoadImageByItemId(m_icon_1_Image, "item", productInfo.items[0].itemId, "imagePath");
      m_icon_1_Image.transform.Find("Text").GetComponent<Text>().text = "x" + GameCommon.ConvertLongNum2DisplayStr(productInfo.items[0].count);
      if (productInfo.items.Count > 1)
			{
        GameObjectEx.SetActiveEx(m_icon_2_Image.gameObject, true);
        GameCommon.LoadImageByItemId(m_icon_2_Image, "item", productInfo.items[1].itemId, "imagePath");
        m_icon_2_Image.transform.Find("Text").GetComponent<Text>().text = "x" + GameCommon.ConvertLongNum2DisplayStr(productInfo.items[1].count);
			}
			else
			{
				// The second icon is hidden when there is one item. SetData turns it back
				// on when a later product has two items.
				GameObjectEx.SetActiveEx(m_icon_2_Image.gameObject, false);
			}
			m_costNum_Text.text ="¥"+ productInfo.price;

      m_limitBuy_Text.gameObject.SetActive(true);
			// With remain 2 and buyLimit 3 this reads 每日限购：2/3次.
			m_limitBuy_Text.text = "每日限购：" + productInfo.remain.ToString() + "/" + productInfo.buyLimit.ToString() + "次";

			//是否卖光
			m_sellOut_GameObject.SetActive(productInfo.remain <= 0);
		}
 		
		
		public void OnButtonClick(MButton mButton)
		{
			if (null == mButton)
			{
				return;
			}
			
			if (true == mButton.HasBeenClicked())
			{
				return;
			}
			
			int buttonEventID = mButton.eventID;
			switch (buttonEventID)
			{
				//购买按钮
				case (int)MButtonEventID._buyBtn:
					// Checked again at click time so a sold-out product shows a tip instead of
					// reaching StoreMgr.
					if(productInfo.remain <= 0)
					{
						GameCommon.ShowTips("购买次数已达上限");
						return;
					}
					StoreMgr.Instance.BuyProduct(productInfo.buyType, productInfo.productId, productInfo.price, productInfo.name, "1", "", SKProductType.XYNormal);
					break;
			}
		}
	}
}
