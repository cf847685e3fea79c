/*
 * Carries game-server traffic between the Unity main thread and background socket threads.
 * NetCenter is a single shared instance that keeps one callback per command, owns the current
 * NetSocket and drains a locked queue of received JSON objects in Update, so handlers run on
 * whatever thread calls Update. NetSocket connects on a background thread that then becomes the
 * receive loop. The first 4-byte header it reads sets the coder seed, and only then does it start
 * the send thread and report success, which sets ready. Outgoing messages are encoded into pooled
 * NetBuffers under a lock, and an AutoResetEvent wakes the send thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Numerics;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
	public class NetCenter
	{
		public static string nonce = "";
		/// <summary>
		/// Read only when a bind_user message is sent, where it is encrypted with the message's
		/// encrypt_key and added as bind_code.
		/// </summary>
		public static string bindCode = "";
		// 静态实例
		private static NetCenter _inst = new NetCenter();
		/// <summary>
		/// 包含了事件
		/// </summary>
		private Dictionary<string, Action<object>> msgs = new Dictionary<string, Action<object>>();

		/// <summary>
		/// 解析出来的json队列
		/// </summary>
		private Queue<JObject> queue = new Queue<JObject>();
		public const bool ShowEditorNetLog = true;

		/// <summary>
		/// 监听网络消息，外部combine时，先移除callback，所以不能用combine，否则会重复添加同一个函数
		/// </summary>
		public static void Listen(string cmd, Action<object> cb)
		{
			// A new command stores cb directly. For a known command the delegate is removed and
			// then added again, so calling Listen twice with the same handler still leaves it in
			// the chain once.
			if (!inst.msgs.ContainsKey(cmd))
			{
				inst.msgs[cmd] = cb;
				return;
			}
			inst.msgs[cmd] -= cb;
			inst.msgs[cmd] += cb;
		}
		public static void Ignore(string cmd, Action<object> cb)
		{
			// Removing the last handler leaves the key mapped to null rather than deleting it;
			// Update skips null entries and Listen rebuilds the chain with +=.
			if (inst.msgs.ContainsKey(cmd))
			{
				inst.msgs[cmd] -= cb;
			}
		}
		/// <summary>
		/// 开始连接游戏服务器
		/// </summary>
		public static void Connect(string server, int port)
		{
			GameLogger.LogWarning("connect to " + server + ":" + port);
			// The previous socket's threads and socket are torn down before the new one is built,
			// so its callbacks cannot fire for the new connection.
			if (inst.netSocket != null) inst.netSocket.Stop();
			// The constructor starts the connect thread at once; the four instance callbacks are
			// later invoked from NetSocket's background threads.
			inst.netSocket = new NetSocket(server, port, inst.OnConnect, inst.OnRecv, inst.OnError, inst.OnClose);
		}
		public static void Clear()
		{
			// Drops received messages that Update has not yet dispatched.
			lock (inst.queue)
				inst.queue.Clear();
		}
		public static void Close()
		{
			if (inst.netSocket != null)
			{
				GameLogger.LogWarning("Close socket by Close");
				// ready is cleared before stopping, so sends issued meanwhile post
				// SOCKET_NOT_CONNECTED instead of reaching the socket being shut down.
				inst.ready = false;
				inst.netSocket.Stop();
				inst.netSocket = null;
			}
		}
		public static void ClearAllEvent()
		{
			// Removes every handler, so listeners must call Listen again afterwards.
			lock (inst.msgs)
				inst.msgs.Clear();
		}
		public static void Send(JObject jobj)
		{
			if (inst.netSocket == null || !inst.ready)
			{
				EventCenter.Post("SOCKET_NOT_CONNECTED");
				return;
			}

			var bind = false;
			int seed = 0;
			string uuid = null;
			// For bind_user, params must be present as an object: a missing params makes argv null
			// and the indexer below throws.
			if (jobj["cmd"] != null && (string)jobj["cmd"] == "bind_user")
			{
				bind = true;

				// Stays 0 when the message carries no encrypt_key.
				var seckey = 0;
				var argv = (JObject)jobj["params"];
				if (argv["encrypt_key"] != null)
					seckey = (int)argv["encrypt_key"];

				if (argv["bind_flag"] != null)
				{
					var bindFlag = (int)argv["bind_flag"];
					// bind_flag is a bit set: bit 1 adds a random seed as encrypt_data and bit 2
					// adds a token as encrypt_token. For example, 3 adds both, 2 adds only the
					// token and 0 adds neither.
					if ((bindFlag & 1) != 0)
					{
						seed = NextSecureSeed();
						argv.Add(new JProperty("encrypt_data", CryptoUtility.EncryptBigInteger(
							new BigInteger(seed), seckey)));
					}
					if ((bindFlag & 2) != 0)
					{
						// Two UUIDs are concatenated into one token string.
						uuid = CryptoUtility.CreateUUID() + CryptoUtility.CreateUUID();
						argv.Add(new JProperty("encrypt_token", CryptoUtility.EncryptHexNumber(uuid, seckey)));
					}
				}
				// bind_code and install_uuid are added whatever bind_flag holds.
				argv.Add(new JProperty("bind_code", Utils.DesNicaiAndBase64(CryptoUtility.EncryptHexNumber(
					bindCode, seckey))));
				argv.Add(new JProperty("install_uuid", Framework4Unity.Instance.sdkInterface.GetInstallUUID()));
			}

			// Serialized after params has been extended, so the added properties go out with the
			// message.
			var str = jobj.ToString(Newtonsoft.Json.Formatting.None);
			inst.netSocket.Send(str);

			// netSocket.Send encodes the message before it returns, so the new seed and keys set
			// here apply only to messages sent after the bind message.
			if (bind)
			{
				// NextSecureSeed never returns less than 65534, so seed is above zero exactly when
				// bit 1 of bind_flag was set.
				if (seed > 0)
				{
					NetCoder.seed = (uint)seed;
				}
				if (uuid != null)
				{
					// The same key is used for both directions.
					var key = Utils.DesNicaiAndBase64(CryptoUtility.HexToDecimalString(uuid));
					NetCoder.sendKey = System.Text.Encoding.UTF8.GetBytes(key);
					NetCoder.recvKey = NetCoder.sendKey;
				}
			}
		}

		private static int NextSecureSeed()
		{
			var bytes = new byte[4];
			using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
				rng.GetBytes(bytes);
			// The random value is reduced modulo 2147418112 - 65534 = 2147352578, which gives 0 to
			// 2147352577. Adding 65534 gives a range of 65534 to 2147418111, so the result is
			// always a positive int.
			return 65534 + (int)(BitConverter.ToUInt32(bytes, 0) % (2147418112 - 65534));
		}

		/// <summary>
		/// 发送热更新消息
		/// </summary>
		/// <param name="json"></param>
		public static void SendHotMessage(string json)
		{
			// Sends the string as given through the same encoding path, with none of the bind_user
			// handling.
			if (inst.netSocket == null || !inst.ready)
			{
				EventCenter.Post("SOCKET_NOT_CONNECTED");
				return;
			}
			inst.netSocket.Send(json);
		}
		public static void UpgradeProtocol(string uuid)
		{
			if (inst.netSocket == null || !inst.ready)
			{
				EventCenter.Post("SOCKET_NOT_CONNECTED");
				return;
			}
			inst.netSocket.UpgradeProtocol(uuid);
		}
		/// <summary>
		/// Verify fire.
		/// </summary>
		public static void FireVerify(long userId, long tableId, int seatId, int weaponId, float x, float y, int bulletId)
		{
			// Each verify method uses the same readiness gate and then hands its fields to
			// NetSocket, which encodes them through NetCoder's dedicated encoders instead of JSON.
			if (inst.netSocket == null || !inst.ready)
			{
				EventCenter.Post("SOCKET_NOT_CONNECTED");
				return;
			}
			inst.netSocket.FireVerify(userId, tableId, seatId, weaponId, x, y, bulletId);
		}

		/// <summary>
		/// Verify catch.
		/// </summary>
		public static void CatchVerify(long userId, long tableId, int seatId, int bulletId, int weaponId, int fishId, float dirx, float diry)
		{
			if (inst.netSocket == null || !inst.ready)
			{
				EventCenter.Post("SOCKET_NOT_CONNECTED");
				return;
			}
			inst.netSocket.CatchVerify(userId, tableId, seatId, bulletId, weaponId, fishId, dirx, diry);
		}
		/// <summary>
		/// Verify catch.
		/// </summary>
		public static void CatchVerify2(long userId, long tableId, int seatId, int bulletId, int weaponId, int fishId, float dirx, float diry)
		{
			if (inst.netSocket == null || !inst.ready)
			{
				EventCenter.Post("SOCKET_NOT_CONNECTED");
				return;
			}
			inst.netSocket.CatchVerify2(userId, tableId, seatId, bulletId, weaponId, fishId, dirx, diry);
		}

		public static void TurretFireVerify(long userId, long tableId, int seatId, int weaponId, float x, float y, int bulletId, int bulletType)
		{
			if (inst.netSocket == null || !inst.ready)
			{
				EventCenter.Post("SOCKET_NOT_CONNECTED");
				return;
			}
			inst.netSocket.TurretFireVerify(userId, tableId, seatId, weaponId, x, y, bulletId, bulletType);
		}

		public static void TurretCatchVerify(long userId, long tableId, int seatId, int bulletId, int weaponId, int fishId, float dirx, float diry)
		{
			if (inst.netSocket == null || !inst.ready)
			{
				EventCenter.Post("SOCKET_NOT_CONNECTED");
				return;
			}
			inst.netSocket.TurretCatchVerify(userId, tableId, seatId, bulletId, weaponId, fishId, dirx, diry);
		}

		public static void TurretCatchVerify2(long userId, long tableId, int seatId, int bulletId, int weaponId, int fishId, float dirx, float diry)
		{
			if (inst.netSocket == null || !inst.ready)
			{
				EventCenter.Post("SOCKET_NOT_CONNECTED");
				return;
			}
			inst.netSocket.TurretCatchVerify2(userId, tableId, seatId, bulletId, weaponId, fishId, dirx, diry);
		}

		private void OnConnect(bool success)
		{
			GameLogger.LogWarning("NetCenter.OnConnect");
			// Runs on the receive thread. Success is reported only after the seed header has
			// arrived, not when the TCP connection opens.
			if (success)
			{
				ready = true;
				EventCenter.Post("SOCKET_CONNECT_SUCCESS");
			}
			else
			{
				// Clearing the socket makes later sends fail fast until Connect is called again.
				netSocket = null;
				EventCenter.Post("SOCKET_CONNECT_FAILED");
			}
		}
		private void OnRecv(JObject jobj)
		{
			lock (queue)
			{
				// Called from the receive thread; the lock pairs with the one in Update and Clear.
				queue.Enqueue(jobj);
			}
		}

		private void OnClose()
		{
			ready = false;
			netSocket = null;
			// Closing is turned into a socket_closed message and queued, so listeners receive it
			// in Update after any messages that arrived before it. Errors are posted directly
			// instead.
			JObject jobj = new JObject();
			jobj.Add("cmd", "socket_closed");
			OnRecv(jobj);
		}

		private void OnError()
		{
			ready = false;
			netSocket = null;
			EventCenter.Post("SOCKET_CONNECT_ERROR");
		}

		public void Start()
		{
		}
		public void Update()
		{
			// Drains every queued message in one call. The lock is held only to dequeue, so the
			// receive thread can keep enqueuing while handlers run.
			while (true)
			{
				// check queue
				JObject json = null;
				lock (queue)
				{
					if (queue.Count > 0)
					{
						json = queue.Dequeue();
					}
				}
				if (json == null)
					break;

				try
				{
					// Messages whose command has no handler are dropped. An exception in a handler
					// is logged, and the loop goes on with the next message.
					var cmd = Utils.GetCmdAction(json);
					Action<object> cb;
					if (msgs.TryGetValue(cmd, out cb) && cb != null)
					{
						cb(json);
					}
				}
				catch (Exception e)
				{
					GameLogger.LogErrorFormat("NetCenter exception: {0}\nstacktrace: {1}", e.ToString(), e.StackTrace);
				}
			}
		}
		private NetSocket netSocket;
		/// <summary>
		/// True only between a successful seed handshake and a close, an error or Close.
		/// </summary>
		private bool ready;
		public static NetCenter inst
		{
			get
			{
				return _inst;
			}
		}
	}

	public class NetSocket
	{
		private string server;
		private int port;
		private Action<bool> cbConnect;
		private Action<JObject> cbRecv;
		private Action cbClose;
		private Action cbError;

		/// <summary>
		/// wantLen is the byte count still expected for the current header or body, and recvLen is
		/// how much of it is already in recvBuffer. Both are ushort, which matches the 65536-byte
		/// buffer.
		/// </summary>
		private ushort wantLen;
		private ushort recvLen;
		private Socket socket;
		private Thread recvThread;
		private Thread sendThread;
		private const int CONNECT_TIMEOUT = 5000;
		/// <summary>
		/// Buffers waiting to be sent, oldest first; the last one may still take more messages
		/// while it is marked available. Sent buffers are recycled through idleBufferList.
		/// </summary>
		private List<NetBuffer> sendBufferList = new List<NetBuffer>();
		private Queue<NetBuffer> idleBufferList = new Queue<NetBuffer>();
		private System.Threading.AutoResetEvent sendEvent = new System.Threading.AutoResetEvent(false);
		private byte[] recvBuffer = new byte[65536]; // recv buffer (2^16)
		private bool recvHeader = true;

		public NetSocket(string server, int port, Action<bool> onConnect, Action<JObject> onRecv,
			Action onError, Action onClose)
		{
			this.server = server;
			this.port = port;
			this.cbConnect = onConnect;
			this.cbRecv = onRecv;
			this.cbError = onError;
			this.cbClose = onClose;

			// This thread connects and then stays in RecvProc as the receive loop.
			recvThread = new Thread(BeginConnect);
			recvThread.IsBackground = true;
			recvThread.Start();
		}

		public void Send(string str)
		{
			lock (sendBufferList)
			{
				var buffer = GetSendBuffer();
				// Encode writes at buffer.size and returns the bytes written, so several messages
				// can be packed into one buffer before the send thread takes it.
				buffer.size += NetCoder.Encode(str, buffer.data, buffer.size);
				Send(buffer.size);
			}
		}

		public void UpgradeProtocol(string uuid)
		{
			lock (sendBufferList)
			{
				// The key index is truncated to a byte. ApplySendKey runs only after the upgrade
				// packet has been encoded, so only later packets are encoded after the switch.
				int keyIndex = (byte)NetCoder.AddKey(uuid);
				var seckey = CryptoUtility.EncryptHexNumber(uuid, keyIndex);
				var buffer = GetSendBuffer();
				buffer.size += NetCoder.EncodeUpgradeProtocol(buffer.data, buffer.size, keyIndex, seckey);
				Send(buffer.size);
				NetCoder.ApplySendKey(keyIndex);
			}
		}

		/// <summary>
		/// Fires the verify.
		/// </summary>
		public void FireVerify(long userId, long tableId, int seatId, int weaponId, float x, float y, int bulletId)
		{
			lock (sendBufferList)
			{
				var buffer = GetSendBuffer();
				// weaponId is narrowed to short, so values outside that range wrap.
				buffer.size += NetCoder.EncodeFireVerify(buffer.data, buffer.size,
					userId, tableId, seatId, (short)weaponId, x, y, bulletId);
				Send(buffer.size);
			}
		}

		/// <summary>
		/// Catchs the verify.
		/// </summary>
		public void CatchVerify(long userId, long tableId, int seatId, int bulletId, int weaponId, int fishId, float dirx, float diry)
		{
			lock (sendBufferList)
			{
				var buffer = GetSendBuffer();
				buffer.size += NetCoder.EncodeCatchVerify(buffer.data, buffer.size,
					userId, tableId, seatId, bulletId, (short)weaponId, (short)fishId, dirx, diry, 4);
				Send(buffer.size);
			}
		}

		/// <summary>
		/// Catchs the verify2.
		/// </summary>
		public void CatchVerify2(long userId, long tableId, int seatId, int bulletId, int weaponId, int fishId, float dirx, float diry)
		{
			lock (sendBufferList)
			{
				var buffer = GetSendBuffer();
				buffer.size += NetCoder.EncodeCatchVerify2(buffer.data, buffer.size,
					userId, tableId, seatId, bulletId, (short)weaponId, (short)fishId, dirx, diry);
				Send(buffer.size);
			}
		}

		public void TurretFireVerify(long userId, long tableId, int seatId, int weaponId, float x, float y, int bulletId, int bulletType)
		{
			lock (sendBufferList)
			{
				var buffer = GetSendBuffer();
				buffer.size += NetCoder.EncodeTurretFireVerify(buffer.data, buffer.size,
					userId, tableId, seatId, (short)weaponId, x, y, bulletId, bulletType);
				Send(buffer.size);
			}
		}

		public void TurretCatchVerify(long userId, long tableId, int seatId, int bulletId, int weaponId, int fishId, float dirx, float diry)
		{
			lock (sendBufferList)
			{
				var buffer = GetSendBuffer();
				buffer.size += NetCoder.EncodeTurretCatchVerify(buffer.data, buffer.size,
					userId, tableId, seatId, bulletId, (short)weaponId, (short)fishId, dirx, diry);
				Send(buffer.size);
			}
		}

		public void TurretCatchVerify2(long userId, long tableId, int seatId, int bulletId, int weaponId, int fishId, float dirx, float diry)
		{
			lock (sendBufferList)
			{
				var buffer = GetSendBuffer();
				buffer.size += NetCoder.EncodeTurretCatchVerify2(buffer.data, buffer.size,
					userId, tableId, seatId, bulletId, (short)weaponId, (short)fishId, dirx, diry);
				Send(buffer.size);
			}
		}
		//停止读消息和发送消息线程
		public void Stop()
		{
			GameLogger.LogWarning("Stop Stop Stop");
			// With cbError cleared, errors raised during teardown do not call back into NetCenter
			// again.
			cbError = null;

			if (sendThread != null)
			{
				try
				{
					// Stop can be called from OnError or OnClose on the send or receive thread
					// itself. That thread is not aborted; its loop leaves by break instead.
					if (sendThread != Thread.CurrentThread) sendThread.Abort();
				}
				catch (ThreadStateException e)
				{
					GameLogger.LogWarning(e.Message);
				}
				sendThread = null;
			}

			if (recvThread != null)
			{
				try
				{
					if (recvThread != Thread.CurrentThread) recvThread.Abort();
				}
				catch (ThreadStateException e)
				{
					GameLogger.LogWarning(e.Message);
				}
				recvThread = null;
			}
			lock (sendBufferList)
			{
				// Messages that have not been sent are discarded.
				sendBufferList.Clear();
			}
			if ((socket) != null)
			{
				try
				{
					// Shutdown can throw on a socket that never connected; the error is logged and
					// the reference is still cleared.
					socket.Shutdown(SocketShutdown.Both);
					socket.Close();
				}
				catch (Exception e)
				{
					GameLogger.LogWarning(e.Message);
				}
				socket = null;
			}
		}

		private void OnError()
		{
			if (cbError != null) cbError();
			Stop();
		}

		private void OnClose()
		{
			if (cbClose != null) cbClose();
			Stop();
		}

		private void StartSend()
		{
			sendEvent.Reset();
			sendThread = new Thread(SendProc);
			sendThread.IsBackground = true;
			sendThread.Start();
		}

		//取一个可用的NetBuffer
		private NetBuffer GetSendBuffer()
		{
			// The caller must hold the sendBufferList lock. The order is: reuse the newest pending
			// buffer if it is still available, otherwise take an idle one with its size reset to
			// 0, otherwise allocate a new one. Both of the last two are appended to the pending
			// list.
			NetBuffer buffer = null;

			// try send buffer
			if (sendBufferList.Count > 0)
			{
				buffer = sendBufferList[sendBufferList.Count - 1];
				if (buffer.available)
					return buffer;
			}

			// try idle buffer
			lock (idleBufferList)
			{
				if (idleBufferList.Count > 0)
				{
					buffer = idleBufferList.Dequeue();
					buffer.size = 0;

					sendBufferList.Add(buffer);

					return buffer;
				}
			}

			// create new buffer
			GameLogger.Info("NetBuffer create new");

			buffer = new NetBuffer();
			sendBufferList.Add(buffer);

			return buffer;
		}

		private void BeginConnect()
		{
			GameLogger.Info("NetCenter.BeginConnect");
			// A dual-purpose IPv6 stream socket. Connect blocks this thread, and a SocketException
			// is reported as a failed connect.
			socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
			socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
			socket.SendBufferSize = 32 * 1024;
			socket.ReceiveBufferSize = 32 * 1024;
			try
			{
				socket.Connect(server, port);
				// Connection established, but NetCenter is not ready until RecvOnce reads the seed
				// header.
				EventCenter.Post("SOCKET_CONNECT_FINISH");

				RecvProc();
			}
			catch (SocketException se)
			{
				GameLogger.LogWarning("ConnectCallback EndConnect exception " + se.Message);
				cbConnect(false);
			}
		}

		private void Send(int len)
		{
			// Only wakes the send thread, since the data is already in sendBufferList.
			sendEvent.Set();
		}

		private void SendProc()
		{
			while (socket != null)
			{
				try
				{
					SendOnce();
				}
				catch (SocketException se)
				{
					GameLogger.LogWarning("Close socket by SendOnce Exception " + se.Message + " errorCode=" + se.ErrorCode);
					OnError();
					break;
				}
				catch (ThreadAbortException)
				{
					break;
				}
			}
		}
		//从发送列表中选出一个NetBuffer，发送，再将此NetBuffer放回空闲列表
		private void SendOnce()
		{
			// Only the oldest buffer is removed under the lock, so producers can keep appending to
			// newer buffers while it is being written.
			sendEvent.WaitOne();

			NetBuffer buffer = null;

			lock (sendBufferList)
			{
				if (sendBufferList.Count > 0)
				{
					buffer = sendBufferList[0];
					sendBufferList.RemoveAt(0);
				}
			}

			if (buffer != null)
			{
				SocketError error;
				socket.Send(buffer.data, 0, buffer.size, SocketFlags.None, out error);

				lock (idleBufferList)
				{
					// Returned to the idle pool; GetSendBuffer resets its size when it is reused.
					idleBufferList.Enqueue(buffer);
				}
			}
		}

		private void RecvProc()
		{
			// The seed is reset so that the first header of a new connection is read as the seed.
			NetCoder.ResetSeed();
			wantLen = 4;
			recvLen = 0;
			recvHeader = true;
			while (socket != null)
			{
				try
				{
					RecvOnce();
				}
				catch (SocketException se)
				{
					GameLogger.LogWarning(se.Message);
					OnError();
					break;
				}
				catch (ThreadAbortException)
				{
					break;
				}
			}
		}

		//每次读并不是都读完wantLen字节才返回的，是有可能只读了一部分，此时会记录下已经读了的长度，下次读就从断点出开始读，
		//加起来足够wantLen时才算收到一个真正完整的model
		//recvHeader代表要读的是包头，否则是要读包体
		private void RecvOnce()
		{
			SocketError error;
			// Reads only the bytes still missing from the current header or body into recvBuffer
			// at offset recvLen.
			var n = socket.Receive(recvBuffer, recvLen, wantLen - recvLen, SocketFlags.None, out error);
			if (n < 1)
			{
				// A receive of zero bytes means the peer closed the connection.
				OnClose();
				return;
			}
			recvLen += (ushort)n;
			if (wantLen > recvLen)
			{
				return;
			}

			if (recvHeader)
			{
				ushort seed;
				seed = NetCoder.DecodeNumber(recvBuffer);
				// Three cases follow. If no seed is set, the header is the seed and starts
				// sending. If it is 0, it is a heartbeat. Otherwise it is the body length: for
				// example 120 sets wantLen to 120, and after 120 bytes have been read they are
				// decoded as one JSON message.
				if (NetCoder.seed == 0)
				{
					// recv seed
					NetCoder.seed = seed;

					// start send
					StartSend();
					// on connect
					cbConnect(true);
					// next recv
					wantLen = 4;
					recvHeader = true;
				}
				else if (seed == 0)
				{
					//recv heartbeat response
					wantLen = 4;
					recvHeader = true;

					EventCenter.Post("SOCKET_RECV_HEARTBEAT");
				}
				else
				{
					// recv header
					wantLen = seed;
					recvHeader = false;
				}
			}
			else
			{
				// Decodes exactly recvLen body bytes. cbRecv runs on this thread, so it only
				// enqueues.
				var json = NetCoder.Decode(recvBuffer, recvLen);
				cbRecv(json);
				// next recv
				wantLen = 4;
				recvHeader = true;
			}
			// Each completed header or body starts the next read at offset 0.
			recvLen = 0;
		}
	}
}
