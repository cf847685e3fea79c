/*
 * Empty subclass, so it behaves exactly like DDZCanjuMatchFinish4.
 */
namespace DDZ.UI
{
    public class DDZCanjuMatchFinish4OB : DDZCanjuMatchFinish4
    {
    }
}
