// Stand-in for QFramework's QMsg: a message a panel may process.
namespace QFramework
{
    public class QMsg
    {
    }
}
