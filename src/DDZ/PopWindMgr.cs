/*
 * Runs a priority queue of popups and shows them one at a time. Other code adds PopWindData
 * entries keyed by a type string, and a per-frame Update opens the window for the head entry, then
 * polls that window and drops the entry once it goes from open to closed. Sorting by sortWeights
 * keeps the entry on screen at the head and reorders only the rest. Room-config and quick-start
 * responses become queue entries or direct window opens; the room-config path is deferred through
 * a short coroutine that reads the latest stored config. A relogin event clears the queue, and a
 * switch can pause all showing.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using DDZ.Table;
using DDZ.UI;

using EvmeTia;

namespace DDZ
{
    /// <summary>
    /// Singleton MonoBehaviour whose Update drives the queue, so popups advance only while this
    /// component is enabled and receiving Update calls.
    /// </summary>
    public class PopWindMgr : MonoSingleton<PopWindMgr>
    {
        /// <summary>
        /// When false, Update neither opens the next popup nor checks whether the current one
        /// closed, so the queue stays frozen. Entries can still be added, and sorting then reorders
        /// the whole list, head included.
        /// </summary>
        bool showSwitch;
        int popInterval = 0;
        /// <summary>
        /// Pending popups in display order. Index 0 is the entry being shown or about to be opened.
        /// An entry leaves when its window is seen to close, when its handler drops it, or through
        /// the public remove and clear methods. A sort while a popup is current assigns a new list
        /// object here, so a reference taken earlier does not follow later changes.
        /// </summary>
        public List<PopWindData> showPopWindList = null;
        /// <summary>
        /// The entry whose window was last opened. Update compares it with the head by reference,
        /// so a different object at index 0, even one of the same type, counts as new and is
        /// opened.
        /// </summary>
        PopWindData currentShowPopWind = null;
        /// <summary>
        /// Whether the current popup's window was active on the previous poll. Removal needs this
        /// to be true and the new poll to be false, so a window must be seen open at least once
        /// before its closing counts.
        /// </summary>
        bool showWindoLastState = false;
        // 用来请求快速开局弹窗，用于回调中传参
        GetRoomBaseConfVo tempRoomBaseConfVo = null;
        /// <summary>
        /// Resets all queue state: a fresh empty list, no current entry, no open history, the
        /// switch on and no stored room config.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            showPopWindList = new List<PopWindData>();
            currentShowPopWind = null;
            showWindoLastState = false;
            showSwitch = true;
            popInterval = 0;
            tempRoomBaseConfVo = null;
        }

        /// <summary>
        /// Subscribes to the "dizhu" channel for the popwnd_list reply. It also clears the queue on
        /// one-key relogin, so entries from the earlier session are not shown afterwards.
        /// </summary>
        protected override void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", PopWindMgrDizhuMsgRspHandler);
            EventCenter.Instance.Register(EventID.MsgOneKeyReLogin, ClearPopWindShowList);
        }

        /// <summary>
        /// Uses the same handler references as RegisterMsg, which is what lets both subscriptions
        /// be removed.
        /// </summary>
        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", PopWindMgrDizhuMsgRspHandler);
            EventCenter.Instance.Unregister(EventID.MsgOneKeyReLogin, ClearPopWindShowList);
        }

        /// <summary>
        /// Per-frame driver. A new head is opened once, and on later frames the same head is only
        /// polled for closing. After a removal, the next frame sees a different head and opens it,
        /// so consecutive popups are at least one frame apart.
        /// </summary>
        private void Update()
        {
            if(showSwitch)
            {
                if (showPopWindList != null && showPopWindList.Count > 0)
                {
                    // The head is already open, so only its window is polled. The poll itself
                    // removes the entry once the window closes; nothing else happens this frame.
                    if (showPopWindList[0] == currentShowPopWind)
                    {
                        CheckWhetherCurrentWindClose(currentShowPopWind.type);
                        return;
                    }
                    // Recorded before opening, because the rewardPop case reads its parameters
                    // from this field and later frames use it to skip reopening.
                    currentShowPopWind = showPopWindList[0];
                    ToPopWindByType(currentShowPopWind.type);
                }
                else
                {
                    // With the queue empty, forgetting the current entry lets a later-added entry
                    // be opened even if it is the same object.
                    currentShowPopWind = null;
                }
            }
        }

        /// <summary>
        /// 弹窗控制器根据弹窗类型决定弹出什么页面
        /// </summary>
        /// <param name="type"></param>
        private void ToPopWindByType(string type)
        {
            // Each type maps to one window or request. CheckWhetherCurrentWindClose and
            // CheckThePopWindWhetherIsShowing must watch the same window for that type, so a new
            // type or a changed window needs matching cases there.
            switch(type)
            {
                case "pochan":
                    // No window is opened here, only the startup-fund request. The close check
                    // watches UIStartupFundView, so the entry leaves the queue after that view has
                    // been shown and then hidden.
                    MonoSingleton<StartupFundMgr>.Instance.SendApplyStartupFund();
                    //GA -GA
                    GAManager.Instance.track("GameWinPopJiuJiJin");

                    break;
                case "pochangift":
                  
                    //检查是否有超休大厅
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableXL>())
                    {
                        // Inside the table shown by UITableXL, the XL resurgence gift is used
                        // whatever _resurgenceWindowType holds.
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIXLResurgenceGiftView>();
                    }
                    else
                    {
                        // Outside it, _resurgenceWindowType picks the variant: 0 opens the plain
                        // view, 1 the B view and 2 the C view. The C view is opened only when not
                        // in replay.
                        if (MonoSingleton<GameFinishGiftMgr>.Instance._resurgenceWindowType == 0)
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIResurgenceGiftView>();
                        }
                        else if (MonoSingleton<GameFinishGiftMgr>.Instance._resurgenceWindowType == 1)
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIResurgenceGiftBView>();
                        }
                        else if (MonoSingleton<GameFinishGiftMgr>.Instance._resurgenceWindowType == 2)
                        {
                            if (!MonoSingleton<ReplayManager>.Instance.isReplay)
                            {
                                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIResurgenceGiftCView>();
                            }
                        }
                    }

                   
                    //GA -GA
                    GAManager.Instance.track("GameWinPopPoChanGift");
                    break;
                case "baopei":
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBaopeiView>();

                    //GA -GA
                    GAManager.Instance.track("GameWinPopBaoPei");
                    break;
                case "mianshu":

                    //回放和练习场不弹窗
                    if(MonoSingleton<ReplayManager>.Instance.isReplay)
                    {
                        // In replay the item is dropped from the head with nothing opened, since
                        // its view never becomes active and the open-to-closed check would never
                        // fire for it.
                        showPopWindList.RemoveAt(0);
                        return;
                    }

                    // The view opens first, then the free-loss badge info is requested from
                    // MianshuMgr; the vip variant below does the same with its own view.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuView>();
                    //GA -GA
                    GAManager.Instance.track("GameWinPopMianShu");
                    MianshuMgr.Instance.SendReqMianshuInfo();//请求免输角标显示信息
                    break;
                case "mianshuvip":
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuVipView>();
                    MianshuMgr.Instance.SendReqMianshuInfo();//请求免输角标显示信息
                    break;
                case "zhuanyun":
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIZhuanyunView>();

                    //GA -GA
                    GAManager.Instance.track("GameWinPopZhuanYun");

                    break;
                case "zhuanyunvip":
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIZhuanyunVipView>();
                    break;
                case "jinbibuzu":
                    // The callback given to OpenWindow raises OnStoreClose and OnRefreshRedNum.
                    // The close check for this type watches UIStoreViewInGame.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((view) => {
                        EventCenter.Instance.SendEvent(EventID.OnStoreClose);
                        EventCenter.Instance.SendEvent(EventID.OnRefreshRedNum);
                    });
                    break;
                case "quickstartBundle":
                    {
                        // Opened through UIQuickStartGiftMgr rather than DDZUIMgr, and the close
                        // check also asks that manager, through IsActiveWindow.
                        UIQuickStartGiftMgr.Instance.OpenWindow((view) => 
                        {
                            EventCenter.Instance.SendEvent(EventID.OnStoreClose);
                            EventCenter.Instance.SendEvent(EventID.OnRefreshRedNum);
                        });
                    }
                    break;
                case "rewardPop":
                    {
                        // Reads the keys written by AddRewardPopToPopWindowByRewardList. An entry
                        // of this type built another way must carry rewardList, btnText and
                        // showCloseBtn with these types, or the dictionary lookups and casts
                        // throw.
                        List<RewardItem> rewardsList = (List<RewardItem>)currentShowPopWind.paramsDic["rewardList"];
                        string btnText = currentShowPopWind.paramsDic["btnText"].ToString();
                        RewardPopupsCallback callBack = currentShowPopWind.rewardCallback;
                        bool showCloseBtn = (bool)currentShowPopWind.paramsDic["showCloseBtn"];
                        // With showCloseBtn, the button image is set first and the longer
                        // OpenWindowNormal overload is used, with a null second callback and "确定"
                        // text. Otherwise the three-argument overload is used.
                        if(showCloseBtn)
                        {
                            UIRewardPopupsMgr.Instance.SetBtnLabel("", "UI/Atlas/comment/button_word/icon_video.png");
                            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardsList, null, "确定", callBack,btnText);
                        }
                        else
                        {
                            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardsList, callBack,btnText);
                        }
                    }
                    break;
                case "newbiephoneBillGain":  //收取入口券
                    //收取牌位积分奖励到红包
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableRedBagExchangeView>(true);
                    break;
                case "newbiephoneTaskRefresh":   //任务刷新
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableRedBagExchangeView>();
                    break;
                case "shengchang":
                    //新手引导大厅 -- 
                    Singleton<PushWindowMgr>.Instance.toPushWindowList.Add("popwnd.uiUpgradeTable");
                    if (Singleton<PushWindowMgr>.Instance.toPushWindowList.Count == 1)
                        Singleton<PushWindowMgr>.Instance.StartPushWindow();

                    break;
                case "wuxianjinbi":
                    //回放和练习场不弹窗
                    if(MonoSingleton<ReplayManager>.Instance.isReplay)
                    {
                        showPopWindList.RemoveAt(0);
                        return;
                    }

                    //获取当前机器本地时间戳UTC unix，  如果获取过说明当天24小时内已查看
                    float last24ts = PlayerPrefs.GetFloat("wxjb_close_24h", -1);
                    DateTime now = DateTime.Now;
                    now = now.ToUniversalTime();//转换为世界时间
                    // 621355968000000000 is the tick count at 1970-01-01 UTC, and a tick is 100
                    // ns, so dividing by 10000000 gives whole Unix seconds. The long division
                    // truncates before the conversion to float.
                    float nowUtc = (now.Ticks - 621355968000000000) / 10000000;
                    float day = 86400;
                    // All three outcomes open the same view. With no stored time, or one at least
                    // 86400 seconds old, the tip type is left as it was, and the old time is reset
                    // to -1. A time under a day old sets tip type 4. Example: stored 1000 and now
                    // 50000 gives 49000 < 86400, so type 4.
                    if (last24ts == -1)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIWXJBUseTipView>();
                    }
                    else
                    {
                        if (nowUtc - last24ts < day)
                        {
                            Singleton<UIWXJBGiftMgr>.Instance.wxjbTipType = 4;
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIWXJBUseTipView>();
                        }
                        else
                        {
                            PlayerPrefs.SetFloat("wxjb_close_24h", -1);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIWXJBUseTipView>();
                        }
                    }
                    break;
                case "goodComment":
                    //回放和练习场不弹窗
                    if(MonoSingleton<ReplayManager>.Instance.isReplay)
                    {
                        showPopWindList.RemoveAt(0);
                        return;
                    }

                    // Outside replay, the five-star view opens and the close check watches it.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFiveStarView>();
                    break;
                case "assistGreatChipRes":
                    //回放和练习场不弹窗
                    if(MonoSingleton<ReplayManager>.Instance.isReplay)
                    {
                        return;
                    }

                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIZhuBoPkJieSuanFansView>();
                    break;
                case "entryTicketBundle":

                    //检查当前是否是引导大厅
                    if(MonoSingleton<GuideManager>.Instance.IsInGuideTable())
                    {
                        //界面调回引导大厅
                        MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(MonoSingleton<GuideManager>.Instance.curModeStr);

                        //将快速开局，金币不足，赢金挑战任务按钮隐藏
                        EventCenter.Instance.SendEvent(EventID.OnGuideQuickStartMaskChange, false);
                        EventCenter.Instance.SendEvent(EventID.OnWinChipChallengeHide, false);

                        // 发送事件，关闭之后的回调是什么
                        Timer.DelayCallBack(1.0f, (_)=>
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGiftRuChangKaJinBiBuGou>((view) => {
                            EventCenter.Instance.SendEvent(EventID.OnRefreshRedNum);
                        }); 
                        });

                    }
                    else
                    {
                         // Outside the guide table, the gift window opens at once and without a
                         // callback.
                         MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGiftRuChangKaJinBiBuGou>();
                    }
                    
                    break;
                case "entryTicketReviveBundle":
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGiftRuChangKaZhuanYun>();
                    break;
                case "topOnceMoreBundle":
                    //重新发送重回巅峰的请求
                    MonoSingleton<ChongHuiDianFengMgr>.Instance.SendChongHuiDianFengMsg();
                    //GA
                    string[] gaArray= {"card1", "passive" };
                    // GA event in the game category, tagged "card1" and "passive".
                    GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "chongHuiDianFengOpen", gaArray);
                    break;
                case "darkCardsKing":
                    // popType selects the view. jinji_failure and juesai_success both open
                    // DarkCardsKingUpGrade. The close check repeats this mapping from the same
                    // DarkCardsKingPopData.
                    if (MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardsKingPopData != null)
                    {
                        DarkCardsKingPop tempkyWinData = MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardsKingPopData;
                        if (tempkyWinData.popType.Equals("jinji_success"))
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DarkCardsKingJoin>();
                        }
                        else if (tempkyWinData.popType.Equals("jinji_failure"))
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DarkCardsKingUpGrade>();
                        }
                        else if (tempkyWinData.popType.Equals("juesai_success"))
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DarkCardsKingUpGrade>();
                        }
                        else if(tempkyWinData.popType.Equals("juesai_end"))
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DarkCardsKingJieSuan>();
                        }
                    }
                    break;
                case "darkCardsMingXing":
                    // A "ticket" tip opens DarkCardObtainTicket when goToRoom is above 0,
                    // otherwise DarkCardObtainTicketTip. A "lose" tip opens DarkCardLoseTicket.
                    if (MonoSingleton<DarkCardManager>.Instance.darkCardStarTip != null)
                    {
                        DarkCardStarTip temDarkCardStarTip = MonoSingleton<DarkCardManager>.Instance.darkCardStarTip;
                        if (temDarkCardStarTip != null)
                        {
                            if (temDarkCardStarTip.popType.Equals("ticket"))
                            {
                                if (temDarkCardStarTip.goToRoom > 0)
                                {
                                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DarkCardObtainTicket>();
                                }
                                else
                                {
                                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DarkCardObtainTicketTip>();
                                }
                            }
                            else if (temDarkCardStarTip.popType.Equals("lose"))
                            {
                                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DarkCardLoseTicket>();
                            }
                        }
                    }
                    break;
                default:
                    // An unknown type is dropped without opening anything. Update then opens the
                    // next head on the following frame, or clears the current entry if the list is
                    // now empty.
                    showPopWindList.RemoveAt(0);
                    break;
            }
        }

        /// <summary>
        ///   _/---\_/---\_/---\_/---\_/---\_/---\_/---\_/---\_
        ///  /                                                    \
        /// 根据弹窗类型检查弹窗是否已经被关闭，用于弹窗拖拽显示拖拽关闭之后要从待显示队列中
        /// 移除当前的弹窗数据，防止空窗口出现卡住死循环的现象
        ///  \                                                     /
        ///   _/---\_/---\_/---\_/---\_/---\_/---\_/---\_/---\_/--- 
        /// </summary>
        /// <param name="type"></param>
        private void CheckWhetherCurrentWindClose(string type)
        {
            // Maps the type to the window ToPopWindByType opened for it and reads whether that
            // window is active now. Types with no case here count as closed.
            bool isOpenState = false;
            switch (type)
            {
                case "pochan":
                    isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStartupFundView>();
                    break;
                case "pochangift":

                    //检查是否有超休大厅
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableXL>())
                    {
                        isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIXLResurgenceGiftView>();
                    }
                    else
                    {
                        // The plain view is the default and is replaced only for types 1 and 2,
                        // matching the choice made when opening.
                        isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIResurgenceGiftView>();
                        if (MonoSingleton<GameFinishGiftMgr>.Instance._resurgenceWindowType == 1)
                        {
                            isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIResurgenceGiftBView>();
                        }
                        else if (MonoSingleton<GameFinishGiftMgr>.Instance._resurgenceWindowType == 2)
                        {
                            isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIResurgenceGiftCView>();
                        }
                    }

                    break;
                case "baopei":
                    isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBaopeiView>();
                    break;
                case "mianshu":
                    isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIMianshuView>();
                    break;
                case "mianshuvip":
                    isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIMianshuVipView>();
                    break;
                case "zhuanyun":
                    isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIZhuanyunView>();
                    break;
                case "zhuanyunvip":
                    isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIZhuanyunVipView>();
                    break;
                case "jinbibuzu":
                    isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStoreViewInGame>();
                    break;
                case "quickstartBundle":
                    isOpenState = MonoSingleton<UIQuickStartGiftMgr>.Instance.IsActiveWindow();
                    break;
                case "rewardPop":
                    isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIRewardPopupsView>();
                    break;
                case "newbiephoneBillGain":
                    isOpenState = false;
                    break;
                case "newbiephoneTaskRefresh":
                    isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableRedBagExchangeView>();
                    break;
                case "shengchang":
                    //新手引导大厅 -- 
                    isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIUpgradeTableView>();
                    break;
                case "wuxianjinbi":
                    isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIWXJBUseTipView>();
                    break;
                case "goodComment":
                    isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIFiveStarView>();
                    break;
                case "entryTicketBundle":
                    isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGiftRuChangKaJinBiBuGou>();
                    break;
                case "entryTicketReviveBundle":
                    isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGiftRuChangKaZhuanYun>();
                    break;
                case "topOnceMoreBundle":
                    isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIChongHuiDianFengView>();
                    break;
                case "darkCardsKing":
                    // Reads the same DarkCardsKingPopData as the open side. A null value or an
                    // unmatched popType counts as closed.
                    if (MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardsKingPopData != null)
                    {
                        DarkCardsKingPop tempkyWinData = MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardsKingPopData;
                        if (tempkyWinData.popType.Equals("jinji_success"))
                        {
                            isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DarkCardsKingJoin>();
                        }
                        else if (tempkyWinData.popType.Equals("jinji_failure"))
                        {
                            isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DarkCardsKingUpGrade>();
                        }
                        else if (tempkyWinData.popType.Equals("juesai_success"))
                        {
                            isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DarkCardsKingUpGrade>();
                        }
                        else if (tempkyWinData.popType.Equals("juesai_end"))
                        {
                            isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DarkCardsKingJieSuan>();
                        }
                        else
                        {
                            isOpenState = false;
                        }
                    }
                    else
                    {
                        isOpenState = false;
                    }
                    break;
                case "darkCardsMingXing":
                    // Same selection as the open side from darkCardStarTip. A null tip or another
                    // popType counts as closed.
                    DarkCardStarTip temDarkCardStarTip = MonoSingleton<DarkCardManager>.Instance.darkCardStarTip;
                    if (temDarkCardStarTip != null)
                    {
                        if (temDarkCardStarTip.popType.Equals("ticket"))
                        {
                            if (temDarkCardStarTip.goToRoom > 0)
                            {
                                isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DarkCardObtainTicket>();
                            }
                            else
                            {
                                isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DarkCardObtainTicketTip>();
                            }
                        }
                        else if (temDarkCardStarTip.popType.Equals("lose"))
                        {
                            isOpenState = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DarkCardLoseTicket>();
                        }
                        else
                        {
                            isOpenState = false;
                        }
                    }
                    else
                    {
                        isOpenState = false;
                    }
                    break;
                default:
                    isOpenState = false;
                    break;
            }

            // Edge trigger: an entry is removed only on the poll where its window goes from active
            // to inactive. Example: polls reading false, true, true, false remove the entry on the
            // fourth.
            if (showWindoLastState && !isOpenState)
            {
                showPopWindList.RemoveAt(0);

                // OnPopThawInteractableTrue is sent only when the queue empties through this close
                // path. It is not sent when a handler drops entries or the list is cleared.
                if(showPopWindList.Count == 0)
                {
                    EventCenter.Instance.SendEvent(EventID.PopThawInteractableTrue);
                }
            }

            // Stored after the removal test. After a removal the value is false, so the next entry
            // starts with no open history.
            showWindoLastState = isOpenState;
        }

        /// <summary>
        /// 对需要显示的弹窗按加权优先级排列
        /// </summary>
        private void UpdateShowWindListSort()
        {
            // While a popup is current, index 0 is held and only the tail is sorted, so the window
            // on screen keeps its place. With the switch off or nothing current, the whole list is
            // sorted.
            if(showSwitch && currentShowPopWind != null)
            {
                List<PopWindData> temp = showPopWindList.GetRange(1, showPopWindList.Count - 1);
                // Subtracting left from right sorts by descending sortWeights. Example: head 10
                // followed by 5 and 20 becomes 10, 20, 5. List.Sort is not stable, so entries with
                // equal weights may change order.
                temp.Sort((left, right) => right.sortWeights - left.sortWeights);
                temp.Insert(0, showPopWindList[0]);
                showPopWindList = temp;
            }
            else
            {
                showPopWindList.Sort((left, right) => right.sortWeights - left.sortWeights);
            }

            // Builds a "[type,weight]" string for the log only.
            string tempStr = "";
            foreach(var item in showPopWindList)
            {
                tempStr += "[" + item.type + "," + item.sortWeights.ToString() + "]";
            }
            QDebug.Log("sortList=" + tempStr);
        }

        /// <summary>
        /// 添加进弹窗显示队列
        /// </summary>
        /// <param name="popWind"></param>
        /// <returns></returns>
        public int AddPopWindToShowList(PopWindData popWind)
        {
            QDebug.Log("AddPopWindToShowList--->in");
            // Appends and then sorts, so the final position depends on sortWeights, and a new
            // entry never goes ahead of a held head. Returns 1 on success, or 0 after logging any
            // exception.
            try
            {
                showPopWindList.Add(popWind);
                UpdateShowWindListSort();
                return 1;
            }
            catch (Exception e)
            {
                QDebug.LogError("AddPopWindToShowList error!  exception: " + e.Message);
            }
            return 0;
        }

        /// <summary>
        /// 指定索引添加进弹窗显示队列
        /// </summary>
        /// <param name="popWind"></param>
        /// <returns></returns>
        public int InsertPopWindToShowList(int index, PopWindData popWind)
        {
            QDebug.Log("InsertPopWindToShowList--->in");
            try
            {
                // The index matters only when it is 0 while a popup is current; the rest is
                // re-sorted. At index 0 the new entry becomes the held head, and Update opens it
                // on the next frame. An out-of-range index is caught and returns 0.
                showPopWindList.Insert(index, popWind);
                UpdateShowWindListSort();
                return 1;
            }
            catch(Exception e)
            {
                QDebug.LogError("InsertPopWindToShowList error!  exception: " + e.Message);
            }
            return 0;
        }

        /// <summary>
        /// 从弹窗显示队列中删除弹窗，默认第一个
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int RemovePopWindFromShowList(int index = 0)
        {
            try
            {
                 // An empty list returns 0 without trying. On a non-empty list, a bad index is
                 // caught, logged and also returns 0. Removing index 0 makes Update open the new
                 // head on the next frame.
                 if (showPopWindList.Count>0)
                 {
                    showPopWindList.RemoveAt(index);
                    return 1;
                 }
                 return 0;
            }
            catch(Exception e)
            {
                QDebug.LogError("RemovePopWindFromShowList error!  exception: " + e.Message);
            }
            return 0;
        }
        
        /// <summary>
        /// 清空弹窗显示队列
        /// </summary>
        public void ClearPopWindShowList()
        {
            QDebug.Log("ClearPopWindShowList");

            // The null check covers a call before Init has created the list.
            if (showPopWindList != null)
            {
                showPopWindList.Clear();
            }
            
            // Forgetting the current entry and its open history makes the next added entry open
            // fresh. Windows already on screen are not closed here.
            currentShowPopWind = null;
            showWindoLastState = false;
        }

        /// <summary>
        /// 改变弹窗控制开关
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        public bool ChangeShowSwitch(bool flag)
        {
            // Returns the value just set.
            showSwitch = flag;
            QDebug.Log("PopWindMgr.ChangeShowSwitch----->showSwitch=" + showSwitch);
            return showSwitch;
        }

        /// <summary>
        /// 查询某类弹框是否正在显示中
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool CheckThePopWindWhetherIsShowing(string type)
        {
            // Answers from live window state only, not from the queue, so a type still waiting in
            // the queue reports false. Types without a case here, such as goodComment and the
            // dark-card types, always report false.
            bool isShowing;
            switch (type)
            {
                case "pochan":
                    isShowing = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStartupFundView>();
                    break;
                case "pochangift":


                    //检查是否有超休大厅
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableXL>())
                    {
                        isShowing = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIXLResurgenceGiftView>();
                    }
                    else
                    {
                        // Same resurgence-gift choice as the open and close checks.
                        isShowing = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIResurgenceGiftView>();
                        if (MonoSingleton<GameFinishGiftMgr>.Instance._resurgenceWindowType == 1)
                        {
                            isShowing = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIResurgenceGiftBView>();
                        }
                        else if (MonoSingleton<GameFinishGiftMgr>.Instance._resurgenceWindowType == 2)
                        {
                            isShowing = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIResurgenceGiftCView>();
                        }
                    }

                    break;
                case "baopei":
                    isShowing = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBaopeiView>();
                    break;
                case "mianshu":
                    isShowing = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIMianshuView>();
                    break;
                case "mianshuvip":
                    isShowing = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIMianshuVipView>();
                    break;
                case "zhuanyun":
                    isShowing = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIZhuanyunView>();
                    break;
                case "zhuanyunvip":
                    isShowing = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIZhuanyunVipView>();
                    break;
                case "jinbibuzu":
                    isShowing = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStoreViewInGame>();
                    break;
                case "quickstartBundle":
                    isShowing = MonoSingleton<UIQuickStartGiftMgr>.Instance.IsActiveWindow();
                    break;
                case "rewardPop":
                    isShowing = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIRewardPopupsView>();
                    break;
                case "newbiephoneBillGain":
                    isShowing = false;
                    break;
                case "newbiephoneTaskRefresh":
                    isShowing = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableRedBagExchangeView>();
                    break;
                case "shengchang":
                    isShowing = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIUpgradeTableView>();
                    break;
                case "wuxianjinbi":
                    isShowing = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIWXJBUseTipView>();
                    break;
                case "entryTicketBundle":
                    isShowing = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGiftRuChangKaJinBiBuGou>();
                    break;
                case "entryTicketReviveBundle":
                    isShowing = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGiftRuChangKaZhuanYun>();
                    break;
                case "topOnceMoreBundle":
                    isShowing = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIChongHuiDianFengView>();
                    break;
                default :
                    isShowing = false;
                    break;
            }
            return isShowing;
        }

        /*各个弹窗的工具方法*/
        //添加奖励弹窗
        public void AddRewardPopToPopWindowByRewardList(List<RewardItem> promptRewardsList, bool isBill = false, int sortWeights = 10
                                                                                    , string btnText = "确定", bool showCloseBtn = false, RewardPopupsCallback callback = null)
        {
            // Packs the reward list, button text and close-button flag into paramsDic under the
            // exact keys the rewardPop case reads. The default weight is 10.
            PopWindData prl = new PopWindData();
            prl.type = "rewardPop";
            prl.paramsDic = new Dictionary<string, object>();
            prl.paramsDic["rewardList"] = promptRewardsList;
            prl.paramsDic["btnText"] = btnText;
            prl.paramsDic["showCloseBtn"] = showCloseBtn;
            prl.sortWeights = sortWeights;
            // Callback precedence: an explicit callback first, then BillCloseWindow when isBill is
            // true, then the plain CloseWindowNormal.
            if (callback != null)
            {
                prl.rewardCallback = callback;
            }
            else if (isBill)
            {
                prl.rewardCallback = BillCloseWindow;
            }
            else
            {
                prl.rewardCallback = UIRewardPopupsMgr.Instance.CloseWindowNormal;
            }
            MonoSingleton<PopWindMgr>.Instance.AddPopWindToShowList(prl);
        }

        /// <summary>
        /// Raises OnBillFinish before closing the reward window.
        /// </summary>
        private void BillCloseWindow()
        {
            EventCenter.Instance.SendEvent(EventID.OnBillFinish);
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
        }

        //发送请求读取弹窗列表
        public void SendReqPopwndList()
        {
            // Sends the list request on the dizhu channel. The reply comes back through
            // PopWindMgrDizhuMsgRspHandler.
            BaseNetSendPackage mes = QMessageTools.GetBaseSendPackage("dizhu", "popwnd_list");
            QMsgService.Instance.SendMsg(mes);
        }

        /// <summary>
        /// Every dizhu message reaches this handler, and only the popwnd_list action is passed on.
        /// </summary>
        protected void PopWindMgrDizhuMsgRspHandler(TMsgBody netpackage)
        {
            string actionName = netpackage.ActionName;
            if (actionName != null && actionName == "popwnd_list")
            {
                PopwndListHanlder(netpackage);
            }
        }

        //接收回应弹窗编号列表
        protected void PopwndListHanlder(TMsgBody netpackage)
        {
            // Nothing is queued from this reply. Only entries whose typeId is popwnd.product are
            // kept, in ChargeRebateMgr.paramountData, and with several such entries the last one
            // wins.
            ChargeRebatePopwndListPackage msg = netpackage.registerObj as ChargeRebatePopwndListPackage;
            PopwndListPackage result = msg.result;

            if(result.popwndList != null)
            {
                for(int i=0;i<result.popwndList.Count;i++)
                {
                    ChargeRebatePopWindData chargeRebateWindData = result.popwndList[i];
                    if(chargeRebateWindData.typeId == "popwnd.product")
                    {
                        Singleton<ChargeRebateMgr>.Instance.paramountData = chargeRebateWindData;
                    }
                }
            }
        }

#region
        /// <summary>
        /// 延迟显示破产窗口 和 补足窗口
        /// </summary>
        /// <returns></returns>
        IEnumerator DelayToShowPochanAndJinbiBuzu()
        {
            // Waits 0.3 seconds. The caller stops and restarts this coroutine on every call, so
            // calls within that span collapse into one run on the newest config.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);

            // The config is read only after the wait, and a null config ends the run with nothing
            // queued.
            GetRoomBaseConfVo getRoomBaseConf = tempRoomBaseConfVo;
            if (getRoomBaseConf == null)
            {
                yield break;
            }
            int window = getRoomBaseConf.window;

            //快速开局礼包
            MonoSingleton<UIQuickStartGiftMgr>.Instance.quickStartBundle = getRoomBaseConf.quickstartBundle;

            //整合于此其中
            Singleton<PochanMgr>.Instance.quickStartBundle = getRoomBaseConf.quickstartBundle;

            // Priority is the quick-start bundle, then the entry-ticket bundle, then params; only
            // the first one present is acted on.
            if (getRoomBaseConf.quickstartBundle != null)   // 这里需要不是直通才会显示破产
            {
                if (CheckThePopWindWhetherIsShowing("quickstartBundle")) 
                {
                    yield break;
                }

                // Unless the quick-start window is already on screen, the whole queue is replaced
                // by this single entry.
                ClearPopWindShowList();
                PopWindData temp = new PopWindData();
                temp.type = "quickstartBundle";
                AddPopWindToShowList(temp);
            }
            else if(getRoomBaseConf.entryTicketBundle != null)  //入场卡消费赠送
            {
                if (CheckThePopWindWhetherIsShowing("entryTicketBundle")) 
                {
                    yield break;
                }
                
                // The bundle is stored in RuChangKaMgr, then the queue is replaced by a single
                // entryTicketBundle entry.
                MonoSingleton<RuChangKaMgr>.Instance.entryTicketGiftBundle = getRoomBaseConf.entryTicketBundle;

                ClearPopWindShowList();
                PopWindData temp = new PopWindData();
                temp.type = "entryTicketBundle";
                AddPopWindToShowList(temp);
            }
            else if (getRoomBaseConf.@params != null)
            {
                RoomParams temp;
                if (getRoomBaseConf.@params.todoTask != null)
                {
                    temp = getRoomBaseConf.@params.todoTask;
                }
                else
                {
                    temp = getRoomBaseConf.@params;
                }
                // Only a pop_order action with nested params does anything. The whole step is
                // skipped while jinbibuzu, pochan or wuxianjinbi is already on screen.
                if (temp.action == "pop_order" && temp.@params != null)
                {
                    //没有勾选旧新手的情况下，才会弹出菜窗口，避免重复弹出的问题
                    if (!CheckThePopWindWhetherIsShowing("jinbibuzu") && !CheckThePopWindWhetherIsShowing("pochan")
                        && !CheckThePopWindWhetherIsShowing("wuxianjinbi"))
                    {
                        RoomParamsParam @params = temp.@params;
                        // window 1 appends pochan without clearing the queue, unlike the
                        // quick-start response path.
                        if (window == 1)
                        {
                            //显示破产窗口
                            PopWindData popWindData = new PopWindData();
                            popWindData.type = "pochan";
                            AddPopWindToShowList(popWindData);
                        }
                        else if (window == 2)
                        {
                            //清空弹窗队列
                            ClearPopWindShowList();
                            if (@params.sub_action != null && @params.sub_action.@params != null)
                            {
                                SubActionParams subActionParams = @params.sub_action.@params;

                                string sub_id = subActionParams.id;
                                string sub_price = subActionParams.price;
                                string sub_name = subActionParams.name;
                                long addchip = subActionParams.addchip;

                                //更新金币补足数据
                                Singleton<PochanMgr>.Instance.UpdateJinbiBuzuData(addchip, sub_id, sub_price, sub_name, getRoomBaseConf.partitionChip);

                                //显示补足窗口
                                PopWindData popWindData = new PopWindData();
                                popWindData.type = "jinbibuzu";
                                AddPopWindToShowList(popWindData);
                                MonoSingleton<GAHelper>.Instance.roomErJiSelectRoomId = @params.roomId.ToString();
                                // The room id is recorded on GAHelper and reported with source
                                // "second_hall".
                                MonoSingleton<GAHelper>.Instance.GANoCoin(@params.roomId.ToString(), "second_hall");
                            }
                        }
                        else if (window == 3)
                        {
                            // userState 0 and 2 show nothing. Any other value stores the info with
                            // tip type 1 and appends wuxianjinbi, without clearing the queue.
                            if (@params.userInfiniteCoinInfo.userState != 0 && @params.userInfiniteCoinInfo.userState != 2)
                            {
                                Singleton<UIWXJBGiftMgr>.Instance.wxjbTipType = 1;
                                Singleton<UIWXJBGiftMgr>.Instance.wxjbUse = @params.userInfiniteCoinInfo;

                                //弹出窗口
                                PopWindData popWindData = new PopWindData();
                                popWindData.type = "wuxianjinbi";
                                AddPopWindToShowList(popWindData);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 检查并且弹出  破产领取 和 补足金币
        /// </summary>
        /// <param name="getRoomBaseConf"></param>
        /// <returns></returns>
        public int CheckAndToPopPochanAndJinbiBuzu(GetRoomBaseConfVo getRoomBaseConf)
        {
            // 延迟显示
            tempRoomBaseConfVo = getRoomBaseConf;
            // Stores the config and restarts the coroutine by name. The string form of
            // StopCoroutine stops only coroutines started by string, which is how this one starts.
            // getRoomBaseConf must be non-null, because its window value is returned at once,
            // before the delayed decision.
            base.StopCoroutine("DelayToShowPochanAndJinbiBuzu");
            base.StartCoroutine("DelayToShowPochanAndJinbiBuzu");
            return tempRoomBaseConfVo.window;
        }

        /// <summary>
        /// 进入桌子检查  破产领取 和 补足金币
        /// </summary>
        /// <returns></returns>
        public int CheckAndToPopPochanAndJinbiBuzu(QuickStartResReadVo result)
        {
            // Returns result.window whatever is shown. Null params show nothing.
            int window = result.window;
            if (result.@params != null)
            {
                /*直通礼包直接弹出直通弹窗，后清空所有弹窗*/
                MonoSingleton<UIQuickStartGiftMgr>.Instance.quickStartBundle = result.@params.quickstartBundle;

                //整合于此其中
                Singleton<PochanMgr>.Instance.quickStartBundle = result.@params.quickstartBundle;

                // Opened directly, bypassing the queue and its sorting. The callback raises
                // OnRefreshRedNum.
                if (result.@params.quickstartBundle != null)
                {
                    GameCommon.ColorDebug("tester say 直通礼包");
                    MonoSingleton<UIQuickStartGiftMgr>.Instance.OpenWindow((view) => 
                    {
                        EventCenter.Instance.SendEvent(EventID.OnRefreshRedNum);
                    });
                }
                else if(result.@params.entryTicketBundle != null)   //入场卡消费赠送
                {
                    // Same guide-table handling as the entryTicketBundle case in ToPopWindByType,
                    // but the window is opened directly instead of through the queue.
                    MonoSingleton<RuChangKaMgr>.Instance.entryTicketGiftBundle = result.@params.entryTicketBundle;
                    
                    //检查当前是否是引导大厅
                    if(MonoSingleton<GuideManager>.Instance.IsInGuideTable())
                    {
                        //界面调回引导大厅
                        MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(MonoSingleton<GuideManager>.Instance.curModeStr);

                        //将快速开局，金币不足，赢金挑战任务按钮隐藏
                        EventCenter.Instance.SendEvent(EventID.OnGuideQuickStartMaskChange, false);
                        EventCenter.Instance.SendEvent(EventID.OnWinChipChallengeHide, false);

                        //1秒后弹出礼包
                        Timer.DelayCallBack(1.0f, (_)=>
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGiftRuChangKaJinBiBuGou>((view) => {
                            EventCenter.Instance.SendEvent(EventID.OnRefreshRedNum);
                        }); 
                        });
                        
                    }
                    else
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGiftRuChangKaJinBiBuGou>((view) => {
                            EventCenter.Instance.SendEvent(EventID.OnRefreshRedNum);
                        }); 
                    }
                }
                else
                {
                    //双开窗的问题 1.先弹出直通 2.刷新库存 3.再弹出破产 4.点击领取金币失败等

                    //窗口有前后优先级问题，如果都出现了的话，就按照顺序优先级弹窗
                    RoomParams temp;
                    if (result.@params.todoTask != null)
                    {
                        temp = result.@params.todoTask;
                    }
                    else
                    {
                        // Empties QuickStartResPopupMgr's queue before refilling it from this
                        // response.
                        MonoSingleton<QuickStartResPopupMgr>.Instance.quickResShowList.Clear();   // 简单粗暴的清除方式

                        temp = result.@params;
                        NewZhuanyunDict tempNewZhuanyunCay = temp.newZhuanyunDict;   //结算界面那种
                        ResurgenceGiftData tempReviveBundle = temp.reviveBundle;     //桌子界面那种

                        // Items are enqueued in the order newZhuanyun, reviveBundle, guideRoom.
                        // QuickStartResPops is called only for the first item enqueued from this
                        // response.
                        if (tempNewZhuanyunCay != null || tempReviveBundle != null || temp.guideRoom != null)
                        {
                            //优先级最低的
                            if (tempNewZhuanyunCay != null)
                            {
                                UIQuickStartResPopupsData data_1 = new UIQuickStartResPopupsData();
                                data_1.newZhuanyun = result.@params.newZhuanyunDict;
                                data_1.partitionChip = result.partitionChip;

                                MonoSingleton<QuickStartResPopupMgr>.Instance.quickResShowList.Enqueue(data_1);
                                MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
                            }

                            //优先级中间的
                            if (temp.reviveBundle != null)
                            {
                                UIQuickStartResPopupsData data_2 = new UIQuickStartResPopupsData();
                                data_2.reviveBundle = temp.reviveBundle;
                                MonoSingleton<QuickStartResPopupMgr>.Instance.quickResShowList.Enqueue(data_2);
                                // Started here only when no newZhuanyun item was enqueued ahead of
                                // it.
                                if (tempNewZhuanyunCay == null)
                                {
                                    MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
                                }
                            }

                            //就是我个属于每日赠送的礼包这块
                            if (temp.brokeGiftPack != null)
                            {
                                // A brokeGiftPack is only logged.
                                QDebug.Log("old brokeGiftPack");
                            }

                            //优先级最低的  如果牌位赛弹窗没有，面试新手引导返回的引导房弹窗才出
                            if (tempNewZhuanyunCay == null && tempReviveBundle == null && temp.guideRoom != null)
                            {
                                //优先级最低的
                                UIQuickStartResPopupsData data_guideRoom = new UIQuickStartResPopupsData();
                                // guideRoom is queued only when neither of the other two is
                                // present, and it carries this response's partitionChip.
                                data_guideRoom.guideRoom = result.@params.guideRoom;
                                data_guideRoom.partitionChip = result.partitionChip;

                                MonoSingleton<QuickStartResPopupMgr>.Instance.quickResShowList.Enqueue(data_guideRoom);

                                //当前在新手大厅中
                                if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableXL>()
                                 && tempNewZhuanyunCay == null && temp.reviveBundle == null)
                                {
                                    // Started only while UITableXL is active; otherwise the item
                                    // stays queued in QuickStartResPopupMgr.
                                    MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
                                }
                            }

                        }
                    }
                    // The pop_order step runs after the QuickStartResPopupMgr handling, on the
                    // same temp.
                    string action = temp.action;
                    if (action == "pop_order" && temp.@params != null)
                    {
                        //没有勾选旧新手的情况下，才会弹出菜窗口，避免重复弹出的问题
                        if (!CheckThePopWindWhetherIsShowing("jinbibuzu") && !CheckThePopWindWhetherIsShowing("pochan")
                            && !CheckThePopWindWhetherIsShowing("wuxianjinbi"))
                        {
                            RoomParamsParam @params = temp.@params;
                            // Here window 1 clears the queue before appending pochan.
                            if (window == 1)
                            {
                                //清空弹窗队列
                                ClearPopWindShowList();
                                //弹出窗口
                                PopWindData popWindData = new PopWindData();
                                popWindData.type = "pochan";
                                AddPopWindToShowList(popWindData);
                            }
                            else if (window == 2 || window == 0)
                            {
                                //清空弹窗队列
                                ClearPopWindShowList();
                                if (@params.sub_action != null && @params.sub_action.@params != null)
                                {
                                    SubActionParams subActionParams = @params.sub_action.@params;

                                    string sub_id = subActionParams.id;
                                    string sub_price = subActionParams.price;
                                    string sub_name = subActionParams.name;
                                    long addchip = subActionParams.addchip;

                                    //更新金币补足数据
                                    Singleton<PochanMgr>.Instance.UpdateJinbiBuzuData(addchip, sub_id, sub_price, sub_name, result.partitionChip);

                                    Sessions tempSession = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(result.roomId);
                                    if(tempSession != null)
                                    {
                                        for (int j = 0; j < tempSession.rooms.Count; j++)
                                        {       
                                            RoomInfo room = tempSession.rooms[j];
                                            if(room.id == result.roomId && room.mixId == result.mixId)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    
                                    //设置金币不足卡普的tip内容
                                    GameCommon.ShowTips(result.resMsg);
                                    //显示补足窗口
                                    PopWindData popWindData = new PopWindData();
                                    popWindData.type = "jinbibuzu";
                                    AddPopWindToShowList(popWindData);
                                    MonoSingleton<GAHelper>.Instance.GANoCoin(result.roomId.ToString(), "fake_table");
                                }
                            }
                            else if (window == 3)
                            {
                                // Same userState rule as the room-config path, but here the queue
                                // is cleared before wuxianjinbi is appended.
                                if (@params.userInfiniteCoinInfo.userState != 0 && @params.userInfiniteCoinInfo.userState != 2)
                                {
                                    //清空弹窗队列
                                    ClearPopWindShowList();
                                    Singleton<UIWXJBGiftMgr>.Instance.wxjbTipType = 1;
                                    Singleton<UIWXJBGiftMgr>.Instance.wxjbUse = @params.userInfiniteCoinInfo;

                                    //弹出窗口
                                    PopWindData popWindData = new PopWindData();
                                    popWindData.type = "wuxianjinbi";
                                    AddPopWindToShowList(popWindData);
                                }
                            }
                        }
                    }
                }
            }

            return window;
        }
#endregion
    }
}
