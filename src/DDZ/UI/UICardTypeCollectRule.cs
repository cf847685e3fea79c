/*
 * Shows the manager's ruleDesc in a scrollable window with a close button. initView caches the
 * text and button, hooks the close click and copies the text once. Because UpdateUI is public, the
 * text can be copied again if ruleDesc changes while the window is open.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 番型收集界面 规则
    /// </summary>
    public class UICardTypeCollectRule : UIBaseView
    {
        private GameObject mask;
        private Text txt_content;
        private UISoundButton btn_close;
        public override void initView()
        {
            this.txt_content = this.transform.Find("ContentRoot/MainWindow/ScrollView/Viewport/Content/txt_content").GetComponent<Text>();
            this.btn_close = this.transform.Find("ContentRoot/MainWindow/btn_close").GetComponent<UISoundButton>();
            this.btn_close.AddListener(OnClickClose, "btn_click_negative");
            this.UpdateUI();
        }

        private void OnClickClose()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICardTypeCollectRule>(true, null);
        }

        public void UpdateUI()
        {
             this.txt_content.text = MonoSingleton<UICardTypeCollectMgr>.Instance.ruleDesc;
        }
    }
}
