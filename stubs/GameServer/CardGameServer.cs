// Plain stand-in for the card games' game server (not rebuilt): a TCP listener on 127.0.0.1 that speaks the client's
// wire format and answers each request from the request itself. On connect it sends the XOR seed as four hex
// characters; every frame is four hex characters of length and the payload. The client's payload is JSON XOR-coded
// with the key stream of seed + length; a reply is zlib-deflated, then XOR-coded the same way. A heart_beat gets the
// empty frame "0000". Any other request {"cmd", "params": {"action", "userId", ...}} is answered with
// {"cmd", "result": {"action", "userId", "gameId"}}. It keeps one player record per user (name and sex from bind_user,
// chips), which user_info reports, also in answer to bind_user. The lobby's replies are in CardGameServer.Lobby.cs,
// the table's in CardGameServer.Table.cs: a table request is answered with the messages the table sends, no echo.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    public sealed partial class CardGameServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly int seed;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private readonly Dictionary<int, Player> players = new Dictionary<int, Player>();

        private class Player
        {
            public string name;
            public int sex;
            public long chip = StartingChips;
            public Table table;
            public int lastRoomId;
        }

        /// <summary>The role a player record starts with (the client's own default role).</summary>
        public const string StartingRole = "item:17999";

        /// <summary>The chips a new player record starts with.</summary>
        public const long StartingChips = 10000;

        /// <summary>The chips the server gives the player records it makes from now (StartingChips unless set).</summary>
        public long NewPlayerChips = StartingChips;

        /// <summary>How long the room queue takes to match the player with a table.</summary>
        public int MatchingMilliseconds = 1000;

        /// <summary>Where the server tells what happens at its tables (null: nowhere).</summary>
        public Action<string> Log;

        /// <summary>Requests received, as JSON text, in arrival order.</summary>
        public readonly List<string> Requests = new List<string>();

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        /// <summary>Listens on 127.0.0.1:port (0 picks a free port).</summary>
        public CardGameServer(int port = 0, int seed = 0x1A2B)
        {
            this.seed = seed;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true, Name = "CardGameServer" }.Start();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients) clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                Write(stream, Encoding.ASCII.GetBytes(seed.ToString("X4")));
                while (true)
                {
                    int length = Convert.ToInt32(Encoding.ASCII.GetString(Read(stream, 4)), 16);
                    byte[] payload = Read(stream, length);
                    Code(payload);
                    string request = Encoding.UTF8.GetString(payload);
                    lock (Requests) Requests.Add(request);
                    List<string> replies = Answer(request);
                    if (replies == null)
                        Write(stream, Encoding.ASCII.GetBytes("0000"));
                    else
                        foreach (string reply in replies)
                        {
                            Write(stream, Frame(reply));
                            // The room queue's matching time: the table is dealt a moment after the queue takes the player.
                            if (reply.Contains("\"enter_room_queue\"")) Thread.Sleep(MatchingMilliseconds);
                        }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (JsonException) { }
            finally
            {
                client.Close();
            }
        }

        /// <summary>The replies to one request, in order, or null for a heartbeat with nothing due.</summary>
        private List<string> Answer(string request)
        {
            JsonNode node = JsonNode.Parse(request);
            string cmd = (string)node["cmd"];
            JsonNode parameters = node["params"];
            string action = (string)parameters?["action"] ?? "";
            if (cmd == "heart_beat")
                return HeldReplies((int?)parameters?["userId"] ?? 0);
            var result = new JsonObject
            {
                ["action"] = action,
                ["userId"] = parameters?["userId"]?.DeepClone(),
                ["gameId"] = parameters?["gameId"]?.DeepClone(),
            };
            int userId = (int?)parameters?["userId"] ?? 0;
            Player player;
            lock (players)
            {
                if (!players.TryGetValue(userId, out player))
                    players[userId] = player = new Player { name = "player" + userId, chip = NewPlayerChips };
                if (cmd == "bind_user")
                {
                    player.name = (string)parameters?["name"] ?? player.name;
                    player.sex = (int?)parameters?["sex"] ?? player.sex;
                    if ((int?)parameters?["isCreate"] == 1) lock (guidesDone) newPlayers.Add(userId);
                    // bind_user is answered with the player's user_info; no loc, as no table is kept across a connection.
                    cmd = "user_info";
                    result["reason"] = "bind_user";
                }
            }
            var replies = new List<JsonObject>();
            lock (player)
            {
                if (IsEndgameRequest(cmd, action, parameters))
                {
                    replies.Add(new JsonObject { ["cmd"] = AnswerEndgame(cmd, action, parameters, result, userId), ["result"] = result });
                    replies.AddRange(pushes);
                }
                else if (IsMatchRequest(cmd, action))
                    AnswerMatch(cmd, action, parameters, result, userId, player, replies);
                else if (IsFriendRoomRequest(cmd, action))
                    AnswerFriendRoom(action, parameters, result, userId, player, replies);
                else if (IsFansMatchRequest(cmd, action))
                    AnswerFansMatch(cmd, action, parameters, result, userId, player, replies);
                else if (IsLiveRequest(cmd, action))
                    replies.Add(new JsonObject { ["cmd"] = cmd, ["result"] = AnswerLive(action, parameters, result, userId) });
                else if (IsStoreRequest(cmd, action))
                    AnswerStore(cmd, action, parameters, result, replies);
                else if (IsBagRequest(cmd, action))
                    AnswerBag(cmd, action, parameters, result, userId, player, replies);
                else if (IsAddressRequest(cmd, action))
                    AnswerAddress(cmd, action, parameters, result, userId, player, replies);
                else if (IsRedeemRequest(cmd, action, parameters))
                    AnswerRedeem(cmd, parameters, result, userId, player, replies);
                else if (cmd == "changeName")
                    AnswerRename(cmd, action, parameters, result, userId, player, replies);
                else if (!AnswerTable(cmd, action, parameters, userId, player, replies) && !AnswerFeature(cmd, action, parameters, userId, player, result, replies))
                {
                    if (cmd == "user_info")
                    {
                        result["udata"] = new JsonObject
                        {
                            ["name"] = player.name, ["sex"] = player.sex, ["purl"] = "", ["chip"] = player.chip,
                            ["roleInfo"] = new JsonObject { ["level"] = 1 }, ["roleId"] = StartingRole, ["raffleCoin"] = RaffleCoins(userId),
                        };
                    }
                    if (cmd == "dizhu" && action == "login") replies.AddRange(GuideAtLogin(userId, player));
                    replies.Add(new JsonObject { ["cmd"] = AnswerLobby(cmd, action, parameters, userId, player, result), ["result"] = result });
                }
            }
            return replies.ConvertAll(reply => reply.ToJsonString());
        }

        private byte[] Frame(string json)
        {
            var deflated = new MemoryStream();
            using (var zlib = new ZLibStream(deflated, CompressionLevel.Optimal, true))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(json);
                zlib.Write(bytes, 0, bytes.Length);
            }
            byte[] payload = deflated.ToArray();
            Code(payload);
            byte[] frame = new byte[4 + payload.Length];
            Encoding.ASCII.GetBytes(payload.Length.ToString("X4")).CopyTo(frame, 0);
            payload.CopyTo(frame, 4);
            return frame;
        }

        /// <summary>XOR with the key stream s = (s * 1103515245 + 12345) / 65536 % 32768, s0 = seed + length.</summary>
        private void Code(byte[] data)
        {
            uint s = (uint)(seed + data.Length);
            for (int i = 0; i < data.Length; i++)
            {
                s = (s * 1103515245u + 12345u) / 65536u % 32768u;
                data[i] = (byte)(data[i] ^ (byte)(s % 255u));
            }
        }

        private static byte[] Read(NetworkStream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) throw new IOException("client closed");
                read += n;
            }
            return buffer;
        }

        private static void Write(NetworkStream stream, byte[] bytes)
        {
            lock (stream) stream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (TcpClient client in clients) client.Close();
            }
        }
    }
}
