/*
 * A base view for card-table screens. initData shrinks the view to zero scale, hides the lobby and
 * calls judge, which shows the view at once for guide, replay, fan-match, fast-room,
 * fast-chip-room or friend-table play, or for a reconnect. Otherwise the view stays hidden until a
 * match event arrives. START_MATCH hides the view; END_MATCH and UI_TABLE_CLOSEMACTHVIEW restore
 * it and set the table state. Server messages on "dizhu" and "table_call" are filtered by package
 * type and action, their results are stored in TableManager, and share tips are raised. Subclasses
 * also get a settlement-effect coroutine.
 */
using System;
using DDZ.Table;
using DDZ.UI;
using UnityEngine;

namespace DDZ.UI
{
    public class UITableBaseView : UIBaseView
    {
        protected override void initData()
        {
            base.initData();
            // Zero scale keeps the view invisible while leaving it active, so its listeners keep
            // working until a show path restores the scale.
            this.transform.localScale = Vector3.zero;
            Singleton<DDZ3DMgr>.Instance.HideLobby();
            this.judge();

        }
        /// <summary>
        /// The first matching branch wins. If none matches, the view stays at zero scale until
        /// EndMatch or TableStart sets the scale back to one.
        /// </summary>
        void judge()
        {
            if(MonoSingleton<GuideManager>.Instance.isGuide || MonoSingleton<ReplayManager>.Instance.isReplay
                || MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
            {
                this.transform.localScale = Vector3.one;
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LOCAL_BG_SHOW, true);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW, true);
            }
            else if (MonoSingleton<TableManager>.Instance.ReconnectFlagByLoc_inTable)
            {
                this.transform.localScale = Vector3.one;
                // A reconnect restores the table state instead of sending the show events.
                // Clearing the flag means only the first view built after the reconnect takes this
                // path.
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BG_SET_TABLESTATE);
                MonoSingleton<TableManager>.Instance.ReconnectFlagByLoc_inTable = false;
            }
            else if (MonoSingleton<RoomMgr>.Instance.isGoFastRoom(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                this.transform.localScale = Vector3.one;
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LOCAL_BG_SHOW, true);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW, true);
            }
            else if(MonoSingleton<RoomMgr>.Instance.isGoFastChipRoom(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                this.transform.localScale = Vector3.one;
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LOCAL_BG_SHOW, true);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW, true);
            }
            else if(Singleton<FriendTableManager>.Instance.isFriendTable)
            {
                this.transform.localScale = Vector3.one;
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LOCAL_BG_SHOW, true);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW, true);
            }


        }
        /// <summary>
        /// Two handlers listen on the same "dizhu" key. Each one casts registerObj to its own
        /// package type and returns on a mismatch, so each handles only its own messages.
        /// </summary>
        public override void OnAddListenerTable()
        {
            EventCenter.Instance.Register(UIEventType.START_MATCH, new EventCenter.EventIntHandler(this.StartMatch));
            EventCenter.Instance.Register(UIEventType.END_MATCH, new EventCenter.EventNoneHandler(this.EndMatch));
            QMsgService.Instance.RegisterMsg("dizhu", new QMsgService.MsgHandler(this.RecvEnterTableEffect));
            QMsgService.Instance.RegisterMsg("dizhu", new QMsgService.MsgHandler(this.RecvShowShareWindow));
            QMsgService.Instance.RegisterMsg("table_call", new QMsgService.MsgHandler(this.RecvChangeTableBg));
            EventCenter.Instance.Register(UIEventType.UI_TABLE_CLOSEMACTHVIEW, new EventCenter.EventNoneHandler(this.TableStart));
        }

        public override void OnRemoveListenerTable()
        {
            // Newly built delegates for the same instance methods are passed here, which match the
            // ones registered in OnAddListenerTable.
            EventCenter.Instance.Unregister(UIEventType.START_MATCH, new EventCenter.EventIntHandler(this.StartMatch));
            EventCenter.Instance.Unregister(UIEventType.END_MATCH, new EventCenter.EventNoneHandler(this.EndMatch));
            QMsgService.Instance.UnregisterMsg("dizhu", new QMsgService.MsgHandler(this.RecvEnterTableEffect));
            QMsgService.Instance.UnregisterMsg("dizhu", new QMsgService.MsgHandler(this.RecvShowShareWindow));
            QMsgService.Instance.UnregisterMsg("table_call", new QMsgService.MsgHandler(this.RecvChangeTableBg));
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_CLOSEMACTHVIEW, new EventCenter.EventNoneHandler(this.TableStart));
        }
        /// <summary>
        /// Closing the match view is handled exactly like the end of a match.
        /// </summary>
        public void TableStart()
        {
            this.EndMatch();
        }
        /// <summary>
        /// This hides the table background and the table, then collapses the view. EndMatch
        /// reverses it.
        /// </summary>
        private void StartMatch(int maxSeatN)
        {

            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LOCAL_BG_SHOW, false);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW, false);
            this.transform.localScale = Vector3.zero;
            




        }
        /// <summary>
        /// This restores the view's scale, asks for the table state and hides the lobby again.
        /// </summary>
        private void EndMatch()
        {

            this.transform.localScale = Vector3.one;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BG_SET_TABLESTATE);
            Singleton<DDZ3DMgr>.Instance.HideLobby();

        }
        public override void initView()
        {
            base.initView();
        }
        /// <summary>
        /// Only a package whose action is exactly "enterTableEffect", compared by ordinal, is
        /// stored for TableManager. Anything else is ignored.
        /// </summary>
        private void RecvEnterTableEffect(TMsgBody netpackage)
        {
            if (netpackage == null || netpackage.registerObj == null)
            {
                return;
            }
            EnterTableEffectPackage package = netpackage.registerObj as EnterTableEffectPackage;
            if (package == null)
            {
                return;
            }
            EnterTableEffectResult result = package.result;
            if (result.action.Equals("enterTableEffect", StringComparison.Ordinal))
            {
                GameCommon.ColorDebug($"devuser say enterTableEffect 展示入场特效", null);
                MonoSingleton<TableManager>.Instance.enterTableEffectResult = result;
            }
        }
        /// <summary>
        /// A share result with action "tableShareWnd" is stored and a share tip with argument 0 is
        /// raised. Both are skipped when the current room is a GoGoGo room and JingdianManager has
        /// anti-cheating on.
        /// </summary>
        void RecvShowShareWindow(TMsgBody netpackage)
        {
            if (netpackage == null || netpackage.registerObj == null)
            {
                return;
            }
            TableShareWndPackage package = netpackage.registerObj as TableShareWndPackage;
            if (package == null)
            {
                return;
            }
            TableShareWndResult result = package.result;
            if (result.action.Equals("tableShareWnd", StringComparison.Ordinal))
            {
                bool isAntiCheating = MonoSingleton<RoomMgr>.Instance.isGoGoGoRoom(MonoSingleton<RoomMgr>.Instance.curRoomId) && MonoSingleton<JingdianManager>.Instance.isAntiCheating;
                GameCommon.ColorDebug($"devuser say isAntiCheating:" + isAntiCheating, null);
                if (!isAntiCheating)
                {
                    MonoSingleton<TableManager>.Instance.tableShareWndResult = result;
                    //展示分享弹窗
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHARE_BG_TIP, 0);
                }
            }
        }
        /// <summary>
        /// This is the same tip event as the share window, but with argument 1, so the receiver can
        /// tell a "tryShareTable" result apart from the share-window case.
        /// </summary>
        void RecvChangeTableBg(TMsgBody netpackage)
        {
            if (netpackage == null || netpackage.registerObj == null)
            {
                return;
            }
            UseOtherShareBgPackage package = netpackage.registerObj as UseOtherShareBgPackage;
            if (package == null)
            {
                return;
            }
            UseOtherShareBgResult result = package.result;
            if (result.action.Equals("tryShareTable", StringComparison.Ordinal))
            {
                MonoSingleton<TableManager>.Instance.useOtherShareBgResult = result;
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHARE_BG_TIP, 1);
            }
        }
        /// <summary>
        /// The coroutine plays the kill effect with argument 1 and a 4 second wait for
        /// effects_defaultAll, and with argument 0 and a 2 second wait for effects_default. Each
        /// played entry is blanked so a later run skips it. A later match overwrites the wait:
        /// [default, defaultAll] waits 4 seconds, [defaultAll, default] waits 2. With a null or
        /// empty list the coroutine ends without waiting.
        /// </summary>
        protected System.Collections.IEnumerator PlayJiesuanEffect(RoleEffects roleEffects)
        {
            if (roleEffects != null && roleEffects.effects != null && roleEffects.effects.Count > 0)
            {
                float waitt = 0.1f;
                int count = roleEffects.effects.Count;
                for (int i = 0; i < count; i++)
                {
                    string effectType = roleEffects.effects[i];
                    if (effectType == SkillEffectType.effects_defaultAll)
                    {
                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(roleEffects.roleId, "killAct", 1);
                        roleEffects.effects[i] = "";
                        waitt = 4f;
                        continue;
                    }

                    if (effectType == SkillEffectType.effects_default)
                    {
                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(roleEffects.roleId, "killAct", 0);
                        roleEffects.effects[i] = "";
                        waitt = 2f;
                        continue;
                    }
                }
                yield return new WaitForSeconds(waitt);
            }
        }

        /// <summary>
        /// Destroying the table view clears the reconnect flag so it cannot apply to a later table,
        /// and asks for role effects to be cleared.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            MonoSingleton<TableManager>.Instance.ReconnectFlagByLoc_inTable = false;
            EventCenter.Instance.SendEvent(UIEventType.UI_CLEAR_ROLE_EFFECT);
        }
    }
}
