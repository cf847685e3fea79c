/*
 * Table states for dark-card handling; the value 4 is skipped.
 */
using DDZ;
using UnityEngine;

namespace DDZ
{
    public enum DarkCardTableState
    {
        // 开始等待
        S_START = 1,
        // 底牌选择
        S_SELECT = 2,
        // 底牌发送
        S_SEND = 3,
        // 底牌未选择
        S_NOT_SELECT = 5
    }
}
