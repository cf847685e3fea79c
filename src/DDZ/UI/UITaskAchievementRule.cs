/*
 * Shows a fixed three-line rule text in a panel sized to that text. The close button plays a sound
 * and closes the window through DDZUIMgr.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{    
    public class UITaskAchievementRule : UIBaseView
    {
        Button btn_close;
        private Text textRule;

        public override void initView()
        {
            this.textRule = UITools.GetChild("text_rule", this.transform).GetComponent<Text>();
            // The text is a fixed Chinese string with three numbered rules.
            this.textRule.text = "1. 完成任务获得成就点数，每个任务只能领奖1次；\r\n2. 达成指定成就点数，可领阶段性宝箱奖励；\r\n3. 所有成就数据在系统上线后开始统计。";
            var content = this.textRule.transform.parent;
            // Sets the parent's height to the text's preferred height plus 30, so a longer rule
            // text still fits its content area.
            content.GetComponent<RectTransform>().sizeDelta = new UnityEngine.Vector2(content.GetComponent<RectTransform>().sizeDelta.x,textRule.preferredHeight + 30f);
            btn_close = UITools.GetChild("btn_close1", this.transform).GetComponent<Button>();
            btn_close.onClick.AddListener(CloseCanjuRule);
        }

        private void CloseCanjuRule()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskAchievementRule>();
        }

        
    }
}
