/*
 * Turn timer widget for a four-seat table. Init must run first: it finds the arrow, timer text,
 * center back and card back children and hides the widget. StartTimer shows the clock, points one
 * arrow at a seat and counts the text down once a second through a chain of coroutines. StopTimer
 * hides all of it and stops the chain. FaPai and HuanPai set the widget scale and the text and
 * center back visibility in opposite ways, and the decoration event refreshes the card back image.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace DDZ
{
    public class XLClock : MonoBehaviour
    {
        /// <summary>
        /// Indexed by seat 0 to 3 in the order me, right, up, left, as filled by Init; StartTimer
        /// matches playerId against this index.
        /// </summary>
        private Transform[] clockArrows;
        private Image centerBack;
        private const int timeMax = 15;

        private Transform SelfTrans;
        private Text text;
        /// <summary>
        /// Writes the number, waits one second, then starts a new coroutine with time - 1, ending
        /// once it has written 0; for time 3 the text reads 3, 2, 1, 0 over three seconds.
        /// </summary>
        IEnumerator StartTimerCo(int time)
        {
            text.text = time.ToString();
            if (time == 0)
            {
                yield break;
            }
            yield return new WaitForSeconds(1.0f);
            StartCoroutine(StartTimerCo(time - 1));
        }

        /// <summary>
        /// A playerId outside 0 to 3 leaves every arrow hidden while the count still runs.
        /// StopAllCoroutines comes first so an earlier countdown chain cannot keep writing into the
        /// same text.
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

        /// <summary>
        /// The caller must start this with StartCoroutine. If it runs on this component, any
        /// StartTimer or StopTimer during the delay cancels it through StopAllCoroutines.
        /// </summary>
        public IEnumerator DelayStartTimer(float delay, int playerId, int time = 15)
        {
            yield return new WaitForSeconds(delay);
            StartTimer(playerId, time);
        }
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
            transform.localScale = Vector3.zero;
            centerBack = SelfTrans.Find("centerBack").GetComponent<Image>();
            // The listener added here is removed in OnDestroy.
            UpdateCardBack();
            OnAddListener();
        }
        private void OnDestroy()
        {
            OnRemoveListener();
        }
        private void OnAddListener()
        {
            EventCenter.Instance.Register(UIEvent.UpdateMyDecoration, UpdateMyDecoration);
        }
        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEvent.UpdateMyDecoration, UpdateMyDecoration);
        }

        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }
        private void UpdateCardBack()
        {
            // The null check covers only a missing Image; a child named back must still exist for
            // Find.
            var cardBack = SelfTrans.Find("back").GetComponent<Image>();
            if (cardBack != null)
            {
                TableManager.Instance.ChangeCardBg(cardBack, true);
            }
        }

        /// <summary>
        /// Shows the widget but hides the number and center back; the arrows keep whatever scale
        /// they had.
        /// </summary>
        public void FaPai()
        {
            transform.localScale = Vector3.one;
            text.enabled = false;
            centerBack.enabled = false;
        }

        /// <summary>
        /// Hides the whole widget by scale but re-enables the text and center back, so they appear
        /// as soon as the scale returns.
        /// </summary>
        public void HuanPai()
        {
            transform.localScale = Vector3.zero;
            text.enabled = true;
            centerBack.enabled = true;
        }
    }
}
