/*
 * Shows a data-error notice whose confirm and close buttons both lead to the same logout through
 * LORSANEXManager, tagged "DataErrorView".
 */
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class DDZDataErrorTipView : UIBaseView
    {
        Button btnYes = null;
        Button btnClose = null;
        public override void initView()
        {
            base.initView();
            btnYes = transform.Find("ContentRoot/btn_yes").GetComponent<Button>();
            btnClose = transform.Find("ContentRoot/UIWindowSmall/ContentRoot/btn_x").GetComponent<Button>();
            // Both buttons share one handler, so dismissing the notice cannot skip the logout.
            btnYes.onClick.AddListener(OnClickBtn);
            btnClose.onClick.AddListener(OnClickBtn);
        }
        private void OnClickBtn()
        {
            MonoSingleton<EvmeTia.LORSANEXManager>.Instance.LoginOutFun("DataErrorView");
        }
    }
}
