/*
 * Cell of the anchor list that shows one row of up to five anchors in child slots named
 * anchorItem1 to anchorItem5.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class pre_anchorItem : EnhancedScrollerCellView
    {
        public override void RefreshCellView()
        {
            base.RefreshCellView();
        }

        public void SetData(List<PeakRaceAnchorItem> data)
        {
            // Slot i+1 gets data[i]: avatar URL, name shortened by ConvertLongStr2Short with 5,
            // rank text, the union marker and a button that requests that anchor's info.
            if(data == null || this.transform == null) return;
            for (int i = 0; i < data.Count; i++)
            {
                Transform item = this.transform.Find(string.Format("anchorItem{0}", i+1));
                if(item) item.gameObject.SetActiveEx(true);
                PeakRaceAnchorItem anchorItemData = data[i];
                var imgAvatar = item.Find("avatar").GetComponent<URLRawImage>();
                imgAvatar.ClearImgUrlForce();
                imgAvatar.imgSizeType = ImageSizeType.NativeSizeScale;
                imgAvatar.ImgUrl = anchorItemData.avatar;
                item.Find("name").GetComponent<Text>().text =
                    GameCommon.ConvertLongStr2Short(anchorItemData.name, 5);
                var txtRank = item.Find("rank").GetComponent<Text>();
                string strRank = "";
                // Rank 0 shows a placeholder instead of a number.
                if (anchorItemData.rank == 0)
                {
                    strRank = "暂无";
                }
                else
                {
                    strRank = string.Format("排名:{0}", anchorItemData.rank);
                }
                txtRank.text = strRank;
                
                item.Find("img_union").gameObject.SetActiveEx(anchorItemData.pokerUnionJoined);

                var btnItem = item.Find("btn_item").GetComponent<MButton>();
                // Listeners are cleared first so a cell filled again keeps one handler, bound to
                // its current anchor.
                btnItem.RemoveAllListeners();
                btnItem.AddListener(btn =>
                {
                    GameCommon.ColorDebug("devuser say btn:" + anchorItemData.id);
                    PeakRaceMgr.Instance.SendPeakMatchAnchorInfo(anchorItemData.id);
                });
            }

            // Hides the unused slots; e.g. a row of 2 anchors hides anchorItem3 to anchorItem5.
            for (int i = data.Count; i < 5; i++)
            {
                Transform item = this.transform.Find(string.Format("anchorItem{0}", i + 1));
                if(item) item.gameObject.SetActiveEx(false);
            }
        
        }
    }
}
