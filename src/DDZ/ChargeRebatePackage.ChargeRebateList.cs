/*
 * Declares the response wrappers for two features. Each class derives from BaseNetReadPackage and
 * exposes one result property that holds the payload of one server reply. The first wrapper covers
 * the table-entry request, whose payload is a flat record of ints and strings. The rest cover the
 * charge rebate replies: the rebate list, the state check, the gift's remaining time, the popup
 * list and the gift info.
 */
namespace DDZ
{
    #region 进入界面请求

    public class ChangeTablePackage : BaseNetReadPackage
    {
        public ChangeTableInfo result { get; set; }
    }

    public class ChangeTableInfo
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }
        public int useNewQixingUI { get; set; }
    }
    #endregion

    #region 充值返利
    /// <summary>
    /// 充值返利列表
    /// </summary>
    public class ChargeRebateListPackage : BaseNetReadPackage
    {
        public ChargeRebateDetailWindData result { get; set; }
    }

    public class ChargeRebateCheckStatePackage : BaseNetReadPackage
    {
        public CheckStatePackage result { get; set; }
    }

    /// <summary>
    /// 礼包剩余时长
    /// </summary>
    public class ChargeRebateGiftLeftTimePackage : BaseNetReadPackage
    {
        public GiftLeftTimePackage result { get; set; }
    }

    /// <summary>
    /// 弹窗信息
    /// </summary>
    public class ChargeRebatePopwndListPackage : BaseNetReadPackage
    {
        public PopwndListPackage result { get; set; }
    }

    /// <summary>
    /// 礼包信息
    /// </summary>
    public class ChargeRebateGetGiftInfoPackage : BaseNetReadPackage
    {
        public GetGiftInfoPackage result { get; set; }
    }
    #endregion
}
