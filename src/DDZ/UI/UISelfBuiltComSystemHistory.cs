/*
 * Lists the player's past competition records. Each entry of totalMatchRecord gets a clone of the
 * cupCell template under the scroll content, showing its icon, its level with its name, and its
 * best result; the close button dismisses the window.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UISelfBuiltComSystemHistory : UIAniBaseView
    {
        public override void initView()
        {
            transform.Find("ContentRoot/UIWindowBigBg/bg/btn_close").GetComponent<Button>().onClick.AddListener(BackBtnFunc);

            var cellPrefab = transform.Find("ContentRoot/cupCell").gameObject;
            var scrollContent = transform.Find("ContentRoot/scrollView/Viewport/Content");
            foreach (var item in Singleton<SystemCompetitionMgr>.Instance.SystemCompetitionInfo.totalMatchRecord)
            {
                var cell = Object.Instantiate(cellPrefab, scrollContent).transform;
                // SetActive(true) makes the clone visible whatever the template's active state is.
                cell.gameObject.SetActive(true);
                cell.Find("levelImg").GetComponent<URLRawImage>().ImgUrl = item.icon;
                cell.Find("TextName").GetComponent<Text>().text = string.Format("{0}级:{1}", item.level, item.name);
                string text;
                // Wins take priority over rank: winCount 2 with topRank 1 shows the win text, and
                // both zero show the not-entered text.
                if (item.winCount > 0)
                {
                    text = string.Format("夺冠{0}次", item.winCount);
                }
                else if (item.topRank > 0)
                {
                    text = string.Format("最高第{0}名", item.topRank);
                }
                else
                {
                    text = "未参加";
                }
                cell.Find("TextAchievement").GetComponent<Text>().text = text;
            }
        }

        private void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative", null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISelfBuiltComSystemHistory>(true, null);
        }
    }
}
