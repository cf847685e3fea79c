/*
 * Keeps the client-side state for bonus matches: the match list, details of one match, table-side
 * match info and the result. The singleton's Init override registers one dizhu channel handler,
 * which Destroy removes. The handler switches on ActionName, stores the decoded result and then
 * either raises an EventCenter event or opens a window. The Send methods build dizhu requests
 * through QMessageTools. The sign-up reply starts a fresh detail request and updates the joined
 * flags in the cached list. ClearnData wipes all cached state; ClearnTableData and
 * DistoryTableClearnData clear only the per-table parts. initData and initTestData fill the fields
 * with sample values built in code.
 */
using System.Collections.Generic;
using UnityEngine;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// 非贺岁第二季赛事管理器
    /// </summary>
    public class NewYearCompetitionMgr : Singleton<NewYearCompetitionMgr>
    {
        #region net
        /// <summary>
        /// 系统赛事信息列表
        /// </summary>
        public SystemCompetitionListReadVo newYearCompInfoList;
        /// <summary>
        /// 预览系统赛事的详细信息
        /// </summary>
        public PreSystemCompetitionDetailsReadVo preNewYearCompetitionDetails;
        /// <summary>
        /// 是否是单赛事界面
        /// </summary>
        public bool singleComIsShow;
        /// <summary>
        /// 在牌桌里的赛事信息
        /// </summary>
        public RefrashAnchorTableInfo newYearInfoInTable;
        /// <summary>
        /// 赛事结果信息
        /// </summary>
        public CompetitionResultInfo newYearCompResultInfo;
        #endregion
        /// <summary>
        /// 赛事状态
        /// </summary>
        public int newYearCompetitionState;
        /// <summary>
        /// 当前牌桌id
        /// </summary>
        public int curRoomId;
        /// <summary>
        /// Sent as the activity flag with the next list request and then reset to false, so it
        /// applies to one request only.
        /// </summary>
        public bool isActiviteGo;

        protected override void Init()
        {
            // Registration is tied to Init, and Destroy undoes it, so the handler lives as long as
            // this instance is in use.
            RegisterMsg();
        }

        public void Destroy()
        {
            UnRegisterMsg();
        }
        public void RegisterMsg()
        {
            // Same channel as MatchTableManager.ProcessMsg_DiZhu; each handler acts only on its
            // own action names.
            QMsgService.Instance.RegisterMsg("dizhu", RecvMsg_DiZhu_Handler);

        }
        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", RecvMsg_DiZhu_Handler);
        }
        private void RecvMsg_DiZhu_Handler(TMsgBody netpackage)
        {
            string strName = netpackage.ActionName;
            switch (strName)
            {
                case "getBonusMatchInfos"://拉取异步赛事信息列表                 
                    // Replaces the whole cached list, including any joined flags set earlier by
                    // RefrashComData.
                    newYearCompInfoList = (netpackage.registerObj as SystemCompetitionListReadVoPKG).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_ANCHOR_REFRASH_COMPETITIOM_INFOS);
                    break;
                case "getBonusMatchDetails"://拉取异步赛事详细信息                 
                    preNewYearCompetitionDetails = (netpackage.registerObj as PreSystemCompetitionDetailsReadVoPKG).result;
                    // With null matchDetails, nothing is shown and the details object stays
                    // cached.
                    if (preNewYearCompetitionDetails.matchDetails != null)
                    {
                        // If the single-match view is open it is refreshed through an event;
                        // otherwise the sign-up window is opened.
                        if (singleComIsShow)
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_ANCHOR_REFRASH_SINGLE_SYSTEMCOM);
                        }
                        else
                        {
                            DDZUIMgr.Instance.OpenWindow<UINewYearCompetitionSignUp>();
                        }
                    }
                    break;
                case "chooseBonusMatch"://异步赛事上、下架             
                    AhchorCompetitionSignUoOrWithdrawalReadVo AhchorInfo = (netpackage.registerObj as AhchorCompetitionSignUoOrWithdrawalVoPKG).result;
                    // On an error the tip is shown and the method returns, so no detail request or
                    // joined update happens.
                    if (AhchorInfo.errCode != 0)
                    {
                        GameCommon.ShowTips(AhchorInfo.errMsg);
                        return;
                    }
                    // The detail request clears the cached details first, so they stay null until
                    // the reply arrives.
                    SendReqGetPreComDetails(AhchorInfo.matchId);
                    RefrashComData(AhchorInfo);
                    // Type 2 also drops the table-side info and state, then asks the table UI to
                    // refresh.
                    if (AhchorInfo.actionType == 2)//下架
                    {
                        ClearnTableData();
                        EventCenter.Instance.SendEvent(UIEventType.UI_ANCHOR_REFRASH_TABLE_INFOS);
                    }
                    break;
                case "tableBonusMatchInfo"://牌桌异步赛事信息              
                    newYearInfoInTable = (netpackage.registerObj as RefrashAnchorTableInfoVoPKG).result;
                    newYearCompetitionState = newYearInfoInTable.state;//0赛前 1赛中 2赛后 3赛后等待 4赛前失败 5赛前等待-入选 6失败-关闭

                    // State 6 clears all cached data, including curRoomId and the list, before the
                    // refresh event below is sent.
                    if (newYearCompetitionState == 6)
                    {
                        ClearnData();
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_ANCHOR_REFRASH_TABLE_INFOS);
                    break;
                case "cupMatchResult"://异步赛事结果     
                    // The table info is dropped on every result, even when the result itself is
                    // not stored.
                    newYearInfoInTable = null;
                    // Outside a game table the result is discarded. During play it is kept, and
                    // CheckShowResult opens the window later.
                    if (MonoSingleton<TableManager>.Instance.IsInGameTable())
                    {
                        newYearCompResultInfo = (netpackage.registerObj as CompetitionResultInfoVoPKG).result;
                        if (!MonoSingleton<TableManager>.Instance.IsInGameTablePlaying())//对局中先缓存，结算时才显示
                        {
                            DDZUIMgr.Instance.OpenWindow<UISelfBuiltComInfoCommonResult>();
                        }
                    }


                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// 请求在牌桌拉取赛事信息
        /// </summary>
        public void SendReqRefrashNewYearTableInfo()
        {
            // Uses curRoomId as the room id; after ClearnData this is 0.
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<AnchorTableInfoSendVo>("dizhu", "tableBonusMatchInfo");
            (pkg.@params as AnchorTableInfoSendVo).clientRoomId = curRoomId;

            QMsgService.Instance.SendMsg(pkg);
        }
        /// <summary>
        /// 请求获取赛事列表
        /// </summary>
        public void SendReqGetComList()
        {

            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<GetComLisSendVo>("dizhu", "getBonusMatchInfos");
            (pkg.@params as GetComLisSendVo).activity = isActiviteGo;
            QMsgService.Instance.SendMsg(pkg);
            if (isActiviteGo)
            {
                isActiviteGo = false;
            }
        }
        /// <summary>
        /// 请求获取某个赛事详情
        /// </summary>
        public void SendReqGetPreComDetails(string id)
        {

            // Clearing first means stale details cannot be shown while the request is pending.
            preNewYearCompetitionDetails = null;
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<SystemGetPreComDetailsSendVo>("dizhu", "getBonusMatchDetails");
            (pkg.@params as SystemGetPreComDetailsSendVo).matchId = id;

            QMsgService.Instance.SendMsg(pkg);
        }
        /// <summary>
        /// 请求以后期赛事报名、取消
        /// </summary>
        public void SendReqSignUoOrWithdrawal(int type, int code = 0, string matchId = "")
        {
            // type is sent as actionType. The reply handler treats 1 as joining and 2 as removal.
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<AhchorSendSignUoOrWithdrawalVo>("dizhu", "chooseBonusMatch");
            AhchorSendSignUoOrWithdrawalVo param = (pkg.@params as AhchorSendSignUoOrWithdrawalVo);
            param.code = code;
            param.actionType = type;
            param.matchId = matchId;

            QMsgService.Instance.SendMsg(pkg);
        }



        /// <summary>
        /// Marks an entry as joined only for actionType 1; any other type unmarks it. With no list
        /// loaded there is nothing to mark; entries with no matching id are left unchanged.
        /// </summary>
        public void RefrashComData(AhchorCompetitionSignUoOrWithdrawalReadVo AhchorInfo)
        {
            if (newYearCompInfoList == null)
                return;
            foreach (var item in newYearCompInfoList.cupMatchInfos)
            {
                // Every entry with a matching id is updated, not only the first one.
                if (item.id == AhchorInfo.matchId)
                {
                    item.joined = AhchorInfo.actionType == 1;//1报名
                }
            }
        }
        #region other
        /// <summary>
        /// 得到开局通知时我清理了所有和异步赛事相关数据
        /// </summary>
        public void DealGameStart()
        {
            // Clears the table state first and then asks the server for fresh table info for
            // curRoomId.
            ClearnTableData();
            SendReqRefrashNewYearTableInfo();
        }
        /// <summary>
        /// 大厅消息取消全部清除缓存
        /// </summary>
        private void ClearnData()
        {

            // Clears every cached field, including the room id. In this class it is reached only
            // from table state 6.
            singleComIsShow = false;
            newYearCompInfoList = null;
            preNewYearCompetitionDetails = null;
            newYearInfoInTable = null;
            newYearCompResultInfo = null;
            newYearCompetitionState = 0;
            curRoomId = 0;
        }
        /// <summary>
        /// 牌桌消息取消只清除本局数据
        /// </summary>
        public void ClearnTableData()
        {
            // Keeps the match list, the details and any cached result; only the table info and
            // state are reset.
            newYearInfoInTable = null;
            newYearCompetitionState = 0;
        }

        public void CheckShowResult()
        {
            // The result stays cached after the window opens; only ClearnData sets it back to
            // null.
            if (newYearCompResultInfo != null)
            {
                DDZUIMgr.Instance.OpenWindow<UISelfBuiltComInfoCommonResult>();
            }
        }
        public void DistoryTableClearnData()
        {
            // Drops only the table info and leaves newYearCompetitionState as it was.
            newYearInfoInTable = null;
        }
        #endregion

        #region 测试数据
        /// <summary>
        /// Builds a sample list in code and then calls initTestData.
        /// </summary>
        private void initData()
        {
            newYearCompInfoList = new SystemCompetitionListReadVo();

            List<PreSystemCompetitionAbstract> cover = new List<PreSystemCompetitionAbstract>();
            PreSystemCompetitionAbstract coverOver = new PreSystemCompetitionAbstract();
            coverOver.icon = $"https://cdn.example/ddz/3D/zijiansai/zhubocup_big.png";
            coverOver.level = "A";
            coverOver.name = "ces";
            // The same object is added nine times, so all nine cover entries refer to one
            // instance.
            for (int i = 0; i < 9; i++)
            {
                cover.Add(coverOver);
            }
            newYearCompInfoList.coverInfo = cover;

            List<PreSystemCompetitionInfo> preSystemCompetitionInfos = new List<PreSystemCompetitionInfo>();
            for (int i = 0; i < 20; i++)
            {
                PreSystemCompetitionInfo preSystemCompetitionInfoOver = new PreSystemCompetitionInfo();
                preSystemCompetitionInfoOver.icon = $"https://cdn.example/ddz/3D/zijiansai/zhubocup_big.png";
                preSystemCompetitionInfoOver.level = "A";
                preSystemCompetitionInfoOver.name = "ces";
                preSystemCompetitionInfoOver.id = "111";
                preSystemCompetitionInfoOver.state = 1;
                preSystemCompetitionInfoOver.championStarBean = 99999;
                preSystemCompetitionInfoOver.signUpStartTime = "11:00";
                preSystemCompetitionInfoOver.signUpStartCountdown = 10;
                preSystemCompetitionInfoOver.signUpEndCountdown = 20;
                preSystemCompetitionInfoOver.matchStartCountdown = 30;
                preSystemCompetitionInfoOver.matchEndCountdown = 40;
                preSystemCompetitionInfoOver.joined = true;
                // These lines overwrite the countdowns set above, spaced 40 apart by index. For
                // example, i = 2 gives 90, 100, 110 and 120.
                preSystemCompetitionInfoOver.signUpStartCountdown = 10 + 40 * i;
                preSystemCompetitionInfoOver.signUpEndCountdown = 20 + 40 * i;
                preSystemCompetitionInfoOver.matchStartCountdown = 30 + 40 * i;
                preSystemCompetitionInfoOver.matchEndCountdown = 40 + 40 * i;

                // Replaces the time text set above with the sign-up start countdown written as a
                // string.
                preSystemCompetitionInfoOver.signUpStartTime = (10 + 40 * i).ToString();
                preSystemCompetitionInfos.Add(preSystemCompetitionInfoOver);
            }
            newYearCompInfoList.cupMatchInfos = preSystemCompetitionInfos;


            newYearCompInfoList.title = "测试星座系列赛";
            newYearCompInfoList.starBean = 88888888;

            SystemCompetitionHelp help = new SystemCompetitionHelp();
            help.rule = "测试星座系列赛测试星座系列赛测试星座系列赛测试星座系列赛测试星座系列赛测试星座系列赛测试星座系列赛测试星座系列赛测试星座系列赛测试星座系列赛测试星座系列赛测试星座系列赛";
            List<PreSystemCompetitionDes> introduce = new List<PreSystemCompetitionDes>();
            PreSystemCompetitionDes introduceDes = new PreSystemCompetitionDes();
            introduceDes.level = "B";
            introduceDes.name = "测试星";
            introduceDes.text = "测试星座系列赛测试星座系列赛测试星座系列赛测试星座系列赛测试星座系列赛测试星座系列赛测试星座系列赛测试星座系列赛测试星座系列赛测试星座系列赛测试星座系列赛测试星座系列赛";
            for (int i = 0; i < 5; i++)
            {
                introduce.Add(introduceDes);
            }

            help.introduce = introduce;


            newYearCompInfoList.help = help;



            List<PreSystemCompetitionHistory> totalMatchRecord = new List<PreSystemCompetitionHistory>();
            PreSystemCompetitionHistory pre = new PreSystemCompetitionHistory();
            pre.level = "B";
            pre.icon = "https://cdn.example/ddz/3D/zijiansai/zhubocup_big.png";
            pre.name = "测试星1";
            pre.winCount = 0;
            pre.topRank = 0;
            // Five references to the single history object pre.
            for (int i = 0; i < 5; i++)
            {
                totalMatchRecord.Add(pre);
            }
            help.introduce = introduce;
            newYearCompInfoList.totalMatchRecord = totalMatchRecord;




            initTestData();
        }
        private void initTestData()
        {
            // Writes the sample into AnchorCompetitionMgr, not into this manager's fields.
            Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo = new AhchorCompetitionGetCodeInfoReadVo();
            Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.userId = 10811111;

            Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo = new AnchorCupMatchInfo();
            AnchorCupMatchInfo anchorCupMatchInfo = new AnchorCupMatchInfo();
            // The object created just above is replaced at once. anchorCupMatchInfo1 and
            // anchorCupMatchInfo2 below are the same reference, so the introduce and
            // limitConditionsDesc lists end up on this one object.
            Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo = anchorCupMatchInfo;
            anchorCupMatchInfo.icon = "";
            anchorCupMatchInfo.name = "卧龙凤雏杯";
            anchorCupMatchInfo.code = 1111;
            anchorCupMatchInfo.state = 1;
            anchorCupMatchInfo.joined = false;
            anchorCupMatchInfo.matchCost = 90000000000;
            anchorCupMatchInfo.tickets = 11;
            anchorCupMatchInfo.isFull = false;
            anchorCupMatchInfo.signUpStartExpire = 200;
            anchorCupMatchInfo.matchStartExpire = 200;
            anchorCupMatchInfo.matchEndExpire = 200;
            anchorCupMatchInfo.matchModeDesc = "左边拉满幸福美满";

            AnchorCupMatchInfo anchorCupMatchInfo1 = anchorCupMatchInfo;
            List<string> introduce = new List<string>();
            introduce.Add("介绍一fdsfdsafdsafdsfdsg");
            introduce.Add("介绍二dsfafdasfdafds介绍二dsfafdasfdafds介绍二dsfafdasfdafds介绍二dsfafdasfdafds介绍二dsfafdasfdafds介绍二dsfafdasfdafds介绍二dsfafdasfdafds");
            anchorCupMatchInfo1.introduce = introduce;

            AnchorCupMatchInfo anchorCupMatchInfo2 = anchorCupMatchInfo;
            List<string> limitConditionsDesc = new List<string>();
            limitConditionsDesc.Add("必须叫地主或抢地主必须主或抢地主必须叫地主或抢地主必须主或抢地主必须叫地主或抢地主必须主或抢地主必须叫地主或抢地主必须主或抢地主必须叫地主或抢地主必须主或抢地主必须叫地主或抢地主必须主或抢地主");
            limitConditionsDesc.Add("必须使用加倍或超级加倍");

            anchorCupMatchInfo2.limitConditionsDesc = limitConditionsDesc;
            anchorCupMatchInfo.matchRecord = new MatchRecord();
            anchorCupMatchInfo.matchRecord.topRank = 1;
            anchorCupMatchInfo.matchRecord.winCount = 2;
            // Four rank bands are built. The first band has two rewards and the others have one
            // each.
            anchorCupMatchInfo.distributionRules = new List<DistributionRules>();
            anchorCupMatchInfo.distributionRules.Add(new DistributionRules());
            anchorCupMatchInfo.distributionRules[0].rankDesc = "1名";
            anchorCupMatchInfo.distributionRules[0].rewards = new List<RewardAnchor>();
            anchorCupMatchInfo.distributionRules[0].rewards.Add(new RewardAnchor());
            anchorCupMatchInfo.distributionRules[0].rewards[0].count = 1;
            anchorCupMatchInfo.distributionRules[0].rewards[0].ratio = 0.3144400119781494;
            anchorCupMatchInfo.distributionRules[0].rewards[0].itemId = "222";
            anchorCupMatchInfo.distributionRules[0].rewards[0].rewardDesc = "10亿金币";
            anchorCupMatchInfo.distributionRules[0].rewards.Add(new RewardAnchor());
            anchorCupMatchInfo.distributionRules[0].rewards[1].count = 1;
            anchorCupMatchInfo.distributionRules[0].rewards[1].ratio = 0.3144400119781494;
            anchorCupMatchInfo.distributionRules[0].rewards[1].itemId = "222";
            anchorCupMatchInfo.distributionRules[0].rewards[1].rewardDesc = "+抢地主亿金币";
            anchorCupMatchInfo.distributionRules.Add(new DistributionRules());
            anchorCupMatchInfo.distributionRules[1].rankDesc = "2-10名";
            anchorCupMatchInfo.distributionRules[1].rewards = new List<RewardAnchor>();
            anchorCupMatchInfo.distributionRules[1].rewards.Add(new RewardAnchor());
            anchorCupMatchInfo.distributionRules[1].rewards[0].count = 1;
            anchorCupMatchInfo.distributionRules[1].rewards[0].ratio = 0.23443999886512756;
            anchorCupMatchInfo.distributionRules[1].rewards[0].itemId = "222";
            anchorCupMatchInfo.distributionRules[1].rewards[0].rewardDesc = "10222亿金币";
            anchorCupMatchInfo.distributionRules.Add(new DistributionRules());
            anchorCupMatchInfo.distributionRules[2].rankDesc = "11-20名";
            anchorCupMatchInfo.distributionRules[2].rewards = new List<RewardAnchor>();
            anchorCupMatchInfo.distributionRules[2].rewards.Add(new RewardAnchor());
            anchorCupMatchInfo.distributionRules[2].rewards[0].count = 1;
            anchorCupMatchInfo.distributionRules[2].rewards[0].ratio = 0.03443999961018562;
            anchorCupMatchInfo.distributionRules[2].rewards[0].itemId = "222";
            anchorCupMatchInfo.distributionRules[2].rewards[0].rewardDesc = "10222亿金币";
            anchorCupMatchInfo.distributionRules.Add(new DistributionRules());
            anchorCupMatchInfo.distributionRules[3].rankDesc = "21-50名";
            anchorCupMatchInfo.distributionRules[3].rewards = new List<RewardAnchor>();
            anchorCupMatchInfo.distributionRules[3].rewards.Add(new RewardAnchor());
            anchorCupMatchInfo.distributionRules[3].rewards[0].count = 1;
            anchorCupMatchInfo.distributionRules[3].rewards[0].ratio = 0.00443999981507659;
            anchorCupMatchInfo.distributionRules[3].rewards[0].itemId = "222";
            anchorCupMatchInfo.distributionRules[3].rewards[0].rewardDesc = "10222亿金币";
        }
        #endregion

    }
}
