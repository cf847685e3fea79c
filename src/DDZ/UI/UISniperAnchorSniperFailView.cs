/*
 * Shows the popup for a lost sniper-anchor round, using the anchor name from SniperAnchorMgr's
 * sniperResult, with close, OK and rank buttons. initView wires the buttons. Each time the window
 * is enabled, it subscribes to the daily-list response and refreshes the name text; it
 * unsubscribes when disabled. The rank button only sends the daily, weekly and record requests for
 * the result's streamerId. The daily list window opens later, when SniperAnchorDailyListRsp
 * arrives while this view is still enabled.
 */
using UnityEngine.UI;
using UnityEngine;
namespace DDZ.UI
{
    public class UISniperAnchorSniperFailView : UIBaseView
    {
        private GameObject root;

        private Button btnClose;
        private Button okBtn;
        private Button rankBtn;

        private Text anchorName;

        public override void initView()
        {
            root = transform.Find("ContentRoot").gameObject;
            anchorName = root.transform.Find("anchorName").GetComponent<Text>();

            btnClose = root.transform.Find("btn_close").GetComponent<Button>();
            // Listeners are cleared first, so running initView again on the same object still
            // leaves one handler per button.
            btnClose.onClick.RemoveAllListeners();
            btnClose.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorSniperFailView>();
            });

            okBtn = root.transform.Find("okBtn").GetComponent<Button>();
            okBtn.onClick.RemoveAllListeners();
            // The OK button does exactly what the close button does.
            okBtn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorSniperFailView>();
            });

            rankBtn = root.transform.Find("rankBtn").GetComponent<Button>();
            rankBtn.onClick.RemoveAllListeners();
            // This window stays open here. The daily list appears only when the response event
            // calls OpenDailyListView.
            rankBtn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                //打开当天榜
                //请求日榜数据
                Singleton<SniperAnchorMgr>.Instance.SendReqDailyList(Singleton<SniperAnchorMgr>.Instance.sniperResult.streamerId);
                //请求周榜数据
                Singleton<SniperAnchorMgr>.Instance.SendReqWeekRankList(Singleton<SniperAnchorMgr>.Instance.sniperResult.streamerId);
                //请求战绩
                Singleton<SniperAnchorMgr>.Instance.SendReqRecordList(Singleton<SniperAnchorMgr>.Instance.sniperResult.streamerId);
            });

        }
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            // Init runs on every enable, so a reused window shows the current sniperResult, not
            // the one from its first display.
            Init();
        }


        private void RegisterEventHandler()
        {
            // Must stay paired with the Unregister in OnDisable. The same method group goes to
            // both, so the handler can be matched for removal.
            DDZ.EventCenter.Instance.Register(EventIDDefine.SniperAnchorDailyListRsp, OpenDailyListView);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        private void UnRegisterEventHandler()
        {
            DDZ.EventCenter.Instance.Unregister(EventIDDefine.SniperAnchorDailyListRsp, OpenDailyListView);
        }
        private void OpenDailyListView()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDailyListView>();
        }

        public void Init()
        {
            var result = Singleton<SniperAnchorMgr>.Instance.sniperResult;
            // Only result.name is inserted; the coloured prefix is fixed text.
            anchorName.text = string.Format("<color=#65CEFF>很遗憾！你没有战胜</color>【{0}】", result.name);
        }
    }
}
