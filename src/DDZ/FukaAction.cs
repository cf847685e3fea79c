/*
 * Fuka panel open actions; the only value is Normal, 0.
 */
namespace DDZ
{
    public enum FukaAction
    {
        Normal = 0, //正常打开福卡面板
    }
}
