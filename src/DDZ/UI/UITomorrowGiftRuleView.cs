/*
 * Shows a two-tab rule window for a gift activity. One tab lists the player's past claims and the
 * other shows the rule text, both read from UIBulletinActivityMgr's tomorrowGiftRuleResult. InitUi
 * binds the widgets, wires the close button and both toggles, and opens the tab chosen by
 * tomorrowGiftRuleSelectIdx. curActiveToggle records the open tab (1 for history, 3 for rules) so
 * that a repeated "on" for the same tab is ignored. OnDisable resets it to 0 so the next opening
 * selects afresh.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UITomorrowGiftRuleView : UIAniBaseView
    {
        #region UIMember
        
        public Button m_btn_close1_Button;
        public Toggle m_giftText_Toggle;
        public Toggle m_desc_Toggle;
        public Text m_content_Text;
        public GameObject m_content_GameObject1;
        public GameObject m_content_GameObject2;
        public GameObject m_giftRuleItem_GameObject;
        public GameObject m_giftTextItem_GameObject;
        public GameObject m_ruleTextRoot_GameObject;
        public GameObject m_giftRuleRoot_GameObject;
        public GameObject m_giftTextRoot_GameObject;
        public Text toggle_Text1;
        public Text toggle_Text2;
        public Text toggle_Text3;
        public GameObject m_historyEmpty_GameObject;
        #endregion
        
        private int curActiveToggle = 0;
        
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        
        #region UI代码
        
        //初始化
        public void InitUi()
        {
            // Reset precedes the CurrentObject reads, which come back in stored order; the
            // assignments must follow that order, not the order of the field declarations.
            var uiRunTimeObject = gameObject.GetComponent<UIRuntimeComponents>();
            uiRunTimeObject.Reset();
            
            m_btn_close1_Button = uiRunTimeObject.CurrentObject() as Button;
            m_giftText_Toggle = uiRunTimeObject.CurrentObject() as Toggle;
            m_desc_Toggle = uiRunTimeObject.CurrentObject() as Toggle;
            m_content_Text = uiRunTimeObject.CurrentObject() as Text;
            m_content_GameObject1 = uiRunTimeObject.CurrentObject() as GameObject;
            m_content_GameObject2 = uiRunTimeObject.CurrentObject() as GameObject;
            m_ruleTextRoot_GameObject = uiRunTimeObject.CurrentObject() as GameObject;
            m_giftRuleRoot_GameObject = uiRunTimeObject.CurrentObject() as GameObject;
            m_giftTextRoot_GameObject= uiRunTimeObject.CurrentObject() as GameObject;
            toggle_Text1= uiRunTimeObject.CurrentObject() as Text;
            toggle_Text3= uiRunTimeObject.CurrentObject() as Text;
            m_giftRuleItem_GameObject=uiRunTimeObject.CurrentObject() as GameObject;
            m_giftTextItem_GameObject=uiRunTimeObject.CurrentObject() as GameObject;
            m_historyEmpty_GameObject = uiRunTimeObject.CurrentObject() as GameObject;

            m_btn_close1_Button.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITomorrowGiftRuleView>();
            });
            m_giftText_Toggle.onValueChanged.AddListener(OnGiftTextToggleValueChange);
            m_desc_Toggle.onValueChanged.AddListener(OnDescToggleValueChange);

            // The handler is also called directly because setting isOn to a value it already holds
            // does not raise onValueChanged. If the event did fire, the curActiveToggle guard
            // makes the second call return at once.
            if (UIBulletinActivityMgr.Instance.tomorrowGiftRuleSelectIdx==1)
            {
                m_giftText_Toggle.isOn = true;
                OnGiftTextToggleValueChange(true);
            }
            else
            {
                m_desc_Toggle.isOn = true;
                OnDescToggleValueChange(true);
            }
        }
        protected void OnDisable()
        {
            curActiveToggle = 0;
        }

        private void OnGiftTextToggleValueChange(bool b)
        {
            // Ignores a second "on" while this tab is already open, so the click sound and
            // recolouring are not repeated.
            if(curActiveToggle == 1 &&b) return;
            if (b)
            {
                curActiveToggle = 1;
                // History rows are built only while the container is empty, so they are created
                // once per view instance and not rebuilt on later tab switches or re-openings.
                if (m_content_GameObject2.transform.childCount==0)
                {
                    List<List<long>> history = UIBulletinActivityMgr.Instance.tomorrowGiftRuleResult.result.actHistory;
                    // Each history entry is a list of longs: [0] a time value shown as a date, [1]
                    // the coins claimed and [2] the diamonds claimed.
                    if (history.Count>0)
                    {
                        for (int i = 0; i < history.Count; i++)
                        {
                            GameObject item = Instantiate(m_giftTextItem_GameObject, m_content_GameObject2.transform);
                            string dateStr = GameUtils.GetTimeStrYMD((int)history[i][0]);
                            string coinNum = GameCommon.ConvertLongNum2DisplayStr(history[i][1]);
                            // With zero diamonds, the row shows only the coin amount. An entry
                            // with 5000 coins and 20 diamonds shows both amounts, while one with
                            // 5000 and 0 shows coins only.
                            if (history[i][2]==0)
                            {
                                item.transform.Find("Text").GetComponent<Text>().text = $"<color=#417BDA>{dateStr}</color>            <color=#000000>领取金币 {coinNum}</color>";

                            }
                            else
                            {
                                string diamondNum = GameCommon.ConvertLongNum2DisplayStr(history[i][2]);
                                item.transform.Find("Text").GetComponent<Text>().text = $"<color=#417BDA>{dateStr}</color>            <color=#000000>领取金币 {coinNum},钻石 {diamondNum}</color>";
                            }
                            item.SetActiveEx(true);
                        }

                        m_historyEmpty_GameObject.SetActiveEx(false);
                    }
                    else
                    {
                        // An empty history shows the empty-state object instead of rows.
                        m_historyEmpty_GameObject.SetActiveEx(true);
                    }
                }
                toggle_Text1.color = new Color(0.173f, 0.392f, 0.733f);
                m_giftTextRoot_GameObject.SetActiveEx(true);
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            }
            else
            {
                // Unselected tab labels go back to white, since each channel is 255/255f = 1.
                toggle_Text1.color = new Color(255/255f, 255/255f, 255/255f);
                m_giftTextRoot_GameObject.SetActiveEx(false);
            }
        }
        private void OnRuleToggleValueChange(bool b)
        {
        }
        private void OnDescToggleValueChange(bool b)
        {
            if(curActiveToggle == 3 &&b) return;
            if (b)
            {
                curActiveToggle = 3;
                // The rule text is reassigned on every selection, unlike the history rows, so it
                // always follows the current tomorrowGiftRuleResult.
                m_content_Text.text = UIBulletinActivityMgr.Instance.tomorrowGiftRuleResult.result.actRule;
                toggle_Text3.color = new Color(0.173f, 0.392f, 0.733f);
                m_ruleTextRoot_GameObject.SetActiveEx(true);
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            }
            else
            {
                toggle_Text3.color = new Color(255/255f, 255/255f, 255/255f);
                m_ruleTextRoot_GameObject.SetActiveEx(false);
            }
        }
        #endregion
    }
}
