/*
 * Manages the supeiTip prompt under this object. On Awake it finds the tip, its optional time Text
 * and its text child. ClearShow hides every child. FansMatchSupeiTipShow either shows the tip with
 * a per-second label, registered as timer 50008 in EventCenter, or hides it. start is false while
 * that label is shown and true after it is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 提示信息
    /// </summary>
    public class PromptMessage : MonoBehaviour
    {
        public GameObject supeiTip;
        private Text supeiTime;
        private GameObject supeiTxtsGo;

        public bool start = true;
        private void Awake()
        {
            Init();
        }

        public void Init()
        {
            // supeiTime is looked up with a null-conditional, so a missing time label leaves it
            // null and SupeiTimeShow then skips the countdown.
            supeiTip = transform.Find("supeiTip").gameObject;
            supeiTime = supeiTip.transform.Find("supeiTime")?.GetComponent<Text>();
            supeiTxtsGo = transform.Find("supeiTip/supeiTipTxt").gameObject;
        }

        private void OnDestroy()
        {
            // Uses the same id 50008 that SupeiTimeShow registers its countdown callback under,
            // because that callback writes to supeiTime.
            EventCenter.Instance.RemoveTimerEvent(50008);
        }

        /// <summary>
        /// 清空显示
        /// </summary>
        public void ClearShow()
        {
            // Hides only direct children, then also calls SupeiTipShow(false).
            int childCount = transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }

            SupeiTipShow(false); 
        }

        /// <summary>
        /// 速配中提示
        /// </summary>
        /// <param name="show"></param>
        public void SupeiTipShow(bool show)
        {
            GameObjectEx.SetActiveEx(supeiTip, false);  //先不显示
        }
        /// <summary>
        /// 展示速配时间
        /// </summary>
        public void FansMatchSupeiTipShow(bool show)
        {
            // When show is true, SupeiTimeShow turns supeiTip back on right after this line.
            GameObjectEx.SetActiveEx(supeiTip, false);  //先不显示
            if (show)
            {
                SupeiTimeShow();
                if (supeiTxtsGo != null)
                {
                    GameObjectEx.SetActiveEx(supeiTxtsGo, true);
                }
                start = false;
            }
            else
            {
                if (supeiTip != null)
                {
                    GameObjectEx.SetActiveEx(supeiTip, false);
                }
                if (supeiTxtsGo != null)
                {
                    GameObjectEx.SetActiveEx(supeiTxtsGo, false);
                }
                start = true;
            }
        }
        private void SupeiTimeShow()
        {
            int num;
            supeiTip.gameObject.SetActive(true);
            if (supeiTime)
            {
                num = 30;      
                supeiTime.text = string.Format("{0}秒", num);
                // The old timer is removed before a new one is registered. Each call also makes a
                // fresh captured num, so a repeat call starts again from 30.
                EventCenter.Instance.RemoveTimerEvent(50008);
                // The callback counts 30, 29 … 1, and on the tick after 1 goes back to 30,
                // updating the label each time.
                EventCenter.Instance.SendTimerHandlerEvent(50008, ()=> {
                    if (num > 1)
                    {
                        num--;
                    }
                    else
                    {
                        num = 30; 
                    }
                    supeiTime.text = string.Format("{0}秒", num);
                }, 1f, -1);

            }
        }

    }
}
