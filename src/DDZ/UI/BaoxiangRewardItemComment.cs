/*
 * One product entry in the Baoxiang reward list. UpdateData stores the entry and sets its
 * background and button images. A click on the button asks UIBulletinActivityMgr to buy that
 * entry, plays a click sound and tracks the product name.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EvmeTia;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class BaoxiangRewardItemComment : MonoBehaviour
    {
        ProductCollectionInfosItem _data;
        URLRawImage bg;
        URLRawImage urlbtn;
        void Awake()
        {
            bg = transform.Find("bg").gameObject.GetComponent<URLRawImage>();
            urlbtn = transform.Find("btn/rawbtn").gameObject.GetComponent<URLRawImage>();
            transform.Find("btn").gameObject.GetComponent<Button>().onClick.AddListener(clickHandler);
        }

        /// <summary>
        /// A null entry hides the item and leaves any earlier _data unchanged.
        /// </summary>
        public void UpdateData(ProductCollectionInfosItem data)
        {
            if (data == null)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            _data = data;
            bg.ImgUrl = _data.backGround;
            urlbtn.ImgUrl = _data.buttonUrl;
        }

        void clickHandler()
        {
            // Clicks made before the first non-null UpdateData do nothing.
            if (_data != null)
            {
                UIBulletinActivityMgr.Instance.BuyBaoxiang(_data);
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                GAManager.Instance.track(GAManager.EventType.game, "BaoXiangBuyClick", "item", _data.productInfo.name);
            }
        }

    }
}
