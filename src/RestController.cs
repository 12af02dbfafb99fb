/*
 * Sends the client's HTTP calls to its server and hands each raw reply to a ResponseHandler, which
 * reads the text. GET and POST calls go through UniRx ObservableWWW with one success callback and
 * one error callback. PUT and DELETE calls run as Unity coroutines: each builds a UnityWebRequest,
 * yields until it finishes, then checks isNetworkError. Most calls authenticate either with header
 * sets from URLHelper or with an Authorization header made of ANONYM_TOKEN_PREFIX and the token in
 * PlayerPrefsHelper, so that token has to be stored before those calls are made. Awake publishes
 * the scene's instance through the static Instance property.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UniRx;
using System;
using UnityEngine.Events;

/// <summary>
/// The coroutine requests run on this MonoBehaviour, so disabling or destroying its GameObject
/// stops them before their handlers are reached. The public responseHandler has to be assigned
/// before any reply arrives, because every success path and most error paths call into it.
/// </summary>
public class RestController : MonoBehaviour
{
    // от этого класса будет отвечать за отправку запросов на сервер

    public ResponseHandler responseHandler;

    /// <summary>
    /// Sends only the default headers and no Authorization header. The raw reply text goes to
    /// GetAnonymousTokenResponseOK.
    /// </summary>
    public void GetAnonymousTokenRequest()
    {
        ObservableWWW.Get(URLHelper.GetRegisterAnonymousUserURL(), URLHelper.GetDefaultHeaders()).
            Subscribe(x =>
            {
                responseHandler.GetAnonymousTokenResponseOK(x);

            },
            ex =>
            {
            // The error is not cast here, so an exception of any type ends up in the loading
            // screen's connection check as its message text.
            RestEvents.Instance.OnLoadingScreenCheckInternetConnection(ex.Message);
            });

     }


    // Регистрация пользователя
    // после аутентификации на стороне провайдера,например Gmail
    // мы зарегистрируем на нашем сервере такого пользователя
    public void RegisterByEmailRequest(string email, string password, string username, SocialNetworkType networkType, string userId)
    {
        // The temporary token is read from PlayerPrefs when the call is made. It is sent in the
        // body along with the provider type and the provider's user id.
        string tmpToken = PlayerPrefsHelper.GetTemporaryToken();

        ObservableWWW.Post(URLHelper.GetRegisterByEmailURL(), URLHelper.GetRegisterByEmailBody(email, password, username, networkType, userId, tmpToken), URLHelper.GetDefaultAuthoriazationHeaders()).
            Subscribe(x =>
            {
                responseHandler.RegisterByEmailResponseOK(x);

            },
            ex =>
            {
                // WWWErrorException is the type UniRx raises when an ObservableWWW request fails,
                // and the whole exception goes to this overload of BaseResponseError.
                responseHandler.BaseResponseError((UniRx.WWWErrorException)ex);

            });

    }

    /// <summary>
    /// This overload builds the body from email, password and username only, with no provider data
    /// and no temporary token. The reply goes to the same handler as the overload above.
    /// </summary>
    public void RegisterByEmailRequest(string email, string password, string username)
    {

        ObservableWWW.Post(URLHelper.GetRegisterByEmailURL(), URLHelper.GetRegisterByEmailBody(email, password, username), URLHelper.GetDefaultAuthoriazationHeaders()).
            Subscribe(x =>
            {
                responseHandler.RegisterByEmailResponseOK(x);

            },
            ex =>
            {
                responseHandler.BaseResponseError((UniRx.WWWErrorException)ex);

            });
    }


    // когда зарегистрировались в провайдере, информацию отправим на сервер для входа в игру

    public void LoginRequest(string username, string password)
    {

        // No header dictionary is passed, so the login body goes out without the Authorization
        // header that the other server calls carry.
        ObservableWWW.Post(URLHelper.GetLoginURL(), URLHelper.GetLoginBody(username, password)).
            Subscribe(x =>
            {
                responseHandler.LoginResponse(x);

            },
             ex =>
             {
                 // A failed login is reduced to its exception message and reported at warning
                 // level.
                 responseHandler.BaseResponseError(ex.Message,SFErrorType.warning);

             });
    }


    public void ConfirmEmailRequest(string token)
    {
        // Neither outcome reaches the ResponseHandler: a reply is only logged, and a failure is
        // dumped to the log by PrintExcepion.
        ObservableWWW.Post(URLHelper.GetUserConfirmEmailURL(), URLHelper.GetConfirmEmailBody(token)).
            Subscribe(x =>
            {
                Debug.Log(x);

            },
            ex =>
            {
                PrintExcepion((UniRx.WWWErrorException)ex);
            });
    }


    public void GetUserInfoRequest()
    {
        // Reads the user record from the same URL that UpdateUserInfoCoroutine later writes to
        // with PUT.
        ObservableWWW.Get(URLHelper.GetMyInfoURL(), URLHelper.GetDefaultAuthoriazationHeaders()).
            Subscribe(x =>
            {
                responseHandler.GetUserInfoResponseOk(x);

            },
            ex =>
            {
                PrintExcepion((UniRx.WWWErrorException)ex);
            });
    }

    public void UpdateUserInfoRequest(UserInfoRequest request)
    {
        // StartCoroutine runs the coroutine at once up to its first yield. The JSON body and the
        // stored token are therefore taken when this method is called, not later.
        StartCoroutine(UpdateUserInfoCoroutine(request)); ;
              
    }

    IEnumerator UpdateUserInfoCoroutine(UserInfoRequest request)
    {
        // Newtonsoft serializes the request with its default settings, so fields are named as
        // UserInfoRequest declares them unless attributes on that type say otherwise.
        var stringPostData = JsonConvert.SerializeObject(request);
        Debug.Log("json:  " + stringPostData);

        // UnityWebRequest.Put with a string body encodes it as UTF-8 and attaches a download
        // buffer, which is why downloadHandler.text can be read below. The using block disposes
        // the request when the coroutine leaves it.
        using (UnityWebRequest www = UnityWebRequest.Put(URLHelper.GetMyInfoURL(), stringPostData))
        {
            // The content type is set here because the raw upload handler created by Put does not
            // label the body as JSON.
            www.SetRequestHeader(URLHelper.CONTENT_TYPE_KEY, URLHelper.CONTENT_TYPE_JSON);
            // The stored token follows ANONYM_TOKEN_PREFIX. Every coroutine below builds this
            // header the same way.
            www.SetRequestHeader(URLHelper.AUTHORIZATION_KEY, URLHelper.ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken());

            // The coroutine resumes on a later frame, once the request has completed or failed.
            yield return www.Send();

            // isNetworkError is true only for transport failures, such as no connection. A reply
            // with an HTTP error status still takes the else branch, and its body reaches the
            // success handler, which must judge it. The other coroutines below follow the same
            // pattern.
            if (www.isNetworkError)
            {
                responseHandler.BaseResponseError(www.error,SFErrorType.warning);
            }
            else
            {                
                // The handler receives the raw body text, not a parsed object.
                responseHandler.UpdateUserInfoResponse(www.downloadHandler.text);                
            }

        }
    }


    public void UpdateToSocialNetworksRequest(UpdateSocaialLoginRequest request)
    {
        // As with the other wrappers, the serialized body and token are fixed at call time.
        StartCoroutine(UpdateToSocialNetworksCoroutine(request));

    }

    IEnumerator UpdateToSocialNetworksCoroutine(UpdateSocaialLoginRequest request)
    {
        var stringPostData = JsonConvert.SerializeObject(request);
        Debug.Log("json:  " + stringPostData);

        // Sends the serialized request as a PUT to URLHelper's social-network login URL.
        using (UnityWebRequest www = UnityWebRequest.Put(URLHelper.UpdateLoginToSocialNetworksURL(), stringPostData))
        {
            www.SetRequestHeader(URLHelper.CONTENT_TYPE_KEY, URLHelper.CONTENT_TYPE_JSON);
            www.SetRequestHeader(URLHelper.AUTHORIZATION_KEY, URLHelper.ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken());

            // SendWebRequest is awaited here the same way Send is awaited in the other coroutines.
            yield return www.SendWebRequest();

            if (www.isNetworkError)
            {
                responseHandler.BaseResponseError(www.error, SFErrorType.warning);                
            }
            else
            {
                responseHandler.UpdateSocialLoginResponse(www.downloadHandler.text);

            }

        }
    }


    public void LogoutRequest()
    {
        // The body is a single zero byte, and the reply is only logged. Failures go to
        // PrintExcepion, not to the ResponseHandler.
        ObservableWWW.Post(URLHelper.GetLogoutURL(), new byte[1], URLHelper.GetDefaultAuthoriazationHeaders()).
            Subscribe(x =>
            {
                Debug.Log(x);

            },
            ex =>
            {
                PrintExcepion((UniRx.WWWErrorException)ex);
            });
    }

    public void ResetPasswordRequest(string email)
    {
        ObservableWWW.Post(URLHelper.GetResetPasswordURL(), URLHelper.GetResetPasswordBody(email), URLHelper.GetDefaultAuthoriazationHeaders()).
            Subscribe(x =>
            {
                responseHandler.ResetPasswordResponse(x);

            },
            ex =>
            {
                PrintExcepion((UniRx.WWWErrorException)ex);
            });
    }



    public void UpdateUserLastSeenDataRequest(UpdateUserSeenData request)
    {
        // Fire-and-forget: this method gives the caller no result.
        StartCoroutine(UpdateUserLastSeenDataRequestCoroutine(request));
    }

    IEnumerator UpdateUserLastSeenDataRequestCoroutine(UpdateUserSeenData request)
    {
        var stringPostData = JsonConvert.SerializeObject(request);
        // The JSON is logged before sending, to help trace what the server received.
        Debug.Log(stringPostData);

        using (UnityWebRequest www = UnityWebRequest.Put(URLHelper.UpdateUserSeenInfoURL(), stringPostData))
        {
            www.SetRequestHeader(URLHelper.CONTENT_TYPE_KEY, URLHelper.CONTENT_TYPE_JSON);
            www.SetRequestHeader(URLHelper.AUTHORIZATION_KEY, URLHelper.ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken());

            yield return www.Send();

            if (www.isNetworkError)
            {
                responseHandler.BaseResponseError(www.error, SFErrorType.warning);
            }
            else
            {
                // On success the body is only logged. Nothing in the game is updated from it.
                Debug.Log(www.downloadHandler.text);
            }

        }
    }


    // Получить список категорий кидза
    public void GetCategoriesRequest()
    {
          // Fetches the category list with the default authorization headers. The reply text goes
          // to CategoryListResponseOK.
          ObservableWWW.Get(URLHelper.GetCategoriesURL(), URLHelper.GetDefaultAuthoriazationHeaders()).
            Subscribe(x =>
            {
                responseHandler.CategoryListResponseOK(x);

            },
            ex =>
            {    
                responseHandler.BaseResponseError((UniRx.WWWErrorException)ex);

            });
    }


    public void GetSubCatigoriesRequest(string id)
    {
        // The category id becomes part of the URL.
        ObservableWWW.Get(URLHelper.GetSubCategorieURL(id), URLHelper.GetDefaultAuthoriazationHeaders()).
          Subscribe(x =>
          {
                responseHandler.SubCategoryListResponseOK(x);

          },
          ex =>
          {
              // Failures are reported as a message through RestEvents rather than through the
              // ResponseHandler.
              RestEvents.Instance.SubCategoryListResponseErr(ex.Message);

          });
    }


    public void GetProductPreviewRequest(string id,int paginationOffset, int paginationCount, string kw)
    {
        // URLHelper places the id, the paging offset and count, and the keyword kw into the URL.
        // Every value is chosen by the caller.
        ObservableWWW.Get(URLHelper.GetProductPreviewURL(id, paginationOffset, paginationCount, kw), URLHelper.GetDefaultAuthoriazationHeaders()).
          Subscribe(x =>
          {
                responseHandler.ProductPreviewListResponseOK(x);

          },
          ex =>
          {
              responseHandler.BaseResponseError((UniRx.WWWErrorException)ex);
          });
    }

    #region Shop   

    public void CheckShopNameRequest(string name)
    {
        // The shop name is posted in a body built by URLHelper, and the reply is passed to
        // CheckShopNameResponseOK.
        ObservableWWW.Post(URLHelper.GetCheckShopNameURL(), URLHelper.GetCheckShopNameBody(name)       
            , URLHelper.GetDefaultAuthoriazationHeaders()).
          Subscribe(x =>
          {
                responseHandler.CheckShopNameResponseOK(x);

          },
          ex =>
          {
              responseHandler.BaseResponseError((UniRx.WWWErrorException)ex);

          });
    }


    public void CreateShopRequest(InitialShop shop)
    {
        // This JSON is only written to the log. The body actually posted comes from
        // URLHelper.GetCreateShopBody.
        string jsonShop =  JsonConvert.SerializeObject(shop);
        Debug.Log("body: " + jsonShop);

        UTF8Encoding encoding = new UTF8Encoding();
         ObservableWWW.Post(URLHelper.GetCreateShopURL(), URLHelper.GetCreateShopBody(shop),
             URLHelper.GetDefaultAuthoriazationHeaders()).
       Subscribe(x =>
       {
            responseHandler.CreateShopResponseOK(x);

       },
       ex =>
       {
           // ex.ToString() carries the exception type and stack trace as well as its message, so
           // the warning text is longer than on paths that pass ex.Message.
           responseHandler.BaseResponseError(ex.ToString(), SFErrorType.warning);

        });
    }

    public void GetShopRequest()
    {
        // Loads the shop with the default authorization headers. The reply text goes to
        // GetShopResponseOK.
        ObservableWWW.Get(URLHelper.GetShopURL(),
            URLHelper.GetDefaultAuthoriazationHeaders()).
          Subscribe(x =>
          {
              responseHandler.GetShopResponseOK(x);

          },
          ex =>
          {               
              responseHandler.BaseResponseError((UniRx.WWWErrorException)ex);                

          });
    }

    /// <summary>
    /// The optional callback is carried through the coroutine to UpdateShopResponseOK. The default
    /// null is passed on unchanged.
    /// </summary>
    public void UpdateShopRequest(InitialShop shop, Action<GetShopResponse> onResponseOkAction = null)
    {
        StartCoroutine(UpdateShopRequestCoroutine(shop, onResponseOkAction));
    }


    public void AddOrUpdateShopCategoriesRequest(List<InitialShop.CategoryChooseData> categories)
    {


        // The list is wrapped in a request object, so the serialized body is an object holding the
        // categories, not a bare JSON array.
        AddOrUpdateShopCategoryRequest request = new AddOrUpdateShopCategoryRequest();
        request.categories = categories;

        string result = JsonConvert.SerializeObject(request);
        Debug.Log(result);

        UTF8Encoding encoding = new UTF8Encoding();

          // The JSON is posted as explicit UTF-8 bytes with the header set meant for POST bodies,
          // unlike the calls that use the default authorization headers.
          ObservableWWW.Post(URLHelper.GetAddUpdateShopCategoriesURL(), encoding.GetBytes(result),
            URLHelper.GetDefaultAuthoriazationHeadersPost()).
          Subscribe(x =>
          {
              responseHandler.AddOrUpdateCategoriesResponseOK(x);

          },
          ex =>
          {                 
              responseHandler.BaseResponseError(ex.ToString(),SFErrorType.warning);
          });
    }

    #region CategoryTree

    public void GetShopCategoryTree()
    {
        // Fetches the shop's category tree. The reply text goes to GetCategoryTreeResponseOK.
        ObservableWWW.Get(URLHelper.GetShopCategoryUrl(), URLHelper.GetDefaultAuthoriazationHeaders()).Subscribe(
            x =>
            {
                responseHandler.GetCategoryTreeResponseOK(x);


            },
            ex =>
            {                
                responseHandler.BaseResponseError((UniRx.WWWErrorException)ex);
            }
            );
    }

    /// <summary>
    /// The float is passed as it is. The coroutine formats it into text.
    /// </summary>
    public void UpdateCategoryRequest(int id, float maginalityCoof)
    {
        StartCoroutine(UpdateCategoryRequestCoroutine(id, maginalityCoof));
    }

    /// <summary>
    /// The id selects the category in the same URL that the update uses.
    /// </summary>
    public void DeleteCategoryRequest(int id)
    {
        StartCoroutine(DeleteCategoryRequestCoroutine(id));
    }

    /// <summary>
    /// Follows the same PUT pattern as the user-info update, but forwards the caller's callback to
    /// the handler.
    /// </summary>
    IEnumerator UpdateShopRequestCoroutine(InitialShop shop, Action<GetShopResponse> onResponseOkAction)
    {
        var shopJson = JsonConvert.SerializeObject(shop);
        Debug.Log(shopJson);

        using (UnityWebRequest www = UnityWebRequest.Put(URLHelper.GetUpdateShopURL(), shopJson))
        {
            www.SetRequestHeader(URLHelper.CONTENT_TYPE_KEY, URLHelper.CONTENT_TYPE_JSON);
            www.SetRequestHeader(URLHelper.AUTHORIZATION_KEY, URLHelper.ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken());

            yield return www.Send();

            if (www.isNetworkError)
            {
                responseHandler.BaseResponseError(www.error, SFErrorType.warning);
            }
            else
            {
                responseHandler.UpdateShopResponseOK(www.downloadHandler.text, onResponseOkAction);
            }

        }
    }

    /// <summary>
    /// Sends only the marginality value, wrapped in a CategoryRefreshData object.
    /// </summary>
    IEnumerator UpdateCategoryRequestCoroutine(int id, float maginalityCoof)
    {
        CategoryRefreshData categoryRef = new CategoryRefreshData();
        // InvariantCulture always writes a dot as the decimal separator. For example, 1.25f
        // becomes "1.25" even on a device whose culture would write "1,25".
        categoryRef.MarginalityCoof = maginalityCoof.ToString(System.Globalization.CultureInfo.InvariantCulture);
      
        // One URL builder serves both this update and DeleteCategoryRequestCoroutine. Only the
        // HTTP method differs.
        using (UnityWebRequest www = UnityWebRequest.Put(URLHelper.GetUpdateOrDeleteCategoryUrl(id), JsonConvert.SerializeObject(categoryRef)))
        {          

            // Uses CONTENT_TYPE, not CONTENT_TYPE_JSON. The delete below does the same.
            www.SetRequestHeader(URLHelper.CONTENT_TYPE_KEY, URLHelper.CONTENT_TYPE);
            www.SetRequestHeader(URLHelper.AUTHORIZATION_KEY, URLHelper.ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken());

            // Once the request finishes, the coroutine ends and disposes it. No handler and no log
            // sees the result.
            yield return www.Send();
        }
    }

    IEnumerator DeleteCategoryRequestCoroutine(int id)
    {
        // UnityWebRequest.Delete creates a request with no download handler. One is attached next,
        // so that downloadHandler.text can be read after sending.
        using (UnityWebRequest www = UnityWebRequest.Delete(URLHelper.GetUpdateOrDeleteCategoryUrl(id)))
        {
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader(URLHelper.CONTENT_TYPE_KEY, URLHelper.CONTENT_TYPE);
            www.SetRequestHeader(URLHelper.AUTHORIZATION_KEY, URLHelper.ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken());

            yield return www.Send();

            // Both outcomes are only logged. The ResponseHandler is not told about the deletion.
            if (www.isNetworkError)
            {
                Debug.Log(www.error);
            }
            else
            {
                Debug.Log(www.downloadHandler.text);
            }
        }
    }

    #endregion


    // обновление ID аналитики для магазина
    public void UpdateShopAnalyticsIds(UpdateShopIdsRequest request, Action<bool> onResponseOkAction)
    {
        // The callback is forwarded to the coroutine and called only when the request gets
        // through.
        StartCoroutine(UpdateShopAnalyticsIdsCoroutine(request, onResponseOkAction));

    }

    IEnumerator UpdateShopAnalyticsIdsCoroutine(UpdateShopIdsRequest request, Action<bool> onResponseOkAction)
    {
        var stringPostData = JsonConvert.SerializeObject(request);
        Debug.Log(stringPostData);

        // The serialized ids are sent with PUT to URLHelper's analytics URL.
        using (UnityWebRequest www = UnityWebRequest.Put(URLHelper.GetUpdateShopAnalyticsUrl(), stringPostData))
        {
            www.SetRequestHeader(URLHelper.CONTENT_TYPE_KEY, URLHelper.CONTENT_TYPE_JSON);
            www.SetRequestHeader(URLHelper.AUTHORIZATION_KEY, URLHelper.ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken());

            yield return www.Send();

            if (www.isNetworkError)
            {
                responseHandler.BaseResponseError(www.error, SFErrorType.warning);
            }
            else
            {
                // The callback is only ever called with true, and only here. On a network failure
                // BaseResponseError runs instead, so callers never get false. A null callback is
                // allowed.
                if (onResponseOkAction != null)
                {
                    onResponseOkAction(true);
                }               
            }

        }
    }

    public void ManageProductDisable(ManageProductsRequest request, Action<bool> onResponseOkAction)
    {
        // The request object supplies both the body and the ids for the URL.
        StartCoroutine(ManageProductDisableCoroutine(request,onResponseOkAction));      
    }

        // включить, выключить товар из списка
    IEnumerator ManageProductDisableCoroutine(ManageProductsRequest request, Action<bool> onResponseOkAction )
    {
        var stringPostData = JsonConvert.SerializeObject(request);
        // The user_id and shop_id from the request go into the URL, as well as into the serialized
        // body.
        var productsBaseURL = URLHelper.GetManageProductsDisabledUrl(request.user_id, request.shop_id);

        Debug.Log(stringPostData);
        Debug.Log(productsBaseURL);

        using (UnityWebRequest www = UnityWebRequest.Put(productsBaseURL, stringPostData))
        {
            www.SetRequestHeader(URLHelper.CONTENT_TYPE_KEY, URLHelper.CONTENT_TYPE_JSON);
            www.SetRequestHeader(URLHelper.AUTHORIZATION_KEY, URLHelper.ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken());

            yield return www.SendWebRequest();

            if (www.isNetworkError)
            {
                responseHandler.BaseResponseError(www.error, SFErrorType.warning);
               
            }
            else
            {
                Debug.Log(www.downloadHandler.text);
                // Unlike most coroutines here, this one parses the body as BaseResponse and lets
                // its status decide the outcome. A refusal from the server reaches
                // BaseResponseError instead of the callback.
                BaseResponse result = JsonConvert.DeserializeObject<BaseResponse>(www.downloadHandler.text);

                if (result.IsStatusOk())
                {
                    if (onResponseOkAction != null)
                    {
                        onResponseOkAction(true);
                    }
                }
                else
                {
                    // This overload receives the whole parsed response rather than a message
                    // string.
                    responseHandler.BaseResponseError(result);
                   
                }
            }

        }
    }


    #endregion


    #region Settings


    // запрос справочников
    public void GetRefBookRequest(List<RefBookEnum> refbook)
    {

        // URLHelper builds the POST body from the list of requested reference books.
        ObservableWWW.Post(URLHelper.GetRefBookURL(), URLHelper.GetRefBookBody(refbook), URLHelper.GetDefaultAuthoriazationHeadersPost()).
            Subscribe(x =>
            {
                // The list that was asked for is passed back with the reply text, so the handler
                // gets both.
                responseHandler.GetRefBooksResponseOK(refbook, x);

            },
            ex =>
            {

                PrintExcepion((UniRx.WWWErrorException)ex);
            });

    }

    // запрос справочников Piwik
    public void GetRefBookPiwikRequest()
    {
        // The Piwik books are fetched with GET and the default headers, while the general books
        // use POST.
        ObservableWWW.Get(URLHelper.GetRefBookPiwikURL(), URLHelper.GetDefaultAuthoriazationHeaders()).
            Subscribe(x =>
            {
                responseHandler.GetRefBookPiwikResponseOK(x);

            },
            ex =>
            {

                PrintExcepion((UniRx.WWWErrorException)ex);
            });
    }

    // запрос справочников Settings
    public void GetRefBookSettingsRequest()
    {
        // The settings body comes from URLHelper with no arguments from the caller.
        ObservableWWW.Post(URLHelper.GetRefBookSettingsURL(), URLHelper.GetRefBookSettingsBody()
            , URLHelper.GetDefaultAuthoriazationHeadersPost()).
            Subscribe(x =>
            {
                responseHandler.GetRefBookSettingsResponseOK(x);

            },
            ex =>
            {

                PrintExcepion((UniRx.WWWErrorException)ex);
            });
    }


    public void GetCooldawnSettingsRequest()
    {
        // The reply is only logged, and nothing is handed to the ResponseHandler.
        ObservableWWW.Get(URLHelper.GetCooldawnSettingsURL(), URLHelper.GetDefaultAuthoriazationHeaders()).
         Subscribe(x =>
         {
             Debug.Log(x);

         },
         ex =>
         {
             PrintExcepion((UniRx.WWWErrorException)ex);

         });
    }


    public void GetNofFriendsRequestById(int socialNetworkId, string socialNetworkUserId)
    {
        // The loader is shown before the request starts. This method hides it on neither path.
        ScreenController.Instance.ShowLoader();
        ObservableWWW.Get(URLHelper.GetNOFFriendsURL(socialNetworkId, socialNetworkUserId), URLHelper.GetDefaultAuthoriazationHeaders()).
          Subscribe(x =>
          {
              // The network id is passed along with the reply text.
              responseHandler.GetNofFriendsResponseOK(x, socialNetworkId);

          },
          ex =>
          {
              responseHandler.BaseResponseError((UniRx.WWWErrorException)ex);

          });
    }

    public void GetNofFriendsRequestByToken(int socialNetworkId)
    {
        ScreenController.Instance.ShowLoader();

        // Only the network id is placed in this URL. The user is not named by the caller, as they
        // are in GetNofFriendsRequestById.
        ObservableWWW.Get(URLHelper.GetNOFFriendsByTokenURL(socialNetworkId), URLHelper.GetDefaultAuthoriazationHeaders()).
          Subscribe(x =>
          {
              responseHandler.GetNofFriendsResponseOK(x, socialNetworkId);

          },
          ex =>
          {
              responseHandler.BaseResponseError((UniRx.WWWErrorException)ex);

          });
    }


    public void GetProductShareLinkRequest(ShareUrlType shareUrlType, SocialNetworkType networkType, ProductShareLinkRequest request)
    {
        // The share type and network type travel through the coroutine unchanged to the handler.
        StartCoroutine(GetProductShareLinkCoroutine( shareUrlType, networkType, request));
    }


    IEnumerator GetProductShareLinkCoroutine(ShareUrlType shareUrlType, SocialNetworkType networkType, ProductShareLinkRequest request)
    {
        var stringPostData = JsonConvert.SerializeObject(request);
        Debug.Log(stringPostData);

        // SocialHelper.ConvertLocalType turns the local SocialNetworkType into the integer id that
        // the share URL needs.
        int socialNetworkId = SocialHelper.ConvertLocalType(networkType);

        using (UnityWebRequest www = UnityWebRequest.Put(URLHelper.GetSocialNetworkShareURL(socialNetworkId), stringPostData))
        {
            www.SetRequestHeader(URLHelper.CONTENT_TYPE_KEY, URLHelper.CONTENT_TYPE_JSON);
            www.SetRequestHeader(URLHelper.AUTHORIZATION_KEY, URLHelper.ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken());

            yield return www.Send();

            if (www.isNetworkError)
            {
                responseHandler.BaseResponseError(www.error, SFErrorType.warning);
            }
            else
            {
                Debug.Log(www.downloadHandler.text);
                // Besides the body text, the handler gets back the share type and network type the
                // caller passed.
                responseHandler.GetSocialShareLinkResponseOK(shareUrlType, networkType, www.downloadHandler.text);

            }

        }
    }


    #endregion



    #region GameWorld

    public void GetGameWorldRequest()
    {
         // Loads the game world with the default authorization headers.
         ObservableWWW.Get(URLHelper.GetGameWorldURL(), URLHelper.GetDefaultAuthoriazationHeaders()).
            Subscribe(x =>
            {
                responseHandler.GetGameWorldResponseOk(x);

            },
            ex =>
            {
                // Failures are reported with the full exception text at warning level.
                responseHandler.BaseResponseError(ex.ToString(), SFErrorType.warning);
            });
    }


    public void UpdateMapBuildingRequest(WorldMapBuildingUpdateRequest request, int buildingId)
    {
        // The building id goes into the URL, and the request object becomes the body.
        StartCoroutine(UpdateMapBuildingeCoroutine(request, buildingId));
    }

    IEnumerator UpdateMapBuildingeCoroutine(WorldMapBuildingUpdateRequest request, int buildingId)
    {
        var stringPostData = JsonConvert.SerializeObject(request);
        Debug.Log("buildingId: " + buildingId);
        Debug.Log(stringPostData);

        // URLHelper places the building id in the URL path of this PUT.
        using (UnityWebRequest www = UnityWebRequest.Put(URLHelper.UpdateGameWorldBuildingURL(buildingId), stringPostData))
        {
            www.SetRequestHeader(URLHelper.CONTENT_TYPE_KEY, URLHelper.CONTENT_TYPE_JSON);
            www.SetRequestHeader(URLHelper.AUTHORIZATION_KEY, URLHelper.ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken());

            yield return www.Send();

            if (www.isNetworkError)
            {
                responseHandler.BaseResponseError(www.error, SFErrorType.warning);
            }
            else
            {
                responseHandler.UpdateWorldBuildingResponseOk(www.downloadHandler.text);

            }

        }
    }



    public void GameWorkdTrackAction(string buildingId, string actionCode = "game_internal_visit")
    {
        // A new request object with default field values is serialized. The building and the
        // action travel in the URL instead.
        GameWorldTrackActionRequest request = new GameWorldTrackActionRequest();

        string stringPostData = JsonConvert.SerializeObject(request);
        UTF8Encoding encoding = new UTF8Encoding();

        // If the caller omits actionCode, the default "game_internal_visit" is used.
        var stringURL = URLHelper.GameWorldTrackActionURL(buildingId, actionCode);
        Debug.Log("url: " + stringURL);

        ObservableWWW.Post(stringURL, encoding.GetBytes(stringPostData),
            URLHelper.GetDefaultAuthoriazationHeadersPost()).
          Subscribe(x =>
          {
              // A successful reply is only logged.
              Debug.Log(x);

          },
          ex =>
          {
              responseHandler.BaseResponseError(ex.ToString(), SFErrorType.warning);
          });

    }


    #endregion


// daily bonus 

    public void RedeemDailyBonus()
    {
        // Redemption is done with a GET. The reply text goes to RedeemDailyBonusResponseHandle.
        ObservableWWW.Get(URLHelper.RedeemDailyBonusURL(), URLHelper.GetDefaultAuthoriazationHeaders()).
            Subscribe(x =>
            {
                responseHandler.RedeemDailyBonusResponseHandle(x);
            },
                ex =>
                {
                    PrintExcepion((UniRx.WWWErrorException)ex);
                });
    }

    public void GetDailyBonus()
    {
        // Reads the daily bonus state with the default authorization headers.
        ObservableWWW.Get(URLHelper.GetDailyBonusURL(), URLHelper.GetDefaultAuthoriazationHeaders()).
            Subscribe(x =>
            {
                responseHandler.GetDailyBonusResponseHandle(x);

            },
                ex =>
                {
                    PrintExcepion((UniRx.WWWErrorException)ex);
                });
    }



    public void CheckDomainName(string domainName, bool isForFree)
    {
        // True becomes 1 and false becomes 0. For example, domain "shop" with isForFree true
        // requests GetDomainURL("shop") followed by "?is_for_free=1".
        int freePaid = isForFree ? 1 : 0;
        var stringURL = URLHelper.GetDomainURL(domainName) + "?is_for_free=" + freePaid;
        Debug.Log("url: " + stringURL);

        ObservableWWW.Get(stringURL, URLHelper.GetDefaultAuthoriazationHeaders()).
            Subscribe(x =>
            {
                responseHandler.CheckDomainResponseHandle(x);

            },
            ex =>
            {
                PrintExcepion((UniRx.WWWErrorException)ex);
            });
    }


    public void PurchaseDomainName(PurchaseDomainRequest request, string domainName)
    {
        // Purchasing uses the same domain URL as CheckDomainName, but without the is_for_free
        // query and as a PUT.
        StartCoroutine(PurchaseDomainNameCoroutine(request, domainName));
    }

    IEnumerator PurchaseDomainNameCoroutine(PurchaseDomainRequest request, string domainName)
    {
        var json = JsonConvert.SerializeObject(request);
        Debug.Log("reuqest: " + json);

        // The domain name selects the URL, and the serialized request is the body.
        using (UnityWebRequest www = UnityWebRequest.Put(URLHelper.GetDomainURL(domainName), json))
        {
            www.SetRequestHeader(URLHelper.CONTENT_TYPE_KEY, URLHelper.CONTENT_TYPE_JSON);
            www.SetRequestHeader(URLHelper.AUTHORIZATION_KEY, URLHelper.ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken());

            yield return www.Send();

            if (www.isNetworkError)
            {
                responseHandler.BaseResponseError(www.error, SFErrorType.warning);
            }
            else
            {
                responseHandler.PurchaseDomainResponseHandle(www.downloadHandler.text);
            }
        }
    }


    //get academy videos by social
    public void GetAcademyVideosBySocial()
    {
        // Fetches the academy videos grouped by social network.
        ObservableWWW.Get(URLHelper.GetAcademyVideoBySocialNetworksURL(), URLHelper.GetDefaultAuthoriazationHeaders()).
        Subscribe(x =>
        {
            responseHandler.AcademyGetSocialNetworkVideosResponseHandle(x);
        },
        ex =>
        {
            PrintExcepion((UniRx.WWWErrorException)ex);
        });
    }

    public void GetAcademyVideos(int socialNetworkId, string socialNetworkType)
    {
        // Both the numeric id and the type string are placed in the URL. Only the id is passed on
        // to the handler.
        ObservableWWW.Get(URLHelper.GetAcademyVideosURL(socialNetworkId, socialNetworkType), URLHelper.GetDefaultAuthoriazationHeaders()).
        Subscribe(x =>
        {
            responseHandler.AcademyGetVideosResponseHandle(x,socialNetworkId);
        },
        ex =>
        {
            PrintExcepion((UniRx.WWWErrorException)ex);
        });
    }

    public void GetAcademyVideo(int socialNetworkId,int videoId)
    {
        // The network id and the video id together select one video.
        ObservableWWW.Get(URLHelper.GetAcademyVideoURL(socialNetworkId,videoId), URLHelper.GetDefaultAuthoriazationHeaders()).
        Subscribe(x =>
        {
            responseHandler.AcademyGetVideoResponseHandle(x);
        },
        ex =>
        {
            PrintExcepion((UniRx.WWWErrorException)ex);
        });
    }

    public void AcademyWatchVideo(int videoId)
    {
        // Marks a video as watched by posting a single zero byte. The video id is passed back with
        // the reply.
        ObservableWWW.Post(URLHelper.GetAcademyWatchVideoURL(videoId), new byte[1], URLHelper.GetDefaultAuthoriazationHeaders()).
        Subscribe(x =>
        {
            responseHandler.AcademyWatchVideoResponseHandle(x,videoId);
        },
        ex =>
        {
            PrintExcepion((UniRx.WWWErrorException)ex);
        });
    }


    public void GetSalesAmountRequest()
    {
        // This call and the next two are plain authorized GETs, each sending its reply text to its
        // own handler.
        ObservableWWW.Get(URLHelper.GetAnalyticSalesAmountURL(), URLHelper.GetDefaultAuthoriazationHeaders()).
        Subscribe(x =>
        {
            responseHandler.GetAnaliticSalesAmountResponseOK(x);
        },
        ex =>
        {
            PrintExcepion((UniRx.WWWErrorException)ex);
        });
    }

    public void GetBalanceWithdrawRequest()
    {
        ObservableWWW.Get(URLHelper.GetBalanceWithdrawURL(), URLHelper.GetDefaultAuthoriazationHeaders()).
        Subscribe(x =>
        {
            responseHandler.GetBalanceWithdrawResponseOK(x);
        },
        ex =>
        {
            PrintExcepion((UniRx.WWWErrorException)ex);
        });
    }

    public void GetSalesAndWithdrawHistoryRequest()
    {
        ObservableWWW.Get(URLHelper.GetSalseAndWithdrawHistoryURL(), URLHelper.GetDefaultAuthoriazationHeaders()).
        Subscribe(x =>
        {
            responseHandler.GetSalesAndWithdrawHistoryResponseOK(x);
        },
        ex =>
        {
            PrintExcepion((UniRx.WWWErrorException)ex);
        });
    }

    public void UpdateInsertTransactionRequest(UpdateInsertTransactioRequest request)
    {
        // The request object is serialized and sent by the coroutine below.
        StartCoroutine(UpdateInsertTransactionCoroutine(request));
    }

    IEnumerator UpdateInsertTransactionCoroutine(UpdateInsertTransactioRequest request)
    {
        var stringPostData = JsonConvert.SerializeObject(request);
        Debug.Log(stringPostData);

        // Sends the transaction with PUT. The handler runs first, and the body is logged after it.
        using (UnityWebRequest www = UnityWebRequest.Put(URLHelper.UpdateSalseAndWithdrawURL(), stringPostData))
        {
            www.SetRequestHeader(URLHelper.CONTENT_TYPE_KEY, URLHelper.CONTENT_TYPE_JSON);
            www.SetRequestHeader(URLHelper.AUTHORIZATION_KEY, URLHelper.ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken());

            yield return www.Send();

            if (www.isNetworkError)
            {
                responseHandler.BaseResponseError(www.error, SFErrorType.warning);
            }
            else
            {
                responseHandler.UpdateInsertTransactionResponseOK(www.downloadHandler.text);
                Debug.Log(www.downloadHandler.text);
            }

        }
    }

    public void UpdateInsertPaymentMethodRequest(UpdatePaymentOptionRequest request)
    {
        // Payment methods follow the same PUT pattern as transactions.
        StartCoroutine(UpdateInsertPaymentMethodCoroutine(request));
    }

    IEnumerator UpdateInsertPaymentMethodCoroutine(UpdatePaymentOptionRequest request)
    {
        var stringPostData = JsonConvert.SerializeObject(request);
        Debug.Log(stringPostData);

        using (UnityWebRequest www = UnityWebRequest.Put(URLHelper.UpdatePaymentMethodURL(), stringPostData))
        {
            www.SetRequestHeader(URLHelper.CONTENT_TYPE_KEY, URLHelper.CONTENT_TYPE_JSON);
            www.SetRequestHeader(URLHelper.AUTHORIZATION_KEY, URLHelper.ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken());

            yield return www.Send();

            if (www.isNetworkError)
            {
                responseHandler.BaseResponseError(www.error, SFErrorType.warning);
            }
            else
            {
                responseHandler.UpdateInsertPaymentMethodResponseOK(www.downloadHandler.text);
                Debug.Log(www.downloadHandler.text);
            }

        }
    }


    public void GetSystemUpdatesNews()
    {
        // Null headers mean no Authorization header is sent, so this call does not depend on a
        // stored token.
        ObservableWWW.Get(URLHelper.GetSystemUpdatesNewsURL(), null).
            Subscribe(x =>
            {
                responseHandler.SystemUpdateNewsResponse(x);

            },
                ex =>
                {
                    // Errors are reported as a message through RestEvents.
                    RestEvents.Instance.SystemUpdateNewsErrorResponse(ex.Message);

        });
    }

    #region Inbox messages

    public void GetInboxPlayerMessagesRequest(int offset, int count)
    {
        // The offset and count that the caller chooses are placed in the URL to page through
        // messages.
        ObservableWWW.Get(URLHelper.GetInboxPlayerURL(offset, count), URLHelper.GetDefaultAuthoriazationHeaders()).
        Subscribe(x =>
        {
            responseHandler.GetInboxMessagesResponseOK(x);
        },
        ex =>
        {
            PrintExcepion((UniRx.WWWErrorException)ex);
        });
    }

    public void GetInboxPlayerMessageDetailRequest(string id)
    {
        // The message id is placed in the URL. The reply goes to the detail handler.
        ObservableWWW.Get(URLHelper.GetInboxMessageDetailURL(id), URLHelper.GetDefaultAuthoriazationHeaders()).
        Subscribe(x =>
        {
            responseHandler.GetInboxMessageDetailResponseOK(x);
        },
        ex =>
        {
            PrintExcepion((UniRx.WWWErrorException)ex);
        });
    }

    public void CreateMessageRequest(CreateMessageRequest request)
    {
        // New messages are created with a PUT in the coroutine below.
        StartCoroutine(CreateMessageCoroutine(request));
    }

    IEnumerator CreateMessageCoroutine(CreateMessageRequest request)
    {
        var stringPostData = JsonConvert.SerializeObject(request);
        Debug.Log(stringPostData);

        // The serialized message is sent with PUT to URLHelper's create-message URL.
        using (UnityWebRequest www = UnityWebRequest.Put(URLHelper.CreateMessageURL(), stringPostData))
        {
            www.SetRequestHeader(URLHelper.CONTENT_TYPE_KEY, URLHelper.CONTENT_TYPE_JSON);
            www.SetRequestHeader(URLHelper.AUTHORIZATION_KEY, URLHelper.ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken());
            yield return www.Send();

            if (www.isNetworkError)
            {
                responseHandler.BaseResponseError(www.error, SFErrorType.warning);
            }
            else
            {
                responseHandler.CreateMessageResponseOK(www.downloadHandler.text);
            }

        }
    }

    #endregion


    #region StarsMall

    /// <summary>
    /// Returns ObservableWWW's observable without subscribing. The request is sent only when the
    /// caller subscribes, and each new subscription sends it again. This GET uses the header set
    /// meant for POST.
    /// </summary>
    public IObservable<string> GetSMProductsRequest()
    {
        return ObservableWWW.Get(URLHelper.GetSMProductsURL(), URLHelper.GetDefaultAuthoriazationHeadersPost());
    }
    public IObservable<string> SMBuyProductsRequest(SMBuyProductRequest request)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        var stringPostData = JsonConvert.SerializeObject(request);
        // The body is serialized and encoded before the observable is built, so changes to request
        // after this call do not change what is sent.
        return ObservableWWW.Post(URLHelper.SMBuyProductsURL(), encoding.GetBytes(stringPostData), URLHelper.GetDefaultAuthoriazationHeadersPost());
    }



    #endregion




    #region Contacts

    public void GetContactsFromServerById(string type, int socialNetworkId)
    {
        // The type and network id go into the URL. The network id is passed back with the reply.
        ObservableWWW.Get(URLHelper.GetContactsURL(type, socialNetworkId), URLHelper.GetDefaultAuthoriazationHeaders()).
            Subscribe(
                x =>
                {
                    responseHandler.GetContactsFromServerResponseOK(x, socialNetworkId);
                },
                ex =>
                {
                    PrintExcepion((UniRx.WWWErrorException)ex);
                });
    }

    public void DeleteContact(int shopId, int socialNetworkId, string fullName, DeleteContactRequest request)
    {
        // The shop id, network id and full name become the URL. The request object becomes the
        // body.
        StartCoroutine(DeleteContactCoroutine(shopId, socialNetworkId, fullName, request));
    }

    IEnumerator DeleteContactCoroutine(int shopId, int socialNetworkId, string fullName, DeleteContactRequest request)
    {
        var stringPostData = JsonConvert.SerializeObject(request);
        Debug.Log("request: " + stringPostData);

        // The DELETE URL is built from the shop id, the network id and the full name.
        using (UnityWebRequest www = UnityWebRequest.Delete(URLHelper.DeleteContactURL(shopId, socialNetworkId, fullName)))
        {
            // UnityWebRequest.Delete attaches no upload or download handler. A raw handler is
            // added to carry the JSON body, and a buffer is added so the reply text can be read.
            byte[] bodyRaw = new UTF8Encoding().GetBytes(stringPostData);

            www.uploadHandler = new UploadHandlerRaw(bodyRaw);
            www.downloadHandler = new DownloadHandlerBuffer();

            www.SetRequestHeader(URLHelper.CONTENT_TYPE_KEY, URLHelper.CONTENT_TYPE_JSON);
            www.SetRequestHeader(URLHelper.AUTHORIZATION_KEY, URLHelper.ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken());

            yield return www.SendWebRequest();

            if (www.isNetworkError)
            {
                // A network failure here is only logged. The ResponseHandler is not told.
                Debug.Log(www.error);
            }
            else
            {
                Debug.Log(www.downloadHandler.text);

                // The request's is_deleted value picks the handler: 1 goes to
                // DeleteContactResponse, and any other value, for example 0, goes to
                // RestoreContactResponse. The same call therefore serves both delete and restore.
                if (request.is_deleted == 1)
                {
                    responseHandler.DeleteContactResponse(www.downloadHandler.text);
                }

                else
                {
                    responseHandler.RestoreContactResponse(www.downloadHandler.text);
                }
            }
        }
    }

    public void SaveContactsOnServerRequest(int socialNetworkId, List<GetContactsResponse.Contact> contacts)
    {
        // The contacts are wrapped in a request object before serializing, so the body is an
        // object rather than a bare array.
        SaveContactsFromDeviceRequest request = new SaveContactsFromDeviceRequest();
        request.contacts = contacts;

        string jsonString = JsonConvert.SerializeObject(request);
        UTF8Encoding encoding = new UTF8Encoding();

        ObservableWWW.Post(URLHelper.SaveContactsFromDeviceBy(socialNetworkId), encoding.GetBytes(jsonString),
             URLHelper.GetDefaultAuthoriazationHeadersPost()).
            
       Subscribe(x =>
       {
            responseHandler.SaveContactsOnServerResponseOK(x);

       },
       ex =>
       {
            responseHandler.BaseResponseError(ex.ToString(), SFErrorType.warning);

        });
    }

    public void GetContactsGmail(string accessToken)
    {
        // Uses the access token the caller passes, instead of the stored token, in headers built
        // for this contacts URL.
        ObservableWWW.Get(URLHelper.GET_GMAIL_CONTACTS, URLHelper.GetGmailYahooAuthorizationHeaders(accessToken)).
            Subscribe(x =>
            {
                responseHandler.GetGmailContactsResponseOK(x);
            },
            ex =>
            {
                PrintExcepion((UniRx.WWWErrorException)ex);
            });
    }

    #endregion





    #region NewsLetter

    //5. Get templates of emails / sms
    public void GetTemplatesEmailsSmsRequest(string buildingType)
    {
        // The building type selects which templates the URL asks for.
        ObservableWWW.Get(URLHelper.GetTemplatesOfEmailsSms(buildingType), URLHelper.GetDefaultAuthoriazationHeaders()).
          Subscribe(x =>
          {
              responseHandler.GetTemplatesEmailsSmsResponseOK(x);
          },
          ex =>
          {
              PrintExcepion((UniRx.WWWErrorException)ex);
          });
    }


    //6. Get template of emails / sms by Id
    public void GetTemplatesOfEmailsById(string buildingType, int id)
    {
        // A single template is handled by the same handler as the template list.
        ObservableWWW.Get(URLHelper.GetTemplateEmailsSmsById(buildingType, id), URLHelper.GetDefaultAuthoriazationHeaders()).
            Subscribe(x =>
            {
                responseHandler.GetTemplatesEmailsSmsResponseOK(x);
            },
            ex =>
            {
                PrintExcepion((UniRx.WWWErrorException)ex);
            });
    }

    // 7. Get list of campaigns

    public void GetListOfCampaigns(string campaignType)
    {
        // The campaign type goes into the URL.
        ObservableWWW.Get(URLHelper.GetListOfCampaignsURL(campaignType), URLHelper.GetDefaultAuthoriazationHeaders()).
           Subscribe(x =>
           {
               responseHandler.GetListOfCampaignsResponseOK(x);
           },
           ex =>
           {
               PrintExcepion((UniRx.WWWErrorException)ex);
           });
    }

    // 9. Create new campaign
    public void CreateNewCampaignEmailSms(NewCampaignEmailSmsRequest request, string campaignType)
    {
        // The campaign type chooses the URL, and the request becomes the body.
        StartCoroutine(CreateNewCampaignEmailSmsCoroutine(request, campaignType));
    }

    IEnumerator CreateNewCampaignEmailSmsCoroutine(NewCampaignEmailSmsRequest request, string campaignType)
    {
        // Unlike the other coroutines, this one does not log the body before sending.
        var stringPostData = JsonConvert.SerializeObject(request);
        using (UnityWebRequest www = UnityWebRequest.Put(URLHelper.CreateNewCampaignEmailSmsURL(campaignType), stringPostData))
        {
            www.SetRequestHeader(URLHelper.CONTENT_TYPE_KEY, URLHelper.CONTENT_TYPE_JSON);
            www.SetRequestHeader(URLHelper.AUTHORIZATION_KEY, URLHelper.ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken());

            yield return www.Send();

            if (www.isNetworkError)
            {
                responseHandler.BaseResponseError(www.error, SFErrorType.warning);
            }
            else
            {
                responseHandler.CreateNewCampaignEmailSmsResponseOK(www.downloadHandler.text);
                // print is MonoBehaviour's shortcut for Debug.Log.
                print(www.downloadHandler.text);
            }
        }
    }

    // 11.2   Update campaign – Add recipients
    public void UpdateCampaignEmailsSmsAddRecipients(UpdateCampaignAddRecipientsRequest request)
    {
        // Only utmCampaign and the recipients are sent. The recipients are first turned into a
        // JSON string, which URLHelper then places into the form body.
        var utmCampaign = request.utmCampaign;
        var recipientsArr = JsonConvert.SerializeObject(request.recipients);

        // UserData.Instance.NewsletterSmsBuildingType is read when this is called, so it has to be
        // set before any campaign update. The two update calls below read it too.
        ObservableWWW.Post(URLHelper.UpdateCampaignEmailsSmsURL(UserData.Instance.NewsletterSmsBuildingType),
            URLHelper.UpdateCampaignAddRecipientsBody(utmCampaign, recipientsArr),
            URLHelper.GetDefaultAuthoriazationHeaders()).
          Subscribe(x =>
          {
              responseHandler.UpdateCampaignEmailsSmsResponseOK(x);

          },
          ex =>
          {
              responseHandler.BaseResponseError((UniRx.WWWErrorException)ex);
          });
    }

    // 11.5   Update campaign – Add products
    public void UpdateCampaignEmailAddProducts(UpdateCampaignAddProductsRequest request)
    {
        var utmCampaign = request.utmCampaign;
        // The products go through JsonConvert first and reach the body builder as JSON text.
        var productsArr = JsonConvert.SerializeObject(request.products);

        ObservableWWW.Post(URLHelper.UpdateCampaignEmailsSmsURL(UserData.Instance.NewsletterSmsBuildingType), URLHelper.UpdateCampaignAddProductsBody(utmCampaign, productsArr),
            URLHelper.GetDefaultAuthoriazationHeaders()).
          Subscribe(x =>
          {
              responseHandler.UpdateCampaignEmailAddProductsResponseOK(x);

          },
          ex =>
          {
              responseHandler.BaseResponseError((UniRx.WWWErrorException)ex);
          });
    }

    // 11.7   Update campaign – Put into Queue
    public void UpdateCampaignPutIntoQueue(UpdateCampaignPutIntoQueueRequest request)
    {
        var utmCampaign = request.utmCampaign;
        // The status also goes through JsonConvert, so the body builder receives its JSON text,
        // not its raw value.
        var status = JsonConvert.SerializeObject(request.status);

        ObservableWWW.Post(URLHelper.UpdateCampaignEmailsSmsURL(UserData.Instance.NewsletterSmsBuildingType), URLHelper.UpdateCampaignPutIntoQueueBody(utmCampaign, status),
            URLHelper.GetDefaultAuthoriazationHeaders()).
          Subscribe(x =>
          {
              responseHandler.UpdateCampaignPutIntoQueueResponseOK(x);

          },
          ex =>
          {
              responseHandler.BaseResponseError((UniRx.WWWErrorException)ex);
          });
    }

    #endregion


    public void GetUserProfileInfoChangeRequest(SetUserParameters request)
    {
        // Despite the Get prefix, this sends the changed profile parameters as a PUT.
        StartCoroutine(GetUserProfileInfoChangeRequestCoroutine(request));
    }

    IEnumerator GetUserProfileInfoChangeRequestCoroutine(SetUserParameters request)
    {
        var stringPostData = JsonConvert.SerializeObject(request);
        Debug.Log(stringPostData);

        using (UnityWebRequest www = UnityWebRequest.Put(URLHelper.GetUserProfileUrl(), stringPostData))
        {
            www.SetRequestHeader(URLHelper.CONTENT_TYPE_KEY, URLHelper.CONTENT_TYPE_JSON);
            www.SetRequestHeader(URLHelper.AUTHORIZATION_KEY, URLHelper.ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken());

            yield return www.Send();

            if (www.isNetworkError)
            {
                responseHandler.BaseResponseError(www.error, SFErrorType.warning);
            }
            else
            {
                Debug.Log(www.downloadHandler.text);
                // The reply is logged first, then passed to GetUserProfileResponseOk.
                responseHandler.GetUserProfileResponseOk(www.downloadHandler.text);

            }

        }
    }





    #region Error

    /// <summary>
    /// Writes the failure to the log for the calls that do not report errors to the user. It logs
    /// the raw error message, then the status code only when a response exists, then each response
    /// header as key:value.
    /// </summary>
    public void PrintExcepion(WWWErrorException ex)
    {

        Debug.Log(ex.RawErrorMessage);
        if (ex.HasResponse)
        {
            Debug.Log(ex.StatusCode);
        }

        foreach (var pair in ex.ResponseHeaders)
        {
            Debug.Log(pair.Key + ":" + pair.Value);
        }
    }

    #endregion


    /// <summary>
    /// Returns null until Awake has run. If several instances exist, the last one to wake is the
    /// one returned.
    /// </summary>
    public static RestController Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Sets the static reference. Code that reads Instance in Start or later finds this object once
    /// it has awakened.
    /// </summary>
    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Returns the same object as the public responseHandler field.
    /// </summary>
    public ResponseHandler GetResponseHandler()
    {
        return this.responseHandler;
    }

    /// <summary>
    /// The static backing field is written only in Awake.
    /// </summary>
    private static RestController _instance;

    
}
