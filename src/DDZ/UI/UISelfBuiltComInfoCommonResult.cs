/*
 * Shows a competition result popup and closes it after four seconds. initView caches the rank,
 * name, description and icon widgets, then fills them from the new-year competition result if one
 * is set and otherwise from the anchor competition result. OnDisable clears both managers' result
 * fields, so a result is shown once and the next open uses whichever result is set at that time.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UISelfBuiltComInfoCommonResult : UIAniBaseView
    {
        private Text rank;
        private Text name;
        private Text des;
        private URLRawImage icon;



        public override void initView()
        {
            rank = transform.Find("ContentRoot/node/rank").GetComponent<Text>();
            name  = transform.Find("ContentRoot/node/name").GetComponent<Text>();
            des = transform.Find("ContentRoot/node/des").GetComponent<Text>();
            icon = transform.Find("ContentRoot/node/icon").GetComponent<URLRawImage>();
            if (Singleton<NewYearCompetitionMgr>.Instance.newYearCompResultInfo != null)
                InitData(Singleton<NewYearCompetitionMgr>.Instance.newYearCompResultInfo);
            else
                InitData(Singleton<AnchorCompetitionMgr>.Instance.compResultInfo);
            // Invoke finds CloseSelf by its name string, so renaming that method would silently
            // stop the four-second auto-close.
            Invoke("CloseSelf",  4);
        }

        protected override void OnDisable() {
            base.OnDisable();
            Singleton<AnchorCompetitionMgr>.Instance.compResultInfo = null;
            Singleton<NewYearCompetitionMgr>.Instance.newYearCompResultInfo = null;
        }

        private void InitData(CompetitionResultInfo data)
        {
            // Shows rank over total, e.g. rank 3 of 50 players gives "3/50".
            rank.text = $"{data.rank}/{data.totalNumber}";
            name.text = data.championName;
            // The description line is shown only when haveReward is true.
            des.gameObject.SetActive(data.haveReward);
            icon.ImgUrl = data.icon;
        }

        private void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            CloseSelf();
        }
        
        private void CloseSelf() {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISelfBuiltComInfoCommonResult>(true, null);
        }
    }
}
