/*
 * Task progress expressed as count against totalCount.
 */
namespace DDZ
{
    public class TalnotiaZBControlTaskInfo
    {
        public int count { get; set; }
        public int totalCount { get; set; }
    }
}
