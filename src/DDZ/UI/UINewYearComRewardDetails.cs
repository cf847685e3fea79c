/*
 * Shows a popup whose scrolling text is filled once, in initView, from the reward details that
 * NewYearCompetitionMgr holds for the competition fetched earlier. The close button plays a click
 * sound and asks DDZUIMgr to close this window type.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    //新春赛详情弹窗
    public class UINewYearComRewardDetails : UIAniBaseView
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

            textObj.text = NewYearCompetitionMgr.Instance.preNewYearCompetitionDetails.matchDetails.rewardDetails;
        }

        private void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UINewYearComRewardDetails>();
        }
    }
}
