/*
 * Relays the results of server requests to whatever code has subscribed to them. Each public
 * Action field is a slot that other code fills with handlers, and each matching public method
 * forwards its argument to that slot. The component registers itself in Awake, so callers reach it
 * through the static Instance property. Every raise method checks its field for null and then
 * invokes it on the caller's thread, so all handlers finish before the method returns. Nothing is
 * queued or stored, so a result raised while a slot is empty is lost.
 */
using System;
using UnityEngine;

/// <summary>
/// As a MonoBehaviour it must sit on a GameObject in a loaded scene, or Awake never runs and
/// Instance stays null.
/// </summary>
public class RestEvents : MonoBehaviour
{
	#region OkerrorResponse
	/// <summary>
	/// These are plain public delegate fields, not events. Any code can invoke them directly or
	/// assign them with =, which throws away every handler already added, so code that shares a
	/// slot should use += and -=.
	/// </summary>
	public Action<string> okResponseAction;
	/// <summary>
	/// The error payload is raw string text, not a parsed response object, matching
	/// okResponseAction.
	/// </summary>
	public Action<string> errorAction;
	public Action<AnonymousTokenResponse> anonymousTokenResponseAction;
	#endregion

	#region Login
	//Register By Email Response
	public Action<RegisterByEmailResponse> registerByEmailResponseAction;

	//Login Response
	public Action<LoginResponse> loginResponseAction;

	//Reset Password Response
	public Action<BaseResponse> resetPasswordResponseAction;
	#endregion

	#region User
	//Get User Information Response
	public Action<UserGetInfoResponse> getUserInfoAction;

	//Update User Information
	public Action<BaseResponse> updateUserInfoAction;

	//Update Social Login
	public Action<BaseResponse> updateSocialLoginAction;
	#endregion

	#region Shop
	//List categories
	public Action<CategoryListResponse> categoryListResponseAction;

	//List subcategories
	public Action<CategoryListResponse> subCategoryListResponseAction;

	/// <summary>
	/// This subcategory error slot takes a plain string message, while the shop error slot below
	/// takes a BaseResponse.
	/// </summary>
	public Action<string> subCategoryListResponseActionErr;

	//setShopNameResponseAction
	public Action<BaseResponse> shopNameResponseAction;
	#endregion

	//Get RefBooks
	public Action<BaseRefBookResponse> getRefBookResponseAction;

	//Get RefBooks
	public Action<GetRefBookPiwikResponse> getRefBookPiwikResponseAction;

	//Get TermsConditionRefBooks
	public Action<TermsConditionsResponse> termsConditionsResponseAction;

	//GetProductPreview
	public Action<GetProductPreviewResponse> getProductPreviewResponseAction;

	//Get Shop
	public Action<GetShopResponse> getShopResponseAction;
	/// <summary>
	/// Paired with getShopResponseAction, so a shop fetch reports success and failure through two
	/// separate slots with different payload types.
	/// </summary>
	public Action<BaseResponse> getShopResponseErrAction;

	//Update Shop
	public Action<GetShopResponse> updateShopResponseAction;

	//Create Shop
	public Action<BaseResponse> createShopResponseAction;

	//Add or Update Subcategories to shop
	public Action<BaseResponse> addOrUpdateCategoriesResponseAction;

	//Get Categories Tree
	public Action<GetCategoriesTreeResponse> getCategoryTreeResponseAction;

	//Get number of followers or friends
	public Action<GetNOFFreindsOrFollowersResponse> getNOFFriendsAction;

	//Get Contacts from Server
	public Action<GetContactsResponse> getContactsFromServerAction;

	//Save Contacts on Server
	public Action<BaseResponse> saveContactsOnServerAction;

	//Get Analytic Sales Amount
	public Action<GetAnaliticSalesAmountResponse> getAnalyticSalesAmountResponseAction;

	/// <summary>
	/// Transaction and payment-method updates both carry BaseResponse but use separate slots, so a
	/// handler on one never sees the other's results.
	/// </summary>
	public Action<BaseResponse> updateInsertTransactionResponseAction;
	public Action<BaseResponse> updateInsertPaymentMethodResponseAction;

	public Action<BaseResponse> createMessageResponseAction;

	public Action<GetGameWorldResponse> gameWorldResponseAction;
	public Action<BaseResponse> updateBuildingResponseAction;
	#region Testing Internet Connection
	/// <summary>
	/// Receives exception message text passed to OnLoadingScreenCheckInternetConnection, not a
	/// response object.
	/// </summary>
	public Action<string> onLoadingScreenCheckInternetConnectionAction;
	#endregion

	/// <summary>
	/// Two-argument slot: the string and int are forwarded exactly as OnProductManage receives
	/// them.
	/// </summary>
	public Action<string, int> onProductManageAction;
	public Action<string,int> onProductSelectedCountAction;

	public Action<SystemUpdateNewsResponse> systemUpdateNewsOkResponseAction;
	public Action<string> systemUpdateNewsErrorResponseAction;

	public Action<GetDailyBonusResponse> getDailyBonusResponseAction;
	public Action<BaseResponse> redeemDailyBonusResponseAction;

	public Action<CheckDomainResponse> checkDomainResponseAction;
	public Action<PurchaseDomainResponse> purchaseDomainResponseAction;

	#region Academy
	public Action<GetAcademySocialNetworkVideosResponse> getAcademySocialNetworkVideosResponseAction;
	/// <summary>
	/// The int is the socialNetworkId given to GetAcademyVideosResponse; the next slot carries the
	/// same payload type without that id.
	/// </summary>
	public Action<GetAcademyVideosResponse, int> getAcademyVideosResponseAction;
	public Action<GetAcademyVideosResponse> getAcademyVideoResponseAction;
	/// <summary>
	/// The int is the videoId passed to WatchVideoResponse, so a handler can tell which video the
	/// result belongs to.
	/// </summary>
	public Action<BaseResponse, int> watchVideoResponseAction;
	#endregion

	/// <summary>
	/// The campaign and contact slots start with capital letters; code that subscribes must use
	/// these names exactly.
	/// </summary>
	public Action<GetTemplatesEmailsSmsResponse> GetTemplatesEmailsSmsResponseAction;
	public Action<GetListOfCampaignsResponse> GetListOfCampaignsResponseAction;
	public Action<NewCampaignEmailSmsResponse> CreateNewCampaignEmailSmsResponseAction;
	public Action<BaseResponse> UpdateCampaignEmailsSmsResponseAction;
	public Action<BaseResponse> UpdateCampaignEmailAddProductsResponseAction;
	public Action<BaseResponse> UpdateCampaignPutIntoQueueResponseAction;
	public Action<BaseResponse> DeleteContactResponseAction;
	public Action<BaseResponse> RestoreContactResponseAction;
	

	/// <summary>
	/// Holds whichever RestEvents ran Awake most recently.
	/// </summary>
	private static RestEvents _instance;

	/// <summary>
	/// If a scene holds two RestEvents, the later Awake overwrites _instance. Handlers added
	/// through Instance before that stay on the first component and stop receiving results raised
	/// through Instance.
	/// </summary>
	private void Awake()
	{
		_instance = this;

	}
	/// <summary>
	/// Returns null until some RestEvents has run Awake. A caller that subscribes in its own Awake
	/// can get null, because Unity does not fix the Awake order between objects.
	/// </summary>
	public static RestEvents Instance
	{
		get { return _instance; }
	}
	public void OkResponse(string data)
	{
		// Without this check, invoking an empty slot would throw NullReferenceException. With it,
		// a response raised while nothing listens is dropped.
		if (okResponseAction != null)
		{
			// A multicast delegate runs its handlers in the order they were added. If one throws,
			// the later handlers are skipped and the exception propagates to the caller of
			// OkResponse.
			okResponseAction(data);
		}
	}
	public void ErrorResponse(string data)
	{
		if (errorAction != null)
		{
			errorAction(data);
		}
	}
	public void AnonymousTokenResponse(AnonymousTokenResponse response)
	{
		if (anonymousTokenResponseAction != null)
		{
			anonymousTokenResponseAction(response);
		}
	}
	public void RegisterByEmailResponse(RegisterByEmailResponse response)
	{
		if (registerByEmailResponseAction != null)
		{
			registerByEmailResponseAction(response);
		}
	}
	public void LoginResponse(LoginResponse response)
	{
		if (loginResponseAction != null)
		{
			loginResponseAction(response);
		}
	}
	public void ResetPasswordResponse(BaseResponse response)
	{
		if (resetPasswordResponseAction != null)
		{
			resetPasswordResponseAction(response);
		}
	}
	public void GetUserInfoResponse(UserGetInfoResponse response)
	{
		if (getUserInfoAction != null)
		{
			getUserInfoAction(response);
		}
	}
	public void UpdateUserInfoResponse(BaseResponse response)
	{
		if (updateUserInfoAction != null)
		{
			updateUserInfoAction(response);
		}
	}
	public void UpdateSocialLoginResponse(BaseResponse response)
	{
		if (updateSocialLoginAction != null)
		{
			updateSocialLoginAction(response);
		}
	}
	/// <summary>
	/// Top-level categories and subcategories share the CategoryListResponse type, so they use
	/// different slots to keep their handlers apart.
	/// </summary>
	public void CategoryListResponse(CategoryListResponse response)
	{
		if (categoryListResponseAction != null)
		{
			categoryListResponseAction(response);
		}
	}
	/// <summary>
	/// Raises only the subcategory slot; errors for this request go through
	/// SubCategoryListResponseErr instead.
	/// </summary>
	public void SubCategoryListResponse(CategoryListResponse response)
	{
		if (subCategoryListResponseAction != null)
		{
			subCategoryListResponseAction(response);
		}
	}
	public void SubCategoryListResponseErr(string message)
	{
		if (subCategoryListResponseActionErr != null)
		{
			subCategoryListResponseActionErr(message);
		}
	}
	public void ShopNameResponse(BaseResponse response)
	{
		if (shopNameResponseAction != null)
		{
			shopNameResponseAction(response);
		}
	}
	public void GetRefBooksResponse(BaseRefBookResponse response)
	{
		if (getRefBookResponseAction != null)
		{
			getRefBookResponseAction(response);
		}
	}
	public void GetRefBookPiwikResponse(GetRefBookPiwikResponse response)
	{
		if (getRefBookPiwikResponseAction != null)
		{
			getRefBookPiwikResponseAction(response);
		}
	}
	/// <summary>
	/// Despite the method name, this raises termsConditionsResponseAction.
	/// </summary>
	public void GetRefBookSettingsResponse(TermsConditionsResponse response)
	{
		if (termsConditionsResponseAction != null)
		{
			termsConditionsResponseAction(response);
		}
	}
	public void GetProductPreviewResponse(GetProductPreviewResponse response)
	{
		if(getProductPreviewResponseAction != null)
		{
			getProductPreviewResponseAction(response);
		}
	}
	public void GetShopResponse(GetShopResponse response)
	{
		if (getShopResponseAction != null)
		{
			getShopResponseAction(response);
		}
	}
	/// <summary>
	/// Reports only a BaseResponse, unlike UpdateShopResponse, which carries a full
	/// GetShopResponse.
	/// </summary>
	public void CreateShopResposne(BaseResponse response)
	{
		if (createShopResponseAction != null)
		{
			createShopResponseAction(response);
		}
	}
	/// <summary>
	/// Uses the same payload type as GetShopResponse, so a single handler method can serve both
	/// slots.
	/// </summary>
	public void UpdateShopResponse(GetShopResponse response)
	{
		if (updateShopResponseAction != null)
		{
			updateShopResponseAction(response);
		}
	}
	public void AddOrUpdateCategoriesResposne(BaseResponse response)
	{
		if(addOrUpdateCategoriesResponseAction != null)
		{
			addOrUpdateCategoriesResponseAction(response);
		}
	}
	/// <summary>
	/// The failure path for the shop fetch: it raises getShopResponseErrAction, not
	/// getShopResponseAction.
	/// </summary>
	public void GetShopResponseError(BaseResponse response)
	{
		if (getShopResponseErrAction != null)
		{
			getShopResponseErrAction(response);
		}
	}
	public void GetCategoryTreeResponse(GetCategoriesTreeResponse response)
	{
		if(getCategoryTreeResponseAction != null)
		{
			getCategoryTreeResponseAction(response);
		}
	}
	/// <summary>
	/// Forwards to getNOFFriendsAction.
	/// </summary>
	public void GetNofFriendsResponse(GetNOFFreindsOrFollowersResponse response)
	{
		if (getNOFFriendsAction != null)
		{
			getNOFFriendsAction(response);
		}
	}

	/// <summary>
	/// Both contact methods pass their response through unchanged; this class reads no fields from
	/// any payload.
	/// </summary>
	public void GetContactsFromServerResponse(GetContactsResponse response)
	{
		if (getContactsFromServerAction != null)
		{
			getContactsFromServerAction(response);
		}
	}
	public void SaveContactsOnServerResponse(BaseResponse response)
	{
		if (saveContactsOnServerAction != null)
		{
			saveContactsOnServerAction(response);
		}
	}
	public void GetAnalyticSalesAmountResponse(GetAnaliticSalesAmountResponse response)
	{
		if(getAnalyticSalesAmountResponseAction != null)
		{
			getAnalyticSalesAmountResponseAction(response);
		}
	}
	public void UpdateInsertTransactionResponse(BaseResponse response)
	{
		if(updateInsertTransactionResponseAction != null)
		{
			updateInsertTransactionResponseAction(response);
		}
	}
	public void UpdateInsertPaymentResponse(BaseResponse response)
	{
		if(updateInsertPaymentMethodResponseAction != null)
		{
			updateInsertPaymentMethodResponseAction(response);
		}
	}
	
	/// <summary>
	/// Forwards to createMessageResponseAction.
	/// </summary>
	public void CreateMessageResponse(BaseResponse response)
	{
		if(createMessageResponseAction != null)
		{
			createMessageResponseAction(response);
		}
	}

	/// <summary>
	/// Forwards to gameWorldResponseAction; building updates report separately through
	/// UpdateBuildingResponse.
	/// </summary>
	public void GameWorldResponse(GetGameWorldResponse response)
	{
		if(gameWorldResponseAction != null)
		{
			gameWorldResponseAction(response);
		}
	}
	public void UpdateBuildingResponse(BaseResponse response)
	{
		if (updateBuildingResponseAction != null)
		{
			updateBuildingResponseAction(response);
		}
	}
	/// <summary>
	/// The parameter is named smsResponse, but the whole GetTemplatesEmailsSmsResponse is
	/// forwarded.
	/// </summary>
	public void GetTemplatesEmailsSmsResponse(GetTemplatesEmailsSmsResponse smsResponse)
	{
        if (GetTemplatesEmailsSmsResponseAction != null)
		{
			GetTemplatesEmailsSmsResponseAction(smsResponse);
		}
	}
	public void GetListOfCampaignsResponse(GetListOfCampaignsResponse response)
	{
		if(GetListOfCampaignsResponseAction != null)
		{
			GetListOfCampaignsResponseAction(response);
		}
	}
	/// <summary>
	/// Of the campaign slots, only creation and listing carry specific response types; the update
	/// and queue slots carry BaseResponse.
	/// </summary>
	public void CreateNewCampaignEmailSmsResponse(NewCampaignEmailSmsResponse response)
	{
		if (CreateNewCampaignEmailSmsResponseAction != null)
		{
			CreateNewCampaignEmailSmsResponseAction(response);
		}
	}
	public void UpdateCampaignEmailsSmsResponse(BaseResponse response)
	{
		if(UpdateCampaignEmailsSmsResponseAction != null)
		{
			UpdateCampaignEmailsSmsResponseAction(response);
		}
	}
	public void UpdateCampaignEmailAddProductsResponse(BaseResponse response)
	{
		if(UpdateCampaignEmailAddProductsResponseAction != null)
		{
			UpdateCampaignEmailAddProductsResponseAction(response);
		}
	}
	public void UpdateCampaignPutIntoQueueResponse(BaseResponse response)
	{
		if(UpdateCampaignPutIntoQueueResponseAction != null)
		{
			UpdateCampaignPutIntoQueueResponseAction(response);
		}
	}
	/// <summary>
	/// Passes along the exception message text. Handlers get the string alone, with no status code.
	/// </summary>
	public void OnLoadingScreenCheckInternetConnection(string exceptionMessage)
	{
		if (onLoadingScreenCheckInternetConnectionAction != null)
		{
			onLoadingScreenCheckInternetConnectionAction(exceptionMessage);
		}
	}

	/// <summary>
	/// Delete and restore use separate slots even though both carry BaseResponse.
	/// </summary>
	public void DeleteContactResponse(BaseResponse response)
	{
		if(DeleteContactResponseAction != null)
		{
			DeleteContactResponseAction(response);
		}
	}
	public void RestoreContactResponse(BaseResponse response) 
	{
		if(RestoreContactResponseAction != null)
		{
			RestoreContactResponseAction(response);
		}
	}
    /// <summary>
    /// This class does not interpret isEnable. For example, OnProductManage("p1", 0) hands "p1" and
    /// 0 unchanged to every subscribed handler.
    /// </summary>
    public void OnProductManage(string productId, int isEnable)
    {
        if(onProductManageAction != null)
        {
            onProductManageAction(productId, isEnable);
        }
    }

	/// <summary>
	/// Forwards collectionId and selectedCount as given; no range check is done here, so a negative
	/// count reaches handlers as is.
	/// </summary>
	public void OnProductSelecetedCount(string collectionId,int selectedCount)
	{
		if(onProductSelectedCountAction!=null)
		{
			onProductSelectedCountAction(collectionId,selectedCount);
		}
	}
	/// <summary>
	/// Fetching and redeeming the daily bonus report through separate slots.
	/// </summary>
	public void GetDailyBonusResponse(GetDailyBonusResponse response)
	{
		if (getDailyBonusResponseAction != null)
		{
			getDailyBonusResponseAction(response);
		}
	}
	public void RedeemDailyBonusResponse(BaseResponse response)
	{
		if (redeemDailyBonusResponseAction != null)
		{
			redeemDailyBonusResponseAction(response);
		}
	}

	/// <summary>
	/// Checking and purchasing a domain report through separate slots with different response
	/// types.
	/// </summary>
	public void CheckDomainResponse(CheckDomainResponse response)
	{
		if (checkDomainResponseAction != null)
		{
			checkDomainResponseAction(response);
		}
	}
	public void PurchaseDomainResponse(PurchaseDomainResponse response)
	{
		if (purchaseDomainResponseAction != null)
		{
			purchaseDomainResponseAction(response);
		}
	}

	public void GetAcademySocialNetworkVideosResponse(GetAcademySocialNetworkVideosResponse response)
	{
		if (getAcademySocialNetworkVideosResponseAction != null)
		{
			getAcademySocialNetworkVideosResponseAction(response);
		}
	}
	/// <summary>
	/// The socialNetworkId is not stored; it exists only for the duration of this call.
	/// </summary>
	public void GetAcademyVideosResponse(GetAcademyVideosResponse response, int socialNetworkId)
	{
		if (getAcademyVideosResponseAction != null)
		{
			getAcademyVideosResponseAction(response, socialNetworkId);
		}
	}
	/// <summary>
	/// Uses the same payload type as GetAcademyVideosResponse but raises the single-argument slot,
	/// so handlers on the two-argument slot are not called.
	/// </summary>
	public void GetAcademyVideoResponse(GetAcademyVideosResponse response)
	{
		if (getAcademyVideoResponseAction != null)
		{
			getAcademyVideoResponseAction(response);
		}
	}
	/// <summary>
	/// Forwards videoId next to the response so a handler can match the result to the video it
	/// asked about.
	/// </summary>
	public void WatchVideoResponse(BaseResponse response, int videoId)
	{
		if (watchVideoResponseAction != null)
		{
			watchVideoResponseAction(response, videoId);
		}
	}

	/// <summary>
	/// Success and failure for system update news go to separate slots; neither one invokes the
	/// other.
	/// </summary>
	public void SystemUpdateNewsOkResponse(SystemUpdateNewsResponse response)
	{
		if (systemUpdateNewsOkResponseAction != null)
		{
			systemUpdateNewsOkResponseAction(response);
		}
	}
	/// <summary>
	/// The error arrives as a plain string and is forwarded unchanged.
	/// </summary>
	public void SystemUpdateNewsErrorResponse(string error)
	{
		if (systemUpdateNewsErrorResponseAction != null)
		{
			systemUpdateNewsErrorResponseAction(error);
		}
	}

}
