/*
 * Takes the shop, category tree, building level, upgrade and user data that its opener packs as
 * JSON strings in a Bundle, parses them after the open animation, and fills the header, the levels
 * panel and two lists. StoreProductsScrollRect shows the subcategories the shop owns with their
 * margins, and StoreProductChooseScrollRect shows every server subcategory with an added flag.
 * OnSubCategoryClicked caches a subcategory so a later product preview response can open the stuff
 * list popup. Margin and collection changes go out as add-or-update requests, and each
 * add-or-update response event makes the popup refetch and reparse the category tree, which
 * refreshes both lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Newtonsoft.Json;
using System.Linq;
using System;
using UniRx;
using I2.Loc;

public class StoreBuildingPopup : BasePopup {

    public StoreProductsScrollRect storeProductsMarginScrollRect;
    public StoreProductChooseScrollRect storeProductChooseScrollRect;
    public StoreBuildingHeader storeHeader;
    public StoreBuildingLevelsPanel storeBuildingLevelsPanel;
    public ScrollRect bodyPanelScrollRect;

    [SerializeField]
    private GameObject buyDomainButton;

    /// <summary>
    /// These four fields are set together by OnSubCategoryClicked and read by
    /// OnProductPreviewListResponse, so a preview shows the data of the last clicked subcategory.
    /// </summary>
    private string collectionClickedTitle;
    private float marginalityCoof;
    private GetCategoriesTreeResponse.SubCategory subcategoryClicked;
    private string subCategoryClickedId;
    private List<GetCategoriesTreeResponse.SubCategory> subCategoryTreeList;

    /// <summary>
    /// First category of the latest parsed tree; its category_id is the target of margin updates
    /// and the id given to the choose list, so ParseCategoryTreeResponse must run before either is
    /// used.
    /// </summary>
    private GetCategoriesTreeResponse.Category category;
    private GetShopResponse.Shop shopData;
    /// <summary>
    /// Picked in ParseData or replaced through UpgradeLevelData, and passed on with each product
    /// preview as the border margin.
    /// </summary>
    private BaseRefBookResponse.BuildingLevel currentBuildingLevelData;

    private SubCategoryListResponse subCategoryList;

    /// <summary>
    /// Kept by OnStartPopup so the delayed coroutine can parse it.
    /// </summary>
    private Bundle bundle;

    private GetCategoriesTreeResponse.SubCategory subcategory;

    /// <summary>
    /// Replaced by ParseCategoryTreeResponse on the first load and after each refresh.
    /// </summary>
    private GetCategoriesTreeResponse categoriesTreeResposne;

    /// <summary>
    /// Set in Awake, so Instance holds the most recently awoken popup and is null before any has
    /// awoken.
    /// </summary>
    private static StoreBuildingPopup _instance;
    public static StoreBuildingPopup Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake() {
        _instance = this;
    }

    /// <summary>
    /// Parsing is scheduled only when both the shop and the category tree entries are present;
    /// otherwise the popup opens without data. The base start runs in both cases, before the
    /// delayed parse.
    /// </summary>
    public override void OnStartPopup(Bundle bundle) {
        if (bundle != null && bundle.IsContainKey("store_building_shop_bundle_key")
            && bundle.IsContainKey("store_building_categories_tree_bundle_key")) {
            this.bundle = bundle;

            StartCoroutine(AfterAnimLoadImages());
        }

        base.OnStartPopup(bundle);
    }

    public override void OnOpenAnimationEnd() {
        base.OnOpenAnimationEnd();
    }

    /// <summary>
    /// The 0.7 second wait lets parsing and item creation run after the opening animation. Once the
    /// margin list has items, its first item becomes the tutorial target, and the tutorial's action
    /// scrolls the body to the middle.
    /// </summary>
    private IEnumerator AfterAnimLoadImages() {
        yield return new WaitForSeconds(0.7f);
        ParseData(bundle);

        if (storeProductsMarginScrollRect.GetFirstProductItemRt() != null) {
            TutorialController.Instance.SetYourStoreProductRt(storeProductsMarginScrollRect.GetFirstProductItemRt());
            TutorialController.Instance.ExecutionAction = () => {
                SetScrollerToMiddle();
            };
        }

        if (TutorialController.Instance.IsTutorialCompleted()) {
            TutorialController.Instance.ShowTutorialById("shop_");
        }

    }

    /// <summary>
    /// The category tree is parsed before InitSubcategoryList because that call reads category and
    /// categoriesTreeResposne, which ParseCategoryTreeResponse sets.
    /// </summary>
    private void ParseData(Bundle bundle) {
        GetShopResponse shopResponse = JsonConvert.DeserializeObject<GetShopResponse>(bundle.GetValueStr("store_building_shop_bundle_key"));
        shopData = shopResponse.data.shop;

        ParseCategoryTreeResponse(bundle.GetValueStr("store_building_categories_tree_bundle_key"), false);

        storeProductsMarginScrollRect.ShowutorialAnim();

        int buildingLevel = bundle.GetValueInt("building_level_count_bundle_key");

        BaseRefBookResponse refBook =
            JsonConvert.DeserializeObject<BaseRefBookResponse>(bundle.GetValueStr("store_building_level_margin_bundle_key"));
        var buildingLevelsList = refBook.data.refbooks.building_levels;

        // Takes the outer building_levels entry keyed "101", then the inner entry whose key is the
        // building level as text; for level 3 the inner key is "3". With no matching outer key,
        // the dictionary passed to InitUI stays null and currentBuildingLevelData keeps its
        // previous value.
        Dictionary<string, BaseRefBookResponse.BuildingLevel> buildingLevelsDictionary = null;
        foreach (var singleBuildingLevel in buildingLevelsList) {
            if (singleBuildingLevel.Key.Equals(101.ToString())) {
                buildingLevelsDictionary = singleBuildingLevel.Value;
                foreach (var singleSubLevelDictionary in buildingLevelsDictionary) {
                    if (singleSubLevelDictionary.Key.Equals(buildingLevel.ToString())) {
                        currentBuildingLevelData = singleSubLevelDictionary.Value;
                    }
                }
            }
        }

        GetAvailableUpgradesResponse availableUpgrades =
            JsonConvert.DeserializeObject<GetAvailableUpgradesResponse>(bundle.GetValueStr("building_available_upgrades_bundle_key"));

        UserGetInfoResponse userGetInfoResponse =
            JsonConvert.DeserializeObject<UserGetInfoResponse>(bundle.GetValueStr("store_building_user_info_bundle_key"));

        // The subcategory limit comes from the user's max_sub_category field.
        InitSubcategoryList(bundle.GetValueStr("store_building_all_sub_categories_bundle_key"),
            categoriesTreeResposne.data.firestCategory.subCategoryList, userGetInfoResponse.data.user.max_sub_category);
        InitUI(shopResponse, categoriesTreeResposne, buildingLevelsDictionary, availableUpgrades, buildingLevel);
    }

    /// <summary>
    /// Hands the full server list, the owned subcategories of the first category, the limit and the
    /// category id to the choose list; int.Parse throws when category_id is not an integer.
    /// </summary>
    public void InitSubcategoryList(string response, List<GetCategoriesTreeResponse.SubCategory> categoriesTree, int maxSubcategories) {
        subCategoryList =
            JsonConvert.DeserializeObject<SubCategoryListResponse>(response);
        storeProductChooseScrollRect.InitCategoryItems(subCategoryList, categoriesTree, maxSubcategories, int.Parse(category.category_id));
    }

    public void RefreshSubcategoryList(string response) {
    }

    /// <summary>
    /// Replaces the level data that later product previews send as the border margin.
    /// </summary>
    public void UpgradeLevelData(BaseRefBookResponse.BuildingLevel currentBuildingLevelData) {
        this.currentBuildingLevelData = currentBuildingLevelData;
    }

    public void InitUI(GetShopResponse shopResponse, GetCategoriesTreeResponse categoriesTreeResposne,
        Dictionary<string, BaseRefBookResponse.BuildingLevel> levelDictionary, GetAvailableUpgradesResponse availableUpgrades, int level) {
        string shopName = shopResponse.data.shop.name;
        string address;
        string logoPath = null;

        storeBuildingLevelsPanel.Init(levelDictionary, availableUpgrades, level);

        // With no final domain, the buy button shows and the address falls back to
        // temp_domain_name, which is also written to the map screen's domain text; with a final
        // domain, the button hides and that name is the address.
        if (string.IsNullOrEmpty(shopResponse.data.shop.final_domain_name)) {
            buyDomainButton.SetActive(true);
            if (!string.IsNullOrEmpty(shopResponse.data.shop.final_domain_name)) {
                address = shopResponse.data.shop.final_domain_name;
            } else {
                address = shopResponse.data.shop.temp_domain_name;
            }
            MapScreen.Instance.domainText.text = address;
        } else {
            buyDomainButton.SetActive(false);
            address = shopResponse.data.shop.final_domain_name;
        }

        // Finds the logo URL by comparing the shop's logo content id with each clipart entry's id
        // as strings; when several match, the last wins, and with no match or no ref book logoPath
        // stays null.
        if (UserData.Instance.refBookClipart != null && shopResponse.data.shop.logo_content_item_id != null) {
            for (int i = 0; i < UserData.Instance.refBookClipart.Count; i++) {
                string content_item_bundle = UserData.Instance.refBookClipart[i].content_item_id.ToString();
                string shopLogoId = shopResponse.data.shop.logo_content_item_id.ToString();
                if (shopLogoId.Equals(content_item_bundle)) {
                    logoPath = UserData.Instance.refBookClipart[i].url;
                }
            }
        }

        string categoryName = categoriesTreeResposne.data.firestCategory.name;
        string categoryIconPath = categoriesTreeResposne.data.firestCategory.thumbnail;
        storeHeader.SetHeaderUI(shopName, logoPath, categoryName, categoryIconPath, address);
    }

    /// <summary>
    /// Both handlers are attached only while the popup is enabled, and OnDisable detaches the same
    /// two.
    /// </summary>
    private void OnEnable() {
        RestEvents.Instance.getProductPreviewResponseAction += OnProductPreviewListResponse;
        RestEvents.Instance.addOrUpdateCategoriesResponseAction += OnAddOrUpdateResponse;
    }

    private void OnDisable() {
        RestEvents.Instance.getProductPreviewResponseAction -= OnProductPreviewListResponse;
        RestEvents.Instance.addOrUpdateCategoriesResponseAction -= OnAddOrUpdateResponse;
    }

    /// <summary>
    /// After closing, the user balance is reloaded from the server without a callback.
    /// </summary>
    public void OnClosePopup() {
        ScreenController.Instance.HideCurrentPopup(true);
        EconomyController.Instance.RefreshUserBalanceFromServer(null);
    }

    /// <summary>
    /// Passes the parsed shop object, not its JSON, to the rename popup.
    /// </summary>
    public void OnChangeStoreNameAndLogo() {
        Bundle bundle = new Bundle();
        bundle.AddKey("store_building_change_shop_data_key", shopData);
        ScreenController.Instance.ShowPopupOnMap("ChangeStoreNameAndLogoPopup", bundle, true);
    }

    /// <summary>
    /// The loader is hidden in ParseAvailableDomainZones when the reply has an OK status. Failures
    /// go to the shared response error handler.
    /// </summary>
    public void OnPurchaseDomainButtonClick() {
        ScreenController.Instance.ShowLoader();
        List<RefBookEnum> list = new List<RefBookEnum>();
        list.Add(RefBookEnum.domain_zones);

        ObservableWWW.Post(URLHelper.GetRefBookURL(), URLHelper.GetRefBookBody(list), URLHelper.GetDefaultAuthoriazationHeadersPost()).Subscribe(
          x => {
              ParseAvailableDomainZones(x);
          },
          ex => {
              RestController.Instance.responseHandler.BaseResponseError((UniRx.WWWErrorException)ex);
          });
    }

    /// <summary>
    /// Only an OK status opens AddOwnDomainPopup; the bundle carries the zones, the shop and a
    /// false free-domain flag.
    /// </summary>
    public void ParseAvailableDomainZones(string domains) {

        BaseRefBookResponse refBookData = JsonConvert.DeserializeObject<BaseRefBookResponse>(domains);
        if (refBookData.IsStatusOk()) {
            ScreenController.Instance.HideLoader();
            Bundle bundle = new Bundle();
            bundle.AddKey("add_own_domain_zones_bundle_key", refBookData.data.refbooks.domain_zones);
            bundle.AddKey("domain_shop_data_bundle_key", shopData);
            bundle.AddKey("own_domain_is_free_type_bundle_key", false);
            ScreenController.Instance.ShowPopupOnMap("AddOwnDomainPopup", bundle, true);
        }
    }

    /// <summary>
    /// Builds the stuff list bundle from the state cached by OnSubCategoryClicked, so subcategory
    /// must have been set before a preview response arrives. The response travels in the bundle as
    /// re-serialized JSON.
    /// </summary>
    public void OnProductPreviewListResponse(GetProductPreviewResponse response) {

        ScreenController.Instance.HideLoader();
        Bundle bundle = new Bundle();

        bundle.AddKey("store_building_stuff_list_bundle_key",
            JsonConvert.SerializeObject(response));
        bundle.AddKey("store_building_subcategory_title_bundle_key",
            collectionClickedTitle);
        bundle.AddKey("store_building_subcategory_margin_bundle_key",
            marginalityCoof);
        bundle.AddKey("store_building_stuff_subcategory_id_bundle_key",
            subCategoryClickedId);
        bundle.AddKey("store_building_border_margin_bundle_key",
            currentBuildingLevelData);
        bundle.AddKey("store_products_all_count_key",
            subcategory.items_total);
        bundle.AddKey("store_products_excluded_count_key",
            subcategory.excluded_products_count);

        ScreenController.Instance.ShowPopupOnMapOver("StoreBuildingStuffListPopup", bundle);
    }

    /// <summary>
    /// True for null and for any object whose ToString returns null or an empty string.
    /// </summary>
    bool IsObjectNullOrEmpty(object obj) {
        return obj == null || string.IsNullOrEmpty(obj.ToString());
    }

    /// <summary>
    /// Only caches the subcategory; nothing is requested here.
    /// </summary>
    public void OnSubCategoryClicked(GetCategoriesTreeResponse.SubCategory subcategory) {

        this.subcategory = subcategory;
        subCategoryClickedId = subcategory.category_id.ToString();
        collectionClickedTitle = subcategory.name;
        marginalityCoof = subcategory.marginality_coof;
        subcategoryClicked = subcategory;
    }

    /// <summary>
    /// Sends only the clicked subcategory with its new margin under the current category. The
    /// server response then triggers OnAddOrUpdateResponse, which reloads the tree. The margin is
    /// sent as text from float.ToString in the invariant culture's format.
    /// </summary>
    public void UpdateSubCategoryMargin(float marginCoof) {
        // The cached subcategory is changed in place and pushed to the margin list before the
        // request, so the list shows the new value at once; the refreshed tree later rebuilds the
        // list.
        subcategoryClicked.marginality_coof = marginCoof;
        storeProductsMarginScrollRect.SetSubcategory(subcategoryClicked);
        List<InitialShop.SubCategoryChooseData> subCategories = new List<InitialShop.SubCategoryChooseData>();
        InitialShop.SubCategoryChooseData subCategory = new InitialShop.SubCategoryChooseData();
        subCategory.id = subcategoryClicked.category_id.ToString();
        subCategory.marginality_coof = marginCoof.ToString(System.Globalization.CultureInfo.InvariantCulture);
        subCategories.Add(subCategory);

        List<InitialShop.CategoryChooseData> categoryDataList = new List<InitialShop.CategoryChooseData>();
        InitialShop.CategoryChooseData categoryData = new InitialShop.CategoryChooseData();
        categoryData.id = category.category_id;
        categoryData.subCategories = subCategories;
        categoryDataList.Add(categoryData);
        RestController.Instance.AddOrUpdateShopCategoriesRequest(categoryDataList);
    }

    /// <summary>
    /// The response body is ignored: any add-or-update response triggers a GET of the shop
    /// categories, parsed as a refresh.
    /// </summary>
    public void OnAddOrUpdateResponse(BaseResponse response) {
        ObservableWWW
          .Get(URLHelper.GetShopCategoryUrl(),
          URLHelper.GetDefaultAuthoriazationHeaders()).Subscribe(
          x => {
              ParseCategoryTreeResponse(x, true);
          },
              ex => {
                  RestController.Instance.responseHandler.BaseResponseError((UniRx.WWWErrorException)ex);
              });
    }

    /// <summary>
    /// Hides the loader first, which also ends the loader shown by StoreProductChooseScrollRect
    /// when it saves.
    /// </summary>
    private void ParseCategoryTreeResponse(string categoryTreeResponse, bool isRefresh) {
        ScreenController.Instance.HideLoader();
        categoriesTreeResposne =
            JsonConvert.DeserializeObject<GetCategoriesTreeResponse>(categoryTreeResponse);


        var categories = categoriesTreeResposne.data.categoryValues;
        if (!IsObjectNullOrEmpty(categories)) {
            // The first category is the first entry enumerated from categoryValues; each
            // category's subcategory dictionary is then copied into subCategoryList in enumeration
            // order. When categoryValues is null, nothing here sets firestCategory.
            categoriesTreeResposne.data.firestCategory = categories.First().Value;

            foreach (KeyValuePair<string, GetCategoriesTreeResponse.Category> singleCategory in categories) {
                if (!IsObjectNullOrEmpty(singleCategory.Value.subCategoryValues)) {
                    List<GetCategoriesTreeResponse.SubCategory> subCategory = new List<GetCategoriesTreeResponse.SubCategory>();
                    foreach (KeyValuePair<string, GetCategoriesTreeResponse.SubCategory> subCategoryPair in singleCategory.Value.subCategoryValues) {
                        subCategory.Add(subCategoryPair.Value);
                    }

                    singleCategory.Value.subCategoryList = subCategory;
                }
            }
        }

        // The margin list is rebuilt on every parse; only a refresh re-marks the choose list,
        // because on first load InitSubcategoryList builds it afterwards.
        subCategoryTreeList = categoriesTreeResposne.data.firestCategory.subCategoryList;
        storeProductsMarginScrollRect.InitCategoryItems(subCategoryTreeList);
        category = categoriesTreeResposne.data.firestCategory;

        if (isRefresh) {
            storeProductChooseScrollRect.RefreshAddedCategories(subCategoryTreeList);
        }
    }

    /// <summary>
    /// Tweens verticalNormalizedPosition, where 1 is the top and 0 the bottom, to 0.4 over one
    /// second; SetScrollerToBottom tweens it to 0.
    /// </summary>
    public void SetScrollerToMiddle() {
        DOTween.To(GetBodyPanelScrollRectNormalizedPositon, SetBodyPanelScrollRectNormalizedPositon, 0.4f, 1f);
    }
    public void SetScrollerToBottom() {
        DOTween.To(GetBodyPanelScrollRectNormalizedPositon, SetBodyPanelScrollRectNormalizedPositon, 0f, 1f);
    }

    private void SetBodyPanelScrollRectNormalizedPositon(float value) {
        bodyPanelScrollRect.verticalNormalizedPosition = value;
    }

    private float GetBodyPanelScrollRectNormalizedPositon() {
        return bodyPanelScrollRect.verticalNormalizedPosition;
    }
}
