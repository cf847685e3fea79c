/*
 * Right-hand (child) tab button that selects one DecorationTab. UpdateData (bag) and
 * UpdateStoreDecorationData (store) bind the tab and set its text; when _index is 0 they also
 * select it and request that tab's decorations from DecorationMgr. A tap through OnButtonClick
 * does the same for any tab and then sends EVENT_BAG_OR_STORE_CHANGE_LIST. bagOrStoreState chooses
 * between GetDecorationListByType (store) and GetDecorationItemsByType (bag), and BagMgr's
 * isChangeTab and bagOrStoreCurType are set along with each request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    
    public class UIBagOrStoreTabItemRight : DDZMonoBehaviour
    {
        public GameObject m_selected_GameObject;
        public GameObject m_red_GameObject;
        public Text m_TextSelect_Text;
        public Text m_TextUnselect_Text;
        
        /// <summary>
        /// The tab bound by the last UpdateData or UpdateStoreDecorationData. OnButtonClick and
        /// CheckRedPoint both read it, so neither may run before a bind.
        /// </summary>
        DecorationTab itemData;

        private int bagOrStoreState;//0：背包 1：装扮商店

        private enum MButtonEventID
        {
            UIBagTabItemRight = 1
        }    

        public void InitUi()
        {
            // Reset comes before the CurrentObject calls, and the four fields receive the returned
            // references in this call order.
            UIRuntimeComponents _RuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            _RuntimeComponents.Reset();
            m_selected_GameObject = _RuntimeComponents.CurrentObject() as GameObject;
            m_red_GameObject = _RuntimeComponents.CurrentObject() as GameObject;
            m_TextSelect_Text = _RuntimeComponents.CurrentObject() as Text;
            m_TextUnselect_Text = _RuntimeComponents.CurrentObject() as Text;
        }

        private List<MButton> ButtonList = new List<MButton>();
        private void RegisterButton()
        {
            UIRuntimeComponents _RuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = _RuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walking backwards keeps the remaining indices valid while RemoveButtonListener
            // deletes entries from this same list.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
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

                // Existing listeners are cleared before adding, so registering the same button
                // again does not stack handlers.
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

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // If HasBeenClicked returns true, the tap is ignored.
            if (mButton.HasBeenClicked())
            {
                return;
            }

            switch (mButton.eventID)
            {
                // Unlike the left tab, a tap here requests a list whatever the tab holds and does
                // not stop voices. BagMgr state is set before the request.
                case (int) MButtonEventID.UIBagTabItemRight:
                        MonoSingleton<BagMgr>.Instance.isChangeTab = true;
                        MonoSingleton<BagMgr>.Instance.bagOrStoreCurType = itemData.decorationTabId;
                        if (bagOrStoreState == 1)
                        {
                            Singleton<DecorationMgr>.Instance.GetDecorationListByType(itemData.decorationTabId);
                        }
                        else
                        {
                            Singleton<DecorationMgr>.Instance.GetDecorationItemsByType(itemData.decorationTabId);
                        }
                        EventCenter.Instance.SendEvent(EventEnum.EVENT_BAG_OR_STORE_CHANGE_LIST);
                        break;
            }
        }
        
        /// <summary>
        /// Only buttons are registered; no red-point event refreshes this tab.
        /// </summary>
        protected void Awake()
        {
            InitUi();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {
			

		}

        public void UnRegisterEventHandler()
        {
            
        }
        

        protected void OnDestroy()
        {
            UnRegisterButton();
        }

        public void UpdateData(DecorationTab data,int _index)
        {
            itemData = data;
            m_TextUnselect_Text.text = data.decorationTabDesc;
            m_TextSelect_Text.text = data.decorationTabDesc;

			// CheckRedPoint reads itemData, so it must run after the assignment above.
			CheckRedPoint();
			//默认显示
			if (_index == 0)
            {
                // In the bag the first tab auto-selects: isChangeTab is raised before the item
                // request, and bagOrStoreCurType is set after it.
                MonoSingleton<BagMgr>.Instance.isChangeTab = true;
                gameObject.GetComponent<MButton>().HasBeenClicked();
                Singleton<DecorationMgr>.Instance.GetDecorationItemsByType(data.decorationTabId);
                MonoSingleton<BagMgr>.Instance.bagOrStoreCurType = data.decorationTabId;
            }
        }

        /// <summary>
        /// 更改为第一个并加载更新商店页面2
        /// </summary>
        public void UpdateStoreDecorationData(DecorationTab data,int _index)
        {
            bagOrStoreState = 1;
            itemData = data;
            m_TextUnselect_Text.text = data.decorationTabDesc;
            m_TextSelect_Text.text = data.decorationTabDesc;

            //默认显示
            if (_index == 0 )
            {
                // In the store, bagOrStoreCurType is set before the request rather than after it.
                MonoSingleton<BagMgr>.Instance.bagOrStoreCurType = data.decorationTabId;
                MonoSingleton<BagMgr>.Instance.isChangeTab = true;
                gameObject.GetComponent<MButton>().HasBeenClicked();
                Singleton<DecorationMgr>.Instance.GetDecorationListByType(data.decorationTabId);
            }
        }
		/// <summary>
		/// Lights the dot when RedPointMgr has an entry for this tab with any kindIds; hides it
		/// when there is no such entry.
		/// </summary>
		public void CheckRedPoint()
		{
			DecorationRedInfo item = MonoSingleton<RedPointMgr>.Instance.decorationRedInfo.Find(x => x.tabId == itemData.decorationTabId);
			m_red_GameObject.SetActiveEx(item != null && item.kindIds.Length>0);
		}
	}
}
