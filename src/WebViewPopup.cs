/*
 * Hosts an in-app web view for social sign-in and posting. OnStartPopup reads sound, url and
 * network-type options from the bundle, and InitWebView creates a UniWebView object that loads the
 * url. When a network type was given, each finished page goes to HandleSocialMediaResult. It
 * matches the page url against that network's redirect prefixes, takes tokens or codes from the
 * url or the page HTML, saves them through PlayerPrefsHelper with an expiry, starts a count
 * request and closes the popup. The hasFacebookCount and isTokenRerurned flags, reset on each
 * start, stop a token from being handled twice when several page loads match.
 */
using UnityEngine;
using Newtonsoft.Json;
using I2.Loc;
using System;
using UnityEngine.UI;
using UniRx;

public class WebViewPopup : BasePopup
{
    /// <summary>
    /// Base redirect address; FacebookLoginRedirected and the yahoo case build the prefixes they
    /// look for from it.
    /// </summary>
    public static string REDIRECT_ULR = "http://api.backend.example";
    public static string REDIRECT_ULR_S = "https://api.backend.example";
    public static string LINKED_IN_REDIRECT = "http://api.backend.example/users/linkedin_auth_cb";
    public static string LINKED_IN_REDIRECT_S = "https://api.backend.example/users/linkedin_auth_cb";

    public RectTransform webViewRect;
    /// <summary>
    /// A new view is created by each InitWebView call; OnClosePopup and Destroy remove the
    /// component.
    /// </summary>
    private UniWebView webView;
    private SocialNetworkType networkType;
    /// <summary>
    /// Set only when the start bundle names a network; while it is false, finished pages are logged
    /// but never parsed.
    /// </summary>
    private bool hasSocialNetwork = false;
    /// <summary>
    /// Set once the linkedin token or the facebook user id has been handled; those paths and the
    /// facebook_page_park path check it, and OnStartPopup clears it.
    /// </summary>
    private bool hasFacebookCount = false;
    /// <summary>
    /// Callback given to GetHTMLContent in the linkedin case; OnHtmlLoaded is added just before
    /// that call and removes itself once it has taken a token.
    /// </summary>
    public Action<string> htmlPageAction;

    private static WebViewPopup _instance;
    public static WebViewPopup Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Handles HTML read from a linkedin callback page; for any other network type it only logs the
    /// HTML.
    /// </summary>
    public void OnHtmlLoaded(string html)
    {
        Debug.Log("html: " + html);
        if (networkType == SocialNetworkType.linkedin)
        {
            // Only a page containing both the data and access_token markers is parsed; any other
            // page is ignored and the handler stays subscribed.
            if (html.Contains("data") && html.Contains("access_token"))
            {
                if (!hasFacebookCount)
                {
                    // Backslashes are removed first, so escaped quotes in the HTML become plain
                    // quotes that the search strings below can match.
                    html = html.Replace("\\", string.Empty);
                    Debug.Log("html2: " + html);
                    hasFacebookCount = true;
                    Debug.Log("Contains access_token");
                    var startSequence = "\"access_token\":\"";
                    // The token is the text between the opening marker and the first quote
                    // followed by three closing braces, e.g. "access_token":"abc"}}} gives abc.
                    var start = html.IndexOf(startSequence) + startSequence.Length;
                    var end = html.IndexOf("\"}}}");

                    var token = html.Substring(start, end - start);
                    Debug.Log("access_token received");
                    PlayerPrefsHelper.SaveLinkedInAccessToken(token);
                    // The save time is stored with a lifetime value of 21600 for this network; the
                    // vk and ok cases use 86400 and 1800.
                    PlayerPrefsHelper.SaveExpirationTokenTime(SocialNetworkType.linkedin, DateFormatHelper.GetCurrentTimeInSeconds(), 21600);
                    RestController.Instance.GetNofFriendsRequestByToken(6);
                    OnClosePopup();
                    // Removing the handler after success keeps later reuse of htmlPageAction from
                    // running it again.
                    htmlPageAction -= OnHtmlLoaded;
                }
            }
        }

    }
    public override void OnStartPopup(Bundle bundle)
    {
        isInnerPopup = true;
        SetInOutZoomAnimationAvailability(false);
        base.OnStartPopup(bundle);
        // Both guard flags are cleared so each opening of the popup can accept one new token.
        hasFacebookCount = false;
        isTokenRerurned = false;
        // Fallback url, used when the bundle gives none, including when the bundle is null.
        var urlToLoad = "https://www.google.com.ua";
        // Cookies are cleared before loading, so each sign-in starts without a stored web session.
        UniWebView.ClearCookies();
        // With a null bundle, hasSocialNetwork and networkType keep the values from the previous
        // opening.
        if (bundle != null)
        {
            if (bundle.IsContainKey("web_view_sound_bundle_key"))
            {
                var isEnable = bundle.GetValueBool("web_view_sound_bundle_key");
                // The bundle's sound flag sets the master volume while the popup is open;
                // OnHidePopup turns it back on.
                GenericSingletonClass<AudioManager>.Instance.SetMasterVolume(isEnable);
            }
            if (bundle.IsContainKey("web_url_bundle_key"))
            {
                urlToLoad = bundle.GetValueStr("web_url_bundle_key");
            }
            if(bundle.IsContainKey("web_social_medial_type_bundle_key"))
            {
                // The type arrives as an object and is cast back to SocialNetworkType; when the
                // key is absent, networkType keeps its old value but hasSocialNetwork goes false,
                // so that value is not used.
                networkType = ((SocialNetworkType)bundle.GetValueObject("web_social_medial_type_bundle_key"));
                hasSocialNetwork = true;
            }
            else
            {
                hasSocialNetwork = false;
            }
        }
        InitWebView(urlToLoad);
    }

    public override void OnHidePopup()
    {
        base.OnHidePopup();
        GenericSingletonClass<AudioManager>.Instance.SetMasterVolume(true);
    }

    public void InitWebView(string strUrl)
    {
        // Each call creates a new game object named UniWebView and attaches a fresh view to it;
        // OnClosePopup and Destroy remove only the component.
        GameObject webViewGameObject = new GameObject("UniWebView");
        Debug.Log("strUrl: " + strUrl);

        webView = webViewGameObject.AddComponent<UniWebView>();
        // subscribed is cleared for the new view, so the check below attaches the finished-page
        // handler to this view.
        subscribed = false;
       
        webView.SetUseWideViewPort(true);
        // The frame starts at full screen, and ReferenceRectTransform then makes the view follow
        // webViewRect.
        webView.Frame = new Rect(0, 0, Screen.width, Screen.height);
        webView.SetShowSpinnerWhileLoading(true);
        webView.ReferenceRectTransform = webViewRect;


        webView.OnPageStarted += delegate (UniWebView webView, string url)
        {
            Debug.Log(" OnPageStartedurl: " + url);
        };

        webView.OnPageErrorReceived += delegate (UniWebView webView, int errorCode, string errorMessage)
        {
            Debug.Log("errorCode: " + errorCode);
            Debug.Log("errorMessage: " + errorMessage);
        };

        // On Android a close request also closes the popup; returning true lets the view close on
        // every platform.
        webView.OnShouldClose += delegate(UniWebView view)
        {
            if(Application.platform == RuntimePlatform.Android)
            {
                OnClosePopup();
            }
            return true;
        };

        webView.Load(strUrl);
        webView.Show();
        if (!subscribed)
        {
            webView.OnPageFinished += delegate (UniWebView view, int statusCode, string url)
            {
                Debug.Log("OnPageFinishedurl: " + url);
                Debug.Log("statusCode: " + statusCode);


                // Without a network type, finished pages are only logged.
                if (hasSocialNetwork)
                {
                    HandleSocialMediaResult(url, statusCode);
                }
            };
            subscribed = true;
        }
    }

    private bool subscribed = false;
    private bool isTokenRerurned = false;

    /// <summary>
    /// Runs for every finished page, so each case must ignore intermediate pages and act only when
    /// the url matches its network's redirect; only the instagram case reads statusCode.
    /// </summary>
    public void HandleSocialMediaResult(string redirect, int statusCode)
    {
        switch (networkType)
        {
            case SocialNetworkType.facebook:
                 FacebookLoginRedirected(redirect, networkType);
                break;
            case SocialNetworkType.flickr:
                Debug.Log("Flickr: " + redirect);
                // Only a callback url that also carries the verifier key is forwarded to
                // MapEvents, after which the popup closes.
                if(redirect.StartsWith(SocialConnectionHandler.FlickrOauthCallback))
                {
                    if (redirect.Contains(SocialConnectionHandler.FlickrOauthVerifierKey))
                    {
                        MapEvents.Instance.OnFlickrVerifierUrlRedirected(redirect);
                        OnClosePopup();
                    }
                }
                break;
            case SocialNetworkType.twitter:
                // Accepts the flickr callback prefix or a second fixed handler prefix, and in both
                // cases still requires the flickr verifier key before passing the url to
                // SocialController.
                if (redirect.StartsWith(SocialConnectionHandler.FlickrOauthCallback) || redirect.StartsWith("https://YOUR_FIREBASE_PROJECT_ID.firebaseapp.com/__/auth/handler"))
                {
                    if (redirect.Contains(SocialConnectionHandler.FlickrOauthVerifierKey))
                    {
                        SocialController.Instance.OnTwitterVerifierUrlRedirected(redirect);
                        Debug.Log("OnClosePopup twitter");
                        OnClosePopup();
                    }
                }
                break;
            case SocialNetworkType.instagram:
                // A 403 status closes the popup with a warning toast. Otherwise the HTML of a page
                // under the backend users path is read, and the popup closes and the count request
                // starts only if that HTML contains nof_followers.
                if (statusCode == 403)
                {
                    ScreenController.Instance.toast.ShowToast("Error code 403", SFErrorType.warning, 2f);
                    OnClosePopup();
                }
                else if (redirect.StartsWith("http://api.backend.example/users"))
                {
                    Debug.Log("INSTAGRAM!");
                    webView.GetHTMLContent(delegate (string content)
                    {
                        if (content.Contains("nof_followers"))
                        {
                            OnClosePopup();
                            RestController.Instance.GetNofFriendsRequestByToken(5);
                        }
                        Debug.Log("content: " + content);
                    });
                }
                    break;
            case SocialNetworkType.vk:
                Debug.Log("REIRECTED: " + redirect);
                if (redirect.StartsWith("https://api.vk.com/blank.html#access_token="))
                {
                    // The url is split on & and each part is searched for its key, e.g.
                    // prefix#access_token=T&expires_in=X&user_id=42: Substring from each key drops
                    // the url prefix, and Replace leaves T and 42. A missing key leaves an empty
                    // string, which is still saved.
                    var parts = redirect.Split('&');
                    string userId = string.Empty;
                    string access_token = string.Empty;
                    foreach (var dataPart in parts)
                    {
                        if(dataPart.Contains("access_token="))
                        {
                            access_token = dataPart.Substring(dataPart.IndexOf("access_token="));
                        }
                        if(dataPart.Contains("user_id="))
                        {
                            userId = dataPart.Substring(dataPart.IndexOf("user_id="));
                        }
                    }

                    access_token = access_token.Replace("access_token=", string.Empty);
                    userId = userId.Replace("user_id=", string.Empty);

                    PlayerPrefsHelper.SaveVKAccessToken(access_token);
                    PlayerPrefsHelper.SaveVKUserId(userId);
                    Debug.Log("access_toekn received");
                    PlayerPrefsHelper.SaveExpirationTokenTime(SocialNetworkType.vk, DateFormatHelper.GetCurrentTimeInSeconds(), 86400);
                    RestController.Instance.GetNofFriendsRequestById(4, userId);
                    OnClosePopup();
                }
                break;
            case SocialNetworkType.linkedin:
                // A callback url containing code has the code taken out and logged, and the page
                // HTML is then read through htmlPageAction into OnHtmlLoaded; the break leaves the
                // switch so the error check below is skipped.
                if (redirect.StartsWith(LINKED_IN_REDIRECT_S) || redirect.StartsWith(LINKED_IN_REDIRECT))
                {
                    if (redirect.Contains("code"))
                    {
                        var parts = redirect.Split('&');
                        string code = string.Empty;
                        foreach (var dataPart in parts)
                        {
                            if (dataPart.Contains("code="))
                            {
                                code = dataPart.Substring(dataPart.IndexOf("code="));
                            }
                        }

                        code = code.Replace("code=", string.Empty);
                        Debug.Log("code: " + code);
                        htmlPageAction += OnHtmlLoaded;
                        webView.GetHTMLContent(htmlPageAction);
                        break;
                    }
                }
                // An http callback url that contains error closes the popup without a token.
                if (redirect.StartsWith(LINKED_IN_REDIRECT))
                {
                    if (redirect.Contains("error"))
                    {
                        OnClosePopup();
                    }
                }
                break;
            case SocialNetworkType.swarm:
                Debug.Log("swarm: " + redirect);
                // The whole redirect carrying the code goes to MapEvents for parsing, then the
                // popup closes.
                if (redirect.StartsWith("http://www.example.com/?code="))
                {
                        MapEvents.Instance.OnSwarmCodeVerifierUrlRedirected(redirect);
                        OnClosePopup();

                }
                break;
            case SocialNetworkType.odnoklasnuku:
                Debug.Log("odnoklasnuku: " + redirect);
                // Both http and https callbacks are accepted, e.g.
                // prefix?access_token=A&session_secret_key=S: the first part yields A, the second
                // yields S, and the check inside the loop then saves both, starts the request and
                // closes the popup.
                if (redirect.StartsWith("http://api.backend.example/users/ok_auth_cb2?access_token=")
                    || redirect.StartsWith("https://api.backend.example/users/ok_auth_cb2?access_token="))
                {
                    var parts = redirect.Split('&');
                    string access_token = string.Empty;
                    string session_secret_key = string.Empty;
                    string access_tokenKey = ("access_token=");
                    string session_secret_keyKey = ("session_secret_key=");

                    foreach (var dataPart in parts)
                    {
                        if (dataPart.Contains(access_tokenKey))
                        {
                            access_token = dataPart.Substring(dataPart.IndexOf(access_tokenKey));
                            access_token = access_token.Replace(access_tokenKey, string.Empty);
                        }
                        if (dataPart.Contains(session_secret_keyKey))
                        {
                            session_secret_key = dataPart.Substring(dataPart.IndexOf(session_secret_keyKey));
                            session_secret_key = session_secret_key.Replace(session_secret_keyKey, string.Empty);
                        }

                        // isTokenRerurned stops this block from running again for later parts or
                        // later page loads after the pair has been handled once.
                        if(!session_secret_key.Equals(string.Empty) && !access_token.Equals(string.Empty) && !isTokenRerurned)
                        {
                            isTokenRerurned = true;
                            Debug.Log("access_token received");
                            Debug.Log("session_secret_key received");
                            PlayerPrefsHelper.SaveOKAccessToken(access_token);
                            PlayerPrefsHelper.SaveOKSession(session_secret_key);
                            PlayerPrefsHelper.SaveExpirationTokenTime(SocialNetworkType.odnoklasnuku, DateFormatHelper.GetCurrentTimeInSeconds(), 1800);
                            RestController.Instance.GetNofFriendsRequestByToken(10);
                            OnClosePopup();
                        }
                    }
                }
                else if (redirect.StartsWith("https://connect.ok.ru/dk?cmd=WidgetMediatopicPost&st.cmd=WidgetMediatopicPost&st.signature="))
                {
                    webView.GetHTMLContent(delegate (string content)
                    {
                        Debug.Log("content1 " + content);
                        if (content.Contains("error_code"))
                        {
                            ScreenController.Instance.toast.ShowToast("Cancaled!", SFErrorType.warning, 2f);
                            OnClosePopup();
                        }
                        else
                        {
                            MapEvents.Instance.OnSocialLinkPosted(SocialNetworkType.odnoklasnuku);
                            OnClosePopup();
                        }
                    });
                }
                    break;
            case SocialNetworkType.facebook_page_park:
                FacebookLoginRedirected(redirect, networkType);
                break;
            case SocialNetworkType.yahoo:
                    // A code redirect shows the loader and passes the full url to SocialController
                    // before closing; any url containing /?error= just closes.
                    if (redirect.StartsWith(REDIRECT_ULR + "/?code="))
                    {
                        ScreenController.Instance.ShowLoader();
                        SocialController.Instance.OnYahooAuthorized(redirect);
                        OnClosePopup();
                    }
                    else if (redirect.Contains("/?error="))
                    {
                        OnClosePopup();
                    }
                break;
        }
    }

    private void FacebookLoginRedirected(string redirect, SocialNetworkType networkType)
    {
        // Every ? is removed first, so the key matches with or without a ? before the # in the
        // redirect. The token is the text up to the first &, e.g.
        // REDIRECT_ULR/#access_token=XYZ&expires_in=5 gives XYZ.
        redirect = redirect.Replace("?", string.Empty);
        string key = REDIRECT_ULR + "/#access_token=";
        if (redirect.Contains(key))
        {
            string data = redirect.Replace(key, string.Empty);
            string access_token = data.Substring(0, data.IndexOf('&'));
            Debug.Log("access_token received");
            PlayerPrefsHelper.SaveFacebookAccessToken(access_token);

            string url = "https://graph.facebook.com/me?access_token=" + access_token;
            // The token is sent to the graph me endpoint; the response goes to
            // HandleFacebookAccess with the network type captured here, and errors are only
            // logged.
            ObservableWWW.Get(url).Subscribe(x => {
                HandleFacebookAccess(x, networkType, access_token);
            }, ex => {
                Debug.Log(ex);
            });
        }
    }

    private void HandleFacebookAccess(string response, SocialNetworkType networkType, string access_token)
    {
        // The facebook type uses the returned user id to request a count; facebook_page_park uses
        // it to request the user's pages list.
        if (networkType == SocialNetworkType.facebook)
        {
            GetFollowersCountRequest(response);
        }
        else if (networkType == SocialNetworkType.facebook_page_park)
        {
            Debug.Log("response: " + response);
            FacebookRawResult rawResultData = JsonConvert.DeserializeObject<FacebookRawResult>(response);
            if (rawResultData.id != null && !hasFacebookCount)
            {
                string url = "https://graph.facebook.com/" + rawResultData.id + "/accounts?access_token=" + access_token;
                ObservableWWW.Get(url).Subscribe(x =>
                {
                    GetFacebookUserPages(x);
                }, ex => {
                    Debug.Log(ex);
                });
            }
        }
    }

    private void GetFacebookUserPages(string response)
    {
        Debug.Log("response received");

        FacebookPageListResponse pageListResponse = JsonConvert.DeserializeObject<FacebookPageListResponse>(response);
        // The popup closes before the result is examined, and the raw response string, not the
        // parsed list, is passed on to the page chooser popup; an empty or missing list gives a
        // warning toast instead.
        OnClosePopup();
        if (pageListResponse != null && pageListResponse.data != null && pageListResponse.data.Count > 0)
        {
            Bundle bundle = new Bundle();
            bundle.AddKey("facebook_pages_bundle_key", response);
            ScreenController.Instance.ShowPopupOnMapOver("FacebookChoosePagePopup", bundle);
        }
        else
        {
            ScreenController.Instance.toast.ShowToast(ScriptLocalization.social_building_popup_facebook_pages_not_exists_tx,
                         SFErrorType.warning, 2f);
        }
    }

    private void GetFollowersCountRequest(string response)
    {
        Debug.Log("response: " + response);
        FacebookRawResult rawResultData = JsonConvert.DeserializeObject<FacebookRawResult>(response);
        // The id is handled at most once per popup start, and a response without an id leaves the
        // popup open.
        if (rawResultData.id != null && !hasFacebookCount)
        {
            hasFacebookCount = true;
            PlayerPrefsHelper.SaveFacebookUserId(rawResultData.id);
            RestController.Instance.GetNofFriendsRequestById(1, rawResultData.id);
            Debug.Log("rawResultData.id : ");
            OnClosePopup();
        }
    }

    public void GetLinkedInFollowers(string x)
    {
        Debug.Log("resp linked in: " + x);
    }


    public void OnClosePopup()
    {
        Debug.Log("OnClosePopup webview");
        // Only the UniWebView component is destroyed. The current popup is then hidden, unless it
        // is CityMapSettingsPopup or its (Clone) instance, which stays open.
        Destroy(webView);
        string currentPopupName = ScreenController.Instance.GetCurrentPopupName();
        Debug.Log("ScreenController.Instance.GetCurrentPopupName(): " + currentPopupName);
        if (!string.IsNullOrEmpty(currentPopupName) && (currentPopupName.Equals("CityMapSettingsPopup")
            || currentPopupName.Equals("CityMapSettingsPopup(Clone)")))
        {
        }
        else
        {
            ScreenController.Instance.HideCurrentPopup();
        }
    }

    public void Destroy()
    {
        // Removes the web view component without hiding any popup.
        Destroy(webView);
    }
}
