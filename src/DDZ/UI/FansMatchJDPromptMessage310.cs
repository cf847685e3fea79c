/*
 * Shows a matching hint under this object with a looping 30-second countdown label. Init runs from
 * Awake and looks up the hint root, its optional time Text and the hint text object. SupeiTipShow
 * toggles them and sets the public start flag: false while shown, true while hidden. ClearShow
 * hides every child before hiding the hint. The countdown is a repeating EventCenter timer with id
 * 50008. It is removed before each new registration, and again in OnDestroy, so only one runs and
 * none outlives this object.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class FansMatchJDPromptMessage310 : MonoBehaviour
    {
        public bool start = true;

        public GameObject supeiTip;
        private Text supeiTime;
        private GameObject supeiTxtsGo;

        #region Unity Method

        private void Awake()
        {
            Init();
        }

        #endregion

        #region Custom Method

        public void Init()
        {
            supeiTip = transform.Find("supeiTip").gameObject;
            // The ?. leaves the field null when the supeiTime child is missing, and SupeiTimeShow
            // then skips the countdown.
            supeiTime = supeiTip.transform.Find("supeiTime")?.GetComponent<Text>(); //超时显示
            supeiTxtsGo = transform.Find("supeiTip/supeiTipTxt").gameObject;
        }

        private void OnDestroy()
        {
            EventCenter.Instance.RemoveTimerEvent(50008);
        }

        public void ClearShow()
        {
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                gameObject.transform.GetChild(i).gameObject.SetActive(false);
            }
            SupeiTipShow(false);
        }

        public void SupeiTipShow(bool show)
        {
            supeiTip.SetActiveEx(false);
            if (show)
            {
                SupeiTimeShow();
                if (supeiTxtsGo != null)
                { supeiTxtsGo.SetActiveEx(true); }
                start = false;
            }
            else
            {
                if (supeiTip != null)
                { supeiTip.SetActiveEx(false); }
                if (supeiTxtsGo != null)
                { supeiTxtsGo.SetActiveEx(false); }
                start = true;
            }
        }

        private void SupeiTimeShow()
        {
            supeiTip.gameObject.SetActive(true);
            if (supeiTime)
            {
                int duration = 30;
                supeiTime.text = $"{duration}秒";
                // Removing the id first means showing the hint again restarts the count at 30
                // instead of adding a second timer.
                EventCenter.Instance.RemoveTimerEvent(50008);
                EventCenter.Instance.SendTimerHandlerEvent(50008, () =>
                {
                    // The count goes down to 1 and then wraps: the label reads 30, 29, ..., 2, 1,
                    // then 30 again on the next tick.
                    if (duration > 1) duration--;
                    else duration = 30;
                    supeiTime.text = $"{duration}秒";
                }, 1);
            }
        }

        #endregion
    }
}
