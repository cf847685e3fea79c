/*
 * Plays back a recorded table by loading newline-separated JSON records and passing each one to
 * the message handlers registered with QMsgService, so the game reacts as it would to live
 * messages. ReplayTable(mode, id, url) sets the shared state, DownloadFile reuses a cached copy or
 * downloads one, and LoadConfig splits the file into curTableMsgs. The parameterless ReplayTable
 * then reads the first record, resets the per-mode managers, closes table windows and registers
 * the manager for the chosen mode. For most modes a callback then calls OpenReplayUI, which starts
 * DistributeMsgs; that loop spaces the records by their "time" fields. isPause and playSpeed are
 * read on every step of that loop, so they can be changed while playback runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.Networking;
using System.IO;
using System.Linq;
using DDZ.UI;
using DDZ.Bridge;
using EvmeTia;
using QFramework;

namespace DDZ
{
    /// <summary>
    /// Every stage of the replay runs as a coroutine started on this component, so disabling its
    /// GameObject halts playback.
    /// </summary>
    public class ReplayManager : MonoSingleton<ReplayManager>
    {
        /// <summary>
        /// proto类型名映射表
        /// string 协议类型名 WORLD_TABLE_ROUND
        /// List<MsgHandler> 装载所有注册方法的集合
        /// </summary>
        private Dictionary<string, QMsgService.MsgHandler> msgHandlerDic;
        //复盘链接 
        string curReplayUrl = "https://replay.example/3D_dizhu/friend_table/record/sample.json";

        public int replayUserId; //复盘用户ID

        /// <summary>
        /// Holds the DistributeMsgs coroutine started by OpenReplayUI; the parameterless
        /// ReplayTable stops it first so an earlier playback loop doesn't keep feeding handlers
        /// alongside a new one.
        /// </summary>
        public Coroutine _replayCoroutine;

        public string[] curTableMsgs;//从发回复盘数据,在复盘时模拟协议方法调用
        /// <summary>
        /// Overwritten by ReplayTable; its value picks the case in the mode switch, and an
        /// unmatched value registers nothing.
        /// </summary>
        private string curModeStr = "combo_bomb";


        /// <summary>
        /// Divides each gap between records: with 2, a 3-second gap becomes 1.5 seconds. A value of
        /// 0 would divide by zero.
        /// </summary>
        public float playSpeed = 1f;//复盘播放倍率
        /// <summary>
        /// Checked by WaitWhile before each gap, so pausing takes effect after the record currently
        /// being dispatched.
        /// </summary>
        public bool isPause;//是否暂停复盘
        /// <summary>
        /// Within this class it returns to false only when the setup below throws, so while it
        /// stays true further ReplayTable calls return at once.
        /// </summary>
        public bool isReplay;//是否正在复盘
        public void ReplayTable(string modeStr, int id, string replayUrl)
        {
            // Re-entry guard: a replay already in progress ignores new requests.
            if (isReplay)
                return;
            try
            {
                isReplay = true;

                // Taken before any coroutine runs because DistributeMsg looks handlers up in this
                // map by the record's cmd.
                msgHandlerDic = QMsgService.Instance.GetMsgHandlerDic();
                isPause = false;
                this.curModeStr = modeStr;
                this.replayUserId = id;
                this.curReplayUrl = replayUrl;
                StartCoroutine(DownloadFile());
            }
            catch (Exception)
            {
                isReplay = false;
            }
        }

        /// <summary>
        /// When true, curReplayUrl is treated as a resource path for ResourceMgr's TextAsset load,
        /// skipping both the cache and the download.
        /// </summary>
        bool isLocalTest = false;

        //下载文件
        public IEnumerator DownloadFile()
        {

            if (isLocalTest)
            {
                string localDownloadUrl = curReplayUrl;

                StartCoroutine(LoadConfig(localDownloadUrl));

                yield break;
            }
            else
            {
                string url = curReplayUrl;
                // Takes the text after the last '/': "a/b/r1.json" gives "r1.json". With no '/',
                // LastIndexOf returns -1 and the whole string is used.
                string fileName = url.Substring(url.LastIndexOf('/') + 1);

                // The cache key is only the file name, so two URLs ending in the same name share
                // one cached file.
                string localUrl = Application.persistentDataPath + "/Resources/" + fileName;
                // A cached file skips the network entirely.
                if (System.IO.File.Exists(localUrl))
                {
                    StartCoroutine(LoadConfig(localUrl));
                    yield break;
                }


                UnityWebRequest webRequest = new UnityWebRequest(url);

                // The response body is written straight to localUrl, so no text is held in memory
                // here; LoadConfig reads it back from disk.
                DownloadHandlerFile fileDownload = new DownloadHandlerFile(localUrl);

                webRequest.downloadHandler = fileDownload;

                yield return webRequest.SendWebRequest();

                while (!webRequest.isDone)
                {
                    yield return null;
                }

                if (System.String.IsNullOrEmpty(webRequest.error))
                {
                    GameCommon.ColorDebug("fenrovia say download success");
                    // LoadConfig gets the local path, not the URL, on both the cached and the
                    // downloaded route.
                    StartCoroutine(LoadConfig(localUrl));
                }
                else
                {
                    GameCommon.ColorDebug("fenrovia say download error:" + webRequest.error);
                    // The file is removed on failure so the partial download isn't mistaken for a
                    // cached copy by the File.Exists check on the next attempt.
                    webRequest.Dispose();
                    if (System.IO.File.Exists(localUrl))
                    {
                        System.IO.File.Delete(localUrl);
                    }
                }
            }

        }

        public IEnumerator LoadConfig(string path)
        {
            // An empty path ends the chain here: no records are loaded and no playback starts.
            if (System.String.IsNullOrEmpty(path))
            {
                GameCommon.ColorDebug("fenrovia say path is null");
                yield break;
            }
            if (isLocalTest)
            {
                // The resource route passes the path to ResourceMgr and continues in the callback
                // once the TextAsset has loaded.
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(path, typeof(TextAsset), (txt) =>
                 {
                     // Each line is one JSON record; index 0 is the header that ReplayTable reads
                     // for room info.
                     curTableMsgs = (txt as TextAsset).text.Split('\n');
                     StartCoroutine(ReplayTable());
                 });
            }
            else
            {
                curTableMsgs = System.IO.File.ReadAllText(path).Split('\n').ToList<string>().ToArray();
                StartCoroutine(ReplayTable());
            }
        }

        //进入复盘，播放消息
        public IEnumerator ReplayTable()
        {
            // Stops an earlier playback loop before its manager is unregistered and its windows
            // are destroyed below.
            if (_replayCoroutine != null)
            {
                StopCoroutine(_replayCoroutine);
            }

            // The first record must hold a "result" object. Without it the method ends without
            // registering anything, so nothing plays.
            JsonData jdRec0 = JsonMapper.ToObject(curTableMsgs[0]);
            JsonData myRes0;

            if(jdRec0.TryGetValue("result", out myRes0))
            {
                // The explicit cast requires "roomId" to be present and an integer; "mixId" is
                // optional and TryGetString tolerates its absence.
                int roomId = (int)myRes0["roomId"];
                string mixId;
                myRes0.TryGetString("mixId", out mixId);
                MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(roomId,mixId);
                // All per-mode managers are unregistered first, so after the switch only the
                // chosen mode's RegisterMsg has been called since this reset.
                MonoSingleton<DDZ.UI.XLManager>.Instance.UNRegisterMsg();
                MonoSingleton<DLJingdianManager>.Instance.UNRegisterMsg();
                MonoSingleton<WuWangZhaManager>.Instance.UNRegisterMsg();
                MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
                MonoSingleton<DDZSuperGuanEggManager>.Instance.UNRegisterMsg();
                MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
                MonoSingleton<GDYManager_XL>.Instance.UNRegisterMsg();
                MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();

                // Waits until ClearWindows has finished, including its per-window frame yields,
                // before any mode registers and opens its table.
                yield return StartCoroutine(ClearWindows());
                switch (curModeStr)
                {
                    case "bomb_shuangdizhu":
                        MonoSingleton<DLJingdianManager>.Instance.RegisterMsg(() =>
                        {
                            OpenReplayUI();
                        });
                        break;
                    case "combo_bomb_joker":
                        MonoSingleton<WuWangZhaManager>.Instance.RegisterMsg(() =>
                        {
                            OpenReplayUI();
                        });
                        break;
                    case "gandengyan":
                        MonoSingleton<GDYManager>.Instance.RegisterMsg(() =>
                        {
                            OpenReplayUI();
                        });
                        break;
                    case "super_guandan":
                        MonoSingleton<DDZSuperGuanEggManager>.Instance.RegisterMsg(() =>
                        {
                            OpenReplayUI();
                        });
                        break;
                    case "xueliubabao":
                    case "xueliubabao_duobao":
                    case "xueliubabao_mirror":
                    case "xueliubabao_baihua":
                    case "xueliubabao_zhulu":
                        // "xueliubabao_duobao" sets both flags; "xueliubabao_zhulu" sets only
                        // isDuoBaoLingjiPlayMode; the other xueliubabao modes clear both.
                        MonoSingleton<XLManager>.Instance.isDuoBaoPlayMode = curModeStr == "xueliubabao_duobao";
                        MonoSingleton<XLManager>.Instance.isDuoBaoLingjiPlayMode = curModeStr == "xueliubabao_duobao" || curModeStr == "xueliubabao_zhulu";
                        MonoSingleton<XLManager>.Instance.RegisterMsg(() =>
                        {
                            OpenReplayUI();
                        });
                        break;
                    case "qiwangwuersan":
                        MonoSingleton<TALVARIOManager>.Instance.RegisterMsg(() =>
                        {
                            OpenReplayUI();
                        });
                        break;
                    case "zhahongyan":
                        MonoSingleton<GDYManager_XL>.Instance.RegisterMsg(() =>
                        {
                            OpenReplayUI();
                        });
                        break;
                    // These modes call RegisterMsg without a callback, so this method neither
                    // opens the replay UI nor starts DistributeMsgs for them.
                    case "123":
                    case "combo_bomb":
                    case "bomb":
                        MonoSingleton<JingdianManager>.Instance.isGoLaiziPlayMode = false;
                        MonoSingleton<JingdianManager>.Instance.RegisterMsg();
                        break;
                    // "bdk" registers no manager; it opens its table window directly and starts
                    // playback in the window-opened callback.
                    case "bdk":
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableGoFast>((_) =>
                        {
                            OpenReplayUI();
                        });
                        break;
                }
            }

        }

        //分配消息至各Manager
        public IEnumerator DistributeMsgs()
        {
            // A one-second lead-in before the first record is dispatched.
            yield return new WaitForSeconds(1);
            int i = 0;
            long time = 0;
            long nextTime = 0;
            foreach (var rec in curTableMsgs)
            {
                // i always indexes the current rec, so this parses the same string that
                // DistributeMsg parses again below; a missing "cmd" throws here.
                JsonData jdRec = JsonMapper.ToObject(curTableMsgs[i]);
                JsonData myRes;
                jdRec.TryGetValue("result", out myRes);
                var cmd = (string)jdRec["cmd"];

                if (myRes != null && myRes.ContainsKey("action"))
                {
                    string action = (string)myRes["action"];
                }
                var result = rec.Contains(replayUserId.ToString());
                DistributeMsg(rec);
                yield return new WaitForSeconds(0.1f);
                // Progress is dispatched-count over total: with 4 records the events carry 0.25,
                // 0.5, 0.75 and 1.0.
                EventCenter.Instance.SendEvent(UIEventType.UI_REPLAY_TABLEPROGRESS_UPDATE, (++i * 1f) / curTableMsgs.Length);
                // The gap is computed only when a next record exists, so the loop ends straight
                // after the last record's progress event.
                if (i <= curTableMsgs.Length - 1)
                {
                    // On the first pass both timestamps are read; later passes reuse the previous
                    // nextTime and read only the new record.
                    if (i == 1)
                    {
                        JsonData lastjd = JsonMapper.ToObject(curTableMsgs[i - 1]);
                        JsonData jd = JsonMapper.ToObject(curTableMsgs[i]);
                        time = (long)lastjd["time"];
                        nextTime = (long)jd["time"];
                    }
                    else
                    {
                        JsonData jd = JsonMapper.ToObject(curTableMsgs[i]);
                        time = nextTime;
                        nextTime = (long)jd["time"];
                    }

                    // Example: times 1,000,000 and 3,500,000 give 2.5 seconds; at playSpeed 2 the
                    // wait is 1.25 seconds.
                    float delay = (nextTime - time) / 1000000f;//实际上的延迟时间
                    // Gaps over 5 are clamped: a difference of 8,000,000 gives 8, cut to 5.
                    delay = delay > 5 ? 5f : delay;//为了减少复盘时长，对延时大的情况特殊处理
                    yield return new WaitWhile(() => { return isPause; });
                    yield return new WaitForSeconds(delay / playSpeed);//放大播放速度
                }

            }

        }
        //将协议分配到对应消息回调中
        public void DistributeMsg(string strrec)
        {
            // Each record needs a "cmd"; result.action, when present, selects among the types
            // registered for that cmd.
            JsonData jdrec = JsonMapper.ToObject(strrec);
            var cmd = jdrec["cmd"].ToString();
            TMsgBody body = new TMsgBody();
            body.Name = cmd;

            body.ActionName = LitJsonEX.GetString(jdrec, new string[] { "result", "action" });
            //遍历字典，判断所收协议号是否在字典中存在.
            //反射得到协议类型
            Type registerType = QMessageTools.GetTypeRegisterType(body.Name, body.ActionName);
            // Records whose cmd and action have no registered type are skipped without invoking
            // any handler.
            if (registerType == null)
            {
                return;
            }
            //JsonMapper的高级反射应用
            body.registerObj = JsonMapper.ToObject(strrec, registerType) as BaseNetReadPackage;
            QMsgService.MsgHandler handlerDelate;
            // Each subscriber of the multicast delegate is called separately inside its own try,
            // so one handler throwing is logged and the rest still run.
            if (msgHandlerDic.TryGetValue(body.Name, out handlerDelate))
            {
                //返回delegate中所有的方法
                Delegate[] msgHandlerList = handlerDelate.GetInvocationList();
                foreach (QMsgService.MsgHandler msgHandler in msgHandlerList)
                {
                    if (msgHandler != null)
                    {
                        try
                        {
                            msgHandler(body);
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
        /// Opens the replay control window and starts the timed dispatch loop, keeping its handle
        /// so a later replay can stop it.
        /// </summary>
        void OpenReplayUI()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ReplayUIComment>();
            _replayCoroutine = StartCoroutine(DistributeMsgs());
        }

        /// <summary>
        /// Destroys, through the window config keyed by type, whichever of these windows is active;
        /// after each table window it yields a frame before checking the next.
        /// </summary>
        IEnumerator ClearWindows()
        {
            if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<ReplayUIComment>())
            {
                UIWindow windowConfig;
                windowConfig = Singleton<UGUIConfig>.Instance.UIWindowsConfig[typeof(ReplayUIComment)];
                MonoSingleton<DDZUIMgr>.Instance.DestroyWindow(windowConfig);
            }

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_DoubleLandlord>())
            {
                UIWindow windowConfig;
                windowConfig = Singleton<UGUIConfig>.Instance.UIWindowsConfig[typeof(UITableJD_DoubleLandlord)];
                MonoSingleton<DDZUIMgr>.Instance.DestroyWindow(windowConfig);
                yield return null;
            }

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableWuWangZha>())
            {
                UIWindow windowConfig;
                windowConfig = Singleton<UGUIConfig>.Instance.UIWindowsConfig[typeof(UITableWuWangZha)];
                MonoSingleton<DDZUIMgr>.Instance.DestroyWindow(windowConfig);
                yield return null;
            }

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY>())
            {
                UIWindow windowConfig;
                windowConfig = Singleton<UGUIConfig>.Instance.UIWindowsConfig[typeof(UITableGDY)];
                MonoSingleton<DDZUIMgr>.Instance.DestroyWindow(windowConfig);
                yield return null;
            }

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableSuperGuanEgg>())
            {
                UIWindow windowConfig;
                windowConfig = Singleton<UGUIConfig>.Instance.UIWindowsConfig[typeof(UITableSuperGuanEgg)];
                MonoSingleton<DDZUIMgr>.Instance.DestroyWindow(windowConfig);
                yield return null;
            }

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableXL>())
            {
                UIWindow windowConfig;
                windowConfig = Singleton<UGUIConfig>.Instance.UIWindowsConfig[typeof(UITableXL)];
                MonoSingleton<DDZUIMgr>.Instance.DestroyWindow(windowConfig);
                yield return null;
            }

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTALVARIO>())
            {
                UIWindow windowConfig;
                windowConfig = Singleton<UGUIConfig>.Instance.UIWindowsConfig[typeof(UITableTALVARIO)];
                MonoSingleton<DDZUIMgr>.Instance.DestroyWindow(windowConfig);
                yield return null;
            }

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY_XL>())
            {
                UIWindow windowConfig;
                windowConfig = Singleton<UGUIConfig>.Instance.UIWindowsConfig[typeof(UITableGDY_XL)];
                MonoSingleton<DDZUIMgr>.Instance.DestroyWindow(windowConfig);
                yield return null;
            }

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGoFast>())
            {
                UIWindow windowConfig;
                windowConfig = Singleton<UGUIConfig>.Instance.UIWindowsConfig[typeof(UITableGoFast)];
                MonoSingleton<DDZUIMgr>.Instance.DestroyWindow(windowConfig);
                yield return null;
            }

        }

        //复盘埋点
        public void Track(params string[] values)
        {
            // isReplay reads false during the track call and true again afterwards; both branches
            // send the same event name and values.
            if (isReplay)
            {
                isReplay = false;
                GAManager.Instance.track(GAManager.EventType.game, "guanzhan_btn", values);
                isReplay = true;
            }
            else
                GAManager.Instance.track(GAManager.EventType.game, "guanzhan_btn", values);
        }
    }
}
