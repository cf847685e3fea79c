/*
 * One reward cell in the detail panel. Init finds the children. RefreshUI shows the item from its
 * URL picture, or, when there is none, from a local sprite looked up by item id and count. It then
 * sets the name, count text and quality background.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UIPrivilegeMainReward : MonoBehaviour
    {
        private URLRawImage _itemImage;
        private Text _count;
        private Text _desc;
        private Image _localItemImage;
        private Image _bgImage;
        public void Init()
        {
            _itemImage = transform.Find("item").GetComponent<URLRawImage>();
            _count = transform.Find("count").GetComponent<Text>();
            _desc = transform.Find("desc").GetComponent<Text>();
            _localItemImage = transform.Find("item_local").GetComponent<Image>();
            _bgImage = transform.Find("bg").GetComponent<Image>();
        }

        public void RefreshUI(PrivilegeRewardItem reward)
        {
            // The local sprite loads asynchronously, so the image swap happens in the callback,
            // while name and count below are set at once.
            if (string.IsNullOrEmpty(reward.pic))
            {
                var localPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(reward.itemId, reward.count);
                if(!string.IsNullOrEmpty(localPath))
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(localPath, typeof(Sprite), (obj) =>
                    {
                        // Skips a failed load, or a cell destroyed before the load finished.
                        if (obj == null || _localItemImage == null) return;
                        Sprite sprite = obj as Sprite;
                        _localItemImage.sprite = sprite;
                        GameObjectEx.SetActiveEx(_itemImage.gameObject, false);
                        GameObjectEx.SetActiveEx(_localItemImage.gameObject, true);
                    });
                }
            }
            else
            {
                // Hides the local image so a reused cell doesn't keep a sprite from an earlier
                // reward.
                _itemImage.gameObject.SetActive(true);
                _localItemImage.gameObject.SetActive(false);
                _itemImage.ImgUrl = reward.pic;
            }

            _desc.text = reward.name;
            GameCommon.SetItemCountByItemId(_count, reward.itemId, reward.count);
            GameCommon.LoadItemQualityBgByItemId(_bgImage, reward.itemId, reward.count);
        }
    }
}
