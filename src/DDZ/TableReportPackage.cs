/*
 * A BaseNetReadPackage whose result is typed as TableReportInfo, with nothing else added.
 */
using DDZ.UI;

namespace DDZ
{
	public class TableReportPackage : BaseNetReadPackage
    {
        public TableReportInfo result { get; set; }
    }
}
