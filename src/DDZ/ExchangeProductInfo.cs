/*
 * Serializable holder in which ExchangeProductInfo nests one ExchangeProductAppInfo in dParam.
 */
using System;

namespace DDZ
{
    [Serializable]
    public class ExchangeProductInfo
    {
        public ExchangeProductAppInfo dParam;
    }

    [Serializable]
    public class ExchangeProductAppInfo
    {
        public string buyType;
        /// <summary>
        /// Defaults to the string "1", so an unset count still reads as one.
        /// </summary>
        public string count = "1";
        public string id;
        public string name;
        public string price;
        public string appInfo;

        public bool isAuto;
    }
}
