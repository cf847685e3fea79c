/*
 * Defines the shapes of the two charge-character replies that ChargeCharacterGiftMgr reads. The
 * info result holds charge progress, a product list, a discount product and a role reward, and the
 * reward result holds the granted items. Each result sits as result inside a BaseNetReadPackage
 * subclass, which the manager reaches by casting the message's registerObj.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DDZ.UI {
    public class ChargeCharacterRewardItem {
        public string itemId    { get; set; }
        public long   count     { get; set; }
        public int    levelType { get; set; }
    }

    public class clientParams {
        public string originalPrice { get; set; }
    }

    public class ChargeCharacterProductItem {
        public string                        productId           { get; set; }
        public string                        name                { get; set; }
        public string                        buyType             { get; set; }
        public int                           price               { get; set; }
        public int                           buyLimit            { get; set; }
        public int                           remain              { get; set; }
        public List<ChargeCharacterRewardItem> items { get; set; }

        public clientParams clientParams { get; set; }
    }

    /// <summary>
    /// isOk picks the manager's path: when false, only errMsg is shown as a tip; when true, the
    /// whole object is stored and periodId selects which window opens.
    /// </summary>
    public class DualDanChargeCharacterInfoResult {
        public bool   isOk   { get; set; }
        public string errMsg { get; set; }

        public string periodId { get; set; }

        public int chargeTarget { get; set; }
        public int chargeCount  { get; set; }

        public int roleReceived { get; set; }

        /// <summary>
        /// leftTime and vipRewardK have private setters, so other code can read them but not assign
        /// them.
        /// </summary>
        public long leftTime { get;private set; }

        public List<int> vipRewardK { get;private set; }
        
        public List<ChargeCharacterProductItem> productList { get; set; }

        public ChargeCharacterProductItem discountProduct { get; set; }

        public ChargeCharacterRewardItem role { get; set; }
    }

    public class DualDanChargeCharacterInfoPackage : BaseNetReadPackage {
        public DualDanChargeCharacterInfoResult result { get; set; }
    }

    /// <summary>
    /// The manager turns rewards into popup entries using only itemId and count; levelType is not
    /// read there.
    /// </summary>
    public class DualDanChargeCharacterRewardResult {
        public bool                              isOk    { get; set; }
        public string                            errMsg  { get; set; }
        public List<ChargeCharacterRewardItem> rewards { get; set; }
    }

    public class DualDanChargeCharacterRewardPackage : BaseNetReadPackage {
        public DualDanChargeCharacterRewardResult result { get; set; }
    }
}
