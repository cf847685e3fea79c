/*
 * Hands the email picked in the list over to the detail window. A lazily created single instance
 * keeps the email and its list row, and the detail view reads both when it becomes enabled.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIEmailDetailMgr
    {
        private static UIEmailDetailMgr instance = null;

       
        public EmailItem emailItem = null;
        public GameObject emailItemObj = null;

        public static UIEmailDetailMgr Instance
        {
            get
            {
                if (instance == null) 
                    instance = new UIEmailDetailMgr();
                return instance;
            }
        }

        private UIEmailDetailMgr() { }
        /// <summary>
        /// Both fields must be set before the window opens, because the view's OnEnable reads them
        /// and closes the window again when the email is null.
        /// </summary>
        public void OpenWindow(EmailItem emailItem, GameObject emailItemObj)
        {
            this.emailItem = emailItem;
            this.emailItemObj = emailItemObj;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIEmailDetailView>();
        }

        public void CloseWindow()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIEmailDetailView>();
        }

    }
}
