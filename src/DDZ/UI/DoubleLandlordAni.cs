/*
 * Animation states numbered 0 to 4, with Trigger as the default value.
 */
namespace DDZ.UI
{

    public enum DoubleLandlordAni
    {
        Trigger = 0,
        Reach = 1,
        NotReach = 2,
        NotReach_Common = 3,
        JieSuan = 4
    }

}
