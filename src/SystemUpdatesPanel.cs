/*
 * Builds the system update list. A null or empty response shows the no-news placeholder; otherwise
 * the placeholder is hidden and one item is created under the scroll content for each news entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemUpdatesPanel : MonoBehaviour
{
    [SerializeField]
    SystemUpdatesItem itemPrefab;
    [SerializeField]
    RectTransform scrollContent;
    [SerializeField]
    GameObject noNewsObject;

    public void SetData(SystemUpdateNewsResponse response)
    {
        if(response == null || response.NewsItems == null || response.NewsItems.Count == 0)
        {
            SetEmpty();
            return;
        }

        noNewsObject.SetActive(false);
        foreach(SystemUpdateNewsResponse.NewsItem itemData in response.NewsItems)
        {
            SystemUpdatesItem itemObject = Instantiate<SystemUpdatesItem>(this.itemPrefab, this.scrollContent);
            itemObject.SetData(itemData);
        }
    }

    /// <summary>
    /// Only turns the placeholder on; items already in the list are left in place.
    /// </summary>
    public void SetEmpty()
    {
        noNewsObject.SetActive(true);
    }
}
