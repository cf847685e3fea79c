/*
 * Lets the player pick a quantity from 1 to 99 and then buy a store product with diamonds or
 * exchange an item for glory. The shared state lives in CountBuyProductsMgr.Instance: the count,
 * the buy type, the selected product or exchange item and the sub-store name. initView finds the
 * child nodes and wires the buttons. On each OnEnable the view copies that state and refreshes the
 * count, price, currency icon, description, button states and picture. The buy button dispatches
 * on buyType and then closes the window. The count buttons write the new count back to the
 * manager.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

using DDZ;

namespace DDZ.UI
{
    public class UICountBuyProductsView : UIAniBaseView
    {
        private Button _close_btn;   //关闭按钮

        private Image _pic_local;   //图片
        private Transform _pic_www;
        private Text _reward_desc; //奖励描述

        private Text _select_count_txt; //选中数量     
        private Button _reduce_one;   //减一按钮
        private Button _add_one;   //加一按钮
        private Button _add_five;   //加五按钮
        private GameObject _add_gray_go;   //加号置灰
        private GameObject _reduce_gray_go;   //减号置灰
        private GameObject _addfive_gray_go;   //加五置灰
        private GameObject _add_go;   //加号节点
        private GameObject _reduce_go;   //减号节点
        private GameObject _addfive_go;   //加五节点

        private Button buyProductsBtn;   //购买按钮
        private Text _prict_txt; //价格
        private GameObject _diamond_go;   // 钻石
        private GameObject _coin_go;   // 金币
        private GameObject _fuka_go;   // 福卡

        private StoreProductItem selectBuyProduct;   //选中商城产品
        private ExchangeItemVo selectExchangeItem;   //选中福卡兑换产品
        /// <summary>
        /// Chooses which data source is used: "tools" reads selectExchangeItem, while
        /// "diamond2cardMarker" and "coin" read selectBuyProduct.
        /// </summary>
        private string subStoreName;   // 子商店类型
        /// <summary>
        /// Mirrors CountBuyProductsMgr.Instance.CountNumber and is refreshed in SetItemData, so it
        /// holds the quantity used for price, purchase and exchange.
        /// </summary>
        private int selectBuyNum;   //选中数量

        public override void initView()
        {
            base.initView();

            _close_btn = transform.Find("ContentRoot/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            _pic_local = transform.Find("ContentRoot/productDetail/ProductImg").GetComponent<Image>();
            _pic_www = transform.Find("ContentRoot/productDetail/ProductRawImg");

            _reward_desc = transform.Find("ContentRoot/productDetail/ProductDesc").GetComponent<Text>();

            _reduce_one = transform.Find("ContentRoot/selectCount/reduceOne").GetComponent<Button>();
            _add_one = transform.Find("ContentRoot/selectCount/addOne").GetComponent<Button>();
            _add_five = transform.Find("ContentRoot/selectCount/addFive").GetComponent<Button>();
            buyProductsBtn = transform.Find("ContentRoot/BuyProducts").GetComponent<Button>();
            _select_count_txt = transform.Find("ContentRoot/selectCount/countTxt").GetComponent<Text>();
            _prict_txt = transform.Find("ContentRoot/BuyProducts/Price").GetComponent<Text>();
            _diamond_go = transform.Find("ContentRoot/BuyProducts/Price/Diamond").gameObject;
            _coin_go = transform.Find("ContentRoot/BuyProducts/Price/Coin").gameObject;
            _fuka_go = transform.Find("ContentRoot/BuyProducts/Price/Fuka").gameObject;

            _add_gray_go = _add_one.transform.Find("grayImg").gameObject;
            _reduce_gray_go = _reduce_one.transform.Find("grayImg").gameObject;
            _addfive_gray_go = _add_five.transform.Find("grayImg").gameObject;

            _add_go = _add_one.transform.Find("Img").gameObject;
            _reduce_go = _reduce_one.transform.Find("Img").gameObject;
            _addfive_go = _add_five.transform.Find("Img").gameObject;

            _close_btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                DDZUIMgr.Instance.CloseWindow<UICountBuyProductsView>();
            });

            _reduce_one.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // The count stays at 1 when it is already 1; otherwise it goes down by one, e.g. 3
                // becomes 2.
                CountBuyProductsMgr.Instance.CountNumber = CountBuyProductsMgr.Instance.CountNumber == 1 ? 1 : --CountBuyProductsMgr.Instance.CountNumber;
                _select_count_txt.text = CountBuyProductsMgr.Instance.CountNumber.ToString();
                SetButtonsStatus();
                SetItemData();
            });

            _add_one.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // The count is capped at 99, so 98 becomes 99 and 99 stays at 99.
                CountBuyProductsMgr.Instance.CountNumber = CountBuyProductsMgr.Instance.CountNumber + 1 >= 99 ? 99 : CountBuyProductsMgr.Instance.CountNumber + 1;
                _select_count_txt.text = CountBuyProductsMgr.Instance.CountNumber.ToString();
                SetButtonsStatus();
                SetItemData();
            });

            _add_five.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // Plus five is only allowed up to 94, e.g. 94 becomes 99 and 95 does nothing; the
                // cap below only matters at exactly 94.
                if (CountBuyProductsMgr.Instance.CountNumber <= 94)
                {
                    CountBuyProductsMgr.Instance.CountNumber = CountBuyProductsMgr.Instance.CountNumber + 5 >= 99 ? 99 : CountBuyProductsMgr.Instance.CountNumber + 5;
                    _select_count_txt.text = CountBuyProductsMgr.Instance.CountNumber.ToString();
                    SetButtonsStatus();
                    SetItemData();
                }
            });

            buyProductsBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // If buyType is neither case, nothing is bought, but the window still closes.
                switch (CountBuyProductsMgr.Instance.buyType)
                {
                    case CountBuyType.StoreBuy:
                        StoreBuyProduct();
                        break;
                    case CountBuyType.ExchangeBuy:
                        ExchangeItem();
                        break;

                }

                // The window closes right after dispatch. The exchange confirmation callback runs
                // later and reads this view's fields, which OnDisable does not clear.
                DDZUIMgr.Instance.CloseWindow<UICountBuyProductsView>();
            });
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // The count text is written here as well as in the click handlers, so reopening shows
            // the manager's current count.
            _select_count_txt.text = CountBuyProductsMgr.Instance.CountNumber.ToString();

            UpdateUIDetailInfoView();
        }
        protected override void OnDisable()
        {
            base.OnDisable();

            // Clearing the description and hiding both pictures keeps the previous item from
            // showing on the next open until the new picture has loaded.
            _reward_desc.text = "";
            _pic_local.gameObject.SetActive(false);
            _pic_www.gameObject.SetActive(false);
        }

        private void SetButtonsStatus()
        {
            // Each limit matches its click handler: minus is disabled at 1, plus at 99 and plus
            // five above 94. At each limit the normal image is swapped for the gray one and the
            // Button component is disabled.
            _reduce_gray_go.SetActive(CountBuyProductsMgr.Instance.CountNumber == 1);
            _reduce_go.SetActive(CountBuyProductsMgr.Instance.CountNumber > 1);
            _reduce_one.enabled = CountBuyProductsMgr.Instance.CountNumber > 1;

            _add_gray_go.SetActive(CountBuyProductsMgr.Instance.CountNumber == 99);
            _add_go.SetActive(CountBuyProductsMgr.Instance.CountNumber < 99);
            _add_one.enabled = CountBuyProductsMgr.Instance.CountNumber < 99;

            _addfive_gray_go.SetActive(CountBuyProductsMgr.Instance.CountNumber > 94);
            _addfive_go.SetActive(CountBuyProductsMgr.Instance.CountNumber <= 94);
            _add_five.enabled = CountBuyProductsMgr.Instance.CountNumber <= 94;
        }

        //初始化调用
        protected void UpdateUIDetailInfoView()
        {
            // The manager state is copied before SetItemData runs, because SetItemData switches on
            // subStoreName. The item that matches the sub-store must already be set in the
            // manager.
            selectBuyProduct = CountBuyProductsMgr.Instance.buyProductItem;
            selectExchangeItem = CountBuyProductsMgr.Instance.exchangeItem;
            subStoreName = CountBuyProductsMgr.Instance.subStoreName;
            selectBuyNum = CountBuyProductsMgr.Instance.CountNumber;

            SetButtonsStatus();
            SetItemData();

            if (subStoreName == "tools")
            {
                LoadItemPicFromLocalOrWeb(selectExchangeItem.exchangeId, selectExchangeItem.pic);
            }
            else
            {
                LoadItemPicFromLocalOrWeb(selectBuyProduct.id, selectBuyProduct.pic);
            }
        }


        /// <summary>
        /// Price is the item's cost.count times the quantity, e.g. a cost of 20 with a quantity of
        /// 3 shows 60. Any sub-store name other than the three cases leaves the text and icons
        /// unchanged.
        /// </summary>
        private void SetItemData()
        {
            selectBuyNum = CountBuyProductsMgr.Instance.CountNumber;

            switch (subStoreName)
            {
                case "diamond2cardMarker":
                    _prict_txt.text = GameCommon.ConvertLongNum2DisplayStrStore(selectBuyProduct.cost.count * selectBuyNum);
                    _reward_desc.text = selectBuyProduct.name;

                    // In this sub-store the coin icon is shown when the cost item is "user:chip";
                    // otherwise the diamond icon is shown.
                    if (selectBuyProduct.cost.itemId == "user:chip")
                    {
                        _coin_go.SetActive(true);
                        _diamond_go.SetActive(false);
                        _fuka_go.SetActive(false);
                    }
                    else
                    {
                        _coin_go.SetActive(false);
                        _diamond_go.SetActive(true);
                        _fuka_go.SetActive(false);
                    }
                    break;

                case "coin":
                    _prict_txt.text = GameCommon.ConvertLongNum2DisplayStrStore(selectBuyProduct.cost.count * selectBuyNum);

                    // The privilege total replaces the name only when privilegeLevel is above 0
                    // and privilegeMulti is above 1.
                    if (selectBuyProduct.privilegeLevel > 0 && selectBuyProduct.privilegeMulti > 1)
                    {
                        _reward_desc.text = selectBuyProduct.privilegeTotalChip;
                    }
                    else
                    {
                        _reward_desc.text = selectBuyProduct.name;
                    }

                    _coin_go.SetActive(false);
                    _diamond_go.SetActive(true);
                    _fuka_go.SetActive(false);
                    break;

                case "tools":
                    _prict_txt.text = GameCommon.ConvertLongNum2DisplayStrStore(selectExchangeItem.cost.count * selectBuyNum);
                    _reward_desc.text = selectExchangeItem.displayName;

                    _coin_go.SetActive(false);
                    _diamond_go.SetActive(false);
                    _fuka_go.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Tries a local sprite first and falls back to the web image in two cases: when no local
        /// path exists, or when the asynchronous load returns null. Either way only one of the two
        /// pictures ends up active.
        /// </summary>
        private void LoadItemPicFromLocalOrWeb(string id, string pic)
        {
            string localImgPath = PlayerConfigDataMgr.Instance.GetLocalPicPath(id.ToString(), 1);
            if (localImgPath != "")
            {
                ResourceMgr.Instance.LoadAsync(localImgPath, typeof(Sprite), imgSp =>
                {
                    if (imgSp != null)
                    {
                        _pic_local.sprite = imgSp as Sprite;
                        _pic_local.gameObject.SetActive(true);
                        _pic_www.gameObject.SetActive(false);
                    }
                    else
                    {
                        Debug.LogWarning("There is no local pic for itemId=" + id + ", path=" + localImgPath);

                        _pic_www.GetComponent<URLRawImage>().ImgUrl = pic;
                        _pic_local.gameObject.SetActive(false);
                        _pic_www.gameObject.SetActive(true);
                    }
                });
            }
            else
            {
                Debug.LogWarning("There is no local pic for itemId=" + id + ", path=" + localImgPath);

                _pic_www.GetComponent<URLRawImage>().ImgUrl = pic;
                _pic_local.gameObject.SetActive(false);
                _pic_www.gameObject.SetActive(true);
            }
        }

        // 购买商品
        private void StoreBuyProduct()
        {
            string buyInfo;
            switch (subStoreName)
            {
                case "diamond2cardMarker":
                    // This check uses the parsed price string, not cost.count. For example, a
                    // price of "10" with a quantity of 3 needs 30 diamonds. int.Parse throws if
                    // price is not numeric.
                    if (UserData.Instance.diamond >= int.Parse(selectBuyProduct.price) * selectBuyNum)
                    {
                        // With enough diamonds the purchase goes straight through, with the
                        // quantity passed as a string.
                        StoreMgr.Instance.BuyProduct(selectBuyProduct.buy_type, selectBuyProduct.id, selectBuyProduct.price, selectBuyProduct.name, selectBuyNum.ToString());
                    }
                    else
                    {
                        buyInfo = StoreMgr.Instance.GetExchangeProductInfoStr(selectBuyProduct.buy_type, selectBuyProduct.id, selectBuyProduct.name, selectBuyProduct.price, selectBuyProduct.pic, "", selectBuyNum.ToString());
                        // With too few diamonds it instead sends the total needed and the current
                        // diamond balance to a pay-method query, along with a product info string.
                        StoreMgr.Instance.SendReqStoreQueryPayMethod(int.Parse(selectBuyProduct.price) * selectBuyNum, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", buyInfo);
                    }
                    break;

                case "coin":
                    if (UserData.Instance.diamond >= int.Parse(selectBuyProduct.price) * selectBuyNum)
                    {
                        StoreMgr.Instance.BuyProduct(selectBuyProduct.buy_type, selectBuyProduct.id, selectBuyProduct.price, selectBuyProduct.name, selectBuyNum.ToString());
                    }
                    else
                    {
                        buyInfo = StoreMgr.Instance.GetExchangeProductInfoStr(selectBuyProduct.buy_type, selectBuyProduct.id, selectBuyProduct.name, selectBuyProduct.price, selectBuyProduct.pic, "", selectBuyNum.ToString());
                        StoreMgr.Instance.SendReqStoreQueryPayMethod(int.Parse(selectBuyProduct.price) * selectBuyNum, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", buyInfo);
                    }
                    break;
            }
        }

        /// <summary>
        /// 兑换福卡的道具
        /// </summary>
        private void ExchangeItem()
        {
            // Compares glory with cost.count times the quantity. If there is enough, a
            // confirmation tip appears and the exchange request is sent only when its button is
            // pressed; otherwise a shortage tip shows the total needed.
            if (UserData.Instance.glory >= selectExchangeItem.cost.count * selectBuyNum)
            {
                MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", "是否花费" + GameCommon.ConvertLongNum2DisplayStrStore(selectExchangeItem.cost.count * selectBuyNum) + "星豆兑换【" + selectExchangeItem.displayName + "x" + selectBuyNum.ToString() + "】",
                    "兑换", () =>
                    {
                        ExchangeStoreMgr.Instance.SendReqToExchangeItems(selectExchangeItem.exchangeId, "", selectBuyNum);
                    });
            }
            else
            {
                GameCommon.ShowTips(string.Format("星豆不足 {0} 个", GameCommon.ConvertLongNum2DisplayStrStore(selectExchangeItem.cost.count * selectBuyNum)));
            }
        }
        
    }
}
