using UnityEngine;
using QFramework;

namespace DDZ
{
    /// <summary>
    /// 饭贝模式
    /// </summary>
    public class UIFanbeiRewardMgr : Singleton<UIFanbeiRewardMgr>
    {
        
    }
}
