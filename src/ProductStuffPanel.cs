/*
 * Shows the products of one category in a recycled vertical list, records which products the user
 * switches on or off, and sends those pending changes to the server on save. InitStuffPanel must
 * run first: it creates the pending list, sets the counter text and requests the first page of 200
 * previews. The preview response event fills stuffList, and LoadMore appends further pages. While
 * the panel is enabled, onProductManageAction events update the pending list and the selected
 * count. OnSaveProductsClick posts the pending list, and on success copies the saved states into
 * stuffList and empties the list.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using UniRx;
using Newtonsoft.Json;
using System.Collections.Generic;

public class ProductStuffPanel : MonoBehaviour {

	public Toggle chooseToggle;
	public Text toggleLable;
	public Text titleTxt;
	public Text itemsCounteTxt;
	public LoopVerticalScrollRect loopVerticalScroll;
	public RectTransform contentRectTransform;
	public Button saveButton;

	private CategoryListResponse.Category category;
	private List<GetProductPreviewResponse.ProductStuff> stuffList;

	/// <summary>
	/// Guard that is false while InitStuffPanel sets chooseToggle.isOn, so that setting the toggle
	/// in code does not raise the store-click event and close the panel.
	/// </summary>
	private bool isUserTogg;

	/// <summary>
	/// Unsaved changes, at most one entry per product id; the save button is interactable only
	/// while this list is non-empty.
	/// </summary>
	private List<ManageProductsRequest.ExcludedProduct> excludedProductList;

	/// <summary>
	/// Count shown as chosen, changed by one for each product toggle.
	/// </summary>
	private int selectedCount;

	private static ProductStuffPanel _instance;
	public static ProductStuffPanel Instance{
		get{ return _instance;}	
	}

	void Awake(){
		_instance = this;
	}

	private void Start(){


		RegistrationEvents.Instance.productStuffListCloseEvent += OnStuffPanelCloseClick;

		RestEvents.Instance.getProductPreviewResponseAction += OnProductPreviewResposne;

	}

	void OnDestroy(){


		RegistrationEvents.Instance.productStuffListCloseEvent -= OnStuffPanelCloseClick;

		RestEvents.Instance.getProductPreviewResponseAction -= OnProductPreviewResposne;

	}

	private void OnEnable(){
		RestEvents.Instance.onProductManageAction += OnProductManage;
	}

	private void OnDisable(){
		RestEvents.Instance.onProductManageAction -= OnProductManage;
	}

	public void OnStuffPanelCloseClick(){
		gameObject.SetActive (false);
	}

	public void InitStuffPanel(CategoryListResponse.Category category, bool isChoosen){
		excludedProductList = new List<ManageProductsRequest.ExcludedProduct> ();
		this.category = category;
		titleTxt.text = category.name;


		// For example, 50 items with 5 excluded gives 45, shown as "45/50".
		selectedCount = category.items_total - category.excluded_products_count;

		UpdateProductCountTxt ();
		isUserTogg = false;
		loopVerticalScroll.ClearCells ();
		RestController.Instance.GetProductPreviewRequest (category.id, 0, 200, "-");


		chooseToggle.isOn = isChoosen;
		// When the grid already holds its maximum of chosen categories, an unchosen category
		// cannot be chosen here. A chosen one stays interactable so it can still be unchosen.
		if (ProductsGridPanel.Instance.GetCurrentChoosenCount () == ProductsGridPanel.Instance.maxChooseCount && !isChoosen) {
			chooseToggle.interactable = false;
		} else {
			chooseToggle.interactable = true;
		}
		
		isUserTogg = true;

		CheckSaveButtonState ();
	}



	public void OnClosePanelClick(){
		RegistrationEvents.Instance.OnStuffListCloseClick ();
	}

	private void UpdateProductCountTxt(){
		itemsCounteTxt.text = selectedCount + "/" + category.items_total + " " + ScriptLocalization.title_store_items;
	}

	public void OnToggleChanged(bool isEnable){
		if(isEnable){
			toggleLable.text = ScriptLocalization.button_choose_products_chosen;
		} else {
			toggleLable.text = ScriptLocalization.button_choose_products_choose;
		}
		// Only a change made by the user reports the choice to the grid and closes the panel.
		if (isUserTogg) {
			RegistrationEvents.Instance.OnStoreProductStuffItemClick (category, isEnable);

			OnClosePanelClick ();
		}
	}

	public void OnProductPreviewResposne(GetProductPreviewResponse response){
		InitList (response.data.values);
	}


	private void InitList(Dictionary<string, GetProductPreviewResponse.ProductStuff> products){
		stuffList = new List<GetProductPreviewResponse.ProductStuff> ();
		foreach (KeyValuePair<string,GetProductPreviewResponse.ProductStuff> pair in products) {
			GetProductPreviewResponse.ProductStuff stuff = pair.Value;
			stuffList.Add (stuff);
		}

		// products.Count equals stuffList.Count at this point, because every entry was just
		// copied.
		loopVerticalScroll.totalCount = products.Count;

			

		loopVerticalScroll.RefreshCells ();

		contentRectTransform.localPosition = new Vector2(0, contentRectTransform.localPosition.y - 0.1f);
	}

	public List<GetProductPreviewResponse.ProductStuff> GetStuffList(){
		return stuffList;
	}


	#region Additional Loading


	public void LoadAdditionalStuff(int idx){

	}

	public void LoadMore(){
		// A list size that is a whole multiple of 200 is treated as a sign that more pages may
		// exist. With 400 items the next request starts at offset 400; with 350 items nothing is
		// requested.
		if (stuffList.Count % 200 == 0) {
			ObservableWWW.Get (URLHelper.GetProductPreviewURL (category.id, stuffList.Count, 200, "-"), URLHelper.GetDefaultAuthoriazationHeaders ()).Subscribe (
				x => {
					ParseAdditional(x);
				}, 
				ex => {
					// WWW errors go to the shared response handler; any other exception is only
					// logged.
					var wwwError = ex as WWWErrorException;
					if (wwwError != null)
						RestController.Instance.responseHandler.BaseResponseError(wwwError);
					else
						Debug.LogException(ex);
				} );
		}
	}

	public void ParseAdditional(string x){
		GetProductPreviewResponse response = JsonConvert.DeserializeObject<GetProductPreviewResponse> (x);
		if (response.IsStatusOk ()) {
			response = RestController.Instance.responseHandler.ExtractProductPreviewResponse (response);
			foreach (KeyValuePair<string,GetProductPreviewResponse.ProductStuff> pair in response.data.values) {
				GetProductPreviewResponse.ProductStuff stuff = pair.Value;
				stuffList.Add (stuff);
			}

			// The total comes from the whole accumulated list, not just the new page, so earlier
			// rows stay visible.
			loopVerticalScroll.totalCount = stuffList.Count;
			loopVerticalScroll.RefreshCells ();
		} else {
			RestController.Instance.responseHandler.BaseResponseError(response);
		}
	}


	#endregion



	public void OnSaveProductsClick(){
		ScreenController.Instance.ShowLoader();
		System.Action<bool> action = delegate(bool isSaved){

			if(isSaved){
				ScreenController.Instance.HideLoader();
				ScreenController.Instance.toast.ShowToast(ScriptLocalization.store_collection_popup_products_updated, SFErrorType.info, 2f);
				// Copying the saved states into stuffList makes them the new baseline that
				// IsStartStateSame compares against.
				foreach (GetProductPreviewResponse.ProductStuff stuff in stuffList) {
					foreach (ManageProductsRequest.ExcludedProduct product in excludedProductList) {
						if (stuff.ID.Equals (product.product_id)) {
							stuff.is_disabled = product.is_disabled;
						}
					}
				}

				excludedProductList.Clear ();

				CheckSaveButtonState ();

				// Broadcasts the new count so the matching grid item can update its text.
				RestEvents.Instance.OnProductSelecetedCount (category.id, selectedCount);
			} else {
				ScreenController.Instance.HideLoader();
			}

		};

		ManageProductsRequest request = new ManageProductsRequest ();
		request.category_id = category.id;
		request.shop_id = UserData.Instance.shopId;
		request.user_id = PlayerPrefsHelper.GetUserId();
		request.excluded_products = excludedProductList;
		RestController.Instance.ManageProductDisable (request, action);
	}

	/// <summary>
	/// isEnable is stored as is_disabled, and a value of 1 lowers selectedCount, so 1 marks a
	/// product as switched off.
	/// </summary>
	public void OnProductManage(string productId, int isEnable){

		if (IsProductExsists (productId)) {
			// A product switched back to its starting state has its pending entry removed.
			// Example: a product loaded with is_disabled 0 is switched off (1) and gets an entry;
			// switching it back (0) matches the start, so the entry is dropped.
			if (IsStartStateSame (productId, isEnable)) {
				foreach (ManageProductsRequest.ExcludedProduct product in excludedProductList) {
					if (product.product_id.Equals (productId)) {
						excludedProductList.Remove (product);
						break;
					}
				}
			} else {
				foreach (ManageProductsRequest.ExcludedProduct product in excludedProductList) {
					if (product.product_id.Equals (productId)) {
						product.is_disabled = isEnable;
						break;
					}
				}
			}
		} else {
			ManageProductsRequest.ExcludedProduct product = new ManageProductsRequest.ExcludedProduct ();
			product.product_id = productId;
			product.is_disabled = isEnable;

			excludedProductList.Add (product);
		}

		if (isEnable == 1) {
			selectedCount--;
		} else {
			selectedCount++;
		}

		UpdateProductCountTxt ();

		CheckSaveButtonState ();
	}

	public bool IsProductExsists(string productId){
		bool isExsists = false;

		foreach (ManageProductsRequest.ExcludedProduct product in excludedProductList) {
			if (product.product_id.Equals (productId)) {
				return true;
			}
		}

		return isExsists;
	}

	/// <summary>
	/// Also returns false when the id is not in stuffList.
	/// </summary>
	private bool IsStartStateSame(string productId, int isEnable){
		foreach (GetProductPreviewResponse.ProductStuff stuff in stuffList) {
			if (stuff.ID.Equals (productId)) {
				if (stuff.is_disabled == isEnable) {
					return true;
				}
			}
		}
		return false;
	}

	public void CheckSaveButtonState(){
		if (excludedProductList.Count > 0) {
			saveButton.interactable = true;
		} else {
			saveButton.interactable = false;
		}
	}

}
