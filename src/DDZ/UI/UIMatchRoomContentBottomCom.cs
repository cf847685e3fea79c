/*
 * Builds the room's sign-up list from RoomMgr.sessionMatch.rooms. Each room goes to a
 * MatchSignUpItem: existing children of the scroll content are reused in order, and new ones are
 * cloned from the signListItem template with the component added. Children beyond the room count
 * are hidden. Init must run before SetSignListContentsData, because it caches the template and the
 * content transform.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ.UI
{
    public class UIMatchRoomContentBottomCom : MonoBehaviour
    {
        private GameObject signListItem;
        private Transform signListScrollContent;

        public void Init()
        {
            signListItem = transform.Find("signListItem").gameObject;
            signListScrollContent = transform.Find("SignListScroll/Viewport/Content");

            SetSignListContentsData();
        }

        public void SetSignListContentsData()
        {
            List<RoomInfo> roomList = MonoSingleton<RoomMgr>.Instance.sessionMatch.rooms;
            for (int i = 0; i < roomList.Count; i++)
            {
                if (signListScrollContent.childCount > i)
                {
                    signListScrollContent.GetChild(i).GetComponent<MatchSignUpItem>().SetData(roomList[i]);
                }
                else
                {
                    // Cloned rows get MatchSignUpItem added here, while reused rows are expected
                    // to carry it already from an earlier fill.
                    GameObject reward = Instantiate(signListItem, signListScrollContent);
                    MatchSignUpItem matchItem = reward.AddComponent<MatchSignUpItem>();
                    matchItem.SetData(roomList[i]);
                }
            }
            // Only the surplus tail is hidden. Rows within the room count are shown or hidden by
            // MatchSignUpItem itself, depending on the match type.
            if (signListScrollContent.childCount > roomList.Count)
            {
                for (int i = 0; i < signListScrollContent.childCount; i++)
                {
                    if (i >= roomList.Count)
                    {
                        signListScrollContent.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
