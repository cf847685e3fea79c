/*
 * Shows a peak-race activity card whose background image comes from a URL and whose go button
 * appears only when the result allows a jump. Awake binds the image and button object from
 * UIRuntimeComponents in order and attaches each listed MButton to OnButtonClick. SetView(object)
 * applies an ActivityPeakRaceResult. A click on the go button opens the peak race main view at the
 * My anchor, closes the bulletin activity window and logs an analytics event. OnDestroy removes
 * the listeners and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class PeakRaceActivity : DDZMonoBehaviour
    {
        public URLRawImage m_bg_URLRawImage;
        public GameObject m_btn_go_GameObject;

        private bool canJump = false;

        #region EventCodec
        
        /// <summary>
        /// The bg id is matched in OnButtonClick, but its case does nothing, so only btn_go
        /// triggers an action.
        /// </summary>
        private enum MButtonEventID
        {
            bg = 1,
            btn_go = 2,
        }
        
        #endregion
        
        #region UI Methods

        public void InitUi()
        {
            UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();
            m_bg_URLRawImage = components.CurrentObject() as URLRawImage;
            // This is the second read after Reset; because of the as cast, an object of another
            // type at this position would leave the field null.
            m_btn_go_GameObject = components.CurrentObject() as GameObject;
        }
        #region EventMethods
        
        private void RegisterButton()
        {
            UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = components.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var button = ButtonList[i];
                AddButtonListener(button);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backward because RemoveButtonListener removes from this same list, which keeps
            // the lower indexes valid.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var button = ButtonList[i];
                RemoveButtonListener(button);
            }
            
            ButtonList.Clear();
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
            
                // Removing first stops a repeated registration from stacking another call to
                // OnButtonClick.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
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
        }

        protected  void OnDestroy()
        {
            UnRegisterButton();
        }
        
        public void InitView()
        {
            
        }

        public void SetView(object msg)
        {
            var result = msg as ActivityPeakRaceResult;

            // Any other message type, or null, leaves the image, the flag and the button
            // unchanged.
            if (result != null)
            {
                m_bg_URLRawImage.ImgUrl = result.result.pic;
                canJump = result.result.canJump;
                // The go button's visibility follows canJump, so while it is false the btn_go case
                // cannot be reached by a click.
                m_btn_go_GameObject.SetActiveEx(result.result.canJump);
            }
        }

        private void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            if (mButton.HasBeenClicked())
            {
                return;
            }
            
            switch (mButton.eventID)
            {
                case (int) MButtonEventID.bg:
                    break;
                case (int) MButtonEventID.btn_go:
                    MonoSingleton<PeakRaceMgr>.Instance.ShowPeakRaceView(UIPeakRaceMain.ToggleType.Main,PeakRaceAnchorType.My);
                    Singleton<UIBulletinActivityMgr>.Instance.CloseWindow();
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "peakMatch", "card1" , "activity_center", "card2", "jump");
                    break;
                default:
                    break;
            }
        }
    }
}
