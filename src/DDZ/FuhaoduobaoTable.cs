/*
 * Declares six package classes for the Fuhaoduobao feature. Each one derives from
 * BaseNetReadPackage and exposes one result property whose type is declared outside these files.
 * None of them adds logic, so each message's shape is fixed entirely by its result type.
 */
using DDZ.UI;

namespace DDZ
{
    public class FuhaoduobaoTablePackage : BaseNetReadPackage
    {
        public FuhaoduobaoReward result { get; set; }

    }

    public class FuhaoduobaoRefreshTaskPackage : BaseNetReadPackage
    {
        public FuhaoduobaoRefreshTaskReward result { get; set; }
    }


    /// <summary>
    /// Unlike its neighbours, this class has no Fuhaoduobao prefix, but its result is
    /// FuhaoduobaoRefreshTasklist, so search by the result type to find it.
    /// </summary>
    public class RefreshTaskListPackage : BaseNetReadPackage
    {
        public FuhaoduobaoRefreshTasklist result { get; set; }
    }

    public class TurntableRewardPackage : BaseNetReadPackage
    {
        public FuhaoduobaoTurntableReward result { get; set; }
    }

    public class FuhaoduobaoVideoTaskRewardPackage : BaseNetReadPackage
    {
        public FuhaoduobaoVideoTaskReward result { get; set; }
    }

    /// <summary>
    /// The class name is spelled FuhaouoaboTicketRewardPackage as it stands, while its result type
    /// is FuhaoduobaoTicketRewardInfo.
    /// </summary>
    public class FuhaouoaboTicketRewardPackage : BaseNetReadPackage
    {
        public FuhaoduobaoTicketRewardInfo result { get; set; }
    }
}
