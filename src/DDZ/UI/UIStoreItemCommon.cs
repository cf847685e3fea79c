/*
 * Renders one product tile in the coin or diamond store and routes its purchase clicks. SetShow is
 * the entry point: it lazily caches child components through Init, then fills the image, labels,
 * badges and button contents from a StoreProductItem according to the sub-store name, and may
 * start a staggered entry animation. The product, sub-store name and exchange flag it stores are
 * read later by OnClickBtn, so a click acts on the data from the most recent SetShow. Tiles can be
 * reused: each call rewrites most labels and toggles, but the effect object is loaded only once
 * per tile.
 */
#pragma warning disable 618
using UnityEngine;
using UnityEngine.UI;
using System;
using QFramework;
using UnityEngine.Events;
using DDZ.UI;

namespace DDZ.UI
{
    public class UIStoreItemCommon : MonoBehaviour
    {
        /// <summary>
        /// Guards Init so the Find lookups and button registrations run once per component, even
        /// though SetShow calls Init on every call.
        /// </summary>
        private bool _isInit = false;
        /// <summary>
        /// Set by each SetShow from clientParams; when clientParams is null it is false, so a reused
        /// tile does not keep an earlier product's exchange mode.
        /// </summary>
        private bool _isDiamond2Coin = false;

        private Text _txtItemDesc = null;
        private Text _txtItemMoreDesc = null;
        private Text _txtPrice = null;
        private Text _txtRmbPrice = null;
        private Text _txtFirstDoubleCoin = null;
        private Text _txtVipLevel = null;

        private Text _txtVipMult = null;

        private Image _localImage = null;
        private Image _imgItemMoreDesc = null;
        private URLRawImage _urlImage = null;

        private Button _btnBig = null;
        private Button _btnBuy = null;

        private GameObject _priceInBtn = null;
        private GameObject _moneyInBtn = null;

     

        private GameObject _firstDouble = null;
        private GameObject _firstDoubleCoin = null;
        private GameObject _vipBg = null;
        private GameObject _coinBg = null;
        private GameObject _DiamondBg = null;
        
        // 数据
        private StoreProductItem _productData = null;
        /// <summary>
        /// Remembered for OnClickBtn. Only "coin" and "diamond" produce layout or click behaviour;
        /// any other name hides both backgrounds, leaves the other toggles as they were and makes
        /// clicks do nothing.
        /// </summary>
        private string _subStoreName = null;
        /// <summary>
        /// Holds the per-tile store effect. It is first an empty placeholder while the prefab
        /// loads, then the loaded instance; while it is non-null, SetShow starts no further load.
        /// </summary>
        private GameObject _effectGameObject = null;
        private Animator _animator;
        private CanvasGroup _canvasGroup;

        /// <summary>
        /// Uniform scale applied to the URL image on each SetShow that falls back to it because no
        /// local image path is configured.
        /// </summary>
        private float urlImageScale = 1;
  
        /// <summary>
        /// Caches child components by hierarchy path. Each path must exist under this transform,
        /// since a failed Find returns null and the following GetComponent or gameObject access
        /// throws. Both the large button and the nested small buy button register OnClickBtn, so a
        /// click on either runs the same purchase path.
        /// </summary>
        private void Init()
        {
            if (_isInit)
                return;
            _isInit = true;

            _animator = gameObject.GetComponent<Animator>();
            _canvasGroup = gameObject.GetComponent<CanvasGroup>();
            _localImage = transform.Find("local_reward_pic").GetComponent<Image>();
            _urlImage = transform.Find("reward_pic").GetComponent<URLRawImage>();
            _btnBig = transform.Find("btn_buy_big").GetComponent<Button>();
            _btnBuy = transform.Find("btn_buy_big/buy_small").GetComponent<Button>();

            _txtItemDesc = transform.Find("ImageDes/txt_item_desc").GetComponent<Text>();
            _txtItemMoreDesc = transform.Find("txt_item_more_desc").GetComponent<Text>();
            _txtPrice = transform.Find("btn_buy_big/buy_small/price/txt_price").GetComponent<Text>();
            _txtRmbPrice = transform.Find("btn_buy_big/buy_small/money/rmb_price").GetComponent<Text>();
            
            _txtFirstDoubleCoin = transform.Find("firstDoubleCoin/coinNum").GetComponent<Text>();
            _txtVipLevel = transform.Find("vip_bg/vip_level").GetComponent<Text>();
            _txtVipMult = transform.Find("vip_bg/vip_mult").GetComponent<Text>();


            _imgItemMoreDesc = transform.Find("img_item_more_desc").GetComponent<Image>();
            _priceInBtn = transform.Find("btn_buy_big/buy_small/price").gameObject;
            _moneyInBtn = transform.Find("btn_buy_big/buy_small/money").gameObject;
            _firstDouble = transform.Find("firstDouble").gameObject;
            _firstDoubleCoin = transform.Find("firstDoubleCoin").gameObject;
            _vipBg = transform.Find("vip_bg").gameObject;
            _coinBg = transform.Find("bg_coin").gameObject;
            _DiamondBg = transform.Find("bg_demond").gameObject;

            GameCommon.RegisterButtonClickEvent(_btnBig, OnClickBtn, "btn_big");
            GameCommon.RegisterButtonClickEvent(_btnBuy, OnClickBtn, "btn_buy");
        }

        /// <summary>
        /// 更新数据宣传
        /// </summary>
        public void SetShow(StoreProductItem productData,string subStoreName,int index = 0,bool isPlayAnimation = false)
        {
            Init();
            _subStoreName = subStoreName;
            _productData = productData;
            bool is_direct_buy = productData.buy_type.Equals("direct");
            _isDiamond2Coin = false;

            if(productData.clientParams != null){
                _isDiamond2Coin = productData.clientParams.diamondChange == 1;
            }
            // 配置中是否有
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("product", out string _imgPath, productData.id, "imagePath"))
            {
                // A configured image path for this product id wins over the URL picture; only the
                // fallback branch sets the URL image's scale, size mode and URL.
                GameCommon.LoadImage(_localImage, _imgPath);
            }
            else
            {
                _urlImage.transform.localScale =  urlImageScale * Vector3.one;
                _urlImage.imgSizeType = ImageSizeType.NativeSizeScale;
                _urlImage.ImgUrl = productData.pic;
            }

            GameObjectEx.SetActiveEx(_DiamondBg, subStoreName=="diamond");
            GameObjectEx.SetActiveEx(_coinBg,subStoreName=="coin");

            // Coin tiles use the currency price row in the button and hide both first-purchase
            // badges; diamond tiles use the money row instead.
            if(subStoreName=="coin")
            {
                GameObjectEx.SetActiveEx(_priceInBtn, true);
                GameObjectEx.SetActiveEx(_moneyInBtn, false);
                GameObjectEx.SetActiveEx(_firstDouble, false);
                GameObjectEx.SetActiveEx(_firstDoubleCoin, false);
                // These icons are looked up on every call rather than cached, so these paths must
                // also exist under the price row.
                GameObject coinIcon = transform.Find("btn_buy_big/buy_small/price/coin").gameObject;
                GameObject diamondIcon = transform.Find("btn_buy_big/buy_small/price/diamond").gameObject;
                GameObject chipIcon = transform.Find("btn_buy_big/buy_small/price/xingdou").gameObject;
                // Exchange products replace the product name with a fixed label and the price with
                // a fixed button caption, and hide all three currency icons.
                if(_isDiamond2Coin)
                {
                    _txtItemDesc.text = "钻石兑换金币";
                    _txtItemMoreDesc.text = "";
                    GameObjectEx.SetActiveEx(_imgItemMoreDesc, false);
                    // The privilege badge needs both a level above 0 and a multiplier above 1;
                    // privilegeMulti is shown divided by 100, so a value of 200 displays as x2.
                    if(productData.privilegeLevel > 0 && productData.privilegeMulti > 1)
                    {
                        GameObjectEx.SetActiveEx(_vipBg, true);
                        _txtVipLevel.text = $"特权{productData.privilegeLevel}";
                        _txtVipMult.text = $"x{productData.privilegeMulti / 100}倍";
                    }
                    else
                    {
                        GameObjectEx.SetActiveEx(_vipBg, false);
                    }
                    _txtPrice.text = "兑 换";
                    GameObjectEx.SetActiveEx(coinIcon, false);
                    GameObjectEx.SetActiveEx(diamondIcon, false);
                    GameObjectEx.SetActiveEx(chipIcon, false);
                }
                else
                {
                    // With an active privilege the headline shows privilegeTotalChip and the
                    // second line the bonus privilegeExtraChip in rich text; otherwise the plain
                    // product name is used and the bonus line is cleared.
                    if(productData.privilegeLevel > 0 && productData.privilegeMulti > 1)
                    {
                        _txtItemDesc.text = productData.privilegeTotalChip;
                        _txtItemMoreDesc.text = $"已加赠<color=#FFEF84><size=24>{productData.privilegeExtraChip}</size></color>";
                        GameObjectEx.SetActiveEx(_imgItemMoreDesc, true);
                        GameObjectEx.SetActiveEx(_vipBg, true);
                        _txtVipLevel.text = $"特权{productData.privilegeLevel}";
                        _txtVipMult.text = $"x{productData.privilegeMulti / 100}倍";
                    }
                    else
                    {
                        _txtItemDesc.text = productData.name;
                        _txtItemMoreDesc.text = "";
                        GameObjectEx.SetActiveEx(_imgItemMoreDesc, false);
                        GameObjectEx.SetActiveEx(_vipBg, false);
                    }
                    // price must be a whole-number string; long.Parse throws a FormatException on
                    // anything else, such as a decimal value. The diamond icon is the only one
                    // shown, so these coin products are priced in diamonds.
                    _txtPrice.text = GameCommon.ConvertLongNum2DisplayStrStore(long.Parse(productData.price));
                    GameObjectEx.SetActiveEx(coinIcon, false);
                    GameObjectEx.SetActiveEx(diamondIcon, true);
                    GameObjectEx.SetActiveEx(chipIcon, false);
                }

                // The empty GameObject is set before the asynchronous load so repeated SetShow
                // calls do not start more loads; the callback destroys that placeholder and keeps
                // the loaded instance, placed 25 units above the tile's origin. The prefab is
                // chosen by index plus one, e.g. index 0 loads jinbi1, and only the index of the
                // first call counts.
                if(_effectGameObject == null)
                {
                    _effectGameObject = new GameObject();
                    string prefabName = $"EffPref/DDZ_shangcheng/jinbi{index+1}.prefab";
                    GameCommon.LoadPrefab(transform, prefabName, (go) =>
                    {
                        GameObject.DestroyImmediate(_effectGameObject);
                        _effectGameObject = null;
                        _effectGameObject = go;
                        go.transform.localPosition = new Vector3(0, 25, 0);
                    });
                }

            }else if(subStoreName=="diamond")
            {
                GameObjectEx.SetActiveEx(_priceInBtn, false);
                GameObjectEx.SetActiveEx(_moneyInBtn, true);
                GameObjectEx.SetActiveEx(_vipBg, false);
                _txtItemDesc.text = productData.name;
                GameObjectEx.SetActiveEx(_txtItemMoreDesc.gameObject, false);
                GameObjectEx.SetActiveEx(_imgItemMoreDesc, false);
                // A firstDouble of 1 shows one badge chosen by doubleType and 0 hides both; any
                // other value leaves the badges as an earlier SetShow set them.
                if (productData.firstDouble == 1)
                {
                    // 钻石翻倍类型:1钻石，2金币
                    int doubleType = productData.doubleType;
                    GameObjectEx.SetActiveEx(_firstDouble, doubleType == 1);
                    GameObjectEx.SetActiveEx(_firstDoubleCoin, doubleType == 2);
                    if (doubleType == 2)
                    {
                        // Only the coin-type badge carries a number, taken from presentCoin.
                        long firstDoubleCoin = productData.presentCoin;
                        _txtFirstDoubleCoin.text = GameCommon.ConvertLongNum2DisplayStr(firstDoubleCoin);
                    }
                }
                else if (productData.firstDouble == 0)
                {
                    GameObjectEx.SetActiveEx(_firstDouble, false);
                    GameObjectEx.SetActiveEx(_firstDoubleCoin, false);
                }
                // Same whole-number precondition on price as in the coin branch.
                _txtRmbPrice.text = GameCommon.ConvertLongNum2DisplayStrStore(long.Parse(productData.price));
                // 强制刷新布局 安卓 不会自动调整位置
                LayoutRebuilder.ForceRebuildLayoutImmediate(_moneyInBtn.GetComponent<RectTransform>());
                // Same placeholder-then-load pattern as for coin tiles, using the zuanshi prefabs.
                if(_effectGameObject == null)
                {
                    _effectGameObject = new GameObject();
                    string prefabName = $"EffPref/DDZ_shangcheng/zuanshi{index+1}.prefab";
                    GameCommon.LoadPrefab(transform, prefabName, (go) =>
                    {
                        GameObject.DestroyImmediate(_effectGameObject);
                        _effectGameObject = null;
                        _effectGameObject = go;
                        go.transform.localPosition = new Vector3(0, 25, 0);
                    });
                }

            }
            //开场动画
            if (isPlayAnimation)
            {
                // Disabling the animator and setting alpha to 0 keep the tile invisible; the
                // animator is re-enabled after 0.04 × index seconds, so tiles start one after
                // another, e.g. index 3 waits 0.12 s.
                _animator.enabled = false;
                _canvasGroup.alpha = 0;
                GameCommon.DelayCallBack(0.04f * index, () =>
                {
                    _animator.enabled = true;
                });
            }
        }

        /// <summary>
        /// Runs for both buy buttons; the type argument is not used. Coin tiles always go through
        /// the count-buy view, in exchange or store-buy mode according to the flag from the last
        /// SetShow, with the manager's product and sub-store fields assigned before the view is
        /// opened.
        /// </summary>
        private void OnClickBtn(string type)
        {   
            if(_subStoreName == "coin")
            {
              QDebug.Log("钻石兑换金币");
                MonoSingleton<CountBuyProductsMgr>.Instance.buyProductItem = _productData;
                MonoSingleton<CountBuyProductsMgr>.Instance.subStoreName = _subStoreName;
                if (_isDiamond2Coin)
                {
                    MonoSingleton<CountBuyProductsMgr>.Instance.OpenCountBuyProductsView(CountBuyType.Diamond2Coin);
                }
                else
                {
                    MonoSingleton<CountBuyProductsMgr>.Instance.OpenCountBuyProductsView(CountBuyType.StoreBuy);
                }
            }else if(_subStoreName == "diamond")
            {
                // Diamond products with buy_type "exchange" also use the count-buy view; every
                // other buy type sends the first-recharge event with the product, starts the
                // purchase directly through StoreMgr, and then records a gift-charge click for
                // analytics under "shop_diamond".
                if(_productData.buy_type == "exchange")
                {
                    MonoSingleton<CountBuyProductsMgr>.Instance.buyProductItem = _productData;
                    MonoSingleton<CountBuyProductsMgr>.Instance.subStoreName = _subStoreName;
                    MonoSingleton<CountBuyProductsMgr>.Instance.OpenCountBuyProductsView(CountBuyType.StoreBuy);
                }
                else
                {
                    EventCenter.Instance.SendEvent(Event.EVENT_PAY_FIRST_RECHARGE, _productData);
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(_productData.buy_type, _productData.id, _productData.price, _productData.name, "1");
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("shop_diamond", _productData.id, _productData.price);   //GA统计
                }
            }
        }
    }
}
