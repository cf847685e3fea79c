/*
 * A start-of-match view that closes itself 2.3 seconds after each enable and then runs the
 * optional onClose callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIFansMatchStartView310 : UIBaseView
    {
        public System.Action onClose;
        
        protected override void Awake()
        {
            base.Awake();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            StartCoroutine(IEAutoClose());
        }

        IEnumerator IEAutoClose()
        {
            yield return new WaitForSeconds(2.3f);
            DDZUIMgr.Instance.CloseWindow<UIFansMatchStartView310>(true);
            // onClose runs only after the close call, so the callback comes after this window has
            // been asked to close.
            onClose?.Invoke();
        }
    }
}
