/*
 * Header row of an anchor list group: it shows the group's name and opens the rule window with the
 * group's help text when the help button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DefendingAnchorListTitleItem : MonoBehaviour
    {
        private Button btn_Help;
        private Text playMode;
        private DefendingAnchorItem anchorItem;

        private void Awake()
        {
            btn_Help = transform.Find("btn_Help").GetComponent<Button>();
            playMode = transform.Find("playMode").GetComponent<Text>();

        }

        /// <summary>
        /// The help lambda captures item, so the rule window gets the helpText of the latest
        /// InitItemInfo call.
        /// </summary>
        public void InitItemInfo(DefendingAnchorList item)
        {
            playMode.text = item.name;
            btn_Help.onClick.RemoveAllListeners();
            btn_Help.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                UIDefendingAnchorRuleViewData viewData = new UIDefendingAnchorRuleViewData();
                viewData.ruleDesc = item.helpText;
                DDZUIMgr.Instance.OpenWindow<UIDefendingAnchorRuleView>(null, viewData);
            });
            // Rebuilds the "layout" child at once, so its size fits the new playMode text in this
            // frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform.Find("layout").GetComponent<RectTransform>());
        }
    }
}
