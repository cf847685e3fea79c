/*
 * Shows the rule text from the match manager's ruleInfo and closes itself, with a sound, when the
 * close button is clicked.
 */
using UnityEngine.UI;


namespace DDZ.UI
{
    /// <summary>
    /// EGM玩法规则界面
    /// </summary>
    public class DDZCanjuMatchRule : UIBaseView
    {
        private Button btn_close;
        private Text content;


        public override void initView()
        {
            btn_close = UITools.GetChild("btn_close1", transform).GetComponent<Button>();
            btn_close.onClick.AddListener(this.CloseCanjuRule);
            content = UITools.GetChild("Content", transform).GetComponent<Text>();

            // Read once at init, so later changes to ruleInfo.des do not show until the view is
            // built again.
            content.text = MonoSingleton<DDZCanjuMatchMgr>.Instance.ruleInfo.des;
        }

        private void CloseCanjuRule()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close", null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuMatchRule>(true, null);
        }
    }
}
