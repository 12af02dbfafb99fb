/*
 * Builds a carousel of design templates for one category and snaps it to a template. InitCarousel
 * destroys the previous items, creates one DesignItem for each theme whose category is null or
 * matches, and gets the index to start on from FindPosition. Moves go through StartMove, which
 * eases the scroll over half a second. After a drag ends, the carousel waits one second and
 * settles on the slot nearest the current position, with slot values (i+1)/count. Start also sizes
 * two side blockers from the screen's shape.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DesignScrollRect : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public List<DesignItem> designItems;
    public ScrollRect scrollRect;
    
    public bool isDrag = false;

    public Vector2 targetPos;
    public Vector2 startPos;

    public CarouselScrollController corouselController;
    public GameObject parentGO;
    public GameObject scrollContent;

    private int prefabWidth;
    private int prefabHeight;
    /// <summary>
    /// Every item created by InitCarousel, kept so the next call can destroy them.
    /// </summary>
    private List<GameObject> listDesignItemObjects;

    [SerializeField] public RectTransform leftBlocker;
    [SerializeField] public RectTransform rigthBlocker;

    /// <summary>
    /// Read only by SetUIBlockersSize, together with the two fields below, to estimate the canvas
    /// width.
    /// </summary>
    private float canvasScalerRatio = 1.778f;
    private int baseCavasWidth = 1920;
    private int itemWidth = 1180;

    private void Start()
    {
        scrollRect.horizontalNormalizedPosition = 0.5f;
        RegistrationEvents.Instance.moveTargetEvent += StartMove;
        SetUIBlockersSize();
    }

    void OnDestroy()
    {
        RegistrationEvents.Instance.moveTargetEvent -= StartMove;
    }

    public void InitCarousel(List<BaseRefBookResponse.ThemesWp> themeList, string chosenCategoryId, string choosenWpTheme, int prefabWidth, int prefabHeight)
    {
        Debug.Log("ChoosedWpTheme: " + choosenWpTheme);
        this.prefabWidth = prefabWidth;
        this.prefabHeight = prefabHeight;
        // Items from an earlier call are destroyed first. Entries already destroyed elsewhere
        // compare equal to null in Unity and are skipped.
        if(listDesignItemObjects != null && listDesignItemObjects.Count > 0)
        {
            foreach(GameObject go in listDesignItemObjects)
            {
                if (go != null)
                {
                    Destroy(go);
                }
            }
        }

        listDesignItemObjects = new List<GameObject>();
        designItems = new List<DesignItem>();

        // pos is the item index to scroll to, or -1 when neither a category match nor the chosen
        // theme was found.
        int pos = -1;

        pos = FindPosition(pos, themeList, chosenCategoryId, choosenWpTheme);

        
        List<GameObject> items = new List<GameObject>();
        for (int i = 0; i < designItems.Count; i++)
        {
            items.Add(designItems[i].gameObject);
        }

        corouselController.InitItems(items);

        // With a single item there is nothing to snap to, so no settle coroutine starts.
        if (designItems.Count > 1)
        {
            StartCoroutine(FindPositionCoroutine());

            // A found index also starts a direct scroll to that item after the same one-second
            // wait.
            if(pos != -1)
            {
                StartCoroutine(FindPositionToScrollCoroutine(pos));
            } else
            {
                StartCoroutine(FindPositionCoroutine());
            }
        }
    }

    /// <summary>
    /// Creates the items and returns the index to start on. Themes with a null category appear for
    /// every category. For example, themes A(null), B(cat1), C(cat2), D(cat1) with cat1 chosen give
    /// items A, B, D and index 1 for B. If wp_theme is D's id, D is marked chosen and the index
    /// becomes 2.
    /// </summary>
    private int FindPosition(int hasCategoryPos, List<BaseRefBookResponse.ThemesWp> themeList, String chosenCategoryId, string wp_theme)
    {
        int position = 0;
        float height = this.gameObject.GetComponent<RectTransform>().rect.height;

        for (int i = 0; i < themeList.Count; i++)
        {
            var item = themeList[i];
            if (item.category_id == null || item.category_id.Equals(chosenCategoryId))
            {
                GameObject itemGO = InitItemPrefab("DesignItem");
                DesignItem designItem = itemGO.GetComponent<DesignItem>();
                designItem.InitItem(item, height);
                designItems.Add(designItem);
                itemGO.SetActive(true);
                listDesignItemObjects.Add(itemGO);
                
                // Only the first item with a non-null matching category sets the index.
                if (item.category_id != null && item.category_id.Equals(chosenCategoryId) && hasCategoryPos == -1)
                {
                    hasCategoryPos = position;
                }
                position++;
            }
        }

        // position restarts at 0 because this loop counts created items, not themes. A chosen
        // theme overrides the category index, and the last match wins.
        position = 0;
        if (wp_theme != null)
        {
            for (int i = 0; i < this.designItems.Count; i++)
            {
                if (this.designItems[i].GetTheme().id != null && this.designItems[i].GetTheme().id.Equals(wp_theme))
                {
                    this.designItems[i].SetChoosen(true);
                    hasCategoryPos = position;
                }
                position++;
            }
        }

        return hasCategoryPos;
    }

    public void StartMove(float target)
    {

        startPos = scrollRect.normalizedPosition;
        // Half an item's width is taken off the slot value. With 5 items, target 0.6 becomes 0.6 −
        // 0.1 = 0.5.
        targetPos = new Vector2(target - (1f / (float)designItems.Count) / 2f, 0f);
        StartCoroutine(DoMoveCoroutine(0.5f));
    }

    IEnumerator DoMoveCoroutine(float duration)
    {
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
        // Currenttime can pass the duration on the last frame, so the exact target is set after
        // the loop.
        scrollRect.normalizedPosition = targetPos;
    }


    public Vector2 EaseVector(float currentTime, Vector2 startValue, Vector2 changeInValue, float duration)
    {
        // Sine ease-out: sin(t/d · π/2) of the change is added to the start, reaching the full
        // change at t = d.
        return new Vector2(
            changeInValue.x * Mathf.Sin((currentTime / duration) * (Mathf.PI / 2)) + startValue.x,
            changeInValue.y * Mathf.Sin((currentTime / duration) * (Mathf.PI / 2)) + startValue.y);
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Stops any running ease or pending settle. The ScrollRect stays enabled, so the content
        // follows the finger freely during the drag.
        StopAllCoroutines();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        StartCoroutine(FindPositionCoroutine());
    }

    IEnumerator FindPositionCoroutine()
    {
        yield return new WaitForSeconds(1f);

        List<float> list = new List<float>();
        for (var i = 0; i < designItems.Count; i++)
        {
            list.Add(((i+1) / (float)designItems.Count));
        }
        
        // The current position is shifted by 0.05 before the nearest slot is picked. With 4 items,
        // a position of 0.48 becomes 0.53, which is nearest to 0.5.
        float currentPos = scrollRect.horizontalNormalizedPosition + 0.05f;
        var closest = list.Aggregate((x, y) => ((Math.Abs(x - currentPos) < Math.Abs(y - currentPos)) ? x : y));
        StartMove(closest);
    }

    IEnumerator FindPositionToScrollCoroutine(int pos)
    {
        yield return new WaitForSeconds(1f);

        List<float> list = new List<float>();
        for (var i = 0; i < designItems.Count; i++)
        {
            list.Add((i + 1f) / (float)designItems.Count);
        }

        // pos is an index into designItems, so it must be below the item count.
        float closest = list[pos];
        StartMove(closest);
    }

    private GameObject InitItemPrefab(string prefabName)
    {
        GameObject newItem = Instantiate(Resources.Load("Prefabs/ListItems/Registration/" + prefabName), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        newItem.transform.SetParent(parentGO.transform);
        RectTransform newrectTransform = newItem.GetComponent<RectTransform>();
        newrectTransform.offsetMin = new Vector2(0, 0);
        newrectTransform.offsetMax = new Vector2(0, 0);
        newrectTransform.localScale = new Vector3(1, 1);
        newrectTransform.sizeDelta = new Vector2(prefabWidth, prefabHeight);
        newrectTransform.localPosition = new Vector3(newrectTransform.localPosition.x, newrectTransform.localPosition.y, 0);

        return newItem;
    }

    public List<DesignItem> GetDesingItems()
    {
        return designItems;
    }

    private void SetUIBlockersSize()
    {
        // Estimates the canvas width from the screen's aspect and gives each blocker half the
        // space left beside one item. At 1920 by 1080 the ratio is about 1.778, the canvas width
        // about 1920, and each blocker (1920 − 1180)/2 = 370 wide. Heights are kept.
        float ratio = Screen.width / (float)Screen.height;
        float canvasWidth = baseCavasWidth * ratio / canvasScalerRatio;
        float halfSize = (canvasWidth - itemWidth) / 2f;

        leftBlocker.sizeDelta = new Vector2(halfSize, leftBlocker.sizeDelta.y);
        rigthBlocker.sizeDelta = new Vector2(halfSize, rigthBlocker.sizeDelta.y);
    }
}
