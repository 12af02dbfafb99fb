/*
 * Turns raw server replies into typed response objects and routes them onward. Each handler
 * deserializes a JSON string with Json.NET, except one that parses XML news items. It then checks
 * IsStatusOk and, on success, raises the matching RestEvents event, sometimes after reshaping
 * JSON-object fields into typed dictionaries or lists. Failed statuses mostly go to
 * BaseResponseError(BaseResponse), which either resets stored preferences for error code 2001 or
 * resolves a localized message and severity and shows a toast through the string overload. The
 * WWWErrorException overload reports request exceptions, and a few handlers forward results
 * without checking status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using I2.Loc;
using Newtonsoft.Json;
using UnityEngine;

public class ResponseHandler : MonoBehaviour
{
    public ResponseHandler()
    {
    }


    #region Get Annonymous Token

    public void GetAnonymousTokenResponseOK(string response)
    {
        // Json.NET throws on malformed text, so a garbled body raises here before any event or
        // toast; the JSON handlers below all start with this same deserialize step.
        var result = JsonConvert.DeserializeObject<AnonymousTokenResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.AnonymousTokenResponse(result);
        }
        else
        {
            // Unlike the other handlers, this failure path hands the raw response text, not a
            // field of the parsed object, to the string overload, so the toast shows that text at
            // warning level.
            BaseResponseError(response, SFErrorType.warning);
        }
    }

    public void GetAnonymousTokenResponseError(UniRx.WWWErrorException ex)
    {
    }

    #endregion

    #region Login

    public void LoginResponse(string response)
    {
        Debug.Log(response);
        // The body was logged unparsed just above, so it appears in the log even when
        // deserialization then throws.
        var result = JsonConvert.DeserializeObject<LoginResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.LoginResponse(result);
        }
        else
        {
            // The parsed object goes to the BaseResponse overload, which decides between the 2001
            // reset and a localized toast.
            BaseResponseError(result);
        }
    }

    #endregion


    #region Reset Password

    public void ResetPasswordResponse(string response)
    {
        Debug.Log(response);
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.ResetPasswordResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region Register

    public void RegisterByEmailResponseOK(string response)
    {
        Debug.Log(response);
        // The loader is hidden before parsing, so it is already gone on success, on a failed
        // status and even when deserialization throws.
        ScreenController.Instance.HideLoader();
        var result = JsonConvert.DeserializeObject<RegisterByEmailResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.RegisterByEmailResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion


    #region USER INFO

    public void GetUserInfoResponseOk(string response)
    {
        var result = JsonConvert.DeserializeObject<UserGetInfoResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.GetUserInfoResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    public void UpdateUserInfoResponse(string response)
    {
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        // No status check: the event fires for successful and failed replies alike, and
        // BaseResponseError is never called, so listeners must inspect the status themselves.
        RestEvents.Instance.UpdateUserInfoResponse(result);
    }

    public void UpdateSocialLoginResponse(string response)
    {
        Debug.Log("response: " + response);
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.UpdateSocialLoginResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region Load Category

    public void CategoryListResponseOK(string response)
    {
        var result = JsonConvert.DeserializeObject<CategoryListResponse>(response);
        if (result.IsStatusOk())
        {
            // The categories field is turned back into JSON text with ToString and parsed again as
            // an object keyed by its property names. For example, {"3":{...},"8":{...}} yields a
            // dictionary with keys "3" and "8", each mapped to a Category.
            var values =
                JsonConvert.DeserializeObject<Dictionary<string, CategoryListResponse.Category>>(result.data.categories
                    .ToString());
            foreach (var value in values)
            {
            }

            // The typed dictionary is stored beside the raw categories field, so listeners read
            // data.values rather than parsing categories again.
            result.data.values = values;
            RestEvents.Instance.CategoryListResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    public void CategoryListResponseError(UniRx.WWWErrorException ex)
    {
    }

    #endregion

    #region Check Shop Name

    public void CheckShopNameResponseOK(string response)
    {
        Debug.Log(response);
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        // Only a failure that carries error code 2001 goes to the error handler. Every other
        // reply, including other failures, reaches ShopNameResponse, so that listener receives
        // both success and rejection and must check the status.
        if (!result.IsStatusOk() && result.error != null && result.error.code == 2001)
        {
            BaseResponseError(result);
        }
        else
            RestEvents.Instance.ShopNameResponse(result);
    }

    #endregion

    #region Load References

    public void GetRefBooksResponseOK(List<RefBookEnum> types, string response)
    {
        Debug.Log("response: " + response);
        var result = JsonConvert.DeserializeObject<BaseRefBookResponse>(response);
        if (result.IsStatusOk())
        {
            // The caller's requested types are attached to the result before the event, so the
            // list travels with the response to the listener.
            result.types = types;
            RestEvents.Instance.GetRefBooksResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region GetRefBookPiwik

    public void GetRefBookPiwikResponseOK(string response)
    {
        Debug.Log("response: " + response);
        var result = JsonConvert.DeserializeObject<GetRefBookPiwikResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.GetRefBookPiwikResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region GetRefBookSettings

    public void GetRefBookSettingsResponseOK(string response)
    {
        Debug.Log("response: " + response);
        var result = JsonConvert.DeserializeObject<TermsConditionsResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.GetRefBookSettingsResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region Load Subcategory

    public void SubCategoryListResponseOK(string response)
    {
        var result = JsonConvert.DeserializeObject<CategoryListResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.SubCategoryListResponse(ExtractSubcategoriesValues(result));
        }
        else
        {
            // Listeners of the subcategory error event get error_description first; the generic
            // handler then still shows its toast or performs the 2001 reset.
            RestEvents.Instance.SubCategoryListResponseErr(result.error_description);
            BaseResponseError(result);
        }
    }

    /// <summary>
    /// Public so other code can reshape an already parsed response. It mutates and returns the same
    /// instance: categories is re-parsed from its ToString text into a Category dictionary stored
    /// in data.values.
    /// </summary>
    public CategoryListResponse ExtractSubcategoriesValues(CategoryListResponse subCategoryListResponse)
    {
        var values =
            JsonConvert.DeserializeObject<Dictionary<string, CategoryListResponse.Category>>(subCategoryListResponse
                .data.categories.ToString());
        foreach (var value in values)
        {
        }

        subCategoryListResponse.data.values = values;
        return subCategoryListResponse;
    }

    #endregion

    #region Product

    public void ProductPreviewListResponseOK(string response)
    {
        Debug.Log(response);
        var result = JsonConvert.DeserializeObject<GetProductPreviewResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.GetProductPreviewResponse(ExtractProductPreviewResponse(result));
        }
        else
        {
            BaseResponseError(result);
        }
    }

    /// <summary>
    /// Same reshaping as for categories: data.products is re-parsed from its ToString text into a
    /// ProductStuff dictionary keyed by the JSON property names and stored in data.values. The
    /// instance passed in is modified and returned.
    /// </summary>
    public GetProductPreviewResponse ExtractProductPreviewResponse(GetProductPreviewResponse productResposne)
    {
        var values =
            JsonConvert.DeserializeObject<Dictionary<string, GetProductPreviewResponse.ProductStuff>>(productResposne
                .data.products.ToString());
        productResposne.data.values = values;
        return productResposne;
    }

    #endregion

    #region Shop

    public void CreateShopResponseOK(string response)
    {
        Debug.Log(response);
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.CreateShopResposne(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    public void GetShopResponseOK(string response)
    {
        Debug.Log(response);
        var result = JsonConvert.DeserializeObject<GetShopResponse>(response);
        if (result.IsStatusOk())
        {
            // Three outcomes: success raises GetShopResponse, a failure with code 2001 goes to
            // BaseResponseError, and any other failure raises GetShopResponseError without a
            // toast.
            RestEvents.Instance.GetShopResponse(result);
        }
        else if (result.error != null && result.error.code == 2001)
        {
            BaseResponseError(result);
        }
        else
        {
            RestEvents.Instance.GetShopResponseError(result);
        }
    }

    public void UpdateShopResponseOK(string response, Action<GetShopResponse> onResponseOkAction)
    {
        Debug.Log(response);
        var result = JsonConvert.DeserializeObject<GetShopResponse>(response);
        // A supplied callback takes over completely. It receives the result whatever its status,
        // and then neither the UpdateShopResponse event, the stored shopId nor BaseResponseError
        // runs.
        if (onResponseOkAction != null)
        {
            onResponseOkAction(result);
        }
        else if (result.IsStatusOk())
        {
            RestEvents.Instance.UpdateShopResponse(result);
            // The shop id is copied into UserData only on the callback-free success path, after
            // listeners have already handled the event.
            UserData.Instance.shopId = result.data.shop.id;
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region Categories

    public void AddOrUpdateCategoriesResponseOK(string response)
    {
        Debug.Log(response);
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.AddOrUpdateCategoriesResposne(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    public void GetCategoryTreeResponseOK(string response)
    {
        Debug.Log(response);
        var result = JsonConvert.DeserializeObject<GetCategoriesTreeResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.GetCategoryTreeResponse(ParseCategoryTree(result));
        }
        else
        {
            BaseResponseError(result);
        }
    }

    /// <summary>
    /// Modifies and returns the given response. It records the first category in firestCategory and
    /// flattens each category's subCategoryValues into subCategoryList. Example: categoryValues
    /// {"7":A,"9":B} with A.subCategoryValues {"1":x,"2":y} gives firestCategory = A and
    /// A.subCategoryList = [x, y]. B, with null subCategoryValues, keeps whatever subCategoryList
    /// it had.
    /// </summary>
    public GetCategoriesTreeResponse ParseCategoryTree(GetCategoriesTreeResponse categoriesTreeResposne)
    {
        if (categoriesTreeResposne.data.categoryValues != null)
        {
            var values = categoriesTreeResposne.data.categoryValues;
            // IsObjectNullOrEmpty tests ToString text, which for a collection is a non-empty type
            // name, so here it amounts to a null check; Count > 0 is what rejects an empty
            // collection before First is called.
            if (!IsObjectNullOrEmpty(values) && values.Count > 0)
            {
                var firstValueOfCategoryKeyValues = categoriesTreeResposne.data.categoryValues.First();
                // First takes whichever entry the collection enumerates first. With no entries,
                // First would throw, which the Count guard above prevents.
                categoriesTreeResposne.data.firestCategory = firstValueOfCategoryKeyValues.Value;
                foreach (var value in values)
                {
                    if (!IsObjectNullOrEmpty(value.Value.subCategoryValues))
                    {
                        var subCategoryList = new List<GetCategoriesTreeResponse.SubCategory>();
                        foreach (var subCategoryKeyValues in value.Value.subCategoryValues)
                        {
                            // Only the values are kept; the keys of subCategoryValues are dropped,
                            // and list order follows enumeration order.
                            subCategoryList.Add(subCategoryKeyValues.Value);
                        }

                        value.Value.subCategoryList = subCategoryList;
                    }
                }
            }
        }

        return categoriesTreeResposne;
    }

    #endregion

    public void GetNofFriendsResponseOK(string response, int socialNetworkId)
    {
        Debug.Log(response);
        var result = JsonConvert.DeserializeObject<GetNOFFreindsOrFollowersResponse>(response);
        if (result.IsStatusOk())
        {
            // The caller's socialNetworkId is written into socTypeOauth before the event, so the
            // network travels with the friends result.
            result.socTypeOauth = socialNetworkId;
            RestEvents.Instance.GetNofFriendsResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #region Ecommerce

    #region GameWorld

    public void GetGameWorldResponseOk(string response)
    {
        Debug.Log(response);
        var result = JsonConvert.DeserializeObject<GetGameWorldResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.GameWorldResponse(ParseGameWord(result));
        }
        else
        {
            BaseResponseError(result);
        }
    }

    /// <summary>
    /// Modifies and returns the given response. Twelve item fields are each turned into JSON text
    /// with ToString and parsed into dictionaries: eleven of Building and marketing_tools of
    /// SocialBuilding. ToString is called on every field, so each must be non-null or a
    /// NullReferenceException is thrown.
    /// </summary>
    public GetGameWorldResponse ParseGameWord(GetGameWorldResponse gameWorldResposne)
    {
        gameWorldResposne.data.items.shopDictionary =
            JsonConvert.DeserializeObject<Dictionary<string, GetGameWorldResponse.Building>>(gameWorldResposne.data
                .items.shop.ToString());
        gameWorldResposne.data.items.academyDictionary =
            JsonConvert.DeserializeObject<Dictionary<string, GetGameWorldResponse.Building>>(gameWorldResposne.data
                .items.academy.ToString());
        gameWorldResposne.data.items.smsDictionary =
            JsonConvert.DeserializeObject<Dictionary<string, GetGameWorldResponse.Building>>(gameWorldResposne.data
                .items.sms.ToString());
        gameWorldResposne.data.items.emailDictionary =
            JsonConvert.DeserializeObject<Dictionary<string, GetGameWorldResponse.Building>>(gameWorldResposne.data
                .items.email.ToString());
        gameWorldResposne.data.items.newsletterDictionary =
            JsonConvert.DeserializeObject<Dictionary<string, GetGameWorldResponse.Building>>(gameWorldResposne.data
                .items.newsletter.ToString());
        gameWorldResposne.data.items.template_designsDictionary =
            JsonConvert.DeserializeObject<Dictionary<string, GetGameWorldResponse.Building>>(gameWorldResposne.data
                .items.template_designs.ToString());
        gameWorldResposne.data.items.facebook_page_parkDictionary =
            JsonConvert.DeserializeObject<Dictionary<string, GetGameWorldResponse.Building>>(gameWorldResposne.data
                .items.facebook_page_park.ToString());
        gameWorldResposne.data.items.virtual_walletDictionary =
            JsonConvert.DeserializeObject<Dictionary<string, GetGameWorldResponse.Building>>(gameWorldResposne.data
                .items.virtual_wallet.ToString());
        gameWorldResposne.data.items.trophy_roomDictionary =
            JsonConvert.DeserializeObject<Dictionary<string, GetGameWorldResponse.Building>>(gameWorldResposne.data
                .items.trophy_room.ToString());
        gameWorldResposne.data.items.your_profileDictionary =
            JsonConvert.DeserializeObject<Dictionary<string, GetGameWorldResponse.Building>>(gameWorldResposne.data
                .items.your_profile.ToString());
        gameWorldResposne.data.items.analytics_centerDictionary =
            JsonConvert.DeserializeObject<Dictionary<string, GetGameWorldResponse.Building>>(gameWorldResposne.data
                .items.analytics_center.ToString());
        // marketing_tools is parsed as SocialBuilding and kept only in marketing_toolsDictionary;
        // it is not part of buidlingList below.
        gameWorldResposne.data.items.marketing_toolsDictionary =
            JsonConvert.DeserializeObject<Dictionary<string, GetGameWorldResponse.SocialBuilding>>(gameWorldResposne
                .data.items.marketing_tools.ToString());

        // The list holds eleven entries in this fixed order: shop, academy, sms, newsletter,
        // template_designs, facebook_page_park, email, virtual_wallet, trophy_room, your_profile,
        // analytics_center. This differs from the parse order above, and consumers that index the
        // list rely on it.
        var buildingList = new List<GetGameWorldResponse.Building>();
        buildingList.Add(GetBulding(gameWorldResposne.data.items.shopDictionary));
        buildingList.Add(GetBulding(gameWorldResposne.data.items.academyDictionary));
        buildingList.Add(GetBulding(gameWorldResposne.data.items.smsDictionary));
        buildingList.Add(GetBulding(gameWorldResposne.data.items.newsletterDictionary));
        buildingList.Add(GetBulding(gameWorldResposne.data.items.template_designsDictionary));
        buildingList.Add(GetBulding(gameWorldResposne.data.items.facebook_page_parkDictionary));
        buildingList.Add(GetBulding(gameWorldResposne.data.items.emailDictionary));
        buildingList.Add(GetBulding(gameWorldResposne.data.items.virtual_walletDictionary));
        buildingList.Add(GetBulding(gameWorldResposne.data.items.trophy_roomDictionary));
        buildingList.Add(GetBulding(gameWorldResposne.data.items.your_profileDictionary));
        buildingList.Add(GetBulding(gameWorldResposne.data.items.analytics_centerDictionary));
        gameWorldResposne.data.buidlingList = buildingList;

        return gameWorldResposne;
    }

    /// <summary>
    /// Returns the value of the first pair the dictionary enumerates and ignores the rest. An empty
    /// dictionary gives null, so that slot in buidlingList is null, and a null dictionary makes
    /// foreach throw.
    /// </summary>
    public GetGameWorldResponse.Building GetBulding(Dictionary<string, GetGameWorldResponse.Building> dct)
    {
        GetGameWorldResponse.Building bulidng = null;
        var index = 0;
        foreach (var pair in dct)
        {
            if (index == 0)
            {
                bulidng = pair.Value;
            }

            index++;
        }

        return bulidng;
    }

    #endregion

    #region Update World Building

    public void UpdateWorldBuildingResponseOk(string response)
    {
        Debug.Log(response);
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.UpdateBuildingResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region Get Analytic Sales Amount

    public void GetAnaliticSalesAmountResponseOK(string response)
    {
        Debug.Log("response: " + response);
        var result = JsonConvert.DeserializeObject<GetAnaliticSalesAmountResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.GetAnalyticSalesAmountResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region Balance Withdraw

    public void GetBalanceWithdrawResponseOK(string response)
    {
        Debug.Log("response: " + response);
        var result = JsonConvert.DeserializeObject<GetBalanceWithdrawResponse>(response);
        if (result.IsStatusOk())
        {
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region GetSalesAndWithdrawHistory

    public void GetSalesAndWithdrawHistoryResponseOK(string response)
    {
        Debug.Log("response: " + response);
        var result = JsonConvert.DeserializeObject<GetSalesAndWithdrawHistoryResponse>(response);
        if (result.IsStatusOk())
        {
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion


    #region Update Insert Transaction

    public void UpdateInsertTransactionResponseOK(string response)
    {
        Debug.Log("response: " + response);
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.UpdateInsertTransactionResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region Get Social Share Link

    public void GetSocialShareLinkResponseOK(ShareUrlType shareUrlType, SocialNetworkType networkType, string response)
    {
        Debug.Log("response: " + response);
        var result = JsonConvert.DeserializeObject<GetSocialShareLinkResponse>(response);
        if (result.IsStatusOk())
        {
            // Product shares pass the product url, image and title. Shop shares pass the shop url
            // and image with an empty title. Any other ShareUrlType raises no event at all.
            if (shareUrlType == ShareUrlType.PRODUCT)
            {
                MapEvents.Instance.OnShareSocialLink(networkType, result.data.product_url, result.data.product_img,
                    result.data.product_title);
            }
            else if (shareUrlType == ShareUrlType.SHOP)
            {
                MapEvents.Instance.OnShareSocialLink(networkType, result.data.shop_url, result.data.shop_img,
                    string.Empty);
            }
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region Update Insert Payment Object

    public void UpdateInsertPaymentMethodResponseOK(string response)
    {
        Debug.Log("response: " + response);
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.UpdateInsertPaymentResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region Inbox Center

    #region Get Player Message List

    public void GetInboxMessagesResponseOK(string response)
    {
        Debug.Log("response: " + response);
        var result = JsonConvert.DeserializeObject<GetInboxPlayerMessagesResponse>(response);
        if (result.IsStatusOk())
        {
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region  Get Message By Id

    public void GetInboxMessageDetailResponseOK(string response)
    {
        Debug.Log("response: " + response);
        var result = JsonConvert.DeserializeObject<GetInboxMessageDetailResponse>(response);
        if (result.IsStatusOk())
        {
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region Create Message

    public void CreateMessageResponseOK(string response)
    {
        Debug.Log("response: " + response);
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.CreateMessageResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion


    public void SystemUpdateNewsResponse(string response)
    {
        // No status check or JSON here: the reply is treated as an XML feed, and the list is
        // created first so an XML document with no items still yields an empty NewsItems list.
        var systemResponse = new SystemUpdateNewsResponse();

        systemResponse.NewsItems = new List<SystemUpdateNewsResponse.NewsItem>();

        var doc = new XmlDocument();
        // With a null resolver, LoadXml does not fetch external resources such as DTDs or entities
        // the document references. Malformed XML makes LoadXml throw an XmlException, and no event
        // is raised.
        doc.XmlResolver = null;
        doc.LoadXml(response);
        // GetElementsByTagName matches item elements at any depth, not only the direct children of
        // a channel element.
        var ss = doc.GetElementsByTagName("item");
        foreach (XmlNode channelNode in ss)
        {
            var itemNodes = channelNode.ChildNodes;
            SystemUpdateNewsResponse.NewsItem si = new SystemUpdateNewsResponse.NewsItem();
            // Each item's direct children are matched by exact, case-sensitive name. A missing
            // title, description or pubDate leaves that field at its default, and a repeated one
            // overwrites it, so the last occurrence wins.
            foreach (XmlNode channelItem in itemNodes)
            {
                if (channelItem.Name == "title")
                    si.Title = channelItem.InnerText;
                if (channelItem.Name == "description")
                    si.Description = channelItem.InnerText;
                if (channelItem.Name == "pubDate")
                    si.Date = channelItem.InnerText;
            }

            // Items are added in document order, including items that matched none of the three
            // names.
            systemResponse.NewsItems.Add(si);
        }

        // The event always fires once parsing succeeds, even with zero items.
        RestEvents.Instance.SystemUpdateNewsOkResponse(systemResponse);
    }

    #endregion

    #endregion

    #region Contact

    public void GetContactsFromServerResponseOK(string response, int socialNetworkId)
    {
        // socialNetworkId is accepted but not passed on; only the parsed contacts reach the event.
        var result = JsonConvert.DeserializeObject<GetContactsResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.GetContactsFromServerResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    public void GetGmailContactsResponseOK(string response)
    {
    }

    public void SaveContactsOnServerResponseOK(string response)
    {
        Debug.Log("LoadContactsFromDevice8: ");
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.SaveContactsOnServerResponse(result);
            // The loader is hidden after listeners run. On failure, BaseResponseError hides it
            // instead, so the loader is hidden on both paths.
            ScreenController.Instance.HideLoader();
        }
        else
        {
            BaseResponseError(result);
        }
    }

    public void DeleteContactResponse(string response)
    {
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        if (result.IsStatusOk())
        {
            // Same order as saving contacts: the event runs first, then the loader is hidden; the
            // error path hides it inside BaseResponseError.
            RestEvents.Instance.DeleteContactResponse(result);
            ScreenController.Instance.HideLoader();
        }
        else
        {
            BaseResponseError(result);
        }
    }

    public void RestoreContactResponse(string response)
    {
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.RestoreContactResponse(result);
            ScreenController.Instance.HideLoader();
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region Sms and email campaigns

    public void GetTemplatesEmailsSmsResponseOK(string response)
    {
        var result = JsonConvert.DeserializeObject<GetTemplatesEmailsSmsResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.GetTemplatesEmailsSmsResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    public void GetListOfCampaignsResponseOK(string response)
    {
        var result = JsonConvert.DeserializeObject<GetListOfCampaignsResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.GetListOfCampaignsResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    public void CreateNewCampaignEmailSmsResponseOK(string response)
    {
        var result = JsonConvert.DeserializeObject<NewCampaignEmailSmsResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.CreateNewCampaignEmailSmsResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    public void UpdateCampaignEmailsSmsResponseOK(string response)
    {
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.UpdateCampaignEmailsSmsResponse(result);
            // print is MonoBehaviour's logging shortcut; it writes the status to the Unity console
            // after the event.
            print(result.status);
        }
        else
        {
            BaseResponseError(result);
        }
    }


    public void UpdateCampaignEmailAddProductsResponseOK(string response)
    {
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.UpdateCampaignEmailAddProductsResponse(result);
            print(result.status);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    public void UpdateCampaignPutIntoQueueResponseOK(string response)
    {
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.UpdateCampaignPutIntoQueueResponse(result);
            print(result.status);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region Daily Bonus

    #region Redeem Daily Bonus

    public void RedeemDailyBonusResponseHandle(string response)
    {
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        // Forwarded without a status check or toast, so the daily bonus listener sees failures too
        // and must inspect the status.
        RestEvents.Instance.RedeemDailyBonusResponse(result);
    }

    #endregion

    #region Get Daily Bonus

    public void GetDailyBonusResponseHandle(string response)
    {
        var result = JsonConvert.DeserializeObject<GetDailyBonusResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.GetDailyBonusResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region Check Domain

    public void CheckDomainResponseHandle(string response)
    {
        Debug.Log("response: " + response);
        var result = JsonConvert.DeserializeObject<CheckDomainResponse>(response);
        // The domain check result is forwarded whatever its status; no toast is shown from here.
        RestEvents.Instance.CheckDomainResponse(result);
    }

    #endregion

    #region Purchase Domain

    public void PurchaseDomainResponseHandle(string response)
    {
        Debug.Log("response: " + response);
        var result = JsonConvert.DeserializeObject<PurchaseDomainResponse>(response);
        // Like the domain check, the purchase result always reaches its listener and
        // BaseResponseError is never called.
        RestEvents.Instance.PurchaseDomainResponse(result);
    }

    #endregion

    #endregion

    #region Academy

    #region Get Video

    /// <summary>
    /// This method handles a response for an academy video and sends it to response events
    /// </summary>
    /// <param name="response"></param>
    public void AcademyGetVideoResponseHandle(string response)
    {
        var result = JsonConvert.DeserializeObject<GetAcademyVideosResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.GetAcademyVideoResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region Get Videos

    /// <summary>
    /// This mthod handles a response for academy videos and sends it to the response events
    /// </summary>
    /// <param name="response"></param>
    public void AcademyGetVideosResponseHandle(string response, int socialNetworkId)
    {
        var result = JsonConvert.DeserializeObject<GetAcademyVideosResponse>(response);
        if (result.IsStatusOk())
        {
            // socialNetworkId is passed alongside the result so the listener knows which network's
            // videos arrived.
            RestEvents.Instance.GetAcademyVideosResponse(result, socialNetworkId);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region Watch Video

    /// <summary>
    /// This method handles a response for watching an academy video
    /// </summary>
    /// <param name="response"></param>
    /// <param name="videoId"></param>
    public void AcademyWatchVideoResponseHandle(string response, int videoId)
    {
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        if (result.IsStatusOk())
        {
            // The videoId from the caller accompanies the result, since the event needs to know
            // which video was marked as watched.
            RestEvents.Instance.WatchVideoResponse(result, videoId);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #region Get Social Network Videos

    /// <summary>
    /// This method handles and sends the response of the social network videos
    /// </summary>
    /// <param name="response"></param>
    public void AcademyGetSocialNetworkVideosResponseHandle(string response)
    {
        var result = JsonConvert.DeserializeObject<GetAcademySocialNetworkVideosResponse>(response);
        if (result.IsStatusOk())
        {
            RestEvents.Instance.GetAcademySocialNetworkVideosResponse(result);
        }
        else
        {
            BaseResponseError(result);
        }
    }

    #endregion

    #endregion

    #region GetProfileInformation

    public void GetUserProfileResponseOk(string response)
    {
        Debug.Log("response: " + response);
        var result = JsonConvert.DeserializeObject<BaseResponse>(response);
        if (result.IsStatusOk())
        {
        }
        // The loader is hidden whatever the status, and no event or toast is produced by this
        // handler.
        ScreenController.Instance.HideLoader();
    }

    #endregion

    /// <summary>
    /// Central handler for failed statuses. Code 2001 triggers a reset; any other failure is
    /// resolved into a message and severity and shown through the string overload, which also hides
    /// the loader.
    /// </summary>
    public void BaseResponseError(BaseResponse ex)
    {
        // error may be null, in which case the reset branch is skipped and only error_description
        // is available for the message.
        if (ex.error != null && ex.error.code == 2001)
        {
            ScreenController.Instance.HideLoader();
            if (MapScreen.Instance != null)
            {
                // MapScreen may not exist on this path, so it is unsubscribed only when an
                // instance is present.
                MapScreen.Instance.UnsubscribePlatform();
            }

            // All stored preferences are cleared before LoadingScreen is shown, so that screen
            // starts without previously saved values.
            PlayerPrefsHelper.DeleteAll();
            ScreenController.Instance.ShowScreen("LoadingScreen");
        }
        else
        {
            // Message precedence: error_description by default, replaced by error.message when an
            // error object exists, then by a localized text when the stored error table has an
            // entry for the code.
            var errorMessage = ex.error_description;
            var type = SFErrorType.warning;
            if (ex.error != null)
            {
                errorMessage = ex.error.message;
                if (PlayerPrefsHelper.GetErrorMessages() != null
                    && PlayerPrefsHelper.GetErrorMessages().data != null)
                {
                    var countries = PlayerPrefsHelper.GetErrorMessages().data.countries;
                    if (countries != null)
                    {
                        // The table is keyed by the code as a string. For example, code 42 is
                        // looked up as "42", and a missing key keeps error.message with warning
                        // level.
                        if (countries.ContainsKey(ex.error.code.ToString()))
                        {
                            var errInfo = countries[ex.error.code.ToString()];
                            // An entry must have both translation_key and level; if either is
                            // null, the entry is ignored entirely, the message stays error.message
                            // and the level stays warning.
                            if (errInfo != null
                                && errInfo.translation_key != null
                                && errInfo.level != null)
                            {
                                // The localized text replaces the message only when non-empty, so
                                // an unknown key falls back to error.message while the level below
                                // is still applied.
                                string text = ScriptLocalization.Get(errInfo.translation_key);
                                if (!string.IsNullOrEmpty(text))
                                {
                                    errorMessage = text;
                                }

                                // Case-insensitive parse: a level of "ERROR" gives
                                // SFErrorType.error. A level that names no member makes Enum.Parse
                                // throw, and no toast is shown.
                                type = (SFErrorType) Enum.Parse(typeof(SFErrorType), errInfo.level, true);
                            }
                        }
                    }
                }
            }

            BaseResponseError(errorMessage, type);
        }
    }

    public void BaseResponseError(UniRx.WWWErrorException ex)
    {
        // Both the raw error and the response text are logged before the user sees a generic
        // message.
        Debug.Log("raw error: " + ex.RawErrorMessage + " text: " + ex.Text);
        Debug.Log(ex.Message);
        ScreenController.Instance.HideLoader();
        // The user always gets the localized network-unavailable text at error level, not the
        // server's own text, with the same duration argument 2 used by every toast here.
        ScreenController.Instance.toast.ShowToast(ScriptLocalization.newtwork_unavalable_or_server_is_down,
            SFErrorType.error,
            2f);
        // Details are logged after the toast so the loader and message appear even if logging the
        // headers fails.
        PrintExcepion(ex);
    }

    /// <summary>
    /// This method is to show an error notification
    /// </summary>
    public void BaseResponseError(string ex, SFErrorType sFErrorType = SFErrorType.warning)
    {
        Debug.Log(ex);
        ScreenController.Instance.HideLoader();
        // Messages containing "Exception of type" are replaced by the localized
        // network-unavailable text and promoted to error level; any other text, including null, is
        // shown as given with the requested severity.
        if (ex != null && ex.Contains("Exception of type"))
        {
            ScreenController.Instance.toast.ShowToast(ScriptLocalization.newtwork_unavalable_or_server_is_down,
                SFErrorType.error,
                2f);
        }
        else
        {
            ScreenController.Instance.toast.ShowToast(ex, sFErrorType, 2f);
        }
    }


    /// <summary>
    /// Logs the raw message, the status code only when the exception reports a response, and then
    /// every response header as key:value.
    /// </summary>
    public void PrintExcepion(UniRx.WWWErrorException ex)
    {
        Debug.Log(ex.RawErrorMessage);
        if (ex.HasResponse)
        {
            Debug.Log(ex.StatusCode);
        }

        foreach (var k in ex.ResponseHeaders)
        {
            Debug.Log(k.Key + ":" + k.Value);
        }
    }

    /// <summary>
    /// Treats null, and any object whose ToString is null or empty, as empty. An empty string is
    /// empty, while a collection's ToString is its type name and so is never empty.
    /// </summary>
    private bool IsObjectNullOrEmpty(object obj)
    {
        if (obj == null || string.IsNullOrEmpty(obj.ToString()))
        {
            return true;
        }

        return false;
    }

    #region Daliy Bonus Response

    /// <summary>
    /// Checks several raw JSON replies in order and stops at the first failed status. That one is
    /// reported through RestController's responseHandler and true is returned. Example: [ok, fail,
    /// fail] reports only the second and never parses the third. An empty array returns false.
    /// </summary>
    public bool HasError(string[] xs)
    {
        foreach (var s in xs)
        {
            var response = JsonConvert.DeserializeObject<BaseResponse>(s);
            if (!response.IsStatusOk())
            {
                RestController.Instance.responseHandler.BaseResponseError(response);
                return true;
            }
        }

        return false;
    }

    #endregion
}
