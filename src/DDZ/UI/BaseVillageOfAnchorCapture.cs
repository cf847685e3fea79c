/*
 * Looks up the close button and gold text under fixed child paths once the base view has
 * initialised, so other code can wire the button and fill the text.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class BaseVillageOfAnchorCapture : UIAniBaseView
    {
        public UISoundButton m_btn_close;
        public Text m_gold;
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            m_btn_close = transform.Find("ContentRoot/BackGround/btn_close").GetComponent<UISoundButton>();
            m_gold=transform.Find("ContentRoot/contents/gold").GetComponent<Text>();
        }

    }
}
