/*
 * Plays a video clip in a window. Awake shows a spinning loading indicator and wires the buttons
 * listed on the window's UIRuntimeComponents. SetData loads the clip by path asynchronously and
 * prepares it; playback starts when preparation completes. The window closes when the clip reaches
 * its end, when the load returns nothing, or when the close button is clicked. The close button
 * itself is shown only after a three-second delay. CloseView stops the spinner tween and calls
 * SoundMgr.ResetOpenBgAudio, matching the ResetMuteBgAudio call made when the view starts.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace DDZ.UI
{
    // UnityGenerate UIVideoView
    public class UIVideoView : UIBaseView
    {
        /// <summary>
        /// These four fields are filled by InitUi in declaration order from UIRuntimeComponents.
        /// </summary>
        public UnityEngine.Video.VideoPlayer m_videoPlayer_VideoPlayer;
        public GameObject m_closeBtn_GameObject;
        public GameObject m_loading_GameObject;
        public RectTransform m_loadingCircle_RectTransform;

        /// <summary>
        /// Values are compared with MButton.eventID in OnButtonClick; only 1 is handled.
        /// </summary>
        enum MButtonEventID
        {
            _closeBtn = 1,
        }

        private List<MButton> ButtonList = new List<MButton>();

        public override void initView()
        {
            base.initView();

            InitUi();
        }

        #region Generate
        /// <summary>
        /// After Reset, each CurrentObject call returns the next stored component, so the
        /// assignment order must match the stored order. A mismatched entry makes the "as" cast
        /// yield null.
        /// </summary>
        public void InitUi()
        {
            var uiComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiComponents.Reset();
        
            m_videoPlayer_VideoPlayer = uiComponents.CurrentObject() as UnityEngine.Video.VideoPlayer;
            m_closeBtn_GameObject = uiComponents.CurrentObject() as GameObject;
            m_loading_GameObject = uiComponents.CurrentObject() as GameObject;
            m_loadingCircle_RectTransform = uiComponents.CurrentObject() as RectTransform;
        }

        #region regist and unregist button
        /// <summary>
        /// Walks the component's button list backwards, giving each button a single OnButtonClick
        /// handler; buttons already in the list are not added again.
        /// </summary>
        private void RegisterButton()
        {
            var uiComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiComponents.ButtonList;

            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Iterates from the end because RemoveButtonListener removes the current entry; a forward
        /// index would skip the element after each removal.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// A null button is ignored. Existing listeners are removed before OnButtonClick is added,
        /// so registering the same button twice does not make a click fire twice.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 移除点击事件监听
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        #endregion

        /// <summary>
        /// InitView starts the loading spinner before the buttons are registered.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            this.InitView();
            this.RegisterButton();
            RegisterEventHandler();
        }

        #region register event handler
        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }
        #endregion

        protected override void OnDestroy()
        {
            UnRegisterButton();
            UnRegisterEventHandler();

            base.OnDestroy();
        }
        #endregion

        #region logic func
        public void InitView()
        {
            SoundMgr.Instance.ResetMuteBgAudio();
            m_loading_GameObject.SetActiveEx(true);
            // Rotates the ring through -360 degrees around z every 1.2 seconds, repeating forever
            // (-1 loops). FastBeyond360 lets the tween make a full turn instead of treating 0 and
            // -360 as the same angle.
            m_loadingCircle_RectTransform.DORotate(new Vector3(0, 0, -360), 1.2f, RotateMode.FastBeyond360).SetEase(Ease.Flash).SetLoops(-1);
        }

        /// <summary>
        /// The prepareCompleted handler is attached before Prepare is called, so the completion
        /// event cannot fire unheard. The three-second timer that shows the close button starts
        /// regardless of whether the load succeeds.
        /// </summary>
        public void SetData(string path)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(UnityEngine.Video.VideoClip), delegate (UnityEngine.Object ob)
            {
                if (ob  != null)
                {
                    UnityEngine.Video.VideoClip asset = ob as UnityEngine.Video.VideoClip;

                    m_videoPlayer_VideoPlayer.clip = asset;
                    m_videoPlayer_VideoPlayer.prepareCompleted += prepareCompleted;
                    m_videoPlayer_VideoPlayer.Prepare();
                }
                else
                {
                    CloseView();
                }


            }, true, false);

            GameCommon.DelayCallBack(3, () =>
            {
                m_closeBtn_GameObject?.SetActiveEx(true);
            });

        }

        /// <summary>
        /// Hides the loading indicator, stops the spinner tween, and attaches the end-of-clip
        /// handler before starting playback.
        /// </summary>
        private void prepareCompleted(UnityEngine.Video.VideoPlayer source)
        {
            m_loading_GameObject.SetActiveEx(false);
            m_loadingCircle_RectTransform.DOKill();
            m_videoPlayer_VideoPlayer.loopPointReached += onVideoEnd;
            m_videoPlayer_VideoPlayer.Play();
        }

        private void onVideoEnd(UnityEngine.Video.VideoPlayer vp)
        {
            CloseView();
        }

        #endregion

        #region button event handler
        /// <summary>
        /// Ignores null buttons and any click that HasBeenClicked rejects, then dispatches on
        /// eventID.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            if (mButton.HasBeenClicked())
            {
                return;
            }

            var eventID = mButton.eventID;
            switch (eventID)
            {
                case  (int)MButtonEventID._closeBtn:
                    CloseView();
                    break;
            }
        }
        #endregion

        /// <summary>
        /// The shared exit path for a failed load, the end of the clip and the close button.
        /// </summary>
        public void CloseView()
        {
            m_loadingCircle_RectTransform.DOKill();
            SoundMgr.Instance.ResetOpenBgAudio();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIVideoView>();
        }
    }
}
