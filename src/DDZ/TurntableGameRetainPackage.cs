/*
 * Holds five display strings; unlike the other packages, it does not derive from
 * BaseNetReadPackage.
 */
namespace DDZ
{
    public class TurntableGameRetainPackage
    {
        public string btnLeaveText { get; set; }
        public string btnPlayText { get; set; }
        public string leaveText { get; set; }
        public string leaveTextMulti { get; set; }
        public string totalNumText { get; set; }//转一次消耗
    }
}
