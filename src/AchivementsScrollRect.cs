/*
 * Downloads trophy icons and then builds the trophy grid. Init must run before the object is
 * enabled, because OnEnable walks the stored list and, while a loader is shown, starts one
 * download per earned trophy's url or unearned trophy's covered_url. Each finished download,
 * failed or not, increments a counter, and a successful one also attaches its texture to every
 * record with that url. When the counter equals the number of downloads started, the loader is
 * hidden and one AchivementItem prefab is created per record.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchivementsScrollRect : MonoBehaviour
{
    private List<AchivementItem> achivementItemList;
    private List<GetAchivementsResponse.Achievement> achivementList;

    /// <summary>
    /// Number of downloads started by OnEnable. textureCount counts the ones that have finished,
    /// and the grid is built when the two match.
    /// </summary>
    private int existsUrlCount;
    private int textureCount;

    public GameObject transformGridParentGO;

    public void Init(List<GetAchivementsResponse.Achievement> achivementList)
    {
        this.achivementList = achivementList;
        // The counters are reset here and not in OnEnable, so enabling twice without calling Init
        // adds to the previous counts.
        existsUrlCount = 0;
        textureCount = 0;

        achivementItemList = new List<AchivementItem>();
    }

    void OnEnable()
    {
        ScreenController.Instance.ShowLoader();

        foreach (var achiv in achivementList)
        {
            // Earned trophies load their url and unearned ones their covered_url. A null address
            // starts no download, and that record gets no texture.
            if (achiv.is_achieved == 1)
            {
                if (achiv.url != null)
                {                    
                    existsUrlCount++;
                    StartCoroutine(LoadIconImageCoroutine(achiv.url));
                }
            }
            else
            {
                if (achiv.covered_url != null)
                {
                    existsUrlCount++;
                    StartCoroutine(LoadIconImageCoroutine(achiv.covered_url));
                }
            }
        }

        Debug.Log("existsUrlCount: " + existsUrlCount);

        // With no downloads started, nothing would ever reach the completion check in the
        // coroutine, so the grid is built right away.
        if (existsUrlCount == 0)
        {
            ScreenController.Instance.HideLoader();
            InitGrid();
        }
    }

    IEnumerator LoadIconImageCoroutine(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
            foreach(var achiv in achivementList)
            {
                // Matching by address rather than by record lets one download fill every trophy
                // that shares that address.
                if(url.Equals(achiv.url) || url.Equals(achiv.covered_url))
                {
                    achiv.texture = www.texture;
                }
            }
            
            DestroyImmediate(www.texture);
            www.Dispose();
            Resources.UnloadUnusedAssets();
        }
        // Counted even on error, so a failed download still lets the loader hide and the grid
        // build.
        textureCount++;
        // If no trophy has a URL, the count never reaches this point; OnEnable builds the grid then.
        if (textureCount == existsUrlCount)
        {
            ScreenController.Instance.HideLoader();
            InitGrid();
        }
    }
 
    private void InitGrid()
    {
        foreach (var achiv in achivementList)
        {
            GameObject item = InitItemPrefab("AchivementItem");
            AchivementItem achivementItem = item.GetComponent<AchivementItem>();
            achivementItem.InitItem(achiv);
            achivementItemList.Add(achivementItem);
            item.SetActive(true);
        }
    }

    private GameObject InitItemPrefab(string prefabName)
    {
        GameObject item = Instantiate(Resources.Load("Prefabs/ListItems/Achivement/" + prefabName),
                    new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        item.transform.SetParent(transformGridParentGO.transform);

        RectTransform rectItem = item.GetComponent<RectTransform>();

        rectItem.offsetMin = new Vector2(0, 0);
        rectItem.offsetMax = new Vector2(0, 0);
        rectItem.localScale = new Vector3(1, 1);

        // Offsets are zeroed and scale reset, then each cell is forced to 100 by 100. z is zeroed
        // so the cell lies in the canvas plane.
        rectItem.sizeDelta = new Vector2(100f, 100f); 
        rectItem.localPosition = new Vector3(rectItem.localPosition.x, rectItem.localPosition.y, 0);

        return item;
    }


    /// <summary>
    /// Destroys the cells' GameObjects but does not empty the list. The null checks skip cells
    /// already destroyed.
    /// </summary>
    public void ClearGameObjectsList()
    {
        if(achivementItemList != null)
        {
            foreach (AchivementItem game in achivementItemList)
            {
                if (game != null && game.gameObject != null)
                {
                    Destroy(game.gameObject);
                }
            }
        }
    }
}
