/*
 * Runs the startup loading screen. It shows a ticking percentage and makes sure an access token
 * exists. It then fetches categories, reference books, settings/terms and service messages in
 * parallel, loads asset bundles, and opens the welcome or map screen. With a stored token it
 * fetches at once; otherwise it requests an anonymous token, and the response event continues the
 * flow. Request or bundle failures go to a connection check that shows a toast when online or a
 * popup when offline.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;
using Newtonsoft.Json;

public class LoadingScreen : BaseScreen
{
    public Text progressText;

    int respCount;
    string loadingStr;

    /// <summary>
    /// Holds the counter subscription, which is disposed at 100 or when the connection is lost.
    /// </summary>
    IDisposable progressDisposable;
    public override void OnStartScreen(Bundle bundle)
    {
        base.OnStartScreen(bundle);

        loadingStr = I2.Loc.ScriptLocalization.loader_loading;

        StartDownload();

        Input.multiTouchEnabled = false;
        
        // The handlers are attached before the anonymous token request below is sent, so the
        // response event already has a listener.
        RestEvents.Instance.anonymousTokenResponseAction += OnGetAnonymousTokenResponse;
        // OnDisable removes both subscriptions, so re-entering the screen does not add duplicate
        // handlers.
        RestEvents.Instance.onLoadingScreenCheckInternetConnectionAction += CheckInternetConnectionBeforeThrowException;

        if (!string.IsNullOrEmpty(PlayerPrefsHelper.GetToken()))
        {
            Debug.Log("token: stored");
            GetRegistrationData();

        }
        else
        {
            RestController.Instance.GetAnonymousTokenRequest();
        }

    }

    void OnDisable()
    {
        RestEvents.Instance.anonymousTokenResponseAction -= OnGetAnonymousTokenResponse;
        RestEvents.Instance.onLoadingScreenCheckInternetConnectionAction -= CheckInternetConnectionBeforeThrowException;
    }


    public void OnGetAnonymousTokenResponse(AnonymousTokenResponse response)
    {
        // The saved token lets a later start skip the anonymous request and go straight to the
        // data fetch.
        PlayerPrefsHelper.SaveToken(response.data.user.access_token);
        PlayerPrefsHelper.SaveUserId(response.data.user.user_id);
        Debug.Log("anonym token: received");
        GetRegistrationData();

    }

    void GetRegistrationData()
    {
        var refBooks = new List<RefBookEnum>();
        refBooks.Add (RefBookEnum.clipart);
        refBooks.Add (RefBookEnum.themes_wp);
       

        // WhenAll emits once with the results in argument order: [0] categories, [1] ref books,
        // [2] settings (parsed as terms) and [3] service messages. If any request fails, the error
        // callback runs instead. The service messages request posts a one-byte body.
        var greeting = Observable.WhenAll(
            ObservableWWW.Get(URLHelper.GetCategoriesURL(), URLHelper.GetDefaultAuthoriazationHeaders()),
            ObservableWWW.Post(URLHelper.GetRefBookURL(), URLHelper.GetRefBookBody(refBooks), URLHelper.GetDefaultAuthoriazationHeadersPost()),
            ObservableWWW.Post(URLHelper.GetRefBookSettingsURL(), URLHelper.GetRefBookSettingsBody(), URLHelper.GetDefaultAuthoriazationHeadersPost()),
            ObservableWWW.Post(URLHelper.GetServiceMessages(), new byte[1], URLHelper.GetDefaultHeaders())

        ); 



        greeting.ObserveOnMainThread().Subscribe(xs => {
            Debug.Log(xs[0]);
            Debug.Log(xs[1]);
            Debug.Log(xs[2]);
            Debug.Log(xs[3]);

            // When the response handler reports an error, none of the results are stored and the
            // flow stops here.
            if (!RestController.Instance.GetResponseHandler().HasError(xs)){
                OnGetCategoryListResponse(JsonConvert.DeserializeObject<CategoryListResponse>(xs[0]));
                OnRefBookResponse(JsonConvert.DeserializeObject<BaseRefBookResponse>(xs[1]));
                OnGetTermsResponse(JsonConvert.DeserializeObject<TermsConditionsResponse>(xs[2]));
                OnErrorMessagesResposne(xs[3]);

                // Bundle loading is the last step: success leads to the next screen, and failure
                // leads to the connection check.
                Action<bool> onAssetBundlesLoaded = (isLoaded) =>
                {
                    if (isLoaded){
                        ShowWelcomeScreen();
                    }else{
                        CheckInternetConnectionBeforeThrowException(I2.Loc.ScriptLocalization.popup_connection_is_lost);
                    }
                };
                LoadingAssetBundleController.Instance.InitAssetBundles(onAssetBundlesLoaded);
            }

        }, ex => {
            CheckInternetConnectionBeforeThrowException(ex.Message);

        });





    }


    public void OnGetCategoryListResponse(CategoryListResponse categoryListResponse)
    {
        // The raw categories value is turned back into JSON with ToString and parsed into a
        // string-keyed dictionary, which is stored in values.
        var dict = JsonConvert.DeserializeObject<Dictionary<string, CategoryListResponse.Category>>(categoryListResponse.data.categories.ToString());
        categoryListResponse.data.values = dict;

        ScreenController.Instance.HideLoader();

       

        UserData.Instance.categoriesServerList = categoryListResponse;
    }

    public void OnGetTermsResponse(TermsConditionsResponse termsConditionsResponse)
    {
        UserData.Instance.termsAndConditions = termsConditionsResponse;
    }





    public void StartDownload()
    {
       
        // Value n arrives about (n+1)×100 ms after subscribing, so "100%" shows after roughly 10.1
        // s, when the counter is disposed.
        var obs = Observable.Interval(TimeSpan.FromMilliseconds(100));
        progressDisposable = obs.Subscribe(x => {
            updateProgress(x);

        });



    }

    private void updateProgress(long progress)
    {
       
        if (progressText != null)
        {
            progressText.text = loadingStr + " " + progress + "%";
            if (progress == 100)
            {

                progressDisposable.Dispose();

            }
        }

           
        
    }

    void UniRxStartLoading()
    {
        var obs = Observable.Timer(TimeSpan.FromMilliseconds(100)).AsUnitObservable();

        obs.Subscribe(x => {
            Debug.Log(x);
        });

    }

    /// <summary>
    /// Freezes the counter at its current value.
    /// </summary>
    public void StopProgressBar()
    {
        progressDisposable.Dispose();
    }




    public void ShowWelcomeScreen()
    {

        // Without a saved email the player sees the welcome screen; otherwise they go straight to
        // the map.
        if (String.IsNullOrEmpty(PlayerPrefsHelper.GetEmail()))
        {
            ScreenController.Instance.ShowScreen("WelcomeScreen");
            

        }
        else
        {
            
            ScreenController.Instance.ShowScreen("MapScreen");
        }
       
    }

    public void OnRefBookResponse(BaseRefBookResponse refBookResponse)
    {
        UserData.Instance.refBookClipart = refBookResponse.data.refbooks.clipart;
        UserData.Instance.refBookThemesWP = refBookResponse.data.refbooks.themes_wp;

    }

    public void OnErrorMessagesResposne(string errMessagesResponse)
    {
        var resp = JsonConvert.DeserializeObject<BaseResponse>(errMessagesResponse);
        // Only an OK response overwrites the saved messages, so a bad response keeps the earlier
        // copy.
        if(resp.IsStatusOk()){
            PlayerPrefsHelper.SaveErrorMessages(errMessagesResponse);
        }
    }

    /// <summary>
    /// The loader is hidden either way. If the network is reachable, the failure is treated as a
    /// server problem and a 2 s error toast appears. Otherwise the counter stops and the
    /// connection-lost popup opens.
    /// </summary>
    void CheckInternetConnectionBeforeThrowException(string exceptionMessage)
    {
        InternetConnectionChecker.Instance.CheckInternetConnection((hasConnection) =>
        {
            ScreenController.Instance.HideLoader();

            if (hasConnection) {
                ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.newtwork_unavalable_or_server_is_down, SFErrorType.error, 2);
            }else{
                InternetConnectionLost();
            } 

        });
    }

    void InternetConnectionLost()
    {
        StopProgressBar();
        ScreenController.Instance.ShowPopup("LoadingScreenConnectionLostPopup");
    }

}
