// Stand-in for UniRx's ObservableWWW and WWWErrorException: each request is sent through the
// engine's web layer when subscribed (one request per subscription, as UniRx's cold observables do)
// and its reply comes back on the main thread. A reply with an error goes to OnError as a
// WWWErrorException; otherwise the body is emitted once and the observable completes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reactive.Disposables;
using UnityEngine;
using UnityEngine.Networking;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    public static class ObservableWWW
    {
        public static IObservable<string> Get(string url, Dictionary<string, string> headers = null, IProgress<float> progress = null)
            => Request("GET", url, null, headers, r => r.text);

        public static IObservable<string> Post(string url, byte[] postData, IProgress<float> progress = null)
            => Request("POST", url, postData, null, r => r.text);

        public static IObservable<string> Post(string url, byte[] postData, Dictionary<string, string> headers, IProgress<float> progress = null)
            => Request("POST", url, postData, headers, r => r.text);

        /// <summary>The form's own headers, overridden by the given ones (as UniRx merges them).</summary>
        public static IObservable<string> Post(string url, WWWForm content, Dictionary<string, string> headers, IProgress<float> progress = null)
        {
            var merged = new Dictionary<string, string>(content.headers);
            foreach (var h in headers ?? new Dictionary<string, string>()) merged[h.Key] = h.Value;
            return Request("POST", url, content.data, merged, r => r.text);
        }

        /// <summary>The finished WWW object (its texture, bytes, headers), as UniRx's GetWWW gives it.</summary>
        public static IObservable<WWW> GetWWW(string url)
            => Rx.Create<WWW>(observer =>
            {
                var www = new WWW(url);
                var done = false;
                void Check()
                {
                    if (done || !www.isDone) return;
                    done = true;
                    Engine.OnFrame -= Check;
                    try
                    {
                        if (!string.IsNullOrEmpty(www.error)) observer.OnError(new WWWErrorException(www.error, www.text, www.responseHeaders));
                        else { observer.OnNext(www); observer.OnCompleted(); }
                    }
                    catch (Exception e) { Debug.LogException(e); } // the other frame listeners still run
                }
                Engine.OnFrame += Check;
                return Disposable.Create(() => { done = true; Engine.OnFrame -= Check; });
            });

        static IObservable<T> Request<T>(string method, string url, byte[] body, Dictionary<string, string> headers, Func<WebReply, T> result)
            => Rx.Create<T>(observer =>
            {
                var cancelled = false;
                var sent = new Dictionary<string, string>(headers ?? new Dictionary<string, string>());
                // Unity's WWW sends posted bytes as a form unless told otherwise.
                if (body != null && !sent.Keys.Any(k => k.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)))
                    sent["Content-Type"] = "application/x-www-form-urlencoded";
                WebLayer.Send(method, url, body, sent, reply =>
                {
                    if (cancelled) return;
                    if (reply.error != null) observer.OnError(new WWWErrorException(reply.error, reply.text, reply.headers));
                    else { observer.OnNext(result(reply)); observer.OnCompleted(); }
                });
                return Disposable.Create(() => cancelled = true);
            });
    }

    /// <summary>
    /// A failed request: RawErrorMessage is the status line or network failure, Text the reply's
    /// body. Message stays the default exception message, as in UniRx.
    /// </summary>
    public class WWWErrorException : Exception
    {
        public string RawErrorMessage { get; private set; }
        public bool HasResponse { get; private set; }
        public string Text { get; private set; }
        public HttpStatusCode StatusCode { get; private set; }
        public Dictionary<string, string> ResponseHeaders { get; private set; }

        public WWWErrorException(string rawErrorMessage, string text, Dictionary<string, string> responseHeaders)
        {
            RawErrorMessage = rawErrorMessage;
            Text = text;
            ResponseHeaders = responseHeaders ?? new Dictionary<string, string>();
            var first = (rawErrorMessage ?? "").Split(' ', ':')[0];
            if (int.TryParse(first, out var code))
            {
                HasResponse = true;
                StatusCode = (HttpStatusCode)code;
            }
        }

        public override string ToString() => string.IsNullOrEmpty(Text) ? RawErrorMessage : RawErrorMessage + " " + Text;
    }
}
