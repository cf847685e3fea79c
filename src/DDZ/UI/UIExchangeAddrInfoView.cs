/*
 * Shows a read-only summary of one exchange order's product and shipping details. Each time the
 * view is enabled it reads the current ExchangeAddrInfoMgr.exData and fills four text fields. The
 * close button plays a sound and closes the window through DDZUIMgr.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DDZ.UI
{
    public class UIExchangeAddrInfoView:UIAniBaseView
    {
        private Button closeBtn;
        private Text productNameTxt;
        private Text userNameTxt;
        private Text phoneNumTxt;
        private Text addressTxt;
        
        private ExshopRList data;
        public override void initView()
        {
            base.initView();
            closeBtn = this.transform.Find("ContentRoot/bg/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            closeBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExchangeAddrInfoView>();
            });
            // The text fields are looked up once here, and OnEnable relies on them already being
            // set.
            productNameTxt = this.transform.Find("ContentRoot/productName/Text").GetComponent<Text>();
            userNameTxt = this.transform.Find("ContentRoot/userName/Text").GetComponent<Text>();
            phoneNumTxt = this.transform.Find("ContentRoot/phoneNum/Text").GetComponent<Text>();
            addressTxt = this.transform.Find("ContentRoot/address/Text").GetComponent<Text>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Read on every enable, so reopening the window shows whatever exData holds at that
            // moment rather than the order shown first.
            data = MonoSingleton<ExchangeAddrInfoMgr>.Instance.exData;
            productNameTxt.text = data.displayName;
            // With no shipping address only the product name is filled in; the other fields are
            // cleared.
            if (data.shippingAddress == null)
            {
                userNameTxt.text = string.Empty;
                phoneNumTxt.text = string.Empty;
                addressTxt.text = string.Empty;
                return;
            }
            userNameTxt.text = data.shippingAddress.uName;
            phoneNumTxt.text = data.shippingAddress.phoneNumber;
            // The address parts are joined with no separator, in the order province, city,
            // district, street.
            addressTxt.text = $"{data.shippingAddress.uProvinceName}{data.shippingAddress.uCityName}{data.shippingAddress.uDistrictName}{data.shippingAddress.uAddres}";
        }
    }
}
