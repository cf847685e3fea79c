/*
 * Shows a full-screen promotional popup whose background image URL comes from BuyuHallActMgr's
 * buyuPopwndItem, and reports each open and close to GAManager from OnEnable and OnDisable. The
 * close button and the bgClose area only dismiss the popup. Clicking the background image
 * dismisses it and then enters the Buyu scene. Both paths go through CloseBuyuActWin, so the
 * push-window event is sent in the same way either way.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIBuyuHallActView : UIAniBaseView
    {
        private Button closeWinBtn;
        private Button bgBtn;
        private Button bgCloseBtn;
        private URLRawImage bgRawImage;

        public override void initView()
        {
            base.initView();
            // These are fixed prefab paths; if a node is renamed, Find returns null and the
            // GetComponent call on it throws.
            this.closeWinBtn = this.transform.Find("ContentRoot/buttons/close").GetComponent<Button>();
            this.bgBtn = this.transform.Find("ContentRoot/Background/Bg").GetComponent<Button>();
            this.bgCloseBtn = this.transform.Find("ContentRoot/Background/bgClose").GetComponent<Button>();
            this.bgRawImage = this.transform.Find("ContentRoot/Background/Bg/Image").GetComponent<URLRawImage>();
            GameCommon.RegisterButtonClickEvent(this.closeWinBtn, this.CloseWinBtnFunc, true, false);
            GameCommon.RegisterButtonClickEvent(this.bgBtn, this.GoBuyuBtnFunc, true, true);
            GameCommon.RegisterButtonClickEvent(this.bgCloseBtn, this.CloseWinBtnFunc, true, false);
            
            // The image URL is read once, when the view is built, so a later change to
            // buyuPopwndItem does not reach an open popup.
            this.bgRawImage.ImgUrl = MonoSingleton<BuyuHallActMgr>.Instance.buyuPopwndItem.pic;
        }
        
        protected override void OnEnable()
        {
            base.OnEnable();
            MonoSingleton<EvmeTia.GAManager>.Instance.track("OpenPopupFishWindow");
        }
		
        protected override void OnDisable()
        {
            base.OnDisable();
            MonoSingleton<EvmeTia.GAManager>.Instance.track("ClosePopupFishWindow");
        }
        
        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        void CloseWinBtnFunc(Button btn)
        {
            CloseBuyuActWin();
        }

        void CloseBuyuActWin()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBuyuHallActView>(true, null);
            // UI_PUSH_WINDOW_CLOSED is sent only while this key is in PushWindowMgr's push list.
            if (Singleton<PushWindowMgr>.Instance.WindowInPushList("popwnd.backHall.fishActivity"))
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
            }
        }

        void GoBuyuBtnFunc(Button btn)
        {
            CloseBuyuActWin();
            // The window closes first, so the CLOSED event above may fire before
            // UI_PUSH_WINDOW_OVER; only then does the scene switch start, tagged with the
            // push_window source.
            EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_OVER);
            MonoSingleton<ScenesMgr>.Instance.EnterBuyu("push_window", false, true);
            //捕鱼打点
            MonoSingleton<EvmeTia.GAManager>.Instance.track("ClickPopupFishWindow");
        }
    }
}
