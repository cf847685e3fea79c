/*
 * Window listing lucky bags of list type 1 for the selected village, laid out three per scroller
 * row and refreshed on a timer. InitView hides both content nodes and requests the list. While the
 * window is enabled, the VillageOfAnchorRefreshPanel event calls SetView. SetView updates the
 * send-count tip, rebuilds the shared row list and reloads the scroller. It then schedules another
 * list request after refreshSeconds, and OnDisable stops this loop by destroying the pending
 * timer.
 */
using System;
using System.Collections.Generic;
using DDZ;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class VillageLuckyMyList : UIAniBaseView, IEnhancedScrollerDelegate
    {
        public GameObject m_haveNodeObj;
        public GameObject m_emptyNodeObj;
        public UISoundButton m_closeBtn;
        public EnhancedScroller m_list;
        public RectTransform m_itemPre;
        public VillageLuckyListItemData m_itemPreCellView;
        public UISoundButton m_returnBtn;
        public Text m_tip;

        private VillageLuckyBagListResult bagListData;
        private TimeEvent _timeEvent;
        int listCount;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Each field takes the next CurrentObject in turn, and a type mismatch leaves that
            // field null.
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_haveNodeObj = runtimeComponents.CurrentObject() as GameObject;  
            m_emptyNodeObj = runtimeComponents.CurrentObject() as GameObject;  
            m_closeBtn = runtimeComponents.CurrentObject() as UISoundButton;  
            m_list = runtimeComponents.CurrentObject() as EnhancedScroller;  
            m_itemPre = runtimeComponents.CurrentObject() as RectTransform;
            m_itemPreCellView = runtimeComponents.CurrentObject() as VillageLuckyListItemData;
            m_returnBtn = runtimeComponents.CurrentObject() as UISoundButton;  
            m_tip = runtimeComponents.CurrentObject() as Text;  
        }
        protected override void Awake()
        {
            base.Awake();
            // InitView uses the fields bound by InitUi, so InitUi must have run before Awake
            // reaches this call.
            InitView();
        }

        public void RegisterEventHandler()
        {
            // Nothing in this window calls SetView directly, so content appears only after this
            // event is raised.
            EventCenter.Instance.Register(EventDefine.VillageOfAnchorRefreshPanel, SetView);
        }

        public void UnRegisterEventHandler()
        {  
            EventCenter.Instance.Unregister(EventDefine.VillageOfAnchorRefreshPanel, SetView);
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            // Marks list type 1 in the manager, matching the type sent with each SendLuckyBagList
            // from this window.
            VillageOfAnchorMgr.Instance.bagListType = 1;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
            // Cancelling the pending refresh stops the request loop once the window is hidden.
            if (_timeEvent != null)
            {
                Timer.DestroyTimer(_timeEvent);
            }
        }

      
        public override void OnAddListener()
        {
            m_closeBtn.RemoveAllListeners();
            m_closeBtn.AddListener(()=>
            {
                // Both buttons go back to the VillageLuckyList window instead of only closing this
                // one.
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<VillageLuckyMyList>();
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageLuckyList>();
            });

            m_returnBtn.RemoveAllListeners();
            m_returnBtn.AddListener(() =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<VillageLuckyMyList>();
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageLuckyList>();
            });
        }

        public override void OnRemoveListener()
        {
        }

        public void InitView()
        {
            m_haveNodeObj.gameObject.SetActiveEx(false);
            m_emptyNodeObj.gameObject.SetActiveEx(false);
            m_list.Delegate = this;
            m_itemPre.gameObject.SetActiveEx(false);
            VillageOfAnchorMgr.Instance.SendLuckyBagList(1, VillageOfAnchorMgr.Instance.currSelectVillageId);
        }

        public void SetView()
        {
            bagListData = VillageOfAnchorMgr.Instance.bagListData;
            // A limit of -1 blanks the counter; otherwise, for example, sendCount 2 and limit 5
            // show 2/5.
            if (bagListData.sendCountLimit == -1)
            {
                m_tip.text = "";
            }
            else
            {
                m_tip.text = $"今日已发：{bagListData.sendCount}/{bagListData.sendCountLimit}";
            }

            SetCommonShowData();
            listCount = VillageOfAnchorMgr.Instance.villageLuckyBagListData.Count;
            m_haveNodeObj.gameObject.SetActiveEx(listCount > 0);
            m_emptyNodeObj.gameObject.SetActiveEx(listCount <= 0);
            // With no rows, the scroller is not reloaded and the empty node is shown instead.
            if (listCount > 0)
            {
                m_list.ReloadData();
            }

            // Any earlier timer is destroyed first, so only one refresh is pending at a time.
            if (_timeEvent != null)
            {
                Timer.DestroyTimer(_timeEvent);
            }
            _timeEvent = Timer.DelayCallBack(bagListData.refreshSeconds, (objs) =>
            {
                VillageOfAnchorMgr.Instance.SendLuckyBagList(1, VillageOfAnchorMgr.Instance.currSelectVillageId);
            });
        }

        public void SetCommonShowData()
        {
            List<VillageLuckyBag> showData = bagListData.luckyBagList;
            List<VillageLuckyBag> itemRowDatas = new List<VillageLuckyBag>();
            // The manager's row list is shared with VillageLuckyListItemData.RefreshCellView, so
            // it is cleared and rebuilt here before the scroller reloads.
            VillageOfAnchorMgr.Instance.villageLuckyBagListData.Clear();
            for (var i = 0; i < showData.Count; i++)
            {
                itemRowDatas.Add(showData[i]);
            }

            var rowCount = 3;
            var rowDatas = new List<VillageLuckyBag>();
            for (var i = 0; i < itemRowDatas.Count; i++)
            {
                rowDatas.Add(itemRowDatas[i]);
                // A row closes when it holds three bags or at the last bag: 7 bags give rows of 3,
                // 3 and 1, and 0 bags give no rows.
                if (i == itemRowDatas.Count - 1 || rowDatas.Count == rowCount)
                {
                    // A copy is stored because rowDatas is cleared and reused for the next row.
                    List<VillageLuckyBag> tempRowData=new List<VillageLuckyBag>();
                    foreach (var t in rowDatas)
                    {
                        tempRowData.Add(t);
                    }
                    VillageOfAnchorMgr.Instance.villageLuckyBagListData.Add(tempRowData);
                    rowDatas.Clear();
                }
            }

            itemRowDatas.Clear();
        }

        #region  IEnhancedScrollerDelegate  接口实现

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return listCount;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has a fixed height of 358, however many bags it holds.
            return 358;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // Cells are recycled from the m_itemPreCellView prefab and filled from the manager's
            // row list at dataIndex.
            VillageLuckyListItemData cellView = scroller.GetCellView(m_itemPreCellView) as VillageLuckyListItemData;
            cellView.transform.name = string.Format("cellView_{0}", dataIndex);

            cellView.SetDate(VillageOfAnchorMgr.Instance.villageLuckyBagListData[dataIndex]);
            cellView.gameObject.SetActiveEx(true);
            return cellView;
        }

        #endregion
    }
}
