/*
 * Indexes 0 to 4 for the decoration search panels, one per decoration category.
 */
using DDZ;
using UnityEngine;

namespace DDZ
{
    public enum DecorationSearchPanel
    {
        DecorationScene = 0,    // 场景装饰(模型)
        DecorationClock = 1,    // 倒计时装饰
        DecorationBubble = 2,    // 框（气泡）
        DecorationAvatarBox = 3,    // 头像框
        DecorationMagicExpression = 4    // 上72变
    }
}
