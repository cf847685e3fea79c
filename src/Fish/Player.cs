using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 用户信息
    /// </summary>
    public class Player
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        public long userId = 0;

        /// <summary>
        /// 炮台Id
        /// </summary>
        public int cannonId = 0;

        /// <summary>
        /// 炮台等级
        /// </summary>
        public int cannonLevel = 0;

        /// <summary>
        /// 当前子弹套装Id
        /// </summary>
        public int turretId = 0;

        /// <summary>
        /// 座位Id
        /// </summary>
        public int seatId = 0;

        /// <summary>
        /// 当前自动瞄准的鱼Id
        /// </summary>
        public int lockFishId = 0;
    }
}
