/*
 * Help window for system competitions. It fills a rule text and a list of level rows from
 * SystemCompetitionInfo.help, then closes through its close button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UISelfBuiltComSystemHelp : UIAniBaseView
    {
        public override void initView()
        {
            // The rows are built over later frames, while the rule text and close button are set
            // up immediately.
            StartCoroutine(initRule());
            transform.Find("ContentRoot/scrollView/Viewport/Content/TextRule").GetComponent<Text>().text = Singleton<SystemCompetitionMgr>.Instance.SystemCompetitionInfo.help.rule;
            var closeBtn = transform.Find("ContentRoot/UIWindowBigBg/bg/btn_close").GetComponent<Button>();
            closeBtn.onClick.AddListener(BackBtnFunc);
        }

        /// <summary>
        /// Builds one row per frame, each cloned from the ruleNode template. Rows at odd indexes
        /// (1, 3, …) hide their Image child. The layout is rebuilt once after the last row is
        /// added.
        /// </summary>
        public IEnumerator initRule() {
            GameObject gameObj = transform.Find("ContentRoot/ruleNode").gameObject;
            Transform scroll = transform.Find("ContentRoot/scrollView/Viewport/Content");
            int index = 0;
            foreach (PreSystemCompetitionDes data in Singleton<SystemCompetitionMgr>.Instance.SystemCompetitionInfo.help.introduce) {
                Transform trans = Instantiate(gameObj, scroll).transform;
                trans.gameObject.SetActive(true);
                if(index % 2 != 0) {
                    trans.Find("Image").gameObject.SetActive(false);
                }
                trans.Find("level").GetComponent<Text>().text = $"{data.level}级";
                trans.Find("name").GetComponent<Text>().text = data.name;
                trans.Find("des").GetComponent<Text>().text = data.text;
                ++index;
                // Waiting one frame per row spreads the instantiation cost across frames when
                // there are many levels.
                yield return null;
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(scroll.gameObject.GetComponent<RectTransform>());
        }

        private void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISelfBuiltComSystemHelp>();
        }
    }
}
