/*
 * Five BaseNetReadPackage subclasses for NianPai, each typing its result for one reply: product,
 * product purchase, setting switch, product info and setting info. Each class adds only that
 * property and no behavior.
 */
using DDZ.UI;

namespace DDZ
{
	public class NianPaiProductPackage : BaseNetReadPackage
    {
        public NianPaiProductResult result { get; set; }
    }

	public class NianPaiProductBuyPackage : BaseNetReadPackage
    {
        public NianPaiProductBuyResult result { get; set; }
    }

	public class NianPaiSettingSwitchPackage : BaseNetReadPackage
    {
        public NianPaiSettingSwitchResult result { get; set; }
    }

	public class NianPaiProductInfoPackage : BaseNetReadPackage
    {
        public NianPaiProductInfoResult result { get; set; }
    }

	public class NianPaiSettingInfoPackage : BaseNetReadPackage
    {
        public NianPaiSettingInfoResult result { get; set; }
    }
}
