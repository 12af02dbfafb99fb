/*
 * Builds a horizontal carousel of category items from the server category list and keeps it
 * snapped so one item is in view. Each item's slot is stored as a normalized scroll value
 * (i+1)/count in positionsList, and closesPos holds the slot it is settled on. A drag is not
 * followed freely: the ScrollRect is switched off when the drag starts, and the drag direction at
 * the end steps one slot forward or back. Every move, whether from a swipe, a selection, the
 * move-target event or the delayed settle after enabling, goes through StartMove, which eases the
 * scroll over half a second. InitCarousel must run before any scrolling method, because they read
 * positionsList and categoryItems.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static CategoryListResponse;

public class CarouselWidget : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler 
{
    public List<CategoryItem> categoryItems;
    public ScrollRect scrollRect;

    public bool isDrag = false;

    public Vector2 targetPos;
    public Vector2 startPos;

    public CarouselScrollController corouselController;

    public GameObject parentGO;
    public GameObject scrollContent;
    
    /// <summary>
    /// Slot value from positionsList that the carousel is settled on. It is compared with ==
    /// against list entries, so it must be assigned from that list.
    /// </summary>
    private float closesPos;

    private List<float> positionsList;

    /// <summary>
    /// Pointer x at the start of the drag, compared with the x at the end to pick the scroll
    /// direction.
    /// </summary>
    private float beginDragPos;

    private void Start()
    {
        scrollRect.horizontalNormalizedPosition = 0.4166667f;
        // Subscribed in Start and removed in OnDestroy, so move requests still arrive while the
        // carousel is hidden. StartMove drops them when the object is not active in the hierarchy.
        RegistrationEvents.Instance.moveTargetEvent += StartMove;
    }

    void OnDestroy()
    {
        RegistrationEvents.Instance.moveTargetEvent -= StartMove;
    }

    public void InitCarousel(string data)
    {

        CategoryListResponse categoryListResponse = UserData.Instance.categoriesServerList;
        Dictionary<string, Category> categoryTestList = categoryListResponse.data.values;

        categoryItems = new List<CategoryItem>();

        foreach (KeyValuePair<string, Category> item in categoryTestList)
        {
            GameObject itemGO = InitItemPrefab("CategoryItem");
            CategoryItem categoryItem = itemGO.GetComponent<CategoryItem>();
            // Each item is given a height of this widget's height plus 40 units.
            categoryItem.InitCategoryItem(item.Value, this.gameObject.GetComponent<RectTransform>().rect.height + 40);
            categoryItems.Add(categoryItem);
            itemGO.SetActive(true);
        }

        // This second pass runs after all items exist. It numbers each item by its index and
        // clears every selection.
        for (int i = 0; i < categoryItems.Count; i++)
        {
            categoryItems[i].SetItemNumberTest(i);
            categoryItems[i].SetItemChoosed(false);
        }

        List<GameObject> items = new List<GameObject>();
        for (int i = 0; i < categoryItems.Count; i++)
        {
            items.Add(categoryItems[i].gameObject);
        }

        corouselController.InitItems(items);
        InitItemPositions(categoryItems);
    }

    void OnEnable()
    {
        StartCoroutine(FindPositionCoroutine());
    }

    private void InitItemPositions(List<CategoryItem> categoryItems)
    {
        positionsList = new List<float>();
        for (int i = 0; i < categoryItems.Count; i++)
        {
            // Slot i is (i+1)/count. With 4 items the list is 0.25, 0.5, 0.75, 1.0.
            positionsList.Add(((i+1f) / categoryItems.Count));
        }

        // Starts settled on the middle slot: count/2 is its index (index 2, value 0.75, for 4
        // items), and the nearest-value search returns that entry itself. Aggregate throws on an
        // empty list, so at least one category is needed.
        int pos = positionsList.Count / 2;
        var closest = positionsList.Aggregate((x, y) => ((Math.Abs(x - positionsList[pos]) < Math.Abs(y - positionsList[pos])) ? x : y));
        closesPos = closest;
    }

    public void SetChoosenCategory(int item)
    {
        // Selects one index and clears every other one. An index outside the list leaves nothing
        // selected.
        for (int i = 0; i < categoryItems.Count; i++)
        {
            if (item == i)
            {
                categoryItems[i].SetItemChoosed(true);
            }
            else
            {
                if (categoryItems[i].IsItemChoosed())
                {
                    categoryItems[i].SetItemChoosed(false);
                }
            }
        }
    }

    /// <summary>
    /// Clears only the given index and leaves other selections as they are.
    /// </summary>
    public void DeselectCategory(int item)
    {
        for (int i = 0; i < categoryItems.Count; i++)
        {
            if (item == i)
            {
                categoryItems[i].SetItemChoosed(false);
            }
        }
    }

    public void StartMove(float target)
    {
        // Unity cannot start a coroutine on an inactive object, so requests that arrive while the
        // carousel is hidden are dropped.
        if (this.gameObject.activeInHierarchy)
        {
            startPos = scrollRect.normalizedPosition;
            // A slot value marks an item's right edge, so half an item's width is taken off. With
            // 4 items, target 0.5 becomes 0.5 − 0.125 = 0.375. Only x is used, and y is forced to
            // 0.
            targetPos = new Vector2(target - (1f / (float)categoryItems.Count) / 2f, 0f);
            StartCoroutine(DoMoveCoroutine(0.5f));
        }
    }

    IEnumerator DoMoveCoroutine(float duration)
    {
        // A move requested while isDrag is true is dropped without touching the scroll.
        if (isDrag)
        {
            yield break;
        }

        Vector2 posOffset = targetPos - startPos;
        float currentTime = 0.0f;
        while (currentTime < duration)
        {
            currentTime += Time.deltaTime;
            scrollRect.normalizedPosition = EaseVector(currentTime, startPos, posOffset, duration);
            yield return null;
        }
        // The last frame can push currentTime past duration, so the exact target is set once the
        // loop ends.
        scrollRect.normalizedPosition = targetPos;
    }

    private void SendScrolledCategoryAnalytics()
    {
        // Runs after ScrollToPositition has updated closesPos, so it reports the title of the slot
        // just settled on.
        int pos = positionsList.IndexOf(closesPos);
        string categoryName = categoryItems[pos].title.text;
        AppsFlyerController.Instance.ScrollStoreCategory(categoryName);
    }


    public Vector2 EaseVector(float currentTime, Vector2 startValue, Vector2 changeInValue, float duration)
    {
        // Sine ease-out: the fraction sin(t/d · π/2) rises from 0 to 1, fastest at the start. At
        // half the duration, about 0.71 of the change has been applied.
        return new Vector2(
            changeInValue.x * Mathf.Sin((currentTime / duration) * (Mathf.PI / 2)) + startValue.x,
            changeInValue.y * Mathf.Sin((currentTime / duration) * (Mathf.PI / 2)) + startValue.y);
    }

    public void OnDrag(PointerEventData eventData)
    {

    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Switching the ScrollRect off keeps the content from following the finger, so the whole
        // swipe becomes one step. StopAllCoroutines halts any running ease or pending settle.
        this.gameObject.GetComponent<ScrollRect>().enabled = false;
        beginDragPos = eventData.position.x;
        StopAllCoroutines();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        TryScrollToPosition(beginDragPos, eventData.position.x);
    }

    private void TryScrollToPosition(float beginDragPosition, float endDragPosition)
    {
        this.gameObject.GetComponent<ScrollRect>().enabled = true;
        // If the finger moved left (begin x greater than end x), the carousel goes to the next
        // item. Any other result, including no movement, goes to the previous one.
        if ((beginDragPosition - endDragPosition) > 0)
        {
            OnNextScroll();
        }
        else
        {
            OnPreviousScroll();
        }
    }

    IEnumerator FindPositionCoroutine()
    {
        // Waits one second after enabling, then snaps to the slot nearest the current position
        // shifted by 0.05.
        yield return new WaitForSeconds(1f);
        float currentPos = scrollRect.horizontalNormalizedPosition + 0.05f;
        var closest = positionsList.Aggregate((x, y) => ((Math.Abs(x - currentPos) < Math.Abs(y - currentPos)) ? x : y));
        closesPos = closest;
        StartMove(closest);
    }

    private GameObject InitItemPrefab(string prefabName)
    {
        // Loads the prefab from Resources by name and parents it under parentGO. Offsets, scale, a
        // fixed 200 by 200 size and z are then reset so the layout can place it.
        GameObject newItem = Instantiate(Resources.Load("Prefabs/ListItems/Registration/" + prefabName), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        newItem.transform.SetParent(parentGO.transform);
        RectTransform newrectTransform = newItem.GetComponent<RectTransform>();
        newrectTransform.offsetMin = new Vector2(0, 0);
        newrectTransform.offsetMax = new Vector2(0, 0);
        newrectTransform.localScale = new Vector3(1, 1);
        newrectTransform.sizeDelta = new Vector2(200, 200);
        newrectTransform.localPosition = new Vector3(newrectTransform.localPosition.x, newrectTransform.localPosition.y, 0);

        return newItem;
    }

    private Dictionary<string, Category> InitCategoryListTestData()
    {
        Dictionary<string, Category> data = new Dictionary<string, Category>();

        for (int i = 0; i < 8; i++)
        {
            Category categoryTest = new Category();
            categoryTest.cat_sub_info_1 = "cat_sub_info_1";
            categoryTest.cat_sub_info_2 = "cat_sub_info_2";
            categoryTest.cat_sub_info_3 = "cat_sub_info_3";
            categoryTest.cat_sub_info_4 = "cat_sub_info_4";
            categoryTest.id = "2" + i;
            categoryTest.items_total = 7;
            categoryTest.name = "Category " + i;
            categoryTest.thumbnail = "https://1001freedownloads.s3.amazonaws.com/icon/thumb/358903/Natural-Link-icon.png";
            categoryTest.cat_sub_info_1 = "cat_sub_info_1";

            data.Add("2" + i, categoryTest);
        }

        return data;

    }

    public void OnNextScroll()
    {
        // Finds the index of closesPos and steps one forward. On the last item the index equals
        // Count, which ScrollToPositition treats as out of range.
        int pos = 0;

        for (int i = 0; i < categoryItems.Count; i++)
        {
            if (closesPos == positionsList[i])
            {
                pos = i + 1;
            }
        }

        ScrollToPositition(pos);
        SendScrolledCategoryAnalytics();
    }

    public void OnPreviousScroll()
    {
        // Steps one back. On the first item this gives -1, which ScrollToPositition treats as out
        // of range.
        int pos = 0;

        for (int i = 0; i < categoryItems.Count; i++)
        {
            if (closesPos == positionsList[i])
            {
                pos = i - 1;
            }
        }

        ScrollToPositition(pos);
        SendScrolledCategoryAnalytics();
    }

    public void ScrollToPositition(int position)
    {
        StopAllCoroutines();

        // An index in range becomes the new settled slot. An index out of range keeps closesPos
        // and replays the move to it, unless the scroll x already equals it.
        if (position >= 0 && position < positionsList.Count)
        {
            closesPos = positionsList[position];
            StartMove(positionsList[position]);
        }
        else
        {
            if (closesPos != scrollRect.normalizedPosition.x)
            {
                StartMove(closesPos);
            }
        }
    }

    public void ScrollToChoosedItem()
    {
        // Each chosen item triggers a scroll. ScrollToPositition stops running coroutines first,
        // so if several items are chosen, the last index wins.
        for (int i = 0; i < categoryItems.Count; i++)
        {
            if (categoryItems[i].IsItemChoosed())
            {
                ScrollToPositition(i);
            }
        }
    }
}
