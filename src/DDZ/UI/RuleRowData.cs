/*
 * Plain field holder for one rule row: one int and four strings.
 */
namespace DDZ.UI
{
	public class RuleRowData
	{
		public int title;
		public string medal;
		public string grade;
		public string winNeed;
		public string titleProtect;
	}
}
