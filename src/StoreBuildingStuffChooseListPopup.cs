/*
 * Shows a read-only list of a subcategory's products. OnStartPopup decodes the product preview
 * JSON from the bundle, passes it through the response handler and copies its values into
 * stuffList. List cells read stuffList by index through the static Instance and GetStuffList.
 * Whichever instance ran Awake last becomes Instance.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class StoreBuildingStuffChooseListPopup : BasePopup
{
	public StoreProductStuffPanel storeProductStuffPanel;

	public LoopVerticalScrollRect loopVerticaScrollRect;

	public RectTransform content;

	public Text titleTxt;

	public Text itemsCountTxt;

	private List<GetProductPreviewResponse.ProductStuff> stuffList;

	private string subCategoryId;

	private static StoreBuildingStuffChooseListPopup _instance;

	public static StoreBuildingStuffChooseListPopup Instance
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
		if (bundle != null && bundle.IsContainKey("store_building_stuff_list_bundle_key"))
		{
			// The title is cleared first so that a title from an earlier opening does not remain
			// when the bundle has no title key.
			titleTxt.text = string.Empty;
			string value = bundle.GetValueStr("store_building_stuff_list_bundle_key");
			GetProductPreviewResponse productPreviewData = JsonConvert.DeserializeObject<GetProductPreviewResponse>(value);
			productPreviewData = RestController.Instance.responseHandler.ExtractProductPreviewResponse(productPreviewData);
			if (bundle.IsContainKey("store_building_subcategory_title_bundle_key"))
			{
				titleTxt.text = bundle.GetValueStr("store_building_subcategory_title_bundle_key");
			}
			if (bundle.IsContainKey("store_building_stuff_subcategory_id_bundle_key"))
			{
				subCategoryId = bundle.GetValueStr("store_building_stuff_subcategory_id_bundle_key");
			}
			InitList(productPreviewData.data.values);
		}
	}

	private void InitList(Dictionary<string, GetProductPreviewResponse.ProductStuff> products)
	{
		itemsCountTxt.text = products.Count + " " + ScriptLocalization.title_store_items;
		stuffList = new List<GetProductPreviewResponse.ProductStuff>();
		foreach (KeyValuePair<string, GetProductPreviewResponse.ProductStuff> product in products)
		{
			stuffList.Add(product.Value);
		}
		// totalCount tells the recycling scroll rect how many cells exist. RefreshCells then
		// rebuilds the visible cells from stuffList, whose order follows the dictionary's
		// enumeration.
		loopVerticaScrollRect.totalCount = products.Count;
		loopVerticaScrollRect.RefreshCells();
	}

	public void OnClosePopup()
	{
		ScreenController.Instance.HideCurrentPopup(true);
	}

	public List<GetProductPreviewResponse.ProductStuff> GetStuffList()
	{
		return stuffList;
	}

	public string GetSubcategoryid()
	{
		return subCategoryId;
	}
}
