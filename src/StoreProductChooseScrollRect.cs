/*
 * Lists every subcategory returned by the server as an item and tracks which of them the shop
 * owns, taking the categoriesTree list from StoreBuildingPopup as the owned set.
 * MarkAddedCategories sets each subcategory's is_collection_added flag from that set, and each
 * item reports its state through IsCollectionAdded. Saving compares those states with the owned
 * set and sends one add-or-update request with the additions and removals for the stored category
 * id. UpdateMaxLimit and SetCollectionCount disable the unflagged items once the limit held by
 * ChooseCategoriesPanel is reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

public class StoreProductChooseScrollRect : MonoBehaviour {
    /// <summary>
    /// InitItemPrefab in this class loads STORE_PATH under Prefabs/ListItems.
    /// </summary>
    public static string STORE_PATH = "StoreBuildingPopup/StoreProductChooseItem";
    public static string MARKETING_PATH = "Map/MarketingProductItem";

    private List<StoreProductChooseItem> productItemList;
    private List<GetCategoriesTreeResponse.SubCategory> categoriesTree;
    private SubCategoryListResponse subCategoriesList;

    public GameObject transformParentGO;
    public ChooseCategoriesPanel chooseCategoriesPanel;

    private int categoryId;

    private static StoreProductChooseScrollRect _instance;
    public static StoreProductChooseScrollRect Instance {
        get {
            return _instance;
        }
    }

    private void Awake() {
        _instance = this;
    }

    private void Destroy() {
        ClearGameObjectsList();
    }

    public void OnSaveClick() {
        UpdateCollectionOnServer();
    }

    /// <summary>
    /// Flags are set before the items are built from the same subcategory objects. The panel gets
    /// the limit and the owned count, and one item is created per server subcategory in dictionary
    /// enumeration order.
    /// </summary>
    public void InitCategoryItems(SubCategoryListResponse subCategoriesList, List<GetCategoriesTreeResponse.SubCategory> categoriesTree, int maxCategories, int categoryId) {
        MarkAddedCategories(subCategoriesList, categoriesTree);
        this.subCategoriesList = subCategoriesList;
        this.categoriesTree = categoriesTree;

        chooseCategoriesPanel.Init(maxCategories, categoriesTree.Count);
        productItemList = new List<StoreProductChooseItem>();
        foreach (KeyValuePair<string, SubCategoryListResponse.SubCategory> subCategory in subCategoriesList.data.categories) {
            GameObject productItem = InitItemPrefab(STORE_PATH);
            StoreProductChooseItem storeProductItem = productItem.GetComponent<StoreProductChooseItem>();
            storeProductItem.InitItem(subCategory.Value);
            productItemList.Add(storeProductItem);
            storeProductItem.gameObject.SetActive(true);
        }

        // Every save goes to the category whose subcategories are listed, also while none of them
        // is owned.
        this.categoryId = categoryId;

        UpdateMaxLimit();
    }

    /// <summary>
    /// Items are re-initialized by position: the i-th item gets the i-th value of the categories
    /// dictionary, which lines up because productItemList was built by enumerating that dictionary.
    /// With three subcategories, item 0 gets value 0, item 1 value 1, item 2 value 2.
    /// </summary>
    public void RefreshAddedCategories(List<GetCategoriesTreeResponse.SubCategory> categoriesTree) {
        this.categoriesTree = categoriesTree;
        MarkAddedCategories(subCategoriesList, categoriesTree);
        int i = 0;
        List<SubCategoryListResponse.SubCategory> subCategoryList = subCategoriesList.data.categories.Values.ToList();
        foreach (StoreProductChooseItem item in productItemList) {
            item.InitItem(subCategoryList[i]);
            i++;
        }

        UpdateMaxLimit();
    }

    /// <summary>
    /// Only an owned count exactly equal to the limit disables the unflagged items; nothing is
    /// re-enabled here.
    /// </summary>
    private void UpdateMaxLimit() {
        if (chooseCategoriesPanel.GetMaxCategories() == categoriesTree.Count) {
            foreach (StoreProductChooseItem singleProduct in productItemList)
                if (!singleProduct.IsCollectionAdded())
                    singleProduct.SetButtonAvailability(false);
        }
    }

    /// <summary>
    /// Clears every flag, then sets it for each server subcategory whose id matches an owned
    /// category_id; owned ids 4 and 9 flag just those two entries.
    /// </summary>
    private void MarkAddedCategories(SubCategoryListResponse subCategoriesList, List<GetCategoriesTreeResponse.SubCategory> categoriesTree) {
        foreach (KeyValuePair<string, SubCategoryListResponse.SubCategory> subCategory in subCategoriesList.data.categories) {
            subCategory.Value.is_collection_added = false;
        }
        foreach (GetCategoriesTreeResponse.SubCategory singleCategory in categoriesTree) {
            foreach (KeyValuePair<string, SubCategoryListResponse.SubCategory> subCategory in subCategoriesList.data.categories) {
                if (singleCategory.category_id == subCategory.Value.id) {
                    subCategory.Value.is_collection_added = true;
                }
            }
        }
    }

    /// <summary>
    /// Loads the prefab from Resources, parents it under transformParentGO, resets its offsets and
    /// scale, fixes its size at 314 by 410 and sets its local z to 0.
    /// </summary>
    private GameObject InitItemPrefab(string prefabName) {
        GameObject instancedResource =
            Instantiate(Resources.Load("Prefabs/ListItems/" + prefabName), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        instancedResource.transform.SetParent(transformParentGO.transform);
        RectTransform rect = instancedResource.GetComponent<RectTransform>();
        rect.offsetMin = new Vector2(0, 0);
        rect.offsetMax = new Vector2(0, 0);
        rect.localScale = new Vector3(1, 1);
        rect.sizeDelta = new Vector2(314f, 410f);
        rect.localPosition = new Vector3(rect.localPosition.x, rect.localPosition.y, 0);
        return instancedResource;
    }

    /// <summary>
    /// Destroys the item objects but leaves the list holding their references.
    /// </summary>
    public void ClearGameObjectsList() {
        if (productItemList != null) {
            foreach (StoreProductChooseItem item in productItemList) {
                Destroy(item.gameObject);
            }
        }
    }

    /// <summary>
    /// Replaces the data of each item whose subcategory id matches.
    /// </summary>
    public void SetSubcategory(SubCategoryListResponse.SubCategory subCategory) {
        if (productItemList != null) {
            for (int i = 0; i < productItemList.Count; i++) {
                if (subCategory.id == productItemList[i].GetSubcategory().id) {
                    productItemList[i].SetSubcategory(subCategory);
                }
            }
        }
    }

    /// <summary>
    /// At or above the limit, unflagged items are disabled; below it, every item is enabled again,
    /// flagged ones included.
    /// </summary>
    public void SetCollectionCount(int addedCount) {
        chooseCategoriesPanel.SetCurrentAddedCategories(addedCount);

        if (addedCount >= chooseCategoriesPanel.GetMaxCategories()) {
            foreach (StoreProductChooseItem singleProduct in productItemList)
                if (!singleProduct.IsCollectionAdded())
                    singleProduct.SetButtonAvailability(false);
        } else {
            foreach (StoreProductChooseItem singleProduct in productItemList) {
                singleProduct.SetButtonAvailability(true);
            }
        }
    }

    public int GetCurrentAddedCollectionsCount() {
        return chooseCategoriesPanel.GetCurrentAddedCategories();
    }

    /// <summary>
    /// Additions are listed before removals, all under the category id stored by InitCategoryItems.
    /// With no change, a toast appears and nothing is sent; after a send, StoreBuildingPopup hides
    /// the loader when it parses a category tree.
    /// </summary>
    public void UpdateCollectionOnServer() {
        List<InitialShop.CategoryChooseData> categoryDataList = new List<InitialShop.CategoryChooseData>();
        List<InitialShop.SubCategoryChooseData> subCategories = new List<InitialShop.SubCategoryChooseData>();

        AddCollectionNeedAdd(subCategories);
        AddCollectionNeedRemove(subCategories);

        if (subCategories.Count > 0) {
            InitialShop.CategoryChooseData categoryData = new InitialShop.CategoryChooseData();
            categoryData.id = categoryId.ToString();
            categoryData.subCategories = subCategories;
            categoryDataList.Add(categoryData);
            ScreenController.Instance.ShowLoader();
            RestController.Instance.AddOrUpdateShopCategoriesRequest(categoryDataList);
        } else {
            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.store_popup_add_collection_updated, SFErrorType.info, 2f);
        }
    }

    /// <summary>
    /// An item is an addition when it reports itself added and its id is absent from the owned set;
    /// its margin is sent as null. Owned 4 with added 4 and 7 sends only 7.
    /// </summary>
    private void AddCollectionNeedAdd(List<InitialShop.SubCategoryChooseData> subCategories) {
        foreach (StoreProductChooseItem item in productItemList) {
            if (item.IsCollectionAdded() && IsNewAdded(item.GetSubcategory().id)) {
                InitialShop.SubCategoryChooseData subCategory = new InitialShop.SubCategoryChooseData();
                subCategory.id = item.GetSubcategory().id.ToString();
                subCategory.marginality_coof = null;
                subCategories.Add(subCategory);
                Debug.Log("AddCollectionNeedAdd: " + subCategory.id);
            }
        }
    }

    private bool IsNewAdded(int id) {
        foreach (GetCategoriesTreeResponse.SubCategory subCategory in categoriesTree) {
            if (id == subCategory.category_id) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// An item is a removal when its id is in the owned set and it no longer reports itself added;
    /// it is sent with isDelete 1. Owned 4 and 9 with only 4 added sends 9 for deletion.
    /// </summary>
    private void AddCollectionNeedRemove(List<InitialShop.SubCategoryChooseData> subCategories) {
        foreach (StoreProductChooseItem item in productItemList) {
            foreach (GetCategoriesTreeResponse.SubCategory subCategory in categoriesTree) {
                if (subCategory.category_id == item.GetSubcategory().id && !item.IsCollectionAdded()) {
                    InitialShop.SubCategoryChooseData subCategoryChoose = new InitialShop.SubCategoryChooseData();
                    subCategoryChoose.id = item.GetSubcategory().id.ToString();
                    subCategoryChoose.marginality_coof = null;
                    subCategoryChoose.isDelete = 1;
                    subCategories.Add(subCategoryChoose);
                }
            }
        }
    }
}
