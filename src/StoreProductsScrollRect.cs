/*
 * Builds the list of subcategories the shop owns, one StoreProductItem each, and rebuilds it from
 * scratch on each InitCategoryItems call. It also runs a pulsing tutorial hint while the tutorial
 * is unfinished and hides it when TutorialController reports the tutorial missions finished.
 * StoreBuildingPopup uses the first item as the tutorial anchor.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StoreProductsScrollRect : MonoBehaviour {

    public static string STORE_PATH = "StoreBuildingPopup/StoreProductItem";
    public static string MARKETING_PATH = "Map/MarketingProductItem";

    public GameObject transformParentGO;
    private List<StoreProductItem> productItemList;
    public Image tutorialImg;

    private void Start() {
        
    }

    private void Destroy() {
        ClearGameObjectsList();
    }

    /// <summary>
    /// The handler is attached only while enabled; OnDisable detaches it.
    /// </summary>
    private void OnEnable() {
        TutorialController.Instance.isTutorialMissionsFinishedAction += OnTutorialFinished;
    }

    private void OnDisable() {
        TutorialController.Instance.isTutorialMissionsFinishedAction -= OnTutorialFinished;
    }

    /// <summary>
    /// Old items are destroyed before the new list is made, so repeated parses do not stack items.
    /// </summary>
    public void InitCategoryItems(List<GetCategoriesTreeResponse.SubCategory> subCategoriesList) {
        ClearGameObjectsList();
        productItemList = new List<StoreProductItem>();

        foreach (GetCategoriesTreeResponse.SubCategory subCategory in subCategoriesList) {
            GameObject productItem = InitItemPrefab(STORE_PATH);
            StoreProductItem storeProductItem = productItem.GetComponent<StoreProductItem>();
            storeProductItem.InitItem(subCategory);
            productItemList.Add(storeProductItem);
            storeProductItem.gameObject.SetActive(true);
        }
    }

    public void ShowTutorial() {
        ShowutorialAnim();
    }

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

    public void ClearGameObjectsList() {
        if (productItemList != null) {
            foreach (StoreProductItem item in productItemList) {
                Destroy(item.gameObject);
            }
        }
    }

    /// <summary>
    /// Matches by category_id and replaces the data of each matching item.
    /// </summary>
    public void SetSubcategory(GetCategoriesTreeResponse.SubCategory subCategory) {
        if (productItemList != null) {
            for (int i = 0; i < productItemList.Count; i++) {
                if (subCategory.category_id == productItemList[i].GetSubcategory().category_id) {
                    productItemList[i].SetSubcategory(subCategory);
                }
            }
        }
    }

    /// <summary>
    /// With the tutorial unfinished, it shows the hint image and a toast and starts an endless
    /// pulse: scale to 1.15 in 0.35 seconds, then back to 1 in the next 0.35, so each loop lasts
    /// 0.7 seconds.
    /// </summary>
    public void ShowutorialAnim() {
        if (!TutorialController.Instance.IsTutorialCompleted()) {
            tutorialImg.gameObject.SetActive(true);
            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.tutorial_store_swipe_down_text, SFErrorType.info, 2f);
            Sequence sequence = DOTween.Sequence();
            sequence.Insert(0f, tutorialImg.rectTransform.DOScale(1.15f, 0.35f));
            sequence.Insert(0.35f, tutorialImg.rectTransform.DOScale(1f, 0.35f));
            sequence.SetLoops(-1);
        } else {
            tutorialImg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only a true flag hides the hint; false leaves it as it is.
    /// </summary>
    public void OnTutorialFinished(bool isFinished) {
        if (isFinished) {
            tutorialImg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns null before the first InitCategoryItems call or when the shop owns no subcategory.
    /// </summary>
    public RectTransform GetFirstProductItemRt() {
        if (productItemList != null && productItemList.Count > 0) {
            return productItemList[0].GetComponent<RectTransform>();
        }

        return null;
    }
}
