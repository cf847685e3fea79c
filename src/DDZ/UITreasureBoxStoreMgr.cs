/*
 * Describes the treasure-box store messages. There is a request carrying one treasureBox string
 * and a store reply listing products plus a free gift pack. There is also a free-gift claim reply
 * with a state, an error text and rewards. Product prices arrive as strings and must be parsed
 * before they are compared or used in arithmetic.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
public class TreasureBoxStoreBasePackage : BaseNetReadPackage
{
    public TreasureBoxStoreBasePackageResult result { get; set; }
}

/// <summary>
/// 牌桌内支出 
/// </summary>
public class TreasureBoxStoreActionVo : BaseSendActionVo
{
    /// <summary>
    /// The only request field.
    /// </summary>
    public string treasureBox;
}

public class TreasureBoxStoreBasePackageResult
{
    /// <summary>
    /// Products on sale, each with its reward items and clientParams for display.
    /// </summary>
    public List<TreasureBoxStoreProductInfo> storeList { get; set; }

    public TreasureBoxStorFreeGiftPack freeGiftPack { get; set; }
}

public class TreasureBoxStoreProductInfo
{
    public string id { get; set; }
    public string name { get; set; }
    public string desc { get; set; }
    public string pic { get; set; }
    public List<TreasureBoxStorRewardItem> items { get; set; }
    public string buy_type { get; set; }
    /// <summary>
    /// Arrives as a string, so it must be parsed before it is compared or used in arithmetic, as
    /// must originalPrice.
    /// </summary>
    public string price_diamond { get; set; }
    public ClientParamsTreasureBoxStore clientParams { get; set; }
}

public class TreasureBoxStorRewardItem
{
    public string itemId { get; set; }
    public int count { get; set; }
    public string pic { get; set; }
    public string desc { get; set; }
}

public class TreasureBoxStorFreeGiftPack
{
    public string pic { get; set; }
    public string name { get; set; }
    public string desc { get; set; }
    /// <summary>
    /// exist and available are separate flags, so a pack can be present without being claimable.
    /// </summary>
    public bool exist { get; set; }
    public bool available { get; set; }
    public List<TreasureBoxStorRewardItem> items { get; set; }
}

public class TreasureBoxStoreGetFreeGiftPackage : BaseNetReadPackage
{
    public TreasureBoxStoreGetFreeGiftPackageResult result { get; set; }
}

public class TreasureBoxStoreGetFreeGiftPackageResult
{
    /// <summary>
    /// Claim outcome; failure text is carried in errMsg here rather than in a msg or tips field as
    /// in the other replies.
    /// </summary>
    public int state { get; set; }
    public string errMsg { get; set; }
    public List<TreasureBoxStorRewardItem> rewards { get; set; }
}

public class ClientParamsTreasureBoxStore
{
    public string originalPrice { get; set; }
    public string tips { get; set; }
    /// <summary>
    /// A numeric rank sent alongside the display text for a product.
    /// </summary>
    public int rank { get; set; }
}
}
