/*
 * Builds a grid with one ProductItem per subcategory, pre-selects the subcategories the user
 * already saved, and prepares the request that saves the choices. InitGrid destroys the previous
 * items before creating new ones. Events from the stuff panel keep the toggles and count texts in
 * sync. AddOrUpdateCategories writes the chosen subcategories, plus delete markers for saved ones
 * no longer chosen, into the first category of initialShopData, and then sends the request. The
 * response hides the loader and moves registration on one step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class ProductsGridScrollRect : MonoBehaviour {
	public GameObject transformGridParentGO;
	private List<ProductItem> productItemList;
	private List<CategoryListResponse.Category> choosenCategory;

	private string choosenCategoryId;
	private string serverUserCategoryId;

	/// <summary>
	/// Example: A and B are chosen and the user had saved B and C. The result is A, B, then C with
	/// isDelete 1.
	/// </summary>
	public void AddOrUpdateCategories(Dictionary<string, GetCategoriesTreeResponse.SubCategory> userSubCategories){
		ScreenController.Instance.ShowLoader();
		List<InitialShop.SubCategoryChooseData> subCategoydata = new List<InitialShop.SubCategoryChooseData>();
		for (int i = 0; i < productItemList.Count; i++) {
			if (productItemList [i].IsChoosen ()) {
				InitialShop.SubCategoryChooseData sub = new InitialShop.SubCategoryChooseData ();
				sub.id = productItemList [i].GetCategory ().id;
				sub.marginality_coof = null;
				subCategoydata.Add (sub);
			}
		}
		foreach (KeyValuePair<string,GetCategoriesTreeResponse.SubCategory> pair in userSubCategories) {
			bool isExist = false;
			for (int i = 0; i < subCategoydata.Count; i++) {
				if(pair.Key.Equals(subCategoydata[i].id)){
					isExist = true;
				}
			}
			if (!isExist) {
				InitialShop.SubCategoryChooseData sub = new InitialShop.SubCategoryChooseData ();
				sub.id = pair.Key;
				sub.marginality_coof = null;
				sub.isDelete = 1;
				subCategoydata.Add (sub);
			}
		}

		// Replaces the whole subcategory list; productItemList must already exist from InitGrid.
		UserData.Instance.initialShopData.categories [0].subCategories = subCategoydata;

		// Must run before the request is sent, because it may append a delete entry to the same
		// categories list.
		RemoveFromServerIfExist ();

		RestController.Instance.AddOrUpdateShopCategoriesRequest(UserData.Instance.initialShopData.categories);
	}



	public void OnAddOrUpdateShopCategoriesResponse(BaseResponse response){
		ScreenController.Instance.HideLoader ();
		RegistrationStepsScreen.Instance.SetCurrentStep (RegistrationStepsScreen.Instance.GetCurrentStep() + 1, true);
	}

	private void Start(){

		RegistrationEvents.Instance.storeProductStuffClickEvent += OnSubCategoryStuffChoosen;

	}

	void OnDestroy(){

		RegistrationEvents.Instance.storeProductStuffClickEvent -= OnSubCategoryStuffChoosen;

	}

	/// <summary>
	/// The handlers are attached only while the object is enabled, so a response that arrives while
	/// it is disabled is not handled here.
	/// </summary>
	private void OnEnable(){
		RestEvents.Instance.addOrUpdateCategoriesResponseAction += OnAddOrUpdateShopCategoriesResponse;
		RestEvents.Instance.onProductSelectedCountAction += OnUpdateExcludeCount;
	}

	private void OnDisable(){
		RestEvents.Instance.addOrUpdateCategoriesResponseAction -= OnAddOrUpdateShopCategoriesResponse;
		RestEvents.Instance.onProductSelectedCountAction -= OnUpdateExcludeCount;
	}


	public void InitGrid(Dictionary<string,CategoryListResponse.Category> subCategories, Dictionary<string,GetCategoriesTreeResponse.SubCategory> userSubCategories, string choosenCategoryId, string serverUserCategoryId){
		this.choosenCategoryId = choosenCategoryId;
		this.serverUserCategoryId = serverUserCategoryId;

		// Destroys the old items before the list is replaced, so repeated InitGrid calls do not
		// stack items.
		ClearGameObjectsList ();

		productItemList = new List<ProductItem>();

		foreach (KeyValuePair<string,CategoryListResponse.Category> pair in subCategories) {

			GameObject listItem = InitItemPrefab ("ProductItem");

			ProductItem itemBl = listItem.GetComponent<ProductItem> ();
			itemBl.InitPorductItem (pair.Value);

			productItemList.Add (itemBl);

			listItem.gameObject.SetActive (true);
		}


		SelectUserItems (userSubCategories);
	}

	public void SetProductTogglesClickable(bool clickable){

		for (int i = 0; i < productItemList.Count; i++) {
			productItemList [i].SetToggleClickable (clickable);
		}

	}


	private GameObject InitItemPrefab(string prefabName)
	{
		GameObject listItem;
		listItem = Instantiate(Resources.Load("Prefabs/ListItems/Registration/"+prefabName), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

		listItem.transform.SetParent (transformGridParentGO.transform);

		RectTransform panelRectTransform = listItem.GetComponent<RectTransform>();
		panelRectTransform.offsetMin = new Vector2(0, 0);
		panelRectTransform.offsetMax = new Vector2(0, 0);
		panelRectTransform.localScale = new Vector3(1,1,1);
		// Sets a fixed 100 by 100 size after the offsets are zeroed.
		panelRectTransform.sizeDelta = new Vector2(100,100);
		panelRectTransform.localPosition = new Vector3(panelRectTransform.localPosition.x, panelRectTransform.localPosition.y, 0);

		return listItem;
	}

	public void OnSubCategoryStuffChoosen(CategoryListResponse.Category category, bool isChoosen){
		for (int i = 0; i < productItemList.Count; i++) {

			if (productItemList [i].GetCategory ().id.Equals (category.id)) {
				// SetToggleEnable is called only when the state actually differs.
				if (productItemList [i].IsChoosen () != isChoosen) {
					productItemList [i].SetToggleEnable (isChoosen);
				}
			}

		}
	}

	public void ClearGameObjectsList(){
		if (productItemList != null) {
			foreach (ProductItem listItem in productItemList){
				// Items already destroyed compare equal to null in Unity, so they are skipped.
				if (listItem != null && listItem.gameObject != null) {Destroy (listItem.gameObject);}
			}
		}
	}


	private void SelectUserItems(Dictionary<string,GetCategoriesTreeResponse.SubCategory> userSubCategories){
		foreach (KeyValuePair<string,GetCategoriesTreeResponse.SubCategory> pair in userSubCategories) {
			for (int i = 0; i < productItemList.Count; i++) {
				if (pair.Key.Equals (productItemList [i].GetCategory ().id)) {
					productItemList [i].SetToggleEnable (true);
					Debug.Log ("SelectUserItems");
				}
			}
		}
	}

	private void RemoveFromServerIfExist(){
		// Needs serverUserCategoryId to be non-null; an empty string means no saved category.
		// Example: saved "7" and chosen "9" adds {id "7", isDelete 1}.
		if (!serverUserCategoryId.Equals (string.Empty) && !choosenCategoryId.Equals (serverUserCategoryId)) {
			InitialShop.CategoryChooseData sub = new InitialShop.CategoryChooseData ();
			sub.id = serverUserCategoryId;
			sub.isDelete = 1;
			UserData.Instance.initialShopData.categories.Add (sub);
		}
	}

	public void OnUpdateExcludeCount(string collectionId, int selectedCount){
		foreach (ProductItem item in productItemList) {
			
			if (item.GetCategory().id.Equals(collectionId)) {
				item.UpdateCountText (selectedCount);
			}


		}
	}

}
