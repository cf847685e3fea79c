/*
 * Displays one award record row. Awake caches the background and text children, and SetData fills
 * them from a YearMonsterRecordItem that the record window passes in from GetCellView.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    /// <summary>
    /// item
    /// </summary>
    public class UIYearMonsterRecordCell : EnhancedScrollerCellView
    {
        GameObject imgBg;
        Text txt_time;
        Text txt_desc;
        Text txt_count;

        void Awake()
        {
            imgBg = transform.Find("imgBg").gameObject;
            txt_time = transform.Find("txt_time").GetComponent<Text>();
            txt_count = transform.Find("txt_count").GetComponent<Text>();
            txt_desc = transform.Find("txt_desc").GetComponent<Text>();
        }
        public void SetData(YearMonsterRecordItem itemData,int index)
        {
            // A null item leaves the cell showing whatever it held before.
            if (itemData == null)
            {
                return;
            }
            // The background is shown only on even indices, so rows 0, 2 and 4 get it and the list
            // is striped.
            imgBg.gameObject.SetActiveEx(index%2 == 0);
            txt_time.text = itemData.time;
            // The description is shortened by LongNameToShort with a limit of 14.
            txt_desc.text = GameCommon.LongNameToShort(itemData.desc, 14);
            txt_count.text = GameCommon.ConvertLongNum2DisplayStrNew(itemData.count);
        }
    }
}
