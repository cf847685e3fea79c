/*
 * A popup window that shows carnival rule text in a scroll view and closes itself through
 * DDZUIMgr. initView must run before SetShow, since only initView finds the text component.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UICarnivalRuleView : DDZ.UI.UIBaseView
    {
        Text _contentText;
        Button _closeBtn;

        public override void initView()
        {
            // Base setup runs first; the child paths below assume the base view's "ContentRoot"
            // hierarchy.
            base.initView();

            _closeBtn = transform.Find("ContentRoot/MainWindow/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            _contentText = transform.Find("ContentRoot/MainWindow/ScrollView/Viewport/Content").GetComponent<Text>();
            _closeBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<UICarnivalRuleView>();
            });
        }

        public void SetShow(string ruleStr)
        {
            _contentText.text = ruleStr;
        }
    }
}
