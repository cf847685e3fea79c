/*
 * Builds the exchange strip at the top of the room content from MatchMgr.matchHFsesInfoRes.hfInfo.
 * It reuses or clones MatchRoomExhangeItem children in order, in the same way as the sign-up list,
 * and hides the surplus. SetExchangeContentsData can be called again, for example by
 * UIMatchRoomView on the sign-in fee event, to refresh the strip in place.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ.UI
{
    public class UIMatchRoomContentTopCom : MonoBehaviour
    {
        private GameObject exchangeItem;
        private Transform exchangeScrollContent;

        public void Init()
        {          
            exchangeItem = transform.Find("exchangeItem").gameObject;
            exchangeScrollContent = transform.Find("ExchangeScroll/Viewport/Content");

            SetExchangeContentsData();
        }

        public void SetExchangeContentsData()
        {
            // No reply stored yet means there is nothing to show. The existing children are then
            // left exactly as they were.
            if(MonoSingleton<MatchMgr>.Instance.matchHFsesInfoRes == null)
            {
                return;
            }
            List<HFInfo> hfInfos = MonoSingleton<MatchMgr>.Instance.matchHFsesInfoRes.hfInfo;
            for (int i = 0; i < hfInfos.Count; i++)
            {
                if (exchangeScrollContent.childCount > i)
                {
                    exchangeScrollContent.GetChild(i).GetComponent<MatchRoomExhangeItem>().SetData(hfInfos[i]);
                }
                else
                {
                    GameObject reward = Instantiate(exchangeItem, exchangeScrollContent);
                    // MatchRoomExhangeItem is added to each new clone, so the exchangeItem
                    // template itself does not need to carry the component.
                    MatchRoomExhangeItem matchItem = reward.AddComponent<MatchRoomExhangeItem>();
                    matchItem.SetData(hfInfos[i]);
                }
            }
            // For example, five earlier items followed by three new ones leaves children 3 and 4
            // hidden.
            if (exchangeScrollContent.childCount > hfInfos.Count)
            {
                for (int i = 0; i < exchangeScrollContent.childCount; i++)
                {
                    if (i >= hfInfos.Count)
                    {
                        exchangeScrollContent.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }            
        }
    }
}
