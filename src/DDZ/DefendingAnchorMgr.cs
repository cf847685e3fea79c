/*
 * Caches server replies for the anchor-defense mode and turns them into cached state, window
 * changes, analytics tracking and EventCenter events. Init creates the shared collections and
 * registers one handler for each of four message modules. Each handler picks a branch by
 * ActionName, casts the attached package, and stores its result either in a global field or in the
 * per-anchor DefendingAnchorBaseData entry keyed by the reply's anchorId, creating that entry on
 * first use, before firing a UI event so views re-read the cache. The many read-only properties
 * expose that entry only for the currently selected anchorId, so roomId and anchorId must be set
 * before views read them or before calling the Send methods that take their ids from those fields.
 * Send methods build a package for a module/action pair, fill its parameter object and pass it to
 * QMsgService, and the reply comes back through the matching handler branch.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{


    /// <summary>
    /// Singleton that owns every cache for the mode; the Init override below builds its collections
    /// and subscribes its message handlers, while DefendingAnchorBaseDataDict is created by its own
    /// field initializer.
    /// </summary>
    public class DefendingAnchorMgr : Singleton<DefendingAnchorMgr>
    {
        //------------------------------------一些全局服务器的数据缓存------------------------
        /// <summary>
        /// ob的数据
        /// </summary>
        public bool obUserIsAnchor;

        /// <summary>
        /// Together with obRoomId and obTableId, identifies the table being spectated; ResetObData
        /// sets all three back to zero and obUserIsAnchor back to false.
        /// </summary>
        public int obUserId;
        /// <summary>
        /// Read by the defend_ob_enter branch to set the current room, so the caller must store it
        /// before the enter reply arrives; SendEnterObTable itself does not write it.
        /// </summary>
        public int obRoomId;
        /// <summary>
        /// Kept as long, matching the tableId parameter of SendEnterObTable and SendLeaveObTable.
        /// </summary>
        public long obTableId;

        /// <summary>
        /// The user's own sheniu value; overwritten by a successful defending_anchor_donate reply
        /// and by every defending_anchor_sheniu reply, but only the latter fires
        /// UI_DEFENDINGANCHOR_SELF_SHENIU.
        /// </summary>
        public long SelfSheNiu;

        /// <summary>
        /// 保存主播列表服务器返回消息
        /// </summary>
        public DefendingAnchorListResult _defendAnchorListData;

        /// <summary>
        /// Filled only by the defending_anchor_list_v2 reply; unlike the v1 branch, that branch
        /// leaves _defendAnchorList untouched.
        /// </summary>
        public DefendingAnchorListResult2 _defendAnchorListData2;

        /// <summary>
        /// 主播列表数据集合
        /// </summary>
        public List<DefendingAnchorItem> _defendAnchorList;


        /// <summary>
        /// 设置时间的数据模型
        /// </summary>
        public DefendingAnchorSetTimeResult _setTimeResult;

        /// <summary>
        /// 保卫团匹配雷达的队列
        /// </summary>
        public Queue<DefendingAnchorMatchingRadarVo> _matchingRadarQueue;


        /// <summary>
        /// 保卫团匹配雷达的结果
        /// </summary>
        public Dictionary<int, DefendingAnchorMatchingRadarVo> _matchUserList;

        /// <summary>
        /// 服务器返回超级俱乐部实体类
        /// </summary>
        public RoomCmdResult _supeiResult;

        /// <summary>
        /// Attacker radar data from defending_anchor_get_attacker; stored once for the whole
        /// manager rather than per anchor, so a reply overwrites the previous one whichever anchor
        /// is selected.
        /// </summary>
        public DefendingAnchorMatchingRadarItemsResult _defendingAnchorMatchingRadarItemsInfo;

        /// <summary>
        /// Last defending_anchor_random_select reply, also global rather than per anchor.
        /// </summary>
        public DefendingAnchorRandomSelectResult _randomSelectResult;
        //------------------------------------一些全局服务器的数据缓存 end------------------------

        //------------------------------------一些全局本地的数据缓存------------------------
        /// <summary>
        /// 选定的主播的roomid
        /// </summary>
        ///
        public int roomId;
        /// <summary>
        /// 选定的主播的id
        /// </summary>
        public int anchorId;

        /// <summary>
        /// 弹幕内容
        /// </summary>
        public Queue<string> barrageQueue;


        #region 用来管理防止刷新时造成的卡顿
        /// <summary>
        /// 防止刷新
        /// </summary>
        private const float MinCd = 60f;

        #region 用来管理中断

        /// <summary>
        /// 用来检测排行榜Item加载是否停止
        /// </summary>
        public bool breakLoadingItem = false;

        #endregion

        #endregion
        //------------------------------------一些全局本地的数据缓存 end------------------------

        public const string DonateShowConstStr = "{0}助力 <color=#fcdd4e>{1}</color>";
        /// <summary>
        /// Templates for the donation-show lines: placeholders {0}, {1} and {2} are filled from the
        /// comma-separated fields of each server entry, and the color tags are Unity rich-text
        /// markup that tints the highlighted values; these tagged forms feed _donateShowList.
        /// </summary>
        public const string ReLiveConstStr = "{0}花<color=#fcdd4e>{1}</color>复活了<color=#fcdd4e>{2}</color>";
        public const string QixingReLiveConstStr = "{0}等复活了{1},{2}";
        public const string QixingFuyibaConstStr = "{0}<color=#fcdd4e>扶了</color>{1},{2}<color=#fcdd4e>一把</color>";
        /// <summary>
        /// Same four templates with the rich-text tags removed; the donate_show branch uses them
        /// only when building the plain bulletin list _donateShowList2.
        /// </summary>
        public const string DonateShowConstStr2 = "{0}助力 {1}";
        public const string ReLiveConstStr2 = "{0}花{1}复活了{2}";
        public const string QixingReLiveConstStr2 = "{0}等复活了{1},{2}";
        public const string QixingFuyibaConstStr2 = "{0}扶了{1},{2}一把";

        /// <summary>
        /// Set to true after a successful defending_anchor_donate reply; nothing in this class ever
        /// sets it back to false.
        /// </summary>
        public bool donateTimeLimit;

        #region 按主播ID分开缓存用到的相关数据

        //界面需要添加上主播ID作为区分
        public DefendingAnchorInfoResult _defendingAnchorInfo
        {
            // Every per-anchor property in this region follows this pattern: look up
            // DefendingAnchorBaseDataDict with the current anchorId and return one field of the
            // entry. It returns null when anchorId is zero or negative, or when no reply has
            // created an entry yet; for example, with anchorId 0 the getter returns null even if
            // an entry under key 0 exists.
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._defendingAnchorInfo;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Cached defending_anchor_sigin reply for the current anchor; null until that reply
        /// arrives for this anchor id.
        /// </summary>
        public DefendingAnchorSignInResult _defendingAnchorSignInInfo
        {
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._defendingAnchorSignInInfo;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Cached defending_anchor_signout reply for the current anchor.
        /// </summary>
        public DefendingAnchorSignOutResult _defendingAnchorSignOutInfo
        {
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._defendingAnchorSignOutInfo;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Holds the reply to the defending_anchor_attack action (sent by SendAttack), which is
        /// distinct from _attackResult filled by defending_anchor_attack_result.
        /// </summary>
        public DefendingAnchorChallengeResult _defendingAnchorChallengeInfo
        {
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._defendingAnchorChallengeInfo;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Cached single revive reply; a successful one also triggers a CurSponsorship rank refresh
        /// in the handler.
        /// </summary>
        public DefendingAnchorReviveResult _defendingAnchorReviveInfo
        {
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._defendingAnchorReviveInfo;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Cached qixing revive reply, stored separately from the ordinary revive reply.
        /// </summary>
        public DefendingAnchorSevenStarReviveResult _defendingAnchorSevenStarReviveInfo
        {
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._defendingAnchorSevenStarReviveInfo;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Cached round-start reply; it is stored whether or not isOk is 1.
        /// </summary>
        public DefendingAnchorRoundStartResult _defendingAnchorRoundStartInfo
        {
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._defendingAnchorRoundStartInfo;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Cached search reply; the handler fires the search update event only when isOk is 1, but
        /// stores failures too.
        /// </summary>
        public DefendingAnchorSearchResult _DefendingAnchorSearchResult
        {
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._DefendingAnchorSearchResult;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Cached pick reply; the pick branch reads its tip through this property when the pick
        /// fails.
        /// </summary>
        public DefendingAnchorPickResult _DefendingAnchorPickResult
        {
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._DefendingAnchorPickResult;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Cached select or unselect reply; when set, GetGroupIndex scans its defenderList instead
        /// of the one in _defendingAnchorInfo, and an info reply in RESULT state clears it.
        /// </summary>
        public DefendingAnchorSelectOrNotResult _DefendingAnchorSelectOrNotResult
        {
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._DefendingAnchorSelectOrNotResult;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Cached defending_anchor_queue_result reply for the current anchor.
        /// </summary>
        public DefendingAnchorMatchResult _matchResult
        {
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._matchResult;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Cached defending_anchor_attack_result reply; SetAttackResultNull clears it so a view can
        /// tell a fresh result from one already shown.
        /// </summary>
        public DefendingAnchorAttackResult _attackResult
        {
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._attackResult;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Clears only the current anchor's attack result and does nothing when anchorId is not
        /// positive or no entry exists; other anchors' results stay cached.
        /// </summary>
        public void SetAttackResultNull()
        {
            if (anchorId > 0)
            {
                DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                if (data != null)
                {
                    data._attackResult = null;
                }
            }
        }


        /// <summary>
        /// Current anchor's map of rank tab to last send time in realtimeSinceStartup seconds;
        /// SendRank and SendRoundResult do not use this property but look the entry up by their own
        /// anchorId argument.
        /// </summary>
        private Dictionary<DefendingAnchorRankType, float> SendCdTime
        {
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data.SendCdTime;
                    }
                }
                return null;
            }
        }


        /// <summary>
        /// 排行榜的rawdata缓存
        /// </summary>
        public Dictionary<DefendingAnchorRankType, List<DefendingAnchorRankInfo>> _defendingAnchorRankDict
        {
            // Raw rank lists per tab; the rank handler replaces the list for a tab wholesale on
            // each reply.
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._defendingAnchorRankDict;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 缓存的UIdata
        /// </summary>
        public Dictionary<DefendingAnchorRankType, List<DefendingAnchorRankIemViewData>> _defendingAnchorRankUIdataDict
        {
            // View rows per rank tab built from the raw lists; the rank handler reuses the row
            // objects and the list object across replies instead of allocating new ones.
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._defendingAnchorRankUIdataDict;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 本轮赛果的rawdata缓存
        /// </summary>
        public Dictionary<int, List<DefendingAnchorRoundResultItem>> _defendingAnchorRoundDict
        {
            // Raw round results grouped by round number; cleared and rebuilt on every round_result
            // reply.
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._defendingAnchorRoundDict;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// 缓存的UIdata
        /// </summary>
        public Dictionary<int, List<DefendingAnchorRankIemViewData>> _defendingAnchorRoundUIdataDict
        {
            // View rows per round number, built in the same loop as _defendingAnchorRoundDict so
            // both have the same keys and counts.
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._defendingAnchorRoundUIdataDict;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Rich-text donation lines, one per server entry including empty strings for unknown type
        /// codes, so its count matches the server's showList.
        /// </summary>
        public List<string> _donateShowList
        {
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._donateShowList;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Plain bulletin lines; only some entries qualify, so this list can be shorter than
        /// _donateShowList.
        /// </summary>
        public List<string> _donateShowList2
        {
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._donateShowList2;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Cached donation info; a successful donate reply patches its chipLeft and sheniu in place
        /// without a new info request.
        /// </summary>
        public DefendingAnchorDonateInfoResult _donateInfo
        {
            get
            {
                if (anchorId > 0)
                {
                    DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data);
                    if (data != null)
                    {
                        return data._donateInfo;
                    }
                }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Builds the global queues, lists and dictionaries before subscribing, so every handler
        /// and caller sees non-null collections.
        /// </summary>
        protected override void Init()
        {
            _defendAnchorList = new List<DefendingAnchorItem>();
            _matchingRadarQueue = new Queue<DefendingAnchorMatchingRadarVo>();
            _matchUserList = new Dictionary<int, DefendingAnchorMatchingRadarVo>();
            barrageQueue = new Queue<string>();
            RegisterMsg();
        }

        /// <summary>
        /// Subscribes one handler per module name; each handler receives every action of its module
        /// and branches on ActionName. Init already calls this, so a second call would subscribe
        /// the same handlers again through QMsgService.
        /// </summary>
        public void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("table", RecvMsg_Table_Handler);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.RegisterMsg("dizhu", RecvMsg_DiZhu_Handler);
            QMsgService.Instance.RegisterMsg("room", RecvMsg_Room_Handler);
        }

        /// <summary>
        /// Removes exactly the four module/handler pairs that RegisterMsg adds.
        /// </summary>
        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("table", RecvMsg_Table_Handler);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.UnregisterMsg("dizhu", RecvMsg_DiZhu_Handler);
            QMsgService.Instance.UnregisterMsg("room", RecvMsg_Room_Handler);

        }

        /// <summary>
        /// Looks up by the given anchor id rather than the current anchorId and returns null when
        /// that anchor or tab has no cache. The returned list is the same object the rank handler
        /// updates in place, so a caller holding it sees later replies.
        /// </summary>
        public List<DefendingAnchorRankIemViewData> GetRankData(int anchor_Id, DefendingAnchorRankType rankType)
        {
            List<DefendingAnchorRankIemViewData> data = null;
            if (DefendingAnchorBaseDataDict.TryGetValue(anchor_Id, out var result))
            {
                result._defendingAnchorRankUIdataDict.TryGetValue(rankType, out data);
            }
            return data;
        }
        /// <summary>
        /// Same lookup for round view rows keyed by round number. The round handler clears the
        /// dictionary and creates new lists, so a list returned here is not updated by later
        /// replies and must be fetched again after the round event.
        /// </summary>
        public List<DefendingAnchorRankIemViewData> GetRoundData(int anchor_Id, int round)
        {
            List<DefendingAnchorRankIemViewData> data = null;
            if (DefendingAnchorBaseDataDict.TryGetValue(anchor_Id, out var result))
            {
                result._defendingAnchorRoundUIdataDict.TryGetValue(round, out data);
            }
            return data;
        }

        #region 收到服务器升级处理

        /// <summary>
        /// Handles the dizhu module: anchor lists and time setting. Null, empty or unrecognized
        /// action names return without touching state.
        /// </summary>
        private void RecvMsg_DiZhu_Handler(TMsgBody netpackage)
        {
            string action = netpackage.ActionName;
            if (string.IsNullOrEmpty(action))
            {
                return;
            }
            else if (action.Equals("defending_anchor_list", StringComparison.Ordinal))
            {
                // The as-cast expects a DefendingAnchorListPackage; any other object gives null
                // and the .result access throws. The v1 branch stores both the whole result and
                // its anchorList.
                _defendAnchorListData = (netpackage.registerObj as DefendingAnchorListPackage).result;
                _defendAnchorList = (netpackage.registerObj as DefendingAnchorListPackage).result.anchorList;
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_LISTUPDATE);
                return;
            }
            else if(action.Equals("defending_anchor_list_v2", StringComparison.Ordinal))
            {
                // Stores only the v2 result and fires its own update event, separate from the v1
                // event.
                _defendAnchorListData2 = (netpackage.registerObj as DefendingAnchorListPackage2).result;
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_LISTUPDATE2);
                return;
            }
            else if (action.Equals("defending_anchor_time_set", StringComparison.Ordinal))
            {
                // After caching the time-set result, a red point is sent under the
                // "defendingAnchor" key before the update event fires.
                _setTimeResult = (netpackage.registerObj as DefendingAnchorSetTimePackage).result;
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("defendingAnchor");
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_SETTIMERESULT_UPDATE);
                return;
            }
        }

        /// <summary>
        /// Handles the table module: entering and leaving a spectated table.
        /// </summary>
        private void RecvMsg_Table_Handler(TMsgBody netpackage)
        {
            string action = netpackage.ActionName;
            if (string.IsNullOrEmpty(action))
            {
                return;
            }
            else if (action.Equals("defend_ob_enter", StringComparison.Ordinal))
            {
                // The null-conditional cast means an unexpected package yields null and the branch
                // does nothing; entry proceeds only when ok is 1.
                DefendingAnchorEnterTableResult data = (netpackage.registerObj as DefendingAnchorEnterObPackage)?.result;
                if (data != null && data.ok == 1)
                {
                    //同一般对局一样，先弹出房卡
                    string roomCardValue = "";
                    // Room state is taken from obRoomId, which the caller set before sending the
                    // enter request; the room card value is passed as an empty string.
                    MonoSingleton<UI.RoomMgr>.Instance.DealDuoBaoModeFlag(obRoomId);
                    MonoSingleton<UI.RoomMgr>.Instance.SetCurRoomInfo(obRoomId, roomCardValue);

                    // Order here is: mark the table as spectated, fire the enter-scene event, open
                    // the table window, fire the clear-table event, then close MainView2 if it is
                    // active.
                    UI.XLManager.Instance.isOBTable = true;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ENTER_SCENE);

                    MonoSingleton<UI.DDZUIMgr>.Instance.OpenWindow<UI.UITableXL>();
                    EventCenter.Instance.SendEvent(UIEventType.XL_EnterObClearTable);
                    if (MonoSingleton<UI.DDZUIMgr>.Instance.GetWindowActive<UI.UIDefendingAnchorMainView2>())
                    {
                        MonoSingleton<UI.DDZUIMgr>.Instance.CloseWindow<UI.UIDefendingAnchorMainView2>();
                    }
                }
                return;
            }
            else if (action.Equals("defend_ob_leave", StringComparison.Ordinal))
            {
                // A successful leave only re-requests anchor info for the current roomId and
                // anchorId; the ob fields stay set until ResetObData is called.
                DefendingAnchorLeaveTableResult data = (netpackage.registerObj as DefendingAnchorLeaveObPackage)?.result;

                if (data != null && data.ok == 1)
                {
                    SendInfo(roomId, anchorId);
                }
            }
        }

        /// <summary>
        /// Clears spectating state in XLManager and in this manager, then fires XL_UpdateOBInfo so
        /// views redraw without ob info; Clear calls this as its last step.
        /// </summary>
        public void ResetObData()
        {
            MonoSingleton<UI.XLManager>.Instance.isDuoBaoPlayMode = false;
            MonoSingleton<UI.XLManager>.Instance.obInfo = null;
            obUserId = 0;
            obRoomId = 0;
            obTableId = 0;
            obUserIsAnchor = false;
            MonoSingleton<UI.XLManager>.Instance.isOBTable = false;
            EventCenter.Instance.SendEvent(UIEventType.XL_UpdateOBInfo);
        }

        /// <summary>
        /// Handles the table_call module, which carries live status while spectating.
        /// </summary>
        private void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            string action = netpackage.ActionName;
            if (string.IsNullOrEmpty(action))
            {
                return;
            }
            else if (action.Equals("defend_ob_status", StringComparison.Ordinal))
            {
                // A null or mismatched package leaves the previous obInfo in place and fires no
                // event.
                DefendingAnchorObStatusInfo info = (netpackage.registerObj as DefendingAnchorObStatusPackage)?.result;

                if (info != null)
                {
                    MonoSingleton<UI.XLManager>.Instance.obInfo = info;
                    EventCenter.Instance.SendEvent(UIEventType.XL_UpdateOBInfo);
                }

                return;
            }
        }

        /// <summary>
        /// Handles the room module, where most of the mode's replies arrive. Most branches cache
        /// the result under the reply's own anchorId, so a reply for another anchor is kept but
        /// stays hidden from the properties until anchorId is switched to it.
        /// </summary>
        private void RecvMsg_Room_Handler(TMsgBody netpackage)
        {
            string action = netpackage.ActionName;
            if (string.IsNullOrEmpty(action))
            {
                return;
            }
            else if (action.Equals("defending_anchor_info", StringComparison.Ordinal))
            {
                // The info result carries its own anchorId, which decides the cache entry
                // regardless of the current selection.
                DefendingAnchorInfoResult result = (netpackage.registerObj as DefendingAnchorInfoPackage).result;
                int _anchorId = result.anchorId;
                // Get-or-create idiom used throughout: the chained assignment stores a fresh
                // DefendingAnchorBaseData and binds it to data in one step.
                if (!DefendingAnchorBaseDataDict.TryGetValue(_anchorId, out var data))
                {
                    data = DefendingAnchorBaseDataDict[_anchorId] = new DefendingAnchorBaseData();
                }
                data._defendingAnchorInfo = result;
                // When the match has reached RESULT state, the stale select/unselect reply is
                // dropped, so GetGroupIndex falls back to the defender list in this new info.
                if (result.matchState != null && result.matchState.state == MatchStateEnum.RESULT)
                {
                    //刷新一波
                    if (DefendingAnchorBaseDataDict[_anchorId]._DefendingAnchorSelectOrNotResult != null)
                    {
                        DefendingAnchorBaseDataDict[_anchorId]._DefendingAnchorSelectOrNotResult = null;
                    }
                }
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_INFOUPDATE);
                return;
            }

            else if (action.Equals("defending_anchor_sigin", StringComparison.Ordinal))
            {
                // Sign-in reply cached per anchor; the sign-in event fires whether or not the
                // sign-in succeeded.
                DefendingAnchorSignInResult _result = (netpackage.registerObj as DefendingAnchorSignInResultPackage).result;
                int _anchorId = _result.anchorId;
                if (!DefendingAnchorBaseDataDict.TryGetValue(_anchorId, out var data))
                {
                    data = DefendingAnchorBaseDataDict[_anchorId] = new DefendingAnchorBaseData();
                }
                data._defendingAnchorSignInInfo = _result;
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_SIGNINRESULT);
                return;
            }
            else if (action.Equals("defending_anchor_signout", StringComparison.Ordinal))
            {
                // Sign-out reply cached per anchor in the same way as sign-in.
                DefendingAnchorSignOutResult _result = (netpackage.registerObj as DefendingAnchorSignOutResultPackage).result;
                int _anchorId = _result.anchorId;
                if (!DefendingAnchorBaseDataDict.TryGetValue(_anchorId, out var data))
                {
                    data = DefendingAnchorBaseDataDict[_anchorId] = new DefendingAnchorBaseData();
                }
                data._defendingAnchorSignOutInfo = _result;
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_SIGNOUTRESULT);
                return;
            }
            else if (action.Equals("defending_anchor_attack", StringComparison.Ordinal))
            {
                // The reply to SendAttack is stored as challenge info, not as _attackResult.
                DefendingAnchorChallengeResult _result = (netpackage.registerObj as DefendingAnchorChallengeResultPackage).result;
                int _anchorId = _result.anchorId;
                if (!DefendingAnchorBaseDataDict.TryGetValue(_anchorId, out var data))
                {
                    data = DefendingAnchorBaseDataDict[_anchorId] = new DefendingAnchorBaseData();
                }
                data._defendingAnchorChallengeInfo = _result;
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_CHALLENGETRESULT);
                return;
            }
            else if (action.Equals("defending_anchor_revive", StringComparison.Ordinal))
            {
                // Revive reply cached and announced before any follow-up request is sent.
                DefendingAnchorReviveResult _result = (netpackage.registerObj as DefendingAnchorRevivePackage).result;
                int _anchorId = _result.anchorId;
                if (!DefendingAnchorBaseDataDict.TryGetValue(_anchorId, out var data))
                {
                    data = DefendingAnchorBaseDataDict[_anchorId] = new DefendingAnchorBaseData();
                }
                data._defendingAnchorReviveInfo = _result;
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_REVIVERESULT);
                // On success the CurSponsorship send stamp for the reply's anchor is reset to 0,
                // then a CurSponsorship rank request goes out for the current roomId and anchorId,
                // which can be a different anchor than the reply's.
                if (_result.isOk == 1)
                {
                    //赠送礼物刷新
                    DefendingAnchorBaseDataDict[_anchorId].SendCdTime[DefendingAnchorRankType.CurSponsorship] = 0f;
                    DefendingAnchorMgr.Instance.SendRank(DefendingAnchorMgr.Instance.roomId,
                     DefendingAnchorMgr.Instance.anchorId, DefendingAnchorRankType.CurSponsorship);
                }
                return;
            }
            else if (action.Equals("defending_anchor_qixing_revive", StringComparison.Ordinal))
            {
                // Qixing revive mirrors the single revive branch, including the sponsorship rank
                // refresh on success.
                DefendingAnchorSevenStarReviveResult _result = (netpackage.registerObj as DefendingAnchorSevenStarRevivePackage).result;
                int _anchorId = _result.anchorId;
                if (!DefendingAnchorBaseDataDict.TryGetValue(_anchorId, out var data))
                {
                    data = DefendingAnchorBaseDataDict[_anchorId] = new DefendingAnchorBaseData();
                }
                data._defendingAnchorSevenStarReviveInfo = _result;
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_SEVENSTAR_REVIVERESULT);
                if (_result.isOk == 1)
                {
                    //赠送礼物刷新
                    DefendingAnchorBaseDataDict[_anchorId].SendCdTime[DefendingAnchorRankType.CurSponsorship] = 0f;
                    DefendingAnchorMgr.Instance.SendRank(DefendingAnchorMgr.Instance.roomId,
                     DefendingAnchorMgr.Instance.anchorId, DefendingAnchorRankType.CurSponsorship);
                }
                return;
            }
            else if (action.Equals("defending_anchor_round_start", StringComparison.Ordinal))
            {
                DefendingAnchorRoundStartResult _result = (netpackage.registerObj as DefendingAnchorRoundStartPackage).result;
                // A successful round start closes both main views before the result is cached; a
                // failed start still caches the result and fires the event.
                if (_result.isOk == 1)
                {
                    if (MonoSingleton<UI.DDZUIMgr>.Instance.GetWindowActive<UI.UIDefendingAnchorMainView>())
                    {
                        MonoSingleton<UI.DDZUIMgr>.Instance.CloseWindow<UI.UIDefendingAnchorMainView>();
                    }
                    if (MonoSingleton<UI.DDZUIMgr>.Instance.GetWindowActive<UI.UIDefendingAnchorMainView2>())
                    {
                        MonoSingleton<UI.DDZUIMgr>.Instance.CloseWindow<UI.UIDefendingAnchorMainView2>();
                    }
                }

                int _anchorId = _result.anchorId;
                if (!DefendingAnchorBaseDataDict.TryGetValue(_anchorId, out var data))
                {
                    data = DefendingAnchorBaseDataDict[_anchorId] = new DefendingAnchorBaseData();
                }
                data._defendingAnchorRoundStartInfo = _result;
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_ROUNDSTARTRESULT);
                return;
            }
            else if (action.Equals("defending_anchor_donate_info", StringComparison.Ordinal))
            {
                // Donation info cached per anchor; the event carries an empty string as its
                // argument.
                DefendingAnchorDonateInfoResult _result = (netpackage.registerObj as DefendingAnchorDonateInfoPackage).result;
                int _anchorId = _result.anchorId;
                if (!DefendingAnchorBaseDataDict.TryGetValue(_anchorId, out var data))
                {
                    data = DefendingAnchorBaseDataDict[_anchorId] = new DefendingAnchorBaseData();
                }
                data._donateInfo = _result;
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_DONATE_DONATEINFO, "");
                return;
            }
            else if (action.Equals("defending_anchor_donate", StringComparison.Ordinal))
            {
                // Only a successful donate changes state: donateTimeLimit is set, chipLeft and
                // sheniu are copied into the cached info if that anchor already has an entry (none
                // is created here), and SelfSheNiu is updated.
                DefendingAnchorDonateResult _result = (netpackage.registerObj as DefendingAnchorDonatePackage).result;
                if (_result.isOk == 1)
                {
                    donateTimeLimit = true;
                    int _anchorId = _result.anchorId;
                    if (DefendingAnchorBaseDataDict.TryGetValue(_anchorId, out var data))
                    {
                        DefendingAnchorDonateInfoResult i = data._donateInfo;
                        if (i != null)
                        {
                            i.chipLeft = _result.chipLeft;
                            i.sheniu = _result.sheniu;
                        }
                    }
                    SelfSheNiu = _result.sheniu;
                }
                // The event always fires, carrying the server tip or an empty string when tip is
                // null, so a failure tip still reaches listeners.
                string tipMsg = _result.tip != null ? _result.tip : "";

                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_DONATE_DONATE, tipMsg);
                return;
            }

            else if (action.Equals("defending_anchor_donate_show", StringComparison.Ordinal))
            {
                // Turns each comma-separated server entry into display text. Field 0 is a type
                // code 1 to 4; type 1 needs at least three fields for the first pass and four for
                // the bulletin pass, and types 2 to 4 always need four; fewer fields throw
                // IndexOutOfRangeException.
                DefendingAnchorDonatehowResult _result = (netpackage.registerObj as DefendingAnchorDonateShowPackage).result;
                int _anchorId = _result.anchorId;
                if (!DefendingAnchorBaseDataDict.TryGetValue(_anchorId, out var data))
                {
                    data = DefendingAnchorBaseDataDict[_anchorId] = new DefendingAnchorBaseData();
                }
                if (_result.showList != null && _result.showList.Count > 0)
                {
                    List<string> source = new List<string>();
                    for (int i = 0; i < _result.showList.Count; i++)
                    {
                        // Example: "2,abcdef,500,xyz" splits into four fields; "abcdef" has length
                        // 6, so it goes through ConvertLongStr2Short with 3; "xyz" has length 3
                        // and is kept; 500 is used unchanged as {1}.
                        string[] strs = _result.showList[i].Split(',');
                        string text = "";
                        // An unrecognized type code leaves text empty, and the empty string is
                        // still added below.
                        if ("1".Equals(strs[0]))
                        {
                            string parameter = strs[1];
                            text = string.Format(DonateShowConstStr, parameter, strs[2]);
                        }
                        else if ("2".Equals(strs[0]))
                        {
                            string parameter = strs[1];
                            // Names longer than three characters are shortened; the type-1 name in
                            // field 1 is never shortened in either pass.
                            if (parameter.Length > 3)
                            {
                                parameter = GameCommon.ConvertLongStr2Short(parameter, 3);
                            }
                            string parameter5 = strs[3];
                            if (parameter5.Length > 3)
                            {
                                parameter5 = GameCommon.ConvertLongStr2Short(parameter5, 3);
                            }
                            text = string.Format(ReLiveConstStr, parameter, strs[2], parameter5);
                        }
                        else if ("3".Equals(strs[0]))
                        {
                            string parameter = strs[1];
                            if (parameter.Length > 3)
                            {
                                parameter = GameCommon.ConvertLongStr2Short(parameter, 3);
                            }
                            // Types 3 and 4 shorten all three of fields 1, 2 and 3, since all
                            // three are names in their templates.
                            string parameter2 = strs[2];
                            if (parameter2.Length > 3)
                            {
                                parameter2 = GameCommon.ConvertLongStr2Short(parameter2, 3);
                            }
                            string parameter5 = strs[3];
                            if (parameter5.Length > 3)
                            {
                                parameter5 = GameCommon.ConvertLongStr2Short(parameter5, 3);
                            }
                            text = string.Format(QixingReLiveConstStr, parameter, parameter2, parameter5);
                        }
                        else if ("4".Equals(strs[0]))
                        {
                            string parameter = strs[1];
                            if (parameter.Length > 3)
                            {
                                parameter = GameCommon.ConvertLongStr2Short(parameter, 3);
                            }
                            string parameter2 = strs[2];
                            if (parameter2.Length > 3)
                            {
                                parameter2 = GameCommon.ConvertLongStr2Short(parameter2, 3);
                            }
                            string parameter5 = strs[3];
                            if (parameter5.Length > 3)
                            {
                                parameter5 = GameCommon.ConvertLongStr2Short(parameter5, 3);
                            }
                            text = string.Format(QixingFuyibaConstStr, parameter, parameter2, parameter5);
                        }
                        // One string per entry, including empty ones, keeps the positions aligned
                        // with showList.
                        source.Add(text);
                    }
                    // The list object is replaced, so a view holding the old list keeps showing
                    // stale lines.
                    data._donateShowList = source;

                    // The bulletin pass walks the same entries again. Type 1 adds the raw entry
                    // string, not the formatted text, and only when field 3 parses to at least
                    // 1000000000; types 2 to 4 always add their plain formatted text; unknown
                    // types add nothing.
                    List<string> BulletinShowList = new List<string>();
                    for (int i = 0; i < _result.showList.Count; i++)
                    {
                        string temp = _result.showList[i];
                        string[] strs = temp.Split(',');
                        string text = "";
                        if ("1".Equals(strs[0]))
                        {
                            string parameter = strs[1];
                            text = string.Format(DonateShowConstStr2, parameter, strs[2]);
                            // long.Parse throws FormatException or OverflowException when field 3
                            // is not a number within the long range. Example:
                            // "1,abc,10,2000000000" adds the raw string, while "1,abc,10,5" adds
                            // nothing.
                            if (long.Parse(strs[3]) >= 1000000000)
                            {
                                BulletinShowList.Add(temp);
                            }
                        }
                        else if ("2".Equals(strs[0]))
                        {
                            string parameter = strs[1];
                            if (parameter.Length > 3)
                            {
                                parameter = GameCommon.ConvertLongStr2Short(parameter, 3);
                            }
                            string parameter5 = strs[3];
                            if (parameter5.Length > 3)
                            {
                                parameter5 = GameCommon.ConvertLongStr2Short(parameter5, 3);
                            }
                            text = string.Format(ReLiveConstStr2, parameter, strs[2], parameter5);
                            // Revive entries always reach the bulletin list, whatever their
                            // amounts.
                            BulletinShowList.Add(text);

                        }
                        else if ("3".Equals(strs[0]))
                        {
                            string parameter = strs[1];
                            if (parameter.Length > 3)
                            {
                                parameter = GameCommon.ConvertLongStr2Short(parameter, 3);
                            }
                            string parameter2 = strs[2];
                            if (parameter2.Length > 3)
                            {
                                parameter2 = GameCommon.ConvertLongStr2Short(parameter2, 3);
                            }
                            string parameter5 = strs[3];
                            if (parameter5.Length > 3)
                            {
                                parameter5 = GameCommon.ConvertLongStr2Short(parameter5, 3);
                            }
                            text = string.Format(QixingReLiveConstStr2, parameter, parameter2, parameter5);
                            BulletinShowList.Add(text);
                        }
                        else if ("4".Equals(strs[0]))
                        {
                            string parameter = strs[1];
                            if (parameter.Length > 3)
                            {
                                parameter = GameCommon.ConvertLongStr2Short(parameter, 3);
                            }
                            string parameter2 = strs[2];
                            if (parameter2.Length > 3)
                            {
                                parameter2 = GameCommon.ConvertLongStr2Short(parameter2, 3);
                            }
                            string parameter5 = strs[3];
                            if (parameter5.Length > 3)
                            {
                                parameter5 = GameCommon.ConvertLongStr2Short(parameter5, 3);
                            }
                            text = string.Format(QixingFuyibaConstStr2, parameter, parameter2, parameter5);
                            BulletinShowList.Add(text);

                        }
                    }
                    // Also a fresh list, replaced together with _donateShowList.
                    data._donateShowList2 = BulletinShowList;

                }
                else
                {
                    // A null or empty showList clears the existing lists in place instead of
                    // replacing them.
                    data._donateShowList.Clear();
                    data._donateShowList2.Clear();
                }


                // Fires after both lists are final, whether they were rebuilt or cleared.
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_DONATE_SHOW);
                return;
            }
            else if (action.Equals("defending_anchor_rank", StringComparison.Ordinal))
            {
                // Rank reply for one tab; it updates both the raw cache and the reusable view
                // rows.
                DefendingAnchorRankResult _result = (netpackage.registerObj as DefendingAnchorRankPackage).result;
                int _anchorId = _result.anchorId;
                if (!DefendingAnchorBaseDataDict.TryGetValue(_anchorId, out var data))
                {
                    data = DefendingAnchorBaseDataDict[_anchorId] = new DefendingAnchorBaseData();
                }
                // The raw list for this tab is replaced wholesale; other tabs keep their data.
                data._defendingAnchorRankDict[_result.tabId] = _result.rankList;
                var cachedataDict = data._defendingAnchorRankUIdataDict;
                // The view list for a tab is created once and then reused, so holders of the list
                // see the updates below.
                if (!cachedataDict.TryGetValue(_result.tabId, out var cacheViewData))
                {
                    cachedataDict[_result.tabId] = cacheViewData = new List<DefendingAnchorRankIemViewData>();
                }

                //更新rankdata
                for (int i = 0; i < _result.rankList.Count; i++)
                {
                    DefendingAnchorRankIemViewData viewItem = null;
                    DefendingAnchorRankInfo rawItem = _result.rankList[i];

                    // Rows are reused by position and appended only when the reply is longer.
                    // Example: 10 cached rows and a 7-entry reply overwrite rows 0 to 6, then
                    // RemoveRange(7, 3) drops the rest.
                    if (i < cacheViewData.Count)
                    {
                        viewItem = cacheViewData[i];
                    }
                    else
                    {
                        viewItem = new DefendingAnchorRankIemViewData();
                        cacheViewData.Add(viewItem);
                    }
                    // firstStr is the 1-based position in the reply, not a rank value from the
                    // server; thirdStr is the raw value passed through ConvertLongNum2DisplayStr.
                    viewItem.firstStr = (i + 1).ToString();
                    viewItem.thirdStr = GameCommon.ConvertLongNum2DisplayStr(rawItem.value);
                    viewItem.seccondStr = rawItem.name;
                    viewItem.avatarStr = rawItem.avatar;
                    // Rows on the two sponsorship tabs are never highlighted; other tabs mark the
                    // row whose userId equals the logged-in user's id.
                    if (_result.tabId == DefendingAnchorRankType.CurSponsorship ||
                     _result.tabId == DefendingAnchorRankType.HistorySponsorship)
                    {
                        viewItem.isSelf = false;
                    }
                    else
                    {
                        viewItem.isSelf = rawItem.userId == UserData.Instance.userId;
                    }
                }
                //去除额外的cacheItem
                if (cacheViewData.Count > _result.rankList.Count)
                {
                    // Drops leftover rows so the view count always equals the reply's rankList
                    // count.
                    cacheViewData.RemoveRange(_result.rankList.Count, cacheViewData.Count - _result.rankList.Count);
                }
                // The event argument is the tab id as int, so listeners can refresh just that tab.
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_RANKUPDATE, (int)_result.tabId);

                return;
            }
            else if (action.Equals("defending_anchor_round_result", StringComparison.Ordinal))
            {
                // Unlike most branches, this writes through the current-anchor properties rather
                // than the reply's anchor, so the current anchor must already have an entry or the
                // Clear calls below throw.
                DefendingAnchorRoundResult _result = (netpackage.registerObj as DefendingAnchorRoundPackage).result;

                // Both dictionaries are emptied first, so rounds absent from this reply disappear
                // from the cache.
                _defendingAnchorRoundDict.Clear();
                _defendingAnchorRoundUIdataDict.Clear();

                // Each item goes into its round's raw list and gets a matching view row, keeping
                // both dictionaries aligned by round and position.
                List<DefendingAnchorRoundResultItem> list = _result.resultList;
                for (int i = 0; i < list.Count; i++)
                {
                    DefendingAnchorRoundResultItem item = list[i];
                    if (!_defendingAnchorRoundDict.ContainsKey(item.round))
                    {
                        _defendingAnchorRoundDict[item.round] = new List<DefendingAnchorRoundResultItem>();
                    }
                    _defendingAnchorRoundDict[item.round].Add(item);

                    // attackerList must hold at least two names, which are joined as
                    // "first,second"; thirdStr is one of two fixed labels chosen by isWin equal to
                    // 1, and rows are never highlighted.
                    DefendingAnchorRankIemViewData viewItem = new DefendingAnchorRankIemViewData();
                    viewItem.firstStr = item.defender;
                    viewItem.thirdStr = item.isWin == 1 ? "防守成功" : "防守失败" ;
                    viewItem.seccondStr = string.Format("{0},{1}",
                        item.attackerList[0], item.attackerList[1]);
                    viewItem.isSelf = false;

                    if (!_defendingAnchorRoundUIdataDict.ContainsKey(item.round))
                    {
                        _defendingAnchorRoundUIdataDict[item.round] = new List<DefendingAnchorRankIemViewData>();
                    }
                    _defendingAnchorRoundUIdataDict[item.round].Add(viewItem);
                }

                // Reuses the rank update event with -1 in place of a tab id.
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_RANKUPDATE, -1);

                return;
            }
            else if (action.Equals("defending_anchor_search", StringComparison.Ordinal))
            {
                //开始搜索时停止加载Item
                breakLoadingItem = true;
                // breakLoadingItem is raised before anything else, even when the search fails, so
                // item loading in progress stops on any search reply.
                DefendingAnchorSearchResult _result = (netpackage.registerObj as DefendingAnchorSearchPackage).result;
                int _anchorId = _result.anchorId;
                if (!DefendingAnchorBaseDataDict.TryGetValue(_anchorId, out var data))
                {
                    data = DefendingAnchorBaseDataDict[_anchorId] = new DefendingAnchorBaseData();
                }
                data._DefendingAnchorSearchResult = _result;
                if (_result.isOk == 1)//搜索成功
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_UPDATE_SEARCH_DEFENDER);
                }
                return;
            }
            else if (action.Equals("defending_anchor_pick", StringComparison.Ordinal))
            {
                // Pick reply cached per anchor; on failure the tip is read through
                // _DefendingAnchorPickResult, that is from the current anchor's entry.
                DefendingAnchorPickResult _result = (netpackage.registerObj as DefendingAnchorPickPackage).result;
                int _anchorId = _result.anchorId;
                if (!DefendingAnchorBaseDataDict.TryGetValue(_anchorId, out var data))
                {
                    data = DefendingAnchorBaseDataDict[_anchorId] = new DefendingAnchorBaseData();
                }
                data._DefendingAnchorPickResult = _result;
                if (_result.isOk != 1)
                {
                    GameCommon.ShowDefendingAnchorTips(_DefendingAnchorPickResult.tip);
                }
                return;
            }
            else if (action.Equals("defending_anchor_select", StringComparison.Ordinal) ||
                action.Equals("defending_anchor_unselect", StringComparison.Ordinal))
            {
                // Select and unselect share one result type and one cache slot, so the later reply
                // overwrites the earlier one.
                DefendingAnchorSelectOrNotResult _result = (netpackage.registerObj as DefendingAnchorSelectOrNotPackage).result;
                int _anchorId = _result.anchorId;
                if (!DefendingAnchorBaseDataDict.TryGetValue(_anchorId, out var data))
                {
                    data = DefendingAnchorBaseDataDict[_anchorId] = new DefendingAnchorBaseData();
                }
                data._DefendingAnchorSelectOrNotResult = _result;
                // On success the update event fires, anchor info is re-requested with the current
                // roomId and the reply's anchor so the defender list refreshes, the tip is shown
                // and a "join" success event is tracked; on failure only the tip and a failure
                // event.
                if (_result.isOk == 1)
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_UPDATE_SELECT_DEFENDER);
                    //加入成功后需要刷新一波信息
                    SendInfo(roomId, _anchorId);
                    GameCommon.ShowDefendingAnchorTips(_DefendingAnchorSelectOrNotResult.tip);

                    // The tracker payload is a flat array of alternating keys and values: card1,
                    // card2 and card3 each followed by its value.
                    string[] strs = { "card1", "join", "card2", _anchorId.ToString(), "card3", "加入成功" };
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Battle", strs);
                }
                else
                {
                    GameCommon.ShowDefendingAnchorTips(_DefendingAnchorSelectOrNotResult.tip);
                    string[] strs = { "card1", "join", "card2", _anchorId.ToString(), "card3", "加入失败" };
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Battle", strs);

                }
                return;
            }
            else if (action.Equals("defending_anchor_queue_result", StringComparison.Ordinal))
            {
                // Queue result cached and announced; the tracked event uses the current anchorId
                // and the queueResult value as text.
                DefendingAnchorMatchResult _result = (netpackage.registerObj as DefendingAnchorMatchResultPackage).result;
                int _anchorId = _result.anchorId;
                if (!DefendingAnchorBaseDataDict.TryGetValue(_anchorId, out var data))
                {
                    data = DefendingAnchorBaseDataDict[_anchorId] = new DefendingAnchorBaseData();
                }
                data._matchResult = _result;
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_MATCHRESULT_UPDATE);
                string[] strs = { "card1", "fire", "card2", Instance.anchorId.ToString(),
                    "card3", _result.queueResult.ToString() };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Battle", strs);
                return;
            }
            else if (action.Equals("defending_anchor_result", StringComparison.Ordinal))
            {
                //收到der比赛结果的通知时：
            }
            else if (action.Equals("defending_anchor_get_attacker", StringComparison.Ordinal))
            {
                // Radar data is not keyed by anchor; it replaces the previous global value.
                _defendingAnchorMatchingRadarItemsInfo = (netpackage.registerObj as DefendingAnchorMatchingRadarItemsPackage).result;
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_MATCHRADARUPDATE);
                return;
            }
            else if (action.Equals("defending_anchor_attack_result", StringComparison.Ordinal))
            {
                // Attack result cached per anchor, then one analytics event per recognized
                // gameResult value.
                DefendingAnchorAttackResult _result = (netpackage.registerObj as DefendingAnchorAttackResultPackage).result;
                int _anchorId = _result.anchorId;
                if (!DefendingAnchorBaseDataDict.TryGetValue(_anchorId, out var data))
                {
                    data = DefendingAnchorBaseDataDict[_anchorId] = new DefendingAnchorBaseData();
                }
                data._attackResult = _result;
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_ATTACKRESULT_UPDATE);
                // Values 0, 1 and 2 map to the win, loss and elimination labels, with the role
                // label chosen by whether the reply's anchor equals the current one; any other
                // value tracks nothing. Every branch reads matchSetting from the current anchor's
                // cached info, which must therefore be non-null.
                if (_result.gameResult == 0)
                {
                    string type = "主播";
                    if (_anchorId == Instance.anchorId)
                    {
                        type = "主播";
                    }
                    else
                    {
                        type = "保卫团";
                    }
                    string[] strs = {
                        "card1", "play",
                        "card2", Instance.anchorId.ToString(),
                        "card3", Instance._defendingAnchorInfo.matchSetting.playModeDesc,
                        "card4", "胜利",
                        "card5", "",
                        "card6", type
                    };
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Battle", strs);
                }
                else if (_result.gameResult == 1)
                {
                    string type = "主播";
                    if (_anchorId == Instance.anchorId)
                    {
                        type = "主播";
                    }
                    else
                    {
                        type = "保卫团";
                    }
                    string[] strs = {
                        "card1", "play",
                        "card2", Instance.anchorId.ToString(),
                        "card3", Instance._defendingAnchorInfo.matchSetting.playModeDesc,
                        "card4", "失败",
                        "card5", "",
                        "card6", type
                    };
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Battle", strs);
                }
                else if (_result.gameResult == 2)
                {
                    string type = "主播";
                    if (_anchorId == Instance.anchorId)
                    {
                        type = "主播";
                    }
                    else
                    {
                        type = "保卫团";
                    }
                    string[] strs = {
                        "card1", "play",
                        "card2", Instance.anchorId.ToString(),
                        "card3", Instance._defendingAnchorInfo.matchSetting.playModeDesc,
                        "card4", "淘汰",
                        "card5", "",
                        "card6", type
                    };
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Battle", strs);
                }
                else if (_result.gameResult == 3)
                {
                    // Values 3 and 4 are tracked with the fixed challenger role label, for a win
                    // and a loss respectively.
                    string[] strs = {
                        "card1", "play",
                        "card2", Instance.anchorId.ToString(),
                        "card3", Instance._defendingAnchorInfo.matchSetting.playModeDesc,
                        "card4", "胜利",
                        "card5", "",
                        "card6", "挑战者"
                    };
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Battle", strs);
                }
                else if (_result.gameResult == 4)
                {
                    string[] strs = {
                        "card1", "play",
                        "card2", Instance.anchorId.ToString(),
                        "card3", Instance._defendingAnchorInfo.matchSetting.playModeDesc,
                        "card4", "失败",
                        "card5", "",
                        "card6", "挑战者"
                    };
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Battle", strs);
                }
                return;
            }
            else if (action.Equals("defending_anchor_sheniu", StringComparison.Ordinal))
            {
                // Overwrites SelfSheNiu unconditionally and notifies views.
                DefendingAnchorSheniuResult _result = (netpackage.registerObj as DefendingAnchorSheniuPackage).result;
                SelfSheNiu = _result.sheniu;
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_SELF_SHENIU);
                return;
            }
            else if (action.Equals("defending_anchor_match_destroyed", StringComparison.Ordinal))
            {
                // Only DEFENDERNOTENOUGH gets extra handling (result window plus an info request);
                // none and all other reasons skip straight to the shared teardown below.
                DefendingAnchorMatchDestroyResult _result = (netpackage.registerObj as DefendingAnchorMatchDestroyPackage).result;
                if (_result.destroyReason == DefendingAnchorDestroyReasonEnum.none)
                {

                }
                else
                {
                    if(_result.destroyReason == DefendingAnchorDestroyReasonEnum.DEFENDERNOTENOUGH)
                    {
                        MonoSingleton<UI.DDZUIMgr>.Instance.OpenWindow<UI.UIDefendingAnchorResultView>();
                        SendInfo(roomId, anchorId);
                    }
                }
                // Replaces the current anchor's entry, not the reply's, dropping every cached
                // reply, send stamp and list for it.
                Instance.DefendingAnchorBaseDataDict[Instance.anchorId] = new DefendingAnchorBaseData();

                // Each open mode window is closed and the lobby opened; if several are open,
                // OpenWindow for the lobby is called once per closed window.
                if (MonoSingleton<UI.DDZUIMgr>.Instance.GetWindowActive<UI.UIDefendingAnchorMainView>())
                {
                    MonoSingleton<UI.DDZUIMgr>.Instance.CloseWindow<UI.UIDefendingAnchorMainView>();
                    MonoSingleton<UI.DDZUIMgr>.Instance.OpenWindow<UI.UILobbyView>();
                }
                if (MonoSingleton<UI.DDZUIMgr>.Instance.GetWindowActive<UI.UIDefendingAnchorMainView2>())
                {
                    MonoSingleton<UI.DDZUIMgr>.Instance.CloseWindow<UI.UIDefendingAnchorMainView2>();
                    MonoSingleton<UI.DDZUIMgr>.Instance.OpenWindow<UI.UILobbyView>();
                }
                if (MonoSingleton<UI.DDZUIMgr>.Instance.GetWindowActive<UI.UIDefendingAnchorSelectView>())
                {
                    MonoSingleton<UI.DDZUIMgr>.Instance.CloseWindow<UI.UIDefendingAnchorSelectView>();
                    MonoSingleton<UI.DDZUIMgr>.Instance.OpenWindow<UI.UILobbyView>();
                }
                if (MonoSingleton<UI.DDZUIMgr>.Instance.GetWindowActive<UI.UIDefendingAnchorSelectView2>())
                {
                    MonoSingleton<UI.DDZUIMgr>.Instance.CloseWindow<UI.UIDefendingAnchorSelectView2>();
                    MonoSingleton<UI.DDZUIMgr>.Instance.OpenWindow<UI.UILobbyView>();
                }
                if (MonoSingleton<UI.DDZUIMgr>.Instance.GetWindowActive<UI.UIDefendingAnchorMatchingRadarView>())
                {
                    // While the radar view is open the user is also in a room, so a leave message
                    // is sent and _supeiResult cleared before the view closes.
                    TableMsgSender.Instance.SendMsg_RoomLeave();
                    Singleton<DefendingAnchorMgr>.Instance._supeiResult = null;

                    MonoSingleton<UI.DDZUIMgr>.Instance.CloseWindow<UI.UIDefendingAnchorMatchingRadarView>();
                    MonoSingleton<UI.DDZUIMgr>.Instance.OpenWindow<UI.UILobbyView>();
                }
                //弹出提示
                MonoSingleton<UI.UINoticeTip>.Instance.ShowOneButtonTip("主播保卫战", _result.tip, "确定", null);

                // The lobby's copy of the anchor info is cleared before the destroy event fires.
                MonoSingleton<UI.LobbyMgr>.Instance.defendingAnchorInfo = null;
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_MATCHDESTROY);
                     return;
            }
            else if (action.Equals("defending_anchor_random_select", StringComparison.Ordinal))
            {
                // Last branch, so no return statement is needed; the result is stored globally.
                _randomSelectResult = (netpackage.registerObj as DefendingAnchorRandomSelectPackage).result;
                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_RANDOM_SELECT);
            }
        }


        #endregion

        #region 请求服务器

        /// <summary>
        /// 请求主播列表
        /// </summary>
        public void SendAnchorList()
        {
            // No parameters; the reply returns through the dizhu handler's defending_anchor_list
            // branch.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage(
                "dizhu", "defending_anchor_list");
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// The reply returns through the defending_anchor_list_v2 branch, which fills only
        /// _defendAnchorListData2.
        /// </summary>
        public void SendAnchorList2()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage(
                "dizhu", "defending_anchor_list_v2");
            QMsgService.Instance.SendMsg(package);
        }
        /// <summary>
        /// 发消息请求设置时间
        /// </summary>
        /// <param name="timestamp"></param>
        public void SendReqSetTime(long timestamp, int playmodeId, string _uniqueId = "")
        {
            //发消息请求
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorSetTimeSend>(
                "dizhu", "defending_anchor_time_set");
            // The generic GetBaseSendPackage creates @params of the requested type; the as-cast
            // relies on that. uniqueId defaults to an empty string.
            DefendingAnchorSetTimeSend tmpSend = package.@params as DefendingAnchorSetTimeSend;
            tmpSend.timestamp = timestamp;
            tmpSend.playmodeId = playmodeId;
            tmpSend.uniqueId = _uniqueId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 请求保卫团信息
        /// </summary>
        public void SendInfo(int roomId, int anchorId)
        {
            //发消息请求
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorInfoSend>(
                "room", "defending_anchor_info");
            // The parameters shadow the roomId and anchorId fields, so the request uses exactly
            // what the caller passes, which may differ from the current selection.
            DefendingAnchorInfoSend send = package.@params as DefendingAnchorInfoSend;
            send.anchorId = anchorId;
            send.roomId = roomId;
            QMsgService.Instance.SendMsg(package);
        }



        /// <summary>
        /// 请求进入房间
        /// </summary>
        public void SendSigin(int roomId, int anchorId)
        {
            //发消息请求
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorSiginSend>(
                "room", "defending_anchor_sigin");
            // Sign-in request; the reply lands in the defending_anchor_sigin branch under the
            // reply's anchor id.
            DefendingAnchorSiginSend send = package.@params as DefendingAnchorSiginSend;
            send.anchorId = anchorId;
            send.roomId = roomId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 请求退出房间
        /// </summary>
        public void SendSignOut(int roomId, int anchorId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorSignoutSend>(
                "room", "defending_anchor_signout");
            // Sign-out request, answered by the defending_anchor_signout branch.
            DefendingAnchorSignoutSend send = package.@params as DefendingAnchorSignoutSend;
            send.anchorId = anchorId;
            send.roomId = roomId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 请求攻击
        /// </summary>
        public void SendAttack(int roomId, int anchorId)
        {
            // The attack request reuses the sign-out parameter type with the same two ids; its
            // reply is cached as challenge info.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorSignoutSend>(
                "room", "defending_anchor_attack");
            DefendingAnchorSignoutSend send = package.@params as DefendingAnchorSignoutSend;
            send.anchorId = anchorId;
            send.roomId = roomId;
            QMsgService.Instance.SendMsg(package);
        }


        /// <summary>
        /// 请求复活
        /// </summary>
        public void SendRevive(int roomId, int anchorId, int reviveId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorReviveVo>(
                "room", "defending_anchor_revive");
            // Sets reviveId; the qixing variant below uses groupIndex on the same parameter type
            // instead.
            DefendingAnchorReviveVo send = package.@params as DefendingAnchorReviveVo;
            send.reviveId = reviveId;
            send.anchorId = anchorId;
            send.roomId = roomId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 请求复活
        /// </summary>
        public void SendRevive2(int roomId, int anchorId, int groupIndex)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorReviveVo>(
                "room", "defending_anchor_qixing_revive");
            // Qixing revive sends groupIndex and is answered by the defending_anchor_qixing_revive
            // branch.
            DefendingAnchorReviveVo send = package.@params as DefendingAnchorReviveVo;
            send.groupIndex = groupIndex;
            send.anchorId = anchorId;
            send.roomId = roomId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 请求开启一轮比赛
        /// </summary>
        public void SendRoundStart(int roomId, int anchorId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorRoundStartVo>(
                "room", "defending_anchor_round_start");
            // Round-start request; a successful reply closes both main views.
            DefendingAnchorRoundStartVo send = package.@params as DefendingAnchorRoundStartVo;
            send.roomId = roomId;
            send.anchorId = anchorId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 请求助力信息
        /// </summary>
        public void SendDnateInfo(int roomId, int anchorId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorDonateInfoVo>(
                "room", "defending_anchor_donate_info");
            // Donation info request; the reply is cached per anchor without touching
            // donateTimeLimit.
            DefendingAnchorDonateInfoVo send = package.@params as DefendingAnchorDonateInfoVo;
            send.anchorId = anchorId;
            send.roomId = roomId;
            QMsgService.Instance.SendMsg(package);
        }


        /// <summary>
        /// 请求助力
        /// </summary>
        public void SendDnate(int roomId, int anchorId, long chip)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorDonateVo>(
                "room", "defending_anchor_donate");
            // chip is a long; the reply updates chipLeft, sheniu and donateTimeLimit only when
            // isOk is 1.
            DefendingAnchorDonateVo send = package.@params as DefendingAnchorDonateVo;
            send.anchorId = anchorId;
            send.chip = chip;
            send.roomId = roomId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 请求助力展示
        /// </summary>
        public void SendDnateShow(int roomId, int anchorId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorDonateShowVo>(
                "room", "defending_anchor_donate_show");
            // The reply rebuilds both the rich-text and bulletin donation lists for that anchor.
            DefendingAnchorDonateShowVo send = package.@params as DefendingAnchorDonateShowVo;
            send.roomId = roomId;
            send.anchorId = anchorId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 请求排行
        /// </summary>
        public void SendRank(int roomId, int anchorId, DefendingAnchorRankType tabId)
        {
            // Creates an empty entry for the anchor if none exists, sends the rank request for the
            // tab, then stores the send time under that tab; the revive branches zero this stamp
            // before calling here.
            var curTime = Time.realtimeSinceStartup;
            var cd = 0f;
            Dictionary<DefendingAnchorRankType, float> sendCdTimeDict = null;
            if (!DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data))
            {
                data = DefendingAnchorBaseDataDict[anchorId] = new DefendingAnchorBaseData();
            }
            sendCdTimeDict = data.SendCdTime;

            if (cd < 1f || curTime - cd > MinCd)
            {
                //发消息请求
                BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorRankSend>(
                    "room", "defending_anchor_rank");
                DefendingAnchorRankSend send = package.@params as DefendingAnchorRankSend;
                send.roomId = roomId;
                send.anchorId = anchorId;
                send.tabId = tabId;
                QMsgService.Instance.SendMsg(package);
                sendCdTimeDict[tabId] = Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// 请求本轮赛果排行榜
        /// </summary>
        public void SendRoundResult(int roomId, int anchorId)
        {
            //为本轮赛果排行榜设置防刷
            var curTime = Time.realtimeSinceStartup;
            // Throttles round-result requests per anchor through the Round entry of SendCdTime; a
            // missing entry leaves cd at 0.
            var cd = 0f;
            Dictionary<DefendingAnchorRankType, float> sendCdTimeDict = null;
            if (!DefendingAnchorBaseDataDict.TryGetValue(anchorId, out var data))
            {
                data = DefendingAnchorBaseDataDict[anchorId] = new DefendingAnchorBaseData();
            }
            sendCdTimeDict = data.SendCdTime;
            sendCdTimeDict.TryGetValue(DefendingAnchorRankType.Round, out cd);

            // A stamp below 1 means never sent or reset, so the request always goes out. Example:
            // stamp 100 s; at 130 s the gap 30 is not above MinCd 60, so nothing is sent; at 170 s
            // the gap 70 sends and restamps 170.
            if (cd < 1f || curTime - cd > MinCd)
            {
                //发消息请求
                BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorRoundVo>(
                    "room", "defending_anchor_round_result");
                DefendingAnchorRoundVo send = package.@params as DefendingAnchorRoundVo;
                send.anchorId = anchorId;
                send.roomId = roomId;
                QMsgService.Instance.SendMsg(package);
                sendCdTimeDict[DefendingAnchorRankType.Round] = Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// 搜索
        /// </summary>
        public void SendSearch(int searchType = 0, string name = "")
        {
            //发消息请求
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorSearchVo>(
                "room", "defending_anchor_search");
            // Unlike SendInfo, the ids come from the current roomId and anchorId fields;
            // searchType defaults to 0 and name to an empty string.
            DefendingAnchorSearchVo send = package.@params as DefendingAnchorSearchVo;
            send.anchorId = anchorId;
            send.roomId = roomId;
            send.searchType = searchType;
            send.name = name;
            QMsgService.Instance.SendMsg(package);
        }
        /// <summary>
        /// 请求拉人
        /// </summary>
        /// <param name="defenderIdList"></param>
        public void SendPick(List<int> defenderIdList)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorPickVo>(
               "room", "defending_anchor_pick");
            // Pick request for the current anchor; the caller's list is assigned as is to the
            // parameter object.
            DefendingAnchorPickVo send = package.@params as DefendingAnchorPickVo;
            send.anchorId = anchorId;
            send.roomId = roomId;
            send.defenderIdList = defenderIdList;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 选择保卫团
        /// </summary>
        public void SendSelectDefender(int defenderId, int groupIndex = 0)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorSelectOrNotVo>(
               "room", "defending_anchor_select");
            // Select for the current anchor; groupIndex defaults to 0, the same value
            // GetGroupIndex returns when it finds no free slot.
            DefendingAnchorSelectOrNotVo send = package.@params as DefendingAnchorSelectOrNotVo;
            send.anchorId = anchorId;
            send.roomId = roomId;
            send.defenderId = defenderId;
            send.groupIndex = groupIndex;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 取消保卫团
        /// </summary>
        public void SendUnselectDefender(int defenderId, int groupIndex = 0)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorSelectOrNotVo>(
               "room", "defending_anchor_unselect");
            // Unselect shares the select parameter type and reply branch.
            DefendingAnchorSelectOrNotVo send = package.@params as DefendingAnchorSelectOrNotVo;
            send.anchorId = anchorId;
            send.roomId = roomId;
            send.defenderId = defenderId;
            send.groupIndex = groupIndex;
            QMsgService.Instance.SendMsg(package);
        }

        public void SendGetSheniuValue(int roomId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorSheNiuVo>("room",
                "defending_anchor_sheniu");
            // Needs only the room id; the reply updates SelfSheNiu.
            var send = package.@params as DefendingAnchorSheNiuVo;
            send.roomId = roomId;
            QMsgService.Instance.SendMsg(package);
        }

        public void SendGetAttacker(int roomId, int anchorId, int count)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorGetAttackerVo>(
               "room", "defending_anchor_get_attacker");
            // count is passed through as given; the reply replaces the global radar data.
            DefendingAnchorGetAttackerVo send = package.@params as DefendingAnchorGetAttackerVo;
            send.anchorId = anchorId;
            send.roomId = roomId;
            send.count = count;
            QMsgService.Instance.SendMsg(package);
        }

        public void SendReqEntranceInfo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage(
           "dizhu", "sniping_icon");
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 请求入口基础数据
        /// </summary>
        public void SendReqAnchorList()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage(
           "dizhu", "sniping_info");
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 请求随机选择
        /// </summary>
        public void SendRamdomDefender(int roomId, int anchorId)
        {
            
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorRandomSelectVo>(
               "room", "defending_anchor_random_select");
            // Random selection for the given ids; the reply is stored globally in
            // _randomSelectResult.
            DefendingAnchorRandomSelectVo send = package.@params as DefendingAnchorRandomSelectVo;
            send.anchorId = anchorId;
            send.roomId = roomId;
            QMsgService.Instance.SendMsg(package);
        }
        #endregion

        public bool IsDefender()
        {
            // True when the current anchor's cached info names the user as the anchor, or when
            // CheckDefender finds the user in its defender list; false when no info is cached.
            if((_defendingAnchorInfo != null && _defendingAnchorInfo.anchorId == UserData.Instance.userId) || CheckDefender() == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断当前用户是否是该主播的保卫团
        /// </summary>
        /// <returns></returns>
        public bool CheckDefender()
        {
            //拿到保卫团列表
            if (_defendingAnchorInfo == null || _defendingAnchorInfo.defenderList == null)
            {
                // Missing info or a missing defender list counts as not a defender, so this is
                // safe before any info reply.
                return false;
            }
            var defUserIds = _defendingAnchorInfo.defenderList; 


            //进入循环判断
            foreach (var item in defUserIds)
            {
                if (item != null && item.userId == UserData.Instance.userId)//是保卫团
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断自己是否被淘汰
        /// </summary>
        /// <returns></returns>
        public bool DefenderCheckOut()
        {
            // Has no null guard: the current anchor's info and its defenderList must be cached
            // before calling. Returns true only when the user's own slot is ELIMINATED; null slots
            // are skipped.
            var defUserIds = _defendingAnchorInfo.defenderList;


            //进入循环判断
            foreach (var item in defUserIds)
            {
                if (item != null && item.userId == UserData.Instance.userId && 
                    item.state == AnchorStateEnum.ELIMINATED)//是保卫团
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断是否所有人都被淘汰
        /// </summary>
        /// <returns></returns>
        public bool DefenderCheckAllOut()
        {
            //拿到保卫团列表

            var defUserIds = _defendingAnchorInfo.defenderList;


            //进入循环判断
            foreach (var item in defUserIds)
            {
                 // Null slots are ignored, so an empty or all-null defender list returns true; any
                 // non-null slot that is not ELIMINATED returns false. It needs cached info, like
                 // DefenderCheckOut.
                 if (item != null && item.state != AnchorStateEnum.ELIMINATED)//不是被淘汰的
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 获取没人的位置
        /// </summary>
        /// <returns></returns>
        public int GetGroupIndex()
        {
            // qixingGroupCount sets the usable slot range: indices 1 to 2*count-2, with slot 0
            // always skipped. The scan uses the select reply's defender list when cached,
            // otherwise the info's list.
            int playerNum = Instance._defendingAnchorInfo.matchSetting.qixingGroupCount;
            if (_DefendingAnchorSelectOrNotResult != null)
            {
                for (int i = 0; i < _DefendingAnchorSelectOrNotResult.defenderList.Count; i++)
                {
                    if (_DefendingAnchorSelectOrNotResult.defenderList[i] == null)
                    {
                        // Example: count 4 allows indices up to 6; list [A, B, null, ...] returns
                        // 2; a first null at index 7 fails 8 > 7 and returns 0. A null at index 0
                        // is passed over and the scan continues.
                        if(i + 1 > playerNum * 2 - 1)
                        {
                            return 0;
                        }
                        else if(i == 0)
                        {
                            continue;
                        }
                        return i;
                    }
                }
            }
            else
            {
                // Same scan over the info's defender list, used when no select/unselect reply is
                // cached, for instance after a RESULT-state info reply cleared it.
                for (int i = 0; i < _defendingAnchorInfo.defenderList.Count; i++)
                {
                    if (_defendingAnchorInfo.defenderList[i] == null)
                    {
                        if (i + 1 > playerNum * 2 - 1)
                        {
                            return 0;
                        }
                        else if (i == 0)
                        {
                            continue;
                        }
                        return i;
                    }
                }
            }

            // 0 means no usable empty slot was found, since index 0 itself is never returned as
            // free.
            return 0;
        }

        /// <summary>
        /// 判断是否是七星模式
        /// </summary>
        /// <returns></returns>
        public bool IsSevenStarDefendingAnchor()
        {
            // Returns true for any play mode other than "combo_bomb", including a null
            // description, as long as info and matchSetting are cached.
            if (_defendingAnchorInfo != null && _defendingAnchorInfo.matchSetting != null
                && _defendingAnchorInfo.matchSetting.playModeDesc != "combo_bomb")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断是否是七星模式返回对局
        /// </summary>
        /// <returns></returns>

        public bool IsSevenStarDefendingAnchorBack()
        {
            // Reads UserData's copy of the info rather than this manager's cache; location -1
            // counts as not in a match, and only the three listed play-mode strings count as
            // returning to a qixing game.
            if (UserData.Instance.defendingAnchorInfo != null && UserData.Instance.defendingAnchorInfo.location != -1)
            {
                if(UserData.Instance.defendingAnchorInfo.playModeDesc == "xueliubabao_duobao" ||
                    UserData.Instance.defendingAnchorInfo.playModeDesc == "xueliubabao" || 
                    UserData.Instance.defendingAnchorInfo.playModeDesc == "xueliubabao_mirror")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Full reset: drops the user-level info, replaces the per-anchor dictionary so all cached
        /// replies and send stamps vanish, then clears spectating state.
        /// </summary>
        public void Clear()
        {
            UserData.Instance.defendingAnchorInfo = null;
            Instance.DefendingAnchorBaseDataDict = new Dictionary<int, DefendingAnchorBaseData>();
            ResetObData();
        }
    
        
        public void SendEnterObTable(int roomId, long tableId, int viewOf, int isAnchor)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorEnterObVo>(
                "table", "defend_ob_enter");
            // isAnchor is sent as an int flag; obRoomId and related fields must be stored by the
            // caller, since the enter reply reads obRoomId.
            DefendingAnchorEnterObVo send = package.@params as DefendingAnchorEnterObVo;
            send.roomId = roomId;
            send.tableId = tableId;
            send.viewOf = viewOf;
            send.isAnchor = isAnchor;
            QMsgService.Instance.SendMsg(package);
        }

        public void SendLeaveObTable(int roomId, long tableId, int viewOf)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DefendingAnchorLeaveObVo>(
                "table", "defend_ob_leave");
            // The leave reply re-requests anchor info on success but does not reset the ob fields.
            DefendingAnchorLeaveObVo send = package.@params as DefendingAnchorLeaveObVo;
            send.roomId = roomId;
            send.tableId = tableId;
            send.viewOf = viewOf;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Maps anchor id to that anchor's cached replies, view rows and send stamps; written by
        /// the room handlers, SendRank and SendRoundResult, the match-destroyed branch and Clear,
        /// and read by every per-anchor property.
        /// </summary>
        public Dictionary<int, DefendingAnchorBaseData> DefendingAnchorBaseDataDict = new Dictionary<int, DefendingAnchorBaseData>();
    }
}
