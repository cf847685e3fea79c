/*
 * Holds the client-side state of an anchor-hosted cup match and turns server replies into window
 * changes and UI events. RegisterMsg attaches one handler to the "dizhu" channel and one to
 * "item". Each SendReq method sends a request whose reply returns by action name to a handler. The
 * handler stores the typed result in the public fields before opening or closing windows or
 * sending EventCenter events. ClearnData and ClearnTableData reset the preview side and the table
 * side of that state. Number and countdown formatters sit alongside.
 */
using System.Collections.Generic;
using UnityEngine;
using DDZ.UI;
using QFramework;

namespace DDZ 
{
    /// <summary>
    /// The public fields are the store the handlers fill before they send each event or open each
    /// window, so a field is always assigned ahead of the notification that follows it.
    /// </summary>
    public class AnchorCompetitionMgr : Singleton<AnchorCompetitionMgr>
    {
        public AhchorCompetitionReadVo AhchorCompetitionInfo;//主播赛的预览信息
        public AhchorCompetitionGetCodeInfoReadVo ahchorCompetitionGetCodeInfo;//获取主播赛的预览信息
        /// <summary>
        /// Latest in-table match info from a tableCupMatchInfo reply; it is set to null on
        /// cupMatchResult, by ClearnTableData and by DistoryTableClearnData.
        /// </summary>
        public RefrashAnchorTableInfo anchorInfoInTable;
        /// <summary>
        /// Set only when a cupMatchResult arrives at a game table; nothing in this class sets it
        /// back to null, so CheckShowResult opens the result window whenever a result has been
        /// stored.
        /// </summary>
        public CompetitionResultInfo compResultInfo;
        /// <summary>
        /// The infoType value that marks a getAnchorCupMatchInfo reply as the first lookup; any
        /// other value, such as SendReqSendPassWord's default of 2, is handled as a refresh of an
        /// already known match.
        /// </summary>
        public int InitInfoType = 1;
        /// <summary>
        /// Match cost seeded from the preview reply and overwritten by each successful add-bonus
        /// reply; a successful create subtracts it from the cached userChips.
        /// </summary>
        public long curRewardCoin = 0;
        /// <summary>
        /// Creation state copied from the preview's matchBaseInfo; a successful create reply sets
        /// it to 1 locally.
        /// </summary>
        public int competitionCreateState = 0;
        /// <summary>
        /// State of the joined or in-table match, compared against CompetitionState; a refresh that
        /// finds no match while the info window is open forces it to 6.
        /// </summary>
        public int competitionState = 0;
        /// <summary>
        /// Match states the table panel tests: 0 when there is no match, 6 once it is over or gone.
        /// </summary>
        public enum CompetitionState
        {
            typeNull = 0,
            typeEnd = 6,
        }
        /// <summary>
        /// Only ClearnData touches this field here, resetting it to 0.
        /// </summary>
        public long curLimitCoin = 0;
        public List<string> matchRules;
        /// <summary>
        /// Sent as clientRoomId by SendReqRefrashAnchorTableInfo; this class never assigns it, so
        /// it stays 0 unless a caller sets it.
        /// </summary>
        public int curRoomId = 0;
        protected override void Init()
        {
            // Handlers stay registered until Destroy removes them through UnRegisterMsg with the
            // same delegates.
            RegisterMsg();
        }
        public void Destroy()
        {
            UnRegisterMsg();
        }

        public void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", RecvMsg_DiZhu_Handler);
            QMsgService.Instance.RegisterMsg("item", RecvMsg_Item_Handler);

        }

        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", RecvMsg_DiZhu_Handler);
            QMsgService.Instance.UnregisterMsg("item", RecvMsg_Item_Handler);
        }
        /// <summary>
        /// Caches the preview, seeds cost, creation state and rules from matchBaseInfo, then swaps
        /// the personal info window for the create window so that window opens with these fields
        /// filled.
        /// </summary>
        private void RecvMsg_Item_Handler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "anchorCupMatchInfo":
                    AhchorCompetitionInfo = (netpackage.registerObj as AhchorCompetitionReadVoPKG).result;
                    curRewardCoin = AhchorCompetitionInfo.matchBaseInfo.matchCost;
                    competitionCreateState = AhchorCompetitionInfo.matchBaseInfo.state;
                    matchRules = AhchorCompetitionInfo.matchBaseInfo.matchRules;
                    DDZUIMgr.Instance.CloseWindow<UIPersonalInfoView>(true);
                    DDZUIMgr.Instance.OpenWindow<UISelfBuiltComAnchorCreateView>();
                    break;

            }
        }
        /// <summary>
        /// Dispatches "dizhu" replies by ActionName; each case casts registerObj to the package
        /// type of that action and reads its result.
        /// </summary>
        private void RecvMsg_DiZhu_Handler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "createAnchorCupMatch":
                    {
                        CreateAnchorCompetitionVo result = (netpackage.registerObj as CreateAnchorCompetitionVoPKG).result;
                        // A non-zero errCode only shows the server's message and leaves every
                        // field unchanged; the same pattern recurs in the add-bonus and choose
                        // cases.
                        if (result.errCode != 0)
                        {
                            GameCommon.ShowTips(result.errMsg);
                        }
                        else
                        {
                            competitionCreateState = 1;
                            // Deducts the cost locally instead of waiting for a new chip count;
                            // this requires AhchorCompetitionInfo from an earlier preview reply,
                            // as the add-bonus case does.
                            AhchorCompetitionInfo.userChips = AhchorCompetitionInfo.userChips - curRewardCoin;
                            EventCenter.Instance.SendEvent(UIEventType.UI_ANCHOR_REFRASH_COMPETITIOM_CREATE_STATE, result.errCode);
                        }
                        break;
                    }
                case "incrAnchorCupMatchChips":
                    {
                        AnchorAddBonusVo result = (netpackage.registerObj as AnchorAddBonusVoPKG).result;
                        if (result.errCode != 0)
                        {
                            GameCommon.ShowTips(result.errMsg);
                        }
                        else
                        {
                            // The reply carries totals, so the cached cost, the preview's cost and
                            // the user's chips are overwritten with them rather than added to.
                            curRewardCoin = result.matchCost;
                            AhchorCompetitionInfo.matchBaseInfo.matchCost = result.matchCost;
                            AhchorCompetitionInfo.userChips = result.userChips;
                            EventCenter.Instance.SendEvent(UIEventType.UI_ANCHOR_REFRASH_COMPETITIOM_ADD_SUCCESS);
                        }
                        break;
                    }
                case "getAnchorCupMatchInfo":
                    {
                        // Cached before branching, because a later chooseAnchorCupMatch reply of
                        // matchType 1 reuses this anchorCupMatchInfo.code.
                        ahchorCompetitionGetCodeInfo = (netpackage.registerObj as AhchorCompetitionGetCodeInfoReadVoPKG).result;

                        // First lookup: a user who has already joined goes straight to the info
                        // window with state and rules filled in; any other user gets the
                        // code-entry window.
                        if(ahchorCompetitionGetCodeInfo.infoType == InitInfoType)
                        {
                            if(ahchorCompetitionGetCodeInfo.haveJoined)
                            {
                                competitionState = ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.state;
                                matchRules = ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.matchRules;
                                DDZUIMgr.Instance.OpenWindow<UISelfBuiltComAnchorInfoPlayer>();
                            }
                            else
                            {
                                DDZUIMgr.Instance.OpenWindow<UISelfBuiltComAnchorCode>();
                            }
                           

                        }
                        else
                        {
                            // A refresh whose code is 0 means no match was found; an open info
                            // window is told the match ended by forcing state 6 (typeEnd),
                            // otherwise only a not-found tip appears.
                            if (ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.code == 0)
                            {
                                if (DDZUIMgr.Instance.GetWindowActive<UISelfBuiltComAnchorInfoPlayer>())
                                {
                                    competitionState = 6;
                                    EventCenter.Instance.SendEvent(UIEventType.UI_ANCHOR_REFRASH_COMPETITIOM_INFOS);
                                }
                                else
                                {
                                    GameCommon.ShowTips("无法找到对应的主播赛！");
                                }
                              
                            }
                            else
                            {
                                // Match found: state and rules are stored before the event so an
                                // open info window reads new values, then the code window is
                                // closed and the info window opened whether or not it was already
                                // showing.
                                competitionState = ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.state;
                                matchRules = ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.matchRules;
                                if (DDZUIMgr.Instance.GetWindowActive<UISelfBuiltComAnchorInfoPlayer>())
                                {
                                    EventCenter.Instance.SendEvent(UIEventType.UI_ANCHOR_REFRASH_COMPETITIOM_INFOS);
                                }
                                DDZUIMgr.Instance.CloseWindow<UISelfBuiltComAnchorCode>(true);
                                DDZUIMgr.Instance.OpenWindow<UISelfBuiltComAnchorInfoPlayer>();
                            }
                        }
                      

                        break;
                    }
                case "chooseAnchorCupMatch":
                    {
                        AhchorCompetitionSignUoOrWithdrawalReadVo result = (netpackage.registerObj as AhchorCompetitionSignUoOrWithdrawalVoPKG).result;
                        if(result.errCode != 0)
                        {
                            GameCommon.ShowTips(result.errMsg);
                        }
                        else
                        {
                            // matchType 1 re-queries the cached code with infoType 2, so the reply
                            // lands in the refresh branch above; this needs an earlier
                            // getAnchorCupMatchInfo reply.
                            if(result.matchType == 1)
                            {
                                SendReqSendPassWord(ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.code, 2);
                            }
                            else
                            {
                                // Other match types go to the system match manager: details are
                                // requested again, the cached list's joined flags are updated, and
                                // actionType 2, which RefrashComData records as not joined, also
                                // clears table state and refreshes the table view.
                                SystemCompetitionMgr.Instance.SendReqGetPreComDetails(result.matchId);
                                SystemCompetitionMgr.Instance.RefrashComData(result);
                                if (result.actionType == 2)
                                {
                                    ClearnTableData();
                                    EventCenter.Instance.SendEvent(UIEventType.UI_ANCHOR_REFRASH_TABLE_INFOS);
                                }
                            }
                        }
                        break;
                    }
                case "tableCupMatchInfo":
                    {

                        anchorInfoInTable = (netpackage.registerObj as RefrashAnchorTableInfoVoPKG).result;
                        competitionState = anchorInfoInTable.state;
                        // State 6 (typeEnd) clears the preview and lookup data but keeps the table
                        // info just stored; the table view is refreshed in either case.
                        if (competitionState == 6)
                        {
                            ClearnData();
                        }
                        EventCenter.Instance.SendEvent(UIEventType.UI_ANCHOR_REFRASH_TABLE_INFOS);
                        break;
                    }
                case "cupMatchResult":
                    {
                        // Table info is dropped on every result. The result is stored only while
                        // at a game table, and its window opens at once only when no hand is being
                        // played; otherwise CheckShowResult can open it later.
                        anchorInfoInTable = null;
                        if (MonoSingleton<TableManager>.Instance.IsInGameTable())
                        {
                            compResultInfo = (netpackage.registerObj as CompetitionResultInfoVoPKG).result;
                            if (!MonoSingleton<TableManager>.Instance.IsInGameTablePlaying())
                            {
                                DDZUIMgr.Instance.OpenWindow<UISelfBuiltComInfoCommonResult>();
                            }

                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Resets table state first, then asks for current table info, whose tableCupMatchInfo
        /// reply refills anchorInfoInTable and competitionState.
        /// </summary>
        public void DealGameStart()
        {
            ClearnTableData();
            SendReqRefrashAnchorTableInfo();
        }
        /// <summary>
        /// Resets the preview and lookup side only; competitionState, table info and compResultInfo
        /// keep their values.
        /// </summary>
        void ClearnData()
        {
            AhchorCompetitionInfo = null;
            ahchorCompetitionGetCodeInfo = null;
            curRewardCoin = 0;
            curLimitCoin = 0;
            matchRules = null;
        }

        /// <summary>
        /// Resets the table side; a competitionState of 0 equals CompetitionState.typeNull.
        /// </summary>
        public void ClearnTableData()
        {
            anchorInfoInTable = null;
            competitionState = 0;
        }

        public void CheckShowResult()
        {
            if(compResultInfo != null)
            {
                DDZUIMgr.Instance.OpenWindow<UISelfBuiltComInfoCommonResult>();
            }
        }

        /// <summary>
        /// Unlike ClearnTableData, leaves competitionState as it is.
        /// </summary>
        public void DistoryTableClearnData()
        {
            anchorInfoInTable = null;
        }

        public void SendReqUseProp()
        {
            // Asks on the "item" channel, whose anchorCupMatchInfo reply opens the create window.
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage("item", "anchorCupMatchInfo");
            QMsgService.Instance.SendMsg(sendPackage);
        }
        public void SendReqEntranceInfo(int participantsId, int startDelayTimeId, int playDescId, string matchModeId, long totalBonus)
        {
            // GetBaseSendPackage creates the typed params object; the arguments are copied into it
            // before sending.
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<AhchorCreateSendVo>("dizhu", "createAnchorCupMatch");
            AhchorCreateSendVo sendDataParams = (AhchorCreateSendVo)sendPackage.@params;
            sendDataParams.participantsId = participantsId;
            sendDataParams.startDelayTimeId = startDelayTimeId;
            sendDataParams.playDescId = playDescId;
            sendDataParams.matchModeId = matchModeId;
            sendDataParams.totalBonus = totalBonus;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendReqAddBonus(long addBonus)
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<AhchorAddBonusSendVo>("dizhu", "incrAnchorCupMatchChips");
            AhchorAddBonusSendVo sendDataParams = (AhchorAddBonusSendVo)sendPackage.@params;
            sendDataParams.incrBonus = addBonus;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendReqRefrashAnchorTableInfo()
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<AnchorTableInfoSendVo>("dizhu", "tableCupMatchInfo");
            AnchorTableInfoSendVo sendDataParams = (AnchorTableInfoSendVo)sendPackage.@params;
            sendDataParams.clientRoomId = curRoomId;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// infoType 1 marks a first lookup and any other value a refresh, as the
        /// getAnchorCupMatchInfo case decides through InitInfoType.
        /// </summary>
        public void SendReqSendPassWord(int code, int infoType = 2)
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<AhchorSendPassWordSendVo>("dizhu", "getAnchorCupMatchInfo");
            AhchorSendPassWordSendVo sendDataParams = (AhchorSendPassWordSendVo)sendPackage.@params;
            sendDataParams.code = code;
            sendDataParams.infoType = infoType;
            QMsgService.Instance.SendMsg(sendPackage);
        }


        /// <summary>
        /// type is sent as actionType, which the reply echoes; RefrashComData marks a match joined
        /// only when it is 1.
        /// </summary>
        public void SendReqSignUoOrWithdrawal(int type,int code = 0, string matchId = "")
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<AhchorSendSignUoOrWithdrawalVo>("dizhu", "chooseAnchorCupMatch");
            AhchorSendSignUoOrWithdrawalVo sendDataParams = (AhchorSendSignUoOrWithdrawalVo)sendPackage.@params;
            sendDataParams.code = code;
            sendDataParams.actionType = type;
            sendDataParams.matchId = matchId;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// Formats an amount in Chinese large-number units, truncating unless isFloat; for example,
        /// 250000000 gives "2.5亿" with isFloat and "2亿" without, and 300000000 gives "3亿" either
        /// way.
        /// </summary>
        public string ConvertNumberToFormatString(long num, bool isFloat = false,bool isHaveWan = false)
        {
            string num1 ;
            // Only values strictly above 10^12 use 万亿; exactly 1000000000000 falls to the next
            // branch and prints "10000亿".
            if (num > 1000000000000)
            {
                num1 = isFloat? string.Format("{0:f1}万亿", num / 1000000000000f): string.Format("{0}万亿", num / 1000000000000);
            }
            else if (num >= 100000000)
            {
                // Whole multiples of 100000000 always print as an integer, whatever isFloat is.
                if (num % 100000000 == 0)
                {
                    num1 = string.Format("{0}亿", num / 100000000);
                }
                else
                {
                    float fNum = num / 100000000.0f;
                    num1 = isFloat? string.Format("{0:f1}亿", fNum) : string.Format("{0}亿", num / 100000000);
                    
                }
            }
            else if (isHaveWan)
            {
                num1 = string.Format("{0}万", num / 10000);
            }
            else
            {
                num1 = "0";
            }
            return num1;
        }
        
        /// <summary>
        /// Splits seconds into hours, minutes and seconds; for example, 3725 gives h 1, s1 125, m
        /// 2, s 5, so "01:02:05". A type that matches none of the four cases returns the empty
        /// string.
        /// </summary>
        public string CountDownTime(int expires,CountDownType type = CountDownType.typeNone)
        {
            var time = "";

            int h = expires / 3600;
            int s1 = expires % 3600;
            int m = s1 / 60;
            int s = s1 % 60;
            // From one hour up the hours field is shown; below it the text is just minutes and
            // seconds, so 125 gives "02:05".
            if (h >= 1)
            {
                switch (type)
                {
                    case CountDownType.typeNone:
                        {
                            time = string.Format("{0:D2}:{1:D2}:{2:D2}", h, m, s);
                            break;
                        }
                    case CountDownType.typeOne:
                        {
                            time = string.Format("{0:D2}:{1:D2}:{2:D2}后可报名", h, m, s);
                            break;
                        }
                    case CountDownType.typeTwo:
                        {
                            time = string.Format("{0:D2}:{1:D2}:{2:D2}后开赛", h, m, s);
                            break;
                        }
                    case CountDownType.typeThree:
                        {
                            time = string.Format("比赛还有{0:D2}:{1:D2}:{2:D2}结束", h, m, s);
                            break;
                        }
                }
            }
            else
            {
                switch (type)
                {
                    case CountDownType.typeNone:
                        {
                            time = string.Format("{0:D2}:{1:D2}", m, s);
                            break;
                        }
                    case CountDownType.typeOne:
                        {
                            time = string.Format("{0:D2}:{1:D2}后可报名", m, s);
                            break;
                        }
                    case CountDownType.typeTwo:
                        {
                            time = string.Format("{0:D2}:{1:D2}后开赛", m, s);
                            break;
                        }
                    case CountDownType.typeThree:
                        {
                            time = string.Format("比赛还有{0:D2}:{1:D2}结束", m, s);
                            break;
                        }
                }
            }
            return time ;
        }
    }
}
