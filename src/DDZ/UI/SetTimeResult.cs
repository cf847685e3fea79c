/*
 * Data holder with a single integer result property.
 */
namespace DDZ.UI
{
	public class SetTimeResult
	{
		public int result { get; set; }
	}
}
