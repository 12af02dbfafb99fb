// Stand-in for the Facebook SDK for Unity (Facebook.Unity): a sign-in service that signs in one
// local test user. Logging in asks the sign-in stand-in for a token:
//   GET https://graph.facebook.com/__signin?permissions=a,b        (log in)
//   GET https://graph.facebook.com/__signin?access_token=T          (refresh T)
// answered {"access_token", "user_id", "permissions": [...]?, "expires_in": seconds?}; the engine
// routes that host to the GameServer stand-in. The session is kept on the device (a file under
// persistentDataPath) as the SDK keeps it. FB.API sends a real Graph request through the web layer
// to https://graph.facebook.com/<query> with the token. App events are only logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }
    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IAccessTokenRefreshResult : IResult { AccessToken AccessToken { get; } }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }

    class Result : ILoginResult, IAccessTokenRefreshResult, IGraphResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
        /// <summary>
        /// Cancelled is always false in this stub, unlike the Facebook SDK, where a login the user
        /// backs out of gives a result with Cancelled set to true.
        /// </summary>
        public bool Cancelled => false;
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public AccessToken AccessToken { get; set; }
        public Texture2D Texture { get; set; }

        public static Result From(WebReply reply)
        {
            var r = new Result { RawResult = reply.text };
            if (reply.error != null) r.Error = string.IsNullOrEmpty(reply.text) ? reply.error : reply.text;
            try
            {
                if (JToken.Parse(reply.text) is JObject o) r.ResultDictionary = o.ToObject<Dictionary<string, object>>();
            }
            catch (JsonException) { }
            if (reply.error == null && IsImage(reply))
            {
                r.Texture = new Texture2D(2, 2);
                r.Texture.LoadImage(reply.bytes);
            }
            return r;
        }

        static bool IsImage(WebReply reply) =>
            reply.headers.TryGetValue("CONTENT-TYPE", out var type) ? type.StartsWith("image/")
            : reply.bytes.Length > 3 && (reply.bytes[1] == 'P' && reply.bytes[2] == 'N' || reply.bytes[0] == 0xFF && reply.bytes[1] == 0xD8);
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; }
        public string UserId { get; }
        public DateTime ExpirationTime { get; }
        public IEnumerable<string> Permissions { get; }
        public DateTime? LastRefresh { get; }

        public AccessToken(string tokenString, string userId, DateTime expirationTime, IEnumerable<string> permissions, DateTime? lastRefresh)
        {
            TokenString = tokenString; UserId = userId; ExpirationTime = expirationTime;
            Permissions = permissions.ToList(); LastRefresh = lastRefresh;
        }

        /// <summary>As the SDK prints it: without the token string.</summary>
        public override string ToString() =>
            "AccessToken(ExpirationTime: " + ExpirationTime.ToString("u") + ", Permissions: " + string.Join(",", Permissions)
            + ", UserId: " + UserId + ", LastRefresh: " + (LastRefresh?.ToString("u") ?? "null") + ")";
    }

    public static class FB
    {
        const string Graph = "https://graph.facebook.com/";
        static string SessionFile => Path.Combine(Application.persistentDataPath, "facebook-session.json");

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.ExpirationTime > DateTime.UtcNow;

        /// <summary>Loads the saved session and calls onInitComplete on the next frame, as the SDK completes asynchronously.</summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            // onHideUnity and authResponse are ignored here, while the SDK calls onHideUnity when
            // its own dialogs cover or uncover the game.
            Engine.Post(() =>
            {
                IsInitialized = true;
                AccessToken.CurrentAccessToken = LoadSession();
                onInitComplete?.Invoke();
            });
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
            => LogIn(permissions, callback);

        /// <summary>
        /// Publish permissions take the same sign-in request as read permissions here, while the
        /// SDK keeps them to a login of their own.
        /// </summary>
        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
            => LogIn(permissions, callback);

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            if (File.Exists(SessionFile)) File.Delete(SessionFile);
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            RequireInit();
            var url = Graph + query.TrimStart('/');
            if (IsLoggedIn && !url.Contains("access_token="))
                url += (url.Contains("?") ? "&" : "?") + "access_token=" + Uri.EscapeDataString(AccessToken.CurrentAccessToken.TokenString);
            byte[] body = null;
            var headers = new Dictionary<string, string>();
            if (method != HttpMethod.GET && formData != null)
            {
                body = Encoding.UTF8.GetBytes(string.Join("&", formData.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? ""))));
                headers["Content-Type"] = "application/x-www-form-urlencoded";
            }
            WebLayer.Send(method.ToString(), url, body, headers, reply => callback?.Invoke(Result.From(reply)));
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
            => Debug.Log("[facebook app event] " + logEvent + (valueToSum != null ? " " + valueToSum : "")
                         + (parameters != null ? " " + JsonConvert.SerializeObject(parameters) : ""));

        public static class Mobile
        {
            /// <summary>Asks the sign-in stand-in to renew the current token; a refused token ends the session.</summary>
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
            {
                RequireInit();
                var current = AccessToken.CurrentAccessToken;
                if (current == null)
                {
                    Engine.Post(() => callback?.Invoke(new Result { Error = "No active access token available" }));
                    return;
                }
                SignIn("access_token=" + Uri.EscapeDataString(current.TokenString), current.Permissions, (result, refused) =>
                {
                    if (refused) LogOut();
                    callback?.Invoke(result);
                });
            }
        }

        static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            RequireInit();
            // Asking for more permissions keeps those already granted, and public_profile is
            // granted with every login, as Facebook does.
            var wanted = new[] { "public_profile" }.Union(AccessToken.CurrentAccessToken?.Permissions ?? new string[0]).Union(permissions ?? new string[0]).ToList();
            SignIn("permissions=" + Uri.EscapeDataString(string.Join(",", wanted)), wanted, (result, refused) => callback?.Invoke(result));
        }

        static void SignIn(string query, IEnumerable<string> permissions, Action<Result, bool> done)
        {
            WebLayer.Send("GET", Graph + "__signin?" + query, null, null, reply =>
            {
                var result = Result.From(reply);
                if (result.Error == null)
                {
                    try
                    {
                        var o = JObject.Parse(reply.text);
                        var granted = o["permissions"] is JArray list ? list.Select(p => (string)p) : permissions;
                        var expiresIn = (double?)o["expires_in"] ?? 60 * 24 * 3600;
                        var token = new AccessToken((string)o["access_token"], (string)o["user_id"], DateTime.UtcNow.AddSeconds(expiresIn), granted, DateTime.UtcNow);
                        if (string.IsNullOrEmpty(token.TokenString)) throw new JsonException("no access_token");
                        AccessToken.CurrentAccessToken = token;
                        result.AccessToken = token;
                        SaveSession(token);
                    }
                    catch (JsonException e) { result.Error = "Unreadable sign-in reply: " + e.Message; }
                }
                done(result, reply.responseCode >= 400 && reply.responseCode < 500);
            });
        }

        static void RequireInit()
        {
            if (!IsInitialized) throw new NullReferenceException("Facebook object is not yet loaded.  Did you call FB.Init()?");
        }

        static void SaveSession(AccessToken t)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SessionFile));
            File.WriteAllText(SessionFile, JsonConvert.SerializeObject(new
            {
                access_token = t.TokenString, user_id = t.UserId, expires = t.ExpirationTime, permissions = t.Permissions, last_refresh = t.LastRefresh,
            }));
        }

        static AccessToken LoadSession()
        {
            try
            {
                if (!File.Exists(SessionFile)) return null;
                var o = JObject.Parse(File.ReadAllText(SessionFile));
                return new AccessToken((string)o["access_token"], (string)o["user_id"], (DateTime)o["expires"],
                    o["permissions"].Select(p => (string)p), (DateTime?)o["last_refresh"]);
            }
            catch (Exception e) when (e is JsonException || e is IOException || e is NullReferenceException) { return null; }
        }
    }
}
