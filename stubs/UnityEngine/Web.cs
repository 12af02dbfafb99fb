// Stand-in for the engine's web layer (WWW, WWWForm, UnityWebRequest): real HTTP through
// HttpClient, replies handed to the game's code on the main thread. A request for a host other
// than the game server's goes to the GAME_OUTSIDE_HOSTS address with the host name as the first
// path segment (the outside services' stand-ins); without that setting it is not sent at all.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    public class WebReply
    {
        public long responseCode;
        public byte[] bytes = new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        /// <summary>Null on success; the HTTP status line or the network failure otherwise.</summary>
        public string error;
        public bool isNetworkError;
        public Dictionary<string, string> headers = new Dictionary<string, string>();
    }

    public static class WebLayer
    {
        /// <summary>
        /// The 30-second timeout differs from UnityWebRequest, whose default timeout of 0 means no
        /// limit.
        /// </summary>
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { Timeout = TimeSpan.FromSeconds(30) };

        public static string GameServerUrl => Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:5080";
        public static string OutsideHosts => Environment.GetEnvironmentVariable("GAME_OUTSIDE_HOSTS");

        /// <summary>Where a request for this address really goes; null when it may not be sent.</summary>
        public static string Route(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri)) return null;
            var server = new Uri(GameServerUrl);
            if (uri.Host == server.Host && uri.Port == server.Port) return url;
            if (string.IsNullOrEmpty(OutsideHosts)) return uri.IsLoopback ? url : null;
            return OutsideHosts.TrimEnd('/') + "/" + uri.Host + uri.PathAndQuery;
        }

        /// <summary>Sends the request on a worker thread and calls onReply on the main thread.</summary>
        public static void Send(string method, string url, byte[] body, IDictionary<string, string> headers, Action<WebReply> onReply)
        {
            var generation = Engine.Generation;
            var reply = onReply;
            // A reply for an earlier scene (Engine.Reset) is dropped.
            onReply = r => { if (generation != Engine.Generation) return; Engine.EndWork(); reply(r); };
            Engine.BeginWork();
            var target = Route(url);
            if (target == null)
            {
                Engine.Post(() => onReply(new WebReply { error = "Cannot resolve destination host", isNetworkError = true }));
                return;
            }
            // At most ten redirects are followed, fewer than UnityWebRequest's default
            // redirectLimit of 32.
            SendRouted(method, target, body, headers, onReply, 10);
        }

        /// <summary>Redirects are followed here, each through Route, so none escapes to an outside address.</summary>
        static void SendRouted(string method, string target, byte[] body, IDictionary<string, string> headers, Action<WebReply> onReply, int redirects)
        {
            var request = new HttpRequestMessage(new HttpMethod(method), target);
            if (body != null && (method != "GET" || body.Length > 0)) request.Content = new ByteArrayContent(body);
            foreach (var h in headers ?? new Dictionary<string, string>())
            {
                if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    request.Content ??= new ByteArrayContent(new byte[0]);
                    request.Content.Headers.Remove("Content-Type");
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", h.Value);
                }
                else if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value))
                    request.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
            }
            client.SendAsync(request).ContinueWith(async task =>
            {
                var reply = new WebReply();
                try
                {
                    var response = task.Result;
                    var location = response.Headers.Location;
                    if ((int)response.StatusCode >= 300 && (int)response.StatusCode < 400 && location != null && redirects > 0)
                    {
                        var next = Route(new Uri(new Uri(target), location).ToString());
                        if (next != null)
                        {
                            var code = (int)response.StatusCode;
                            var keep = code == 307 || code == 308;
                            SendRouted(keep ? method : "GET", next, keep ? body : null, headers, onReply, redirects - 1);
                            return;
                        }
                    }
                    reply.responseCode = (long)response.StatusCode;
                    reply.bytes = await response.Content.ReadAsByteArrayAsync();
                    foreach (var h in response.Headers.Concat(response.Content.Headers)) reply.headers[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                    if (!response.IsSuccessStatusCode) reply.error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e)
                {
                    reply.isNetworkError = true;
                    reply.error = (e.InnerException ?? e).InnerException?.Message ?? (e.InnerException ?? e).Message;
                }
                Engine.Post(() => onReply(reply));
            });
        }
    }

    public class DownloadHandler
    {
        internal WebReply reply;
        public string text => reply?.text;
    }
    public class DownloadHandlerBuffer : DownloadHandler { }
    public class DownloadHandlerTexture : DownloadHandler
    {
    }
    public class UploadHandler { internal byte[] payload; public byte[] data => payload; public string contentType { get; set; } }
    public class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { payload = data; } }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        WebReply reply;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        { this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool isNetworkError => reply?.isNetworkError ?? false;
        public string error => reply?.error;

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            var body = uploadHandler?.data;
            if (uploadHandler?.contentType != null && !headers.ContainsKey("Content-Type")) headers["Content-Type"] = uploadHandler.contentType;
            WebLayer.Send(method, url, body, headers, r =>
            {
                reply = r;
                // A request made with no download handler gets a DownloadHandlerBuffer here,
                // whereas in Unity downloadHandler stays null.
                downloadHandler ??= new DownloadHandlerBuffer();
                downloadHandler.reply = r;
                op.Complete();
            });
            return op;
        }
        public UnityWebRequestAsyncOperation Send() => SendWebRequest();
        /// <summary>
        /// Does nothing, where Unity releases the request's native resources.
        /// </summary>
        public void Dispose() { }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Delete(string uri) => new UnityWebRequest(uri, "DELETE");
        public static UnityWebRequest Put(string uri, byte[] body) => new UnityWebRequest(uri, "PUT", new DownloadHandlerBuffer(), new UploadHandlerRaw(body));
        public static UnityWebRequest Put(string uri, string body) => Put(uri, Encoding.UTF8.GetBytes(body));
    }

    public static class UnityWebRequestTexture
    {
    }
}

namespace UnityEngine
{
    using UnityEngine.Networking;

    /// <summary>Form data as WWW and UnityWebRequest send it: url-encoded, or multipart once a file is added.</summary>
    public class WWWForm
    {
        readonly List<(string name, byte[] data, string file, string mime)> fields = new List<(string, byte[], string, string)>();
        readonly string boundary = "----form" + Guid.NewGuid().ToString("N");
        bool multipart;

        public void AddField(string fieldName, string value) => fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null));
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            multipart = true;
            fields.Add((fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }

        public Dictionary<string, string> headers => new Dictionary<string, string>
        {
            ["Content-Type"] = multipart ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded"
        };

        public byte[] data
        {
            get
            {
                if (!multipart)
                    return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.name) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(f.data)))));
                var bytes = new List<byte>();
                foreach (var f in fields)
                {
                    var head = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\""
                        + (f.file != null ? "; filename=\"" + f.file + "\"\r\nContent-Type: " + f.mime : "") + "\r\n\r\n";
                    bytes.AddRange(Encoding.UTF8.GetBytes(head));
                    bytes.AddRange(f.data);
                    bytes.AddRange(Encoding.UTF8.GetBytes("\r\n"));
                }
                bytes.AddRange(Encoding.UTF8.GetBytes("--" + boundary + "--\r\n"));
                return bytes.ToArray();
            }
        }
    }

    /// <summary>The legacy WWW request: starts at once, done when the reply reached the main thread.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        WebReply reply;

        public WWW(string url) : this(url, null, null, "GET") { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers, "POST") { }
        public WWW(string url, byte[] postData) : this(url, postData, null, "POST") { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, "POST") { }
        WWW(string url, byte[] postData, Dictionary<string, string> headers, string method)
        {
            this.url = url;
            WebLayer.Send(method, url, postData, headers, r => reply = r);
        }

        public string url { get; }
        public bool isDone => reply != null;
        public override bool keepWaiting => !isDone;
        public string error => reply?.error;
        public string text => reply?.text ?? "";
        public byte[] bytes => reply?.bytes ?? new byte[0];
        public Dictionary<string, string> responseHeaders => reply?.headers ?? new Dictionary<string, string>();
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s ?? "");
        public void Dispose() { }
    }
}
