/*
 * Lets the user set a subcategory's margin and enable or disable its products before saving.
 * OnStartPopup reads the product list, current margin, level limits and counts from the bundle,
 * then sets up the slider and the recycled list. During the tutorial it also shows a hand hint.
 * Product toggles arrive through RestEvents and collect in excludedProductList as pending changes
 * against each product's original state; slider changes update the visible items.
 * OnSaveProductsClick sends the pending changes and, on success, folds them into stuffList and
 * clears them.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class StoreBuildingStuffListPopup : BasePopup
{
	public StoreProductStuffPanel storeProductStuffPanel;

	public MarginSliderWidget marginSliderWidget;

	public LoopVerticalScrollRect loopVerticaScrollRect;

	public RectTransform content;

	public Text titleTxt;

	public Text itemsCountTxt;

	public Image handImage;

	public Button saveButton;

	private List<GetProductPreviewResponse.ProductStuff> stuffList;

	/// <summary>
	/// The margin as a percent above 100%, for example 20 for a 1.2 multiplier. It is converted
	/// back to a multiplier on save.
	/// </summary>
	private float marginalityCoof;

	private string subCategoryId;

	public System.Action<float> marginCoofChangedAction;

	/// <summary>
	/// Pending per-product changes since the last save. An entry is removed again when its product
	/// returns to its original state.
	/// </summary>
	private List<ManageProductsRequest.ExcludedProduct> excludedProductList;

	private int selectedCount;

	private int totalCount;

	public BaseRefBookResponse.BuildingLevel currentBuildingLevelData { get; set; }

	private static StoreBuildingStuffListPopup _instance;

	public static StoreBuildingStuffListPopup Instance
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

	private void OnEnable()
	{
		// The widget receives the delegate as it is combined at this moment, so every slider
		// change reaches OnMarginCoofChanged.
		marginCoofChangedAction = (System.Action<float>)Delegate.Combine(marginCoofChangedAction, new System.Action<float>(OnMarginCoofChanged));
		marginSliderWidget.SetMarginChangedCallback(marginCoofChangedAction);
		TutorialController.Instance.isTutorialMissionsFinishedAction = (System.Action<bool>)Delegate.Combine(TutorialController.Instance.isTutorialMissionsFinishedAction, new System.Action<bool>(OnTutorialFinished));
		RestEvents.Instance.onProductManageAction = (System.Action<string, int>)Delegate.Combine(RestEvents.Instance.onProductManageAction, new System.Action<string, int>(OnProductManage));
	}

	private void OnDisable()
	{
		marginCoofChangedAction = (System.Action<float>)Delegate.Remove(marginCoofChangedAction, new System.Action<float>(OnMarginCoofChanged));
		TutorialController.Instance.isTutorialMissionsFinishedAction = (System.Action<bool>)Delegate.Remove(TutorialController.Instance.isTutorialMissionsFinishedAction, new System.Action<bool>(OnTutorialFinished));
		RestEvents.Instance.onProductManageAction = (System.Action<string, int>)Delegate.Remove(RestEvents.Instance.onProductManageAction, new System.Action<string, int>(OnProductManage));
	}

	public override void OnStartPopup(Bundle bundle)
	{
		isInnerPopup = true;
		excludedProductList = new List<ManageProductsRequest.ExcludedProduct>();
		ShowTutorial();
		if (bundle != null && bundle.IsContainKey("store_building_stuff_list_bundle_key"))
		{
			string value = bundle.GetValueStr("store_building_stuff_list_bundle_key");
			GetProductPreviewResponse productPreviewData = JsonConvert.DeserializeObject<GetProductPreviewResponse>(value);
			if (bundle.IsContainKey("store_building_subcategory_title_bundle_key"))
			{
				titleTxt.text = bundle.GetValueStr("store_building_subcategory_title_bundle_key");
			}
			if (bundle.IsContainKey("store_building_subcategory_margin_bundle_key"))
			{
				float valueFloat = bundle.GetValueFloat("store_building_subcategory_margin_bundle_key");
				// Converts the multiplier to a percent: 1.2 gives 20. Anything below 0.5 is raised
				// to 0.5, so 1.0, which gives 0, becomes 0.5.
				marginalityCoof = valueFloat * 100f - 100f;
				marginalityCoof = ((!(marginalityCoof < 0.5f)) ? marginalityCoof : 0.5f);
			}
			subCategoryId = bundle.GetValueStr("store_building_stuff_subcategory_id_bundle_key");
			BaseRefBookResponse.BuildingLevel currentBuildingLevelData = (BaseRefBookResponse.BuildingLevel)bundle.GetValueObject("store_building_border_margin_bundle_key");
			string valueStr = bundle.GetValueStr("store_products_all_count_key");
			int valueInt = bundle.GetValueInt("store_products_excluded_count_key");
			// A total that fails to parse stays 0. The selected count starts as the total minus
			// those already excluded, so 30 and 4 give 26.
			totalCount = 0;
			int.TryParse(valueStr, out totalCount);
			selectedCount = totalCount - valueInt;
			this.currentBuildingLevelData = currentBuildingLevelData;
			InitList(productPreviewData.data.values, marginalityCoof, currentBuildingLevelData);
			CheckSaveButtonState();
		}
		TutorialController.Instance.SetMarginSliderRt(marginSliderWidget.GetMarginSliderRt());
		// An empty action replaces the one set by the previous popup, so a tutorial execution step
		// does nothing here.
		TutorialController.Instance.ExecutionAction = delegate
		{
		};
		base.OnStartPopup(bundle);
	}

	public override void OnOpenAnimationEnd()
	{
		base.OnOpenAnimationEnd();
		TutorialController.Instance.TrySwitchStepForCurrentScenario("shop_", 4);
	}

	private void UpdateTotalCountText()
	{
		string text = selectedCount + "/" + totalCount;
		itemsCountTxt.text = text + " " + ScriptLocalization.title_store_items;
	}

	private void InitList(Dictionary<string, GetProductPreviewResponse.ProductStuff> products, float marginalityCoof, BaseRefBookResponse.BuildingLevel currentBuildingLevelData)
	{
		UpdateTotalCountText();
		marginSliderWidget.Init(marginalityCoof, currentBuildingLevelData);
		stuffList = new List<GetProductPreviewResponse.ProductStuff>();
		foreach (KeyValuePair<string, GetProductPreviewResponse.ProductStuff> product in products)
		{
			GetProductPreviewResponse.ProductStuff value = product.Value;
			stuffList.Add(value);
		}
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

	public float GetMarginalityCoof()
	{
		return marginalityCoof;
	}

	public string GetSubcategoryid()
	{
		return subCategoryId;
	}

	public void OnMarginCoofChanged(float value)
	{
		marginalityCoof = value;
		UpdateListItemsUI(marginalityCoof);
		// This enables saving even when there are no pending product changes. The next
		// CheckSaveButtonState call looks only at the pending list.
		saveButton.interactable = true;
	}

	public void UpdateListItemsUI(float margin)
	{
		// Walks the content's child transforms and updates only those that carry a StoreStuffItem.
		foreach (RectTransform item in content)
		{
			if (item.gameObject.GetComponent<StoreStuffItem>() != null)
			{
				item.gameObject.GetComponent<StoreStuffItem>().UpdateMarginPriceUI(margin);
			}
		}
	}

	public void OnTutorialFinished(bool isFinished)
	{
		if (isFinished)
		{
			handImage.gameObject.SetActive(false);
		}
	}

	public void ShowTutorial()
	{
		if (!TutorialController.Instance.IsTutorialCompleted())
		{
			handImage.gameObject.SetActive(true);
			Sequence sequence = DOTween.Sequence();
			// A relative bob of 100 units up and then back down over one second, looped forever.
			sequence.Insert(0f, handImage.rectTransform.DOAnchorPosY(100f, 0.5f).SetRelative());
			sequence.Insert(0.5f, handImage.rectTransform.DOAnchorPosY(-100f, 0.5f).SetRelative());
			sequence.SetLoops(-1);
		}
		else
		{
			handImage.gameObject.SetActive(false);
		}
	}

	public void OnSaveProductsClick()
	{
		ScreenController.Instance.ShowLoader();
		System.Action<bool> action = delegate(bool isSaved)
		{
			if (isSaved)
			{
				ScreenController.Instance.HideLoader();
				ScreenController.Instance.toast.ShowToast(ScriptLocalization.store_collection_popup_products_updated);
				// Converts the percent back to a multiplier: 20 becomes 1 + 0.2 = 1.2, and 0 stays
				// 1.
				float marginalityCoof = 1f;
				if (this.marginalityCoof != 0f)
				{
					marginalityCoof += this.marginalityCoof / 100f;
				}
				StoreBuildingPopup.Instance.UpdateSubCategoryMargin(marginalityCoof);
				// Writing the saved states into stuffList makes them the new baseline for
				// IsStartStateSame before the pending list is cleared.
				foreach (GetProductPreviewResponse.ProductStuff stuff in stuffList)
				{
					foreach (ManageProductsRequest.ExcludedProduct excludedProduct in excludedProductList)
					{
						if (stuff.ID.Equals(excludedProduct.product_id))
						{
							stuff.is_disabled = excludedProduct.is_disabled;
						}
					}
				}
				excludedProductList.Clear();
				CheckSaveButtonState();
			}
			else
			{
				ScreenController.Instance.HideLoader();
			}
		};
		ManageProductsRequest manageProductsRequest = new ManageProductsRequest();
		manageProductsRequest.category_id = subCategoryId;
		// The shop and user ids come from JSON stored in player preferences, and that JSON is
		// deserialized again on every save.
		manageProductsRequest.shop_id = JsonConvert.DeserializeObject<GetShopResponse>(PlayerPrefsHelper.GetShop()).data.shop.id;
		manageProductsRequest.user_id = JsonConvert.DeserializeObject<UserGetInfoResponse>(PlayerPrefsHelper.GetUserInfo()).data.user.id;
		manageProductsRequest.excluded_products = excludedProductList;
		RestController.Instance.ManageProductDisable(manageProductsRequest, action);
	}

	public void OnProductManage(string productId, int isEnable)
	{
		// A product that is already pending is dropped if its new value equals its original
		// is_disabled; otherwise its pending value is updated. A product not yet pending is added.
		// For example, if the original is 0, toggling to 1 adds the product and toggling back to 0
		// removes it.
		if (IsProductExsists(productId))
		{
			if (IsStartStateSame(productId, isEnable))
			{
				foreach (ManageProductsRequest.ExcludedProduct excludedProduct in excludedProductList)
				{
					if (excludedProduct.product_id.Equals(productId))
					{
						excludedProductList.Remove(excludedProduct);
						break;
					}
				}
			}
			else
			{
				foreach (ManageProductsRequest.ExcludedProduct excludedProduct in excludedProductList)
				{
					if (excludedProduct.product_id.Equals(productId))
					{
						excludedProduct.is_disabled = isEnable;
						break;
					}
				}
			}
		}
		else
		{
			ManageProductsRequest.ExcludedProduct newExcludedProduct = new ManageProductsRequest.ExcludedProduct();
			newExcludedProduct.product_id = productId;
			newExcludedProduct.is_disabled = isEnable;
			excludedProductList.Add(newExcludedProduct);
		}
		// A value of 1 lowers the selected count and any other value raises it, so 26/30 becomes
		// 25/30 when a product is switched off.
		if (isEnable == 1)
		{
			selectedCount--;
		}
		else
		{
			selectedCount++;
		}
		UpdateTotalCountText();
		CheckSaveButtonState();
	}

	public bool IsProductExsists(string productId)
	{
		bool result = false;
		foreach (ManageProductsRequest.ExcludedProduct excludedProduct in excludedProductList)
		{
			if (excludedProduct.product_id.Equals(productId))
			{
				return true;
			}
		}
		return result;
	}

	private bool IsStartStateSame(string productId, int isEnable)
	{
		foreach (GetProductPreviewResponse.ProductStuff stuff in stuffList)
		{
			// Compares against the state loaded with the list, or the state from the last
			// successful save, never against a pending value.
			if (stuff.ID.Equals(productId) && stuff.is_disabled == isEnable)
			{
				return true;
			}
		}
		return false;
	}

	public void CheckSaveButtonState()
	{
		// The save button is enabled only while pending product changes exist.
		if (excludedProductList.Count > 0)
		{
			saveButton.interactable = true;
		}
		else
		{
			saveButton.interactable = false;
		}
	}
}
