/*
 * Window that lists the manager's matchRules strings, each in a cloned ruleNode row, with a close
 * button. initRule runs as a coroutine so it can wait one frame after adding the rows before
 * forcing the content layout to rebuild.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{ 
    public class UISelfBuiltComAnchorRule : UIAniBaseView
    {
        public override void initView()
        {
            StartCoroutine(initRule());
            transform.Find("ContentRoot/UIWindowBigBg/bg/btn_close").GetComponent<Button>().onClick.AddListener(BackBtnFunc);
        }

        /// <summary>
        /// Waiting a frame lets the new text rows settle their sizes before the content rebuild. An
        /// empty matchRules list just rebuilds an empty content.
        /// </summary>
        public System.Collections.IEnumerator initRule()
        {
            GameObject objrule = transform.Find("ContentRoot/ruleNode").gameObject;
            var scroll = transform.Find("ContentRoot/scrollView/Viewport/Content");
            foreach (string onedesc in Singleton<AnchorCompetitionMgr>.Instance.matchRules)
            {
                Transform itemrule = Instantiate(objrule, scroll).transform;
                itemrule.gameObject.SetActive(true);
                itemrule.Find("Text").GetComponent<Text>().text = onedesc;
            }
            yield return null;
            LayoutRebuilder.ForceRebuildLayoutImmediate(scroll.gameObject.GetComponent<RectTransform>());
        }

        private void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISelfBuiltComAnchorRule>();
        }
    }
}
