/*
 * Drives a scripted tutorial table by replaying a recorded message log as if it came from the
 * server. GuideTable picks the pause list and guide step for the play mode and starts LoadConfig.
 * LoadConfig loads the text asset, splits it into one JSON message per line and sets the room from
 * the first line. It then swaps the per-mode message manager registrations and restarts
 * DistributeMsgs. DistributeMsgs sends each line through DistributeMsg to the handlers in the
 * handler dictionary, waiting by recorded timestamps or, at listed indices, holding while isPause
 * is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DDZ.Bridge;
using LitJson;
using UnityEngine;
using QFramework;
using DDZ.UI;
using Object = UnityEngine.Object;

namespace DDZ
{
    /// <summary>
    /// Coroutines started here run on this component, so disabling or destroying it stops playback.
    /// </summary>
    public class GuideManager:MonoSingleton<GuideManager>
    {
        /// <summary>
        /// Handlers keyed by the message cmd string, fetched from QMsgService when GuideTable runs
        /// and read by DistributeMsg, so GuideTable must run before any dispatch.
        /// </summary>
        private Dictionary<string, QMsgService.MsgHandler> msgHandlerDic;
        public string curModeStr;
        /// <summary>
        /// Divides only the recorded gap between messages: at 2, a 1.5 s gap waits 0.75 s, while
        /// the fixed 0.1 s after each dispatch and the pause delays are not scaled.
        /// </summary>
        public float playSpeed = 1;
        /// <summary>
        /// Handle of the running DistributeMsgs so a new load can stop it first.
        /// </summary>
        public Coroutine _guideCoroutine;
        /// <summary>
        /// Lines of the loaded log, one JSON message each; index 0 must carry result.roomId.
        /// </summary>
        public string[]  curTableMsgs;
        /// <summary>
        /// Set when the next message index is in curPasueMsgs; DistributeMsgs stays suspended while
        /// it is true, and it is public so other code can clear it to resume.
        /// </summary>
        public bool isPause;
        public bool isGuide=false;
        public int viewPlayerId = 26764;
        /// <summary>
        /// Per-mode message indices before which playback stops; they are compared with the index
        /// of the next message to send, so 7 stops after message 6 has gone out.
        /// </summary>
        public List<int> shuangdizhuPasueMsgs = new List<int>() { 7, 8, 12, 15, 18, 20, 26, 32 };
        public List<int> gandengyanPasueMsgs = new List<int>() { 6, 10, 14, 18, 31, 38, 40, 48, 49 };
        public List<int> babaoPasueMsgs = new List<int>() { 14, 15, 16, 18, 21, 24, 34 };
        public List<int> duobaoPasueMsgs = new List<int>() { 15, 16, 17, 19, 22, 25, 42 };
        public List<int> jingxiangPasueMsgs = new List<int>() { 15, 16, 24, 27, 29, 31, 33, 35, 43 };
        public List<int> hfPasueMsgs = new List<int>() { 8, 10, 13, 16, 18, 20, 21, 22 };
        public List<int> wuwangzhaPasueMsgs = new List<int>() { 3, 4, 11, 15, 21, 27 };
        public List<int> superGuanEggPasueMsgs = new List<int>() { 2, 4, 6, 15, 24, 33, 35 };
        public List<int> talvarioPasueMsgs = new List<int>() { 7, 15, 26, 28, 34, 44 };
        public List<int> gandengyan_XLPasueMsgs = new List<int>() { 6, 11, 17, 20, 25, 27, 32, 40,52 };
        public List<int> darkCardPasueMsgs = new List<int>() { 3,4,9,10,12,16,17,18,22,23,27 };
        /// <summary>
        /// The list GuideTable chose for curModeStr, read on every step of DistributeMsgs.
        /// </summary>
        public List<int> curPasueMsgs;
        /// <summary>
        /// Entry from GuideMgr's stepTwo whose playMode equals the mode; null when none matches,
        /// since List.Find returns default.
        /// </summary>
        public GuideStep curGuideStep;
        
        /// <summary>
        /// 消息循环派发
        /// </summary>
        public void GuideTable(string modeStr, string path)
        {
            Debug.LogError("GuideTable========");
            // Pause state is reset before loading, so a restarted guide begins unpaused.
            isGuide = true;
            msgHandlerDic = QMsgService.Instance.GetMsgHandlerDic();
            isPause = false;
            curModeStr = modeStr;
            curGuideStep = DDZ.UI.GuideMgr.Instance.guideResult.stepTwo.Find((GuideStep data) =>
            {
                return data.playMode == modeStr;
            });
            // A mode string not matched below leaves curPasueMsgs as an earlier call set it.
            if (curModeStr == "bomb_shuangdizhu")
            {
                curPasueMsgs = shuangdizhuPasueMsgs;
            }
            else if (curModeStr == "gandengyan")
            {
                curPasueMsgs = gandengyanPasueMsgs;
            }
            else if (curModeStr == "xueliubabao")
            {
                curPasueMsgs = babaoPasueMsgs;
            }
            else if (curModeStr == "xueliubabao_duobao")
            {
                curPasueMsgs = duobaoPasueMsgs;
            }
            else if (curModeStr == "xueliubabao_mirror")
            {
                curPasueMsgs = jingxiangPasueMsgs;
            }
            else if (curModeStr == "xueliubabao_baihua")
            {
                curPasueMsgs = hfPasueMsgs;
            }
            else if (curModeStr == "combo_bomb_joker")
            {
                curPasueMsgs = wuwangzhaPasueMsgs;
            }
            else if (curModeStr == "super_guandan")
            {
                curPasueMsgs = superGuanEggPasueMsgs;
            }
            else if (curModeStr == "qiwangwuersan")
            {
                curPasueMsgs = talvarioPasueMsgs;
            }
            else if (curModeStr == "zhahongyan")
            {
                curPasueMsgs = gandengyan_XLPasueMsgs;
            }
            else if (curModeStr == "dark_cards")
            {
                curPasueMsgs = darkCardPasueMsgs;
            }
            // The room id is cleared before the table scene is entered; LoadConfig sets the real
            // room once the log's first line is read.
            DDZ.UI.RoomMgr.Instance.curRoomId = 0;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ENTER_SCENE);
            // Loading is asynchronous, so GuideTable returns before any message is sent.
            StartCoroutine(LoadConfig(path));
        }
        public IEnumerator LoadConfig(string path)
        {
            // An empty path only logs; handler registrations and any running playback are left as
            // they are.
            if (string.IsNullOrEmpty(path))
            {
                GameCommon.ColorDebug("fenrovia say path is null");
                yield break;
            }

            yield return ResourceMgr.Instance.CoLoadAsync(path, typeof(TextAsset), (txt) =>
            {
                // Split on '\n' only, so each line must be one complete JSON message with cmd,
                // result.action and time.
                var fullMsgs = ((txt as TextAsset).text).Split('\n');
                
                
                curTableMsgs = fullMsgs;
                // If the first line has no result object, no handlers are swapped and no playback
                // starts.
                if (JsonMapper.ToObject(curTableMsgs[0]).TryGetValue("result", out var result))
                {
                    var roomId = (int)result["roomId"];
                    result.TryGetString("mixId", out var mixId);
                    DDZ.UI.RoomMgr.Instance.SetCurRoomInfo(roomId, mixId);

                    // Every variant manager is unregistered before one is registered, so handlers
                    // left from a session in another mode do not also receive these messages.
                    GuideXLManager.Instance.UNRegisterMsg();
                    DLJingdianManager.Instance.UNRegisterMsg();
                    WuWangZhaManager.Instance.UNRegisterMsg();
                    GDYManager.Instance.UNRegisterMsg();
                    DDZSuperGuanEggManager.Instance.UNRegisterMsg(); 
                    TALVARIOManager.Instance.UNRegisterMsg();
                    GDYManager_XL.Instance.UNRegisterMsg();
                    DarkCardManager.Instance.UNRegisterMsg();
                    
                    if (curModeStr == "bomb_shuangdizhu")
                    {
                        DLJingdianManager.Instance.RegisterMsg();
                    }
                    else if (curModeStr == "combo_bomb_joker")
                    {
                        WuWangZhaManager.Instance.RegisterMsg();
                    }
                    else if (curModeStr == "gandengyan")
                    {
                        GDYManager.Instance.RegisterMsg();
                    }
                    else if (curModeStr == "super_guandan")
                    {
                        DDZSuperGuanEggManager.Instance.RegisterMsg();
                    }
                   
                    else if (curModeStr == "xueliubabao"
                        || curModeStr == "xueliubabao_duobao"
                        || curModeStr == "xueliubabao_mirror"
                        || curModeStr == "xueliubabao_baihua")
                    {
                        // Only the duobao variant sets this flag; the other three xueliubabao
                        // modes clear it so an earlier value does not carry over.
                        GuideXLManager.Instance.isDuoBaoPlayMode = (curModeStr == "xueliubabao_duobao");

                        GuideXLManager.Instance.RegisterMsg();
                    }
                    else if (curModeStr == "qiwangwuersan")
                    {
                        TALVARIOManager.Instance.RegisterMsg();
                    }
                    else if (curModeStr == "zhahongyan")
                    {
                        GDYManager_XL.Instance.RegisterMsg();
                    }
                    else if (curModeStr == "dark_cards")
                    {
                        DarkCardManager.Instance.RegisterMsg();
                    }

                    // Stopping the old run keeps two coroutines from feeding interleaved messages
                    // into the same handlers.
                    if (_guideCoroutine != null)
                        StopCoroutine(_guideCoroutine);
                    _guideCoroutine =  StartCoroutine(DistributeMsgs());
                }
            }, true, false);
        }

        public IEnumerator DistributeMsgs()
        {
           // One-second lead-in before the first message is sent.
           yield return new WaitForSeconds(1f);
            var i = 0;
            long curTime = 0;
            long nextTime = 0;

            
            // i mirrors the foreach position, so curTableMsgs[i] is the same line as msg.
            foreach (var msg in curTableMsgs)
            {
                // action comes from the message about to be sent and decides the delay that
                // follows it.
                JsonMapper.ToObject(curTableMsgs[i]).TryGetValue("result",out var result);
                var action =  (string)result["action"];
                QDebug.LogError($"{i} {action}");
                DistributeMsg(msg);
                // Raised after each message, once all its handlers have run.
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_DISTRIBUTEMSG);
                yield return new WaitForSeconds(0.1f);

                // After the last line i equals Length and the loop ends with no trailing wait;
                // from here on i is the index of the next message.
                if (++i > curTableMsgs.Length - 1)
                    break;
                // Example: in gandengyan, after message 5 goes out i becomes 6, which is listed,
                // so playback halts before message 6.
                isPause = curPasueMsgs.Contains(i);


                if (isPause)
                {
                    // Delay before the guide-next event: 0.5 s by default, 3 s after kai_pai,
                    // duobao_res or mirror_transform, and mode checks below override it, such as 5
                    // s after dc_battle_result or 0 after the super_guandan lock message.
                    float  delayTime = 0.5f;
                    if (string.Equals(action, "kai_pai") || string.Equals(action, "duobao_res") || string.Equals(action, "mirror_transform"))
                        delayTime = 3;
                    if (curModeStr == "bomb_shuangdizhu"||curModeStr=="combo_bomb_joker")
                    {
                        if (string.Equals(action, "buyBaseCardItem") || string.Equals(action, "first_out"))
                        {
                            delayTime = 3;
                        }
                    }
                    if (curModeStr == "gandengyan"|| curModeStr == "zhahongyan")
                    {
                        if (string.Equals(action, "central_card"))
                        {
                            delayTime = 2;
                        }
                        else if (string.Equals(action, "player_game_win"))
                        {
                            delayTime = 4;
                        }
                    }

                    if (curModeStr == "super_guandan")
                    {
                        if (string.Equals(action, "super_guandan_lock_cards_info"))
                        {
                            delayTime = 0;
                        }
                    }

                    if (curModeStr == "dark_cards")
                    {
                        if (string.Equals(action, "dc_battle_result"))
                        {
                            delayTime = 5;
                        }
                    }
                    
                    // The timer only raises UI_TABLEXL_GUIDE_NEXT; it does not clear isPause.
                    UI.Timer.DelayCallBack(delayTime, (obj) =>
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_NEXT);
                    });
                    // Resumes only when isPause turns false; the timestamp bookkeeping below is
                    // skipped for paused steps.
                    yield return new WaitWhile(() => isPause);
                }
                else
                {
                    float gapTime;
                    // On the first gap both timestamps are read; afterwards the previous nextTime
                    // becomes curTime, so each line's time is parsed once.
                    if (i == 1)
                    {
                        var curJson = JsonMapper.ToObject(curTableMsgs[i - 1]);
                        var nextJson = JsonMapper.ToObject(curTableMsgs[i ]);
                        curTime = (long)curJson["time"];
                        nextTime = (long)nextJson["time"];
                    }
                    else
                    {
                        var nextJson =  JsonMapper.ToObject(curTableMsgs[i ]);
                        curTime = nextTime;
                        nextTime = (long)nextJson["time"];
                    }
                    // The quotient is used as seconds, so time counts a million units per second:
                    // 5,000,000 to 7,500,000 gives 2.5 s.
                    gapTime = (nextTime - curTime) / 1000000f;

                    //跳过牌局开始之前的时间
                    if (action.Equals("info") ||
                        action.Equals("sit") ||
                        action.Equals("super_guandan_lock_cards_info"))
                        gapTime = 0.01f;
                    else if (!(curModeStr == "bomb_shuangdizhu" && 
                             (string.Equals(action, "game_start") || string.Equals(action, "buyBaseCardItem"))))
                    {
                        // Other gaps are capped at 2 s, so the 2.5 s example waits 2 s, or 1 s at
                        // playSpeed 2; bomb_shuangdizhu game_start and buyBaseCardItem keep their
                        // full gap, and info, sit and the lock message wait 0.01 s.
                        gapTime = gapTime > 2 ? 2 : gapTime;
                    }

                    yield return new WaitForSeconds(gapTime / playSpeed);
                }
            }
        }

        /// <summary>
        /// Rebuilds a typed network message from one log line and invokes the handlers registered
        /// for its cmd.
        /// </summary>
        public void DistributeMsg(string strrec)
        {
            var jd = JsonMapper.ToObject( strrec);
            QDebug.Log(CATEGORY.Net, "引导消息派发: " + strrec);
            var name = jd["cmd"].ToString();
            var actionName = LitJsonEX.GetString(jd, new string[] { "result", "action" });

            var body = new TMsgBody();
            body.Name = name;
            body.ActionName = actionName;
            // The concrete type is looked up by cmd and action; registerObj is null when the
            // deserialized object is not a BaseNetReadPackage.
            var type = QMessageTools.GetTypeRegisterType(name, actionName);
            var obj1 = JsonMapper.ToObject(strrec, type);
            body.registerObj = obj1 as BaseNetReadPackage;
            if (msgHandlerDic.TryGetValue(name, out var msgA))
            {
                // Each delegate in the chain is called on its own inside try/catch, so a throwing
                // handler is logged and the rest still run.
                foreach (QMsgService.MsgHandler handler in msgA.GetInvocationList())
                {
                    if (handler != null)
                    {
                        try
                        {
                            handler(body);
                        }
                        catch (Exception e)
                        {
                            QDebug.LogError(e.ToString());
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// 是否处于回放界面显示中
        /// </summary>
        /// <returns></returns>
        public bool IsInGuideTable()
        {
            // True when any of the eight guide table windows is active.
            if (DDZUIMgr.Instance.GetWindowActive<GuideUITableXL>() || 
                DDZUIMgr.Instance.GetWindowActive<GuideUITableJD_DL>() ||
                DDZUIMgr.Instance.GetWindowActive<GuideUITableGDY>() ||
                DDZUIMgr.Instance.GetWindowActive<GuideUITableWuWangZha>() ||
                DDZUIMgr.Instance.GetWindowActive<GuideUITableSuperGuanEgg>() ||
                DDZUIMgr.Instance.GetWindowActive<GuideUITableTALVARIO>() ||
                DDZUIMgr.Instance.GetWindowActive<GuideUITableGDY_XL>() ||
                DDZUIMgr.Instance.GetWindowActive<GuideUITableDarkCard>())
                return true;
            return false;
        }
    }
}
