/*
 * Shows the result popup for a lost defence, reading the loss from SniperAnchorMgr's sniperResult
 * on every enable. The rank button does not open the list itself. It sends the daily, weekly and
 * record requests for the result's streamerId, and the list window opens when the daily-list
 * update event arrives. That handler is registered on enable and removed on disable, so only a
 * visible popup reacts to the event.
 */
using DDZ;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UISniperAnchorDefendFailView : UIBaseView
    {
        GameObject root;
        Button btnClose;
        Button okBtn;
        Button rankBtn;
        Text lostCoin;
        Text tips;

        GameObject box;

        public override void initView()
        {
            root = transform.Find("ContentRoot").gameObject;
            lostCoin = root.transform.Find("box/lostCoin").GetComponent<Text>();
            tips = root.transform.Find("tips").GetComponent<Text>();
            box = root.transform.Find("box").gameObject;

            btnClose = root.transform.Find("btn_close").GetComponent<Button>();
            // Clearing first keeps exactly one handler on each button even if initView runs more
            // than once. Close and OK do the same thing: they only close this popup.
            btnClose.onClick.RemoveAllListeners();
            btnClose.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorDefendFailView>();
            });

            okBtn = root.transform.Find("okBtn").GetComponent<Button>();
            okBtn.onClick.RemoveAllListeners();
            okBtn.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorDefendFailView>();
            });

            rankBtn = root.transform.Find("rankBtn").GetComponent<Button>();
            rankBtn.onClick.RemoveAllListeners();
            rankBtn.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // All three lists are requested for the same streamer. The popup stays open, and
                // the list window appears only once the daily-list update event fires.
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
            // Paired with the Unregister in OnDisable, so a hidden popup no longer opens the list
            // window on later updates.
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

            lostCoin.text = GameCommon.ConvertLongNum2DisplayStr(sniperResult.count);
            // A loss of 0 shows the alternate tip and hides the box holding the amount. Any
            // nonzero loss shows the box with the formatted amount.
            if(sniperResult.count == 0)
            {
                tips.text = "你又被水友打破产了";
                box.SetActive(false);
            }
            else
            {
                tips.text = "你又被水友打败了";
                box.SetActive(true);
            }
        }
    }
}
