/*
 * liveInfoPackage, with its lowercase name, carries a LiveInfoResult as its result.
 */
namespace DDZ
{
    public class liveInfoPackage : BaseNetReadPackage
    {
        public LiveInfoResult result { get; set; }
    }
}
