/*
 * Shows the base score passed in ViewData and closes itself after two seconds. The Text is fetched
 * in Awake, so Awake must run before InitViewByData writes to it. Each InitViewByData call starts
 * another close countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class UIFansMatchStartTipView310 : UIBaseView
    {
        Text txtScore;

        protected override void Awake()
        {
            base.Awake();
            var uiRComponents = GetComponent<UIRuntimeComponents>();
            uiRComponents.Reset();
            txtScore = uiRComponents.CurrentObject() as Text;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);
            var data = viewData as ViewData;
            txtScore.text = data.baseScore.ToString();
            StartCoroutine(IEAutoClose());
        }

        IEnumerator IEAutoClose()
        {
            yield return new WaitForSeconds(2);
            DDZUIMgr.Instance.CloseWindow<UIFansMatchStartTipView310>();
        }

        public class ViewData : UIBaseViewData
        {
            public long baseScore;
            public override void ClearData()
            {
            }
        }
    }
}
