using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 添加该脚本指定为游戏功能的特效显示位置，随分辨率改变而改变特效位置
    /// </summary>
    public class GameEffectPositionNode : MonoBehaviour
    {
    }
}
