/*
 * Package and result for daily treasure hunt base data: seconds left, an end time string and help
 * text, on top of the common status fields.
 */
namespace DDZ
{
    public class DailyTreasureHuntBasePackage : BaseNetReadPackage
    {
        public DailyTreasureHuntBasePackageResult result { get; set; }
    }
    
    public class DailyTreasureHuntBasePackageResult : BaseNetReadPackageResult
    {
        public int leftSeconds { get; set; }
        public string endTime { get; set; }
        public string helpText { get; set; }
    }
}
