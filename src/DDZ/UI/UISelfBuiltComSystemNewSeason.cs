/*
 * Shows the new season's cups, one per coverInfo entry, and opens the main competition view when
 * dismissed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UISelfBuiltComSystemNewSeason : UIAniBaseView
    {
        public override void initView()
        {
            // Both the close button and the empty backdrop button lead to BackBtnFunc.
            InitData();
            transform.Find("ContentRoot/btn_x").GetComponent<Button>().onClick.AddListener(BackBtnFunc);
            transform.Find("ContentRoot/emptyBtn").GetComponent<Button>().onClick.AddListener(BackBtnFunc);
        }

        private void InitData()
        {
            var cupNode = transform.Find("ContentRoot/cupNode");
            int index = 0;
            foreach (var item in Singleton<SystemCompetitionMgr>.Instance.SystemCompetitionInfo.coverInfo)
            {
                // The n-th entry fills the n-th child of cupNode, so cupNode needs at least as
                // many children as coverInfo has entries.
                var curentNode = cupNode.GetChild(index);
                curentNode.Find("Text").GetComponent<Text>().text = item.name;
                curentNode.Find("levelImg").GetComponent<URLRawImage>().ImgUrl = item.icon;
                index++;
            }
        }

        private void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative", null);
            // This window closes first, then the main view is opened.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISelfBuiltComSystemNewSeason>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISelfBuiltComSystemMain>(null, null);
        }
    }
}
