using UnityEngine;
using UnityEngine.SceneManagement;
using DDZ.UI;
using DDZ.Table;

namespace DDZ
{
    public class UserTitleMgr : Singleton<UserTitleMgr>
    {
        /// <summary>
        /// Both name arrays hold 36 entries in the same order, so one index gives the key and the
        /// display text of the same title; valid titles run from 1 to 36.
        /// </summary>
        public readonly string[] titleName = { "baoshengong", "duangong", "changgong", "pinnong", "zhongnong", "funong", "zhanggui",
            "shangren","caizhu","xiancheng","zhixian","zhubu","fucheng","zhifu","shilang","xunfu","zongdu","shangshu","daxueshi",
            "shaobao","shaofu","shaoshi","taibao","taifu","taishi","sandengbo","erdengbo","yidengbo","sandenghou","erdenghou",
            "yidenghou","anguogong","zhenguogong","junwang","qinwang","wangzhe"};
        public readonly string[] titleNameWord = { "包身工", "短工", "长工", "贫农", "中农", "富农", "掌柜", "商人", "财主", "县丞", "知县",
            "主薄", "府丞", "知府", "侍郎", "巡抚", "总督", "尚书", "大学士", "少保", "少傅", "少师", "太保", "太傅", "太师", "三等伯", "二等伯",
            "一等伯", "三等侯", "二等候", "一等侯", "安国公", "镇国公", "郡王", "亲王", "王者" };
        /// <summary>
        /// One id for each value CountTitleBg can return, from 0 to 5.
        /// </summary>
        public readonly string[] titleBg = { "0", "1", "2", "3", "4", "5" };

        public UI.PopupsInfo popupsInfo = new UI.PopupsInfo("", "", "", "");

        public InheritGo titleRewardAndRefreshGo;

        public UserTitleInfo userTitleBaseInfo;
        public UserTitleRewardAndRefreshInfo userTitleRewardAndRefreshInfo;
        //title的继承、刷新信息（包括称号信息，勋章信息）
        public UserTitleGetFirstReachRewardInfo userTitleFreshFirstReachRewardInfo;
        //第一次成为新手称号获取奖励信息（获取金币奖励，若获取前是自动补新手称号新手称号）
        public UserTitleFirstReachRewardInfo userTitleFirstReachRewardInfo;
        //第一次成为某个称号获取特殊奖励信息（派发完奖励就不会再领了）
        public UserTitleKeepWinStreakInfo userTitleKeepWinStreakInfo;

        public UserTitleGetLoseMedals userTitleGetLoseMedals;

        public const string AD_PROTECT_TITLE_GET_MEDALS = "adsForProtectTitle";
        //是否弹出保级视频
        public bool protectLevelVideoShow = false;

        protected override void Init()
        {
            RegisterMsg();
        }

        public void OnDestroy()
        {
            UnRegisterMsg();
        }

        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg(MsgKeyWord.DIZHU, this.DizhuMsgRspHandler);
            QMsgService.Instance.UnregisterMsg(MsgKeyWord.TODO_TASKS, this.TodoTasksMsgRspHandler);
        }

        private void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg(MsgKeyWord.DIZHU, this.DizhuMsgRspHandler);
            QMsgService.Instance.RegisterMsg(MsgKeyWord.TODO_TASKS, this.TodoTasksMsgRspHandler);
        }

        /// <summary>
        /// Messages without a payload are ignored, and unlisted actions fall through the switch.
        /// </summary>
        private void DizhuMsgRspHandler(TMsgBody netpackage)
        {
            if (netpackage.registerObj == null)
            {
                return;
            }

            switch (netpackage.ActionName)
            {
                case "userTitle_baseInfo":
                    {
                        // The null-conditional means a payload of another type leaves the field
                        // null and returns, without touching user data.
                        userTitleBaseInfo = (netpackage.registerObj as UserTitleInfoPackage)?.result;

                        if (userTitleBaseInfo == null) { return; }
                        DealReqUserTitle();
                    }
                    break;
                case "userTitle_rewardAndRefresh":
                    {
                        userTitleRewardAndRefreshInfo = (netpackage.registerObj as UserTitleRewardAndRefreshInfoPackage).result;
                        // Only code 1 is acted on. Inherit 1 clears needRefresh and raises the
                        // refresh event; any other value shows an inherit-failed tip.
                        if (userTitleRewardAndRefreshInfo.code == 1)
                        {
                            if (userTitleRewardAndRefreshInfo.inherit == 1)
                            {
                                UserData.Instance.userTitleInfo.needRefresh = false;
                                EventCenter.Instance.SendEvent(EventKeyWord.TITLE_INFO_NEED_REFRESH);
                            }
                            else
                            {
                                GameCommon.ShowTips("继承失败");
                            }
                        }
                    }
                    break;
                case "userTitle_getFirstReachReward":
                    {
                        userTitleFreshFirstReachRewardInfo = (netpackage.registerObj as UserTitleGetFirstReachRewardInfoPackage).result;
                        // The reply content is stored but not read here; receiving it is what
                        // triggers the cancel-fresh-tag request.
                        DealReqUserTitleGetFirstReachReward();
                    }
                    break;
                case "userTitle_cancelUserFreshTag":
                    {
                        var cancelUserFreshTagResult = (netpackage.registerObj as UserTitleCancelUserFreshTagPackage).result;
                        if (cancelUserFreshTagResult.success == 1)
                        {
                            // Assumes userTitleBaseInfo was already set, either by a base info
                            // reply or by DealReqUserTitleDuringLogin.
                            userTitleBaseInfo.freshTag = false;
                        }
                    }
                    break;
                case "userTitle_getLostMedals":
                    {
                        // Stored only, with no event raised.
                        userTitleGetLoseMedals = (netpackage.registerObj as UserTitleGetLoseMedalsPackage).result;
                    }
                break;
                case "titleFirstReachReward":
                    {
                        // Stored only, with no event raised.
                        userTitleFirstReachRewardInfo = (netpackage.registerObj as UserTitleFirstReachRewardInfoPackage).result;
                    }
                break;
                case "keep_win_streak":
                    {
                        userTitleKeepWinStreakInfo = (netpackage.registerObj as UserTitleKeepWinStreakInfoPackage).result;
                        // The continue-win event fires only when keepResult reports success.
                        if (userTitleKeepWinStreakInfo.keepResult.success)
                        {
                            EventCenter.Instance.SendEvent(EventKeyWord.TITLE_GET_CONTINUE_WIN);
                        }
                    }
                break;
            }
        }

        private void TodoTasksMsgRspHandler(TMsgBody netpackage)
        {
            if (netpackage.registerObj == null)
            {
                return;
            }

            TodotasksVo vo = (netpackage.registerObj as TodoTasksPackage).result;

            // Of all the tasks, only ddz_pop_returnLostMedals is handled here.
            for (int i = 0; i < vo.tasks.Count; i++)
            {
                TaskItem item = vo.tasks[i];
                switch (item.action)
                {
                    case "ddz_pop_returnLostMedals":
                        {
                            protectLevelVideoShow = true;
                        } break;
                }
            }

        }

        private void DealReqUserTitle()
        {
            // Data is copied only when code is 1. Example: title 10 gives titleNameNum 9 and
            // titleBgNum CountTitleBg(9) = 2.
            if (userTitleBaseInfo.code == 1)
            {
                UserData.Instance.userTitleInfo.title = userTitleBaseInfo.title;
                UserData.Instance.userTitleInfo.totalMedals = userTitleBaseInfo.totalMedals;
                UserData.Instance.userTitleInfo.medals = userTitleBaseInfo.medals;
                UserData.Instance.userTitleInfo.needRefresh = false;
                UserData.Instance.userTitleInfo.titleBgNum = CountTitleBg(UserData.Instance.userTitleInfo.title - 1);
                UserData.Instance.userTitleInfo.titleNameNum = UserData.Instance.userTitleInfo.title - 1;
                EventCenter.Instance.SendEvent(EventKeyWord.TITLE_GET_USERTITLE_COMPLETE);
            }
        }

        /// <summary>
        /// Builds the base info from login data with code forced to 1, so DealReqUserTitle always
        /// copies it into user data. freshTag, seasonEndTime and freshmanTips are kept only in
        /// userTitleBaseInfo.
        /// </summary>
        public void DealReqUserTitleDuringLogin(UI.LoginUserTitleInfo loginUserTitleInfo)
        {
            userTitleBaseInfo = new UserTitleInfo();
            userTitleBaseInfo.code = 1;
            userTitleBaseInfo.title = loginUserTitleInfo.title;
            userTitleBaseInfo.medals = loginUserTitleInfo.medals;
            userTitleBaseInfo.freshTag = loginUserTitleInfo.freshTag;
            userTitleBaseInfo.totalMedals = loginUserTitleInfo.totalMedals;
            userTitleBaseInfo.needRefresh = loginUserTitleInfo.needRefresh;
            userTitleBaseInfo.seasonEndTime = loginUserTitleInfo.seasonEndTime;
            userTitleBaseInfo.freshmanTips = loginUserTitleInfo.freshmanTips;

            DealReqUserTitle();
        }

        private void DealReqUserTitleGetFirstReachReward()
        {
            SendReqUserTitleCancelUserFreshTag();
        }

        /// <summary>
        /// Each send method issues a DIZHU request whose action name matches a case in
        /// DizhuMsgRspHandler, which stores or processes the reply.
        /// </summary>
        public void SendReqUserTitle()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage(MsgKeyWord.DIZHU, "userTitle_baseInfo"));
        }

        public void SendReqUserTitleGetLostMedals()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage(MsgKeyWord.DIZHU, "userTitle_getLostMedals"));
        }

        /// <summary>
        /// The body is empty, so calling this sends nothing.
        /// </summary>
        public void SendReqUserTitleRewardAndRefresh()
        {
        }

        public void SendReqUserTitleGetFirstReachReward()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage(MsgKeyWord.DIZHU, "userTitle_getFirstReachReward"));
        }

        public void SendReqUserTitleCancelUserFreshTag()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage(MsgKeyWord.DIZHU, "userTitle_cancelUserFreshTag"));
        }

        public void SendKeepWinStreak()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage(MsgKeyWord.DIZHU, "keep_win_streak"));
        }

        /// <summary>
        /// level is the zero-based title index. Below 3 gives 0, 3 to 8 gives 1, 9 to 16 gives 2,
        /// 17 to 24 gives 3, 25 to 34 gives 4, and 35 or more gives 5. Negative input falls in the
        /// first branch, so the -1 start value is never returned.
        /// </summary>
        public int CountTitleBg(int level)
        {
            int title_bg = -1;

            if (level < 3)
            {
                title_bg = 0;
            }
            else if(level >= 3 && level < 9)
            {
                title_bg = 1;
            }
            else if(level >= 9 && level < 17)
            {
                title_bg = 2;
            }
            else if(level >= 17 && level < 25)
            {
                title_bg = 3;
            }
            else if(level >= 25 && level < 35)
            {
                title_bg = 4;
            }
            else if(level >= 35)
            {
                title_bg = 5;
            }

            return title_bg;
        }

        public void PlayAds(string callerType)
        {
          
        }
    }
}
