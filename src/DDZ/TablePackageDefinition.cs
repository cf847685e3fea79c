/*
 * Declares the table protocol replies. Each is a BaseNetReadPackage subclass whose result member
 * binds the payload to a type nested under Table. Some payload types serve several replies, and
 * two packages carry no result at all.
 */
namespace DDZ
{
    // 牌桌协议
    public class TableInfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Declared as a property, while most siblings use a public field. Newtonsoft.Json binds
        /// both by name, so the reply reads the same either way.
        /// </summary>
        public Table.TableInfo result { get; set; }
    }

    public class TableSitPackage : BaseNetReadPackage
    {
        public Table.XLSitInfo result;
    }

    public class TableChipsPackage : BaseNetReadPackage
    {
        public Table.XLChipsInfo result;
    }

    public class TablePlayOverPackage : BaseNetReadPackage
    {
        public Table.XLPlayOverInfo result;
    }

    /// <summary>
    /// Has no result member, so only what BaseNetReadPackage declares is read, and any result key
    /// in the JSON is skipped.
    /// </summary>
    public class TablePlayStartPackage : BaseNetReadPackage
    {
    }

    /// <summary>
    /// Also has no result member, so it reads only the base package's members.
    /// </summary>
    public class TableReviveCheckPackage : BaseNetReadPackage
    {
    }

    public class TableCallRoundFlowGoFastChipPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Shares Table.XLRoundFlowInfo with TableCallRoundFlowPackage and
        /// TableCallRoundFlowZhuLuPackage, so a change to that type alters all three replies.
        /// </summary>
        public Table.XLRoundFlowInfo result;
    }

    public class TableCallRoundFlowPackage : BaseNetReadPackage
    {
        public Table.XLRoundFlowInfo result;
    }

    public class TableCallUpdateScorePackage : BaseNetReadPackage
    {
        public Table.TableScoreInfo result;
    }

    public class TableCallRoundFlowZhuLuPackage : BaseNetReadPackage
    {
        public Table.XLRoundFlowInfo result;
    }

    public class TableCallRoundFlowDetailPackage : BaseNetReadPackage
    {
        public Table.XLRoundFlowDetailInfo result;
    }

    public class TableCallRoundFlowAllDetailPackage : BaseNetReadPackage
    {
        public Table.XLRoundFlowAllDetailInfo result;
    }

    public class TableCallBankruptPackage : BaseNetReadPackage
    {
        public Table.XLBankruptInfo result;
    }

    public class TableCallBankruptProcessPackage : BaseNetReadPackage
    {
        public Table.XLBankruptProcessInfo result;
    }

    public class TableCallBankruptResetTimePackage : BaseNetReadPackage
    {
        public Table.XLBankruptResetTimeInfo result;
    }

    public class TableCallGoldBellPackage : BaseNetReadPackage
    {
        public Table.XLUseGoldBellInfo result;
    }

    public class TableCallMoQualeTraPackage : BaseNetReadPackage
    {
        public Table.XLMoQualeTraInfo result;
    }

    public class TableCallObMagicPackage : BaseNetReadPackage
    {
        public Table.XLDefendObMagicInfo result;
    }

    public class TableCallAutoNianpaiPackage : BaseNetReadPackage
    {
        public Table.AutoNianpaiInfo result;
    }

    public class TableCallKaiPaiPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Declared as a property, like TableInfoPackage.result, but it binds the same way as the
        /// field-based siblings.
        /// </summary>
        public Table.XLKaiPaiInfo result { get; set; }
    }

    public class TableCallAskExchangePackage : BaseNetReadPackage
    {
        public Table.XLAskExchangeInfo result;
    }
}
