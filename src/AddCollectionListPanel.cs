/*
 * Builds the category list for the add-collection popup. Start requests the shop category tree,
 * and the response handler, subscribed only while the panel is enabled, creates one item per
 * subcategory under this object. After the items are created, a coroutine makes the grid's content
 * size fitter recompute over one frame and then reveals the popup, which hides the loader. The
 * created items are kept so the popup can reach the first one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AddCollectionListPanel : MonoBehaviour
{
    [SerializeField]
    private GameObject _newsletterCollectionItem;

    private RectTransform _gridRectTransform;

    private ContentSizeFitter _contentSizeFitter;
    private List<NewsletterCollectionItem> newsletterCollectionItems;


    private void OnEnable()
    {
        // The handler is added in OnEnable and removed in OnDisable, so a response that arrives
        // while the panel is disabled builds nothing.
        RestEvents.Instance.getCategoryTreeResponseAction += OnGetShopCategoriesDone;
    }

    private void OnDisable()
    {
        RestEvents.Instance.getCategoryTreeResponseAction -= OnGetShopCategoriesDone;
    }

    private void Start()
    {
        CacheComponents();

        RestController.Instance.GetShopCategoryTree();
    }

    private void CacheComponents()
    {
        _gridRectTransform = GetComponent<RectTransform>();
        _contentSizeFitter = GetComponent<ContentSizeFitter>();
    }

    private void OnGetShopCategoriesDone(GetCategoriesTreeResponse listOfItems)
    {
        CreateCollectionItemList(listOfItems);
    }

    private void CreateCollectionItemList(GetCategoriesTreeResponse listOfItems)
    {
        // Only subcategories become items, and top-level categories just group them; two
        // categories with three and two subcategories give five items.
        newsletterCollectionItems = new List<NewsletterCollectionItem>();
        foreach(KeyValuePair<string, GetCategoriesTreeResponse.Category> item in listOfItems.data.categoryValues)
        {
            foreach(GetCategoriesTreeResponse.SubCategory category in item.Value.subCategoryList)
            {
                GameObject collectionItemPrefab = InitItemPrefab();
                NewsletterCollectionItem newsletterCollectionItem = collectionItemPrefab.GetComponent<NewsletterCollectionItem>();
                newsletterCollectionItem.InitItem(category);
                newsletterCollectionItems.Add(newsletterCollectionItem);
            }
        }
        StartCoroutine(RefreshGridOnNextFrame());
    }

    public NewsletterCollectionItem GetFirstCollectionItem()
    {
        // Returns null before the first response arrives, or when the response held no
        // subcategories.
        if(newsletterCollectionItems == null || newsletterCollectionItems.Count == 0)
        {
            return null;
        }

        return newsletterCollectionItems[0];
    }

    private GameObject InitItemPrefab()
    {
        GameObject itemObj = Instantiate(_newsletterCollectionItem, Vector3.zero, Quaternion.identity);
        itemObj.transform.SetParent(transform);

        RectTransform rtForItem = itemObj.GetComponent<RectTransform>();
        // Zero offsets and unit scale reset the prefab's transform so the grid layout places the
        // item, and z is set to 0 to keep it in the canvas plane.
        rtForItem.offsetMax = Vector2.zero;
        rtForItem.offsetMin = Vector2.zero;
        rtForItem.localScale = Vector3.one;
        rtForItem.localPosition = new Vector3(rtForItem.localPosition.x, rtForItem.localPosition.y, 0f);

        return itemObj;
    }

    private IEnumerator RefreshGridOnNextFrame()
    {
        // Setting MinSize for one frame and then Unconstrained makes the fitter size the grid to
        // its new children before the layout is rebuilt.
        _contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.MinSize;

        yield return null;

        _contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;

        LayoutRebuilder.MarkLayoutForRebuild(_gridRectTransform);

        // The popup stays hidden behind the loader until this point, so the list first appears
        // already sized.
        NewsletterAddCollectionPopup.Instance.ShowPopup();
    }
}
