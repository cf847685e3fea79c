/*
 * Collects a recipient name, phone number, a four-level region and a street address for a
 * physical-item exchange, checks them, and submits the request through one of two managers. The
 * province dropdown is filled from ExchangeInfoMgr each time the window is enabled. Picking a
 * province, city or county sends SendReqToGetAddressDict, and the lower dropdowns are rebuilt by
 * handlers registered for the UI_EXCHANGE_INFO_UPDATE_* events, which read ExchangeInfoMgr's
 * lists. The chosen names and ids live in fields shared by the change handlers and
 * SendMsgWithCheck. Resetting any level to its placeholder clears every level below it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class UIExchangeAddrInfo_Match : UIBaseView
    {
        #region mask

        /// <summary>
        /// Full-screen backdrop behind the window; clicking it closes the whole view, the same as
        /// the close button.
        /// </summary>
        private GameObject mask;

        #endregion

        #region aboutReal

        /// <summary>
        /// Root of the physical-item form. It is hidden in OnEnable and shown only by
        /// UpdateRealExchangeWindowAndShow.
        /// </summary>
        private GameObject exchangeRealWindow;
        private Button realBtnClose;
        private Button realBtnConfirm;

        private InputField realNameTxtInput;
        private InputField realPhoneTxtInput;
        private InputField realDetailAddressTxtInput;

        /// <summary>
        /// The four cascading region dropdowns, from province (1) down to town (4). Index 0 of each
        /// is always a placeholder, so option i maps to list entry i - 1.
        /// </summary>
        private GameObject realDropdownGO1;
        private Dropdown realDropdown1;
        private GameObject realDropdownGO2;
        private Dropdown realDropdown2;
        private GameObject realDropdownGO3;
        private Dropdown realDropdown3;
        private GameObject realDropdownGO4;
        private Dropdown realDropdown4;

        /// <summary>
        /// Clicking the address area opens the region picker; the four Text fields echo the current
        /// selection after every dropdown change.
        /// </summary>
        private Button btnAddress;
        private Text provinceTip;
        private Text cityTip;
        private Text countyTip;
        private Text townTip;

        /// <summary>
        /// Backdrop and panel of the region picker; both are always shown and hidden together.
        /// </summary>
        private GameObject maskAddress;
        private GameObject addressSelectWindow;
        private Button addressSelectWindowClose;

        /// <summary>
        /// Current selection per level. An id of 0 and an empty name mean nothing is chosen, and
        /// SendMsgWithCheck rejects the form on that basis.
        /// </summary>
        private string provinceName;
        private int provinceId;
        private string cityName;
        private int cityId;
        private string countyName;
        private int countyId;
        private string townName;
        private int townId;

        #endregion

        /// <summary>
        /// Looks up every child by fixed hierarchy path and wires the listeners once. A renamed or
        /// moved child makes Find return null and the lookup that follows throw here.
        /// </summary>
        public override void initView()
        {
            mask = transform.Find("BgRoot/mask").gameObject;
            mask.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice(SoundName.effect_btn_close);
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExchangeAddrInfo_Match>();
            });

            //真实物品兑换
            exchangeRealWindow = transform.Find("ContentRoot/exchangeReal").gameObject;
            realBtnClose = exchangeRealWindow.transform.Find("bg/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            realBtnClose.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice(SoundName.effect_btn_close);
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExchangeAddrInfo_Match>();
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

            btnAddress.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice(SoundName.btn_click_positive);
                maskAddress.SetActive(true);
                addressSelectWindow.SetActive(true);
                // Places the picker at y = -322 before tweening it up to 24.5 over 0.3 s, so it
                // slides in from the same spot on every opening.
                addressSelectWindow.transform.localPosition = new Vector3(addressSelectWindow.transform.localPosition.x, -322f, addressSelectWindow.transform.localPosition.z);
                addressSelectWindow.transform.DOLocalMoveY(24.5f, 0.3f);
            });

            // Tapping outside the picker hides it without clearing any selection already made.
            maskAddress.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice(SoundName.effect_btn_close);
                maskAddress.SetActive(false);
                addressSelectWindow.SetActive(false);
            });

            addressSelectWindowClose.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice(SoundName.effect_btn_close);
                maskAddress.SetActive(false);
                addressSelectWindow.SetActive(false);
            });


            // Each dropdown change updates its level's fields and, for the upper three levels,
            // requests the next level's data or clears the levels below.
            realDropdown1.onValueChanged.AddListener(ProviceValueChanged);
            realDropdown2.onValueChanged.AddListener(CityValueChanged);
            realDropdown3.onValueChanged.AddListener(CountyValueChanged);
            realDropdown4.onValueChanged.AddListener(TownValueChanged);
            // The town dropdown starts hidden and appears only once a town list with entries
            // arrives.
            realDropdownGO4.gameObject.SetActive(false);
        }

        /// <summary>
        /// Hides everything first, then reopens the form only for show type 1. With any other value
        /// nothing but the backdrop is visible.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            exchangeRealWindow.SetActive(false);
            maskAddress.SetActive(false);
            addressSelectWindow.SetActive(false);

            if (Singleton<ExchangeInfoMgr>.Instance.exchangeInfoShowType == 1)//实物
            {
                UpdateRealExchangeWindowAndShow();

            }
        }

        protected override void OnDisable()
        {
            ClearView();
            base.OnDisable();
        }

        /// <summary>
        /// These handlers rebuild the city, county and town dropdowns whenever ExchangeInfoMgr
        /// reports new data for that level.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_EXCHANGE_INFO_UPDATE_CITY, UpdateCityDropdownData);
            EventCenter.Instance.Register(UIEventType.UI_EXCHANGE_INFO_UPDATE_COUNTY, UpdateCountyDropdownData);
            EventCenter.Instance.Register(UIEventType.UI_EXCHANGE_INFO_UPDATE_TOWN, UpdateTownDropdownData);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_EXCHANGE_INFO_UPDATE_CITY, UpdateCityDropdownData);
            EventCenter.Instance.Unregister(UIEventType.UI_EXCHANGE_INFO_UPDATE_COUNTY, UpdateCountyDropdownData);
            EventCenter.Instance.Unregister(UIEventType.UI_EXCHANGE_INFO_UPDATE_TOWN, UpdateTownDropdownData);
        }

        void ClearView() { }

        /// <summary>
        /// Runs on every enable, so the confirm listener and the province options are rebuilt each
        /// time rather than added to again.
        /// </summary>
        void UpdateRealExchangeWindowAndShow() //初始化实物兑换界面
        {
            // Without this, each reopening would stack another listener, and a single click would
            // send the request several times.
            realBtnConfirm.onClick.RemoveAllListeners();
            realBtnConfirm.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice(SoundName.btn_click_positive);
                SendMsgWithCheck();
            });
            // The province options are the placeholder followed by proviceList in order. With 34
            // provinces that is 35 options, and picking option 5 selects proviceList[4].
            realDropdown1.options.Clear();
            Dropdown.OptionData tempDDTemp = new Dropdown.OptionData();
            tempDDTemp.text = "请选择";
            realDropdown1.options.Add(tempDDTemp);
            for (int i = 0; i < Singleton<ExchangeInfoMgr>.Instance.proviceList.Count; i++)
            {
                tempDDTemp = new Dropdown.OptionData();
                tempDDTemp.text = Singleton<ExchangeInfoMgr>.Instance.proviceList[i].name;
                realDropdown1.options.Add(tempDDTemp);

            }

            exchangeRealWindow.SetActive(true);

            // Pop-in: the form scales from 0 to 1.05 over 0.24 s with OutCubic, then settles back
            // to 1 over 0.2 s.
            exchangeRealWindow.transform.localScale = new Vector3(0f, 0f, 0f);

            exchangeRealWindow.transform.DOScale(Vector3.one * 1.05f, 0.24f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                exchangeRealWindow.transform.DOScale(Vector3.one, 0.2f);
            });
        }

        /// <summary>
        /// Checks the fields in a fixed order and stops at the first failure with a tip: name,
        /// phone, the three upper region ids, the town (only when a town list exists), the address,
        /// and finally the phone length.
        /// </summary>
        void SendMsgWithCheck()
        {
            string phone = realPhoneTxtInput.text;
            string name = realNameTxtInput.text;
            string address = realDetailAddressTxtInput.text;
            if (name == "")
            {
                GameCommon.ShowTips("请输入联系人！");
                return;
            }
            if (phone == "")
            {
                GameCommon.ShowTips("请输入手机号！");
                return;
            }
            // Province, city and county are always required; a 0 id at any of these levels means
            // its dropdown is still on the placeholder.
            if (provinceId == 0 || cityId == 0 || countyId == 0)
            {
                GameCommon.ShowTips("请完善所在地区信息！");
                return;
            }
            // The town is required only when the current county returned towns; with an empty
            // townList a townId of 0 is accepted.
            if (Singleton<ExchangeInfoMgr>.Instance.townList.Count > 0 && townId == 0)
            {
                QDebug.LogError("townList.Count" + Singleton<ExchangeInfoMgr>.Instance.townList.Count.ToString());
                GameCommon.ShowTips("请完善所在地区信息！");
                return;
            }
            if (address == "")
            {
                GameCommon.ShowTips("请输入详细地址！");
                return;
            }
            // Only the length is checked. For example, "1380013800" (10 characters) is rejected,
            // while any 11 characters pass.
            if (phone.Length != 11)
            {
                GameCommon.ShowTips("请输入正确的手机号！");
                return;
            }

            // exchangeType 1 goes through ExchangeInfoMgr's bag request with the numeric id. Every
            // other value goes through ExchangeStoreMgr, with the id converted to a string.
            if (Singleton<ExchangeInfoMgr>.Instance.exchangeType == 1)//我的背包中的物品兑换
            {
                Singleton<ExchangeInfoMgr>.Instance.SendReqToExchangeItemsFromBag(Singleton<ExchangeInfoMgr>.Instance.realExchangeId, phone, name, provinceId, cityId, countyId, 0, provinceName, cityName, countyName, "", address);
            }
            else
            {
                MonoSingleton<ExchangeStoreMgr>.Instance.SendReqToExchangeRealItems(Singleton<ExchangeInfoMgr>.Instance.realExchangeId.ToString(),
                phone, name, provinceId, cityId, countyId, townId, provinceName, cityName, countyName, townName, address);
            }

        }

        /// <summary>
        /// 镇下拉框改变
        /// </summary>
        protected void TownValueChanged(int index)
        {
            // With no towns for the current county, the town level is cleared and its dropdown
            // hidden, whatever index arrived.
            if (Singleton<ExchangeInfoMgr>.Instance.townList.Count == 0)
            {
                townName = "";
                townId = 0;
                realDropdownGO4.gameObject.SetActive(false);
                return;
            }
            realDropdownGO4.gameObject.SetActive(true);

            // Index 0 is the placeholder; a negative index is treated the same way.
            if (index <= 0)
            {
                townName = "";
                townId = 0;
            }
            else
            {
                // Option 3 maps to townList[2] because of the leading placeholder.
                townName = Singleton<ExchangeInfoMgr>.Instance.townList[index - 1].name;
                townId = Singleton<ExchangeInfoMgr>.Instance.townList[index - 1].id;
                QDebug.Log("test--> " + townName + "  " + townId);
            }

            provinceTip.text = provinceName;
            cityTip.text = cityName;
            countyTip.text = countyName;
            townTip.text = townName;
        }

        /// <summary>
        /// 省下拉框改变
        /// </summary>
        protected void ProviceValueChanged(int index)
        {
            // Going back to the placeholder clears the ExchangeInfoMgr lists and rebuilds the
            // city, county and town dropdowns empty, so no stale lower-level choice survives.
            if (index <= 0)
            {
                provinceName = "";
                provinceId = 0;

                // UpdateCityDropdownData also clears the county list and fields, so the county
                // clearing below repeats that work.
                Singleton<ExchangeInfoMgr>.Instance.cityList.Clear();
                UpdateCityDropdownData();
                cityName = "";
                cityId = 0;

                Singleton<ExchangeInfoMgr>.Instance.countyList.Clear();
                UpdateCountyDropdownData();
                countyName = "";
                countyId = 0;

                Singleton<ExchangeInfoMgr>.Instance.townList.Clear();
                UpdateTownDropdownData();
                realDropdownGO4.gameObject.SetActive(false);
                townName = "";
                townId = 0;

            }
            else
            {
                // Option 1 maps to proviceList[0]. The city list arrives later through the
                // UI_EXCHANGE_INFO_UPDATE_CITY event.
                provinceName = Singleton<ExchangeInfoMgr>.Instance.proviceList[index - 1].name;
                provinceId = Singleton<ExchangeInfoMgr>.Instance.proviceList[index - 1].id;
                // Only one of the three ids is non-zero per request: province here, city and
                // county in the next two handlers.
                Singleton<ExchangeInfoMgr>.Instance.SendReqToGetAddressDict(provinceId, 0, 0);
                QDebug.Log("test--> " + provinceName + "  " + provinceId);
            }
            // The tips are refreshed from all four fields, so they show the levels cleared above
            // as blank.
            provinceTip.text = provinceName;
            cityTip.text = cityName;
            countyTip.text = countyName;
            townTip.text = townName;
        }

        /// <summary>
        /// 市下拉框改变
        /// </summary>
        protected void CityValueChanged(int index)
        {
            // Same cascade as the province handler, starting one level lower: the county and town
            // are cleared, the province is kept.
            if (index <= 0)
            {
                cityName = "";
                cityId = 0;

                Singleton<ExchangeInfoMgr>.Instance.countyList.Clear();
                UpdateCountyDropdownData();
                countyName = "";
                countyId = 0;

                Singleton<ExchangeInfoMgr>.Instance.townList.Clear();
                UpdateTownDropdownData();
                realDropdownGO4.gameObject.SetActive(false);
                townName = "";
                townId = 0;
            }
            else
            {
                // The county list for this city arrives through UI_EXCHANGE_INFO_UPDATE_COUNTY.
                cityName = Singleton<ExchangeInfoMgr>.Instance.cityList[index - 1].name;
                cityId = Singleton<ExchangeInfoMgr>.Instance.cityList[index - 1].id;
                Singleton<ExchangeInfoMgr>.Instance.SendReqToGetAddressDict(0, cityId, 0);
                QDebug.Log("test2--> " + cityName + "  " + cityId);
            }

            provinceTip.text = provinceName;
            cityTip.text = cityName;
            countyTip.text = countyName;
            townTip.text = townName;
        }

        /// <summary>
        /// 县下拉框改变
        /// </summary>
        protected void CountyValueChanged(int index)
        {
            // Resetting the county clears only the town level.
            if (index <= 0)
            {
                countyName = "";
                countyId = 0;

                Singleton<ExchangeInfoMgr>.Instance.townList.Clear();
                UpdateTownDropdownData();
                realDropdownGO4.gameObject.SetActive(false);
                townName = "";
                townId = 0;
            }
            else
            {
                // The town list for this county arrives through UI_EXCHANGE_INFO_UPDATE_TOWN; it
                // may come back empty, in which case the town dropdown stays hidden.
                countyName = Singleton<ExchangeInfoMgr>.Instance.countyList[index - 1].name;
                countyId = Singleton<ExchangeInfoMgr>.Instance.countyList[index - 1].id;
                Singleton<ExchangeInfoMgr>.Instance.SendReqToGetAddressDict(0, 0, countyId);
                QDebug.Log("test3--> " + countyName + "  " + countyId);
            }

            provinceTip.text = provinceName;
            cityTip.text = cityName;
            countyTip.text = countyName;
            townTip.text = townName;
        }

        /// <summary>
        /// dropdown刷新市
        /// </summary>
        protected void UpdateCityDropdownData()
        {
            // Setting value to 0 runs before the options are replaced. If the previous choice was
            // not 0, Unity's Dropdown fires onValueChanged, so CityValueChanged(0) also clears the
            // city, county and town fields.
            QDebug.Log("UpdateCityDropdownData--->in");
            /// 清空
            realDropdown2.value = 0;
            realDropdown2.RefreshShownValue();
            realDropdown2.options.Clear();
            /// 赋值
            Dropdown.OptionData tempDDTemp = new Dropdown.OptionData();
            tempDDTemp.text = "请选择";
            realDropdown2.options.Add(tempDDTemp);
            for (int i = 0; i < Singleton<ExchangeInfoMgr>.Instance.cityList.Count; i++)
            {
                tempDDTemp = new Dropdown.OptionData();
                tempDDTemp.text = Singleton<ExchangeInfoMgr>.Instance.cityList[i].name;
                realDropdown2.options.Add(tempDDTemp);
            }

            // A new city list invalidates any county, so the county dropdown is rebuilt from a
            // cleared list and its fields are reset.
            Singleton<ExchangeInfoMgr>.Instance.countyList.Clear();
            UpdateCountyDropdownData();
            countyName = "";
            countyId = 0;
        }

        /// <summary>
        /// dropdown刷新县
        /// </summary>
        protected void UpdateCountyDropdownData()
        {
            // Same reset as for cities: when the previous value was not 0, setting value to 0
            // fires CountyValueChanged(0), which clears the town level.
            QDebug.Log("UpdateCountyDropdownData--->in");
            /// 清空
            realDropdown3.value = 0;
            realDropdown3.RefreshShownValue();
            realDropdown3.options.Clear();
            /// 赋值
            Dropdown.OptionData tempDDTemp = new Dropdown.OptionData();
            tempDDTemp.text = "请选择";
            realDropdown3.options.Add(tempDDTemp);
            for (int i = 0; i < Singleton<ExchangeInfoMgr>.Instance.countyList.Count; i++)
            {
                tempDDTemp = new Dropdown.OptionData();
                tempDDTemp.text = Singleton<ExchangeInfoMgr>.Instance.countyList[i].name;
                realDropdown3.options.Add(tempDDTemp);
            }
        }

        /// <summary>
        /// dropdown刷新镇
        /// </summary>
        protected void UpdateTownDropdownData()
        {
            QDebug.Log("UpdateTownDropdownData--->in");
            // The dropdown is only ever shown here. It is hidden again by the province, city and
            // county reset branches and by TownValueChanged when townList is empty.
            if (Singleton<ExchangeInfoMgr>.Instance.townList.Count > 0)
            {
                realDropdownGO4.gameObject.SetActive(true);
            }
            /// 清空
            realDropdown4.value = 0;
            realDropdown4.RefreshShownValue();
            realDropdown4.options.Clear();
            /// 赋值
            Dropdown.OptionData tempDDTemp = new Dropdown.OptionData();
            tempDDTemp.text = "请选择";
            realDropdown4.options.Add(tempDDTemp);
            // The options are the placeholder plus townList in order, matching the index - 1
            // lookup in TownValueChanged.
            for (int i = 0; i < Singleton<ExchangeInfoMgr>.Instance.townList.Count; i++)
            {
                tempDDTemp = new Dropdown.OptionData();
                tempDDTemp.text = Singleton<ExchangeInfoMgr>.Instance.townList[i].name;
                realDropdown4.options.Add(tempDDTemp);
            }
        }

    }
}
