/*
 * Shows one priced bundle offer with four reward slots and handles buying it with diamonds.
 * SetShow fills the texts, the price button and the reward slots, and records the product, the
 * price and whether the bundle is already bought. The button then opens the bag, starts a diamond
 * exchange through StoreMgr, or offers to open the diamond store. While enabled, the component
 * listens for OnPaySuccess and turns the reward list from that event into a normal or extended
 * reward popup, then closes the bulletin activity window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ;

namespace DDZ.UI
{
    public class CarnivalDyComponent : MonoBehaviour
    {


        Text _des;
        Text _time;
        Text _btnDes;
        Button _btn;
        GameObject _diamondObj;

        int _price;
        string _productId;
        string _productName;
        bool _hasBuy;
        void Awake()
        {
            _des = transform.Find("ContentRoot/Text/Text0").GetComponent<Text>();
            _time = transform.Find("ContentRoot/Text/Text1").GetComponent<Text>();
            _btnDes = transform.Find("ContentRoot/btn/getReward/Text").GetComponent<Text>();
            _btn = transform.Find("ContentRoot/btn/getReward").GetComponent<Button>();
            _diamondObj = transform.Find("ContentRoot/btn/getReward/Image").gameObject;

            // Exactly four reward slots, reward0 to reward3, are looked up here, and SetShow
            // writes to the same four indexes.
            for(int i = 0; i< 4; i++)
            {
                rewardImage.Add(transform.Find("ContentRoot/layout/reward" + i.ToString() + "/icon").GetComponent<URLRawImage>());
                rewardDes.Add(transform.Find("ContentRoot/layout/reward" + i.ToString() + "/des").GetComponent<Text>());
            }

            _btn.onClick.AddListener(OnClickBtn);

        }

        /// <summary>
        /// The pay listener is tied to enable and disable, so a hidden component gets no callbacks.
        /// OnPaySuccess handles every pay success event raised while the component is enabled and
        /// does not check which product was paid for.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Instance.Register(EventType.OnPaySuccess, OnPaySuccess);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(EventType.OnPaySuccess, OnPaySuccess);
        }

        /// <summary>
        /// Field initializers run before Awake, so these lists already exist when Awake adds the
        /// slots to them.
        /// </summary>
        List<URLRawImage> rewardImage = new List<URLRawImage>();
        List<Text> rewardDes = new List<Text>();
        /// <summary>
        /// content must hold at least four entries, because indexes 0 to 3 are read. productId and
        /// productName are kept for the later purchase call.
        /// </summary>
        public void SetShow(int price, string time, 
            string productId, string productName, bool hasBuy,
            List<RewardContent> content)
        {
           _time.text = time;
            _price = price;
            _hasBuy = hasBuy;

            // Once the bundle is bought, the button shows a use label and the diamond icon is
            // hidden. Otherwise the button shows the price formatted by GameCommon.
            if (_hasBuy)
            {
                _btnDes.text = "去使用";
            }
            else
            {
                _btnDes.text = GameCommon.ConvertLongNum2DisplayStrNew(price);
            }
            _diamondObj.SetActive(!_hasBuy);
            // Rebuilds the button layout at once, so it resizes to the new text and icon in the
            // same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_btn.GetComponent<RectTransform>());

            
            _productId = productId;
            _productName = productName;
            for(int i = 0; i < 4; i++)
            {
                rewardImage[i].ImgUrl = content[i].pic;
                rewardDes[i].text = content[i].desc;
            }




        }
        void OnClickBtn()
        {
            // A bought offer opens the bag at tab 4 and closes the bulletin window instead of
            // buying again. No click sound is played in this branch.
            if (_hasBuy)
            {
                BagMgr.Instance.OpenBagViewWithTab(4);
                DDZUIMgr.Instance.CloseWindow<UIBulletinActivityView>();
                return;
            }
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // The player can afford the bundle when the balance is at least the price; for
            // example, a balance of 500 covers a price of 500. The price is passed as a string,
            // with a count of "1".
            if (UserData.Instance.diamond >= _price)
            {
                StoreMgr.Instance.BuyProduct("exchange", _productId, _price.ToString(), _productName, "1", "", SKProductType.XYNormal);
                return;
            }
            // Otherwise a two-button tip asks whether to go and buy diamonds. Only the confirm
            // button opens the diamond store, with a return to the lobby.
            UINoticeTip.Instance.ShowTwoButtonTip("提  示", "钻石不足，是否前往购买？", "取消", "确认",
                        rightAction: () =>
                        {
                            StoreMgr.Instance.ShowStoreView("diamond", StoreReturnView.Lobby);
                        });
        }

        void OnPaySuccess(object obj)
        {
            // The event payload is cast directly to a list of CommonReward, so a non-null payload
            // of any other type throws here.
            List<CommonReward> rewards = (List<CommonReward>)obj;
            // A null or empty reward list shows no popup and leaves the window open.
            if (rewards != null && rewards.Count > 0)
            {
                List<RewardItem> _rewards = new List<RewardItem>();
                _rewards.Clear();
                //商品大礼包下，有一个特权奖励则请求使用大弹窗，无特权奖励则请求普通弹窗
                bool isExtend = false;
                foreach (var item in rewards)
                {
                    // A reward counts as a privilege reward when privilegeLevel is 0 or more and
                    // privilegeMulti is above 0. For example, level 0 with multi 2 counts, but
                    // level 3 with multi 0 does not.
                    if (item.privilegeLevel >= 0 && item.privilegeMulti > 0)
                    {
                        isExtend = true;
                        break;
                    }
                }

                foreach (var item in rewards)
                {
                    RewardItem reward;
                    if (isExtend)
                    {
                        // pic_yuan replaces pic as the icon when it is present. The extended form
                        // also carries the privilege level and multiplier.
                        if (string.IsNullOrEmpty(item.pic_yuan))
                        {
                            reward = new RewardItem(item.itemId, item.pic, item.desc, item.count, item.privilegeLevel, item.privilegeMulti, 0);
                        }
                        else
                        {
                            reward = new RewardItem(item.itemId, item.pic_yuan, item.desc, item.count, item.privilegeLevel, item.privilegeMulti, 0);
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(item.pic_yuan))
                        {
                            reward = new RewardItem(item.itemId, item.pic, item.desc, item.count, 0);
                        }
                        else
                        {
                            reward = new RewardItem(item.itemId, item.pic_yuan, item.desc, item.count, 0);
                        }
                    }            
                    _rewards.Add(reward);
                }

                //商品大礼包下，有一个特权奖励则请求使用大弹窗，无特权奖励则请求普通弹窗
                if (isExtend)
                {
                    UIRewardPopupsMgr.Instance.OpenWindowRewardExtend(_rewards);
                }
                else
                {
                    UIRewardPopupsMgr.Instance.OpenWindowNormal(_rewards);
                }
                // After either popup, the red point is reported and the bulletin window is closed.
                RedPointMgr.Instance.SendOneRedPoint("activityNewYearBundle");
                DDZUIMgr.Instance.CloseWindow<UIBulletinActivityView>();
            }
        }
    }

}
