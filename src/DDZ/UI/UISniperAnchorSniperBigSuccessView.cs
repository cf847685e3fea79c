/*
 * Announces a successful snipe with the streamer's name and offers a path to the rankings. The
 * close and OK buttons both just close the window. The rank button sends daily, weekly and record
 * list requests for the streamer in the manager's sniperResult. When the daily list update event
 * arrives while this view is enabled, the daily list window opens. The handler is registered on
 * enable and removed on disable, so a reply that arrives after closing opens nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ.UI
{
    /// <summary>
    /// 狙击成功
    /// </summary>
    public class UISniperAnchorSniperBigSuccessView : UIBaseView
    {
        private GameObject root;
        private Button btnClose;
        private Button okBtn;
        private Button rankBtn;
        private Text anchorName;

        public override void initView() 
        {
            root = transform.Find("ContentRoot").gameObject;
            // ①恭喜狙击成功
            anchorName = root.transform.Find("anchorName").GetComponent<Text>();
            btnClose = root.transform.Find("btn_close").GetComponent<Button>();
            btnClose.onClick.RemoveAllListeners();
            btnClose.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorSniperBigSuccessView>();
            });
            okBtn = root.transform.Find("okBtn").GetComponent<Button>();
            okBtn.onClick.RemoveAllListeners();
            okBtn.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorSniperBigSuccessView>();
            });
            // ②查看排行榜
            rankBtn = root.transform.Find("rankBtn").GetComponent<Button>();
            rankBtn.onClick.RemoveAllListeners();
            rankBtn.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                // All three requests go out together, but only the daily list reply is listened
                // for here.
                Singleton<SniperAnchorMgr>.Instance.SendReqDailyList(Singleton<SniperAnchorMgr>.Instance.sniperResult.streamerId);
                Singleton<SniperAnchorMgr>.Instance.SendReqWeekRankList(Singleton<SniperAnchorMgr>.Instance.sniperResult.streamerId);
                Singleton<SniperAnchorMgr>.Instance.SendReqRecordList(Singleton<SniperAnchorMgr>.Instance.sniperResult.streamerId);
            });
        }

        protected override void OnEnable() 
        {
            base.OnEnable();
            RegisterEventHandler();
            Init();
        }

        private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_DAILYLIST_UPDATE, OpenDailyListView);
        }

        protected override void OnDisable() 
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_DAILYLIST_UPDATE, OpenDailyListView);
        }

        private void OpenDailyListView()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDailyListView>();
        }

        public void Init() 
        {
            // sniperResult must be set before the window is enabled; the name is wrapped in 【】
            // brackets.
            SniperResult result= Singleton<SniperAnchorMgr>.Instance.sniperResult;
            anchorName.text = string.Format("【{0}】", result.name);
        }
    }
}
