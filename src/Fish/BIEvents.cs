/*
 * Holds the numeric and string ids passed as event names to BI.ReportBi. The int constants fit its
 * int overload and the string constants fit its string overload.
 */
using UnityEngine;

namespace Fish
{
public class BIEvents
{
    /// <summary>
    /// BI compares the event name against this value's text, "314314", and sends it as "af_report"
    /// together with an AppsFlyer device id.
    /// </summary>
    public const int AF_REPORT = 314314;
    
    /// <summary>
    /// 同步本地baseres与线上版本不一致资源
    /// </summary>
    public const int SYNC_FISH_DIFF = 120202;
    
    /// <summary>
    /// 设备剩余空间
    /// </summary>
    public const int SYSTEM_FREE_SPACE = 120221;

    /// <summary>
    /// 检测:设备剩余空间不足100M
    /// </summary>
    public const int SYSTEM_FREE_SPACE_LACK = 120222;

    /// <summary>
    /// 进度到达的最大一级的时间,单位:秒
    /// </summary>
    public const int CDN_DOWNLOAD_MANIFEST = 124002;

    /// <summary>
    /// 进度在达到15%,40%,55%,70%,时,上报1次
    /// </summary>
    public const int CDN_DOWNLOAD_MANIFEST_STEPS = 124003;

    /// <summary>
    /// 合并资源中的文件个数
    /// </summary>
    public const int CDN_MEGRE_FILE_COUNT = 124004;

    /// <summary>
    /// 切换语言
    /// </summary>
    public const int CHANGE_LANGUAGE = 314005;

    /// <summary>
    /// String ids are sent verbatim as the event name.
    /// </summary>
    public const string FIND_NEW_APP_SHOW = "FIND_NEW_APP_SHOW";
    
    public const string FIND_NEW_APP_UPDATE = "FIND_NEW_APP_UPDATE";
    
    public const string FIND_NEW_APP_CLOSE = "FIND_NEW_APP_CLOSE";

    public const string PLAYER_CURRENT_RES = "PLAYER_CURRENT_RES";
}
}
