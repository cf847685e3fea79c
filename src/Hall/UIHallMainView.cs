/*
 * Hall main panel. Awake wires the start button and subscribes to hall info, quick start results
 * and the plugin game update event. OnEnable slides the page view in from the right after a short
 * delay and blanks every plugin page. The update event then refills the pages from
 * PluginGamesModel.
 */
using DDZ;
using Core;
using DG.Tweening;
using HybridCLR;
using QFramework;
using CustomTimer;
using Hall.Store;
using UnityEngine.UI;

namespace Hall
{
    public class UIHallMainView : UIPanel
    {
        public UIPageView pageview;
        public UIHallTopView top_root;
        public UIHallBottomView bottom_root;
        

        public UIHallMoreGame node_more;
        public UIScaleButton btn_start;

        public HallPluginPage[] pluginPages;
        void Awake()
        {
            btn_start.onClick.AddListener(OnBtnStartClick);
            NetManager.Instance.RegisterMsg<HallInfoResult>(OnHallInfo);
            NetManager.Instance.RegisterMsg<QuickStartResult>(OnQuickStart);
            TypeEventSystem.Global.Register<EventPluginGameUpdate>(OnPluginGameUpdate);
        }
        
        void OnEnable() {
            int width = UnityEngine.Screen.width;
            // Offsetting by the screen width pushes the page view one screen to the right before
            // it slides in.
            pageview.rectTransform.offsetMin = new UnityEngine.Vector2(width, 0);
            pageview.rectTransform.offsetMax = new UnityEngine.Vector2(width, 0);

            CustomTimer.Timer.Register(0.5f,()=>
            {
                pageview.LayoutAllPage();
                pageview.ScrollToIndex(0);
                // Tweens x to 0 over one second with an OutBack ease. On completion the offsets
                // are reset to zero so the view sits flush.
                pageview.rectTransform.DOMoveX(0, 1)
                    .SetEase(Ease.OutBack).OnComplete(() =>
                    {
                        pageview.rectTransform.offsetMin = new UnityEngine.Vector2(0, 0);
                        pageview.rectTransform.offsetMax = new UnityEngine.Vector2(0, 0);
                    });

            });
            for (int i = 0; i < pluginPages.Length; ++i) {
                // A null page hides every node until page data arrives.
                pluginPages[i].SetContent(null);
            }
        }
        
        protected override void OnClose() {}

        void OnBtnStartClick()
        {
            // Sends a store purchase for a fixed product id.
            var cmd = new StoreBuy("TY9999C0003001");
            NetManager.Instance.SendCmd(cmd);
        }

        public void OnHallInfo(MsgResultBase result)
        {
            
        }

        public void OnQuickStart(MsgResultBase result)
        {
            var rst = result as QuickStartResult;
            DLog.Log($"room:{rst.Data.roomId},table:{rst.Data.tableId},seat:{rst.Data.seatId},isMatching:{rst.Data.matching}");
        }

        void OnPluginGameUpdate(EventPluginGameUpdate e)
        {
            var pageInfo = QFramework.Singleton<PluginGamesModel>.Instance.GetPageInfos();
            // Pages pair up by index up to the shorter array: three page infos and two pages fill
            // both pages and drop the third.
            for (int i = 0; pageInfo != null && i < pageInfo.Length && i < pluginPages.Length; ++i) {
                pluginPages[i].SetContent(pageInfo[i]); 
            }
        }
    }
}
