/*
 * Shows a rules popup. initView copies the rules string from NewYearCompetitionMgr's competition
 * info list into the scrolling text, then wires the close button to play a click sound and close
 * this window through DDZUIMgr.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    //新春赛首页规则弹窗
    public class UINewYearCompetitionHelp : UIAniBaseView
    {
        public override void initView()
        {
            initRule();
            var  backBtn = transform.Find("ContentRoot/UIWindowBigBg/bg/btn_close").GetComponent<Button>();
            backBtn.onClick.AddListener(BackBtnFunc); 
        }

        public void initRule()
        {
            var textObj = transform.Find("ContentRoot/scrollView/Viewport/Content").GetComponent<Text>();

            textObj.text = NewYearCompetitionMgr.Instance.newYearCompInfoList.rules;
        }

        private void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UINewYearCompetitionHelp>();
        }
    }
}
