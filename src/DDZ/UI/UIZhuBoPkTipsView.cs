/*
 * Slides a tip bubble down onto the screen and later slides it back up. It has three uses: a
 * challenge reply read from ZhuBoPkMgr when the view wakes, a queue of bubble texts, and a
 * waiting-for-response countdown. Every path moves the tip down by its height plus 20 and later
 * back up by the same amount. Every path then closes the window and clears ZhuBoPkMgr.showTip. The
 * window is marked cacheable in Awake and marked not cacheable again just before each close.
 * OnDisable stops a running countdown, or else clears the stored challenge response.
 */
using System.Collections;
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;
using UnityEngine.UI;
using TweenCallback = DG.Tweening.TweenCallback;
using Vector3 = UnityEngine.Vector3;
using UIMgr = DDZ.UI.DDZUIMgr;

namespace DDZ.UI
{
    public class UIZhuBoPkTipsView : UIBaseView
    {
        public GameObject m_icon_flag_GameObject;
        public GameObject m_icon_jbjss_GameObject;
        public Text m_TextTip_Text;
        public Text m_TextTime_Text;
        public RectTransform m_TimeNode_RectTransform;
        public RectTransform m_TextNode_RectTransform;
        public RectTransform m_Tip_RectTransform;
        
        private int waitResTime = 0;
        /// <summary>
        /// Holds the WaitRes countdown. OnDisable checks whether it is set to decide between
        /// stopping the countdown and clearing the challenge response.
        /// </summary>
        private Coroutine waitResTimeCoroutine;
        
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        
        public void InitUi()
        {
            // All seven fields come from repeated CurrentObject calls, so which object each field
            // receives depends on the order of these lines.
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();

            m_icon_flag_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_icon_jbjss_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_TextTip_Text = runtimeComponents.CurrentObject() as Text;
            m_TextTime_Text = runtimeComponents.CurrentObject() as Text;
            m_TimeNode_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_TextNode_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_Tip_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
        }

        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_OPEN_LOGINVIEW, Close);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_OPEN_LOGINVIEW, Close);
        }

        private void Close()
        {
            // Cacheability is switched off before closing. Awake switches it back on for the next
            // instance.
            UGUIConfig.Instance.UIWindowsConfig[typeof(UIZhuBoPkTipsView)].IsCacha = false;
            UIMgr.Instance.CloseWindow<UIZhuBoPkTipsView>(true);
        }

        protected override void Awake()
        {
            base.Awake();
            UGUIConfig.Instance.UIWindowsConfig[typeof(UIZhuBoPkTipsView)].IsCacha = true;
            InitView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (waitResTimeCoroutine != null)
            {
                StopCoroutine(waitResTimeCoroutine);
            }
            else
            {
                // Without a pending countdown, the stored challenge response is discarded here, so
                // InitView will not show it again next time.
                ZhuBoPkMgr.Instance.ZhuboPkChallengeResponseInfo = null;
            }
            
        }

        private void InitView()
        {
            PkChallengeResponseInfo info = ZhuBoPkMgr.Instance.ZhuboPkChallengeResponseInfo;
            if (info != null)
            {
                // mode 1 shows the flag icon and mode 0 shows the other icon.
                m_icon_flag_GameObject.SetActiveEx(info.mode == 1);
                m_icon_jbjss_GameObject.SetActiveEx(info.mode == 0);
                m_TextTip_Text.gameObject.SetActiveEx(true);
                // As the receiver, only an accepted reply sets the texts. As the sender, both
                // accepted and declined replies are handled, and a decline hides the time line.
                if (info.toUserId == UserData.Instance.userId)
                {
                    if (info.reply == 1)
                    {
                        m_TextTip_Text.text = "您接受了<color=#FFBC1A>" + info.fromName + "</color>的挑战";
                        m_TextTime_Text.text = string.Format("比赛<color=#EBDA1B>{0}分钟</color>后开始", info.prepareTime);
                        UIMgr.Instance.CloseWindow<UIZhuBoPkJieSuanView>();
                    }
                }
                else if (info.fromUserId == UserData.Instance.userId)
                {
                    if (info.reply == 1)
                    {
                        m_TextTip_Text.text = "<color=#FFBC1A>" + info.toName + "</color>接受了您的挑战";
                        m_TextTime_Text.text = string.Format("比赛<color=#EBDA1B>{0}分钟</color>后开始", info.prepareTime);
                        UIMgr.Instance.CloseWindow<UIZhuBoPkJieSuanView>();
                    }
                    else
                    {
                        m_TextTip_Text.text = "<color=#FFBC1A>" + info.toName + "</color>拒绝了您的挑战";
                        m_TimeNode_RectTransform.gameObject.SetActiveEx(false);
                    }
                    
                }
                // Layouts are rebuilt from the inner time node out to the whole tip, so
                // sizeDelta.y is current when the slide distance is taken. For example, a
                // 100-unit-high tip at y 0 moves to -120.
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_TimeNode_RectTransform);
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_TextNode_RectTransform);
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_Tip_RectTransform);
                m_Tip_RectTransform.DOLocalMoveY(m_Tip_RectTransform.localPosition.y - m_Tip_RectTransform.sizeDelta.y - 20f, 0.25f);
                // 7秒后自动消失
                StartCoroutine(CloseTip(7, (() =>
                {
                    Close();
                    ZhuBoPkMgr.Instance.showTip = false;
                    // An accepted challenge goes on to the PK control window once the tip has slid
                    // away.
                    if (info.reply == 1)
                    {
                        UIMgr.Instance.OpenWindow<UIZhuBoPkControlView>();
                    }
                })));
            }
        }

        /// <summary>
        /// Shows txt, which is expected to be the head of BubbleTextQueue, because the close
        /// callback dequeues one entry before peeking the next. Each queued text reuses countDown
        /// and slides in again after the previous one slid out. When the queue empties, the window
        /// closes, and the settlement view opens if a PK result is stored.
        /// </summary>
        public void SetBubbleText(string txt, int countDown)
        {
            m_TextTip_Text.text = txt;
            m_icon_flag_GameObject.SetActiveEx(ZhuBoPkMgr.Instance.mode == 1);
            m_icon_jbjss_GameObject.SetActiveEx(ZhuBoPkMgr.Instance.mode == 0);
            m_TimeNode_RectTransform.gameObject.SetActiveEx(false);
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_TimeNode_RectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_TextNode_RectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_Tip_RectTransform);
            m_Tip_RectTransform.DOLocalMoveY(m_Tip_RectTransform.localPosition.y - m_Tip_RectTransform.sizeDelta.y - 20f, 0.25f);
            StartCoroutine(CloseTip(countDown, (() =>
            {
                ZhuBoPkMgr.Instance.BubbleTextQueue.Dequeue();
                if (ZhuBoPkMgr.Instance.BubbleTextQueue.Count > 0)
                {
                    string queueTxt = ZhuBoPkMgr.Instance.BubbleTextQueue.Peek();
                    SetBubbleText(queueTxt, countDown);
                }
                else
                {
                    Close();
                    ZhuBoPkMgr.Instance.showTip = false;
                    if (ZhuBoPkMgr.Instance.AnchorPkOverInfoResult != null) // 此处显示结算结果
                    {
                        LobbyMgr.Instance.needChangeLayerOrder = true;
                        UIMgr.Instance.OpenWindow<UIZhuBoPkJieSuanView>(null);
                    }
                }
            })));
        }
        
        /// <summary>
        /// Hides the tip text and shows only the countdown line. The coroutine handle is kept so
        /// OnDisable can stop it.
        /// </summary>
        public void WaitRes(int leftTime)
        {
            m_TextTip_Text.gameObject.SetActiveEx(false);
            m_icon_flag_GameObject.SetActiveEx(ZhuBoPkMgr.Instance.mode == 1);
            m_icon_jbjss_GameObject.SetActiveEx(ZhuBoPkMgr.Instance.mode == 0);
            waitResTime = leftTime;
            m_Tip_RectTransform.DOLocalMoveY(m_Tip_RectTransform.localPosition.y - m_Tip_RectTransform.sizeDelta.y - 20f, 0.25f);
            // 等待对方响应
            waitResTimeCoroutine = StartCoroutine(CountdownCoroutineRealtime(leftTime));
        }
        
        /// <summary>
        /// Waits in real seconds, so pausing time scale does not delay it. The callback runs only
        /// after the upward slide completes.
        /// </summary>
        private IEnumerator CloseTip(int remainTime, TweenCallback callBack)
        {
            yield return new WaitForSecondsRealtime(remainTime);
            m_Tip_RectTransform.DOLocalMoveY(m_Tip_RectTransform.localPosition.y + m_Tip_RectTransform.sizeDelta.y + 20f, 0.25f).OnComplete(callBack);
        }
        
        private IEnumerator CountdownCoroutineRealtime(float waitTime)
        {
            // 使用 Time.realtimeSinceStartup 来获取不受 Time.scale 影响的时间
            float startTime = Time.realtimeSinceStartup;
            // waitTime is a float, so endTime is not rounded to a whole second.
            float endTime = startTime + waitTime;

            while (Time.realtimeSinceStartup < endTime )
            {
                // 更新显示剩余时间
                if ((int)(endTime - Time.realtimeSinceStartup) != waitResTime)
                {
                    waitResTime = (int)(endTime - Time.realtimeSinceStartup);
                    m_TextTime_Text.text = string.Format("<color=#FFBC1A><size=32>对方响应中</size><size=24>({0}s)</size></color>", waitResTime);
                    LayoutRebuilder.ForceRebuildLayoutImmediate(m_TimeNode_RectTransform);
                    LayoutRebuilder.ForceRebuildLayoutImmediate(m_TextNode_RectTransform);
                    LayoutRebuilder.ForceRebuildLayoutImmediate(m_Tip_RectTransform);
                }
                // 等待一帧
                yield return null; 
            }
            // 计时结束
            m_TextTime_Text.text = "<color=#FFBC1A><size=32>对方响应中</size><size=24>(0s)</size></color>";
            // When time runs out, the window closes itself without waiting for the tip to slide
            // back.
            Close();
            ZhuBoPkMgr.Instance.showTip = false;
        }
        
    }
}
