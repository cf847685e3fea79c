using UnityEngine;

namespace Core
{
    public enum UIContentAnimationType
    {
        LeftRight,//左右  包含 N 
        UpDown,//上下  包含 N
        Popup,// 包含 N

        Fade,//从0变成1      与透明有关的
        Left,//负平移增加
        Right,//正平移增加
        Up,//y轴变大
        Down,//y轴缩小
        /// <summary>
        /// None is declared last, so it is 8; the default value is LeftRight.
        /// </summary>
        None,

    }
}
