// Stand-in for the hall's account service (open/v4/user/createGuest and loginByToken), on 127.0.0.1: a guest
// account per device id, a token login that hands out the game server's address; the card games' sign-in
// (open/v3/user/processSnsId) keeps one account per snsId and hands out its game server's address the same way. A
// purchase's order (open/v4/sk/ios/ode) gets an order number; the payment is the host app's, which answers unpaid.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace HallServer
{
    public class SignInServer
    {
        readonly HttpListener listener = new HttpListener();
        readonly Accounts accounts;
        readonly int gamePort;
        int orders;

        public string Url { get; }

        public SignInServer(Accounts accounts, int gamePort)
        {
            this.accounts = accounts;
            this.gamePort = gamePort;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = listener.GetContext();
                JsonObject result = Answer(context.Request.Url.AbsolutePath, context.Request.QueryString);
                context.Response.StatusCode = result == null ? 404 : 200;
                byte[] body = Encoding.UTF8.GetBytes(result == null ? "" : new JsonObject { ["result"] = result }.ToJsonString());
                // A player whose frames ended while it asked has gone: its answer goes nowhere.
                try { context.Response.OutputStream.Write(body, 0, body.Length); context.Response.Close(); }
                catch (HttpListenerException) { }
            }
        }

        JsonObject Answer(string path, System.Collections.Specialized.NameValueCollection query)
        {
            switch (path)
            {
                case "/open/v4/user/createGuest":
                    if (string.IsNullOrEmpty(query["uuid"])) return Failed(1, "uuid missing");
                    Accounts.Account guest = accounts.Guest(query["uuid"]);
                    return new JsonObject { ["code"] = 0, ["userId"] = guest.userId, ["token"] = guest.token };
                case "/open/v4/user/loginByToken":
                    Accounts.Account account = accounts.ByToken(query["token"]);
                    if (account == null) return Failed(2, "token invalid");
                    return new JsonObject
                    {
                        ["code"] = 0, ["userId"] = account.userId, ["token"] = account.token, ["authorCode"] = account.authorCode,
                        ["userName"] = "guest" + account.userId, ["userType"] = 1,
                        ["tcpsrv"] = new JsonObject { ["ip"] = "127.0.0.1", ["port"] = gamePort },
                    };
                case "/open/v3/user/processSnsId":
                    // The card games' sign-in with the host app's id: one account per snsId.
                    if (string.IsNullOrEmpty(query["snsId"])) return Failed(1, "snsId missing");
                    bool isCreate = !accounts.Has(query["snsId"]);
                    Accounts.Account player = accounts.Guest(query["snsId"]);
                    return new JsonObject
                    {
                        ["code"] = 0, ["userId"] = player.userId, ["token"] = player.token, ["authorCode"] = player.authorCode,
                        ["jwttoken"] = player.token, ["userName"] = "guest" + player.userId, ["isCreate"] = isCreate ? 1 : 0,
                        ["tcpsrv"] = new JsonObject { ["ip"] = "127.0.0.1", ["port"] = gamePort },
                    };
                case "/open/v4/sk/ios/ode":
                    if (string.IsNullOrEmpty(query["prodId"]) || string.IsNullOrEmpty(query["userId"])) return Failed(1, "product or user missing");
                    string orderId = $"{query["userId"]}-{Interlocked.Increment(ref orders)}";
                    return new JsonObject
                    {
                        ["code"] = 0,
                        ["chargeInfo"] = new JsonObject { ["platformOrderId"] = orderId, ["chargeData"] = new JsonObject { ["orderIosCode"] = orderId } },
                    };
                default:
                    return null;
            }
        }

        static JsonObject Failed(int code, string info) => new JsonObject { ["code"] = code, ["info"] = info };
    }
}
