/*
 * Runs the product-category step. Init resets the chosen count and extracts the user's existing
 * subcategories for the chosen category. It then hands those, with the full category list, to the
 * grid scroll rect. The grid reports the chosen count through productChoosenItemsEvent, which is
 * attached while the panel is enabled. OnItemsChoosen updates the "x/max" counter, locks the
 * toggles at the maximum and enables next only when at least one item is chosen.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ProductsGridPanel : MonoBehaviour {

	/// <summary>
	/// This default of 3 is used until Init replaces it with maxSubCategories.
	/// </summary>
	public int maxChooseCount = 3;

	private int currentChoosenCount = 0;

	void Start () 
	{
	}

	void Destroy()
	{
	}

	public ProductsGridScrollRect productsGridScrollRect;

	public Text choosenCountText;

	public Text shopNameText;
	public Text categoryText;
	public Image shopLogoImg;
	

	private GetCategoriesTreeResponse userCategoryTree;
	private Dictionary<string, GetCategoriesTreeResponse.SubCategory> userSubCategories;
	
	/// <summary>
	/// Set from the first category of the user's tree during extraction, and read when the grid is
	/// initialised.
	/// </summary>
	private string userServerCategoryId = string.Empty;
	
	private static ProductsGridPanel _instance;
	void Awake()
	{
		_instance = this;
	}
	
	public static ProductsGridPanel Instance
	{
		get{return _instance;}
	}

	void OnEnable()
	{
		RegistrationEvents.Instance.productChoosenItemsEvent += OnItemsChoosen;

		if(UserData.Instance.initialShopData != null)
		{
			shopNameText.text = UserData.Instance.initialShopData.Name;
			categoryText.text = UserData.Instance.choosenCategoryName;
			shopLogoImg.sprite = UserData.Instance.userLogoSprite;
		}
	}

	void OnDisable()
	{
		RegistrationEvents.Instance.productChoosenItemsEvent -= OnItemsChoosen;
	}

	public int GetCurrentChoosenCount()
	{
		return currentChoosenCount;
	}

	public void Init(CategoryListResponse subCategoryResponse, GetCategoriesTreeResponse userCategoryTree, int maxSubCategories, string choosenCategoryId)
	{
		currentChoosenCount = 0;

		choosenCountText.text = I2.Loc.ScriptLocalization.title_choose_products_count_of_chosen + " " + 0 + "/" + maxSubCategories;

		this.userCategoryTree = userCategoryTree;
		this.maxChooseCount = maxSubCategories;
		// This must run before InitGrid, because it sets userServerCategoryId, which InitGrid
		// receives.
		userSubCategories = ExtractUserSubCategoriesFromResponse(userCategoryTree, choosenCategoryId);

		Dictionary<string, CategoryListResponse.Category> categoryValuesDic = subCategoryResponse.data.values;
		
		productsGridScrollRect.InitGrid(categoryValuesDic, userSubCategories, choosenCategoryId, userServerCategoryId);
	}

	public void OnItemsChoosen(int count)
	{
		currentChoosenCount = count;
		choosenCountText.text = I2.Loc.ScriptLocalization.title_choose_products_count_of_chosen + " " + count + "/" + maxChooseCount;
		
		//If user chooses the maximum number of categories disable buttons
		if(count == maxChooseCount)
		{
			productsGridScrollRect.SetProductTogglesClickable(false);
		}
		else
		{
			productsGridScrollRect.SetProductTogglesClickable(true);
		}
		
		//If at least one category chosen, activate next button
		if(count > 0)
		{
			RegistrationEvents.Instance.OnRegistrationControllsChange(true, true);
		}
		else
		{
			RegistrationEvents.Instance.OnRegistrationControllsChange(true, false);
		}
	}
	
	/// <summary>
	/// Only the first entry in dictionary enumeration order is examined. Its subcategories are
	/// returned only when its id equals choosenCategoryId; otherwise the result is an empty
	/// dictionary. Example: if the first category id is "12" and the chosen id is "7", the result
	/// is empty but userServerCategoryId still becomes "12".
	/// </summary>
	private Dictionary<string, GetCategoriesTreeResponse.SubCategory> ExtractUserSubCategoriesFromResponse(GetCategoriesTreeResponse userCategoryTree, string choosenCategoryId)
	{
		Dictionary<string, GetCategoriesTreeResponse.SubCategory> userSubCategories = new Dictionary<string, GetCategoriesTreeResponse.SubCategory>();
		Dictionary<string, GetCategoriesTreeResponse.Category> categoryValuesDic = userCategoryTree.data.categoryValues;
		if(categoryValuesDic != null && categoryValuesDic.Count > 0)
		{
			int i = 0;
			foreach (KeyValuePair<string, GetCategoriesTreeResponse.Category> item in categoryValuesDic)
			{
				if(i == 0)
				{
					userServerCategoryId = item.Value.category_id;
					if (item.Value.category_id.Equals(choosenCategoryId))
					{
						// If the matching category has a null subcategory map, null is returned.
						userSubCategories = item.Value.subCategoryValues;
						if (item.Value.subCategoryValues != null && item.Value.subCategoryValues.Count > 0)
						{
							userSubCategories = item.Value.subCategoryValues;
						}
					}
				}
				i++;
			}
		}

		return userSubCategories;
	}

	public void AddOrUpdateCategories()
	{
		// Passes on the subcategories extracted by the most recent Init.
		productsGridScrollRect.AddOrUpdateCategories(userSubCategories);
	}

	public void ClearList()
	{
		productsGridScrollRect.ClearGameObjectsList();
	}
}
