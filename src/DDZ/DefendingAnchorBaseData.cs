/*
 * Holds the client-side data for one defending-anchor mode: the room and anchor ids, rank lists
 * keyed by rank type and round results keyed by an int, each with matching UI view data. It keeps
 * the latest server result for each action, such as sign-in, challenge, revive, match, attack and
 * donation, plus the donation text lists and a send-time entry for each rank type.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class DefendingAnchorBaseData
    {
        public int roomId;  //当前挂件所在房间（默认为大厅）
        public int anchorId;

        //排行榜type, 排行榜前top信息
        public Dictionary<DefendingAnchorRankType, List<DefendingAnchorRankInfo>> _defendingAnchorRankDict = new Dictionary<DefendingAnchorRankType, List<DefendingAnchorRankInfo>>(RankComparer);
        public Dictionary<DefendingAnchorRankType, List<DefendingAnchorRankIemViewData>> _defendingAnchorRankUIdataDict = new Dictionary<DefendingAnchorRankType, List<DefendingAnchorRankIemViewData>>(RankComparer);

        /// <summary>
        /// Round results and their view data use separate dictionaries with the same int keys.
        /// </summary>
        public Dictionary<int, List<DefendingAnchorRoundResultItem>> _defendingAnchorRoundDict = new Dictionary<int, List<DefendingAnchorRoundResultItem>>();
        public Dictionary<int, List<DefendingAnchorRankIemViewData>> _defendingAnchorRoundUIdataDict = new Dictionary<int, List<DefendingAnchorRankIemViewData>>();


        //各种模式下上一次活动信息
        public DefendingAnchorInfoResult _defendingAnchorInfo;

        //报名信息
        public DefendingAnchorSignInResult _defendingAnchorSignInInfo;

        //取消报名信息
        public DefendingAnchorSignOutResult _defendingAnchorSignOutInfo;

        //挑战信息
        public DefendingAnchorChallengeResult _defendingAnchorChallengeInfo;

        //复活信息
        public DefendingAnchorReviveResult _defendingAnchorReviveInfo;
        //七星复活信息
        public DefendingAnchorSevenStarReviveResult _defendingAnchorSevenStarReviveInfo;

        //发牌信息
        public DefendingAnchorRoundStartResult _defendingAnchorRoundStartInfo;

        //搜索結果
        public DefendingAnchorSearchResult _DefendingAnchorSearchResult;

        //選抽卡
        public DefendingAnchorPickResult _DefendingAnchorPickResult;

        //下一關with戰敗
        public DefendingAnchorSelectOrNotResult _DefendingAnchorSelectOrNotResult;

        //匹配结果
        public DefendingAnchorMatchResult _matchResult;
        public const float MinCd = 60;

        //被攻击信息
        public DefendingAnchorAttackResult _attackResult;

        //防守比赛间捐赠
        public DefendingAnchorDonateInfoResult _donateInfo;
        public List<string> _donateShowList = new List<string>();
        public List<string> _donateShowList2 = new List<string>();
        private static DefendingAnchorRankTypeEnumComparer RankComparer = new DefendingAnchorRankTypeEnumComparer();

        /// <summary>
        /// Stores one time value per rank type, using the same comparer as the rank dictionaries.
        /// </summary>
        public Dictionary<DefendingAnchorRankType, float> SendCdTime = new Dictionary<DefendingAnchorRankType, float>(RankComparer);
    }
}
