// Stand-in for UniWebView (the in-app web view; its enums and payload class are the game's files
// in src). It loads pages through the engine's web layer (other hosts reach the GameServer
// stand-in's pages) and raises OnPageStarted / OnPageFinished / OnPageErrorReceived on the main
// thread, a frame later, as the native view does. Like a browser it follows a page's
// <meta http-equiv="refresh" content="0; url=..."> to the next address, which is how the sign-in
// stand-in pages hand back their OAuth redirect (the redirect address is what the game reads in
// OnPageFinished). Nothing is drawn; there is no user to press Done, so OnShouldClose is not raised.
using System;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Networking;

public class UniWebView : MonoBehaviour
{
    public delegate void PageStartedDelegate(UniWebView webView, string url);
    public delegate void PageFinishedDelegate(UniWebView webView, int statusCode, string url);
    public delegate void PageErrorReceivedDelegate(UniWebView webView, int errorCode, string errorMessage);
    public delegate bool ShouldCloseDelegate(UniWebView webView);

    public event PageStartedDelegate OnPageStarted;
    public event PageFinishedDelegate OnPageFinished;
    public event PageErrorReceivedDelegate OnPageErrorReceived;
    public event ShouldCloseDelegate OnShouldClose;

    static readonly Regex MetaRefresh = new Regex(
        "<meta[^>]*http-equiv\\s*=\\s*[\"']?refresh[\"']?[^>]*content\\s*=\\s*[\"']\\s*\\d*\\s*;\\s*url\\s*=\\s*([^\"']+)[\"']",
        RegexOptions.IgnoreCase);

    string page = "";
    int navigation;

    public Rect Frame { get; set; }
    public RectTransform ReferenceRectTransform { get; set; }
    /// <summary>The address of the page loaded last.</summary>
    public string Url { get; private set; }
    public bool Shown { get; private set; }

    public void SetUseWideViewPort(bool flag) { }
    public void SetShowSpinnerWhileLoading(bool flag) { }
    public bool Show() { Shown = true; return true; }

    public void Load(string url, bool skipEncoding = false, string readAccessURL = null) => Navigate(url);

    public void LoadHTMLString(string htmlString, string baseUrl, bool skipEncoding = false)
    {
        var id = ++navigation;
        Engine.Post(() =>
        {
            if (!this || id != navigation) return;
            Url = baseUrl;
            page = htmlString ?? "";
            OnPageStarted?.Invoke(this, baseUrl);
            OnPageFinished?.Invoke(this, 200, baseUrl);
            FollowRefresh(id);
        });
    }

    /// <summary>The loaded page's HTML, handed over a frame later as the native view's script answer is.</summary>
    public void GetHTMLContent(Action<string> handler)
    {
        var html = page;
        Engine.Post(() => handler?.Invoke(html));
    }

    /// <summary>The web layer holds no cookies of the web view's own, so there is nothing to clear.</summary>
    public static void ClearCookies() { }

    void Navigate(string url)
    {
        var id = ++navigation;
        Engine.Post(() =>
        {
            if (!this || id != navigation) return;
            Url = url;
            OnPageStarted?.Invoke(this, url);
            WebLayer.Send("GET", url, null, null, reply =>
            {
                if (!this || id != navigation) return;
                if (reply.isNetworkError)
                {
                    OnPageErrorReceived?.Invoke(this, -1, reply.error);
                    return;
                }
                page = reply.text;
                OnPageFinished?.Invoke(this, (int)reply.responseCode, url);
                FollowRefresh(id);
            });
        });
    }

    void FollowRefresh(int id)
    {
        if (id != navigation) return; // a handler already loaded something else
        var match = MetaRefresh.Match(page);
        if (!match.Success) return;
        var target = WebUtility.HtmlDecode(match.Groups[1].Value.Trim());
        if (!Uri.TryCreate(target, UriKind.Absolute, out _) && Uri.TryCreate(Url, UriKind.Absolute, out var current)
            && Uri.TryCreate(current, target, out var resolved)) target = resolved.AbsoluteUri;
        Navigate(target);
    }
}
