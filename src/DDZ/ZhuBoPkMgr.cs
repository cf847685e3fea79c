/*
 * Holds client state for anchor PK matches and routes their messages on the "dizhu" channel. Send
 * methods build packages through QMessageTools and pass them to QMsgService. Replies return into
 * Msg_Handler, which switches on ActionName and stores the result in a public field. It then opens
 * or closes windows or raises EventCenter events so views can read that field. Several replies
 * chain into further requests, and a realtime coroutine keeps leftTime counting down between
 * server updates.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    public class ZhuBoPkMgr : MonoSingleton<ZhuBoPkMgr>
    {
        /// <summary>
        /// Latest anchorPkList result; views read it after UI_ZHUBOPKLIST_UPDATE, and the challenge
        /// senders index its anchorList with targetChallengeIndex.
        /// </summary>
        public AnchorPkInfo AnchorPkInfo;
        public AnchorPkInfoFans AnchorPkInfoFans;
        public PkChallengeSettingInfo ChallengeSettingInfo;
        public PkChallengeReplyInfo ZhuboPkChallengeReplyInfo;
        public PkChallengeResponseInfo ZhuboPkChallengeResponseInfo;
        public PkWaitTimeResponseInfo WaitTimeResponseInfoResult;
        /// <summary>
        /// Snapshot of the running PK; anchorInPk and assistGreatChipRes replies replace it whole,
        /// while assistChipUpdate only patches fields inside it.
        /// </summary>
        public AnchorInPkInfo AnchorInPkInfoResult;
        public AnchorPkOverInfo AnchorPkOverInfoResult;
        public AnchorPkHelpInfo AnchorPkHelpInfoResult;
        /// <summary>
        /// Replaced by each anchorPkProfile reply, then extended page by page by anchorPkAssistRank
        /// replies.
        /// </summary>
        public AnchorProfileInfo AnchorProfileInfoResult;
        public AnchorRankingInfo AnchorRankingInfoResult;

        /// <summary>
        /// Position in AnchorPkInfo.anchorList of the anchor to challenge; an index at or past the
        /// list count leaves toUserId unset on the outgoing request.
        /// </summary>
        public int targetChallengeIndex;
        /// <summary>
        /// Whole seconds left on the current wait. CountdownCoroutineRealtime rewrites it every
        /// frame and resets it to 0 at the end; the anchorInPk handler reuses whatever value it
        /// holds at that moment.
        /// </summary>
        public int leftTime;
        public int pKLeftTime;
        /// <summary>
        /// Last known PK mode, taken from anchorPkResponse, anchorWaitPk, anchorInPk and
        /// assistGreatChipRes replies and from SendPkOptMsg; a value of 1 is logged as "duoqi" in
        /// analytics.
        /// </summary>
        public int mode;
        /// <summary>
        /// Set true when a challenge reply or response arrives; while true, an anchorWaitPk reply
        /// does not open the control view.
        /// </summary>
        public bool showTip;
        public bool showFirst;

        /// <summary>
        /// Handle to the running countdown, so a new anchorWaitPk reply can stop the previous one
        /// before starting another.
        /// </summary>
        Coroutine CountdownCoroutine;

        /// <summary>
        /// Shares the "dizhu" channel with other listeners such as SpecialJiesuanMgr, so this
        /// handler has no default case and ignores actions it does not list; unregistering must
        /// pass the same delegate.
        /// </summary>
        protected override void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", Msg_Handler);
        }

        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", Msg_Handler);
        }

        /// <summary>
        /// Each case reads registerObj with an as-cast and a null-conditional result, so a package
        /// of the wrong type or a missing result ends in the network tip instead of an exception.
        /// Where code is checked, 0 means success and anything else shows the server's errMsg.
        /// </summary>
        void Msg_Handler(TMsgBody netPackage)
        {
            switch (netPackage.ActionName)
            {
                case "anchorPkList":
                    AnchorPkInfo = (netPackage.registerObj as PkListInfoPackage)?.result;
                    if (AnchorPkInfo != null) EventCenter.Instance.SendEvent(UIEventType.UI_ZHUBOPKLIST_UPDATE);
                    else GameCommon.ShowTips("网络异常，请稍候~");
                    break;
                case "fansAssistMain":
                    AnchorPkInfoFans = (netPackage.registerObj as PkListInfoFansPackage)?.result;
                    if (AnchorPkInfoFans != null)
                    {
                        if (AnchorPkInfoFans.code == 0) EventCenter.Instance.SendEvent(UIEventType.UI_ZHUBOPKLIST_UPDATE);
                        else GameCommon.ShowTips(AnchorPkInfoFans.errMsg);
                    }
                    else GameCommon.ShowTips("网络异常，请稍候~");
                    break;
                case "anchorPkOpt":
                    ChallengeSettingInfo = (netPackage.registerObj as PkChallengeSettingPackage)?.result;
                    if (ChallengeSettingInfo != null)
                    {
                        if (ChallengeSettingInfo.code == 0) DDZUIMgr.Instance.OpenWindow<UIZhuBoPkSettingView>();
                        else GameCommon.ShowTips(ChallengeSettingInfo.errMsg);
                    }
                    else GameCommon.ShowTips("网络异常，请稍候~");
                    break;
                // Setting or cancelling an assist refreshes the fans main data whether or not the
                // server accepted it, so the fansAssistMain reply redraws with the server's
                // current state; on failure the error tip is shown first.
                case "pkSetAssist":
                case "pkCancelAssist":
                    {
                        var replyInfo = (netPackage.registerObj as ChallengeReplyPackage)?.result;
                        if (replyInfo != null)
                        {
                            if (replyInfo.code == 0)
                            {
                                SendBaseFansReq();
                            }
                            else
                            {
                                GameCommon.ShowTips(replyInfo.errMsg);
                                SendBaseFansReq();
                            }
                        }
                        else GameCommon.ShowTips("网络异常，请稍候~");
                        break;
                    }
                case "anchorPkReqRecv":
                    ZhuboPkChallengeReplyInfo = (netPackage.registerObj as PkChallengeReplyPackage)?.result;
                    if (ZhuboPkChallengeReplyInfo != null) DDZUIMgr.Instance.OpenWindow<UIZhuBoPkChallengeReplyView>();
                    else GameCommon.ShowTips("网络异常，请稍候~");
                    break;
                // Reply to a challenge sent by SendPkOptMsg: on success the settings window closes
                // and the tips view starts waiting with the server's timeout.
                case "anchorPkReq":
                    {
                        var settingGetInfo = (netPackage.registerObj as ChallengeSettingGetPackage)?.result;
                        if (settingGetInfo != null)
                        {
                            if (settingGetInfo.code == 0)
                            {
                                DDZUIMgr.Instance.CloseWindow<UIZhuBoPkSettingView>();
                                showTip = true;
                                // An open tips view is not reused: IsCacha is cleared on its
                                // config and the view is closed. It is reopened only from the
                                // close callback, so WaitRes runs on the reopened view after the
                                // close has finished.
                                if (DDZUIMgr.Instance.GetWindowActive<UIZhuBoPkTipsView>())
                                {
                                    Singleton<UGUIConfig>.Instance.UIWindowsConfig[typeof(UIZhuBoPkTipsView)].IsCacha = false;
                                    DDZUIMgr.Instance.CloseWindow<UIZhuBoPkTipsView>(true, () =>
                                    {
                                        DDZUIMgr.Instance.OpenWindow<UIZhuBoPkTipsView>((UIBaseView view) =>
                                        {
                                            ((UIZhuBoPkTipsView)view).WaitRes(settingGetInfo.timeout);
                                        });
                                    });
                                }
                                else
                                {
                                    DDZUIMgr.Instance.OpenWindow<UIZhuBoPkTipsView>((UIBaseView view) =>
                                    {
                                        ((UIZhuBoPkTipsView)view).WaitRes(settingGetInfo.timeout);
                                    });
                                }
                            }
                            else GameCommon.ShowTips(settingGetInfo.errMsg);
                        }
                        else GameCommon.ShowTips("网络异常，请稍候~");
                        break;
                    }
                case "anchorPkReqReply":
                    {
                        var reqReplyInfo = (netPackage.registerObj as ChallengeReplyPackage)?.result;
                        if (reqReplyInfo != null)
                        {
                            if (reqReplyInfo.code == 0)
                            {
                                // IsCacha is cleared on the reply view's config before closing it,
                                // and the window closes only when the server accepted the answer.
                                Singleton<UGUIConfig>.Instance.UIWindowsConfig[typeof(UIZhuBoPkChallengeReplyView)].IsCacha = false;
                                DDZUIMgr.Instance.CloseWindow<UIZhuBoPkChallengeReplyView>();
                            }
                            else GameCommon.ShowTips(reqReplyInfo.errMsg);
                        }
                        else GameCommon.ShowTips("网络异常，请稍候~");
                        break;
                    }
                // Response to a challenge: mode is stored, and anchorPkList is requested again so
                // the list reflects the new state. The tips view is shown, and if it is already up
                // it is closed and reopened through the callback.
                case "anchorPkResponse":
                    ZhuboPkChallengeResponseInfo = (netPackage.registerObj as PkChallengeResponsePackage)?.result;
                    if (ZhuboPkChallengeResponseInfo != null)
                    {
                        showTip = true;
                        mode = ZhuboPkChallengeResponseInfo.mode;
                        SendBaseReq();
                        if (DDZUIMgr.Instance.GetWindowActive<UIZhuBoPkTipsView>())
                        {
                            Singleton<UGUIConfig>.Instance.UIWindowsConfig[typeof(UIZhuBoPkTipsView)].IsCacha = false;
                            DDZUIMgr.Instance.CloseWindow<UIZhuBoPkTipsView>(true, () =>
                            {
                                DDZUIMgr.Instance.OpenWindow<UIZhuBoPkTipsView>();
                            });
                        }
                        else DDZUIMgr.Instance.OpenWindow<UIZhuBoPkTipsView>();
                    }
                    else GameCommon.ShowTips("网络异常，请稍候~");
                    break;
                // Each wait update restarts the countdown from the server's leftTime, so the local
                // clock only fills the gaps between replies; for example, leftTime 30 sets an end
                // point 30 real seconds ahead.
                case "anchorWaitPk":
                    WaitTimeResponseInfoResult = (netPackage.registerObj as PkWaitTimePackage)?.result;
                    if (WaitTimeResponseInfoResult != null)
                    {
                        leftTime = WaitTimeResponseInfoResult.leftTime;
                        mode = WaitTimeResponseInfoResult.mode;
                        if (CountdownCoroutine != null) StopCoroutine(CountdownCoroutine);
                        CountdownCoroutine = StartCoroutine(CountdownCoroutineRealtime(leftTime));
                        // The control view opens here only when no tips view is up and showTip is
                        // still false.
                        if (!DDZUIMgr.Instance.GetWindowActive<UIZhuBoPkTipsView>() && !showTip)
                            DDZUIMgr.Instance.OpenWindow<UIZhuBoPkControlView>();
                    }
                    else GameCommon.ShowTips("网络异常，请稍候~");
                    break;
                case "anchorInPk":
                    AnchorInPkInfoResult = (netPackage.registerObj as AnchorInPkInfoPackage)?.result;
                    if (AnchorInPkInfoResult != null)
                    {
                        mode = AnchorInPkInfoResult.mode;
                        // The countdown starts from the current leftTime, which the previous
                        // countdown may already have reduced.
                        CountdownCoroutine = StartCoroutine(CountdownCoroutineRealtime(leftTime));
                        // When the control view must be opened, the update event is sent from its
                        // open callback so the view exists to receive it; an already open view
                        // gets the event directly.
                        if (!DDZUIMgr.Instance.GetWindowActive<UIZhuBoPkControlView>())
                        {
                            DDZUIMgr.Instance.OpenWindow<UIZhuBoPkControlView>(_ =>
                            {
                                EventCenter.Instance.SendEvent(UIEventType.UI_ZHUBOPKCONTROL_UPDATE);
                            });
                        }
                        else EventCenter.Instance.SendEvent(UIEventType.UI_ZHUBOPKCONTROL_UPDATE);
                    }
                    else GameCommon.ShowTips("网络异常，请稍候~");
                    break;
                // Partial update: chips, assistChips, bubbleChips and userId are copied by list
                // position, but only when a stored snapshot exists with the same anchor count. For
                // example, with 2 stored and 2 incoming, both entries are patched and
                // UI_ZHUBOPKCONTROL_UPDATE_PARTIAL is raised; with 3 incoming nothing changes and
                // no tip is shown.
                case "assistChipUpdate":
                    var info = (netPackage.registerObj as AnchorInPkInfoPackage)?.result;
                    if (info != null)
                    {
                        if (AnchorInPkInfoResult != null && AnchorInPkInfoResult.anchorInfos.Count == info.anchorInfos.Count)
                        {
                            for (int i = 0; i < AnchorInPkInfoResult.anchorInfos.Count; i++)
                            {
                                AnchorInPkInfoResult.anchorInfos[i].chips = info.anchorInfos[i].chips;
                                AnchorInPkInfoResult.anchorInfos[i].assistChips = info.anchorInfos[i].assistChips;
                                AnchorInPkInfoResult.anchorInfos[i].bubbleChips = info.anchorInfos[i].bubbleChips;
                                AnchorInPkInfoResult.anchorInfos[i].userId = info.anchorInfos[i].userId;
                            }
                            EventCenter.Instance.SendEvent(UIEventType.UI_ZHUBOPKCONTROL_UPDATE_PARTIAL);
                        }
                    }
                    else GameCommon.ShowTips("网络异常，请稍候~");
                    break;
                // The result view opens only while no tips view is active.
                // LobbyMgr.needChangeLayerOrder is set before it opens, and the control and detail
                // views are closed after.
                case "anchorPkOver":
                    AnchorPkOverInfoResult = (netPackage.registerObj as AnchorPkOverInfoPackage)?.result;
                    if (AnchorPkOverInfoResult != null)
                    {
                        if (!DDZUIMgr.Instance.GetWindowActive<UIZhuBoPkTipsView>())
                        {
                            LobbyMgr.Instance.needChangeLayerOrder = true;
                            DDZUIMgr.Instance.OpenWindow<UIZhuBoPkJieSuanView>();
                            DDZUIMgr.Instance.CloseWindow<UIZhuBoPkControlView>();
                            DDZUIMgr.Instance.CloseWindow<UIZhuBoPkDetailView>();
                        }
                    }
                    else GameCommon.ShowTips("网络异常，请稍候~");
                    break;
                // Give-up reply: the bubble text is queued, and if no tips view is open one is
                // opened to show it while the detail and control views close. The colour and size
                // markup is added inside the open callback, so the queued string keeps the plain
                // text and the view gets the styled one.
                case "anchorPkGiveUp":
                    {
                        var info1 = (netPackage.registerObj as AnchorPkBubbleInfoPackage)?.result;
                        if (info1 != null)
                        {
                            if (info1.code == 0)
                            {
                                BubbleTextQueue.Enqueue(info1.bubbleText);
                                if (!DDZUIMgr.Instance.GetWindowActive<UIZhuBoPkTipsView>())
                                {
                                    DDZUIMgr.Instance.OpenWindow<UIZhuBoPkTipsView>((UIBaseView view) =>
                                    {
                                        info1.bubbleText = "<color=#FFBC1A><size=32>" + info1.bubbleText + "</size></color>";
                                        ((UIZhuBoPkTipsView)view).SetBubbleText(info1.bubbleText,2);
                                    });
                                    DDZUIMgr.Instance.CloseWindow<UIZhuBoPkDetailView>();
                                    DDZUIMgr.Instance.CloseWindow<UIZhuBoPkControlView>();
                                }
                            }
                            else GameCommon.ShowTips(info1.errMsg);
                        }
                        else GameCommon.ShowTips("网络异常，请稍候~");
                        break;
                    }
                case "anchorPkBubble":
                    {
                        var bubbleInfo = (netPackage.registerObj as AnchorPkBubbleInfoPackage)?.result;
                        if (bubbleInfo != null)
                        {
                            if (bubbleInfo.code == 0)
                            {
                                // A "{}" placeholder in the server text is replaced by the
                                // formatted chip amount in the highlight colour before queuing;
                                // text without it is used as sent.
                                if (bubbleInfo.bubbleText.Contains("{}"))
                                {
                                    bubbleInfo.bubbleText = bubbleInfo.bubbleText.Replace("{}", "<color=#FFBC1A>" + GameCommon.ConvertLongNum2DisplayStrNew(bubbleInfo.chip) + "</color>");
                                }
                                BubbleTextQueue.Enqueue(bubbleInfo.bubbleText);
                                // The bubble is shown only by opening a new tips view; if one is
                                // already open, the text is just queued.
                                if (!DDZUIMgr.Instance.GetWindowActive<UIZhuBoPkTipsView>())
                                {
                                    DDZUIMgr.Instance.OpenWindow<UIZhuBoPkTipsView>((UIBaseView view) =>
                                    {
                                        ((UIZhuBoPkTipsView)view).SetBubbleText(bubbleInfo.bubbleText, 2);
                                    });
                                }
                            }
                            else GameCommon.ShowTips(bubbleInfo.errMsg);
                        }
                        else GameCommon.ShowTips("网络异常，请稍候~");
                        break;
                    }
                case "assistGreatChipRes":
                    var info2 = (netPackage.registerObj as AnchorInPkInfoPackage)?.result;
                    if (info2 != null)
                    {
                        // On channels other than the one named here, the snapshot is replaced and
                        // a popup of type assistGreatChipRes with sort weight 8 is added through
                        // PopWindMgr; on that channel the reply is ignored.
                        if (!Singleton<EvmeTia.AppInfoManager>.Instance.GetChannelName().Equals("TUYOOZB"))
                        {
                            AnchorInPkInfoResult = info2;
                            mode = AnchorInPkInfoResult.mode;
                            Add2ShowList("assistGreatChipRes", 8);
                        }
                    }
                    else GameCommon.ShowTips("网络异常，请稍候~");
                    break;
                case "fansAssistRecord":
                    var info3 = (netPackage.registerObj as PkHelpListInfoPackage)?.result;
                    if (info3 != null)
                    {
                        if (info3.code == 0)
                        {
                            AnchorPkHelpInfoResult = info3;
                            DDZUIMgr.Instance.OpenWindow<UIPkRecordHelpListView>();
                        }
                        else GameCommon.ShowTips(info3.errMsg);
                    }
                    else GameCommon.ShowTips("网络异常，请稍候~");
                    break;
                case "anchorPkProfile":
                    var info4 = (netPackage.registerObj as PkAnchorProfileInfoPackage)?.result;
                    if (info4 != null)
                    {
                        if (info4.code == 0)
                        {
                            AnchorProfileInfoResult = info4;
                            DDZUIMgr.Instance.OpenWindow<UIPkRecordListView>();
                        }
                        else GameCommon.ShowTips(info4.errMsg);
                    }
                    else GameCommon.ShowTips("网络异常，请稍候~");
                    break;
                // Assist ranking pages append to the list from the last anchorPkProfile reply,
                // while myRank, maxPage and page are overwritten. The stored profile must already
                // exist, because its fields are written without a null check.
                case "anchorPkAssistRank":
                    var info6 = (netPackage.registerObj as PkAnchorProfileInfoPackage)?.result;
                    if (info6 != null)
                    {
                        if (info6.code == 0)
                        {
                            AnchorProfileInfoResult.myRank = info6.myRank;
                            AnchorProfileInfoResult.maxPage = info6.maxPage;
                            AnchorProfileInfoResult.page = info6.page;
                            if (AnchorProfileInfoResult.assistRank != null)
                            {
                                AnchorProfileInfoResult.assistRank.AddRange(info6.assistRank);
                            }
                            else
                            {
                                AnchorProfileInfoResult.assistRank = info6.assistRank;
                            }
                            EventCenter.Instance.SendEvent(UIEventType.UI_ZHUBOPK_UPDATE_HELPRECORD);
                        }
                        else GameCommon.ShowTips(info6.errMsg);
                    }
                    else GameCommon.ShowTips("网络异常，请稍候~");
                    break;
                case "anchorPkRank":
                    var info5 = (netPackage.registerObj as PkAnchorRankingInfoPackage)?.result;
                    if (info5 != null)
                    {
                        if (info5.code == 0)
                        {
                            AnchorRankingInfoResult = info5;
                            DDZUIMgr.Instance.OpenWindow<UIZhuBoPkRankingsView>();
                        }
                        else GameCommon.ShowTips(info5.errMsg);
                    }
                    else GameCommon.ShowTips("网络异常，请稍候~");
                    break;
            }
        }

        /// <summary>
        /// The reply lands in the anchorPkList case and raises UI_ZHUBOPKLIST_UPDATE.
        /// </summary>
        public void SendBaseReq()
        {
            var netSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "anchorPkList");
            QMsgService.Instance.SendMsg(netSendPackage);
        }

        /// <summary>
        /// Called after every assist set or cancel reply to refresh the fans view.
        /// </summary>
        public void SendBaseFansReq()
        {
            var netSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "fansAssistMain");
            QMsgService.Instance.SendMsg(netSendPackage);
        }

        /// <summary>
        /// Asks for challenge options for the anchor at targetChallengeIndex; a success reply opens
        /// the settings view. The request is still sent when the index is out of range, with
        /// toUserId left as built.
        /// </summary>
        public void SendChallengeSettingReq()
        {
            var netSendPackage = QMessageTools.GetBaseSendPackage<PkOptVo>("dizhu", "anchorPkOpt");
            var targetReq = netSendPackage.@params as PkOptVo;
            if (targetReq != null)
            {
                if (targetChallengeIndex < AnchorPkInfo.anchorList.Count)
                {
                    targetReq.toUserId = AnchorPkInfo.anchorList[targetChallengeIndex].userId;
                }

                QMsgService.Instance.SendMsg(netSendPackage);
            }
        }

        public void SendFansHelpReq(int userId)
        {
            var netSendPackage = QMessageTools.GetBaseSendPackage<PkHelpVo>("dizhu", "pkSetAssist");
            var targetReq = netSendPackage.@params as PkHelpVo;
            if (targetReq != null)
            {
                targetReq.anchorUid = userId;
                QMsgService.Instance.SendMsg(netSendPackage);
            }
        }

        public void SendFansHelpCancelReq(int userId)
        {
            var netSendPackage = QMessageTools.GetBaseSendPackage<PkHelpVo>("dizhu", "pkCancelAssist");
            var targetReq = netSendPackage.@params as PkHelpVo;
            if (targetReq != null)
            {
                targetReq.anchorUid = userId;
                QMsgService.Instance.SendMsg(netSendPackage);
            }
        }

        /// <summary>
        /// Sends the chosen options to the selected anchor and stores opt.mode before any reply
        /// arrives. It also logs an analytics event whose parameters alternate key and value: card1
        /// is the mode name and card2 the play mode.
        /// </summary>
        public void SendPkOptMsg(PkChallengeSettingInfoOptVo opt)
        {
            var netSendPackage = QMessageTools.GetBaseSendPackage<ChallengeSettingVo>("dizhu", "anchorPkReq");
            var targetReq = netSendPackage.@params as ChallengeSettingVo;
            if (targetReq != null)
            {
                if (targetChallengeIndex < AnchorPkInfo.anchorList.Count)
                {
                    targetReq.toUserId = AnchorPkInfo.anchorList[targetChallengeIndex].userId;
                }

                targetReq.pkOpt = opt;
                mode = opt.mode;
                var eventParams = new[] {
                    "card1",
                    mode == 1 ? "duoqi" : "jingsu",
                    "card2",
                    opt.playMode};
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "zhuboPk", eventParams);
                QMsgService.Instance.SendMsg(netSendPackage);
            }
        }

        /// <summary>
        /// The anchorPkReqReply case closes the reply view when the returned code is 0.
        /// </summary>
        public void SendPkOptReplyMsg(int reply, int fromUserId)
        {
            var netSendPackage = QMessageTools.GetBaseSendPackage<ChallengeReplyVo>("dizhu", "anchorPkReqReply");
            var targetReq = netSendPackage.@params as ChallengeReplyVo;
            if (targetReq != null)
            {
                targetReq.reply = reply;
                targetReq.fromUserId = fromUserId;
                QMsgService.Instance.SendMsg(netSendPackage);
            }
        }

        /// <summary>
        /// The server's anchorPkGiveUp reply carries the bubble text handled in Msg_Handler.
        /// </summary>
        public void SendRenShuReq()
        {
            var netSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "anchorPkGiveUp");
            QMsgService.Instance.SendMsg(netSendPackage);
        }

        /// <summary>
        /// Counts against Time.realtimeSinceStartup, which keeps running when Time.timeScale
        /// changes, and truncates to whole seconds each frame. For example, with 12.7 seconds to go
        /// leftTime is 12; once the end passes, the loop exits and leftTime becomes 0.
        /// </summary>
        IEnumerator CountdownCoroutineRealtime(float waitTime)
        {
            float realtimeSinceStartup = Time.realtimeSinceStartup;
            float endTime = realtimeSinceStartup + waitTime;
            
            while (Time.realtimeSinceStartup < endTime)
            {
                this.leftTime = (int)(endTime - Time.realtimeSinceStartup);
                yield return null;
            }
            this.leftTime = 0;
        }

        /// <summary>
        /// The PopWindData goes to PopWindMgr's show list with the given weight; param may be null.
        /// </summary>
        private void Add2ShowList(string type, int sortWeights, Dictionary<string, object> param = null)
        {
            PopWindData popWindData = new PopWindData()
            {
                type = type,
                sortWeights = sortWeights,
                paramsDic = param,
            };
            PopWindMgr.Instance.AddPopWindToShowList(popWindData);
        }

        public void SendHelpRecordFansReq()
        {
            var netSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "fansAssistRecord");
            QMsgService.Instance.SendMsg(netSendPackage);
        }

        /// <summary>
        /// The reply replaces AnchorProfileInfoResult and opens the record list view, whose ranking
        /// later pages extend.
        /// </summary>
        public void SendAnchorInfoReq(int anchorUid, int userId)
        {
            var netSendPackage = QMessageTools.GetBaseSendPackage<AnchorProfileVo>("dizhu", "anchorPkProfile");
            var targetReq = netSendPackage.@params as AnchorProfileVo;
            if (targetReq != null)
            {
                targetReq.userId = userId;
                targetReq.anchorUid = anchorUid;
                QMsgService.Instance.SendMsg(netSendPackage);
            }
        }

        /// <summary>
        /// Page defaults to 0. Each reply appends to the stored ranking, so asking for the same
        /// page twice adds its entries twice.
        /// </summary>
        public void SendAnchorHelpInfoReq(int anchorUid, int userId, int page = 0)
        {
            var netSendPackage = QMessageTools.GetBaseSendPackage<AnchorProfileVo>("dizhu", "anchorPkAssistRank");
            var targetReq = netSendPackage.@params as AnchorProfileVo;
            if (targetReq != null)
            {
                targetReq.userId = userId;
                targetReq.anchorUid = anchorUid;
                targetReq.page = page;
                QMsgService.Instance.SendMsg(netSendPackage);
            }
        }

        public void SendZhuBoPkRankingReq()
        {
            var netSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "anchorPkRank");
            QMsgService.Instance.SendMsg(netSendPackage);
        }

        /// <summary>
        /// Bubble texts from give-up and bubble replies, queued in arrival order whether or not a
        /// tips view was opened for them.
        /// </summary>
        public Queue<string> BubbleTextQueue = new Queue<string>();
    }
}
