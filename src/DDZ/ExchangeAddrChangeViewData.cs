/*
 * View data for editing an exchange delivery address. It holds an item id, the contact name and
 * phone, a four-level region given both as ids and as names, and the street address.
 */
using DDZ.UI;

namespace DDZ
{
    public class ExchangeAddrChangeViewData : UIBaseViewData
    {
        public long itemId;
        public string phoneNumber;
        public string userName;
        public int provinceId;
        public int cityId;
        public int countyId;
        public int townId;
        public string provinceName;
        public string cityName;
        public string countyName;
        public string townName;
        public string address;
		
        /// <summary>
        /// Sets ids to zero and strings to empty, so a reused instance starts as a blank form.
        /// </summary>
        public override void ClearData()
        {
            itemId = 0L;
            phoneNumber = "";
            userName = "";
            provinceId = 0;
            cityId = 0;
            countyId = 0;
            townId = 0;
            provinceName = "";
            cityName = "";
            countyName = "";
            townName = "";
            address = "";
        }
    }
}
