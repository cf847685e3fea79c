/*
 * Keeps one TCP connection to the game server and turns it into calls on the main thread.
 * ConnectServer or ReconnectServer starts a background thread, which reads the seed, installs the
 * connection under sendLock and then loops reading frames; decoded replies and connect states go
 * into two locked queues. Update, called each frame, drains the states into the connect handler
 * and the replies into DistributeMsg, which picks the handlers by cmd and a reply type by cmd and
 * action. SendMsg may be called from any thread; it writes whole frames under sendLock and drops
 * messages while not connected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DDZ.Bridge;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// The card games' connection to the game server. After connecting, the server first sends
    /// four hex characters, the XOR seed (QMessageTools.Seed). Every frame after that is four hex
    /// characters of length and the payload. A sent payload is the message's JSON, XOR-coded with
    /// the key stream of seed + length; a received payload is XOR-decoded the same way and then
    /// zlib-inflated. A frame of length 0 is a heartbeat reply.
    /// Replies are read on a background thread and dispatched in Update, on the main thread, to the
    /// handlers registered for their cmd; each handler filters on the action itself.
    /// Connect states passed to the connect handler: 1 connected, 2 connect failed, 3 reconnected,
    /// 4 connection lost.
    /// </summary>
    public class QMsgService
    {
        /// <summary>
        /// A handler gets the reply's cmd as Name, its action as ActionName and the decoded reply
        /// as registerObj; all handlers of one reply share the same body object.
        /// </summary>
        public delegate void MsgHandler(TMsgBody netpackage);

        /// <summary>
        /// These values reach the connect handler only through Update. Run reports 1 or 3 (its
        /// okState) once the seed is read, 2 when connecting fails and 4 when the connection is
        /// lost.
        /// </summary>
        public const int StateConnected = 1;
        public const int StateConnectFailed = 2;
        public const int StateReconnected = 3;
        public const int StateLost = 4;

        private static QMsgService _instance;

        /// <summary>
        /// Built on first access. After Destroy, the next access builds a new service, whose
        /// constructor registers the reply types again.
        /// </summary>
        public static QMsgService Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new QMsgService();
                return _instance;
            }
        }

        /// <summary>The reply types that dispatch decodes into are registered once, with the service.</summary>
        private QMsgService()
        {
            QMessageTools.InitRegisterType();
        }

        public string willSendActionName;
        /// <summary>
        /// Both the reader thread and the main thread write this. It goes None, then Conneting,
        /// then Conneted; a disconnect or loss sets Close, and a failed connect sets Error.
        /// </summary>
        public NetStateEnum netState = NetStateEnum.None;
        /// <summary>
        /// False after ConnectServer and true after ReconnectServer; it stays so until the next
        /// call to either.
        /// </summary>
        public bool IsReConneted;

        /// <summary>
        /// Maps a cmd to a multicast delegate. A cmd with no handlers has no entry at all, so
        /// dispatch drops its replies before decoding them.
        /// </summary>
        private readonly Dictionary<string, MsgHandler> msgHandlerDic = new Dictionary<string, MsgHandler>();
        /// <summary>
        /// The reader thread fills this queue and Update empties it; both lock on the queue itself.
        /// </summary>
        private readonly Queue<string> receivedMsgs = new Queue<string>();
        private readonly Queue<int> connectStates = new Queue<int>();
        /// <summary>
        /// Guards client, stream and the install of a new connection. It also makes each frame's
        /// write one unit, so frames sent from different threads never interleave on the socket.
        /// </summary>
        private readonly object sendLock = new object();
        /// <summary>
        /// Only ConnectServer sets this, and reconnects keep it, so ReconnectServer reports to the
        /// same handler.
        /// </summary>
        private Action<int> connectHandler;
        /// <summary>
        /// Null until the first ConnectServer; ReconnectServer does nothing while it is null.
        /// </summary>
        private string serverIp;
        private int serverPort;
        /// <summary>
        /// Null until Run has read the seed. The reader compares its own TcpClient with this field
        /// to tell a connection that was replaced or closed on purpose from one that was lost.
        /// </summary>
        private TcpClient client;
        private NetworkStream stream;

        /// <summary>
        /// Returns the live dictionary, so any change made through it changes dispatch directly.
        /// </summary>
        public Dictionary<string, MsgHandler> GetMsgHandlerDic()
        {
            return msgHandlerDic;
        }

        public void RegisterMsg(string cmd, MsgHandler handler)
        {
            // For a new cmd, TryGetValue leaves handlers null, and removing from or adding to a
            // null delegate is allowed.
            msgHandlerDic.TryGetValue(cmd, out MsgHandler handlers);
            // Removing before adding keeps only one copy of a handler registered twice and moves
            // it to the end: with A then B registered, registering A again gives the order B, A.
            msgHandlerDic[cmd] = handlers - handler + handler;
        }

        public void UnregisterMsg(string cmd, MsgHandler handler)
        {
            if (!msgHandlerDic.TryGetValue(cmd, out MsgHandler handlers))
                return;
            // Subtraction removes the last occurrence. When no handler is left the delegate
            // becomes null and the key is removed, so the dictionary never holds an empty entry.
            handlers -= handler;
            if (handlers == null)
                msgHandlerDic.Remove(cmd);
            else
                msgHandlerDic[cmd] = handlers;
        }

        public void ConnectServer(string ip, int port, Action<int> handler)
        {
            // Any earlier connection is closed first. Its reader then finds that client no longer
            // equals its own and exits without reporting a loss.
            DisconnectServer();
            serverIp = ip;
            serverPort = port;
            connectHandler = handler;
            IsReConneted = false;
            // Returns at once; the outcome, 1 or 2, reaches the handler later through Update.
            Connect(StateConnected);
        }

        public void ReconnectServer()
        {
            // There is nothing to reconnect to before the first ConnectServer.
            if (serverIp == null)
                return;
            DisconnectServer();
            IsReConneted = true;
            // Success is reported as 3 rather than 1, to the handler that ConnectServer stored.
            Connect(StateReconnected);
        }

        public void DisconnectServer()
        {
            // Taken so that SendMsg never writes to a stream while it is being closed.
            lock (sendLock)
            {
                // With no client there is nothing to close, and netState is left as it is.
                if (client == null)
                    return;
                // Closing the client makes the reader's blocking Read fail, which ends that
                // thread.
                client.Close();
                client = null;
                stream = null;
                netState = NetStateEnum.Close;
            }
        }

        public bool isConnecting()
        {
            // True only between the install of a connection in Run and its close or loss;
            // Conneting counts as false.
            return netState == NetStateEnum.Conneted;
        }

        /// <summary>
        /// A connection that was lost or never made is made again to the last server.
        /// </summary>
        public void CheckStateCantNone()
        {
            // Conneting and Conneted are left alone, so no second attempt starts while one is
            // running. None is included here, unlike in Resume, but it still does nothing before
            // the first ConnectServer because serverIp is null.
            if (netState == NetStateEnum.None || netState == NetStateEnum.Close || netState == NetStateEnum.Error)
                ReconnectServer();
        }

        /// <summary>
        /// Back from the background: a connection lost meanwhile is made again.
        /// </summary>
        public void Resume()
        {
            // None is not included, so a service that never connected stays unconnected after
            // Resume.
            if (netState == NetStateEnum.Close || netState == NetStateEnum.Error)
                ReconnectServer();
        }

        public void Destroy()
        {
            DisconnectServer();
            // The registered handlers are dropped, and the next Instance access starts with no
            // handlers; the connect handler stays on the old instance.
            msgHandlerDic.Clear();
            _instance = null;
        }

        /// <summary>
        /// Sends a BaseNetSendPackage (or the JsonData that GetBaseSendPackageWithOutVO builds).
        /// Nothing is sent while not connected.
        /// </summary>
        public void SendMsg(object package)
        {
            // LitJson writes a JsonData package; Newtonsoft.Json writes everything else.
            string json = package is JsonData jsonData ? jsonData.ToJson() : JsonConvert.SerializeObject(package);
            byte[] payload = Encoding.UTF8.GetBytes(json);
            // The length counts UTF-8 bytes, not characters, because it keys the XOR and the
            // reader reads it back as a byte count.
            int length = payload.Length;
            // Encoded in place with the key seed + length. With a seed of 0x1A2B (6699) and a
            // 300-byte payload the key is 6999, and the reader decodes with the same sum.
            QMessageTools.XOrCodeing(QMessageTools.Seed + length, ref payload, length);
            byte[] frame = new byte[4 + length];
            // The header is four uppercase hex digits, so 300 bytes gives "012C"; four digits
            // cover payloads up to 65535 bytes.
            Encoding.ASCII.GetBytes(length.ToString("X4")).CopyTo(frame, 0);
            payload.CopyTo(frame, 4);
            lock (sendLock)
            {
                // Checked under the lock so the stream cannot be swapped or closed between the
                // check and the write. The message is only logged, not queued, and the caller is
                // not told.
                if (stream == null || netState != NetStateEnum.Conneted)
                {
                    QDebug.Log("QMsgService not connected, not sent: " + json);
                    return;
                }
                try
                {
                    stream.Write(frame, 0, frame.Length);
                }
                catch (IOException e)
                {
                    // Only logged; netState is not changed here.
                    QDebug.LogError("QMsgService send failed: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Called once a frame (GameMgr): reports connect states, then dispatches the replies read
        /// since the last frame.
        /// </summary>
        public void Update()
        {
            // Connect states are delivered before replies, so the handler hears of a new
            // connection before any reply on it.
            while (true)
            {
                int state;
                // Each lock is held only to dequeue and handlers run outside it, so the reader
                // thread is not blocked and a handler may send or reconnect.
                lock (connectStates)
                {
                    if (connectStates.Count == 0)
                        break;
                    state = connectStates.Dequeue();
                }
                // Null until ConnectServer sets a handler; until then, states are dequeued and
                // thrown away.
                connectHandler?.Invoke(state);
            }
            while (true)
            {
                string msg;
                lock (receivedMsgs)
                {
                    if (receivedMsgs.Count == 0)
                        break;
                    msg = receivedMsgs.Dequeue();
                }
                DistributeMsg(msg);
            }
        }

        private void DistributeMsg(string msg)
        {
            JsonData jdrec;
            try
            {
                // Malformed JSON is logged, and only that reply is dropped.
                jdrec = JsonMapper.ToObject(msg);
            }
            catch (LitJson.JsonException e)
            {
                QDebug.LogError("QMsgService bad reply: " + e.Message + " " + msg);
                return;
            }
            TMsgBody body = new TMsgBody();
            body.Name = jdrec.GetString("cmd");
            // A reply without an action gets "", so handlers that filter on ActionName never see
            // null.
            body.ActionName = jdrec.GetString("result", "action") ?? "";
            // A reply with no cmd, or for a cmd with no handler, is dropped before the typed
            // decode.
            if (body.Name == null || !msgHandlerDic.TryGetValue(body.Name, out MsgHandler handlers))
                return;
            Type registerType = QMessageTools.GetTypeRegisterType(body.Name, body.ActionName);
            // A cmd and action pair with no registered type never reaches the handlers.
            if (registerType == null)
                return;
            // The same text is parsed a second time into the registered type; if that type is not
            // a BaseNetReadPackage, registerObj is null.
            body.registerObj = JsonMapper.ToObject(msg, registerType) as BaseNetReadPackage;
            // The invocation list comes from the delegate fetched above, so a handler that
            // registers or unregisters during dispatch affects the next reply, not this one.
            foreach (MsgHandler handler in handlers.GetInvocationList())
            {
                // Each handler has its own try, so one that throws is logged and the rest still
                // run.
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

        private void Connect(int okState)
        {
            // Set before the thread starts, so CheckStateCantNone and Resume do not start a second
            // attempt.
            netState = NetStateEnum.Conneting;
            string ip = serverIp;
            int port = serverPort;
            // ip and port are copied first, so the thread keeps the server it was started for. As
            // a background thread it does not keep the process alive.
            new Thread(() => Run(ip, port, okState)) { IsBackground = true }.Start();
        }

        private void Run(string ip, int port, int okState)
        {
            TcpClient tcp = new TcpClient();
            NetworkStream netStream;
            try
            {
                // Blocks this thread, not the main thread, until the server accepts or the connect
                // fails.
                tcp.Connect(ip, port);
                netStream = tcp.GetStream();
                // The seed must arrive within 5000 ms. A timed-out Read throws IOException, which
                // is reported as connect failed (2).
                netStream.ReadTimeout = 5000;
                string seedHex = Encoding.ASCII.GetString(ReadExactly(netStream, 4));
                // After the seed, the reader may wait for frames without limit.
                netStream.ReadTimeout = Timeout.Infinite;
                lock (sendLock)
                {
                    QMessageTools.SeedHex = seedHex;
                    // Parsed as hex, so "1A2B" gives 6699; text that is not hex throws
                    // FormatException, which also counts as a failed connect.
                    QMessageTools.Seed = Convert.ToInt32(seedHex, 16);
                    // Reset to 0 here on connect and again on every received frame, heartbeats
                    // included.
                    QMessageTools.heartnum = 0;
                    // Installed together under sendLock, so SendMsg sees either the old state or
                    // the whole new connection.
                    client = tcp;
                    stream = netStream;
                    netState = NetStateEnum.Conneted;
                }
            }
            catch (Exception e) when (e is SocketException || e is IOException || e is FormatException)
            {
                QDebug.LogError("QMsgService connect failed: " + e.Message);
                tcp.Close();
                // Error lets CheckStateCantNone and Resume try again.
                netState = NetStateEnum.Error;
                PushState(StateConnectFailed);
                return;
            }
            // Reported only after the install, so the handler can send as soon as it hears 1 or 3.
            PushState(okState);
            try
            {
                while (true)
                {
                    // The header is four ASCII hex digits of length; a non-hex header throws
                    // FormatException and ends the loop as a lost connection.
                    int length = Convert.ToInt32(Encoding.ASCII.GetString(ReadExactly(netStream, 4)), 16);
                    QMessageTools.heartnum = 0;
                    // A heartbeat reply has no payload and queues nothing.
                    if (length == 0)
                        continue;
                    byte[] payload = ReadExactly(netStream, length);
                    // Decoded with the same seed + length key as sending, using the received
                    // length: a 0x012C header gives the key Seed + 300.
                    QMessageTools.XOrCodeing(QMessageTools.Seed + length, ref payload, length);
                    // The decoded bytes are zlib data, and a ZlibException ends the loop as a lost
                    // connection.
                    string msg = Inflate(payload);
                    lock (receivedMsgs)
                        receivedMsgs.Enqueue(msg);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is FormatException || e is Ionic.Zlib.ZlibException)
            {
                lock (sendLock)
                {
                    // A connection closed on purpose (DisconnectServer, reconnect) is not a loss.
                    if (client != tcp)
                        return;
                    // Only a loss of the current connection gets here, so it is reported once, and
                    // the fields are cleared before the state goes out.
                    client.Close();
                    client = null;
                    stream = null;
                    netState = NetStateEnum.Close;
                }
                // Reported outside sendLock; the handler hears 4 on the main thread, in Update.
                PushState(StateLost);
            }
        }

        private void PushState(int state)
        {
            // Locked because the reader thread enqueues while Update dequeues on the main thread.
            lock (connectStates)
                connectStates.Enqueue(state);
        }

        /// <summary>
        /// Loops because a single Read may return fewer bytes than asked for.
        /// </summary>
        private static byte[] ReadExactly(NetworkStream netStream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = netStream.Read(buffer, read, count - read);
                // A return of 0 means the peer closed. The IOException it raises becomes a failed
                // connect during the seed read and a lost connection afterwards.
                if (n <= 0)
                    throw new IOException("connection closed");
                read += n;
            }
            return buffer;
        }

        private static string Inflate(byte[] data)
        {
            // ZlibStream expects the zlib format, a header followed by deflate data, not raw
            // deflate or gzip.
            using (var zlib = new Ionic.Zlib.ZlibStream(new MemoryStream(data), Ionic.Zlib.CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                zlib.CopyTo(output);
                // The inflated bytes are UTF-8 JSON text, which DistributeMsg parses later.
                return Encoding.UTF8.GetString(output.ToArray());
            }
        }
    }
}
