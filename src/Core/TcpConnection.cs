using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using QFramework;
using UnityEngine;

namespace Core
{
    public class TcpConnection
    {
        /// <summary>
        /// Milliseconds OnConnectResult waits for the seed header before reporting ConnectFailed.
        /// </summary>
        private int _connectTimeout = 5000; //连接超时時間
        private TcpClient _client;
        private string _ip;
        private int _port;
        private Queue<string> _sendQueue = new();
        /// <summary>
        /// Decoded messages, pushed by ProcessReceiveData and drained by DispatchMsg.
        /// </summary>
        private readonly ThreadMessanger<string> _msgQueue = new();
        /// <summary>
        /// A partly received frame kept across Update calls; null means the next bytes begin a new
        /// length header.
        /// </summary>
        private ReceivingContext _receiveContext;
        private ObjectPool<ReceivingContext> _contextPool;
        private int _seed;
        private Queue<TCPEvent> _stateQueue = new();

        public TcpClient Client => _client;

        public TCPState State { get; private set; }

        public void OnCreate(object param)
        {
            _client = new TcpClient();
            State = TCPState.None;
            _contextPool = new ObjectPool<ReceivingContext>(2);
        }

        public void Connect(string ip, int port)
        {
            // Calls while connecting or connected are ignored; after Error or Disconnect a new
            // connect on the same TcpClient is allowed.
            if (State == TCPState.Connected || State == TCPState.Connecting)
            {
                return;
            }
            _ip = ip;
            _port = port;
            State = TCPState.Connecting;
            ThreadStart threadStart = new ThreadStart(ConnectInThread);
            // The blocking socket connect and the seed wait both run off the calling thread.
            new Thread(threadStart).Start();
        }


        public void SendCmd(CmdBase cmd)
        {
            // Newtonsoft serializes the public fields, so a HallCmd becomes JSON with cmd, action
            // and appId.
            var cmd_json = JsonConvert.SerializeObject(cmd);
            SendMsg(cmd_json);
        }

        public void SendMsg(string msg)
        {
            // Locked because any thread may enqueue while ProcessSendData dequeues on the update
            // path.
            lock (_sendQueue)
            {
                _sendQueue.Enqueue(msg);
            }
        }

        public void DispatchMsg()
        {
            foreach (var msg in _msgQueue)
            {
                Log(1,"分发消息", msg);
                EnumEventSystem.Global.Send(TCPEvent.Msg, msg);
            }
        }


        public void FixUpdate()
        {
        }

        public void Update()
        {
            // Nothing is sent or read until OnConnectResult sets Connected, so messages queued
            // earlier wait in _sendQueue.
            if (State == TCPState.Connected)
            {
                if(!_client.Connected())
                {
                    State = TCPState.Disconnect;
                    DLog.LogWarning("TCP连接已断开");
                    // OnDisconnect raises TCPEvent.Disconnected, which NetManager turns into
                    // Connected = false, ending the heartbeat loop.
                    OnDisconnect();
                    return;
                }
                if (_client.Connected())
                {
                    // Send first, then read every complete frame, then dispatch decoded messages
                    // in arrival order.
                    ProcessSendData();
                    ProcessReceiveData();
                    DispatchMsg();
                }
            }
        }

        public void Release()
        {
            _client.Release();
            _client = null;
        }

        private void ConnectInThread()
        {
            _client.Connect(_ip, _port, OnConnectResult);
        }

        private void OnConnectResult(bool connected)
        {
            if (connected)
            {
                Log(1,"TCP 连接中,获取seed");

                var time = 0;
                // Polls every 10 ms while TcpClient's reader thread fills the buffer.
                while (_client.AvailableBytes() < 4)
                {
                    Thread.Sleep(10);
                    time += 10;
                    if (time > _connectTimeout)
                    {
                        Log(1,"TCP 获取种子超时");
                        State = TCPState.Error;
                        EnumEventSystem.Global.Send(TCPEvent.ConnectFailed);
                        return;
                    }
                }

                // The seed is the first header on the connection, parsed like a frame length:
                // bytes "00A3" give seed 163.
                _seed = GetMsgLength();
                Log(1,"TCP 已连接,seed", _seed);
                State = TCPState.Connected;
                OnConnected();
                EnumEventSystem.Global.Send(TCPEvent.Connected);
            }
            else
            {
                Log(1,"TCP 连接失败");
                EnumEventSystem.Global.Send(TCPEvent.ConnectFailed);
                State = TCPState.Error;
                throw new Exception("Connect server error!Connect failed.");
            }
        }

        private void ProcessReceiveData()
        {
            // A new frame starts only when a full 4-byte header is available; a header of 0 is
            // consumed and ignored.
            if (_receiveContext == null)
            {
                if (_client.AvailableBytes() >= 4)
                {
                    var msglen = GetMsgLength();
                    if (msglen == 0)
                    {
                        return;
                    }
                    _receiveContext = _contextPool.Get();
                    _receiveContext.readlen = 0;
                    _receiveContext.msglen = msglen;
                    _receiveContext.msgbytes = new byte[msglen];
                }
                else
                {
                    return;
                }
            }

            // Reads only the bytes this frame still lacks and writes them after those already
            // read, so a frame split across several receives is rebuilt over several calls.
            _receiveContext.readlen += _client.GetBytes(_receiveContext.msgbytes, _receiveContext.msglen - _receiveContext.readlen, _receiveContext.readlen);
            if (_receiveContext.readlen < _receiveContext.msglen)
            {
                Log(3,"[ProcessReceiveData]消息未接收完,剩余", _receiveContext.msglen - _receiveContext.readlen);
                return;
            }

            // Decoded in place with the same keystream the sender used, then inflated.
            XOrCodeing(_seed, _receiveContext.msgbytes, _receiveContext.msglen);
            var str = Decompress(_receiveContext.msgbytes);
            Log(2,"[TCP Msg]",str);
            _msgQueue.PushMsg(str);

            _contextPool.Put(_receiveContext);
            _receiveContext = null;
            // Recurses to take the next complete frame in this same Update, so every frame already
            // buffered is decoded now; depth grows with the number of ready frames.
            ProcessReceiveData();
        }

        private void ProcessSendData()
        {
            // At most one message is sent per Update call.
            if (_sendQueue.Count == 0)
            {
                return;
            }

            string str = null;
            //取出消息
            lock (_sendQueue)
            {
                str = _sendQueue.Dequeue();
            }
            if (string.IsNullOrEmpty(str))
            {
                return;
            }
            //消息加密


            var sendbuff = Encoding.UTF8.GetBytes(str);
            var len = sendbuff.Length;
            // Outgoing payloads are UTF-8 JSON XORed in place, without compression.
            XOrCodeing(_seed, sendbuff, len);

            // Length header as uppercase hex, four digits for lengths up to 65,535: a 300-byte
            // payload gives "012C".
            var lenBytes = Encoding.UTF8.GetBytes(string.Format("{0:X4}", len));
            var lenBytes_length = lenBytes.Length;
            var buff = new byte[lenBytes_length + sendbuff.Length];
            lenBytes.CopyTo(buff, 0);
            sendbuff.CopyTo(buff, lenBytes.Length);

            var length = _client.Send(buff);
            // Heartbeats log at level 4, so they appear only when the level is raised that high.
            if (str.Contains("heart_beat"))
            {
                Log(4,"[ProcessSendData]已发送心跳包");
            }
            else
            {
                Log(1,"[ProcessSendData]已发送", str);
            }
        }

        private void Reconnect()
        {
        }

        private void Disconnect()
        {
        }

        private void OnConnected()
        {
        }

        private void OnDisconnect()
        {
            Log(1,"TCP 连接断开");
            EnumEventSystem.Global.Send(TCPEvent.Disconnected);
        }

        /// <summary>
        /// Blocks until four header bytes are copied, looping because GetBytes may return fewer;
        /// the bytes are read as hex text, so "012C" gives 300, and non-hex bytes make
        /// Convert.ToInt32 throw.
        /// </summary>
        private int GetMsgLength()
        {
            var buff = new byte[4];
            var len = 0;
            do
            {
                len += _client.GetBytes(buff, 4 - len, len);
            } while (len < 4);

            var lenStr = Encoding.UTF8.GetString(buff);
            var result = Convert.ToInt32(lenStr, 16);
            return result;
        }

        /// <summary>
        /// Symmetric: applying it twice with the same seed and length restores the data. The state
        /// starts at seed + length and advances by TyRand before each byte; the key byte is the
        /// state modulo 255, so it lies in 0–254.
        /// </summary>
        public static void XOrCodeing(int seed, byte[] data, int length)
        {
            uint s = (uint)(seed + length);
            for (int i = 0; i < length; i++)
            {
                s = TyRand(s);
                data[i] = (byte)(data[i] ^ (byte)(s % 255));
            }
        }

        public static uint TyRand(uint randSeed)
        {
            // uint arithmetic, so the multiply wraps modulo 2^32; the result lies in 0–32767.
            return ((randSeed * 1103515245 + 12345) / 65536) % 32768;
        }

        /// <summary>
        /// Inflates zlib data in 64 KiB chunks into a growing stream and decodes the result as
        /// UTF-8.
        /// </summary>
        private static string Decompress(byte[] input)
        {
            byte[] array = new byte[65536];
            Stream stream = new MemoryStream(input);
            var zlib = new Ionic.Zlib.ZlibStream(stream, Ionic.Zlib.CompressionMode.Decompress);
            var output = new MemoryStream();
            int count;
            while ((count = zlib.Read(array, 0, array.Length)) > 0)
            {
                output.Write(array, 0, count);
            }
            return Encoding.UTF8.GetString(output.ToArray());
        }

        private string BytesToHex(byte[] bytes)
        {
            var sb = new StringBuilder(bytes.Length);
            for (var i = 0; i < bytes.Length; i++)
            {
                sb.Append(string.Format("{0:X2}", bytes[i]));
            }
            return sb.ToString();
        }

        public void SetLogLevel(int level)
        {
            _logLevel = level;
        }
        private int _logLevel = 1;
        /// <summary>
        /// Prints a message when its level is at or below the current level: the default 1 shows
        /// connection and sent-message logs, 2 adds received messages, 3 partial-frame progress, 4
        /// heartbeats.
        /// </summary>
        private void Log(int logLevel,params object[] message)
        {
            if (logLevel <= _logLevel)
            {
                DLog.Log(message);
            }
        }
    }
}
