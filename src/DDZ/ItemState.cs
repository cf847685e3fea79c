/*
 * Item progress states numbered 1 to 5; there is no value 0.
 */
namespace DDZ
{
    public enum ItemState
    {
        doing = 1,
        receive = 2,
        finish = 3,
        unfinish = 4,
        unlock = 5
    }
}
