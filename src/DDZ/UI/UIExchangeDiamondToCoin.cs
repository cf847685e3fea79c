/*
 * Shows a window where the player picks how many diamonds to exchange for coins, then submits that
 * count as a store purchase. The amount can be set with plus and minus buttons, a slider or a
 * typed number. initView finds the child widgets and wires every listener once. Each OnEnable
 * reloads the balance and the selected product from CountBuyProductsMgr, recomputes the
 * coins-per-diamond ratio, resets the count to zero and redraws. curSelectCount is the shared
 * state: the buttons change it and call UpdateInfo, while the slider and the input field change it
 * through the slider's value-changed handler. Texts, slider and button states all derive from it
 * and the balance snapshot.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using System;

namespace DDZ.UI
{
    [UIRes("UI/Prefabs/View/storeWindows/UIExchangeDiamondToCoin.prefab", false, UILayerNames.TopLayerName, false)]
    public class UIExchangeDiamondToCoin : UIAniBaseView
    {
        /// <summary>
        /// Chosen diamond count. The buttons, the slider range and the input clamp keep it between
        /// 0 and the balance snapshot.
        /// </summary>
        private int curSelectCount = 0;
        /// <summary>
        /// Read from UserData when the window object is created and again each time the window is
        /// shown, so the caps on the add button, slider and typed amount use that snapshot.
        /// </summary>
        private int zuanshiCount = UserData.Instance.diamond;
        /// <summary>
        /// Coins per diamond before any privilege multiplier. It stays 1 until
        /// UpdateUIDetailInfoView parses the product prices, and it keeps its last value when
        /// parsing fails.
        /// </summary>
        private int baseDiamond2CoinCount = 1;

        private Button _close_btn; 
        private Text _diamond_count;
        private Text _right_count;
        private Text _vip_desc;

        private Button _reduce_one;
        private Button _add_one;
        private GameObject _add_gray_go;
        private GameObject _reduce_gray_go;
        private GameObject _add_go;
        private GameObject _reduce_go;

        private Slider _slider;
        private InputField _inputField;

        private Button _btn_change;
        private GameObject _btn_dis_change;

        /// <summary>
        /// Product to buy, taken from CountBuyProductsMgr on each enable. GetCoinNum, SetTextsInfo
        /// and the exchange button all read it, so it must be set before UpdateInfo runs.
        /// </summary>
        private StoreProductItem selectBuyProduct;
        private string subStoreName;

        public override void initView()
        {
            base.initView();

            _close_btn = transform.Find("ContentRoot/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            _diamond_count = transform.Find("ContentRoot/diamondBg/diamondCount").GetComponent<Text>();
            _right_count = transform.Find("ContentRoot/exchangeDetail/rightCount").GetComponent<Text>();
            _vip_desc = transform.Find("ContentRoot/exchangeDetail/textMultTip").GetComponent<Text>();

            _reduce_one = transform.Find("ContentRoot/selectCount/reduceOne").GetComponent<Button>();
            _add_one = transform.Find("ContentRoot/selectCount/addOne").GetComponent<Button>();

            _add_gray_go = _add_one.transform.Find("grayImg").gameObject;
            _reduce_gray_go = _reduce_one.transform.Find("grayImg").gameObject;

            _add_go = _add_one.transform.Find("Img").gameObject;
            _reduce_go = _reduce_one.transform.Find("Img").gameObject;

            _inputField = transform.Find("ContentRoot/exchangeDetail/inputField").GetComponent<InputField>();

            _slider = transform.Find("ContentRoot/selectCount/slider").GetComponent<Slider>();
            _btn_change = transform.Find("ContentRoot/BtnChange").GetComponent<Button>();
            _btn_dis_change = transform.Find("ContentRoot/BtnDisChange").gameObject;
            _close_btn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExchangeDiamondToCoin>();
            });

            _reduce_one.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                curSelectCount = curSelectCount <= 0 ? 0 : curSelectCount - 1;
                UpdateInfo();
            });

            _add_one.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // Capped at the balance: with 5 diamonds, a sixth click leaves the count at 5.
                curSelectCount = curSelectCount >= zuanshiCount ? zuanshiCount : curSelectCount + 1;
                UpdateInfo();
            });

            _btn_change.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // Submits the product's own id, price and name, with the chosen count passed as a
                // string. The window then closes without waiting for a result.
                MonoSingleton<StoreMgr>.Instance.BuyProduct(selectBuyProduct.buy_type, selectBuyProduct.id, selectBuyProduct.price, selectBuyProduct.name, curSelectCount.ToString(), "", SKProductType.XYNormal);
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExchangeDiamondToCoin>();
            });

            _slider.onValueChanged.AddListener(UpdateCountSlider);

            // Clicking the field empties and focuses it through OnInputEnter, so the player types
            // a fresh amount instead of editing the formatted one.
            EventTriggerListener.GetListener(_inputField.gameObject).onPointerClick += OnInputEnter;
            _inputField.onEndEdit.AddListener((string tex) =>
            {
                try
                {
                    // Typed text is clamped to the range from 0 to the balance. Empty, zero or
                    // negative input clears the field, and with a balance of 50 an entry of 80
                    // becomes 50. The count is not set here; assigning the slider value raises its
                    // value-changed event, which updates curSelectCount through UpdateCountSlider.
                    long fixCont = 0;
                    if (string.IsNullOrEmpty(tex))
                    {
                        fixCont = 0;
                    }
                    else
                    {
                        fixCont = long.Parse(tex);
                    }
                    if (fixCont <= 0)
                    {
                        fixCont = 0;
                        _inputField.text = "";
                    }
                    else if (fixCont > zuanshiCount)
                    {
                        fixCont = zuanshiCount;
                        _inputField.text = GameCommon.ConvertLongNum2DisplayStrStore(zuanshiCount);
                    }
                    else
                    {
                        _inputField.text = GameCommon.ConvertLongNum2DisplayStrStore(fixCont);
                    }

                    _slider.value = fixCont;
                }
                catch (Exception e)
                {
                    GameCommon.ShowTips("输入数量有误，请重新输入");
                    if (curSelectCount <= 0)
                    {
                        _inputField.text = "";
                    }
                    else
                    {
                        _inputField.text = GameCommon.ConvertLongNum2DisplayStrStore(curSelectCount);
                    }
                }
            });
        }
        private void OnInputEnter(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
        {
            var inputField = go.GetComponent<InputField>();
            inputField.text = "";
            inputField.ActivateInputField();
        }

        protected override  void OnEnable()
        {
            base.OnEnable();
            UpdateUIDetailInfoView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        private void UpdateCountSlider(float p)
        {
            GameCommon.ColorDebug("updateCountSlider:" + p.ToString());
            // Rounds fractional slider values up, so 2.3 becomes 3. Only texts and buttons are
            // refreshed here, because the slider already holds the value.
            curSelectCount = Mathf.CeilToInt(p);
            SetTextsInfo();
            SetButtonsStatus();
        }

        private bool CanReduceDiamond()
        {
            return curSelectCount > 0 && zuanshiCount > 0;
        }

        private bool CanAddDiamond()
        {
            return zuanshiCount > 0 && curSelectCount < zuanshiCount;
        }

        private bool CanShowChange()
        {
            return curSelectCount > 0 && zuanshiCount > 0;
        }

        private void SetButtonsStatus()
        {
            bool canReduce = CanReduceDiamond();
            _reduce_gray_go.SetActive(!canReduce);
            _reduce_go.SetActive(canReduce);
            _reduce_one.enabled = canReduce;

            bool canAdd = CanAddDiamond();
            _add_gray_go.SetActive(!canAdd);
            _add_go.SetActive(canAdd);
            _add_one.enabled = canAdd;

            bool canChange = CanShowChange();
            _btn_change.gameObject.SetActive(canChange);
            _btn_change.enabled = canChange;
            _btn_dis_change.SetActive(!canChange);
        }

        /// <summary>
        /// With a privilege level and multiplier both above zero, the multiplier is divided by 100
        /// before use. A multiplier of 200, a count of 5 and a ratio of 10 give 2 × 5 × 10 = 100
        /// coins. Otherwise the result is ratio × count, which is 50 for the same numbers.
        /// </summary>
        public long GetCoinNum(int count)
        {
            if(selectBuyProduct.privilegeLevel > 0 && selectBuyProduct.privilegeMulti > 0)
            {
                return (selectBuyProduct.privilegeMulti / 100) * count * baseDiamond2CoinCount;
            }
            return (long)baseDiamond2CoinCount * count;
        }

        protected void UpdateUIDetailInfoView()
        {
            
            this.zuanshiCount = UserData.Instance.diamond;
            selectBuyProduct = MonoSingleton<CountBuyProductsMgr>.Instance.buyProductItem;
            subStoreName = MonoSingleton<CountBuyProductsMgr>.Instance.subStoreName;
            try
            {
                // This local shadows the field and holds the product's diamond price, not the
                // balance. The ratio is the diamond price divided by the coin price in integer
                // division, so 100 and 10 give 10. A zero coin price throws DivideByZeroException,
                // which is logged the same way as a parse error.
                int zuanshiCount = int.Parse(selectBuyProduct.price_diamond);
                int coinCount = int.Parse(selectBuyProduct.price);
                baseDiamond2CoinCount = Mathf.FloorToInt(zuanshiCount/coinCount);
            }
            catch (System.Exception e)
            {
                QDebug.LogError("string change to int error!  exception: " + e.Message);
            }

            // Each open starts from zero. With a balance below 1, the slider maximum is held at 1
            // and SetSliderVal then disables the slider.
            curSelectCount = 0;
            if (zuanshiCount < 1)
            {
                _slider.maxValue = 1;
            }
            else
            {
                _slider.maxValue = zuanshiCount;
            }
            UpdateInfo();

        }

        /// <summary>
        /// Texts are set first, then the slider. Setting the slider value raises its value-changed
        /// event when the value differs, which runs UpdateCountSlider and redraws texts and buttons
        /// once more.
        /// </summary>
        private void UpdateInfo()
        {
            SetTextsInfo();
            SetSliderVal();
            SetButtonsStatus();
        }

        private void SetTextsInfo()
        {
            _diamond_count.text = string.Format("余额：<color=#49506C>{0}</color>",GameCommon.ConvertLongNum2DisplayStrStore(zuanshiCount));
            if (curSelectCount <= 0)
            {
                _inputField.text = "";
            }
            else
            {
                _inputField.text = GameCommon.ConvertLongNum2DisplayStrStore(curSelectCount);
            }
            _right_count.text = GameCommon.ConvertLongNum2DisplayStrStore(GetCoinNum(curSelectCount));

            // Left empty when there is no privilege, which clears any note from a previous
            // product.
            string privilegeDesc = "";
            if(selectBuyProduct.privilegeLevel > 0 && selectBuyProduct.privilegeMulti > 0)
            {
                privilegeDesc = string.Format("特权{0} X{1}倍", selectBuyProduct.privilegeLevel, (selectBuyProduct.privilegeMulti/100));
            }
            _vip_desc.text = privilegeDesc;
        }

        private void SetSliderVal()
        {
            if(zuanshiCount > 0)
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
