/*
 * Offers the single purchasable bundle described by FriendTableManager.ftGetConfResult.superbox in
 * one of five prebuilt layouts. The show is tracked once when the view is built. On every enable,
 * the view rebinds the close and buy buttons, shows the layout whose position matches the product
 * id, and subscribes to SuperBoxBuyEvent. Disabling unsubscribes, so the handler is attached only
 * while the view is enabled. Any SuperBoxBuyEvent closes the window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIJipaiqiGiftView : UIBaseView
    {
        Button btn_x;

        /// <summary>
        /// The layouts gift0 to gift4, in that order. Their positions are the indices chosen in
        /// OnEnable.
        /// </summary>
        List<GameObject> gift = new List<GameObject>();

        public override void initView()
        {
            base.initView();
            btn_x = transform.Find("ContentRoot/btn_x").GetComponent<Button>();
            gift.Add(transform.Find("ContentRoot/gift0").gameObject);
            gift.Add(transform.Find("ContentRoot/gift1").gameObject);
            gift.Add(transform.Find("ContentRoot/gift2").gameObject);
            gift.Add(transform.Find("ContentRoot/gift3").gameObject);
            gift.Add(transform.Find("ContentRoot/gift4").gameObject);
            MonoSingleton<GAHelper>.Instance.TrackPayShow("friend3disgb");

        }

        /// <summary>
        /// Kept as a field, so a product id matching none of the five cases reuses the value from
        /// the previous enable, which is 0 the first time.
        /// </summary>
        int index = 0;
        protected override void OnEnable()
        {
            base.OnEnable();
            // Buttons are rebound on every enable so the buy closures capture the current
            // superbox. RemoveAllListeners keeps handlers from piling up.
            btnClick();
            switch (Singleton<FriendTableManager>.Instance.ftGetConfResult.superbox.productId)
            {
                case "TYWX9999D0001008":
                    index = 0;
                    break;
                case "TYWX9999D0003005":
                    index = 1;
                    break;
                case "TYWX9999D0006020":
                    index = 2;
                    break;
                case "TYWX9999D0008003":
                    index = 3;
                    break;
                case "TYWX9999D0012006":
                    index = 4;
                    break;
            }
            // Only the layout at index stays active, and the other four are hidden.
            showGiftView(index);
            RegisterEvent();

        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnregisterEvent();
        }

        //添加事件
        private void RegisterEvent()
        {
            EventCenter.Instance.Register(CharactorDataEvent.SuperBoxBuyEvent, showReward);
        }

        private void UnregisterEvent()
        {

            EventCenter.Instance.Unregister(CharactorDataEvent.SuperBoxBuyEvent, showReward);

        }

        private void showGiftView(int index)
        {
            for (int i = 0; i < gift.Count; i++)
            {
                if (i == index)
                    gift[i].SetActive(true);
                else
                    gift[i].SetActive(false);
            }

        }

        private void btnClick()
        {
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJipaiqiGiftView>();
            });

            // item is read once here, so a buy uses the id, price and name present at the last
            // enable. All five buy buttons purchase this same product, and only the visible layout
            // differs.
            FtGetConfSuperbox item = Singleton<FriendTableManager>.Instance.ftGetConfResult.superbox;
            gift[0].transform.Find("btn_buy").GetComponent<Button>().onClick.RemoveAllListeners();
            gift[0].transform.Find("btn_buy").GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<StoreMgr>.Instance.BuyProduct(item.buyType, item.productId, item.price, item.displayName, "1", "", SKProductType.XYNormal);
            });
            gift[1].transform.Find("btn_buy").GetComponent<Button>().onClick.RemoveAllListeners();
            gift[1].transform.Find("btn_buy").GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<StoreMgr>.Instance.BuyProduct(item.buyType, item.productId, item.price, item.displayName, "1", "", SKProductType.XYNormal);
            });
            gift[2].transform.Find("btn_buy").GetComponent<Button>().onClick.RemoveAllListeners();
            gift[2].transform.Find("btn_buy").GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<StoreMgr>.Instance.BuyProduct(item.buyType, item.productId, item.price, item.displayName, "1", "", SKProductType.XYNormal);
            });
            gift[3].transform.Find("btn_buy").GetComponent<Button>().onClick.RemoveAllListeners();
            gift[3].transform.Find("btn_buy").GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<StoreMgr>.Instance.BuyProduct(item.buyType, item.productId, item.price, item.displayName, "1", "", SKProductType.XYNormal);
            });
            gift[4].transform.Find("btn_buy").GetComponent<Button>().onClick.RemoveAllListeners();
            gift[4].transform.Find("btn_buy").GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<StoreMgr>.Instance.BuyProduct(item.buyType, item.productId, item.price, item.displayName, "1", "", SKProductType.XYNormal);
            });
        }


        /// <summary>
        /// The product id passed with the event is not used, so any superbox purchase closes the
        /// window.
        /// </summary>
        private void showReward(string proId)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJipaiqiGiftView>();
        }
    }

}
