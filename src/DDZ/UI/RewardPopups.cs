using DDZ;
using UnityEngine;

namespace DDZ.UI
{
    public delegate void RewardPopupsCallback();
    /// <summary>
    /// No member has a set value, so each takes its position as its number; adding a member
    /// anywhere but the end renumbers the ones after it.
    /// </summary>
    public enum RewardPopupsType
    {
        NORMAL,
        NORMAL_WITH_TIPS,    //Tips类型在NORMAL类型上多了超过就显示出来
        ACHIEVEMENT,    //剩下5个底盒子越做越大，给玩家形成期待目标感，当存满后，点击宝箱进入开盒奖励奖励加倍页面
        TITLE,          //获得了称号
        MATCH,          //比赛
        SEGMENT,        //段位
        NORMALAD,       //广告
        LEADTOADS,     //弹出广告中奖奖励的奖励（只是弹出不会播放音效等功能）
        EXTEND_REWARD,  //奖励没有触发时的会显示的东西
        YEARMONSTER,  //年兽
        LUCKYHUNT,    //幸运狩猎
        SIXIANGCONTINUOUS,//六一
        LINGZUANGOU,  //铃钻购
    }
}
