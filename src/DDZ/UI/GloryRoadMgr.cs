/*
 * Keeps client-side state for a ranked grade feature carried on the "dizhu" message channel. Init
 * registers one handler that sorts incoming packages by action name into a config result, a paged
 * rank list, a settlement result and the player's own rank entry. UI code first calls
 * SendMsgForConfig or SendMsgForRank, then reads the stored data through getters once
 * GLORY_ROAD_INIT_SUCC or GLORY_ROAD_RANK_SET_DATA fires. Most getters go through IsEnable, so
 * until a config with enabled == 1 arrives they return empty strings, zero, empty lists or null.
 * Config, rank, settlement and update packages all write into the same own entry.
 */
using QFramework;
using System.Collections.Generic;
using EvmeTia;

namespace DDZ.UI
{
    public class GloryRoadMgr : MonoSingleton<GloryRoadMgr>
    {
        /// <summary>
        /// Each action name selects a branch in MsgGloryRoadHandler, and the first two also name
        /// the requests built by SendMsgForConfig and SendMsgForRank.
        /// </summary>
        private const string CONFIG_INFO = "rich_road_v2_config";
        private const string RANK_INFO = "rich_road_v2_ranklist";
        private const string JIESUAN_INFO = "rich_road_v2_game_win";
        private const string UPDATE_INFO = "rich_road_v2_simple_info";

        private GloryRoadConfigResult _configInfoResult;
        /// <summary>
        /// Set from the pageCount of the last rank package; GloryRoadRankView stops asking for more
        /// pages once its page number reaches this value.
        /// </summary>
        public int rankPerPageCount = 0;
        private Dictionary<int, GloryRoadRankResult> _rankResultDic = new Dictionary<int, GloryRoadRankResult>();
        /// <summary>
        /// Collects entries across rank pages in arrival order and is cleared only when page 1 is
        /// requested; the rank view indexes it directly by cell data index.
        /// </summary>
        public List<GloryRoadRankInfo> ranklist = new List<GloryRoadRankInfo>();
        private GloryRoadJiesuanResult _jiesuanResult;
        /// <summary>
        /// First taken from the config's userInfo, replaced by a rank package's userRankInfo when
        /// that has a name and avatar, and patched in place with grade and score by settlement and
        /// update packages.
        /// </summary>
        private GloryRoadRankInfo _myServerInfo;

        /// <summary>
        /// Public flag reset to false here whenever a settlement package is accepted; nothing in
        /// this class sets it to true.
        /// </summary>
        public bool hadShowJiesuanWinAni = false;
        public int showRuleOrRankTag = 0;

        protected override void Init()
        {
            RegisterMsgHandler();
        }

        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", MsgGloryRoadHandler);
        }

        /// <summary>
        /// Every "dizhu" package reaches this handler, and actions other than the four constants
        /// fall through the switch untouched. If registerObj is not the expected package type, the
        /// result is null and the branch does nothing more.
        /// </summary>
        private void MsgGloryRoadHandler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case CONFIG_INFO:
                    // Assigned before the null test, so a config package without a usable result
                    // clears the stored config and IsEnable turns false.
                    _configInfoResult = (netpackage.registerObj as GloryRoadConfigPackage)?.result;
                    if (_configInfoResult != null)
                    {
                        _myServerInfo = _configInfoResult.userInfo;
                        // A server tip is shown only when one is present; the rank and settlement
                        // branches follow the same pattern.
                        if (_configInfoResult.settleInfo != null && _configInfoResult.settleInfo.tip != null)
                            GameCommon.ShowTips(_configInfoResult.settleInfo.tip);
                        // Sent after _myServerInfo is set, so listeners can read grade and score
                        // at once.
                        EventCenter.Instance.SendEvent(ConstantEvent.GLORY_ROAD_INIT_SUCC);
                    }
                    break;
                case RANK_INFO:
                    GloryRoadRankResult rankResult = (netpackage.registerObj as GloryRoadRankPackage)?.result;
                    if (rankResult != null)
                    {
                        rankPerPageCount = rankResult.pageCount;
                        // The own entry is replaced only when name and avatar are both present, so
                        // a partial entry does not overwrite the one from config.
                        if (rankResult.userRankInfo != null && rankResult.userRankInfo.name != null && rankResult.userRankInfo.avatar != null)
                            _myServerInfo = rankResult.userRankInfo;
                        if (rankResult.settleInfo != null && rankResult.settleInfo.tip != null)
                            GameCommon.ShowTips(rankResult.settleInfo.tip);
                        // An empty list takes the received list object itself; otherwise entries
                        // are appended. Example: after SendMsgForRank(1) clears the list, a page
                        // of 20 becomes the list, and a second page of 20 brings Count to 40.
                        if (ranklist.Count <= 0) ranklist = rankResult.ranklist;
                        else
                        {
                            for (int i = 0; i < rankResult.ranklist.Count; i++)
                            {
                                ranklist.Add(rankResult.ranklist[i]);
                            }
                        }

                        // Both events fire, so views waiting for init data refresh as well as the
                        // rank scroller.
                        EventCenter.Instance.SendEvent(ConstantEvent.GLORY_ROAD_INIT_SUCC);
                        EventCenter.Instance.SendEvent(ConstantEvent.GLORY_ROAD_RANK_SET_DATA);
                    }
                    break;
                case JIESUAN_INFO:
                    // Stored even when _myServerInfo is null, so the settlement getters still
                    // return it, but no tip, grade update, event or config request follows.
                    _jiesuanResult = (netpackage.registerObj as GloryRoadJiesuanPackage)?.result;
                    if (_jiesuanResult != null && _myServerInfo != null)
                    {
                        hadShowJiesuanWinAni = false;
                        if (_jiesuanResult.settleInfo != null && _jiesuanResult.settleInfo.tip != null)
                            GameCommon.ShowTips(_jiesuanResult.settleInfo.tip);
                        // Written into the shared own entry, so GetCurGrade and GetCurScore
                        // reflect the settlement at once.
                        _myServerInfo.grade = _jiesuanResult.finalGrade;
                        _myServerInfo.score = _jiesuanResult.finalScore;
                        EventCenter.Instance.SendEvent(ConstantEvent.GLORY_ROAD_INIT_SUCC);
                        // With false, SendMsgForConfig returns early because a config is already
                        // held; with true it fetches the config again.
                        SendMsgForConfig(IsNeedForceRequestConfigInfo(_jiesuanResult.lastGrade));
                    }
                    break;
                case UPDATE_INFO:
                    GloryRoadInfoUpdateResult result = (netpackage.registerObj as GloryRoadInfoUpdatePackage)?.result;
                    // Update packages only patch grade and score and send no event, so views see
                    // the new values the next time they read them.
                    if (result == null || _myServerInfo == null) break;
                    _myServerInfo.grade = result.finalGrade;
                    _myServerInfo.score = result.finalScore; break;


            }
        }

        /// <summary>
        /// Only the config is dropped; rank list, own entry and settlement result stay, and
        /// IsEnable returns false until a new config arrives.
        /// </summary>
        public void ClearData()
        {
            _configInfoResult = null;
        }

        public void SendMsgForConfig(bool forceRequest = false)
        {
            // With a config already held, a call that is not forced sends nothing.
            if (_configInfoResult != null && !forceRequest) return;
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage("dizhu", CONFIG_INFO);
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendMsgForRank(int page)
        {
            // Page 1 starts a fresh list; any other page keeps the existing entries so the reply
            // is appended.
            if (page == 1) ranklist.Clear();
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<GloryRoadRankListVo>("dizhu", RANK_INFO);
            (sendPackage.@params as GloryRoadRankListVo).page = page;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public bool IsEnable()
        {
            // The feature counts as on only when a config has been received and its enabled field
            // equals 1.
            return _configInfoResult != null && _configInfoResult.enabled == 1;
        }

        /// <summary>
        /// Returns false when disabled or when newLastGrade is the index of the last grade,
        /// otherwise true. Example: with 5 grades, a lastGrade of 4 gives false and 2 gives true.
        /// While enabled, a null rule or grades list also gives true.
        /// </summary>
        private bool IsNeedForceRequestConfigInfo(int newLastGrade)
        {
            if (!IsEnable()) return false;
            if (_configInfoResult.rule != null && _configInfoResult.rule.grades != null && _configInfoResult.rule.grades.Count - 1 == newLastGrade)
                return false;
            return true;
        }

        //当前段位
        public int GetCurGrade()
        {
            if (IsEnable() && _myServerInfo != null)
                return _myServerInfo.grade;
            return 0;
        }

        //当前积分
        public long GetCurScore()
        {
            if (IsEnable() && _myServerInfo != null)
                return _myServerInfo.score;
            return 0;
        }

        public string GetGradePicBasePath()
        {
            if (IsEnable() && _configInfoResult.rule != null)
                return _configInfoResult.rule.gradesPicBaseUrl;
            return "";
        }

        public string GetBundleBaseUrl()
        {
            if (IsEnable() && _configInfoResult.rule != null)
                return _configInfoResult.rule.bundleBaseUrl;
            return "";
        }

        /// <summary>
        /// The same guard appears in each grade getter: the index must lie in 0..grades.Count-1
        /// with the feature on, otherwise "" is returned.
        /// </summary>
        public string GetBundlePic(int index)
        {
            if (index > -1 && IsEnable() && _configInfoResult.rule != null && _configInfoResult.rule.grades != null && index < _configInfoResult.rule.grades.Count)
                return _configInfoResult.rule.grades[index].bundle;
            return "";
        }

        public List<string> GetLobbyTips()
        {
            // Unlike most getters, this does not check enabled, and it returns the config's own
            // list, which is null if the config holds no tips.
            if (_configInfoResult != null) return _configInfoResult.tips;
            return new List<string>();
        }

        public string GetGradePic(int index)
        {
            if (index > -1 && IsEnable() && _configInfoResult.rule != null && _configInfoResult.rule.grades != null && index < _configInfoResult.rule.grades.Count)
                return _configInfoResult.rule.grades[index].pic;
            return "";
        }

        public string GetGradeFloorPicBasePath()
        {
            if (IsEnable() && _configInfoResult.rule != null)
                return _configInfoResult.rule.gradesFloorPicBaseUrl;
            return "";
        }

        public string GetGradeFloorPic(int index)
        {
            // The result joins the floor base URL with the grade's floorPic, matching
            // GetGradeFloorPicBasePath followed by floorPic.
            if (index > -1 && IsEnable() && _configInfoResult.rule != null && _configInfoResult.rule.grades != null && index < _configInfoResult.rule.grades.Count)
                return string.Format("{0}{1}", _configInfoResult.rule.gradesFloorPicBaseUrl, _configInfoResult.rule.grades[index].floorPic);
            return "";
        }

        public string GetGradeName(int index)
        {
            if (index > -1 && IsEnable() && _configInfoResult.rule != null && _configInfoResult.rule.grades != null && index < _configInfoResult.rule.grades.Count)
                return _configInfoResult.rule.grades[index].name;
            return "";
        }

        public long GetGradeTotalScore(int index)
        {
            // When the index or config is unusable, the fallback is 1 rather than 0.
            if (index > -1 && IsEnable() && _configInfoResult.rule != null && _configInfoResult.rule.grades != null && index < _configInfoResult.rule.grades.Count)
                return _configInfoResult.rule.grades[index].score;
            return 1;
        }

        public int GetBasicRuleListCount()
        {
            if (IsEnable() && _configInfoResult.rule != null && _configInfoResult.rule.basicRule != null)
                return _configInfoResult.rule.basicRule.Count;
            return 0;
        }

        public string GetBasicRuleStrByIndex(int index)
        {
            // GloryRoadRuleView loops from 0 up to GetBasicRuleListCount, which keeps its indexes
            // within the list.
            if (index > -1 && IsEnable() && _configInfoResult.rule != null && _configInfoResult.rule.basicRule != null)
                return _configInfoResult.rule.basicRule[index];
            return "";
        }

        public int GetGradesCount()
        {
            if (IsEnable() && _configInfoResult.rule != null && _configInfoResult.rule.grades != null)
                return _configInfoResult.rule.grades.Count;
            return 0;
        }

        public GloryRoadGradeInfo GetGradeInfoByIndex(int index)
        {
            // GetGradesCount already applies IsEnable and the null checks and returns 0 when they
            // fail, so then every index gives null.
            if (index > -1 && index < GetGradesCount())
                return _configInfoResult.rule.grades[index];

            return null;
        }

        public List<double> GetRuleVipScoreList()
        {
            // Returns the config's own list instance, so a caller that changes it changes the
            // stored config; a new empty list comes back when data is missing.
            if (IsEnable() && _configInfoResult.rule != null && _configInfoResult.rule.vipScore != null)
                return _configInfoResult.rule.vipScore;
            return new List<double>();
        }

        public List<long> GetRuleVipScoreLimitList()
        {
            if (IsEnable() && _configInfoResult.rule != null && _configInfoResult.rule.vipScoreLimit != null)
                return _configInfoResult.rule.vipScoreLimit;
            return new List<long>();
        }

        public int GetRanksInfoCount()
        {
            return ranklist.Count;
        }

        public GloryRoadRankInfo GetMyRankInfo()
        {
            // Null while disabled, even if an own entry is stored.
            if (IsEnable() && _myServerInfo != null)
                return _myServerInfo;
            return null;
        }

        //榜单奖励图标根据rank获取
        public string GetRankRewardByRank(int rank)
        {
            // Needs exactly 109 reward entries: ranks 1 to 108 use index rank-1, and any higher
            // rank uses index 108. Example: rank 5 reads entry 4 and rank 500 reads entry 108,
            // then the first reward's pic is appended to rankRewardsBaseUrl. A rank of 0 or below,
            // or any other list size, gives "".
            if (rank > 0)
            {
                if (IsEnable() && _configInfoResult.rankRewards != null && _configInfoResult.rankRewards.Count == 109)
                {
                    List<GloryRoadRewardInfo> rewardList;
                    if (rank > 108)
                        rewardList = _configInfoResult.rankRewards[108].rewards;
                    else
                        rewardList = _configInfoResult.rankRewards[rank - 1].rewards;
                    if (rewardList != null && rewardList.Count > 0)
                        return string.Format("{0}{1}", _configInfoResult.rankRewardsBaseUrl, rewardList[0].pic);
                }
            }
            return "";
        }

        public int GetJiesuanRank()
        {
            if (_jiesuanResult != null)
                return _jiesuanResult.rank;
            return 0;
        }

        public int GetJiesuanPreGrade()
        {
            // Previous grade, final grade and previous score fall back to the current values, but
            // final score and rank fall back to 0.
            if (_jiesuanResult != null)
                return _jiesuanResult.prevGrade;
            return GetCurGrade();
        }

        public int GetJiesuanFinalGrade()
        {
            if (_jiesuanResult != null)
                return _jiesuanResult.finalGrade;
            return GetCurGrade();
        }

        public long GetJiesuanFinalScore()
        {
            if (_jiesuanResult != null)
                return _jiesuanResult.finalScore;
            return 0;
        }

        public long GetJiesuanPreScore()
        {
            if (_jiesuanResult != null)
                return _jiesuanResult.prevScore;
            return GetCurScore();
        }

        public bool IsJiesuanUpGrade()
        {
            if (_jiesuanResult != null && _jiesuanResult.upgraded == 1)
                return true;
            return false;
        }

        public List<GloryRoadRewardInfo> GetJiesuanUpdateGradeRewards()
        {
            if (_jiesuanResult != null && _jiesuanResult.upgradeRewards != null && _jiesuanResult.upgradeRewards.Count > 0)
                return _jiesuanResult.upgradeRewards;
            return null;
        }

        public GloryRoadJiesuanResult GetGloryRoadJiesuanResult()
        {
            return _jiesuanResult;
        }
        public bool IsJiesuanGradeHighest()
        {
            if (_jiesuanResult != null && _jiesuanResult.isLastGrade == 1)
                return true;
            return false;
        }

        public void DoClickGa(string whereBtn)
        {
            // Sends a game-type "richButton" analytics event with "card1" and the button name as
            // parameters.
            string[] str = { "card1", whereBtn };
            GAManager.Instance.track(GAManager.EventType.game, "richButton", str);

        }
        // 判断是否是大结局
        public bool IsLastGrade()
        {
            // Example: with 6 grades, grade 5 returns true. When disabled, grade 0 is compared
            // with -1, so the result is false.
            int a = GetCurGrade();
            int b = GetGradesCount() - 1;
            if (a == b) return true;
            return false;
        }

    }
}
