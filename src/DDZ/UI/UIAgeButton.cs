/*
 * Opens the age-protection window through DDZUIMgr when the click handler runs.
 */
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
    public class UIAgeButton : MonoBehaviour
    {
        public void OnClickBtn()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIAgeProtectView>();
        }
    }
}
