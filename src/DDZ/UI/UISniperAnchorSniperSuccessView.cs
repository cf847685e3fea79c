/*
 * Shows the popup for a won sniper-anchor round. It fills the anchor name and a coin amount from
 * SniperAnchorMgr's sniperResult. initView binds the close, OK and rank buttons. Each enable
 * subscribes to the daily-list response and refreshes both texts, and each disable unsubscribes.
 * The rank button sends the daily, weekly and record requests for the result's streamerId. The
 * daily list window opens only when SniperAnchorDailyListRsp arrives while this view is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class UISniperAnchorSniperSuccessView : UIBaseView
    {
        private GameObject root;

        private Button btnClose;
        private Button okBtn;
        private Button rankBtn;

        private Text anchorName;
        private Text coin;

        public override void initView()
        {
            root = transform.Find("ContentRoot").gameObject;
            anchorName = root.transform.Find("anchorName").GetComponent<Text>();
            // The amount from result.count is written into the child named lostCoin.
            coin = root.transform.Find("lostCoin").GetComponent<Text>();

            btnClose = root.transform.Find("btn_close").GetComponent<Button>();
            // Clearing before adding keeps a single handler if initView runs again.
            btnClose.onClick.RemoveAllListeners();
            btnClose.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorSniperSuccessView>();
            });

            okBtn = root.transform.Find("okBtn").GetComponent<Button>();
            okBtn.onClick.RemoveAllListeners();
            okBtn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                // Same effect as the close button.
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorSniperSuccessView>();
            });

            rankBtn = root.transform.Find("rankBtn").GetComponent<Button>();
            rankBtn.onClick.RemoveAllListeners();
            // Does not close this window. The daily list opens later through OpenDailyListView
            // when the response event fires.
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
            // Refreshing on every enable keeps a reused window in step with the latest
            // sniperResult.
            Init();
        }


        private void RegisterEventHandler()
        {
            // Registered here and removed in OnDisable with the same method group, so the
            // subscription lasts only while the view is enabled.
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
            anchorName.text = string.Format("【{0}】", result.name);
            // The count is not printed as raw digits; it goes through
            // GameCommon.ConvertLongNum2DisplayStr for display.
            coin.text = GameCommon.ConvertLongNum2DisplayStr(result.count);
        }
    }
}
