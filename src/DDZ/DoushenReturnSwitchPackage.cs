/*
 * Reply shapes for the activity switch request: the package wraps one result with an ok flag,
 * error text, and int flags where 1 means on or shown.
 */
namespace DDZ
{
    // 兜神回归(常驻钉子) 活动开关
    public class DoushenReturnSwitchPackage : BaseNetReadPackage
    {
        // 结果
        public DoushenReturnSwitchResult result;
    }

    public class DoushenReturnSwitchResult
    {
        // 结果
        public bool isOk { get; set; }

        // 错误详情
        public string errMsg { get; set; }

        // 活动是否开启 0 没开启；1 开启
        public int active { get; set; }

        // "是否显示redpoint（1表示显示，0表示不显示）"
        public int redPoint { get; set; }

        // 是否new标记（1标记，0不标记）
        public int isNew { get; set; }
    }
}
