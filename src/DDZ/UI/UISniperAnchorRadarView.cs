/*
 * Plays a looping radar search animation. Once Init is called, it waits two seconds and then
 * checks the manager's anchor list. If the list has anchors the window closes; otherwise the end
 * clip plays and the window stays open until the close button is used.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


namespace DDZ.UI
{
    public class UISniperAnchorRadarView : UIAniBaseView
    {
        private Transform radar;
        // 关闭按钮
        private Button btn_x;

        private Animator animator;

        private int TOTAL_TIME= 2;

        private Coroutine coroutime;

        public override void initView()
        {
            Transform root = transform.Find("ContentRoot");
            radar = root.Find("DDZ_loding_jvjizhubo");
            // The Animator is looked up once, on the radar child.
            if (animator == null)
            {
                animator = radar.GetComponent<Animator>();
            }
            btn_x = root.Find("btn_close").GetComponent<Button>();
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorRadarView>();
            });
        }
        protected override void OnEnable() 
        {
            base.OnEnable();
        }
        protected override void OnDisable() 
        {
            base.OnDisable();
        }

        public void Init()
        {
            if (animator)
            {
                animator.Play("DDZ_loding_jvjizhubo_loop", 0, 0f);
            }
            // 两秒后开启关闭事件判断
            coroutime = StartCoroutine(TimeCountDown(TOTAL_TIME));
        }

        /// <summary>
        /// With TOTAL_TIME at 2 this makes two one-second waits, and Over runs once after the last
        /// of them.
        /// </summary>
        IEnumerator TimeCountDown(int time)
        {
            while (time > 0)
            {
                yield return new WaitForSeconds(1);
                time--;
            }
            // 倒计时结束
            Over();
        }

        private void Over()
        {
            // 倒计时结束检查一次列表值还在不在
            if (Singleton<SniperAnchorMgr>.Instance.anchorList.Count > 0)
            {

                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorRadarView>();
            }
            else
            {

                if (animator)
                {
                    animator.Play("DDZ_loding_jvjizhubo_end", 0, 0f);
                }
            }
        }
    }
}
