// Plain stand-in for the game server's store of recorded tables, over HTTP on 127.0.0.1 (a free port): GET /<name>
// answers the record of that name from its folder (by default the Records folder beside the program: one table
// message a line, as the table got them, each with its "time" in microseconds), 404 for any other name.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    public sealed class ReplayServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;

        /// <summary>The address records are fetched under, ending in "/".</summary>
        public string Url { get; }

        public ReplayServer(string folder = null)
        {
            this.folder = folder ?? Path.Combine(AppContext.BaseDirectory, "GameServer", "Records");
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "ReplayServer" }.Start();
        }

        private void Serve()
        {
            try
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = listener.GetContext();
                    string path = Path.Combine(folder, Path.GetFileName(context.Request.Url.AbsolutePath));
                    byte[] body = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
                    context.Response.StatusCode = File.Exists(path) ? 200 : 404;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (HttpListenerException) { }
            catch (ObjectDisposedException) { }
        }

        public void Dispose() => listener.Close();
    }
}
