/*
 * Fills one store product cell from a StoreProductItem and turns its buy button into a purchase
 * request. SetShow first calls Init, which looks up child objects by path once and hooks the buy
 * button. SetShow then stores the product, the sub-store name and the diamond-to-coin flag, which
 * the click handlers read later. The display splits on buy type and sub-store name: price labels,
 * backgrounds, the privilege badge and the extra-gift text are toggled for each case. The picture
 * comes from a configured local path or, failing that, the product's URL. A click goes either
 * straight to StoreMgr.BuyProduct or, for exchange products, through StoreBuyProduct, which checks
 * the diamond balance first.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using UniFramework.Event;

namespace DDZ.UI
{
    public class UIStoreCell : MonoBehaviour
    {
        private Text _descText;
        private Text _txtItemMoreDesc;
        private Image _localImage;
        private URLRawImage _urlImage;
        private Button _btn;
        /// <summary>
        /// Guards Init so the child lookups and the click registration run once, even though
        /// SetShow calls Init on every refresh.
        /// </summary>
        private bool _isInit = false;
        private Text _priceText;
        private Text _rmbPriceText;
        private Text _firstDoubleCoinText;
        private GameObject _priceDiamond;
        private GameObject _firstDouble;
        private GameObject _firstDoubleCoin;
        private GameObject _vipBg;
        private GameObject _imgItemMoreDesc;
        private GameObject _coinBg;
        private GameObject _DiamondBg;
        private Text _vipLevel;
        private Text _vipMult;


        private void Init()
        {
            if (_isInit) { return; }

            _isInit = true;
            // Every path below must exist under this cell's transform. A missing child makes Find
            // return null and the following GetComponent or gameObject access throws, with _isInit
            // already set to true.
            _descText = transform.Find("ImageDes/txt_item_desc").GetComponent<Text>();
            _txtItemMoreDesc = transform.Find("txt_item_more_desc").GetComponent<Text>();
            _imgItemMoreDesc = transform.Find("img_item_more_desc").gameObject;
            _localImage = transform.Find("local_reward_pic").GetComponent<Image>();
            _urlImage = transform.Find("reward_pic").GetComponent<URLRawImage>();
            _btn = transform.Find("btn_buy_big").GetComponent<Button>();
            _vipBg = transform.Find("vip_bg").gameObject;
            _vipLevel = _vipBg.transform.Find("vip_level").GetComponent<Text>();
            _vipMult = _vipBg.transform.Find("vip_mult").GetComponent<Text>();
            _priceText = transform.Find("btn_buy_big/buy_small/price/txt_price").GetComponent<Text>();
            _priceDiamond = transform.Find("btn_buy_big/buy_small/price/diamond").gameObject;
            _rmbPriceText = transform.Find("btn_buy_big/buy_small/money/rmb_price").GetComponent<Text>();
            _firstDouble = transform.Find("firstDouble").gameObject;
            _firstDoubleCoin = transform.Find("firstDoubleCoin").gameObject;
            _firstDoubleCoinText = transform.Find("firstDoubleCoin/coinNum").GetComponent<Text>();
            _coinBg = transform.Find("bg_coin").gameObject;
            _DiamondBg = transform.Find("bg_demond").gameObject;

            // The button is hooked only from inside SetShow, so a click can only arrive after
            // SetShow has stored _productData.
            GameCommon.RegisterButtonClickEvent(_btn, OnClickBtn, true);
        }

        /// <summary>
        /// Can be called again on the same cell to show another product. The visibility of every
        /// badge, background and price group is set on every path, so a reused cell does not keep
        /// the previous product's layout.
        /// </summary>
        public void SetShow(StoreProductItem productData, string subStoreName, float localScale = 1.0f)
        {
            Init();
            _subStoreName = subStoreName;
            _productData = productData;
            // When clientParams is null _isDiamond2Coin stays false for this product.
            _isDiamond2Coin = false;
            if (productData.clientParams != null){
                _isDiamond2Coin = productData.clientParams.diamondChange == 1;
            }
            // price must parse as a whole number. long.Parse throws on an empty or non-numeric
            // string before any widget below is updated.
            string priceStr = GameCommon.ConvertLongNum2DisplayStrStore(long.Parse(productData.price));
            bool isDirect = productData.buy_type.Equals("direct");


            // When firstDouble is 1, doubleType picks the badge: 1 shows _firstDouble, 2 shows
            // _firstDoubleCoin with presentCoin as its amount, and any other value hides both.
            if(productData.firstDouble == 1) {
                int doubleType = productData.doubleType;
                GameObjectEx.SetActiveEx(_firstDouble, doubleType == 1);
                GameObjectEx.SetActiveEx(_firstDoubleCoin, doubleType == 2);

                if(doubleType == 2) {
                    _firstDoubleCoinText.text = GameCommon.ConvertLongNum2DisplayStr(productData.presentCoin);
                }
            }
            else {
                GameObjectEx.SetActiveEx(_firstDouble, false);
                GameObjectEx.SetActiveEx(_firstDoubleCoin,  false);
            }

            _priceText.text = priceStr;
            // There are two price styles. Non-direct products show a diamond amount plus icon.
            // Direct products and diamond-to-coin exchanges show the money group that holds
            // _rmbPriceText. For example, buy_type "exchange" with diamondChange 0 shows the
            // diamond price, and the same product with diamondChange 1 shows the money group.
            GameObjectEx.SetActiveEx(_priceText.gameObject, !isDirect &&  !_isDiamond2Coin);
            GameObjectEx.SetActiveEx(_priceDiamond, !isDirect && !_isDiamond2Coin);
            GameObjectEx.SetActiveEx(_rmbPriceText.transform.parent.gameObject, isDirect || _isDiamond2Coin);

            // Any sub-store name other than "diamond" or "coin" hides both backgrounds.
            GameObjectEx.SetActiveEx(_DiamondBg, subStoreName == "diamond");
            GameObjectEx.SetActiveEx(_coinBg, subStoreName == "coin");

            if (subStoreName == "coin"){
                string descText = "";
                string priceTxt = "";
                string imgItemMoreDescText = "";
                // The privilege layout needs both a positive level and a multiplier above 1. The
                // description then shows privilegeTotalChip, the extra-gift line shows
                // privilegeExtraChip as coloured rich text, and the multiplier label shows
                // privilegeMulti divided by 100.
                if ((productData.privilegeLevel > 0) && (productData.privilegeMulti > 1)){
                    descText = productData.privilegeTotalChip;
                    priceTxt = "¥" + priceStr;
                    GameObjectEx.SetActiveEx(_vipBg, true);
                    _vipLevel.text = string.Format("特权{0}", productData.privilegeLevel);
                    _vipMult.text = string.Format("x{0}倍", (productData.privilegeMulti / 100));
                    imgItemMoreDescText = "已加赠<color=#FFEF84><size=24>" + productData.privilegeExtraChip + "</size></color>";
                    GameObjectEx.SetActiveEx(_imgItemMoreDesc, true);
                }else{
                    descText = productData.name;
                    priceTxt = "¥" + priceStr;
                    GameObjectEx.SetActiveEx(_vipBg, false);
                    GameObjectEx.SetActiveEx(_imgItemMoreDesc, false);
                }
                // The diamond-to-coin exchange overrides whichever layout was picked above. Fixed
                // exchange wording replaces the description and the price, and the extra-gift line
                // is cleared and hidden, while the privilege badge keeps its state.
                if (_isDiamond2Coin){
                    descText = "钻石兑换金币";
                    priceTxt = "兑 换";
                    imgItemMoreDescText = "";
                    GameObjectEx.SetActiveEx(_imgItemMoreDesc, false);
                }
                _descText.text = descText;
                _rmbPriceText.text = priceTxt;
                _txtItemMoreDesc.text = imgItemMoreDescText;
            }else{
                _descText.text = productData.name;
                _rmbPriceText.text = "¥" + priceStr;
                _txtItemMoreDesc.text = "";
                GameObjectEx.SetActiveEx(_imgItemMoreDesc, false);
                GameObjectEx.SetActiveEx(_vipBg, false);
            }

            string localImgPath;
            // A configured imagePath for the product id wins. Otherwise the picture is fetched
            // from productData.pic, scaled to 0.65 and shown at native size.
            if(Singleton<ConfigFormMgr>.Instance.TryGetString("product", out localImgPath,productData.id, "imagePath")) {
                GameCommon.LoadImage(_localImage, localImgPath);
            }
            else {
                _urlImage.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
                _urlImage.imgSizeType = ImageSizeType.NativeSize;
                _urlImage.ImgUrl = productData.pic;
            }
        }

        /// <summary>
        /// buy_type "exchange" goes through StoreBuyProduct's balance check. Every other buy type
        /// is passed to StoreMgr.BuyProduct as is, with quantity "1".
        /// </summary>
        private void OnClickBtn()
        {
            if ("exchange" == _productData.buy_type) {
                StoreBuyProduct();
                return;
            }
            MonoSingleton<StoreMgr>.Instance.BuyProduct(_productData.buy_type, _productData.id, _productData.price, _productData.name, "1", "", SKProductType.XYNormal);
        }
        /// <summary>
        /// Handles exchange products by sub-store name. Only "coin" and "diamond2cardMarker" are
        /// handled, so a click under any other name does nothing.
        /// </summary>
        private void StoreBuyProduct()
        {
            switch (_subStoreName)
            {
                case "coin":{
                        // Diamond-to-coin products open the CountBuyProductsMgr view instead of
                        // buying directly. The product and sub-store name are set on the manager
                        // before the view opens, so the view can read them.
                        if(_isDiamond2Coin){
                            MonoSingleton<CountBuyProductsMgr>.Instance.buyProductItem = _productData;
                            MonoSingleton<CountBuyProductsMgr>.Instance.subStoreName = _subStoreName;
                            MonoSingleton<CountBuyProductsMgr>.Instance.OpenCountBuyProductsView(CountBuyType.Diamond2Coin);
                        }else{
                            // price is parsed again, this time as an int, and compared with the
                            // diamond balance. For example, price "600" with 500 diamonds takes
                            // the else branch, which builds a product info string and asks
                            // StoreMgr for a pay method with 600, 500 and the isFullPay flag.
                            if (UserData.Instance.diamond >= int.Parse(_productData.price))
                            {
                                MonoSingleton<StoreMgr>.Instance.BuyProduct(_productData.buy_type, _productData.id, _productData.price, _productData.name, "1", "", SKProductType.XYNormal);
                            }
                            else
                            {
                                string payInfoStr = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(_productData.buy_type, _productData.id, _productData.name, _productData.price, _productData.pic, "", "1", "");
                                MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(int.Parse(_productData.price), UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", payInfoStr);
                            }
                        }
                        break;
                    }
                 
                case "diamond2cardMarker":
                    {
                        // Same balance check and shortfall path as the non-exchange coin case
                        // above.
                        if (UserData.Instance.diamond >= int.Parse(_productData.price))
                        {
                            MonoSingleton<StoreMgr>.Instance.BuyProduct(_productData.buy_type, _productData.id, _productData.price, _productData.name, "1", "", SKProductType.XYNormal);
                        }
                        else
                        {
                            string payInfoStr = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(_productData.buy_type, _productData.id, _productData.name, _productData.price, _productData.pic, "", "1", "");
                            MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(int.Parse(_productData.price), UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", payInfoStr);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Set by SetShow and read by the click handlers; null until the first SetShow.
        /// </summary>
        private StoreProductItem _productData;

        private string _subStoreName;
        /// <summary>
        /// Taken from clientParams.diamondChange in SetShow. When true, both the price display and
        /// the click path switch to the exchange flow.
        /// </summary>
        private bool _isDiamond2Coin;
    }
}
