/*
 * Confirms a real-item exchange against the delivery details kept in PlayerPrefs. initView lets
 * the base class find the widgets, then wires the buttons. OnEnable calls RefreshView to show the
 * product name, recipient, phone and joined address. Cancel returns to the detailed-address window
 * for the same exchange id and name. Confirm sends the exchange request to one of two managers,
 * chosen by exchangeType, and then closes the window.
 */
using QFramework;
using UnityEngine;

public class UIExchangeAddrChange : BaseUIExchangeAddrChange
{
    public void RegisterEventHandler()
    {
    }
    public void UnRegisterEventHandler()
    {
    }
    public override void initView()
    {
        base.initView();
        RegisterBtnClickEvent();
    }
    /// <summary>
    /// Each button is cleared before its listener is added, so repeated initView calls leave a
    /// single handler per button.
    /// </summary>
    void RegisterBtnClickEvent()
    {
        m_btn_close.RemoveAllListeners();
        m_btn_close.AddListener(()=> {
            DDZ.MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<UIExchangeAddrChange>();
        }, true);
        m_cancelBtn.RemoveAllListeners();
        m_cancelBtn.AddListener(() =>
        {
            DDZ.MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<UIExchangeAddrChange>();
            DDZ.Singleton<DDZ.ExchangeInfoMgr>.Instance.ShowDetailAddressExchangeWindowFromBag(DDZ.Singleton<DDZ.ExchangeInfoMgr>.Instance.realExchangeId, 
                DDZ.Singleton<DDZ.ExchangeInfoMgr>.Instance.exchangeName);
        }, true, true);
        m_confirmBtn.RemoveAllListeners();
        m_confirmBtn.AddListener(() =>
        {
            // Type 1 goes through ExchangeInfoMgr's bag request with the numeric id; any other
            // type goes to ExchangeStoreMgr with the id as a string and a trailing 1. Both pass
            // the same eleven PlayerPrefs values.
            if(DDZ.Singleton<DDZ.ExchangeInfoMgr>.Instance.exchangeType == 1)
            {
                DDZ.Singleton<DDZ.ExchangeInfoMgr>.Instance.SendReqToExchangeItemsFromBag(DDZ.Singleton<DDZ.ExchangeInfoMgr>.Instance.realExchangeId, 
                    PlayerPrefs.GetString("exchange_phoneNumber"), PlayerPrefs.GetString("exchange_userName"), 
                    PlayerPrefs.GetInt("exchange_provinceId"), PlayerPrefs.GetInt("exchange_cityId"), 
                    PlayerPrefs.GetInt("exchange_countyId"), PlayerPrefs.GetInt("exchange_townId"), 
                    PlayerPrefs.GetString("exchange_provinceName"), PlayerPrefs.GetString("exchange_cityName"), 
                    PlayerPrefs.GetString("exchange_countyName"), PlayerPrefs.GetString("exchange_townName"), 
                    PlayerPrefs.GetString("exchange_address"));
            }
            else
            {
                DDZ.MonoSingleton<DDZ.ExchangeStoreMgr>.Instance.SendReqToExchangeRealItems(DDZ.Singleton<DDZ.ExchangeInfoMgr>.Instance.realExchangeId.ToString(), 
                    PlayerPrefs.GetString("exchange_phoneNumber"), PlayerPrefs.GetString("exchange_userName"), 
                    PlayerPrefs.GetInt("exchange_provinceId"), PlayerPrefs.GetInt("exchange_cityId"), 
                    PlayerPrefs.GetInt("exchange_countyId"), PlayerPrefs.GetInt("exchange_townId"), 
                    PlayerPrefs.GetString("exchange_provinceName"), PlayerPrefs.GetString("exchange_cityName"), 
                    PlayerPrefs.GetString("exchange_countyName"), PlayerPrefs.GetString("exchange_townName"), 
                    PlayerPrefs.GetString("exchange_address"), 1);
            }
            // The window is closed right after the send call returns, for either type.
            DDZ.MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<UIExchangeAddrChange>();
        }, true, true);
    }
   
    protected override void OnEnable()
    {
        base.OnEnable();
        RegisterEventHandler();

        RefreshView();
    }
    protected override void OnDisable()
    {
        base.OnDisable();

        UnRegisterEventHandler();
    }
    public void RefreshView()
    {
        m_productName.text = DDZ.Singleton<DDZ.ExchangeInfoMgr>.Instance.exchangeName;
        m_userName.text = PlayerPrefs.GetString("exchange_userName");
        m_phoneNum.text = PlayerPrefs.GetString("exchange_phoneNumber");
        // The five parts are joined with no separator; a key that was never saved reads as an
        // empty string, the PlayerPrefs default.
        m_address.text = string.Format("{0}{1}{2}{3}{4}", PlayerPrefs.GetString("exchange_provinceName"), 
            PlayerPrefs.GetString("exchange_cityName"), PlayerPrefs.GetString("exchange_countyName"), 
            PlayerPrefs.GetString("exchange_townName"), PlayerPrefs.GetString("exchange_address"));
    }
}
