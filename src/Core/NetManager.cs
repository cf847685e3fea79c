/*
 * Connects the TCP layer to game code. It owns a TcpConnection created at singleton init, pumps it
 * on every managed update, and routes what the connection raises. Incoming messages arrive on the
 * global enum event system as TCPEvent.Msg and are parsed as JSON with "cmd" and "result". Each
 * one goes to persistent handlers keyed by cmd and to one-shot handlers matched on both cmd and
 * action. Connection state events are queued and re-sent on the type event system during
 * DispatchMsg. A successful connect sends a bind-user command and starts a heartbeat coroutine
 * that runs while Connected stays true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Hall;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QFramework;
using UnityEngine;

namespace Core
{
    public class NetManager : MonoSingleton<NetManager>
    {
        /// <summary>
        /// Persistent handlers keyed by the "cmd" string; each entry may also filter on action, and
        /// an empty action accepts any action for that cmd.
        /// </summary>
        private readonly Dictionary<string, List<MsgResultContext>> _msgDic = new();
        /// <summary>
        /// One-shot handlers; each is removed after the first message whose cmd and action both
        /// match exactly.
        /// </summary>
        private readonly List<MsgResultContext> _msgListenerOnce = new();
        private TcpConnection _tcp;
        /// <summary>
        /// Connection events queued by HandleConnect and drained by DispatchMsg on a later
        /// DoUpdate.
        /// </summary>
        private ThreadMessanger<TCPEvent> _tcpEvent = new();
        private bool initialed;
        private long _maxTimePerFrame = 16;

        public bool Connected { get; set; }

        public override void OnSingletonInit()
        {
            DLog.Log("NetManager.Init");
            _tcp = new TcpConnection();
            // _tcp must exist before Connect, SendCmd, SendMsg or SetLogLevel are called, since
            // they all dereference it.
            _tcp.OnCreate(null);
            initialed = true;
            // Connection events can be raised from TcpConnection's connect worker thread, so
            // HandleConnect only queues them into _tcpEvent, and the type event system sends
            // happen in DispatchMsg on the update path.
            EnumEventSystem.Global.Register(TCPEvent.Msg, HandleMsg);
            EnumEventSystem.Global.Register(TCPEvent.Connected, HandleConnect);
            EnumEventSystem.Global.Register(TCPEvent.Disconnected, HandleConnect);
            EnumEventSystem.Global.Register(TCPEvent.ConnectFailed, HandleConnect);
            var frameTime = 1.0f / Application.targetFrameRate;
            // Half a frame in ticks: at 60 fps, 1/60 × 500 = 8.33, truncated to 8 ms, times 10,000
            // ticks per ms gives 80,000.
            _maxTimePerFrame = (int)(frameTime * 500) * TimeSpan.TicksPerMillisecond;

            // DoUpdate joins the game manager's managed update loop at order 999.
            GameCore.GameManager.Instance.AddManagedUpdate(999, DoUpdate);
        }

        protected override void OnDestroy()
        {
        }

        public override IEnumerator InitAsync()
        {
            DLog.Log("NetManager.InitAsync");
            return base.InitAsync();
        }

        public void Connect(string ip, int port)
        {
            _tcp.Connect(ip, port);
        }

        public void SendCmd(CmdBase cmd)
        {
            _tcp.SendCmd(cmd);
        }

        public void SendMsg(string msg)
        {
            _tcp.SendMsg(msg);
        }

        private void DoUpdate()
        {
            if (_tcp != null)
            {
                // TcpConnection.Update sends one queued message, decodes complete incoming frames
                // and raises TCPEvent.Msg for each, which reaches HandleMsg.
                _tcp.Update();
            }
            DispatchMsg();
        }


        private void DispatchMsg()
        {
            // Enumerating the ThreadMessanger yields the queued connection events; each is wrapped
            // in a TCPConnectionEvent for type-event listeners.
            foreach (var evt in _tcpEvent)
            {
                TCPConnectionEvent e = new TCPConnectionEvent()
                {
                    type = evt
                };
                TypeEventSystem.Global.Send(e);
            }
        }

        private void HandleConnect(int key, params object[] param)
        {
            switch (key)
            {
                case (int)TCPEvent.Connected:
                    DLog.Log("tcp连接成功 准备发送Bind User");
                    _tcpEvent.PushMsg(TCPEvent.Connected);
                    Connected = true;
                    // Connected must already be true here, because the heartbeat loop exits as
                    // soon as it reads false.
                    SendBindUser();
                    StartHeartBeat();
                    break;
                case (int)TCPEvent.Disconnected:
                    Connected = false;
                    _tcpEvent.PushMsg(TCPEvent.Disconnected);
                    break;
                case (int)TCPEvent.ConnectFailed:
                    Connected = false;
                    _tcpEvent.PushMsg(TCPEvent.ConnectFailed);
                    break;
            }
        }

        private void HandleMsg(int key, params object[] msg)
        {
            // The payload is the decoded string from TcpConnection; NUL characters are stripped
            // before JSON parsing.
            var msgStr = msg[0] as string;
            msgStr = msgStr.Replace("\0", "");
            var jobj = JsonConvert.DeserializeObject<JObject>(msgStr);
            var cmd = jobj["cmd"].ToString();
            var result = jobj["result"];
            // A missing result or missing action gives an empty action, so {"cmd":"x","result":{}}
            // reaches only persistent handlers with an empty action and one-shot handlers whose
            // action is empty.
            var action = result != null && result["action"] != null ? result["action"].ToString() : "";

            // Messages without a result object dispatch nothing.
            if (result != null && _msgDic.ContainsKey(cmd))
            {
                // ToArray snapshots the list, so a callback can register or remove handlers for
                // this cmd without breaking the loop.
                foreach (var context in _msgDic[cmd].ToArray())
                {
                    if (context.action == "" || context.action == action)
                    {
                        // Every matching handler gets its own new instance of its registered type,
                        // filled by ParseResult from the result JSON.
                        var instance = System.Activator.CreateInstance(context.type);
                        var resultobj = instance as MsgResultBase;
                        resultobj.instanceType = context.type;
                        resultobj.ParseResult(result.ToString());
                        context?.callback(resultobj);
                    }
                }
            }

            // Iterating backwards lets RemoveAt drop a fired entry without skipping the next one;
            // entries appended by a callback sit past the index and are not visited this time.
            for (var i = _msgListenerOnce.Count - 1; i >= 0; i--)
            {
                var msgListenerOnce = _msgListenerOnce[i];
                if (result != null && msgListenerOnce.cmd == cmd && msgListenerOnce.action == action)
                {
                    var instance = System.Activator.CreateInstance(msgListenerOnce.type);
                    var resultobj = instance as MsgResultBase;
                    resultobj.instanceType = msgListenerOnce.type;
                    resultobj.ParseResult(result.ToString());
                    msgListenerOnce?.callback(resultobj);
                    _msgListenerOnce.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Reads the public static string fields Cmd and Action from T by reflection; if either is
        /// absent, GetField returns null, GetValue throws NullReferenceException, and the error is
        /// logged instead of registering.
        /// </summary>
        public void RegisterOnce<T>(Action<T> handler) where T : MsgResultBase
        {
            try
            {
                var msgType = typeof(T);
                var CmdField = msgType.GetField("Cmd", BindingFlags.Public | BindingFlags.Static);
                var ActionField = msgType.GetField("Action", BindingFlags.Public | BindingFlags.Static);

                var cmd = (string)CmdField.GetValue(null);
                var action = (string)ActionField.GetValue(null);

                var context = new MsgResultContext()
                {
                    cmd = cmd,
                    action = action,
                    callback = msg => handler?.Invoke(msg as T),
                    type = msgType
                };
                _msgListenerOnce.Add(context);
            }
            catch (NullReferenceException e)
            {
                DLog.LogError("注册消息监听失败，类型" + typeof(T).FullName + "缺少Cmd或Action字段");
            }
        }

        /// <summary>
        /// Uses the same reflection lookup as RegisterOnce but adds a persistent handler, passing
        /// the base-typed callback through unchanged.
        /// </summary>
        public void RegisterMsg<T>(Action<MsgResultBase> handler) where T : MsgResultBase
        {
            try
            {
                var msgType = typeof(T);
                var CmdField = msgType.GetField("Cmd", BindingFlags.Public | BindingFlags.Static);
                var ActionField = msgType.GetField("Action", BindingFlags.Public | BindingFlags.Static);

                var cmd = (string)CmdField.GetValue(null);
                var action = (string)ActionField.GetValue(null);
                RegisterMsg(cmd, action, handler, typeof(T));
            }
            catch (NullReferenceException e)
            {
                DLog.LogError("注册消息监听失败，类型" + typeof(T).FullName + "缺少Cmd或Action字段");
            }
        }

        /// <summary>
        /// No duplicate check: registering the same handler twice makes it fire twice per matching
        /// message.
        /// </summary>
        public void RegisterMsg(string cmd, string action, Action<MsgResultBase> handler, Type msgType)
        {
            if (!_msgDic.ContainsKey(cmd))
            {
                _msgDic[cmd] = new List<MsgResultContext>();
            }

            var context = new MsgResultContext()
            {
                cmd = cmd,
                action = action,
                callback = handler,
                type = msgType
            };
            _msgDic[cmd].Add(context);
        }

        /// <summary>
        /// Removes only the first entry whose callback equals handler, whatever its action;
        /// breaking right after Remove stops enumeration of the changed list.
        /// </summary>
        public void RemoveMsg(string cmd, Action<MsgResultBase> handler)
        {
            if (_msgDic.ContainsKey(cmd))
            {
                foreach (var context in _msgDic[cmd])
                {
                    if (context.callback == handler)
                    {
                        _msgDic[cmd].Remove(context);
                        break;
                    }
                }
            }
        }

        public void SendBindUser()
        {
            var cmd = new BindUserCmd();
            Instance.SendCmd(cmd);
        }

        public void StartHeartBeat()
        {
            Global.Instance.PushCorotine(SendHeartBeat());
        }

        /// <summary>
        /// Sends a heartbeat every 5 seconds while Connected is true; once the loop reads false it
        /// still waits 5 seconds and sends one last heartbeat.
        /// </summary>
        public IEnumerator SendHeartBeat()
        {
            while (Connected)
            {
                yield return new WaitForSeconds(5);
                var cmd = new HeartBeatCmd();
                Instance.SendCmd(cmd);
            }
            yield return new WaitForSeconds(5);
            Instance.SendCmd(new HeartBeatCmd());
        }

        public void SetLogLevel(int loglevel)
        {
            _tcp.SetLogLevel(loglevel);
        }
    }
}
