/*
 * Lets the player choose how many units of a store item to convert into coins, using plus and
 * minus buttons or a slider, and then buys that many through StoreMgr. On enable, the product and
 * its coin ratio are read from CountBuyProductsMgr and the count starts at half the available
 * quantity. Buttons and the slider both change curSelectCount; UpdateInfo then redraws the texts,
 * the slider and the button states from it.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class UIExchangeItemToCoin_Match : UIAniBaseView
    {
        #region DaoJu2Coin
        /// <summary>
        /// Quantity available to convert. It is initialized to 100 and never reassigned in this
        /// class, so it caps both the slider and the plus button.
        /// </summary>
        private int daojuCount = 100;
        /// <summary>
        /// Coins per item, recomputed on enable from price_diamond / price.
        /// </summary>
        private int baseItem2CoinCount = 1;
        /// <summary>
        /// Chosen quantity. The buttons keep it within 0..daojuCount.
        /// </summary>
        private int curSelectCount = 0;

        private Button _close_btn;
        private URLRawImage _productImg;
        private Text _productDesc;
        private Text _item_count;
        private Text _right_count;
        private Button _reduce_one;
        private Button _add_one;
        private GameObject _add_gray_go;
        private GameObject _reduce_gray_go;

        private GameObject _add_go;
        private GameObject _reduce_go;

        private Slider _slider;

        private Button _btn_change;
        private GameObject _btn_dis_change;

        private StoreProductItem selectBuyProduct;
        private string subStoreName;
        #endregion

        public override void initView()
        {
            base.initView();
            _close_btn = transform.Find("ContentRoot/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            _productImg = transform.Find("ContentRoot/productBg/productImg").GetComponent<URLRawImage>();
            _productDesc = transform.Find("ContentRoot/productBg/productDesc").GetComponent<Text>();
            _item_count = transform.Find("ContentRoot/productBg/productCount").GetComponent<Text>();
            _right_count = transform.Find("ContentRoot/productBg/rightCount").GetComponent<Text>();
            _reduce_one = transform.Find("ContentRoot/selectCount/reduceOne").GetComponent<Button>();
            _add_one = transform.Find("ContentRoot/selectCount/addOne").GetComponent<Button>();
            _add_gray_go = _add_one.transform.Find("grayImg").gameObject;
            _reduce_gray_go = _reduce_one.transform.Find("grayImg").gameObject;

            _add_go = _add_one.transform.Find("Img").gameObject;
            _reduce_go = _reduce_one.transform.Find("Img").gameObject;

            _slider = transform.Find("ContentRoot/selectCount/slider").GetComponent<Slider>();

            _btn_change = transform.Find("ContentRoot/BtnChange").GetComponent<Button>();
            _btn_dis_change = transform.Find("ContentRoot/BtnDisChange").gameObject;

            _close_btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice(SoundName.effect_btn_close);
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExchangeItemToCoin_Match>();
            });

            _reduce_one.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice(SoundName.effect_btn_click);
                // Clamps at 0, so pressing minus at 0 leaves the count at 0.
                curSelectCount = curSelectCount <= 0 ? 0 : curSelectCount - 1;
                UpdateInfo();
            });

            _add_one.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice(SoundName.effect_btn_click);
                curSelectCount = curSelectCount >= daojuCount ? daojuCount : curSelectCount + 1;
                UpdateInfo();
            });

            _btn_change.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice(SoundName.effect_btn_click);
                // The chosen count is passed as a string, then the window closes without waiting
                // for the purchase result.
                MonoSingleton<StoreMgr>.Instance.BuyProduct(selectBuyProduct.buy_type, selectBuyProduct.id,
                                                    selectBuyProduct.price, selectBuyProduct.name, curSelectCount.ToString());
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExchangeItemToCoin_Match>();
            });
            _slider.onValueChanged.AddListener(UpdateCountSlider);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateUIDetailInfoView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }


        /// <summary>
        /// The count is the slider value rounded up, e.g. 49.2 gives 50. SetSliderVal is not called
        /// here; setting the slider's value fires onValueChanged again when the value changes.
        /// </summary>
        void UpdateCountSlider(float p)
        {
            Debug.Log("<color=#3E3D9A>updateCountSlider:</color>" + p.ToString());
            curSelectCount = Mathf.CeilToInt(p);
            SetTextsInfo();
            SetButtonsStatus();
        }

        bool CanReduceItem()
        {
            return (curSelectCount > 0 && daojuCount > 0) ? true : false;
        }

        bool CanAddItem()
        {
            return (daojuCount > 0 && curSelectCount < daojuCount) ? true : false;
        }

        bool CanShowChange()
        {
            return (curSelectCount > 0 && daojuCount > 0) ? true : false;
        }

        /// <summary>
        /// For each button, the grey image shows when the action is unavailable and the normal
        /// image when it is available. When the count is 0, the change button is hidden and the
        /// inactive version is shown instead.
        /// </summary>
        void SetButtonsStatus()
        {
            bool cRec = CanReduceItem();
            _reduce_gray_go.SetActive(!cRec);
            _reduce_go.SetActive(cRec);
            _reduce_one.enabled = cRec;

            bool cAdd = CanAddItem();
            _add_gray_go.SetActive(!cAdd);
            _add_go.SetActive(cAdd);
            _add_one.enabled = cAdd;


            bool cChange = CanShowChange();
            _btn_change.gameObject.SetActive(cChange);
            _btn_change.enabled = cChange;
            _btn_dis_change.SetActive(!cChange);
        }

        /// <summary>
        /// With a privilege level and multiplier, the multiplier is divided by 100 first. For
        /// example, a multiplier of 200, a count of 50 and a base of 5 gives 2 × 50 × 5 = 500
        /// coins; without a privilege the same count gives 250.
        /// </summary>
        public long GetCoinNum(int count)
        {
            if (selectBuyProduct.privilegeLevel > 0 && selectBuyProduct.privilegeMulti > 0)
            {
                return (selectBuyProduct.privilegeMulti / 100L) * count * baseItem2CoinCount;
            }
            else
            {
                return (long)baseItem2CoinCount * count;
            }
        }

        protected void UpdateUIDetailInfoView()
        {
            selectBuyProduct = MonoSingleton<CountBuyProductsMgr>.Instance.buyProductItem;
            subStoreName = MonoSingleton<CountBuyProductsMgr>.Instance.subStoreName;
            try
            {
                // Both prices are strings. For price_diamond "500" and price "100" the ratio is 5.
                // A parse failure, or a price of 0, is caught and logged, and the previous
                // baseItem2CoinCount stays in use.
                int p1 = int.Parse(selectBuyProduct.price_diamond);
                int p2 = int.Parse(selectBuyProduct.price);
                baseItem2CoinCount = Mathf.FloorToInt(p1 / p2);
            }
            catch (Exception e)
            {
                QDebug.LogError("string change to int error!  exception: " + e.Message);
            }

            // With nothing to convert the slider gets a maximum of 1 and a count of 0. Otherwise
            // the count starts at half, rounded up: 100 gives 50 and 7 gives 4.
            if (daojuCount < 1)
            {
                curSelectCount = 0;
                _slider.maxValue = 1;
            }
            else
            {
                curSelectCount = Mathf.CeilToInt(daojuCount * 0.5f);
                _slider.maxValue = daojuCount;
            }

            UpdateInfo();
        }

        void UpdateInfo()
        {
            SetTextsInfo();
            SetSliderVal();
            SetButtonsStatus();
        }

        /// <summary>
        /// The left text shows the available quantity; the right text shows the coin total for the
        /// current count, formatted by GameCommon.
        /// </summary>
        void SetTextsInfo()
        {
            _item_count.text = string.Format("<color=#49506C>{0}</color>个", daojuCount);
            _right_count.text = GameCommon.ConvertLongNum2DisplayStrStore(GetCoinNum(curSelectCount));
        }

        /// <summary>
        /// With nothing available the slider is disabled and pinned at 0, so it cannot drive the
        /// count.
        /// </summary>
        void SetSliderVal()
        {
            if (daojuCount > 0)
            {
                _slider.value = curSelectCount;
            }
            else
            {
                _slider.enabled = false;
                _slider.value = 0;
            }
        }
    }
}
