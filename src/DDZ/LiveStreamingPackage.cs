/*
 * Declares no members beyond those inherited from BaseNetReadPackage.
 */
namespace DDZ
{
    public class LiveStreamingPackage : BaseNetReadPackage
    {
    }
}
