/*
 * Drives the product-choice registration step through a chain of requests. InitWidget asks for the
 * subcategories of the first category in initialShopData. Each response triggers the next request:
 * subcategories, then user info, then the category tree. The tree response passes all three
 * results to the grid panel and hides the loader. Clicking a grid item opens the stuff panel for
 * that category.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UniRx;
using Newtonsoft.Json;
using I2.Loc;


public class ProductsWidget : MonoBehaviour, RegistrationWidgetsInterface {

	public ProductsGridPanel productsGridPanel;

	public ProductStuffPanel productStuffPanel;


	private CategoryListResponse subCategoryListResponse;
	private int maxSubCategory;


	private string choosenCategoryId;//id   - choose category chosen user

	void OnEnable(){
		RegistrationEvents.Instance.storeProductClickEvent += OnProductItemClick;

		RestEvents.Instance.subCategoryListResponseAction += OnSubCategoriesResposne;
		RestEvents.Instance.subCategoryListResponseActionErr += OnSubCategoriesResposneErr;

		RestEvents.Instance.getUserInfoAction += OnGetUserInfoResponse;
		RestEvents.Instance.getCategoryTreeResponseAction += OnGetCategoryTreeResponse;

		// The forward control is enabled only if subcategories were already chosen.
		if (UserData.Instance.initialShopData.categories[0].subCategories != null && UserData.Instance.initialShopData.categories[0].subCategories.Count>0) {
			RegistrationEvents.Instance.OnRegistrationControllsChange (true, true);
		} else {
			RegistrationEvents.Instance.OnRegistrationControllsChange (true, false);
		}

	}

	void OnDisable(){
		RegistrationEvents.Instance.storeProductClickEvent -= OnProductItemClick;

		RestEvents.Instance.subCategoryListResponseAction -= OnSubCategoriesResposne;
		RestEvents.Instance.subCategoryListResponseActionErr -= OnSubCategoriesResposneErr;

		RestEvents.Instance.getUserInfoAction -= OnGetUserInfoResponse;
		RestEvents.Instance.getCategoryTreeResponseAction -= OnGetCategoryTreeResponse;
	}

	public void OnProductItemClick(CategoryListResponse.Category category,bool isChoosen){
		// The panel is filled before it is activated, so its fields are set before its OnEnable
		// subscribes to product events.
		productStuffPanel.InitStuffPanel (category, isChoosen);
		productStuffPanel.gameObject.SetActive (true);
	}


	public void InitWidget(Bundle bundle){
		ScreenController.Instance.ShowLoader ();
		choosenCategoryId = UserData.Instance.initialShopData.categories[0].id;
		RestController.Instance.GetSubCatigoriesRequest (choosenCategoryId);

		ShowTutorial (true);

	}


	public void ShowTutorial(bool isShow){
		if (isShow) {
			TutorialController.Instance.ShowRegistrationTuturial(ScriptLocalization.Get("registration_tutorial_collection", true, 0, true), KellyAnimation.State.GoodJob, "products");
		}
	}

	public void OnSubCategoriesResposne(CategoryListResponse resposne){
		Debug.Log(resposne);
		// Kept until the category tree arrives, because the grid needs both results.
		subCategoryListResponse = resposne;

		RestController.Instance.GetUserInfoRequest ();
	}

	public void OnSubCategoriesResposneErr(string message){
		Debug.Log (message);
		// On error the chain stops here with an empty grid and no loader.
		productsGridPanel.ClearList ();
		ScreenController.Instance.HideLoader ();
	}

	public void OnGetUserInfoResponse(UserGetInfoResponse response){
		// Stored as the limit on how many subcategories the grid allows.
		maxSubCategory = response.data.user.max_sub_category;
		RestController.Instance.GetShopCategoryTree ();
	}

	/*   USERS TREE RESPONSE FOR COLLECTIONS    */
	public void OnGetCategoryTreeResponse(GetCategoriesTreeResponse response){
		productsGridPanel.Init (subCategoryListResponse, response, maxSubCategory, choosenCategoryId);

		ScreenController.Instance.HideLoader ();
	}


	public void AddOrUpdateCategories(){
		productsGridPanel.AddOrUpdateCategories ();
	}
}
