/*
 * Shows the popup for a won defence, naming the anchor from SniperAnchorMgr's sniperResult each
 * time it is enabled. Close and OK both close the popup and then open the lobby, but only when the
 * player is not at a sniping table and DefendingAnchorMgr holds defending-anchor info. The rank
 * button requests the daily, weekly and record lists for the result's streamerId. The list window
 * is opened by the daily-list update event, which the popup listens for only while enabled.
 */
using DDZ;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UISniperAnchorDefendSuccessView : UIBaseView
    {
        GameObject root;
        Button btnClose;
        Button okBtn;
        Button rankBtn;
        Text anchorName;

        public override void initView()
        {
            root = transform.Find("ContentRoot").gameObject;
            anchorName = root.transform.Find("anchorName").GetComponent<Text>();

            btnClose = root.transform.Find("btn_close").GetComponent<Button>();
            btnClose.onClick.RemoveAllListeners();
            btnClose.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorDefendSuccessView>();

                // The popup is already closed when this check runs, so the lobby opens after it is
                // gone. At a sniping table, nothing further opens.
                if (!Singleton<SniperAnchorMgr>.Instance.IsSnipingTable() && Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo != null)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILobbyView>();
                }
            });

            okBtn = root.transform.Find("okBtn").GetComponent<Button>();
            okBtn.onClick.RemoveAllListeners();
            okBtn.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorDefendSuccessView>();

                if (!Singleton<SniperAnchorMgr>.Instance.IsSnipingTable() && Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo != null)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILobbyView>();
                }
            });

            rankBtn = root.transform.Find("rankBtn").GetComponent<Button>();
            rankBtn.onClick.RemoveAllListeners();
            rankBtn.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                // The same three requests as the loss popup. This view opens nothing itself until
                // the update event fires.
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
            // Paired with the Unregister in OnDisable, so the handler is active only while this
            // popup is visible.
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
            SniperResult sniperResult = Singleton<SniperAnchorMgr>.Instance.sniperResult;

            // The name is wrapped in corner brackets; for example, a name A shows as 【A】.
            anchorName.text = $"【{sniperResult.name}】";
        }
    }
}
