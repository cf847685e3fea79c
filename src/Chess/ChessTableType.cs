using UnityEngine;

namespace Chess { 
    /// <summary>
    /// Noraml is 0, so a default-initialised field reads as Noraml.
    /// </summary>
    public enum ChessTableType
    {
        /// <summary>
        /// 普通对局，包括休闲，娱乐，斗地主，比赛
        /// </summary>
        Noraml,

        /// <summary>
        /// 云战场
        /// </summary>
        Evaluation,
    }
}
