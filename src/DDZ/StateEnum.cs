/*
 * Progress states: not finished, finished, and received.
 */
namespace DDZ
{
    public enum StateEnum
    {
        DisFinish = 0,
        Finish = 1,
        Receieved = 2,
    }
}
