/*
 * Replays a recorded table log at its recorded pace, with no pause points. TablePlayBack stores
 * the mode and handler dictionary and starts LoadConfig. LoadConfig splits the loaded text asset
 * into one JSON message per line and sets the room from the first line. It then unregisters every
 * variant manager, registers the one for the mode and restarts DistributeMsgs. DistributeMsgs
 * feeds each line to DistributeMsg, then waits for the scaled timestamp gap to the next line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Bridge;
using LitJson;
using UnityEngine;
using QFramework;
using DDZ.UI;
using Object = UnityEngine.Object;

namespace DDZ
{
    public class PlayBackManager:MonoSingleton<PlayBackManager>
    {
        /// <summary>
        /// Set by TablePlayBack and read by DistributeMsg, so TablePlayBack must run before any
        /// dispatch.
        /// </summary>
        private Dictionary<string, QMsgService.MsgHandler> msgHandlerDic;

        public string curModeStr;
        /// <summary>
        /// Divides only the timestamp gap; the 0.1 s after each dispatch is fixed.
        /// </summary>
        public float playSpeed = 1;
        
        /// <summary>
        /// Kept so a reload stops the earlier run before starting another.
        /// </summary>
        public Coroutine _playbackCoroutine;

        public string[]  curTableMsgs;
        
        /// <summary>
        ///表回放
        /// </summary>
        public void TablePlayBack(string modeStr, string path)
        {
            msgHandlerDic = QMsgService.Instance.GetMsgHandlerDic();
            curModeStr = modeStr;
            // Returns at once; the asset loads asynchronously and playback starts in the load
            // callback.
            StartCoroutine(LoadConfig(path));
        }
        public IEnumerator LoadConfig(string path)
        {
            // An empty path only logs; the current playback and registrations stay as they are.
            if (string.IsNullOrEmpty(path))
            {
                GameCommon.ColorDebug("fenrovia say path is null");
                yield break;
            }

            yield return ResourceMgr.Instance.CoLoadAsync(path, typeof(TextAsset), (txt) =>
            {
                // Split on '\n', so each line must hold a whole JSON message with cmd,
                // result.action and time.
                var fullMsgs = ((txt as TextAsset).text).Split('\n');
                
                curTableMsgs = fullMsgs;
                // Without a result object on the first line nothing is registered and playback
                // does not start.
                if (JsonMapper.ToObject(curTableMsgs[0]).TryGetValue("result", out var result))
                {
                    var roomId = (int)result["roomId"];
                    result.TryGetString("mixId", out var mixId);
                    DDZ.UI.RoomMgr.Instance.SetCurRoomInfo(roomId, mixId);

                    // Every variant's manager is unregistered here, so handlers added in an earlier
                    // playback do not receive this session's messages.
                    GuideXLManager.Instance.UNRegisterMsg();
                    DLJingdianManager.Instance.UNRegisterMsg();
                    WuWangZhaManager.Instance.UNRegisterMsg();
                    GDYManager.Instance.UNRegisterMsg();
                    DDZSuperGuanEggManager.Instance.UNRegisterMsg();
                    XLManager.Instance.UNRegisterMsg();
                    TALVARIOManager.Instance.UNRegisterMsg();
                    GDYManager_XL.Instance.UNRegisterMsg();
                    
                    // A mode not matched below registers no manager after the unregistering above.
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
                        // Only duobao sets the flag; the other xueliubabao modes clear it.
                        DDZ.UI.XLManager.Instance.isDuoBaoPlayMode = (curModeStr == "xueliubabao_duobao");

                        XLManager.Instance.RegisterMsg();
                    }
                    else if (curModeStr == "qiwangwuersan")
                    {
                        TALVARIOManager.Instance.RegisterMsg();
                    }
                    else if (curModeStr == "zhahongyan")
                    {
                        GDYManager_XL.Instance.RegisterMsg();
                    }

                    // Stopping the previous run keeps two coroutines from dispatching interleaved
                    // messages.
                    if (_playbackCoroutine != null)
                        StopCoroutine(_playbackCoroutine);
                    _playbackCoroutine =  StartCoroutine(DistributeMsgs());
                }
            }, true, false);
        }

        public IEnumerator DistributeMsgs()
        {
           // One-second lead-in before the first message.
           yield return new WaitForSeconds(1f);
            var i = 0;
            long curTime = 0;
            long nextTime = 0;

            
            foreach (var msg in curTableMsgs)
            {
                // The action of the line about to be sent picks the gap rule below.
                JsonMapper.ToObject(curTableMsgs[i]).TryGetValue("result",out var result);
                var action =  (string)result["action"];
                QDebug.LogError($"{i} {action}");
                DistributeMsg(msg);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_DISTRIBUTEMSG);
                yield return new WaitForSeconds(0.1f);

                float gapTime;
                // i now names the next line; after the last line the loop exits with no wait.
                if (++i > curTableMsgs.Length - 1)
                    break;
                // The first gap reads both timestamps; later gaps reuse nextTime as curTime.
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
                // Treated as seconds at a million time units each: 3,000,000 to 4,200,000 gives
                // 1.2 s, waited as 0.6 s at playSpeed 2.
                gapTime = (nextTime - curTime) / 1000000f;

                //跳过牌局开始之前的时间
                if (action.Equals("info") ||
                    action.Equals("sit") ||
                    action.Equals("super_guandan_lock_cards_info"))
                    gapTime = 0.01f;
                else if (!(curModeStr == "bomb_shuangdizhu" && 
                         (string.Equals(action, "game_start") || string.Equals(action, "buyBaseCardItem"))))
                {
                    // Capped at 2 s unless the mode is bomb_shuangdizhu and the action is
                    // game_start or buyBaseCardItem; info, sit and the lock message use 0.01 s
                    // instead.
                    gapTime = gapTime > 2 ? 2 : gapTime;
                }

                yield return new WaitForSeconds(gapTime / playSpeed);
            }
        }

        /// <summary>
        /// The handler type is resolved from cmd and action, the line is deserialized into it, and
        /// every handler registered for cmd receives the same body.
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
            var type = QMessageTools.GetTypeRegisterType(name, actionName);
            var obj1 = JsonMapper.ToObject(strrec, type);
            body.registerObj = obj1 as BaseNetReadPackage;
            if (msgHandlerDic.TryGetValue(name, out var msgA))
            {
                // Calling each delegate separately inside try/catch keeps one failing handler from
                // stopping the rest.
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
    }
    
}
