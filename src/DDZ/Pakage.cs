/*
 * Declares the data for the tactical arena's observer ranking: a list of ranked rows, each with
 * the player's rank, id, avatar, name, team name and score.
 */
using System.Collections.Generic;

namespace DDZ
{
    #region 对战接口

    /// <summary>
    /// 战术竞技场OB排行榜信息
    /// </summary>
    public class DDZArenaOBRankInfo
    {
        public List<DDZArenaOBRankItem> rankList { set; get; }
    }

    /// <summary>
    ///  战术竞技场OB排行榜信息项
    /// </summary>
    public class DDZArenaOBRankItem
    {
        /// <summary>
        /// rank is sent with each row, so display order can follow it directly.
        /// </summary>
        public int rank { set; get; }
        public int userId { set; get; }
        public string avatar { set; get; }
        public string name { set; get; }
        public string teamName { set; get; }
        public int score { set; get; }
    }
    #endregion
}
