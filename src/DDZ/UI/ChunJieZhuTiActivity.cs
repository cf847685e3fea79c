/*
 * Shows an activity card with a background image loaded from a URL and two buttons. On Awake it
 * binds the image from UIRuntimeComponents, records a window-view analytics event, and hooks every
 * MButton the component lists to one click handler. The public SetView(object) then sets the image
 * from an ActivityChunJieZhuTiResult. Clicks are dispatched by eventID: one clears the push-window
 * queue and requests turntable info, the other clears it and opens the UIGoFastMain window, and
 * each logs its own analytics event. OnDestroy strips the listeners and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class ChunJieZhuTiActivity : DDZMonoBehaviour
    {
        public URLRawImage m_bg_URLRawImage;

        #region EventCodec
        
        /// <summary>
        /// Values must match the eventID set on each MButton, since OnButtonClick compares the
        /// button's id against these casts.
        /// </summary>
        private enum MButtonEventID
        {
            btn_1 = 1,
            btn_2 = 2,
        }
        
        #endregion
        
        #region UI Methods

        public void InitUi()
        {
            UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
            // Reset comes before the CurrentObject read so reading starts from the first stored
            // object; any added field would have to be read in the component's stored order.
            components.Reset();
            m_bg_URLRawImage = components.CurrentObject() as URLRawImage;
        }
        #region EventMethods
        
        private void RegisterButton()
        {
            UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
            // Adopts the component's button list as this class's list, then registers each entry;
            // the Contains check in AddButtonListener keeps entries from being added twice.
            ButtonList = components.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var button = ButtonList[i];
                AddButtonListener(button);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backward because RemoveButtonListener removes each button from this same list;
            // starting from the end keeps the lower indexes valid.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var button = ButtonList[i];
                RemoveButtonListener(button);
            }
            
            ButtonList.Clear();
            // TrimExcess after Clear also drops the list's spare capacity.
            ButtonList.TrimExcess();
        }
        
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                // Clearing first means registering the same button again replaces its handler
                // instead of stacking a second call.
                mButton.onClick.RemoveAllListeners();
                mButton.onClick.AddListener(() => { OnButtonClick(mButton); });
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        
        #endregion

        #endregion


        private List<MButton> ButtonList = new List<MButton>();

        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
            // The parameterless SetView is empty; content arrives only when the object overload is
            // called with a result.
            SetView();
        }

        protected  void OnDestroy()
        {
            UnRegisterButton();
        }

        private void InitView()
        {

            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "xinchun_window", "card1" , "activity");
        }

        private void SetView()
        {

        }

        public void SetView(object msg)
        {
            var result = msg as ActivityChunJieZhuTiResult;

            // Any other message type, or null, leaves the image as it was.
            if (result != null)
            {
                m_bg_URLRawImage.ImgUrl = result.result.pic;

            }
        }

        private void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // A button whose HasBeenClicked returns true is ignored.
            if (mButton.HasBeenClicked())
            {
                return;
            }

            switch (mButton.eventID)
            {
                case (int) MButtonEventID.btn_1:
                    Singleton<PushWindowMgr>.Instance.ClearPushList();
                    Singleton<DualDanTurntableMgr>.Instance.ReqDualDanTurntableInfo(1);
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "xinchun_btn", "card1" , "activity", "card2", "spin");
                    break;
                case (int) MButtonEventID.btn_2:
                    Singleton<PushWindowMgr>.Instance.ClearPushList();
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGoFastMain>();
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "xinchun_btn", "card1" , "activity", "card2", "play");
                    break;
                default:
                    break;
            }
        }
    }
}
