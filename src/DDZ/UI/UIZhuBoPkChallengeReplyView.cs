/*
 * Shows an incoming anchor PK challenge read from ZhuBoPkMgr's ZhuboPkChallengeReplyInfo. A
 * per-second countdown closes the window when it runs out, and accept, refuse or close sends the
 * reply to the challenger. Awake marks the window as cached, binds the MButtons from
 * UIRuntimeComponents to OnButtonClick and fills the texts. OnAddListener and OnRemoveListener
 * attach the drag handlers and the external close event. The panel can shrink into a small tip
 * that is dragged within this view and expanded again. The countdown writes the remaining seconds
 * back into the shared info object, which OnDisable sets to null.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIZhuBoPkChallengeReplyView : UIAniBaseView
    {
        #region member properties
        public Text m_Title_Text;
        public Text m_MyName_Text;
        public Text m_PkInfo_Text;
        public Text m_PkInfo2_Text;
        public GameObject m_Mask_GameObject;
        public RectTransform m_Root_RectTransform;
        public Text m_TextTime_Text;
        public Text m_TextTip_Text;
        public RectTransform m_UIZhuBoPkControlTip_RectTransform;
        public EventTriggerListener m_UIZhuBoPkControlTip_EventTriggerListener;
        public Text m_PkInfo3_Text;
        /// <summary>
        /// One realtime wait object is reused on every countdown tick, so ticks ignore
        /// Time.timeScale and allocate nothing new.
        /// </summary>
        private WaitForSecondsRealtime m_WaitForSecondsRealtime = new WaitForSecondsRealtime(1f);
        /// <summary>
        /// Kept so OnDestroy can stop the countdown if it is still running.
        /// </summary>
        private Coroutine m_CountDownCoroutine;
        /// <summary>
        /// True between OnBeginDrag and OnEndDrag; the tip's expand case checks it.
        /// </summary>
        private bool isDrag;
        /// <summary>
        /// Filled in RegisterButton from the UIRuntimeComponents list. OnButtonClick indexes it by
        /// position, so its order matters.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Pointer position at drag start, in this view's local space; OnDrag measures movement
        /// from it.
        /// </summary>
        private Vector2 localMousePos;
        /// <summary>
        /// The tip's localPosition at drag start; the drag offset is added to it.
        /// </summary>
        private Vector3 originalPosition;
        #endregion

        #region member methods
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            var r_UIComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Reset rewinds the component's cursor, and each CurrentObject call takes the next
            // stored object. The assignments below must keep the stored order: with an 'as' cast,
            // a mismatched type gives null, not an error.
            r_UIComponents.Reset();
            {
                m_Title_Text = r_UIComponents.CurrentObject() as Text;
                m_MyName_Text = r_UIComponents.CurrentObject() as Text;
                m_PkInfo_Text = r_UIComponents.CurrentObject() as Text;
                m_PkInfo2_Text = r_UIComponents.CurrentObject() as Text;
                m_Mask_GameObject = r_UIComponents.CurrentObject() as GameObject;
                m_Root_RectTransform = r_UIComponents.CurrentObject() as RectTransform;
                m_TextTime_Text = r_UIComponents.CurrentObject() as Text;
                m_TextTip_Text = r_UIComponents.CurrentObject() as Text;
                m_UIZhuBoPkControlTip_RectTransform = r_UIComponents.CurrentObject() as RectTransform;
                m_UIZhuBoPkControlTip_EventTriggerListener = r_UIComponents.CurrentObject() as EventTriggerListener;
                m_PkInfo3_Text = r_UIComponents.CurrentObject() as Text;
            }
        }

        private void RegisterButton()
        {
            var r_UIComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // The list is taken from the component. Each button is then already present, so
            // AddButtonListener only rebinds its click handler.
            ButtonList = r_UIComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var r_Button = ButtonList[i];
                AddButtonListener(r_Button);
            }
        }

        private void UnRegisterButton()
        {
            // Iterates backwards because RemoveButtonListener removes the current element, and
            // this keeps the remaining indices valid.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var r_Button = ButtonList[i];
                RemoveButtonListener(r_Button);
            }
            ButtonList.Clear();
            // Clear and TrimExcess leave the list empty with its capacity released.
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // The Contains check prevents a duplicate entry when a button is registered more
                // than once.
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Existing listeners are removed first, so OnButtonClick is attached once per
                // button.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Removes every onClick listener, not just OnButtonClick.
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            // Marks the window as cached in the shared UI config; CloseView sets the flag back to
            // false before closing.
            Singleton<UGUIConfig>.Instance.UIWindowsConfig[typeof(UIZhuBoPkChallengeReplyView)].IsCacha = true;
            RegisterButton();
            // The texts and countdown are set up here in Awake, after the buttons are bound.
            InitView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Clears the shared challenge info. Reads of it in CountDownFunction or OnButtonClick
            // after this point would find null.
            MonoSingleton<ZhuBoPkMgr>.Instance.ZhuboPkChallengeReplyInfo = null;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            if (m_CountDownCoroutine != null)
            {
                StopCoroutine(m_CountDownCoroutine);
            }
        }

        public override void OnAddListener()
        {
            m_UIZhuBoPkControlTip_EventTriggerListener.onBeginDrag += OnBeginDrag;
            m_UIZhuBoPkControlTip_EventTriggerListener.onDrag += OnDrag;
            m_UIZhuBoPkControlTip_EventTriggerListener.onEndDrag += OnEndDrag;

            // Lets other code close this window by raising UIZhuBoPkChallengeReplyView_Close.
            EventCenter.Instance.Register(EventIDDefine.UIZhuBoPkChallengeReplyView_Close, CloseView);
        }

        public override void OnRemoveListener()
        {
            m_UIZhuBoPkControlTip_EventTriggerListener.onBeginDrag -= OnBeginDrag;
            m_UIZhuBoPkControlTip_EventTriggerListener.onDrag -= OnDrag;
            m_UIZhuBoPkControlTip_EventTriggerListener.onEndDrag -= OnEndDrag;

            EventCenter.Instance.Unregister(EventIDDefine.UIZhuBoPkChallengeReplyView_Close, CloseView);
        }

        private void InitView()
        {
            var info = MonoSingleton<ZhuBoPkMgr>.Instance.ZhuboPkChallengeReplyInfo;
            // With no pending challenge info, the texts are left as they are and no countdown
            // starts.
            if (info != null)
            {
                // The countdown starts before the texts are filled. Its first frame already writes
                // the title and time.
                m_CountDownCoroutine = StartCoroutine(CountDownFunction());
                m_MyName_Text.text = info.toName;
                m_PkInfo_Text.text = "久闻英雄大名，特向阁下发起";
                m_PkInfo2_Text.text = $"<color=#D86D0E>{info.modeOptText}</color>，<color=#D86D0E>{info.playModeText}</color>，<color=#D86D0E>{info.modeText}</color>挑战。";
                m_PkInfo3_Text.text = $"<color=#D86D0E>{info.prepareTimeText}</color>后，可敢迎战否？";
                m_TextTip_Text.text = "主播约战书";

                //如果还有结算没关闭  需要关闭之前的结算界面
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIZhuBoPkJieSuanView>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhuBoPkJieSuanView>();
                }
            }
        }

        private IEnumerator CountDownFunction()
        {
            // The starting value comes from the info's timeout. For example, timeout 3 shows 3, 2,
            // 1, 0 on four one-second ticks, then closes the window.
            int seconds = MonoSingleton<ZhuBoPkMgr>.Instance.ZhuboPkChallengeReplyInfo.timeout;
            while (seconds >= 0)
            {
                m_Title_Text.text = $"{MonoSingleton<ZhuBoPkMgr>.Instance.ZhuboPkChallengeReplyInfo.fromName}对你发起约战（{seconds}S）";
                m_TextTime_Text.text = GameCommon.FormatTimeByMMSS(seconds, true);
                // Writes the decremented value back into the shared info, so the manager sees the
                // remaining time. After the last tick it holds -1.
                MonoSingleton<ZhuBoPkMgr>.Instance.ZhuboPkChallengeReplyInfo.timeout = --seconds;
                yield return m_WaitForSecondsRealtime;
            }
            // Reached only when the countdown passes zero; a button press closes the window
            // earlier.
            CloseView();
        }

        #endregion


        #region EventHandler
        public override void OnButtonClick(MButton mButton)
        {
            // HasBeenClicked filters repeated clicks before any reply is sent.
            if (mButton == null || mButton.HasBeenClicked())
                return;

            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_close:
                    {
                        // Close counts as a refusal: it sends 0, like the refuse button, to the
                        // challenger's fromUserId.
                        MonoSingleton<ZhuBoPkMgr>.Instance.SendPkOptReplyMsg(0, MonoSingleton<ZhuBoPkMgr>.Instance.ZhuboPkChallengeReplyInfo.fromUserId);
                        CloseView();
                        var parm = new string[] { "card1", "jujue" };
                        EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "zhuboPk", parm);
                    }
                    break;
                case (int)MButtonEventID.btn_agree:
                    {
                        // Accept sends 1; close and refuse send 0.
                        MonoSingleton<ZhuBoPkMgr>.Instance.SendPkOptReplyMsg(1, MonoSingleton<ZhuBoPkMgr>.Instance.ZhuboPkChallengeReplyInfo.fromUserId);
                        CloseView();
                        var parm = new string[] { "card1", "jieshou" };
                        EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "zhuboPk", parm);
                    }
                    break;
                case (int)MButtonEventID.btn_refuse:
                    {
                        MonoSingleton<ZhuBoPkMgr>.Instance.SendPkOptReplyMsg(0, MonoSingleton<ZhuBoPkMgr>.Instance.ZhuboPkChallengeReplyInfo.fromUserId);
                        CloseView();
                        var parm = new string[] { "card1", "jujue" };
                        EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "zhuboPk", parm);
                    }
                    break;
                //缩小区域
                case (int)MButtonEventID.Mask:
                    {
                        // Index 4 is a position in ButtonList, not an MButtonEventID value. It
                        // stays non-interactable until the 0.25-second collapse finishes.
                        ButtonList[4].interactable = false;
                        // Collapse grows the tip to full size, shrinks the main panel to zero and
                        // hides the mask.
                        m_UIZhuBoPkControlTip_RectTransform.DOScale(Vector3.one, 0.25f);
                        m_Root_RectTransform.DOScale(Vector3.zero, 0.25f).OnComplete(delegate
                        {
                            ButtonList[4].interactable = true;
                        });
                        m_Mask_GameObject.SetActiveEx(false);
                        break;
                    }
                //点击展开
                case (int)MButtonEventID.UIZhuBoPkControlTip:
                    {
                        // Skips expanding while a drag of the tip is in progress.
                        if (!isDrag)
                        {
                            // Index 0 of ButtonList is disabled for the 0.25-second expand and
                            // re-enabled in OnComplete.
                            ButtonList[0].interactable = false;
                            m_UIZhuBoPkControlTip_RectTransform.DOScale(Vector3.zero, 0.25f);
                            m_Root_RectTransform.DOScale(Vector3.one, 0.25f).OnComplete(delegate
                            {
                                ButtonList[0].interactable = true;
                            });
                            m_Mask_GameObject.SetActiveEx(true);
                        }
                        break;
                    }
            }
        }

        private void CloseView()
        {
            // Reverses the cache flag set in Awake before asking the UI manager to close the
            // window.
            Singleton<UGUIConfig>.Instance.UIWindowsConfig[typeof(UIZhuBoPkChallengeReplyView)].IsCacha = false;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhuBoPkChallengeReplyView>();
        }

        private void OnBeginDrag(GameObject go, PointerEventData eventData)
        {
            isDrag = true;
            // Stores both start points, so OnDrag can move the tip by the pointer's offset and not
            // jump it to the pointer.
            originalPosition = m_UIZhuBoPkControlTip_RectTransform.localPosition;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out localMousePos);
        }

        private void OnDrag(GameObject go, PointerEventData eventData)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, MonoSingleton<DDZUIMgr>.Instance.uicamera, out Vector2 globalMousePos);
            // Offset from the drag start. For example, start (100,200) and current (160,180) give
            // (60,-20), which is added to originalPosition.
            Vector3 moveDis = globalMousePos - localMousePos;
            Vector3 targetPos = originalPosition + moveDis;
            m_UIZhuBoPkControlTip_RectTransform.localPosition = targetPos;
            // The clamp treats anchoredPosition as the tip's centre measured from the view's
            // lower-left. For a 100-wide tip in a 1080-wide view, x is held within 50..1030.
            if (m_UIZhuBoPkControlTip_RectTransform.anchoredPosition.x - m_UIZhuBoPkControlTip_RectTransform.rect.width / 2 < 0)
            {
                m_UIZhuBoPkControlTip_RectTransform.anchoredPosition = new Vector2(m_UIZhuBoPkControlTip_RectTransform.rect.width / 2, m_UIZhuBoPkControlTip_RectTransform.anchoredPosition.y);
            }
            else if (m_UIZhuBoPkControlTip_RectTransform.anchoredPosition.x + m_UIZhuBoPkControlTip_RectTransform.rect.width / 2 > rectTransform.rect.width)
            {
                m_UIZhuBoPkControlTip_RectTransform.anchoredPosition = new Vector2(rectTransform.rect.width - m_UIZhuBoPkControlTip_RectTransform.rect.width / 2, m_UIZhuBoPkControlTip_RectTransform.anchoredPosition.y);
            }

            // The same clamp on the vertical axis uses half the tip's height and the view's
            // height.
            if (m_UIZhuBoPkControlTip_RectTransform.anchoredPosition.y - m_UIZhuBoPkControlTip_RectTransform.rect.height / 2 < 0)
            {
                m_UIZhuBoPkControlTip_RectTransform.anchoredPosition = new Vector2(m_UIZhuBoPkControlTip_RectTransform.anchoredPosition.x, m_UIZhuBoPkControlTip_RectTransform.rect.height / 2);
            }
            else if (m_UIZhuBoPkControlTip_RectTransform.anchoredPosition.y + m_UIZhuBoPkControlTip_RectTransform.rect.height / 2 > rectTransform.rect.height)
            {
                m_UIZhuBoPkControlTip_RectTransform.anchoredPosition = new Vector2(m_UIZhuBoPkControlTip_RectTransform.anchoredPosition.x, rectTransform.rect.height - m_UIZhuBoPkControlTip_RectTransform.rect.height / 2);
            }
        }

        private void OnEndDrag(GameObject go, PointerEventData eventData)
        {
            isDrag = false;
        }
        #endregion

        #region member Classes
        /// <summary>
        /// Mask starts at 1 and the rest follow as 2 through 5. OnButtonClick matches these values
        /// against each MButton's eventID.
        /// </summary>
        private enum MButtonEventID
        {
            Mask = 1,
            btn_close,
            btn_agree,
            btn_refuse,
            UIZhuBoPkControlTip,
        }
        #endregion
    }
}
