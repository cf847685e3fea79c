// Stand-in for UnityEngine.Networking.UnityWebRequest: sends the request through HttpClient; the response lands
// in the download handler and the operation finishes on the next frame of the engine's loop.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        public const string kHttpVerbGET = "GET", kHttpVerbHEAD = "HEAD", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT";

        static readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = true }) { Timeout = Timeout.InfiniteTimeSpan };
        readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
        Dictionary<string, string> responseHeaders = new Dictionary<string, string>();
        CancellationTokenSource cancel;
        UnityWebRequestAsyncOperation operation;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(Uri uri) { url = uri.ToString(); }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public int timeout { get; set; }
        public bool chunkedTransfer { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        public bool isDone { get; private set; }
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;
        public float downloadProgress => isDone ? 1f : downloadHandler?.Progress ?? 0f;
        public ulong downloadedBytes => (ulong)(downloadHandler?.Received ?? 0);

        public void SetRequestHeader(string name, string value) => requestHeaders[name] = value;
        public string GetResponseHeader(string name)
        {
            foreach (var p in responseHeaders) if (string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)) return p.Value;
            return null;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its field cannot be altered");
            operation = new UnityWebRequestAsyncOperation(this);
            cancel = new CancellationTokenSource();
            if (timeout > 0) cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            // The transfer runs on a thread-pool task, so download handler overrides get their
            // data off the main thread here, while Unity calls them on the main thread.
            Task.Run(() => Send(cancel.Token));
            return operation;
        }
        [Obsolete] public UnityWebRequestAsyncOperation Send() => SendWebRequest();

        async Task Send(CancellationToken token)
        {
            try
            {
                using var message = new HttpRequestMessage(new HttpMethod(method), url);
                if (uploadHandler?.data != null)
                {
                    message.Content = new ByteArrayContent(uploadHandler.data);
                    if (uploadHandler.contentType != null)
                        message.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                }
                foreach (var h in requestHeaders)
                    if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value))
                    {
                        message.Content ??= new ByteArrayContent(Array.Empty<byte>());
                        message.Content.Headers.Remove(h.Key);
                        message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                using HttpResponseMessage response = await client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, token);
                var headers = new Dictionary<string, string>();
                foreach (var h in response.Headers) headers[h.Key] = string.Join(", ", h.Value);
                foreach (var h in response.Content.Headers) headers[h.Key] = string.Join(", ", h.Value);
                responseHeaders = headers;
                long? length = response.Content.Headers.ContentLength;
                downloadHandler?.Begin(length ?? -1);
                using (var stream = await response.Content.ReadAsStreamAsync(token))
                {
                    var buffer = new byte[16384];
                    int n;
                    while ((n = await stream.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
                        downloadHandler?.Receive(buffer, n);
                }
                downloadHandler?.Complete();
                responseCode = (long)response.StatusCode;
                if (responseCode >= 400) { error = $"HTTP/1.1 {responseCode} {response.ReasonPhrase}"; result = Result.ProtocolError; }
                else result = Result.Success;
            }
            catch (OperationCanceledException)
            {
                error = aborted ? "Request aborted" : "Request timeout";
                result = Result.ConnectionError;
            }
            catch (Exception e)
            {
                error = e is HttpRequestException ? "Cannot connect to destination host" : e.Message;
                result = Result.ConnectionError;
            }
            operation.Done();
        }

        bool aborted;
        internal void MarkDone() => isDone = true;

        public void Abort()
        {
            aborted = true;
            cancel?.Cancel();
        }

        /// <summary>
        /// Disposing does not cancel a request still in flight in this stub; Unity aborts it.
        /// </summary>
        public void Dispose()
        {
            cancel?.Dispose();
            if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
            if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Get(Uri uri) => Get(uri.ToString());
        public static UnityWebRequest Head(string uri) => new UnityWebRequest(uri, kHttpVerbHEAD);
        /// <summary>
        /// The string is sent as raw UTF-8 and an empty or null string still gives an upload body;
        /// Unity's Post with only a string URL-encodes the data first and sends no body when it is
        /// empty.
        /// </summary>
        public static UnityWebRequest Post(string uri, string postData)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(),
                new UploadHandlerRaw(System.Text.Encoding.UTF8.GetBytes(postData ?? "")) { contentType = "application/x-www-form-urlencoded" });
            return r;
        }
        public static UnityWebRequest Post(string uri, string postData, string contentType)
        {
            UnityWebRequest r = Post(uri, postData);
            r.uploadHandler.contentType = contentType;
            return r;
        }
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(formData.data));
            foreach (var h in formData.headers) r.SetRequestHeader(h.Key, h.Value);
            r.uploadHandler.contentType = formData.headers["Content-Type"];
            return r;
        }
        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            var form = new WWWForm();
            foreach (var f in formFields) form.AddField(f.Key, f.Value);
            return Post(uri, form);
        }
        public static UnityWebRequest Post(string uri, List<IMultipartFormSection> multipartFormSections)
        {
            byte[] boundary = GenerateBoundary();
            byte[] body = SerializeFormSections(multipartFormSections, boundary);
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(body));
            r.uploadHandler.contentType = "multipart/form-data; boundary=" + System.Text.Encoding.UTF8.GetString(boundary);
            return r;
        }

        public static byte[] GenerateBoundary() => System.Text.Encoding.ASCII.GetBytes(Guid.NewGuid().ToString("N"));
        public static byte[] SerializeFormSections(List<IMultipartFormSection> multipartFormSections, byte[] boundary)
        {
            var body = new System.IO.MemoryStream();
            string b = System.Text.Encoding.ASCII.GetString(boundary);
            void Write(string s) { byte[] bytes = System.Text.Encoding.UTF8.GetBytes(s); body.Write(bytes, 0, bytes.Length); }
            foreach (IMultipartFormSection section in multipartFormSections)
            {
                Write($"--{b}\r\nContent-Disposition: form-data; name=\"{section.sectionName}\"");
                if (section.fileName != null) Write($"; filename=\"{section.fileName}\"");
                Write("\r\n");
                if (section.contentType != null) Write($"Content-Type: {section.contentType}\r\n");
                Write("\r\n");
                body.Write(section.sectionData, 0, section.sectionData.Length);
                Write("\r\n");
            }
            Write($"--{b}--\r\n");
            return body.ToArray();
        }

        public static string EscapeURL(string s) => s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+");
    }
}
