/*
 * Shows one chest reward: its picture, a quality background, premium glow and tag, a count and a
 * description. UpdateData hides the object for a null item; otherwise it loads the picture and
 * sets the texts, relying on children cached in Awake. Two stacked children hold the picture, a
 * local sprite image and a URL raw image, and the unused one is hidden by setting its alpha to 0
 * rather than deactivating it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class RewardBaoxiangItemComment : MonoBehaviour
    {
        Text txt_count = null;
        Text txt_desc = null;
        GameObject bgNormal = null;
        GameObject bgSpec = null;
        URLRawImage rawimg_reward = null;
        Image img_reward = null;
        GameObject speeff = null;
        GameObject spetag = null;
        void Awake()
        {
            txt_count = transform.Find("txt_count").gameObject.GetComponent<Text>();
            txt_desc = transform.Find("txt_desc").gameObject.GetComponent<Text>();
            bgNormal = transform.Find("bgnormal").gameObject;
            bgSpec = transform.Find("bgspe").gameObject;
            img_reward = transform.Find("img_reward").GetComponent<Image>();
            rawimg_reward = transform.Find("rawimg_reward").GetComponent<URLRawImage>();
            speeff = transform.Find("RewardsGlow").gameObject;
            // Glow and extra tag start hidden; only premium items turn them on.
            speeff.SetActive(false);
            spetag = transform.Find("extra_img").gameObject;
            spetag.SetActive(false);
        }

        public void UpdateData(OpenBoxRewardsRewardsItem item)
        {
            if (item == null)
            {
                gameObject.SetActive(false);
                return;
            }

            LoadItemPicFromLocalOrWebForRewardpopups(item);

            SetRewardCount(item.count, item.desc, item);
        }

        void LoadItemPicFromLocalOrWebForRewardpopups(OpenBoxRewardsRewardsItem itemData)
        {
            string localPicPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemData.itemId, itemData.count);
            // An empty local path goes straight to the web picture; a path whose sprite fails to
            // load falls back to the web picture inside the callback.
            if (localPicPath != "")
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(localPicPath, typeof(Sprite), (imgSp) =>
                {
                    if (imgSp != null)
                    {
                        GameObject picGO = rawimg_reward.gameObject;
                        img_reward.sprite = (Sprite)imgSp;
                        img_reward.color = new Color(1, 1, 1, 1);
                        picGO.GetComponent<RawImage>().color = new Color(1, 1, 1, 0);
                    }
                    else
                    {
                        GameObject picGO = rawimg_reward.gameObject;
                        picGO.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                        img_reward.color = new Color(1, 1, 1, 0);
                        picGO.GetComponent<RawImage>().color = new Color(1, 1, 1, 1);
                    }
                }, true);
            }
            else
            {
                GameObject picGO = rawimg_reward.gameObject;
                rawimg_reward.ImgUrl = itemData.pic;
                img_reward.color = new Color(1, 1, 1, 0);
                picGO.GetComponent<RawImage>().color = new Color(1, 1, 1, 1);
            }
     
            // Each update replays a pop-in: scale jumps to 0.05 and grows to 1 over 0.2 seconds
            // with an overshooting OutBack ease.
            transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
            transform.DOScale(1f, 0.2f).SetEase(Ease.OutBack);

            // isPremium 0 is ordinary; any other value shows the glow and extra tag. Both cases
            // keep the normal background and hide the special one.
            if(itemData.isPremium == 0)
            {
                bgNormal.SetActive(true);
                bgSpec.SetActive(false);
                spetag.SetActive(false);
            }
            else
            {
                bgNormal.SetActive(true);
                bgSpec.SetActive(false);
                speeff.SetActive(true);
                spetag.SetActive(true);
            }
            // The normal background's quality look is picked from the item id and count.
            GameCommon.LoadItemQualityBgByItemId(bgNormal.GetComponent<Image>(), itemData.itemId, itemData.count);
        }

        void SetRewardCount(long count, string desc, OpenBoxRewardsRewardsItem item)
        {
            // Count text is formatted by GameCommon from the item's own id and count.
            GameCommon.SetItemCountByItemId(txt_count, item.itemId, item.count);
            txt_desc.text = desc;
        }
    }
}
