/*
 * Carries rule text in a view-data object and shows it in a scrolling text field. InitViewByData
 * casts the passed data to UIDefendingAnchorRuleViewData, so any other type throws
 * InvalidCastException. ClearData resets the text to an empty string. initView wires the mask and
 * close buttons, each playing a click sound and closing a window.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDefendingAnchorRuleViewData : UIBaseViewData
    {
        public string ruleDesc;

        public override void ClearData()
        {
            ruleDesc = "";
        }
    }
    
    public class UIDefendingAnchorRuleView : UIBaseView
    {
        private Button btn_mask;
        private Button btn_x;
        private Text txt_rule;
        private UIDefendingAnchorRuleViewData data;

        #region initView

        public override void initView()
        {
            base.initView();
            btn_mask = transform.Find("BgRoot/mask").GetComponent<Button>();
            btn_x = transform.Find("ContentRoot/MainWindow/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            txt_rule = transform.Find("ContentRoot/MainWindow/ScrollView/Viewport/Text").GetComponent<Text>();
            // Listeners are cleared before adding, so a repeated initView leaves one handler per
            // button.
            btn_mask.onClick.RemoveAllListeners();
            btn_mask.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainRuleView>();
            });
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorRuleView>();
            });
        }
        #endregion

        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);
            // The cast fails with an exception for any view data that is not this type.
            data = (UIDefendingAnchorRuleViewData)viewData;
            txt_rule.text = data.ruleDesc;
        }
    }
}
