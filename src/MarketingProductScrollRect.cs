/*
 * Builds MarketingProductItem cards under transformParentGO, one per subcategory, and keeps
 * references to them so a subcategory can be swapped in later or the first card handed out. Each
 * card is instantiated from a Resources prefab, sized, initialised and then activated. After all
 * cards are built, the tutorial is asked to advance its step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static GetCategoriesTreeResponse;

public class MarketingProductScrollRect : MonoBehaviour
{
    public GameObject transformParentGO;

    public static string MARKETING_PATH = "Map/MarketingProductItem";

    private List<MarketingProductItem> productItemList;

    void Start()
    {

    }

    void Destroy()
    {
        ClearGameObjectsList();
    }

    public void InitCategoryItems(List<SubCategory> subCategoriesList, string socialName, SocialNetworkType networkType)
    {
        // The list reference is replaced here, so cards from an earlier call can no longer be
        // reached through ClearGameObjectsList. Clear before reinitialising if they should be
        // removed.
        productItemList = new List<MarketingProductItem>();

        foreach (var subCategory in subCategoriesList)
        {
            GameObject productItemGO = InitItemPrefab(MARKETING_PATH);
            MarketingProductItem productItem = productItemGO.GetComponent<MarketingProductItem>();

            productItem.InitItem(subCategory, socialName, networkType);

            productItemList.Add(productItem);

            // InitItem runs before activation so that OnEnable already sees the subcategory and
            // starts the thumbnail download.
            productItem.gameObject.SetActive(true);
        }

        TutorialController.Instance.TrySwitchStepForCurrentScenario("socialmedia_api_", 7);
        TutorialController.Instance.TrySwitchStepForCurrentScenario("socialmedia_not_api_", 7);

        TutorialController.Instance.TrySwitchStepForCurrentScenario("facebook_park_", 9);
    }

    GameObject InitItemPrefab(string prefabName)
    {
        // The full Resources path is "Prefabs/ListItems/" plus the name, giving
        // "Prefabs/ListItems/Map/MarketingProductItem" for MARKETING_PATH.
        var itemGO = Instantiate(Resources.Load("Prefabs/ListItems/" + prefabName), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        itemGO.transform.SetParent(transformParentGO.transform);
        RectTransform localRect = itemGO.GetComponent<RectTransform>();
        localRect.offsetMin = new Vector2(0, 0);
        localRect.offsetMax = new Vector2(0, 0);
        localRect.localScale = new Vector3(1, 1);

        localRect.sizeDelta = new Vector2(314, 410);

        // SetParent keeps the world position, so the local z is reset to 0 afterwards to keep the
        // card on the parent's plane.
        localRect.localPosition = new Vector3(localRect.localPosition.x, localRect.localPosition.y, 0);

        return itemGO;
    }

    public void ClearGameObjectsList()
    {
        if (productItemList != null)
        {
            foreach (var gameObject in productItemList)
            {
                // Only the GameObjects are destroyed and the list keeps its entries, so
                // GetFirstItem can still return a destroyed card until InitCategoryItems runs
                // again.
                Destroy(gameObject.gameObject);
            }
        }
    }

    public void SetSubcategory(SubCategory subCategory)
    {
        if (productItemList != null)
        {
            for (int i = 0; i < productItemList.Count; i++)
            {
                // Every card whose category_id matches gets the new subcategory. The card's title,
                // count text and request id are not refreshed; only the data used on the next
                // enable and click changes.
                if (subCategory.category_id == productItemList[i].GetSubcategory().category_id)
                {
                    productItemList[i].SetSubcategory(subCategory);
                }
            }
        }
    }

    public MarketingProductItem GetFirstItem()
    {
        if (productItemList == null || productItemList.Count == 0)
            return null;
        return productItemList[0];
    }
}
