/*
 * Shows a popup of three returning-user rewards taken from userBackPopItem on the
 * UIUserBackNewActivityMgr singleton, and lets the player claim them with one button. InitUi binds
 * the widget fields from the attached UIRuntimeComponents. InitView fills icons, counts and names
 * from the reward list. RegisterButton routes each button the runtime component lists to
 * OnButtonClick. Claiming closes this window and opens the shared reward popup, whose close
 * callback closes it, requests icon info and sends the goBackBundleV3 red point.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI

{	public class UIUserBackPop : UIAniBaseView
    {
        public MButton m_btn_get_MButton;
        public Text m_count1_Text;
        public Text m_name1_Text;
        public Text m_count2_Text;
        public Text m_name2_Text;
        public Text m_count3_Text;
        public Text m_name3_Text;
        public URLRawImage m_icon1_URLRawImage;
        public URLRawImage m_icon2_URLRawImage;
        public URLRawImage m_icon3_URLRawImage;
        
		public override void initView()
		{
			base.initView();
			InitUi();
		}
		
		public void InitUi()
		{
			// Reset runs first, and each CurrentObject call then fills the next field, so the
			// assignment order below must follow the order the runtime component yields its
			// objects. An `as` cast onto the wrong type leaves the field null.
			UIRuntimeComponents runtimeCpt =  this.gameObject.GetComponent<UIRuntimeComponents>();
			runtimeCpt.Reset();
			
			m_btn_get_MButton = runtimeCpt.CurrentObject() as MButton;
			m_count1_Text = runtimeCpt.CurrentObject() as Text;
			m_name1_Text = runtimeCpt.CurrentObject() as Text;
			m_count2_Text = runtimeCpt.CurrentObject() as Text;
			m_name2_Text = runtimeCpt.CurrentObject() as Text;
			m_count3_Text = runtimeCpt.CurrentObject() as Text;
			m_name3_Text = runtimeCpt.CurrentObject() as Text;
			m_icon1_URLRawImage = runtimeCpt.CurrentObject() as URLRawImage;
			m_icon2_URLRawImage = runtimeCpt.CurrentObject() as URLRawImage;
			m_icon3_URLRawImage = runtimeCpt.CurrentObject() as URLRawImage;
		}
		
		
		private List<MButton> ButtonList = new List<MButton>();
		
		/// <summary>
		/// These values are compared with MButton.eventID in OnButtonClick, which handles only
		/// btn_get.
		/// </summary>
		private enum MButtonEventID
		{
			btn_get = 1,

		}
		
		private void RegisterButton()
		{
			UIRuntimeComponents runtimeCpt = this.gameObject.GetComponent<UIRuntimeComponents>();
			// ButtonList becomes the runtime component's own list object. The Contains check in
			// AddButtonListener therefore always finds the button, and this loop appends nothing.
			ButtonList = runtimeCpt.ButtonList;
			for (int i = ButtonList.Count - 1; i >= 0; --i)
			{
				MButton mbutton = ButtonList[i];
				AddButtonListener(mbutton);
			}
		}
		
		private void UnRegisterButton()
		{
			// The loop walks backwards because RemoveButtonListener removes each entry from this
			// same list, and going down from the end keeps the remaining indices valid. The list
			// is the runtime component's list, so Clear also empties it there.
			for (int i = ButtonList.Count - 1; i >= 0; --i)
			{
				MButton mbutton = ButtonList[i];
				RemoveButtonListener(mbutton);
			}
			ButtonList.Clear();
			ButtonList.TrimExcess();
		}
		
		public void AddButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				if(!ButtonList.Contains(mButton))
				{
					ButtonList.Add(mButton);
				}
				// Removing all listeners before adding keeps OnButtonClick attached once, even
				// when a button is registered again.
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
		
		protected override void Awake()
		{
			base.Awake();
			// InitView dereferences the icon, count and name fields, so they must already be set
			// when Awake runs.
			InitView();
			RegisterButton();
		}

        public void RegisterEventHandler()
		{
		}

		public void UnRegisterEventHandler()
		{
		}
		
		protected override void OnEnable()
		{
			base.OnEnable();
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
		}
		
		public override void OnRemoveListener()
		{
		}	

		
		public void InitView()
		{
			// The reward list needs at least three entries, with indices 0 to 2 mapping to slots 1
			// to 3. Fewer entries make the List indexer throw ArgumentOutOfRangeException.
			PushWindowItem item = MonoSingleton<UIUserBackNewActivityMgr>.Instance.userBackPopItem;

            List<RewardItem> reward = item.rewardList;
            LoadImage(m_icon1_URLRawImage.gameObject.GetComponent< RawImage>(), reward[0]);
            LoadImage(m_icon2_URLRawImage.gameObject.GetComponent<RawImage>(), reward[1]);
            LoadImage(m_icon3_URLRawImage.gameObject.GetComponent<RawImage>(), reward[2]);

            m_count1_Text.text = GameCommon.ConvertLongNum2DisplayStr(reward[0].count);
            m_count2_Text.text = GameCommon.ConvertLongNum2DisplayStr(reward[1].count);
            m_count3_Text.text = GameCommon.ConvertLongNum2DisplayStr(reward[2].count);

            // The first two names come from the item config by itemId; the third slot shows the
            // reward's own desc.
            GameCommon.SetTextByItemId(m_name1_Text, "item", reward[0].itemId, "name");
            GameCommon.SetTextByItemId(m_name2_Text, "item", reward[1].itemId, "name");
            m_name3_Text.text = reward[2].desc;
        }

        private void LoadImage(RawImage img,RewardItem reward)
        {
            string iconPath;
            // When the item config has an imagePath for the itemId, the icon loads from that path.
            // Otherwise the reward's pic URL is given to the URLRawImage on the same object.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out iconPath, reward.itemId, "imagePath"))
            {
                GameCommon.LoadRawImage(img, iconPath, ImageSizeType.None);
            }
            else
            {
                img.GetComponent<URLRawImage>().ImgUrl = reward.pic;
            }
        }

        public void OnButtonClick(MButton mButton) {
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }

            if (mButton.eventID == (int)MButtonEventID.btn_get)
            {
                // This window closes before the reward popup opens, and the popup receives the
                // same rewardList shown here.
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIUserBackPop>();

                UIRewardPopupsMgr.Instance.OpenWindowNormal(MonoSingleton<UIUserBackNewActivityMgr>.Instance.userBackPopItem.rewardList, () => {
                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                    MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendMsgUserBackIconInfo();
                    MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("goBackBundleV3");
                });
            }
        }
	}
}
