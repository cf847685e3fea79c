/*
 * Connects a TCP socket and starts a background thread that polls every 50 ms, reading whatever
 * arrives into a scratch array and appending it to a shared receive buffer tracked by start and
 * end indices. Callers drain bytes with GetBytes under the same lock. When an append would run
 * past the buffer's end, the unread bytes are first moved to the front. Sending goes straight to
 * the socket on the caller's thread. Connect must run before any other member, because it creates
 * the socket and buffers.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using QFramework;

namespace Core
{
    public class TcpClient
    {
        /// <summary>
        /// Capacity of both the receive buffer and the scratch array, 4 MiB each.
        /// </summary>
        private static long BUFFER_SIZE = 4194304;
        private Socket _socket;
        private string _ip;
        private int _port;
        private string _seedHex;
        private int _seed;
        private Queue<string> _sendQueue;
        private Queue<string> _receiveQueue;
        private Thread t_receive;
        private Thread t_send;
        private byte[] _receiveBuffer;
        private byte[] _tempBuffer;
        /// <summary>
        /// Unread data always lies in the range from _receiveStart up to, but not including,
        /// _receiveEnd.
        /// </summary>
        private int _receiveStart = 0;
        private int _receiveEnd = 0;
        private bool _inReceiving = false;
        private bool _inSending = false;

        public void Connect(string ip, int port, System.Action<bool> callback = null)
        {
            _ip = ip;
            _port = port;

            _receiveBuffer = new byte[BUFFER_SIZE];
            _tempBuffer = new byte[BUFFER_SIZE];

            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                _socket.Connect(new IPEndPoint(IPAddress.Parse(_ip), _port));
            }
            catch (System.Exception ex)
            {
                DLog.LogError(ex);
            }
            finally
            {
                // Checked in finally, so the callback runs once whether the connect threw or not,
                // and the receive thread starts only on success.
                if (_socket.Connected)
                {
                    _sendQueue = new Queue<string>();
                    _receiveQueue = new Queue<string>();
                    DLog.Log("tcp connected.");

                    // Background thread, so it does not keep the process alive on exit.
                    t_receive = new Thread(() => Update());
                    t_receive.IsBackground = true;
                    t_receive.Start();
                    callback?.Invoke(true);
                }
                else
                {
                    DLog.Log("tcp connect failed.");
                    callback?.Invoke(false);
                }
            }
        }

        ~TcpClient()
        {
            Release();
        }

        public void Release()
        {
            if (t_receive != null && t_receive.IsAlive)
            {
                t_receive.Abort();
            }
            if (t_send != null && t_send.IsAlive)
            {
                t_send.Abort();
            }
        }

        public int AvailableBytes()
        {
            // Count of unread bytes, read without taking the lock.
            return _receiveEnd - _receiveStart;
        }

        public bool Connected()
        {
            return _socket.Connected;
        }

        public int GetBytes(byte[] buffer, int length = 0, int offset = 0)
        {
            lock (_receiveBuffer)
            {
                // A length of 0 means take every unread byte.
                if (length == 0)
                {
                    length = _receiveEnd - _receiveStart;
                }
                else
                {
                    // A requested length is clipped first to the room left in the destination,
                    // then to the unread count. Example: start 10, end 30, an 8-byte buffer,
                    // offset 2, length 10 gives 6 bytes copied from indices 10 to 15, and start
                    // becomes 16.
                    if (length > buffer.Length - offset)
                    {
                        length = buffer.Length - offset;
                        DLog.LogWarning("in TcpClient.GetBytes : buffer size less than expected length");
                    }
                    if (_receiveStart + length > _receiveEnd)
                    {
                        length = _receiveEnd - _receiveStart;
                    }
                }
                var end = _receiveStart + length;
                var o = offset;
                for (int i = _receiveStart; i < end; i++)
                {
                    buffer[o] = _receiveBuffer[i];
                    o++;
                }
                _receiveStart = end;

                // Once everything is consumed, both indices return to 0, so later appends begin at
                // the front and compaction is needed less often.
                if (_receiveStart == _receiveEnd)
                {
                    _receiveEnd = _receiveStart = 0;
                }
                return length;
            }
        }

        public int Send(byte[] msgbytes)
        {
            // Blocking send; returns the byte count reported by Socket.Send.
            return _socket.Send(msgbytes);
        }

        public void Update()
        {
            while (true)
            {
                Thread.Sleep(50);
                // The loop ends as soon as the socket is missing or reports not connected.
                if (_socket == null || (_socket != null && _socket.Connected == false))
                {
                    return;
                }

                HandleReceive();
            }
        }

        public void HandleReceive()
        {
            try
            {
                // Blocks until data arrives; a return of 0 (peer closed) leaves the buffer
                // untouched.
                int length = _socket.Receive(_tempBuffer);
                if (length <= 0)
                {
                    return;
                }

                lock (_receiveBuffer)
                {
                    // Compaction example: start 4000000, end 4194000 and 500 new bytes gives
                    // 4194500, past capacity, so the 194000 unread bytes move to index 0, end
                    // becomes 194000, and the append leaves it at 194500.
                    if (length + _receiveEnd > BUFFER_SIZE)
                    {
                        var cachebuff = new byte[_receiveEnd - _receiveStart];
                        for (int i = 0; i < cachebuff.Length; i++)
                        {
                            cachebuff[i] = _receiveBuffer[_receiveStart + i];
                        }
                        _receiveStart = 0;
                        _receiveEnd = 0;
                        for (int i = 0; i < cachebuff.Length; i++)
                        {
                            _receiveBuffer[i] = cachebuff[i];
                            _receiveEnd++;
                        }
                    }
                    for (int i = 0; i < length; i++)
                    {
                        _receiveBuffer[_receiveEnd] = _tempBuffer[i];
                        _receiveEnd++;
                    }
                }

            }
            catch (System.Exception ex)
            {
                // Errors are logged and swallowed, so the polling loop keeps running.
                DLog.LogError(ex);
            }
        }

        /// <summary>
        /// Logs the unread bytes as space-separated decimal values.
        /// </summary>
        public void LogBuffer()
        {
            var sb = new StringBuilder();
            for (int i = _receiveStart; i < _receiveEnd; i++)
            {
                sb.Append((int)_receiveBuffer[i]);
                sb.Append(" ");
            }
            DLog.Log("buffer=>", sb.ToString());
        }

        /// <summary>
        /// Same formatting for any array, returned instead of logged.
        /// </summary>
        public string LogBuffer(byte[] buffer)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < buffer.Length; i++)
            {
                sb.Append((int)buffer[i]);
                sb.Append(" ");
            }
            return sb.ToString();
        }
    }
}
