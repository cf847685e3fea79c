/*
 * One page of the lobby activity carousel. SetData ties it to its LobbyActScrollImg, stores the
 * activity info and loads the sprite asynchronously. Pointer down and up positions are compared to
 * tell a tap from a horizontal swipe, and both are passed on to the parent. Input is ignored while
 * the parent is sliding pages.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ
{
    public class LobbyActImg : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public LobbyActScrollImg parent;
        public int idx = -1;
        private Vector2 downPos = Vector2.zero;

        private IconLayoutSingleInfo imgData;
        private GameObject red;
        private string _actString = "";
        // Start is called before the first frame update
        void Start()
        {
           
        }
        public void SetData(LobbyActScrollImg p, IconLayoutSingleInfo data) 
        {
            // The parent is only set once; later calls keep the first one.
            if (parent == null)
            {
                parent = p;
            }

            this.imgData = data;
            _actString = data.icon;
           
            red = transform.Find("red").gameObject;
            var _imgPath = string.Format("UI/Atlas/lobby/LobbyScrollImg/{0}.png", data.clientPic);
            // This reads the parent's count as it stands now. LobbyActScrollImg.SetData updates
            // its count only after it has filled the pages.
            if (parent.GetScrollImgCount() == 1)
            {
                RefreshRed();
            }
            // If loading yields null, the previous sprite stays.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(_imgPath, typeof(Sprite), (Object obj) => {
                if (obj != null)
                {
                    transform.GetComponent<Image>().sprite = obj as Sprite;
                }
            });
        }
        public void OnPointerDown(PointerEventData eventData)
        {
            if (parent.isExchanging) return;
            downPos = eventData.position;
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            if (parent.isExchanging) return;
            // The distance is measured as down minus up, so a finger moving right gives a negative
            // distancex.
            var distancex = downPos.x - eventData.position.x;
            var distancey = downPos.y - eventData.position.y;
            // A tap means both axes moved less than 3 pixels.
            if (Mathf.Abs(distancex) < 3 && Mathf.Abs(distancey) < 3)
            {
                parent.OnClickScrollImg(this.imgData);
            }
            // Moving right by more than 30 pixels shows the previous page (flag 0). Moving left by
            // more than 30 shows the next page (flag 1).
            if (distancex < -30)
            {
                parent.ExchangeScorllImg();

            }
            if (distancex > 30)
            {
                parent.ExchangeScorllImg(1);
            }

        }
        public void RefreshRed()
        {
            // Icons not listed here leave the red dot as it was.
            switch (imgData.icon)
            {
                case "accumulatePay":
                    GameObjectEx.SetActiveEx(red, MonoSingleton<RedPointMgr>.Instance.accumulatePayCount > 0); break;
                case "activityCollection":
                    GameObjectEx.SetActiveEx(red, MonoSingleton<RedPointMgr>.Instance.activityCollectionCount > 0); break;
                case "blindBox":
                    GameObjectEx.SetActiveEx(red, MonoSingleton<RedPointMgr>.Instance.decorationStoreRedPoint > 0); break;
                case "amusementParkEntrance":
                    GameObjectEx.SetActiveEx(red, MonoSingleton<RedPointMgr>.Instance.amusementParkEntranceCount > 0); break;
            }
        }
    }
}
