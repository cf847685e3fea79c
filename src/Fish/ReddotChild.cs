using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 子节点红点不依赖服务器
    /// </summary>
    public class ReddotChild : MonoBehaviour
    {
        
    }
}
