using DDZ;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Values run from 0 to 3 without gaps.
    /// </summary>
    public enum TipsActIdx
    {
        Hu = 0,     // 胡
        Zha = 1,    // 炸
        ZiMo = 2,// 自摸
        BaWangJiao = 3 // 霸王叫
    }
}
