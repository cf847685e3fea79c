using DDZ;
public class BankruptGiftPackage : BaseNetReadPackage
{
    public BankruptGiftResult result { get; set; }
}

public class BankruptGiftResult
{
    /**
    "action" : "sendBankruptGift",
    "haveStartupFund" : false,
    "bankruptWindow" : true	 //是否需要弹窗，true 弹脱离低保 false 不弹
     */
    public string action { get; set; }
    public int userId { get; set; }
    public bool haveStartupFund { get; set; }
    /// <summary>
    /// True means the low-income relief popup should be shown; false means no popup.
    /// </summary>
    public bool bankruptWindow { get; set; }
}
