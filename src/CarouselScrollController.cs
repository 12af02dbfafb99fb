/*
 * Lays out carousel items in a row centred on x 0 and moves them as the ScrollRect scrolls, faking
 * depth and draw order. InitItems stores the items and InitItemsPositions records each item's
 * resting x. OnScrollCarouselValueChanged then passes the scroll offset from the middle to
 * MovePosition, which shifts every item by the same amount from its resting x. After each move
 * SetZposition sets z from the distance to the centre, and the item nearest the centre is drawn on
 * top.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class CarouselScrollController : MonoBehaviour
{
    private List<GameObject> items;
    private List<float> startItemPositions = new List<float>();

    public int itemWidth;
    public int itemSpace;
    public int itemMaxZPosition;
    public int itemToZPosition;

    public Transform content;

    public bool normalizeScrollOnStart;

    public ScrollRect scrollRect;

    void Start()
    {
        // The recentring request is sent only for an even item count with normalizeScrollOnStart
        // set; items stays null unless InitItems ran before Start.
        if (RegistrationEvents.Instance != null && items != null && items.Count % 2 == 0)
        {
            if (normalizeScrollOnStart)
            {
                RegistrationEvents.Instance.MoveTargetCarousel(0.5f);
            }
        }
    }

    IEnumerator YStartNormalizeCoroutine()
    {
        yield return new WaitForSeconds(2f);
    }

    public void InitItems(List<GameObject> items)
    {
        this.items = items;
        
        for (int i = 0; i < items.Count; i++)
        {
            GameObject emptyItem = InitItemEmptyObject(items[0]);
        }

        InitItemsPositions(itemWidth, itemSpace);
    }

    public void InitItemsPositions(float width, float space)
    {
        // With 4 items and a step of 220 (width 200, space 20), startPositionX is 440 and the raw
        // offsets are -440, -220, 0, 220; the even-count half step moves them to -330, -110, 110,
        // 330, centred on 0. With 5 items the offsets run from -440 to 440, with the middle item
        // at 0.
        float startPositionX = (items.Count / 2) * (width + space);
        int mostVisibleItemIdx = 0;
        
        for (int i = 0; i < items.Count; i++)
        {
            float itemsXPosition = (i * (width + space)) - startPositionX;

            if (items.Count % 2 == 0)
            {
                itemsXPosition += (width + space) / 2;
            }

            startItemPositions.Add(itemsXPosition);
            items[i].GetComponent<RectTransform>().localPosition = new Vector3(itemsXPosition, 0, 0);

            SetZposition(items[i]);

            Vector3 lPos = items[i].GetComponent<RectTransform>().localPosition;
            // An item whose x lies in [-minX, minX) counts as centred and becomes the last sibling
            // so it draws on top; in the 4-item layout above minX is 110, so the item at -110 is
            // chosen and the one at 110 is not.
            float minX = (itemWidth + space) / 2;

            if (lPos.x >= -minX && lPos.x < minX)
            {
                items[i].GetComponent<RectTransform>().SetAsLastSibling();
                mostVisibleItemIdx = i;
            }
        }

        // Left-hand items take sibling indexes 0, 1 and so on, and right-hand items are then
        // inserted from the far end at 0, 1 and so on. When the parent holds only 5 items centred
        // on item 2, the final order is 4, 3, 0, 1, 2.
        for (int i = 0; i < items.Count; i++)
        {
            if (i < mostVisibleItemIdx)
            {
                items[i].GetComponent<RectTransform>().SetSiblingIndex(i);
            }
        }

        int idx = 0;
        for (int i = items.Count - 1; i > 0; i--)
        {
            if (i > mostVisibleItemIdx)
            {
                items[i].GetComponent<RectTransform>().SetSiblingIndex(idx);
                idx++;
            }
        }
    }

    public void OnScrollCarouselValueChanged(Vector2 vector2)
    {
        MovePosition(vector2.x - 0.5f, itemWidth, itemSpace);
    }

    public void SetZposition(GameObject go)
    {
        Vector3 itemLocalPosition = go.GetComponent<RectTransform>().localPosition;

        float xValue = itemLocalPosition.x;
        // z is the absolute x divided by itemToZPosition, minus itemMaxZPosition. For example, x
        // -330 with 10 and 50 gives 33 - 50 = -17, and a centred item gets -50.
        if (xValue < 0) xValue = itemLocalPosition.x * -1;

        xValue = xValue / itemToZPosition;

        go.GetComponent<RectTransform>().localPosition = new Vector3(itemLocalPosition.x, itemLocalPosition.y, xValue - itemMaxZPosition);
    }

    public void SetSortingHierarchy(float itemWidth, float space, Vector2 currentPosition, GameObject go, int i)
    {
    }

    public void MovePosition(float x, float itemWidth, float space)
    {
        if (items == null) return;

        if (items.Count == 0) return;

        int mostVisibleItemIdx = 0;

        for (int i = 0; i < items.Count; i++)
        {
            GameObject go = items[i];
            // Every item shifts by the same amount: an offset of 0.1 with 5 items and a step of
            // 220 moves each by -0.1 × 1100 = -110 from its resting x.
            go.GetComponent<RectTransform>().localPosition = new Vector3(-x * ((itemWidth + space) * items.Count) + startItemPositions[i], 0, 0);

            SetZposition(go);

            Vector3 lPos = go.GetComponent<RectTransform>().localPosition;
            float minX = (itemWidth + space) / 2;

            if (lPos.x >= -minX && lPos.x < minX)
            {
                go.GetComponent<RectTransform>().SetAsLastSibling();
                mostVisibleItemIdx = i;
            }
        }

        for (int i = 0; i < items.Count; i++)
        {
            if (i < mostVisibleItemIdx)
            {
                items[i].GetComponent<RectTransform>().SetSiblingIndex(i);
            }
        }

        int idx = 0;
        for (int i = items.Count - 1; i > 0; i--)
        {
            if (i > mostVisibleItemIdx)
            {
                items[i].GetComponent<RectTransform>().SetSiblingIndex(idx);
                idx++;
            }
        }
    }

    public void SetPositionScroll(float y)
    {
        // Subtracts half of one item's share of the scroll range: with 4 items the share is 0.25,
        // so y = 0.5 sets 0.375.
        var rect = 1f / (items.Count) / 2;
        scrollRect.horizontalNormalizedPosition = (y - rect);
    }

    private GameObject InitItemEmptyObject(GameObject prefab)
    {
        GameObject go = new GameObject();
        go.AddComponent<RectTransform>();
        go.name = prefab.name;
        go.transform.SetParent(content);

        RectTransform rt = go.GetComponent<RectTransform>();

        rt.offsetMin = new Vector2(0, 0);
        rt.offsetMax = new Vector2(0, 0);

        rt.localScale = new Vector3(1, 1, 1);
        rt.sizeDelta = new Vector2(prefab.GetComponent<RectTransform>().sizeDelta.x, prefab.GetComponent<RectTransform>().sizeDelta.y);

        rt.localPosition = new Vector3(rt.localPosition.x, rt.localPosition.y, 0);

        return go;
    }
}
