/*
 * On initialization, finds the feedback button at a fixed child path and makes its clicks open the
 * help panel through the manager singleton.
 */
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
    public class UIForceLogoutView: UIBaseView
    {
       

        public override void initView()
        {
            base.initView();
            transform.Find("ContentRoot/BgParent/feedback").GetComponent<Button>().onClick
                .AddListener(ClickFeedBackBtn);
        }

        private void ClickFeedBackBtn()
        {
            MonoSingleton<LORSANEXManager>.Instance.ShowAiHelp();
        }
    }   
}
