/*
 * Displays the store tools rule text in a popup with a close button. initView copies the title and
 * message from StoreMgr's toolsRuleInfo.rules once, so that data must be loaded before the window
 * initialises, and later changes to it do not update the shown text.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ.UI
{
    public class UIStoreToolsRule : UIBaseView
    {

        private Button btn_close;
        private Text content;
        private Text title;

        public override void initView()
        {
            btn_close = UITools.GetChild("btn_close1", transform).GetComponent<Button>();
            btn_close.onClick.AddListener(CloseCanjuRule);
            title = UITools.GetChild("topTitle", transform).GetComponent<Text>();
            content = UITools.GetChild("Content", transform).GetComponent<Text>();

            title.text = MonoSingleton<StoreMgr>.Instance.toolsRuleInfo.rules.title;
            content.text = MonoSingleton<StoreMgr>.Instance.toolsRuleInfo.rules.msg;
        }


        private void CloseCanjuRule()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreToolsRule>();

        }
    }
}
