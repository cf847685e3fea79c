// Stand-in for the hall's game server, on 127.0.0.1, in the client's wire format: the first frame is the XOR
// seed (4 hex characters); then each frame is a 4-hex-character length and that many bytes, XOR-coded with the
// seed; replies are zlib-compressed before coding. It answers bind_user (for a signed-in account), the game
// list, user_info, bind_game and quick_start (a lone player waits in the game's room), each built from the request.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace HallServer
{
    public class GameServer
    {
        const int ChessGameId = 3;
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly Accounts accounts;
        long nextTableId = 1;

        public int Port { get; }

        public GameServer(Accounts accounts)
        {
            this.accounts = accounts;
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        void Accept()
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                int seed = Random.Shared.Next(0x10000);
                stream.Write(Encoding.ASCII.GetBytes(seed.ToString("X4")));
                int userId = 0;
                try
                {
                    while (true)
                    {
                        byte[] body = new byte[Convert.ToInt32(Encoding.ASCII.GetString(ReadExactly(stream, 4)), 16)];
                        stream.ReadExactly(body);
                        Xor(seed, body);
                        JsonObject request = JsonNode.Parse(Encoding.UTF8.GetString(body)).AsObject();
                        JsonObject reply = Answer((string)request["cmd"], request["params"]?.AsObject() ?? new JsonObject(), ref userId);
                        if (reply != null) Send(stream, seed, reply);
                    }
                }
                catch (EndOfStreamException) { }
                catch (IOException) { }
            }
        }

        JsonObject Answer(string cmd, JsonObject p, ref int userId)
        {
            int gameId = (int?)p["gameId"] ?? 0;
            if (cmd == "bind_user")
            {
                if (!accounts.IsSignedIn((int?)p["userId"] ?? 0, (string)p["authorCode"])) throw new IOException("not signed in");
                userId = (int)p["userId"];
                cmd = "user_info";
            }
            if (userId == 0) return null;
            switch (cmd)
            {
                case "user_info":
                    return Reply(cmd, new JsonObject { ["userId"] = userId, ["loc"] = "127.0.0.1", ["udata"] = new JsonObject { ["name"] = "guest" + userId } });
                case "hall_game_list":
                    var chess = new JsonObject { ["gameId"] = ChessGameId, ["gameName"] = "chess", ["iconUrl"] = "chess.png" };
                    return Reply(cmd, new JsonObject
                    {
                        ["games"] = new JsonArray(new JsonObject { ["gameId"] = ChessGameId, ["gameMark"] = "chess" }),
                        ["pages"] = new JsonArray(new JsonObject { ["nodes"] = new JsonArray(new JsonObject { ["type"] = "game", ["params"] = chess }) }),
                        ["innerGames"] = new JsonArray(),
                        ["quickStartType"] = 0,
                    });
                case "bind_game":
                    return Reply("game_data", new JsonObject { ["gameId"] = gameId, ["gdata"] = new JsonObject { ["headUrl"] = "", ["dashifen"] = new JsonObject() } });
                case "quick_start":
                    return Reply(cmd, new JsonObject { ["gameId"] = gameId, ["roomId"] = gameId * 1000 + 1, ["tableId"] = Interlocked.Increment(ref nextTableId), ["seatId"] = 0, ["matching"] = true });
                default:
                    return null;
            }
        }

        static JsonObject Reply(string cmd, JsonObject result) => new JsonObject { ["cmd"] = cmd, ["result"] = result };

        static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            stream.ReadExactly(buffer);
            return buffer;
        }

        static void Send(Stream stream, int seed, JsonObject message)
        {
            var packed = new MemoryStream();
            using (var zlib = new ZLibStream(packed, CompressionLevel.Optimal, true))
                zlib.Write(Encoding.UTF8.GetBytes(message.ToJsonString()));
            byte[] body = packed.ToArray();
            Xor(seed, body);
            stream.Write(Encoding.ASCII.GetBytes(body.Length.ToString("X4")));
            stream.Write(body);
        }

        /// <summary>The client's coding: a byte stream XORed with a generator started from seed plus length.</summary>
        static void Xor(int seed, byte[] data)
        {
            uint s = (uint)(seed + data.Length);
            for (int i = 0; i < data.Length; i++)
            {
                s = (s * 1103515245u + 12345u) / 65536u % 32768u;
                data[i] = (byte)(data[i] ^ (byte)(s % 255));
            }
        }
    }
}
