/*
 * Shows a paged list of lucky bags in an EnhancedScroller and acts as the scroller's delegate.
 * Awake requests the list for the currently selected village. The refresh event then calls
 * SetView, which writes the limit texts and groups the bags three per row into
 * VillageOfAnchorMgr.villageLuckyBagListData. SetView also toggles the empty and filled nodes,
 * reloads the scroller and schedules the next request after refreshSeconds. The timer is replaced
 * on every refresh and destroyed on disable, and the refresh handler is registered only while the
 * window is enabled.
 */
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{   
    public class VillageLuckyList : UIAniBaseView, IEnhancedScrollerDelegate
    {
        public GameObject m_haveNodeObj;
        public GameObject m_emptyNodeObj;
        public UISoundButton m_closeBtn;    
        
        public EnhancedScroller m_list;
        public RectTransform m_itemPre;
        public VillageLuckyListItemData m_itemPreCellView;
        
        public UISoundButton m_myBtn_UISoundButton;
        public UISoundButton m_shareBtn;

        public List<List<VillageLuckyBag>> listData = new List<List<VillageLuckyBag>>();
        
        public Text m_tip;
        public Text m_desc1;
        public Text m_desc2;
        private VillageLuckyBagListResult bagListData;
        
        /// <summary>
        /// Pending refresh timer. At most one is kept, because SetView destroys the old one before
        /// scheduling another.
        /// </summary>
        private TimeEvent _timeEvent;

        /// <summary>
        /// Number of three-bag rows, which is also the scroller's cell count. It stays 0 until
        /// SetView first runs.
        /// </summary>
        private int listCount;
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // After Reset, the successive CurrentObject calls are read in a fixed sequence, so the
            // order of these assignments must match the component's list; moving one line shifts
            // every field after it.
            UIRuntimeComponents rc = gameObject.GetComponent<UIRuntimeComponents>();
            rc.Reset();
            // The as casts give null instead of throwing when an entry has a different type.
            m_haveNodeObj  = rc.CurrentObject() as GameObject;
            m_emptyNodeObj = rc.CurrentObject() as GameObject;
            m_closeBtn = rc.CurrentObject() as UISoundButton;
            m_list = rc.CurrentObject() as EnhancedScroller;
            m_itemPre = rc.CurrentObject() as RectTransform;
            m_itemPreCellView = rc.CurrentObject() as VillageLuckyListItemData;
            m_myBtn_UISoundButton = rc.CurrentObject() as UISoundButton;
            m_shareBtn = rc.CurrentObject() as UISoundButton;
            
            m_tip = rc.CurrentObject() as Text;
            m_desc1 = rc.CurrentObject() as Text;
            m_desc2 = rc.CurrentObject() as Text;
        }
        
        /// <summary>
        /// InitView is a separate method from the initView override and uses the widget fields, so
        /// those fields must already be assigned when Awake runs.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_VILLAGELUCKYBAGLIST_REFRESH, SetView);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_VILLAGELUCKYBAGLIST_REFRESH, SetView);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();

            // Reset to 0 on every enable; the same 0 is passed as the first argument of each
            // SendLuckyBagList call in this class.
            Singleton<VillageOfAnchorMgr>.Instance.bagListType = 0;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
            // The pending refresh timer is destroyed so no scheduled request outlives the window's
            // disable.
            if(_timeEvent != null) Timer.DestroyTimer(_timeEvent);
        }

        public override void OnAddListener()
        {
            // Each button is cleared before AddListener, so repeated OnAddListener calls do not
            // stack handlers. The share and my buttons close this window before opening the next
            // one.
            m_closeBtn.RemoveAllListeners();
            m_closeBtn.AddListener(()=>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<VillageLuckyList>();
            }, true, false);
            
            m_shareBtn.RemoveAllListeners();
            m_shareBtn.AddListener(()=>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<VillageLuckyList>();
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageLuckyShare>();
            }, true, true);

            m_myBtn_UISoundButton.RemoveAllListeners();
            m_myBtn_UISoundButton.AddListener(()=>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<VillageLuckyList>();
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageLuckyMyList>();
            }, true, true);
        }
        
        /// <summary>
        /// Button listeners are cleared by the next OnAddListener, and the refresh event is
        /// unregistered in OnDisable.
        /// </summary>
        public override void OnRemoveListener()
        {
        }

        public void InitView()
        {
            // Both nodes start hidden, so neither the empty state nor a stale list shows before
            // the first response.
            m_haveNodeObj.gameObject.SetActiveEx(false);
            m_emptyNodeObj.gameObject.SetActiveEx(false);
            
            // Set before any ReloadData, so the scroller asks this class for counts, sizes and
            // views.
            m_list.Delegate = this;
            // The template cell stays hidden; GetCellView activates each instance it returns.
            m_itemPre.gameObject.SetActiveEx(false);
            Singleton<VillageOfAnchorMgr>.Instance.SendLuckyBagList(0, Singleton<VillageOfAnchorMgr>.Instance.currSelectVillageId);
        }
        
        public void SetView()
        {
            bagListData = Singleton<VillageOfAnchorMgr>.Instance.bagListData;

            // -1 marks the limit as absent and blanks the text. For example, receiveCount 2 with
            // receiveCountLimit 5 shows 今日可抢：2/5.
            if (bagListData.receiveLimit.receiveCountLimit == -1)
            {
                m_tip.text = "";
            }
            else
            {
                m_tip.text = string.Format("今日可抢：{0}/{1}", bagListData.receiveLimit.receiveCount, bagListData.receiveLimit.receiveCountLimit);
            }
            
            if (bagListData.receiveLimit.receiveExpLimit == -1)
            {
                m_desc1.text = "";
            }
            else
            {
                m_desc1.text = string.Format("每日对局经验达到{0}可摸", bagListData.receiveLimit.receiveExpLimit);
            }
            
            // desc2 is also gated on receiveExpLimit, so both experience texts are shown or
            // blanked together.
            if (bagListData.receiveLimit.receiveExpLimit == -1)
            {
                m_desc2.text = "";
            }
            else
            {
                m_desc2.text = string.Format("关注后今日对局经验 {0}/{1}", bagListData.receiveLimit.receiveExp, bagListData.receiveLimit.receiveExpLimit);
            }
            
            SetCommonShowData();
            
            // listCount counts rows after grouping by three, not bags; 7 bags give 3 rows.
            listCount = Singleton<VillageOfAnchorMgr>.Instance.villageLuckyBagListData.Count;
            m_haveNodeObj.gameObject.SetActiveEx(listCount>0);
            m_emptyNodeObj.gameObject.SetActiveEx(listCount<=0);
            
            if (listCount > 0)
            {
                m_list.ReloadData();
            }

            if(_timeEvent != null) Timer.DestroyTimer(_timeEvent);
            // refreshSeconds comes from the latest list data, and every refresh reschedules the
            // next request, so the list is polled continuously while this window is enabled.
            _timeEvent = Timer.DelayCallBack(bagListData.refreshSeconds, (objs)=>
            {
                Singleton<VillageOfAnchorMgr>.Instance.SendLuckyBagList(0, Singleton<VillageOfAnchorMgr>.Instance.currSelectVillageId);
            });

            // SendReqList is called when there are no rows or no bag has state 1. When listCount
            // is 0 the Find is skipped.
            if (listCount == 0 || bagListData.luckyBagList.Find(data => data.state == 1) == null)
            {
                Singleton<VillageOfAnchorMgr>.Instance.SendReqList();
            }
        }

        /// <summary>
        /// Rebuilds the shared villageLuckyBagListData from luckyBagList in rows of up to three.
        /// The list is cleared first, so repeated refreshes replace it rather than append.
        /// </summary>
        public void SetCommonShowData() 
        {
            List<VillageLuckyBag> list = bagListData.luckyBagList;
        
            List<VillageLuckyBag> pointList = new List<VillageLuckyBag>();
        
            Singleton<VillageOfAnchorMgr>.Instance.villageLuckyBagListData.Clear();
            
            List<VillageLuckyBag> Pages;
        
            for (int i = 0, lens = list.Count; i < lens; i++)
            {
                pointList.Add(list[i]);
            }
            var num1 = 3;
            Pages = new List<VillageLuckyBag>();

            for (int j = 0, lensl = pointList.Count; j < lensl; j++)
            {
                Pages.Add(pointList[j]);
                // A row closes when it reaches three items or at the last bag, so only the final
                // row can be short. For example, 5 bags make rows of 3 and 2, and 0 bags make no
                // rows.
                if (j == pointList.Count - 1 || Pages.Count == num1)
                {
                    // Pages is reused and cleared, so each row is copied into a fresh list before
                    // it is stored.
                    List<VillageLuckyBag> pagedItems = new List<VillageLuckyBag>();
                    foreach (var item in Pages)
                    {
                        pagedItems.Add(item);
                    }
                    Singleton<VillageOfAnchorMgr>.Instance.villageLuckyBagListData.Add(pagedItems);
                    Pages.Clear();
                }
            }
            pointList.Clear();
        }

        #region 实现代理接口 

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return listCount;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has the same fixed height, 358.
            return 179f*2;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // Cells are recycled from the scroller's pool with m_itemPreCellView as the template,
            // so SetDate has to overwrite everything a row shows.
            VillageLuckyListItemData cellView = scroller.GetCellView(m_itemPreCellView) as VillageLuckyListItemData;
            cellView.transform.name = string.Format("cellView_{0}", dataIndex);
            // dataIndex indexes the grouped rows. It is valid because SetView sets listCount from
            // villageLuckyBagListData.Count right after rebuilding it.
            cellView.SetDate(Singleton<VillageOfAnchorMgr>.Instance.villageLuckyBagListData[dataIndex]);
            
            cellView.gameObject.SetActiveEx(true);
            return cellView;
        }
        #endregion
    }
}
