/*
 * Lists past champion records from AnchorCompetitionMgr, cloning a template row for each record
 * into a scroll view's content and showing an empty marker when there are none. The coroutine
 * fills all rows in one frame, waits one frame, then forces a layout rebuild so the content size
 * covers the new rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UISelfBuiltComAnchorChampion : UIAniBaseView
    {


        public override void initView()
        {
            // Runs as a coroutine so the layout rebuild can happen a frame after the rows are
            // added.
            StartCoroutine(initChampion());
            transform.Find("ContentRoot/UIWindowBigBg/bg/btn_close").GetComponent<Button>().onClick.AddListener(BackBtnFunc);
        }


        public IEnumerator initChampion()
        {
            GameObject item = transform.Find("ContentRoot/championNode").gameObject;
            Transform scroll = transform.Find("ContentRoot/scrollView/Viewport/Content");
            transform.Find("ContentRoot/empty").gameObject.SetActive(Singleton<AnchorCompetitionMgr>.Instance.AhchorCompetitionInfo.championRecord.Count < 1);
            foreach (ChampionRecordOne c in Singleton<AnchorCompetitionMgr>.Instance.AhchorCompetitionInfo.championRecord)
            {
                // The template itself stays in place; each clone is activated explicitly because
                // it copies the template's active state.
                Transform item1 = GameObject.Instantiate(item, scroll).transform;
                item1.gameObject.SetActive(true);
                // matchTime is converted by GameCommon and shown as month/day hour:minute.
                System.DateTime dateTime = GameCommon.TimeStampToDateTime(c.matchTime);
                item1.Find("time").GetComponent<Text>().text = dateTime.ToString("MM/dd HH:mm");
                item1.Find("mode").GetComponent<Text>().text = c.matchModeDesc;
                item1.Find("Id").GetComponent<Text>().text = c.championName;
                // championBonus is shown as given, followed by the 亿 unit.
                item1.Find("coin").GetComponent<Text>().text = $"{c.championBonus}亿";
            }
            yield return null;
            LayoutRebuilder.ForceRebuildLayoutImmediate(scroll.gameObject.GetComponent<RectTransform>());

        }


        private void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            DDZUIMgr.Instance.CloseWindow<UISelfBuiltComAnchorChampion>();
        }
    }
}
