/*
 * Cell views for the lucky-bag grid: VillageLuckyListItemData is one scroller row that drives its
 * child VillageLuckyListItem views, and each item shows one bag. A row binds its children lazily
 * on its first SetDate, then shows one child per bag and hides the rest. Each item picks a button
 * from the bag's state and wires it to an open or detail request on VillageOfAnchorMgr.
 */
using System;
using System.Collections.Generic;
using DDZ;
using DDZ.EnhancedUI.EnhancedScroller;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class VillageLuckyListItem : EnhancedScrollerCellView
    {
        public URLRawImage m_bgUrl;
        public URLRawImage m_headUrl;
        public Text m_userName;
        public UISoundButton m_openBtn_UISoundButton;
        public UISoundButton m_openedBtn;
        public UISoundButton m_emptyBtn;

        public void Awake()
        {
            // Fields are taken by successive CurrentObject calls after Reset, so this order is
            // tied to the component list; an as cast gives null when the object is of another
            // type.
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_bgUrl = runtimeComponents.CurrentObject() as URLRawImage;  
            m_headUrl = runtimeComponents.CurrentObject() as URLRawImage;  
            m_userName = runtimeComponents.CurrentObject() as Text;  
            m_openBtn_UISoundButton = runtimeComponents.CurrentObject() as UISoundButton;  
            m_openedBtn = runtimeComponents.CurrentObject() as UISoundButton;  
            m_emptyBtn = runtimeComponents.CurrentObject() as UISoundButton;  
        }

        void OnEnable()
        {
            
        }

        void OnDisable()
        {
            
        }

        void RegisterButtonsEvent()
        {

        }

        void UnRegisterButtonsEvent()
        {

        }

        public void SetDate(VillageLuckyBag data)
        {
            m_bgUrl.ImgUrl = data.pic;
            
            m_userName.text = data.name;
            string prefabPath = string.Format("item:{0}", data.headKindId);
            GameCommon.SetHeadAvatar(m_headUrl, data.head, prefabPath, 0.8f);
            
            // States 0 and 1 show the open button, 2 shows the opened button and 3 shows the empty
            // button, so each of states 0 to 3 shows exactly one of the three.
            m_openBtn_UISoundButton.gameObject.SetActiveEx(data.state == 0 || data.state == 1 && data.state != 3);
            m_openedBtn.gameObject.SetActiveEx(data.state == 2 && data.state != 3);
            m_emptyBtn.gameObject.SetActiveEx(data.state == 3);

            // Listeners are cleared before adding because each closure captures this bag;
            // otherwise a recycled cell would also fire handlers for a bag it showed earlier.
            m_openBtn_UISoundButton.RemoveAllListeners();
            m_openBtn_UISoundButton.AddListener(()=>
            {
                // Only members of the selected village may open a bag; anyone else gets a tip and
                // no request is sent.
                if (!VillageOfAnchorMgr.Instance.currSelectState) {
                    GameCommon.ShowTips("你不是本村成员，不能在本村摸福袋");
                    return;
                }
                VillageOfAnchorMgr.Instance.SendLuckyBagOpen(data.bagId, VillageOfAnchorMgr.Instance.currSelectVillageId);
            });

            m_openedBtn.RemoveAllListeners();
            // Opened and empty bags both request the bag's detail instead of opening it.
            m_openedBtn.AddListener(()=>
            {
                VillageOfAnchorMgr.Instance.SendLuckyBagDetail(data.bagId);
            });
            
            m_emptyBtn.RemoveAllListeners();
            m_emptyBtn.AddListener(()=>
            {
                VillageOfAnchorMgr.Instance.SendLuckyBagDetail(data.bagId);
            });
        }

        public override void RefreshCellView()
        {
        }
    }

    public class VillageLuckyListItemData : EnhancedScrollerCellView
    {
        List<VillageLuckyListItem> itemViews=new List<VillageLuckyListItem>();
        private bool isInited = false;
        public void InitData() {
            itemViews.Clear();
            for (int i = 0; i < transform.childCount; i++)
            {
                itemViews.Add(transform.GetChild(i).gameObject.GetComponent<VillageLuckyListItem>());
                // Awake is called directly so each child's fields are bound before SetDate uses
                // them.
                itemViews[i].Awake();
            }
        }

        /// <summary>
        /// With three children and two bags, children 0 and 1 are shown and filled, and child 2 is
        /// hidden.
        /// </summary>
        public void SetDate(List<VillageLuckyBag> itemDatas)
        {
            if (!isInited) {
                InitData();
                isInited = true;
            }

            for (var i = 0; i < itemViews.Count; i++) {
                if (i < itemDatas.Count) {
                    itemViews[i].gameObject.SetActive(true);
                    itemViews[i].SetDate(itemDatas[i]);
                } else {
                    itemViews[i].gameObject.SetActive(false);
                }
            }
        }
        
        public override void RefreshCellView()
        {
            // Row data comes from the list that VillageLuckyMyList.SetCommonShowData fills;
            // dataIndex must fall within that list.
            List<VillageLuckyBag> data = VillageOfAnchorMgr.Instance.villageLuckyBagListData[dataIndex];
            SetDate(data);
        }
    }
}
