/*
 * A hall pop-up for the carnival activity with a close button and a go button. Its background and
 * close-button images can come from URLs held in CarnivalMgr. Closing raises
 * CloseCommonActivityMainPop after the window closes. Going records the entry source, opens
 * UICommonActivityView and logs the entry.
 */
using DDZ.UI;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// 狂欢活动大厅弹出界面
    /// </summary>
    public class UICommonActivityMainPopView : UIBaseView
    {
        private Button _closeBtn;
        private Button _goActBtn;
        private URLRawImage _bg;
        private URLRawImage _close;

        public override void initView()
        {
            _closeBtn = transform.Find("ContentRoot/btn_close").GetComponent<Button>();
            // Listeners are cleared before adding, so a repeated initView does not stack handlers.
            _closeBtn.onClick.RemoveAllListeners();
            _closeBtn.onClick.AddListener(()=>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICommonActivityMainPopView>();
                
                EventCenter.Instance.SendEvent(EventType.CloseCommonActivityMainPop);
            });
            _goActBtn = transform.Find("ContentRoot/btn_go").GetComponent<Button>();
            _goActBtn.onClick.RemoveAllListeners();
            _goActBtn.onClick.AddListener(()=>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICommonActivityMainPopView>();
                
                // Set before the activity view opens. That view's close button compares it with
                // "activity_qingming", so after entering from here, closing goes to the lobby.
                MonoSingleton<CarnivalMgr>.Instance.GaEnterType = "hall_pop_qingming";
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonActivityView>();
                // 狂欢活动入口打开界面埋点
                MonoSingleton<GAHelper>.Instance.GACarnivalEnter("hall_pop_qingming");
            });
            _bg = transform.Find("ContentRoot/bg").GetComponent<URLRawImage>();
            _close = transform.Find("ContentRoot/btn_close/image").GetComponent<URLRawImage>();
            
            string imgBg = MonoSingleton<CarnivalMgr>.Instance.HallPopWndBgImageUrl;
            // Only values starting with "https" are applied; null or any other string keeps the
            // prefab image.
            if (imgBg != null && imgBg.StartsWith("https"))
            {
                _bg.ImgUrl = imgBg;
            }
            
            string imgClose = MonoSingleton<CarnivalMgr>.Instance.HallPopWndCloseImageUrl;
            if (imgClose != null && imgClose.StartsWith("https"))
            {
                _close.ImgUrl = imgClose;
            }
        }
    }
}
