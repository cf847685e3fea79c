/*
 * Shows a tip with the count returned by FreeAdMgr.GetGuanYingQuanCount, hiding the Root child
 * when that count is zero or less. OnEnable looks up Root and Root/Text, subscribes UpdateText to
 * OnFreeToProfitsChange and refreshes at once. OnDisable stops coroutines, kills tweens on Root
 * and unsubscribes the same handler, so the subscribe and unsubscribe stay paired.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIGuanYingQuanTip : DDZMonoBehaviour
    {
        private Text text;
        private GameObject root;
        private Transform rootTrans;
        /// <summary>
        /// Static, so every instance shares one cached wait object per delay instead of allocating
        /// one per yield.
        /// </summary>
        private static WaitForSeconds twoScend = new WaitForSeconds(2f);
        private static WaitForSeconds oneScend = new WaitForSeconds(1f);
        private void Start()
        {
        }

        private System.Collections.IEnumerator AniEnumerator()
        {
            while (root)
            {
                yield return twoScend;
                rootTrans.DOScale(new Vector3(0f, 0f, 0f), 0.2f);
                yield return oneScend;
                rootTrans.DOScale(new Vector3(1f, 1f, 1f), 0.3f).SetEase(Ease.OutBack);
            }
        }

        protected void OnEnable()
        {
            // Both Find paths must exist under this object, or the .gameObject and GetComponent
            // calls throw NullReferenceException.
            root = transform.Find("Root").gameObject;
            rootTrans = root.transform;
            text = transform.Find("Root/Text").GetComponent<Text>();
            EventCenter.Instance.Register(FreeAd.EventID.OnFreeToProfitsChange, UpdateText);
            UpdateText();
        }

        protected void OnDisable()
        {
            StopAllCoroutines();
            rootTrans.DOKill();
            EventCenter.Instance.Unregister(FreeAd.EventID.OnFreeToProfitsChange, UpdateText);
        }

        private void UpdateText()
        {
            long cout = MonoSingleton<FreeAdMgr>.Instance.GetGuanYingQuanCount();
            text.text = $"剩余免观影券:{cout}张";
            root.SetActive(cout > 0);
        }
    }
}
