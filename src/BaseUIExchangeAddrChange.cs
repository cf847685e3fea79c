/*
 * Holds the address-confirmation window's close, cancel and confirm buttons and its product, name,
 * phone and address labels. It resolves them by fixed child paths when the window's initView runs.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ;
using DDZ.UI;

public class BaseUIExchangeAddrChange : UIAniBaseView
{
    public UISoundButton m_btn_close;
    public Text m_productName;
    public Text m_userName;
    public Text m_phoneNum;
    public Text m_address;
    public UISoundButton m_cancelBtn;
    public UISoundButton m_confirmBtn;
    public override void initView()
    {
        base.initView();
        InitUi();
    }
    /// <summary>
    /// Each Find path must match the prefab hierarchy; a missing child makes Find return null and
    /// the GetComponent call throw.
    /// </summary>
    public void InitUi()
    {
        m_btn_close = transform.Find("ContentRoot/bg/UIWindowMiddleBg/bg/btn_close").GetComponent<UISoundButton>();
        m_productName = transform.Find("ContentRoot/productName").GetComponent<Text>();
        m_userName = transform.Find("ContentRoot/userName").GetComponent<Text>();
        m_phoneNum = transform.Find("ContentRoot/phoneNum").GetComponent<Text>();
        m_address = transform.Find("ContentRoot/address").GetComponent<Text>();
        m_cancelBtn = transform.Find("ContentRoot/CancelBtn").GetComponent<UISoundButton>();
        m_confirmBtn = transform.Find("ContentRoot/ConfirmBtn").GetComponent<UISoundButton>();
    }
}
