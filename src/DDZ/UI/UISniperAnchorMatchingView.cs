/*
 * Shows the matched user's avatar and name after a successful match, then closes itself when a
 * three-second countdown ends. The user can close it sooner with the close button, which appears
 * only 2.1 seconds after initView. Either path closes the window and raises MatchViewClosed. The
 * button path also stops the countdown coroutine, so that the countdown does not close the window
 * and raise the event again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ.UI
{
    /// <summary>
    /// 匹配成功，倒数关闭
    /// </summary>
    public class UISniperAnchorMatchingView : UIBaseView
    {
        private Button btn_x;
        private Animator animator;
        private Text userName;
        private URLRawImage headIcon;
        // 计时
        private Text timeCount;

        private Coroutine coroutime;

        private int TOTAL_TIME = 3;

        public override void initView() 
        {
            Canvas canvas = transform.GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }
            // Forces the Popup sorting layer, adding a Canvas first if the prefab lacks one.
            canvas.sortingLayerName = "Popup";
            Transform root = transform.Find("ContentRoot");
            timeCount = root.Find("timeCount").GetComponent<Text>();
            btn_x = root.Find("btn_close").GetComponent<Button>();
            btn_x.gameObject.SetActiveEx(false);
            // This delay is scheduled once, here in initView, not on every enable.
            Timer.DelayCallBack(2.1f, (object[] data) =>
            {
                btn_x.gameObject.SetActiveEx(true);
            });
            userName = root.Find("userName").GetComponent<Text>();
            headIcon = root.Find("headIcon").GetComponent<URLRawImage>();
            
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(delegate ()
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorMatchingView>();
                // 点击快速关闭
                if (coroutime != null)
                {
                    StopCoroutine(coroutime);
                }
                EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_MatchViewClosed);

            });
        }

        protected override void OnEnable() 
        {
            base.OnEnable();
            Init();
        }

        protected override void OnDisable() 
        {
            base.OnDisable();
        }

        public void Init()
        {
            // Reads matchResult from the manager on each enable, so it must be set before the
            // window opens.
            MatchResult result = Singleton<SniperAnchorMgr>.Instance.matchResult;
            headIcon.imgSizeType = ImageSizeType.NativeSizeScale;
            headIcon.ImgUrl = result.avatar;
            userName.text = result.name;
            // Shows the starting value of 3. The coroutine then counts 2, 1, 0 at one-second steps
            // and calls Over once the text reads 0.
            timeCount.text = string.Format("{0}秒后自动关闭", TOTAL_TIME);
            coroutime = StartCoroutine(TimeCountDown(TOTAL_TIME));
        }

        IEnumerator TimeCountDown(int time)
        {
            while (time > 0)
            {
                yield return new WaitForSeconds(1f);
                timeCount.text = string.Format("{0}秒后自动关闭", --time);
            }
            Over();
        }

        private void Over()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorMatchingView>();
            EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_MatchViewClosed);
        }
    }
}
