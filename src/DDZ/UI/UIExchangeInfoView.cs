/*
 * Collects the details needed to redeem an exchange and shows one of two forms, chosen by
 * ExchangeInfoMgr.exchangeInfoShowType: a phone-number form or a delivery form with name, phone,
 * region and detailed address. On the delivery form, four cascading dropdowns (province, city,
 * county, town) are built from ExchangeInfoMgr's proviceList, cityList, countyList and townList.
 * Each dropdown's option 0 is the "请选择" placeholder, so option i maps to list entry i-1. Picking a
 * level records its name and id, clears every lower level and calls SendReqToGetAddressDict for
 * that level. The lower dropdowns are rebuilt by EventCenter handlers that read the lists when
 * their events fire. A valid delivery form is saved to PlayerPrefs to prefill the next opening,
 * and then UIExchangeAddrChange opens; the phone form sends its exchange request directly.
 */
using DG.Tweening;
using QFramework;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIExchangeInfoView : UIAniBaseView
    {
        /// <summary>
        /// Background mask; clicking it closes the whole view, like both forms' close buttons.
        /// </summary>
        private GameObject mask;
        private GameObject exchangePhoneWindow;
        private Button phoneBtnClose, phoneBtnConfirm;
        private Text phoneTxtName;
        private InputField phoneTxtInput;
  
        private GameObject exchangeRealWindow;
        private Button realBtnClose, realBtnConfirm;
        private InputField realNameTxtInput, realPhoneTxtInput, realDetailAddressTxtInput;
        private GameObject realDropdownGO1;
        private Dropdown realDropdown1;
        private GameObject realDropdownGO2;
        private Dropdown realDropdown2;
        private GameObject realDropdownGO3;
        private Dropdown realDropdown3;
        private GameObject realDropdownGO4;
        private Dropdown realDropdown4;
        private Button btnAddress;
        private Text provinceTip;
        private Text cityTip;
        private Text countyTip;
        private Text townTip;
        private GameObject maskAddress;
        private GameObject addressSelectWindow;
        private Button addressSelectWindowClose;

        /// <summary>
        /// Current region selection. An id of 0 means that level is unset, and SendMsgWithCheck
        /// rejects 0 for province, city and county.
        /// </summary>
        private string provinceName;
        private int provinceId;
        private string cityName;
        private int cityId;
        private string countyName;
        private int countyId;
        private string townName;
        private int townId;
        /// <summary>
        /// Finds every child by hierarchy path and wires the listeners once. A path that doesn't
        /// match the prefab makes Transform.Find return null, and the following member access
        /// throws.
        /// </summary>
        public override void initView()
        {
            mask = transform.Find("BgRoot/mask").gameObject;
            mask.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExchangeInfoView>();
            });

            exchangePhoneWindow = transform.Find("ContentRoot/exchangePhone").gameObject;
            phoneBtnClose = exchangePhoneWindow.transform.Find("bg/UIWindowSmall/ContentRoot/btn_x").GetComponent<Button>();
            phoneBtnClose.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExchangeInfoView>();
            });

            phoneBtnConfirm = exchangePhoneWindow.transform.Find("btn_confirm").GetComponent<Button>();
            phoneTxtName = exchangePhoneWindow.transform.Find("txt_name").GetComponent<Text>();
            phoneTxtInput = exchangePhoneWindow.transform.Find("txt_input").GetComponent<InputField>();

            exchangeRealWindow = transform.Find("ContentRoot/exchangeReal").gameObject;
            realBtnClose = exchangeRealWindow.transform.Find("bg/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            realBtnClose.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExchangeInfoView>();
            });
            realBtnConfirm = exchangeRealWindow.transform.Find("btn_confirm").GetComponent<Button>();
            realNameTxtInput = exchangeRealWindow.transform.Find("name").GetComponent<InputField>();
            realPhoneTxtInput = exchangeRealWindow.transform.Find("phone").GetComponent<InputField>();
            realDetailAddressTxtInput = exchangeRealWindow.transform.Find("detail_address").GetComponent<InputField>();
            btnAddress = exchangeRealWindow.transform.Find("address_bg").GetComponent<Button>();
            provinceTip = exchangeRealWindow.transform.Find("address_bg/provinceTip").GetComponent<Text>();
            cityTip = exchangeRealWindow.transform.Find("address_bg/cityTip").GetComponent<Text>();
            countyTip = exchangeRealWindow.transform.Find("address_bg/countyTip").GetComponent<Text>();
            townTip = exchangeRealWindow.transform.Find("address_bg/townTip").GetComponent<Text>();

            maskAddress = exchangeRealWindow.transform.Find("mask_address").gameObject;
            addressSelectWindow = exchangeRealWindow.transform.Find("address_select").gameObject;
            addressSelectWindowClose = addressSelectWindow.transform.Find("close").GetComponent<Button>();

            realDropdownGO1 = addressSelectWindow.transform.Find("Dropdown1").gameObject;
            realDropdown1 = realDropdownGO1.GetComponent<Dropdown>();
            realDropdownGO2 = addressSelectWindow.transform.Find("Dropdown2").gameObject;
            realDropdown2 = realDropdownGO2.GetComponent<Dropdown>();
            realDropdownGO3 = addressSelectWindow.transform.Find("Dropdown3").gameObject;
            realDropdown3 = realDropdownGO3.GetComponent<Dropdown>();
            realDropdownGO4 = addressSelectWindow.transform.Find("Dropdown4").gameObject;
            realDropdown4 = realDropdownGO4.GetComponent<Dropdown>();

            // Opens the region picker over its own mask with a slide-in.
            btnAddress.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                maskAddress.SetActive(true);
                addressSelectWindow.SetActive(true);
                // Resets the panel to local Y -322 before tweening it to 24.5 over 0.3 s, so each
                // opening replays the slide from the same start.
                addressSelectWindow.transform.localPosition = new Vector3(addressSelectWindow.transform.localPosition.x, -322, addressSelectWindow.transform.localPosition.z);
                addressSelectWindow.transform.DOLocalMoveY(24.5f, 0.3f);
            });

            // Tapping outside the picker hides it and its mask; the selected names and ids are
            // kept.
            maskAddress.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                maskAddress.SetActive(false);
                addressSelectWindow.SetActive(false);
            });

            addressSelectWindowClose.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                maskAddress.SetActive(false);
                addressSelectWindow.SetActive(false);
            });

            // Each level's handler resets the levels below it, so the four dropdowns stay
            // consistent only if these stay bound in this order of hierarchy.
            realDropdown1.onValueChanged.AddListener(ProviceValueChanged);
            realDropdown2.onValueChanged.AddListener(CityValueChanged);
            realDropdown3.onValueChanged.AddListener(CountyValueChanged);
            realDropdown4.onValueChanged.AddListener(TownValueChanged);
        }

        /// <summary>
        /// Hides both forms and the address mask, then shows exactly one form. A show type of 1
        /// selects the delivery form; any other value selects the phone form.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            exchangePhoneWindow.SetActive(false);
            exchangeRealWindow.SetActive(false);
            maskAddress.SetActive(false);
            addressSelectWindow.SetActive(true);

            if (Singleton<ExchangeInfoMgr>.Instance.exchangeInfoShowType == 1)
            {
                UpdateRealExchangeWindowAndShow();
            }
            else
            {
                UpdatePhoneExchangeWindowAndShow();
            }
        }

        protected override void OnDisable()
        {
            ClearView();
            base.OnDisable();
        }

        /// <summary>
        /// Binds the dropdown rebuild methods to EventCenter events. Each rebuild reads
        /// ExchangeInfoMgr's list at the moment its event fires, so the list must be filled before
        /// the event is raised.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_EXCHANGE_INFO_UPDATE_CITY, UpdateCityDropdownData);
            EventCenter.Instance.Register(UIEventType.UI_EXCHANGE_INFO_UPDATE_COUNTY, UpdateCountyDropdownData);
            EventCenter.Instance.Register(UIEventType.UI_EXCHANGE_INFO_UPDATE_TOWN, UpdateTownDropdownData);
        }

        /// <summary>
        /// Must mirror OnAddListener. Method-group delegates compare equal by target and method, so
        /// these calls remove the same handlers that were registered.
        /// </summary>
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_EXCHANGE_INFO_UPDATE_CITY, UpdateCityDropdownData);
            EventCenter.Instance.Unregister(UIEventType.UI_EXCHANGE_INFO_UPDATE_COUNTY, UpdateCountyDropdownData);
            EventCenter.Instance.Unregister(UIEventType.UI_EXCHANGE_INFO_UPDATE_TOWN, UpdateTownDropdownData);
        }

        private void ClearView()
        {
        }
        /// <summary>
        /// 更新实物兑换窗口
        /// </summary>
        private void UpdateRealExchangeWindowAndShow()
        {
            // Clears earlier listeners first, so reopening the view doesn't stack handlers that
            // would validate and submit more than once per click.
            realBtnConfirm.onClick.RemoveAllListeners();
            realBtnConfirm.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                SendMsgWithCheck();
            });

            // Rebuilds the province options with the placeholder at index 0 and provinces after it
            // in list order. For example, option 2 maps to proviceList[1] in ProviceValueChanged.
            realDropdown1.options.Clear();
            Dropdown.OptionData option = new Dropdown.OptionData();
            option.text = "请选择";
            realDropdown1.options.Add(option);
            for (int i = 0; i < Singleton<ExchangeInfoMgr>.Instance.proviceList.Count; i++)
            {
                option = new Dropdown.OptionData();
                option.text = Singleton<ExchangeInfoMgr>.Instance.proviceList[i].name;
                realDropdown1.options.Add(option);
            }
            exchangeRealWindow.SetActive(true);
            // Prefills the fields from the last successful submission. A missing key gives an
            // empty field, or the placeholder for the region tips.
            realNameTxtInput.text = PlayerPrefs.GetString("exchange_userName", "");
            realPhoneTxtInput.text = PlayerPrefs.GetString("exchange_phoneNumber", "");
            realDetailAddressTxtInput.text = PlayerPrefs.GetString("exchange_address", "");
            provinceTip.text = PlayerPrefs.GetString("exchange_provinceName", "请选择");
            cityTip.text = PlayerPrefs.GetString("exchange_cityName", "请选择");
            countyTip.text = PlayerPrefs.GetString("exchange_countyName", "请选择");
            townTip.text = PlayerPrefs.GetString("exchange_townName", "请选择");

            // PlayerPrefs.GetInt returns 0 for a missing key, which counts as unset. A first-time
            // user therefore fails the region check until they pick from the dropdowns.
            provinceId = PlayerPrefs.GetInt("exchange_provinceId");
            cityId = PlayerPrefs.GetInt("exchange_cityId");
            countyId = PlayerPrefs.GetInt("exchange_countyId");
            townId = PlayerPrefs.GetInt("exchange_townId");
            // GetString without a default returns "" for a missing key. These names are what gets
            // written back on submit if the user changes nothing.
            provinceName = PlayerPrefs.GetString("exchange_provinceName");
            cityName = PlayerPrefs.GetString("exchange_cityName");
            countyName = PlayerPrefs.GetString("exchange_countyName");
            townName = PlayerPrefs.GetString("exchange_townName");
        }

        /// <summary>
        /// 发送协议前,检查是否合法
        /// </summary>
        private void SendMsgWithCheck()
        {
            string phoneNum = realPhoneTxtInput.text.ToString();
            string userName = realNameTxtInput.text.ToString();
            string detailAddress = realDetailAddressTxtInput.text.ToString();
            if (userName == "")
            {
                GameCommon.ShowTips("请输入联系人！");
                return;
            }
            if (phoneNum == "")
            {
                GameCommon.ShowTips("请输入手机号！");
                return;
            }
            if (provinceId == 0 || cityId == 0 || countyId == 0)
            {
                GameCommon.ShowTips("请完善所在地区信息！");
                return;
            }
            // A town is required only when the current townList has entries; a county with no
            // towns passes with townId 0.
            if (Singleton<ExchangeInfoMgr>.Instance.townList.Count > 0 && townId == 0)
            {
                QDebug.LogError("townList.Count" + Singleton<ExchangeInfoMgr>.Instance.townList.Count);
                GameCommon.ShowTips("请完善所在地区信息！");
                return;
            }
            if (detailAddress == "")
            {
                GameCommon.ShowTips("请输入详细地址！");
                return;
            }

            // Runs after the empty-phone check, so an empty phone shows the earlier message rather
            // than this one.
            if (phoneNum.Length != 11)
            {
                GameCommon.ShowTips("请输入正确的手机号！");
                return;
            }
            // Saves every value before closing, so the next opening of this form prefills with
            // exactly what was submitted.
            PlayerPrefs.SetString("exchange_phoneNumber", phoneNum);
            PlayerPrefs.SetString("exchange_userName", userName);
            PlayerPrefs.SetInt("exchange_provinceId", provinceId);
            PlayerPrefs.SetInt("exchange_cityId", cityId);
            PlayerPrefs.SetInt("exchange_countyId", countyId);
            PlayerPrefs.SetInt("exchange_townId", townId);
            PlayerPrefs.SetString("exchange_provinceName", provinceName);
            PlayerPrefs.SetString("exchange_cityName", cityName);
            PlayerPrefs.SetString("exchange_countyName", countyName);
            PlayerPrefs.SetString("exchange_townName", townName);
            PlayerPrefs.SetString("exchange_address", detailAddress);
            // The view is closed first, and UIExchangeAddrChange opens 0.1 s later through
            // GameCommon.DelayExecute.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExchangeInfoView>();

            GameCommon.DelayExecute(0.1f, (obj) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIExchangeAddrChange>();
            });
        }

        /// <summary>
        /// 更新话费兑换窗口
        /// </summary>
        private void UpdatePhoneExchangeWindowAndShow()
        {
            // Rebinds the confirm button on every opening, so the handler reads the current
            // ExchangeInfoMgr state and doesn't stack.
            phoneTxtName.text = Singleton<ExchangeInfoMgr>.Instance.phoneExchangeName;
            phoneBtnConfirm.onClick.RemoveAllListeners();
            phoneBtnConfirm.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                string phoneNumber = phoneTxtInput.text.ToString();

                QDebug.Log("UIExchangeInfoView.phoneBtnConfirm.onclick -----> phoneNumber=" + phoneNumber);
                // Only a null or empty number is rejected here; unlike the delivery form, there is
                // no length check.
                if (phoneNumber == null || phoneNumber == "")
                {
                    GameCommon.ShowTips("电话号码不能为空");
                    return;
                }

                // The two paths take the id differently: the bag request gets it cast to int with
                // a null last argument, while ExchangeStoreMgr gets it as a string with type 1.
                if (Singleton<ExchangeInfoMgr>.Instance.exchangeType == 1)//兑换物品在背包中
                {
                    Singleton<ExchangeInfoMgr>.Instance.SendReqToExchangeItemsFromBag((int)Singleton<ExchangeInfoMgr>.Instance.phoneExchangeId, phoneNumber, null);
                }
                else
                {
                    MonoSingleton<ExchangeStoreMgr>.Instance.SendReqToExchangeItems(Singleton<ExchangeInfoMgr>.Instance.phoneExchangeId.ToString(), phoneNumber, 1);
                }
            });
            exchangePhoneWindow.SetActive(true);
        }

        /// <summary>
        /// With an empty townList, this only zeroes the town selection and returns, leaving the tip
        /// text unchanged. Otherwise index 0 clears the town, and index n takes townList[n-1]; for
        /// example, index 3 reads townList[2].
        /// </summary>
        protected void TownValueChanged(int index)
        {
            if (Singleton<ExchangeInfoMgr>.Instance.townList.Count == 0)
            {
                townName = "请选择";
                townId = 0;
                return;
            }
            realDropdownGO4.gameObject.SetActive(true);
            if (index <= 0)
            {
                townName = "请选择";
                townId = 0;
            }
            else
            {
                AddressData addr = Singleton<ExchangeInfoMgr>.Instance.townList[index - 1];
                townName = addr.name;
                townId = addr.id;
                QDebug.Log("test--> " + townName + "  " + townId);
            }
            townTip.text = townName;
        }

        /// <summary>
        /// Index 0 clears the city, county and town lists and rebuilds their dropdowns right away.
        /// Any other index records the province and requests its cities. Both branches then reset
        /// every lower id, name and tip, so a city, county or town left from another province can't
        /// pass validation.
        /// </summary>
        protected void ProviceValueChanged(int index)
        {
            if (index <= 0)
            {
                provinceName = "请选择";
                provinceId = 0;
                provinceName = "";

                Singleton<ExchangeInfoMgr>.Instance.cityList.Clear();
                UpdateCityDropdownData();
                cityName = "请选择";
                cityId = 0;
                cityName = "";

                Singleton<ExchangeInfoMgr>.Instance.countyList.Clear();
                UpdateCountyDropdownData();
                countyName = "请选择";
                countyId = 0;
                countyName = "";

                Singleton<ExchangeInfoMgr>.Instance.townList.Clear();
                UpdateTownDropdownData();
                townName = "请选择";
                townId = 0;
                townName = "";
            }
            else
            {
                AddressData addr = Singleton<ExchangeInfoMgr>.Instance.proviceList[index - 1];
                provinceName = addr.name;
                provinceId = addr.id;
                // The city dropdown is not rebuilt here; that happens in UpdateCityDropdownData
                // when UI_EXCHANGE_INFO_UPDATE_CITY is raised.
                Singleton<ExchangeInfoMgr>.Instance.SendReqToGetAddressDict(provinceId);
                QDebug.Log("test--> " + provinceName + "  " + provinceId);
            }
            provinceTip.text = provinceName;
            cityTip.text = "请选择";
            cityId = 0;
            cityName = "";
            countyTip.text = "请选择";
            countyId = 0;
            countyName = "";
            townTip.text = "请选择";
            townId = 0;
            townName = "";
        }

        /// <summary>
        /// Same cascade one level down: index 0 clears the county and town lists, and a real city
        /// records itself and requests its counties. The county and town selections are reset in
        /// both cases.
        /// </summary>
        protected void CityValueChanged(int index)
        {
            if (index <= 0)
            {
                cityName = "请选择";
                cityId = 0;
                cityName = "";

                Singleton<ExchangeInfoMgr>.Instance.countyList.Clear();
                UpdateCountyDropdownData();
                countyName = "请选择";
                countyId = 0;
                countyName = "";

                Singleton<ExchangeInfoMgr>.Instance.townList.Clear();
                UpdateTownDropdownData();
                townName = "请选择";
                townId = 0;
                townName = "";
            }
            else
            {
                AddressData addr = Singleton<ExchangeInfoMgr>.Instance.cityList[index - 1];
                cityName = addr.name;
                cityId = addr.id;
                // The argument position selects the level being asked for: (provinceId), (0,
                // cityId) and (0, 0, countyId) in the three handlers.
                Singleton<ExchangeInfoMgr>.Instance.SendReqToGetAddressDict(0, cityId);
                QDebug.Log("test2--> " + cityName + "  " + cityId);
            }
            cityTip.text = cityName;
            countyTip.text = "请选择";
            countyId = 0;
            countyName = "";
            townTip.text = "请选择";
            townId = 0;
            townName = "";
        }

        /// <summary>
        /// Lowest cascading level before the town: index 0 clears the town list, and a real county
        /// requests its towns. The town selection is reset either way.
        /// </summary>
        protected void CountyValueChanged(int index)
        {
            if (index <= 0)
            {
                countyName = "请选择";
                countyId = 0;
                countyName = "";

                Singleton<ExchangeInfoMgr>.Instance.townList.Clear();
                UpdateTownDropdownData();
                townName = "请选择";
                townId = 0;
                townName = "";
            }
            else
            {
                AddressData addr = Singleton<ExchangeInfoMgr>.Instance.countyList[index - 1];
                countyName = addr.name;
                countyId = addr.id;
                Singleton<ExchangeInfoMgr>.Instance.SendReqToGetAddressDict(0, 0, countyId);
                QDebug.Log("test3--> " + countyName + "  " + countyId);
            }
            countyTip.text = countyName;
            townTip.text = "请选择";
            townId = 0;
            townName = "";
        }

        /// <summary>
        /// Rebuilds the city options from cityList, then empties the county list and dropdown,
        /// because new cities invalidate any county choice.
        /// </summary>
        protected void UpdateCityDropdownData()
        {
            QDebug.Log("UpdateCityDropdownData--->in");
            // Setting Dropdown.value fires onValueChanged when the value changes. A nonzero city
            // selection therefore runs CityValueChanged(0) here before the options are replaced.
            realDropdown2.value = 0;
            realDropdown2.RefreshShownValue();
            realDropdown2.options.Clear();
            Dropdown.OptionData option = new Dropdown.OptionData();
            option.text = "请选择";
            realDropdown2.options.Add(option);
            for (int i = 0; i < Singleton<ExchangeInfoMgr>.Instance.cityList.Count; i++)
            {
                option = new Dropdown.OptionData();
                option.text = Singleton<ExchangeInfoMgr>.Instance.cityList[i].name;
                realDropdown2.options.Add(option);
            }

            Singleton<ExchangeInfoMgr>.Instance.countyList.Clear();
            UpdateCountyDropdownData();
            countyName = "";
            countyId = 0;
        }
        /// <summary>
        /// Same rebuild for counties. The town list and dropdown are left as they are.
        /// </summary>
        protected void UpdateCountyDropdownData()
        {
            QDebug.Log("UpdateCountyDropdownData--->in");
            realDropdown3.value = 0;
            realDropdown3.RefreshShownValue();
            realDropdown3.options.Clear();
            Dropdown.OptionData option = new Dropdown.OptionData();
            option.text = "请选择";
            realDropdown3.options.Add(option);
            for (int i = 0; i < Singleton<ExchangeInfoMgr>.Instance.countyList.Count; i++)
            {
                option = new Dropdown.OptionData();
                option.text = Singleton<ExchangeInfoMgr>.Instance.countyList[i].name;
                realDropdown3.options.Add(option);
            }
        }

        /// <summary>
        /// Shows the town dropdown when towns exist but doesn't hide it when the list is empty.
        /// TownValueChanged then keeps townId at 0 for an empty list.
        /// </summary>
        protected void UpdateTownDropdownData()
        {
            QDebug.Log("UpdateTownDropdownData--->in");
            if (Singleton<ExchangeInfoMgr>.Instance.townList.Count > 0)
            {
                realDropdownGO4.gameObject.SetActive(true);
            }
            realDropdown4.value = 0;
            realDropdown4.RefreshShownValue();
            realDropdown4.options.Clear();
            Dropdown.OptionData option = new Dropdown.OptionData();
            option.text = "请选择";
            realDropdown4.options.Add(option);
            for (int i = 0; i < Singleton<ExchangeInfoMgr>.Instance.townList.Count; i++)
            {
                option = new Dropdown.OptionData();
                option.text = Singleton<ExchangeInfoMgr>.Instance.townList[i].name;
                realDropdown4.options.Add(option);
            }
        }
    }
}
