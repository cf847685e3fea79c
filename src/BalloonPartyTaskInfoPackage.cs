/*
 * Wraps a balloon party task info reply in its result.
 */
using DDZ;
using DDZ.UI;

    public class BalloonPartyTaskInfoPackage : BaseNetReadPackage
    {
        public BalloonPartyTaskInfo result { get; set; }
    }
