/*
 * Derives from BaseNetReadPackage only to give its result the RevivalCoinQixingResult type.
 */
namespace DDZ
{
	public class RevivalCoinQixingPackage : BaseNetReadPackage
	{
		public RevivalCoinQixingResult result { get; set; }
	}
}
