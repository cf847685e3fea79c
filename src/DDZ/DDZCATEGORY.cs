/*
 * Log category codes. Error and Net are aliases that share values with ERROR and NETWORK.
 */
namespace DDZ
{
    public enum CATEGORY
    {
        INFO = 1,// category
        NETWORK = 2,
        SCENE = 3,
        /// <summary>
        /// 1 &lt;&lt; 10 is 1024, well away from the small numbers used by the other categories.
        /// </summary>
        ERROR = 1 << 10,
        Error = ERROR,
        Net = NETWORK,
        NONE = 0,
        DEFAULT = 4,
        DDZ = 5,
        GUIDE = 6,
        IO = 7,
        LOGIC = 8,
        LogicOne = 9,
        MAIN = 10,
        UI = 11,
        UI_AUDIO = 12,
    }
}
