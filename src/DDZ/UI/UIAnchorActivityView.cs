/*
 * Shows a window with a close button and three activity entry buttons. Each entry click plays a
 * sound, sends its request through a manager singleton and closes the window. The first two
 * entries carry red dots driven by counts on RedPointMgr. Those dots are set once in initView.
 * OnEnable then registers event listeners that re-read the counts whenever the matching refresh
 * events fire. OnRemoveListener unregisters the same pairs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIAnchorActivityView : UIBaseView
    {
        private Button btn_x;
        private Button jjzb;
        private Button bwzb;
        private Button xzbs;
        /// <summary>
        /// Each red dot is a child named redPoint under its entry button, and each description text
        /// is a child named desc.
        /// </summary>
        private GameObject jjzbRed;
        private GameObject bwzbRed;
        private GameObject xzbsRed;
        Text jjzbDesc;
        Text bwzbDesc;
        Text xzbsDesc;

        public override void initView()
        {
            // All lookups are relative to ContentRoot; if a child is renamed or moved in the
            // prefab, Find returns null and the GetComponent call or gameObject access chained on
            // it throws.
            var contentRoot = transform.Find("ContentRoot");
            btn_x = contentRoot.Find("btn_x").GetComponent<Button>();
            jjzb = contentRoot.Find("IconLayout/jjzb").GetComponent<Button>();
            bwzb = contentRoot.Find("IconLayout/bwzb").GetComponent<Button>();
            xzbs = contentRoot.Find("IconLayout/xzbs").GetComponent<Button>();
            jjzbRed = jjzb.transform.Find("redPoint").gameObject;
            bwzbRed = bwzb.transform.Find("redPoint").gameObject;
            xzbsRed = xzbs.transform.Find("redPoint").gameObject;
            jjzbDesc = jjzb.transform.Find("desc").GetComponent<Text>();
            bwzbDesc = bwzb.transform.Find("desc").GetComponent<Text>();
            xzbsDesc = xzbs.transform.Find("desc").GetComponent<Text>();

            btn_x.onClick.AddListener(CloseView);
            jjzb.onClick.AddListener(OnSniperAnchorBtnClick);
            bwzb.onClick.AddListener(OnDefendingAnchorBtnClick);
            xzbs.onClick.AddListener(OnZijiansaiBtnClick);
            // The red dots are set here from the counts current at init time; later changes arrive
            // only through the events registered in OnAddListener.
            RefreshSniperAnchorRedPoint();
            RefreshDefendingAnchorRedPoint();
            InitDesc();
        }
        private void InitDesc()
        {
        }
        private void CloseView()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIAnchorActivityView>();
        }
        public void OnAddListener()
        {
            // Registration runs on every enable, and each pair of event and handler matches one
            // removed in OnRemoveListener.
            EventCenter.Instance.Register(UIEventType.UI_SniperAnchor_RedPoint_Refresh, RefreshSniperAnchorRedPoint);
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_REDPOINT_REFRESH, RefreshDefendingAnchorRedPoint);
        }
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_SniperAnchor_RedPoint_Refresh, RefreshSniperAnchorRedPoint);
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_REDPOINT_REFRESH, RefreshDefendingAnchorRedPoint);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            OnAddListener();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        //更新绝地主播红点信息
        private void RefreshSniperAnchorRedPoint()
        {
            int sniperAnchorRedCount = MonoSingleton<RedPointMgr>.Instance.sniperAnchorRedCount;
            // The implicit UnityEngine.Object check is false for a null or destroyed object, so an
            // event arriving after the view is torn down changes nothing.
            if (jjzbRed)
            {
                // A count of 0 hides the dot, and any positive count, e.g. 3, shows it.
                jjzbRed.gameObject.SetActive(sniperAnchorRedCount > 0);
            }
        }
        //更新保卫主播红点信息
        private void RefreshDefendingAnchorRedPoint()
        {
            if (bwzbRed)
            {
                int defendingAnchorRedCount = MonoSingleton<RedPointMgr>.Instance.defendingAnchorRedCount;
                bwzbRed.gameObject.SetActive(defendingAnchorRedCount > 0);
            }
        }
        void OnSniperAnchorBtnClick()
        {
            // Without hall info the click is ignored entirely: no sound, no request, and the
            // window stays open.
            if (LobbyMgr.Instance._hallInfo == null) return;
            //检查是否在参赛中有位置
            if ((null != LobbyMgr.Instance.defendingAnchorInfo) && LobbyMgr.Instance.defendingAnchorInfo.location > -1)
            {
                // A location of -1 or below lets the click through; 0 or above returns here with
                // the window still open.
                return;
            }
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<EvmeTia.GAManager>.Instance.track("ClickLobbyJujiButton");
            Singleton<SniperAnchorMgr>.Instance.SendReqAnchorList();//发请求设置活动页签
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIAnchorActivityView>();
        }

        void OnDefendingAnchorBtnClick()
        {
            if (LobbyMgr.Instance._hallInfo == null) return;
            //检查是否在参赛中有位置
            if ((null != LobbyMgr.Instance.defendingAnchorInfo) && LobbyMgr.Instance.defendingAnchorInfo.location > -1)
            {
                return;
            }
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            Singleton<DefendingAnchorMgr>.Instance.SendAnchorList2();//发请求设置活动页签
            // These two strings are the payload sent with the "Battle" game event below.
            string[] data = new string[] { "card1", "enterList" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Battle", data);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIAnchorActivityView>();
        }

        void OnZijiansaiBtnClick()
        {

            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Unlike the other two entries, this handler has no hall-info or location check; it
            // always plays the sound, sends the password request with the current InitInfoType,
            // and closes.
            Singleton<AnchorCompetitionMgr>.Instance.SendReqSendPassWord((int)JJZB_PASSWORD.JJZB_PASSWORD_REQUEST, Singleton<AnchorCompetitionMgr>.Instance.InitInfoType);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIAnchorActivityView>();
        }
    }
}
