/*
 * Purchase reply holding the new unlockState, productId and price as strings, and the granted
 * items as DoushenPopupsInfo entries.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DoushenBuyProductPackage : BaseNetReadPackage
    {
        public DoushenBuyProductPackageResult result { get; set; }
    }

    public class DoushenBuyProductPackageResult
    {
        public int unlockState { get; set; }
        public string productId { get; set; }

        public string price { get; set; }
        public List<DoushenPopupsInfo> rewards;
    }
}
