/*
 * Plain data record for one boss display entry: resource id, perspective flag, offset, scale and
 * entry animation timing.
 */
using UnityEngine;

namespace Fish
{
    public class BossOnePlusOneItem
    {
        // 显示图像鱼id
        public int fishResId;
        // 是否遮挡ui摄像机
        public int isPerspective;
        public float offset;
        public float scale;
        public int hasEnterAnim;
        public float EnterAnimTime;
    }
}
