/*
 * Shows the rule text for a welfare activity in a closable window. initView finds the mask, the
 * close button and the text by fixed paths, and wires both buttons to play a click sound and close
 * this window through DDZUIMgr. Init then copies the rule description from UIBulletinActivityMgr
 * into the text.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ
{
    namespace UI
    {
        public class UIFunsWelfareRuleView : UIBaseView
        {
            private Button btn_mask;
            private Button btn_x;
            private Text txt_rule;
            
            /// <summary>
            /// The base setup runs first; the paths below must match the prefab hierarchy or the
            /// GetComponent calls throw.
            /// </summary>
            public override void initView()
            {
                base.initView();
                this.btn_mask = this.transform.Find("BgRoot/mask").GetComponent<Button>();
                this.btn_x = this.transform.Find("ContentRoot/MainWindow/UIWindowMiddleBg/bg/btn_close")
                    .GetComponent<Button>();
                this.txt_rule = this.transform.Find("ContentRoot/MainWindow/ScrollView/Viewport/Text")
                    .GetComponent<Text>();
                this.btn_mask.onClick.RemoveAllListeners();
                this.btn_mask.onClick.AddListener(delegate
                {
                    SoundMgr.Instance.PlayVoice("btn_click_negative", null);
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFunsWelfareRuleView>(true, null);
                });
                this.btn_x.onClick.RemoveAllListeners();
                this.btn_x.onClick.AddListener(delegate
                {
                    SoundMgr.Instance.PlayVoice("btn_click_negative", null);
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFunsWelfareRuleView>(true, null);
                });
                Init();
            }

            /// <summary>
            /// The text is read once here, so later changes to the description show only when
            /// initView runs again.
            /// </summary>
            private void Init()
            {
                Debug.Log(Singleton<UIBulletinActivityMgr>.Instance.funsWelfareRuleDesc);
                txt_rule.text = Singleton<UIBulletinActivityMgr>.Instance.funsWelfareRuleDesc;
            }
        }
    }
}
