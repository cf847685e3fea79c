using DDZ.UI;
using QFramework;
using Newtonsoft.Json;

namespace DDZ
{
    /// <summary>
    /// 饭匠每日任务管理器
    /// </summary>
    public class FanjiangMgr : Singleton<FanjiangMgr>
    {
    }
}
