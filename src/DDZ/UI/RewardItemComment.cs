/*
 * Shows one reward entry in a reward popup: a picture, an "x"-prefixed count and a description.
 * UpdateData hides the object for a null item; otherwise it shows a local sprite when one loads,
 * or the web picture if not, then sets the texts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class RewardItemComment : MonoBehaviour
    {
        Text txt_count = null;
        Text txt_desc = null;
        void Awake()
        {           
            txt_count = transform.Find("txt_count").gameObject.GetComponent<Text>();
            txt_desc = transform.Find("txt_desc").gameObject.GetComponent<Text>();
        }

        public void UpdateData(RewardItem item)
        {
            if(item == null)
            {
                gameObject.SetActive(false);
                return;
            }

            LoadItemPicFromLocalOrWebForRewardpopups(item);

            SetRewardCount(item.count, item.itemId, item.desc);
        }

        void LoadItemPicFromLocalOrWebForRewardpopups(RewardItem itemData)
        {
            // The local path depends on item id and count; an empty path means there is no local
            // picture, so the web URL is used.
            string localPicPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemData.itemId, itemData.count);
            if(localPicPath != "")
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(localPicPath, typeof(Sprite), (imgSp) =>
                {
                    if (imgSp != null)
                    {
                        // Children are looked up again on each load rather than cached; the sprite
                        // is shown at native size and made opaque while the raw image goes
                        // transparent.
                        GameObject picGO = transform.Find("rawimg_reward").gameObject;
                        Image img = transform.Find("img_reward").GetComponent<Image>();
                        img.sprite = (Sprite)imgSp;
                        img.SetNativeSize();
                        img.color = new Color(1, 1, 1, 1);
                        picGO.GetComponent<RawImage>().color = new Color(1, 1, 1, 0);
                    }
                    else
                    {
                        // The sprite failed to load, so the web picture is shown and the sprite
                        // image is made transparent.
                        GameObject picGO = transform.Find("rawimg_reward").gameObject;
                        picGO.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                        transform.Find("img_reward").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                        picGO.GetComponent<RawImage>().color = new Color(1, 1, 1, 1);
                    }
                },true);
            }
            else
            {
                GameObject picGO = transform.Find("rawimg_reward").gameObject;
                picGO.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                transform.Find("img_reward").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                picGO.GetComponent<RawImage>().color = new Color(1, 1, 1, 1);
            }
        }

        void SetRewardCount(long count, string itemId, string desc)
        {
            // Count shows as "x" followed by GameCommon's display string for the number.
            txt_count.text = "x" + GameCommon.ConvertLongNum2DisplayStrStore(count);
            txt_desc.text = desc;
        }
    }
}
