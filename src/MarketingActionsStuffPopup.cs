using System;
using System.Collections.Generic;
using I2.Loc;
using Newtonsoft.Json;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Products of one store collection, to be shared on a social network: each MarketingStuffItem
/// row's share button asks the server for the product's share link (ShareProduct), and
/// ShareHelper posts it once MapEvents.shareSocialLinkAction brings it. Pages of 200 products load
/// as the list is scrolled to its end.
/// </summary>
public class MarketingActionsStuffPopup : BasePopup
{
	public LoopVerticalScrollRect loopVerticalScrollRect;

	public Text titleTxt;

	public Text itemsCountTxt;

	/// <summary>
	/// The first row's share button and action, for the tutorial.
	/// </summary>
	public RectTransform firstItemRt;

	public Action FirstItemExecutionAction;

	private const int PAGE_SIZE = 200;

	private List<GetProductPreviewResponse.ProductStuff> stuffList = new List<GetProductPreviewResponse.ProductStuff>();

	private string subCategoryId;

	private SocialNetworkType networkType;

	private string shareUrl;

	private bool isLoading;

	private static MarketingActionsStuffPopup _instance;

	public static MarketingActionsStuffPopup Instance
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

	public override void OnStartPopup(Bundle bundle)
	{
		isInnerPopup = true;
		firstItemRt = null;
		FirstItemExecutionAction = null;
		stuffList = new List<GetProductPreviewResponse.ProductStuff>();
		shareUrl = GetShopUrl();
		if (bundle != null && bundle.IsContainKey("store_building_stuff_list_bundle_key"))
		{
			GetProductPreviewResponse productPreviewData = JsonConvert.DeserializeObject<GetProductPreviewResponse>(bundle.GetValueStr("store_building_stuff_list_bundle_key"));
			titleTxt.text = bundle.GetValueStr("store_building_subcategory_title_bundle_key");
			subCategoryId = bundle.GetValueStr("marketing_subcategory_id_bundle_key");
			networkType = (SocialNetworkType)bundle.GetValueObject("marketing_social_type_bundle_key");
			itemsCountTxt.text = bundle.GetValueStr("marketing_social_products_count_bundle_key") + " " + ScriptLocalization.title_store_items;
			AddProducts(productPreviewData);
		}
		base.OnStartPopup(bundle);
	}

	public void OnClosePopup()
	{
		ScreenController.Instance.HideCurrentPopup(true);
	}

	public List<GetProductPreviewResponse.ProductStuff> GetStuffList()
	{
		return stuffList;
	}

	/// <summary>
	/// The address of the player's store, final domain if bought, else the temporary one.
	/// </summary>
	public string GetShareUrl()
	{
		return shareUrl;
	}

	public SocialNetworkType GetNetworkType()
	{
		return networkType;
	}

	/// <summary>
	/// Asks for the next page when the last one came back full (the list holds a multiple of 200).
	/// </summary>
	public void LoadMore()
	{
		if (isLoading || stuffList.Count == 0 || stuffList.Count % PAGE_SIZE != 0)
		{
			return;
		}
		isLoading = true;
		ObservableWWW.Get(URLHelper.GetProductPreviewURL(subCategoryId, stuffList.Count, PAGE_SIZE, "-"), URLHelper.GetDefaultAuthoriazationHeaders()).Subscribe(
			x =>
			{
				isLoading = false;
				GetProductPreviewResponse response = JsonConvert.DeserializeObject<GetProductPreviewResponse>(x);
				if (response.IsStatusOk())
				{
					AddProducts(RestController.Instance.responseHandler.ExtractProductPreviewResponse(response));
				}
				else
				{
					RestController.Instance.responseHandler.BaseResponseError(response);
				}
			},
			ex =>
			{
				isLoading = false;
				ScreenController.Instance.toast.ShowToast(ex.Message, SFErrorType.warning, 2f);
			});
	}

	/// <summary>
	/// Gets the product's share link for this popup's network; Pinterest takes the full link,
	/// the others a short one.
	/// </summary>
	public void ShareProduct(string productId)
	{
		ScreenController.Instance.ShowLoader();
		ProductShareLinkRequest request = new ProductShareLinkRequest();
		request.category_id = subCategoryId;
		request.product_id = productId;
		request.is_short_url = networkType == SocialNetworkType.pinterest ? "0" : "1";
		RestController.Instance.GetProductShareLinkRequest(ShareUrlType.PRODUCT, networkType, request);
	}

	private void AddProducts(GetProductPreviewResponse response)
	{
		if (response.data != null && response.data.values != null)
		{
			foreach (KeyValuePair<string, GetProductPreviewResponse.ProductStuff> pair in response.data.values)
			{
				stuffList.Add(pair.Value);
			}
		}
		loopVerticalScrollRect.totalCount = stuffList.Count;
		loopVerticalScrollRect.RefreshCells();
	}

	private string GetShopUrl()
	{
		string shopJson = PlayerPrefsHelper.GetShop();
		if (string.IsNullOrEmpty(shopJson))
		{
			return string.Empty;
		}
		GetShopResponse shop = JsonConvert.DeserializeObject<GetShopResponse>(shopJson);
		if (shop == null || shop.data == null || shop.data.shop == null)
		{
			return string.Empty;
		}
		string domain = string.IsNullOrEmpty(shop.data.shop.final_domain_name) ? shop.data.shop.temp_domain_name : shop.data.shop.final_domain_name;
		return string.IsNullOrEmpty(domain) ? string.Empty : "http://" + domain;
	}
}
