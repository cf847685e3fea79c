/*
 * A seat countdown clock: it shows one of four direction arrows for the active seat and counts
 * whole seconds down to zero in a text label. Init must run before the other methods, because it
 * finds the arrows, label and background by child name and hides the dial by scaling it to zero.
 * StartTimer shows the dial, picks the arrow and restarts the count. StopTimer hides everything
 * and ends it. DelayStartTimer is a coroutine the caller starts itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class GuideXLClock : MonoBehaviour
    {

        /// <summary>
        /// 时钟箭头集合
        /// </summary>
        private Transform[] clockArrows;
        private Image centerBack;

        private const int timeMax = 15;
        /// <summary>
        /// Each step writes the number, waits one second, then starts a fresh coroutine for time -
        /// 1. For example, 3 shows 3, 2, 1, 0 over three seconds and ends after writing 0.
        /// </summary>
        IEnumerator StartTimerCo(int time)
        {
            text.text = time.ToString();
            if (time == 0)
            {
                yield break;
            }
            yield return new WaitForSeconds(1f);
            StartCoroutine(StartTimerCo(time - 1));
        }
        /// <summary>
        /// playerId indexes the arrows in Init's order (me, right, up, left). A value outside 0–3
        /// hides every arrow.
        /// </summary>
        public void StartTimer(int playerId, int time = 15)
        {
            transform.localScale = Vector3.one;
            text.enabled = true;
            centerBack.enabled = true;
            for (int i = 0; i < 4; i++)
            {
                if (playerId == i)
                {
                    clockArrows[i].localScale = new Vector3(1, 1, 1);
                }
                else
                {
                    clockArrows[i].localScale = new Vector3(0, 0, 0);
                }
            }

            // Stopping first ends any running countdown chain, so only one chain writes to the
            // label.
            StopAllCoroutines();
            StartCoroutine(StartTimerCo(time));
        }
        public void StopTimer()
        {
            for (int i = 0; i < 4; i++)
            {
                clockArrows[i].localScale = new Vector3(0, 0, 0);
            }
            text.enabled = false;
            centerBack.enabled = false;
            transform.localScale = Vector3.zero;
            StopAllCoroutines();
        }

        public IEnumerator DelayStartTimer(float delay, int playerId, int time = 15)
        {
            yield return new WaitForSeconds(delay);
            StartTimer(playerId, time);
        }
        /// <summary>
        /// 倒计时文本
        /// </summary>
        private Text text;
        private Transform SelfTrans;
        public void Init()
        {
            SelfTrans = transform;
            clockArrows = new Transform[4];
            clockArrows[0] = SelfTrans.Find("me");
            clockArrows[1] = SelfTrans.Find("right");
            clockArrows[2] = SelfTrans.Find("up");
            clockArrows[3] = SelfTrans.Find("left");
            text = SelfTrans.Find("timer").GetComponent<Text>();
            for (int i = 0; i < clockArrows.Length; i++)
            {
                clockArrows[i].localScale = Vector3.zero;
            }

            //隐藏表盘
            transform.localScale = Vector3.zero;
            centerBack = SelfTrans.Find("centerBack").GetComponent<Image>();
        }

        public void FaPai()
        {
            transform.localScale = Vector3.one;
            text.enabled = false;
            centerBack.enabled = false;
        }

        public void HuanPai()
        {
            transform.localScale = Vector3.zero;
            text.enabled = true;
            centerBack.enabled = true;
        }
    }
}
