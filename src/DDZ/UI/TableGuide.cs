/*
 * Shows each of two first-time table hints only once, as recorded in PlayerPrefs, and hides it
 * after three seconds. guideC works as a lock so only one hint is visible at a time, and
 * ToStopGuide cuts the current hint short.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class TableGuide : MonoBehaviour
    {
        protected GameObject _reSelectCardsGuide;
        protected GameObject _skipOpGuide;
        protected GameObject guideGo;
        protected Coroutine guideC;

        public void Awake()
        {
            Init();
        }

        private void Init()
        {
            _reSelectCardsGuide = transform.Find("ReSelectCards").gameObject;
            _skipOpGuide = transform.Find("SkipOp").gameObject;
        }

        public void SwitchReSelectCardsGuideShow()
        {
            // If another hint is showing, this one is skipped without being marked as shown, so it
            // can still appear on a later call.
            if (PlayerPrefs.GetInt("user_table_first_reselect_guide", 0) == 0 && guideC == null)
            {
                guideGo = _reSelectCardsGuide;
                _reSelectCardsGuide.transform.SetTransActive(true);
                PlayerPrefs.SetInt("user_table_first_reselect_guide", 1);
                guideC = StartCoroutine(HideGuide(_reSelectCardsGuide));
            }
        }

        public void SwitchSkipOpGuideShow()
        {
            if (PlayerPrefs.GetInt("user_table_first_skip_op_guide", 0) == 0 && guideC == null)
            {
                guideGo = _skipOpGuide;
                _skipOpGuide.transform.SetTransActive(true);
                PlayerPrefs.SetInt("user_table_first_skip_op_guide", 1);
                guideC = StartCoroutine(HideGuide(_skipOpGuide));
            }
        }

        IEnumerator HideGuide(GameObject guideType)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(3);
            if (null != guideType)
            {
                guideType.transform.SetTransActive(false);
            }
            // Releasing the lock lets the other hint show later.
            guideC = null;
        }

        public void ToStopGuide()
        {
            if (guideC != null)
            {
                StopCoroutine(guideC);
                // guideGo records which hint is up, so it can be hidden early.
                guideGo.transform.SetTransActive(false);
                guideC = null;
            }
        }
    }
}
