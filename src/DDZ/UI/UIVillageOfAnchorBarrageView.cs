/*
 * Queues barrage strings and shows them one at a time on a single reused item that pops in and
 * then hides. AddBarrage enqueues text and starts the Play coroutine only when isShow is false.
 * One coroutine drains the queue, and later calls only add to it. Play clears isShow once the
 * queue is empty, so the next AddBarrage starts a fresh coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIVillageOfAnchorBarrageView : UIBaseView
    {
        private Transform barrageSampleItem;
        private GameObject popObj;
        /// <summary>
        /// A single shared 2-second wait is reused on every loop and sets the pace: one barrage
        /// every 2 seconds.
        /// </summary>
        private WaitForSeconds wait = new WaitForSeconds(2);
        public Queue<string> barrageQueue=new Queue<string>();
        private bool isShow = false;
        
        public override void initView()
        {
            barrageSampleItem = transform.Find("ContentRoot/DefendingAnchorBarrageItem");
        }

        public void AddBarrage(string barrage="",List<string> barrageList=null)
        {
            // An empty single string is skipped, but list entries are enqueued as they are.
            if (!string.IsNullOrEmpty(barrage))
            {
                barrageQueue.Enqueue(barrage);
            }

            if (barrageList != null)
            {
                for (var i = 0; i < barrageList.Count; i++)
                {
                    barrageQueue.Enqueue(barrageList[i]);
                }
            }

            if (!isShow)
            {
                base.StartCoroutine(Play());
            }
        }

        IEnumerator Play()
        {
            // StartCoroutine runs Play up to its first yield at once, so isShow is already true
            // when AddBarrage returns and a second call in the same frame will not start another
            // coroutine.
            isShow = true;
            while (barrageQueue.Count>0)
            {
                string barrageStr= barrageQueue.Dequeue();
                barrageSampleItem.gameObject.SetActive(true);
                barrageSampleItem.transform.Find("content").GetComponent<Text>().text = barrageStr;

                barrageSampleItem.transform.localScale = Vector3.zero;
                // The item scales from 0 to 1.2 in 0.33 s, pauses 0.05 s, settles to 1 in 0.12 s,
                // holds 1.3 s, then hides. That is 1.8 s in all, so the item stays hidden for the
                // last 0.2 s of each 2-second wait.
                Sequence sequence= DOTween.Sequence();
                sequence.Append(barrageSampleItem.transform.DOScale(1.2f,0.33f).SetEase(Ease.OutCubic));
                sequence.AppendInterval(0.05f);
                sequence.Append(barrageSampleItem.transform.DOScale(1f,0.12f));
                sequence.AppendInterval(1.3f);
                sequence.AppendCallback(() =>
                {
                    barrageSampleItem.gameObject.SetActive(false);
                });
                
                yield return wait;
            }

            isShow = false;
        }
    }
}
