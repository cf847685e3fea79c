/*
 * Turns queued push-window items into popup windows, and turns each configured action string into
 * a button callback that jumps to a hall, starts a quick match or opens an activity. Callers fill
 * popPatFaceWndList, then call OpenPatFaceView or the parameterless OpenPatFaceViewV2, which read
 * the head item, publish its data in commonPatFaceData, open a window and drop the head. When an
 * item is skipped or its prefab is missing, NextCommonPatFace is sent instead of opening a window.
 * The AllConfReceive event empties the queue. Button callbacks run later and report analytics
 * using whichever commonPatFaceData is current when they fire.
 */
using System;
using System.Collections.Generic;
using DDZ.UI;
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using static EvmeTia.GAManager;
using Object = UnityEngine.Object;

namespace DDZ
{
    public class CommonPatFaceMgr : MonoSingleton<CommonPatFaceMgr>
    {
        public List<DDZ.UI.RewardItem> rewardList;
        /// <summary>
        /// Queue of pending popups, consumed from index 0; the queue-driven open methods return
        /// early when it is null or empty.
        /// </summary>
        public List<PushWindowItem> popPatFaceWndList = new List<PushWindowItem>();

        /// <summary>
        /// Data for the popup most recently opened; the open methods set it before opening a
        /// window, and button callbacks read its slapFaceId when they fire.
        /// </summary>
        public CommonPatFaceData commonPatFaceData;
        /// <summary>
        /// Prefab path last resolved by either OpenPatFaceViewV2 overload, e.g.
        /// "Extend/Patface/Prefab/abc.prefab" for id "abc" in the queue-driven version.
        /// </summary>
        public string commonPatFacePrefabPath;

        /// <summary>
        /// Paired with the unregister in OnDisable, so a disabled manager no longer empties the
        /// queue on AllConfReceive.
        /// </summary>
        void OnEnable()
        {
            EventCenter.Instance.Register((uint)Event.AllConfReceive, ClearPatFaceWndList);
        }

        void OnDisable()
        {
              EventCenter.Instance.Unregister((uint)Event.AllConfReceive, ClearPatFaceWndList);
        }

        private void ClearPatFaceWndList()
        {
            popPatFaceWndList.Clear();
        }

        /// <summary>
        /// Builds the popup data from the head item; nothing is built or removed when the queue is
        /// empty.
        /// </summary>
        public void OpenPatFaceView()
        {
            if (popPatFaceWndList == null || popPatFaceWndList.Count == 0) return;
            CommonPatFaceData dt = new CommonPatFaceData
            {
                pic = popPatFaceWndList[0].pic,
                picLocal = popPatFaceWndList[0].picLocal,
                buttonAction = ParseButtonAction(popPatFaceWndList[0]),
                buttonPos = popPatFaceWndList[0].buttonPos,
                slapFaceId = popPatFaceWndList[0].slapFaceId
            };

            // For this one id the popup shows at most once per device: a PlayerPrefs key named
            // after the id is set to 1 on first show, and later calls drop the item and send
            // NextCommonPatFace without opening a window. The else belongs to the inner if, so
            // other ids skip this block entirely.
            if (popPatFaceWndList[0].slapFaceId == "chunjiezhutihua")
                if (PlayerPrefs.GetInt(popPatFaceWndList[0].slapFaceId) == 1)
                {
                    popPatFaceWndList.RemoveAt(0);
                    EventCenter.Instance.SendEvent((uint)Event.NextCommonPatFace);
                    return;
                }
                else
                {
                    PlayerPrefs.SetInt(popPatFaceWndList[0].slapFaceId, 1);
                }

            // Logged before the window opens; a null id is tracked as an empty string.
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,
                "commonPatFace_window", "card1",
                popPatFaceWndList[0].slapFaceId ?? "");
            // Assigned before OpenWindow runs, so the data is already in place when the window is
            // created.
            commonPatFaceData = dt;

            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonPatFace>();
            // The head is removed only after OpenWindow returns, so during OpenWindow index 0 is
            // still this item.
            popPatFaceWndList.RemoveAt(0);
        }

        /// <summary>
        /// Opens a single item passed in directly, without touching the queue; only the buttons and
        /// id are copied, so pic and picLocal stay null.
        /// </summary>
        public void OpenPatFaceViewV2(PushWindowItem patFaceWindowItem)
        {
            CommonPatFaceData dt = new CommonPatFaceData
            {
                buttonAction = ParseButtonAction(patFaceWindowItem),
                slapFaceId = patFaceWindowItem.slapFaceId
            };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,
                "commonPatFace_window", "card1", patFaceWindowItem.slapFaceId ?? "");
            commonPatFaceData = dt;

            // Built from the raw id, e.g. id "x" gives "UI/Prefabs/Common/PatFace/x.prefab".
            commonPatFacePrefabPath = "UI/Prefabs/Common/PatFace/" + commonPatFaceData.slapFaceId + ".prefab";
            // A missing prefab sends NextCommonPatFace instead of opening a window, though
            // commonPatFaceData has already been replaced.
            if (MonoSingleton<ResourceMgr>.Instance.CheckAssetExist(commonPatFacePrefabPath))
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonPatFaceV2>();
            }
            else
            {
                EventCenter.Instance.SendEvent((uint)Event.NextCommonPatFace);
            }
        }
        
        /// <summary>
        /// Queue-driven variant that copies only picLocal, buttons and id, and loads a per-id
        /// prefab from the Extend folder.
        /// </summary>
        public void OpenPatFaceViewV2()
        {
            if (popPatFaceWndList == null || popPatFaceWndList.Count == 0) return;
            CommonPatFaceData dt = new CommonPatFaceData
            {
                picLocal = popPatFaceWndList[0].picLocal,
                buttonAction = ParseButtonAction(popPatFaceWndList[0]),
                slapFaceId = popPatFaceWndList[0].slapFaceId
            };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,
                "commonPatFace_window", "card1", popPatFaceWndList[0].slapFaceId ?? "");
            commonPatFaceData = dt;

            string prefabName = commonPatFaceData.slapFaceId;
            // The store and login ids share one prefab: "rolePieceInfoStore" resolves to
            // "Extend/Patface/Prefab/rolePieceInfoLogin.prefab", while slapFaceId keeps the store
            // value so GoToEntity can tell the two apart.
            if ("rolePieceInfoStore".Equals(commonPatFaceData.slapFaceId))
                prefabName = "rolePieceInfoLogin";
            commonPatFacePrefabPath = "Extend/Patface/Prefab/" + prefabName + ".prefab";
            if (MonoSingleton<ResourceMgr>.Instance.CheckAssetExist(commonPatFacePrefabPath))
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonPatFaceV2>();
            }
            else
            {
                EventCenter.Instance.SendEvent((uint)Event.NextCommonPatFace);
            }

            // The head is dropped whether or not the prefab existed, so a missing prefab does not
            // stall the queue.
            popPatFaceWndList.RemoveAt(0);
        }

        /// <summary>
        /// Returns one entry per well-formed action, in order; malformed actions are logged and
        /// left out, so the result can be shorter than actions. An empty actions list gives an
        /// empty result.
        /// </summary>
        private List<ButtonAction> ParseButtonAction(PushWindowItem patFaceWindowItem)
        {
            List<ButtonAction> buttonActions = new List<ButtonAction>();
            int actionNumber = patFaceWindowItem.actions.Count;
            for (int i = 0; i < actionNumber; i++)
            {
                ParseAction(buttonActions, patFaceWindowItem.actions[i]);
            }

            return buttonActions;
        }

        private void ParseAction(List<ButtonAction> buttonActions, PatfaceAction patFaceAction)
        {
            ButtonAction buttonAction = new ButtonAction();
            buttonAction.name = patFaceAction.name;
            buttonAction.buttonPicPath = patFaceAction.buttonPic;
            buttonAction.buttonFontColor = patFaceAction.buttonPic;
            // The action string is read as "verb#argument": "goToSubHall#bdk" splits into
            // ["goToSubHall", "bdk"]. A string with no '#' or with two ("a#b#c") splits into 1 or
            // 3 parts and is rejected below.
            string[] actionName = patFaceAction.action.Split('#');
            if (actionName.Length == 2)
            {
                switch (actionName[0])
                {
                    case "goToSubHall":
                        // The lambda captures actionName, so the target runs only when the button
                        // is pressed, not during parsing.
                        buttonAction.action = () => { GoToSubHall(actionName[1]); };
                        break;
                    case "quickStart":
                        buttonAction.action = () => { QuickStart(actionName[1]); };
                        break;
                    case "goToEntity":
                        buttonAction.action = () => { GoToEntity(actionName[1]); };
                        break;
                    // A well-shaped string with an unknown verb still yields a button, with its
                    // action left null.
                    default:
                        break;
                }

                buttonActions.Add(buttonAction);
            }
            else
            {
                QDebug.LogError("参数填写错误");
            }
        }

        /// <summary>
        /// Same "verb#argument" format as the private overload, but runs the target immediately
        /// instead of wrapping it in a button callback.
        /// </summary>
        public void ParseAction(string action)
        {
            string[] actionName = action.Split('#');
            if (actionName.Length == 2)
            {
                switch (actionName[0])
                {
                    case "goToSubHall":
                        GoToSubHall(actionName[1]);
                        break;
                    case "quickStart":
                        QuickStart(actionName[1]);
                        break;
                    case "goToEntity":
                        GoToEntity(actionName[1]);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                QDebug.LogError("参数填写错误");
            }
        }

        /// <summary>
        /// "bdk" opens a dedicated window; any other value is treated as a play mode, and the room
        /// session is set up before the secondary hall opens.
        /// </summary>
        private void GoToSubHall(string playMode)
        {
            if (playMode.Equals("bdk"))
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZ.UI.UIGoFastMain>();
            }
            else
            {
                Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo =
                    InheritGo.TitleInheritRoom;
                
                MonoSingleton<RoomMgr>.Instance.IniteSelectedSessionByPlayMode(playMode);
                MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(playMode);
            }

            // Runs after either branch, clearing pending push windows once the jump is made.
            Singleton<PushWindowMgr>.Instance.ClearPushList();

            // The event value is "face_" + playMode + "_jump", e.g. "face_bdk_jump"; card2 falls
            // back to "" when no popup data is set.
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,
                "commonPatFace_btn",
                "card1", "face_" + playMode + "_jump",
                "card2", commonPatFaceData?.slapFaceId ?? "");
        }

        /// <summary>
        /// "default" uses the general quick-start path; any other value is looked up as a session
        /// key in HallInfo.
        /// </summary>
        private void QuickStart(string playMode)
        {
            if (playMode == "default")
            {
                QuickStartLogicCtrl.Instance.QuickStartBtnFunction("quickStart");
                Singleton<PushWindowMgr>.Instance.ClearPushList();
            }
            else
            {
                HallInfo.Instance.sessionsDictionary.TryGetValue(playMode, out var session);
                // An unknown play mode sends nothing and leaves the push list as is, but the
                // analytics event below is still logged.
                if (session != null)
                {
                    RoomInfo selectedRoom = QuickStartLogicCtrl.Instance.SelectSuitableRoomFormSessions(session);
                    // When no suitable room is chosen, the session's first room is used, so a
                    // quick-start request is still sent.
                    if (selectedRoom != null)
                    {
                        // isQuickStart is set before the request in both room branches.
                        MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                        TableMsgSender.Instance.SendMsg_QuickStart(selectedRoom.id, selectedRoom.mixId, playMode);
                    }
                    else
                    {
                        selectedRoom = session.rooms[0];
                        MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                        TableMsgSender.Instance.SendMsg_QuickStart(selectedRoom.id, selectedRoom.mixId, playMode);
                    }

                    Singleton<PushWindowMgr>.Instance.ClearPushList();
                }
            }

            // Logged on every call, e.g. "face_default_quick_start" for the default mode.
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,
                "commonPatFace_btn",
                "card1", "face_" + playMode + "_quick_start",
                "card2", commonPatFaceData?.slapFaceId ?? "");
        }

        /// <summary>
        /// Dispatches on a fixed set of ids; the push list is cleared first for every id, including
        /// ones that match no case.
        /// </summary>
        private void GoToEntity(string actId)
        {
            QDebug.Log("actId:"+actId);
            Singleton<PushWindowMgr>.Instance.ClearPushList();
            
            switch (actId)
            {
                //登录弹窗跳转双旦排位
                case "dualDan":
                    Singleton<DualDanMainMgr>.Instance.entryType = DualDanEntryType.TURNTABLE;
                    Singleton<DualDanMainMgr>.Instance.SendDualDanInfoVo();
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,
                        "commonPatFace_btn", "card1", "poster_main");
                    break;
                //登录弹窗跳转双旦冲刺赛
                case "dualDanSprint":
                    Singleton<DualDanMainMgr>.Instance.entryType = DualDanEntryType.SPRINT;
                    Singleton<DualDanMainMgr>.Instance.SendDualDanInfoVo();
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,
                        "commonPatFace_btn", "card1", "poster_kua");
                    break;
                //登录弹窗跳转巅峰对决
                case "peakMatchActivity":
                    Singleton<UIBulletinActivityMgr>.Instance.OpenWindowActivity("peakMatch");
                    break;
                case "peakMatch":
                    MonoSingleton<PeakRaceMgr>.Instance.ShowPeakRaceView(UIPeakRaceMain.ToggleType.Main, PeakRaceAnchorType.My);
                    break;
                case "blindBoxSupreme":
                    GameCommon.ColorDebug("devuser say show blindBoxSupreme");
                    // The store opens on the tab index set just before OpenDecorationStore; the
                    // store cases differ only in that index.
                    Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore = 15;
                    Singleton<DecorationMgr>.Instance.OpenDecorationStore(false);
                    break;
                case "blindBoxLegend":
                    GameCommon.ColorDebug("devuser say show blindBoxLegend");
                    Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore = 16;
                    Singleton<DecorationMgr>.Instance.OpenDecorationStore(false);
                    break;
                //转盘
                case "turntable_xinchun":
                    Singleton<DualDanTurntableMgr>.Instance.ReqDualDanTurntableInfo(1);
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,
                        "commonPatFace_btn", "card1", "face", "card2",
                        "spin");
                    break;

                case "siXiangZhuanPan":
                    Singleton<SiXiangZhuanPanMgr>.Instance.SendSiXiangZhuanPanMsg();
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,
                            "activity_collection", "card1", 
                            "pan_tao_enter", "card2", "poster_sixiang");
                    break;
                
                case "baJieZhuanPan":
                    Singleton<ActivityCollectionMgr>.Instance.OpenView(ActivityType.BaJieZP);
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,
                            "activity_collection", "card1", 
                            "activity_enter", 
                            "card2", "poster_bajie");
                    break;
                //大圣请谁
                case "feedMonkey":
                    Singleton<ActivityCollectionMgr>.Instance.OpenView(ActivityType.FeedMonkey);
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,
                        "activity_collection", "card1",
                        "activity_enter", 
                        "card2", "poster_dallelor");
                    break;
                //仙赫扭蛋
                case "xianheZhuanPan":
                    Singleton<ActivityCollectionMgr>.Instance.OpenView(ActivityType.XianHeZP);
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,
                        "activity_collection", "card1",
                        "activity_enter",
                        "card2", "poster_xianhe");
                    break;

                //许愿存钱罐
                case "wishSavingsBook":
                    Singleton<UIBulletinActivityMgr>.Instance.OpenWindowActivity("wishSavingsBook");
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,
                                 "Chenzedingzhuangzhao_tiaozhuan", "card1", "poster_cunzhexuyuan");
                    break;
                //黄金塔
                case "goldenTower":
                    Singleton<ActivityCollectionMgr>.Instance.OpenView(ActivityType.GoldenTower);
                    break;
                
                case "doushen":
                    // Only a return value of 1 sends the request; any other value shows an upgrade
                    // tip instead.
                    if (Singleton<DoushenMgr>.Instance.GetDoushenEnabled() ==1)
                    {
                        Singleton<DoushenMgr>.Instance.SendReqDoushenInfo(true, "");
                    }else{
                        GameCommon.ShowTips("请升级版本后体验哦～");
                    }
                    break;
                //跳转购鱼
                case "buyu":
                    MonoSingleton<ScenesMgr>.Instance.EnterBuyu("push_window",false,true);
                    MonoSingleton<GAManager>.Instance.track("ClickPopupFishWindow");
                    break;
                //喜神降临
                case "xishenjianglin":
                    Singleton<AmusementParkMgr>.Instance.OpenView(APActType.FuXingZP);
                    break;
                //角色初始化道具
                case "rolePieceInfo":
                {
                    Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore = 22;
                    Singleton<DecorationMgr>.Instance.OpenDecorationStore(false);
                    string poster = "login_poster";
                    // Picks the analytics source from the current popup id: "rolePieceInfoStore"
                    // logs shop_poster, while any other id or no popup data logs login_poster.
                    if (commonPatFaceData != null && commonPatFaceData.slapFaceId.Equals("rolePieceInfoStore"))
                        poster = "shop_poster";
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "jijia_mibao",
                        "card1", "enter", "card2", poster);
                    break;
                }
                
                case "legendWish":
                    GameCommon.ColorDebug("devuser say show legendWish");
                    Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore = 23;
                    Singleton<DecorationMgr>.Instance.OpenDecorationStore(false);
                    break;
                    
                case "luckyEgg":
                    MonoSingleton<LuckyEggManager>.Instance.SendLuckyEggInfoMsg(false);
                    break;
                
                case "fuhaobaobaowu":
                    Singleton<ActivityCollectionMgr>.Instance.OpenView(ActivityType.FeedMonkey);
                    break;

                // Unknown ids do nothing beyond the log and push-list clearing above.
                default:
                    break;
            }
        }
    }
}
