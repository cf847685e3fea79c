/*
 * Logs the province, city, district and town of the given shipping address, stores the record and
 * then opens UIQuickExchangeView. The record must not be null, because the log line reads its
 * fields first.
 */
using UnityEngine;
using DDZ.UI;

namespace DDZ
{
    public class QuickExchangeAddrMgr : Singleton<QuickExchangeAddrMgr>
    {
        public ShippingAddressRecord addressRecord;

        public void ShowQuickExchangeView(ShippingAddressRecord addressRecord)
        {
            QDebug.Log("ShowQuickExchangeView ---> " + addressRecord.uProvinceName + ", " + addressRecord.uCityName + ", " + addressRecord.uDistrictName + ", " + addressRecord.uTownName);
            this.addressRecord = addressRecord;
            DDZUIMgr.Instance.OpenWindow<UIQuickExchangeView>();
        }
    }
}
