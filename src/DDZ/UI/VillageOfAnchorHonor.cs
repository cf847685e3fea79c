/*
 * Shows weekly honor rankings for the selected village under two tabs, "juji" (type 1) and
 * "cishan" (type 2). initView resolves its serialized components in a fixed order. Awake then
 * prepares the scroller and the default tab visuals, and schedules a re-request at the next Sunday
 * timestamp. Each enable subscribes UI_VILLAGEHONOR_REFRESH and selects tab 1, which requests that
 * tab's data for VillageOfAnchorMgr.currSelectVillageId. On the event, SetView reads the manager's
 * list for curSelectType and reloads the scroller.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;
using System.Collections.Generic;

namespace DDZ.UI
{
    public class VillageOfAnchorHonor : UIBaseView, IEnhancedScrollerDelegate
    {
        public UISoundButton m_btn_close_UISoundButton;
        public Toggle m_toggle1_Toggle;
        public Toggle m_toggle2_Toggle;
        public RectTransform m_toggle1UnSelect_RectTransform;
        public RectTransform m_toggle1Select_RectTransform;
        public RectTransform m_toggle2UnSelect_RectTransform;
        public RectTransform m_toggle2Select_RectTransform;
        public EnhancedScroller m_list_EnhancedScroller;
        public RectTransform m_itemNode_RectTransform;
        public GameObject m_jujiImg_GameObject;
        public GameObject m_cishanImg_GameObject;
        private EnhancedScrollerCellView itemScrollerCellView;
        private int listCount;
        private EnhancedScroller scrollList;
        public int curSelectType = 1;
        public List<VillageOfAnchorHonorInfo> honorRankList;
        /// <summary>
        /// Mutes the click sound for the first OnSelectJujiToogle call only. Later enables and
        /// clicks play it.
        /// </summary>
        public bool isFiurstShow = true;    


        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // CurrentObject walks the components in their stored order after Reset. Every
            // assignment below depends on that order, and a mismatch makes the as-cast yield null.
            UIRuntimeComponents components = this.gameObject.GetComponent<UIRuntimeComponents>();

            // 默认定位到第一个
            components.Reset();
            m_btn_close_UISoundButton = components.CurrentObject() as UISoundButton;

            m_toggle1_Toggle = components.CurrentObject() as Toggle;

            m_toggle2_Toggle = components.CurrentObject() as Toggle;

            m_toggle1UnSelect_RectTransform = components.CurrentObject() as RectTransform;

            m_toggle1Select_RectTransform = components.CurrentObject() as RectTransform;

            m_toggle2UnSelect_RectTransform = components.CurrentObject() as RectTransform;

            m_toggle2Select_RectTransform = components.CurrentObject() as RectTransform;

            m_list_EnhancedScroller = components.CurrentObject() as EnhancedScroller;

            m_itemNode_RectTransform = components.CurrentObject() as RectTransform;

            m_jujiImg_GameObject = components.CurrentObject() as GameObject;

            m_cishanImg_GameObject = components.CurrentObject() as GameObject;

        }


        protected override void Awake()
        {
            base.Awake();//必须
            // InitView reads fields that InitUi assigns, so those fields must already be set when
            // Awake reaches here.
            InitView();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_VILLAGEHONOR_REFRESH, SetView);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_VILLAGEHONOR_REFRESH, SetView);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            // Each time the window is enabled, it returns to tab 1 and requests juji data.
            m_toggle1_Toggle.isOn = true;
            OnSelectJujiToogle(true);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        public override void OnAddListener()
        {
            // Clearing listeners first means repeated calls leave one handler per toggle.
            m_toggle1_Toggle.onValueChanged.RemoveAllListeners();
            m_toggle1_Toggle.onValueChanged.AddListener((isOn) =>
            {
          
                OnSelectJujiToogle(isOn);
            });

            m_toggle2_Toggle.onValueChanged.RemoveAllListeners();
            m_toggle2_Toggle.onValueChanged.AddListener((isOn) =>
            {
                OnSelectCishanToogle(isOn);
            });
            m_btn_close_UISoundButton.RemoveAllListeners();
            m_btn_close_UISoundButton.AddListener(() => { MonoSingleton<DDZUIMgr>.Instance.CloseWindow<VillageOfAnchorHonor>(); });
        }

        public void OnSelectJujiToogle(bool isOn)
        {
            if (isFiurstShow)
            {
                isFiurstShow = false;
            }
            else
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            }
         


            m_toggle1Select_RectTransform.gameObject.SetActiveEx(isOn);
            m_toggle1UnSelect_RectTransform.gameObject.SetActiveEx(!isOn);
            // The juji/cishan images are set whatever isOn is, so whichever handler runs last
            // decides the image shown.
            m_jujiImg_GameObject.SetActiveEx(true);
            m_cishanImg_GameObject.SetActiveEx(false);
            if (isOn)
            {
                curSelectType = 1;  
                // The request is keyed by currSelectVillageId, which VillageOfAnchorItem sets
                // before opening the village view.
                Singleton<VillageOfAnchorMgr>.Instance.SendHonorMgr(Singleton<VillageOfAnchorMgr>.Instance.currSelectVillageId, "juji");
            }
        }
        public void OnSelectCishanToogle(bool isOn)
        {
            // The sound plays on every call, unlike tab 1's first-call mute.
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            m_toggle2Select_RectTransform.gameObject.SetActiveEx(isOn);
            m_toggle2UnSelect_RectTransform.gameObject.SetActiveEx(!isOn);
            m_jujiImg_GameObject.SetActiveEx(false);
            m_cishanImg_GameObject.SetActiveEx(true);
            if (isOn)
            {
                curSelectType = 2;  

                Singleton<VillageOfAnchorMgr>.Instance.SendHonorMgr(Singleton<VillageOfAnchorMgr>.Instance.currSelectVillageId, "cishan");
            }
        }

        public override void OnRemoveListener()
        {
          
        }

        public void InitView()
        {
            scrollList = m_list_EnhancedScroller;
            itemScrollerCellView = m_itemNode_RectTransform.GetComponent<EnhancedScrollerCellView>();
            scrollList.Delegate = this;
            m_itemNode_RectTransform.gameObject.SetActiveEx(false);
            m_toggle1Select_RectTransform.gameObject.SetActiveEx(true);
            m_toggle1UnSelect_RectTransform.gameObject.SetActiveEx(false);
            m_toggle2Select_RectTransform.gameObject.SetActiveEx(false);
            m_toggle2UnSelect_RectTransform.gameObject.SetActiveEx(true);
            m_jujiImg_GameObject.SetActiveEx(true);
            m_cishanImg_GameObject.SetActiveEx(false);
           
            // Scheduled once per Awake, not on each enable.
            NextSundayRefresh();
        }

        public void SetView()
        {
            // The list is chosen by the tab that is current when the event arrives, not by which
            // request produced it.
            if (curSelectType == 1)
            {
                honorRankList = Singleton<VillageOfAnchorMgr>.Instance.honorData_Juji.rankList;
            }
            else
            {
                honorRankList = Singleton<VillageOfAnchorMgr>.Instance.honorData_Cishan.rankList;
            }
            // listCount must be updated before ReloadData, since GetNumberOfCells returns it.
            listCount = honorRankList.Count;
            scrollList.ReloadData(0);
        }

        public void NextSundayRefresh()
        {
            // NowTimer is divided by 1000 so it matches the unit of GetNextSundayTimerStamp. For
            // example, now = 5000000 gives 5000, and a stamp of 5600 gives a delay of 600.
            long nowTime_utc = GameCommon.NowTimer() / 1000;
            Timer.DelayCallBack(GameCommon.GetNextSundayTimerStamp() - nowTime_utc, (obj) =>
            {
                // The tab is checked when the timer fires, so the refresh follows whichever tab is
                // selected then.
                if (curSelectType == 1)
                {
                    Singleton<VillageOfAnchorMgr>.Instance.SendHonorMgr(Singleton<VillageOfAnchorMgr>.Instance.currSelectVillageId, "juji");
                }
                else
                {
                    Singleton<VillageOfAnchorMgr>.Instance.SendHonorMgr(Singleton<VillageOfAnchorMgr>.Instance.currSelectVillageId, "cishan");
                }
            });
        }

     
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return listCount;
        }


        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Honor rows are a fixed 72 units tall.
            return 72;
        }



        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The template must carry VillageOfAnchorHonorItem, or the cast yields null.
            VillageOfAnchorHonorItem cellView = scroller.GetCellView(itemScrollerCellView) as VillageOfAnchorHonorItem;
            cellView.transform.name = string.Format("cellView_{0}", dataIndex);
            cellView.SetDate(honorRankList[dataIndex], dataIndex, curSelectType);
            cellView.gameObject.SetActiveEx(true);
            return cellView;
        }
    }
}
