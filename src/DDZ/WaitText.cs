/*
 * Shows a fixed prefix, an optional countdown in parentheses and a cycling dot suffix, redrawn
 * once a second by a coroutine that restarts itself. Init must run before StartTimer so the Text
 * component is found. StopTimer or disabling the object ends the loop.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class WaitText : MonoBehaviour
    {
        Text text;
        string startText;
        int index;

        /// <summary>
        /// 初始化  
        /// </summary>
        /// <param name="startText">文本框固定部分</param>
        public void Init(string startText)
        {
            this.startText = startText;
            text = GetComponent<Text>();
            gameObject.SetActive(false);
        }

        int time = -1;
        /// <summary>
        /// The default time of -1 means no countdown. Stopping earlier coroutines first keeps only
        /// one redraw chain running.
        /// </summary>
        public void StartTimer(int time = -1)
        {
            this.time = time;
            gameObject.SetActive(true);
            StopAllCoroutines();
            StartCoroutine(StartWaiting(0));
        }

        public void StopTimer()
        {
            StopAllCoroutines();
            gameObject.SetActive(false);
        }

        private void OnDisable()
        {
            StopAllCoroutines();
        }

        /// <summary>
        /// With startText "Wait" and time 2, successive frames show Wait(2), Wait(1)., Wait(0)..,
        /// Wait..., then Wait.
        /// </summary>
        System.Collections.IEnumerator StartWaiting(int index)
        {
            string showText = startText;
            if (time >= 0)
            {
                showText = string.Format("{0}({1})", showText, time);
                time--;
            }
            switch (index)
            {
                case 1:
                    showText += ".";
                    break;
                case 2:
                    showText += "..";
                    break;
                case 3:
                    showText += "...";
                    break;
            }
            text.text = showText;
            index++;
            if (index > 3)
            {
                index = 0;
            }
            yield return new WaitForSeconds(1);
            // Each pass starts the next one after one second rather than looping, and
            // StopAllCoroutines cancels the pending one.
            StartCoroutine(StartWaiting(index));
        }
    }
}
