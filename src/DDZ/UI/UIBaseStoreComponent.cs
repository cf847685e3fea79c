/*
 * Base for store UI pieces: Show logs CompoentName, switches the GameObject on and then runs the
 * onShow hook. CallOnEnable and CallOnDisable let outside code run the OnEnable/OnDisable
 * overrides directly.
 */
using UnityEngine;

namespace DDZ.UI
{
    public class UIBaseStoreComponent : DDZMonoBehaviour
    {
        public string CompoentName;

        public void Show()
        {
            QDebug.Log("show " + CompoentName);
            SetActive(true);
            // onShow runs after SetActive(true), so overrides see the object already switched on.
            onShow();
        }

        public void SetComponentName(string name)
        {
            CompoentName = name;
        }

        public void SetActive(bool isActive)
        {
            transform.gameObject.SetActiveEx(isActive);
        }

        protected virtual void onShow()
        {

        }

        public void CallOnEnable()
        {
            OnEnable();
        }

        public void CallOnDisable()
        {
            OnDisable();
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        public virtual void Destroy()
        {
        }
    }
}
