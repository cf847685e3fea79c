/*
 * Shows one reward entry: a count label, a received marker and an icon. The icon is loaded from a
 * local resource when a local path exists and the async load succeeds. Otherwise it is shown from
 * the given picture URL at native size. SetShow runs Init itself, so nodes made with Instantiate
 * need no separate setup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZCanjuRewardNode : MonoBehaviour
    {
        Text _desText;
        Image _pic;
        URLRawImage _urlImage;
        GameObject _receivedObj;
        bool _isInit = false;
        
        /// <summary>
        /// Looks up the children "word", "pic", "picUrl" and "received" under this node; each one
        /// must exist or the lookup throws.
        /// </summary>
        public void Init()
        {
            if (_isInit) return;
            _desText = transform.Find("word").GetComponent<Text>();
            _pic = transform.Find("pic").GetComponent<Image>();
            _urlImage = transform.Find("picUrl").GetComponent<URLRawImage>();
            _receivedObj = transform.Find("received").gameObject;
        }

        public void SetShow(Reward rewardInfo, bool isReceived)
        {
            Init();
            _desText.text = "x" + rewardInfo.count.ToString();
            _receivedObj.SetActive(isReceived);
            gameObject.SetActive(true);
            // pic_yuan is preferred whenever it is non-empty, and pic is used only as the
            // fallback.
            if (string.IsNullOrEmpty(rewardInfo.pic_yuan))
            {
                LoadRewardPic(rewardInfo.itemId, rewardInfo.pic);
                return;
            }

            LoadRewardPic(rewardInfo.itemId, rewardInfo.pic_yuan);
        }

        // 道具图标资源可能会放在和游戏资源一起，先读取本地图片，如果读取不到，再加载大厅服务器下发图标连接
        private void LoadRewardPic(string itemId, string pic)
        {
            // An empty path means no local icon, so the URL is used at once without an async load.
            string itemPic = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemId, 1);
            if (itemPic != "")
            {
                // The sprite is set in the callback, so the icon appears only after the load
                // finishes. A null result falls back to the URL image.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(itemPic, typeof(Sprite), (imgSp) =>
                {
                    if (imgSp != null)
                    {
                        _pic.sprite = (imgSp as Sprite);
                    }
                    else
                    {
                        Debug.LogWarning("There is no local pic for itemId=" + itemId + ", path=" + itemPic);
                        _urlImage.ImgUrl = pic;
                        _urlImage.imgSizeType = ImageSizeType.NativeSize;
                    }
                });
            }
            else
            {
                Debug.LogWarning("There is no local pic for itemId=" + itemId + ", path=" + itemPic);
                _urlImage.ImgUrl = pic;
                _urlImage.imgSizeType = ImageSizeType.NativeSize;
            }
        }
    }
}
