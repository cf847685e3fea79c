/*
 * Confirmation window for exchanging a store product for a physical item. Each time it is enabled,
 * it shows the product name and the saved shipping address taken from ExshopProductInfoMgr and
 * QuickExchangeAddrMgr. Confirm sends the exchange request with that address. The change-address
 * button closes this window and opens the detailed address window for the same product. initView
 * must have found the widgets before OnEnable writes to them.
 */
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIQuickExchangeView : UIAniBaseView
    {
        private ShippingAddressRecord addressRecord;
        private ExchangeItemVo vo;
        
        private Button _closeBtn;
        private Button _confirmBtn;
        private Button _changeAddrBtn;
        
        private Text _productNameTxt;
        private Text _userNameTxt;
        private Text _userAddrTxt;
        private Text _phoneNumTxt;

        public override void initView()
        {
            base.initView();
            
            _closeBtn = transform.Find("ContentRoot/bg/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            _confirmBtn = transform.Find("ContentRoot/confirmBtn").GetComponent<Button>();
            _changeAddrBtn = transform.Find("ContentRoot/changeAddrBtn").GetComponent<Button>();
            _productNameTxt = transform.Find("ContentRoot/content/productName/Txt").GetComponent<Text>();
            _userNameTxt = transform.Find("ContentRoot/content/userName/Txt").GetComponent<Text>();
            _userAddrTxt = transform.Find("ContentRoot/content/userAddr/Txt").GetComponent<Text>();
            _phoneNumTxt = transform.Find("ContentRoot/content/phoneNum/Txt").GetComponent<Text>();
            
            _closeBtn.onClick.AddListener(delegate
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIQuickExchangeView>();
            });
            
            _confirmBtn.onClick.AddListener(delegate
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                SendConfirmQuickExchangeMsg();
            });
            
            _changeAddrBtn.onClick.AddListener(delegate
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIQuickExchangeView>();
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                
                // exchangeId is a string that is parsed to int here; a non-numeric id throws
                // FormatException.
                Singleton<ExchangeInfoMgr>.Instance.ShowDetailAddressExchangeWindowFromStore(int.Parse(vo.exchangeId), vo.displayName);
            });
        }

        private void SendConfirmQuickExchangeMsg()
        {
            // The region codes are stored as strings and parsed to int, so any non-numeric code
            // throws FormatException before the request is sent.
            MonoSingleton<ExchangeStoreMgr>.Instance.SendReqToExchangeRealItems(
                vo.exchangeId,
                addressRecord.phoneNumber.ToString(),
                addressRecord.uName,
                int.Parse(addressRecord.uProvince),
                int.Parse(addressRecord.uCity),
                int.Parse(addressRecord.uDistrict),
                int.Parse(addressRecord.uTown),
                addressRecord.uProvinceName,
                addressRecord.uCityName,
                addressRecord.uDistrictName,
                addressRecord.uTownName,
                addressRecord.uAddres,
                1);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // Both records are read again on every enable, so reopening the window shows the
            // current address and product.
            addressRecord = Singleton<QuickExchangeAddrMgr>.Instance.addressRecord;
            vo = Singleton<ExshopProductInfoMgr>.Instance.data;
            
            _productNameTxt.text = vo.displayName;
            _userNameTxt.text = addressRecord.uName;
            // Joins the province, city, district and town names with no separator; the street
            // detail uAddres is not shown here but is sent on confirm.
            _userAddrTxt.text = $"{addressRecord.uProvinceName}{addressRecord.uCityName}{addressRecord.uDistrictName}{addressRecord.uTownName}";
            _phoneNumTxt.text = addressRecord.phoneNumber;
        }
    }
}
