/*
 * A popup for the endgame mode with two variants, quitting a level or retrying it. initView finds
 * the text and buttons by fixed child paths and wires the click handlers, so it must run before
 * SetShow. SetShow fills the message, shows the heart cost and toggles which buttons are visible.
 * It also stores the variant in windowName, which each click handler reuses when logging analytics
 * events.
 */
using DDZ.UI;
using FMODUnity;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZCanjuTipView:UIAniBaseView
    {
        private Text _tip;
        private Text _reduceCountText;

        private Button _yesBtn;
        private Button _closeBtn;
        private Button _cancelBtn;
        private Button _retryBtn;
        private bool _hasFinished;

        string windowName;
        public override void initView()
        {
            base.initView();
            
            // These paths must match the prefab hierarchy; Transform.Find returns null for a
            // missing child, and GetComponent on that null would throw.
            _tip = transform.Find("ContentRoot/BackGround/UIWindowMiddleBg/content/word").GetComponent<Text>();
            _reduceCountText = transform.Find("ContentRoot/BackGround/UIWindowMiddleBg/bg/btn_retry/count").GetComponent<Text>();
            _yesBtn = transform.Find("ContentRoot/BackGround/UIWindowMiddleBg/bg/btn_yes").GetComponent<Button>();
            _closeBtn = transform.Find("ContentRoot/BackGround/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            _cancelBtn = transform.Find("ContentRoot/BackGround/UIWindowMiddleBg/bg/btn_cancel").GetComponent<Button>();
            _retryBtn = transform.Find("ContentRoot/BackGround/UIWindowMiddleBg/bg/btn_retry").GetComponent<Button>();
            
            
            _yesBtn.onClick.AddListener(OnClickYesBtn);
            _closeBtn.onClick.AddListener(OnClickCloseBtn);
            // Cancel and close share one handler, so both only dismiss the popup and log the
            // button.
            _cancelBtn.onClick.AddListener(OnClickCloseBtn);
            _retryBtn.onClick.AddListener(OnClickRetryBtn);
            
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            
        }

        public void SetShow(bool isRetry,string tip)
        {
            _tip.text = tip;
            // Shows the heart cost of starting the level as a negative number, e.g. an hpCost of 1
            // displays as -1, read from the current level start info each time the popup is shown.
            _reduceCountText.text = "-"+MonoSingleton<DDZCanjuMgr>.Instance.LevelStartInfo.hpCost.ToString();
            _yesBtn.gameObject.SetActive(!isRetry);
            _cancelBtn.gameObject.SetActive(!isRetry);
            _retryBtn.gameObject.SetActive(isRetry);

            // windowName is only set here and is read by all three click handlers, so SetShow must
            // run before any button can be clicked.
            windowName = isRetry ? "retrywindow" : "quitwindow";
            MonoSingleton<GAHelper>.Instance.GANewCanjuWindowShow(windowName, "");

        }

        void OnClickYesBtn()
        {
            
            MonoSingleton<GAHelper>.Instance.GANewCanjuOutCardList();
            MonoSingleton<GAHelper>.Instance.GANewCanjuLevelAction("newCanjuLevelFail");
            // Confirming the quit logs the played cards and a level failure before asking the
            // manager for level info and closing the popup.
            MonoSingleton<DDZCanjuMgr>.Instance.SendReqLevelsInfo(true);

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuTipView>();

            var param = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel;
            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick(windowName, "confirm", "");
            MonoSingleton<GAHelper>.Instance.GANewCanjuLevelAction("newCanjuBackHall");
        }

        void OnClickCloseBtn()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuTipView>();

            var param = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel;
            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick(windowName, "close", "");
        }

        void OnClickRetryBtn()
        {
            MonoSingleton<DDZCanjuMgr>.Instance.HeartWindowOpenReason = "retrywindow";
            MonoSingleton<DDZCanjuMgr>.Instance.SendReqStartGame();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuTipView>();

            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick(windowName, "retry", "");

            
            // HeartCount is read after the start request has already been sent, and the failure is
            // only logged when it is above zero.
            if(MonoSingleton<DDZCanjuMgr>.Instance.HeartCount>0)
            {
                MonoSingleton<GAHelper>.Instance.GANewCanjuOutCardList();
                MonoSingleton<GAHelper>.Instance.GANewCanjuLevelAction("newCanjuLevelFail");
            }
        }

    }
}
