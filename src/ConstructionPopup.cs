/*
 * Shows a grid of buildable items for an empty map point. The bundle's JSON data is deserialized,
 * and for each entry an item prefab is loaded from Resources, given a sprite chosen by building
 * type, and parented under the grid. An optional autoselect key clicks the first item whose
 * building type string matches. Item clicks arrive through the map events action, subscribed while
 * the popup is enabled, and build on the empty point through the environment before the popup
 * closes. The first item's RectTransform is handed to the tutorial controller, and a tutorial step
 * is tried once the opening animation ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConstructionPopup : BasePopup
{
    public System.Action<BuildingType> OnConstructionItemClickAction;

    public Sprite emailSprite;
    public Sprite designSprite;
    public Sprite newsLetterSprite;
    public Sprite smsSprite;
    public Sprite walletSprite;
    public Sprite academySprite;
    public Sprite analitycsSprite;
    public Sprite trophySprite;
    public Sprite yourStoreSprite;

    public GameObject parentGridItemGo;

    private List<ConstructionBuildingItem> itemsList;
    private ConstructionPopupData data;

    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);
        if (bundle != null && bundle.IsContainKey("construction_building_bundle_key"))
        {
            ConstructionPopupData currentData = Newtonsoft.Json.JsonConvert.DeserializeObject<ConstructionPopupData>(bundle.GetValueStr("construction_building_bundle_key"));
            this.InitGrid(currentData);

            // Autoselect runs only after the grid exists. The match is an exact string comparison
            // that stops at the first hit, so if nothing matches, nothing is clicked.
            if (bundle.IsContainKey("construction_autoselect_key"))
            {
                var autoSelect = bundle.GetValueStr("construction_autoselect_key");
                foreach (var item in itemsList)
                {
                    if(item.GetBuildingTypeString() == autoSelect)
                    {
                        item.OnItemClick();
                        break;
                    }
                }
            }
        }

        // Runs even when the bundle had no data, so it is skipped unless the list holds a live
        // first item.
        if (itemsList != null && itemsList.Count > 0 && itemsList[0] != null)
        {
            TutorialController.Instance.SetConstructionPopupItem(itemsList[0].GetComponent<RectTransform>());
        }
    }

    public override void OnOpenAnimationEnd()
    {
        base.OnOpenAnimationEnd();
        // Tries step 3 of the "start_playing_" scenario only after the popup has finished opening.
        TutorialController.Instance.TrySwitchStepForCurrentScenario("start_playing_", 3);
    }

    public void InitGrid(ConstructionPopupData data)
    {
        // Stored so that OnItemClick can pass the empty point name later.
        this.data = data;

        // Each call starts a new list. Items from an earlier call are not destroyed here, only by
        // ClearGameObjectsList.
        itemsList = new List<ConstructionBuildingItem>();
        foreach (ConstructionPopupData.ConstructionItem item in data.constructionItemList)
        {
            GameObject itemGo = InitItemPrefab("ConstructionBuildingItem");
            ConstructionBuildingItem itemScript = itemGo.GetComponent<ConstructionBuildingItem>();
            itemScript.InitItem(item, GetSpriteByType(item.buildingType), data.emptyPointName);
            itemsList.Add(itemScript);
            itemScript.gameObject.SetActive(true);
        }
    }

    public void OnCloseClick()
    {
        ScreenController.Instance.HideCurrentPopup();
    }

    /*
     * Init prefabs item
     */
    private GameObject InitItemPrefab(string prefabName)
    {
        var item = Instantiate(Resources.Load("Prefabs/ListItems/Map/" + prefabName), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        // The offsets, scale and z values below reset the item's layout relative to the grid. The
        // later sizeDelta of 100 by 100 replaces the size that the zero offsets gave.
        item.transform.SetParent(parentGridItemGo.transform);

        RectTransform rectTransform = item.GetComponent<RectTransform>();
        rectTransform.offsetMin = new Vector2(0, 0);
        rectTransform.offsetMax = new Vector2(0, 0);
        rectTransform.localScale = new Vector3(1f, 1f);
        rectTransform.sizeDelta = new Vector2(100f, 100f);
        rectTransform.localPosition = new Vector3(rectTransform.localPosition.x, rectTransform.localPosition.y, 0);

        return item;
    }

    /*
    * Clean the list of prefabs items
    */
    public void ClearGameObjectsList()
    {
        // Destroys the item objects but leaves the list filled. That is why the tutorial check in
        // OnStartPopup tests that the first entry is still live.
        if (itemsList != null)
        {
            foreach (ConstructionBuildingItem item in itemsList)
            {
                Destroy(item.gameObject);
            }
        }
    }

    public Sprite GetSpriteByType(BuildingType type)
    {
        // The email sprite is the fallback for any building type not listed in the switch.
        var sprite = emailSprite;

        switch (type)
        {
            case BuildingType.ACADEMY:
                sprite = academySprite;
                break;
            case BuildingType.ANALYTICS_CENTER:
                sprite = analitycsSprite;
                break;
            case BuildingType.EMAIL:
                sprite = emailSprite;
                break;
            case BuildingType.NEWSLETTER:
                sprite = newsLetterSprite;
                break;
            case BuildingType.SMS:
                sprite = smsSprite;
                break;
            case BuildingType.TEMPLATE_DESIGNS:
                sprite = designSprite;
                break;
            case BuildingType.TROPHY_ROOM:
                sprite = trophySprite;
                break;
            case BuildingType.VIRTUAL_WALLET:
                sprite = walletSprite;
                break;
            case BuildingType.YOUR_PROFILE:
                sprite = yourStoreSprite;
                break;
        }

        return sprite;
    }

    public void OnItemClick(BuildingType type)
    {
        // Builds the chosen type on the empty point named in the data stored by InitGrid, then
        // closes the popup.
        Environment.Instance.OnEmptyPointBuild(data.emptyPointName, type);
        this.OnCloseClick();
    }

    #region UnityMethods
    private void OnEnable()
    {
        MapEvents.Instance.OnConstructionItemClickAction += OnItemClick;
    }

    private void OnDisable()
    {
        MapEvents.Instance.OnConstructionItemClickAction -= OnItemClick;
        // Clearing on disable removes the spawned items, so the next start builds a fresh grid.
        this.ClearGameObjectsList();
    }

    public static float DeviceDiagonalSizeInInches()
    {
        // Pixels divided by dots per inch give inches. For example, 1536 by 2048 pixels at 264 dpi
        // gives about 5.82 by 7.76 inches, and a diagonal of about 9.7 inches.
        float screenWidth = Screen.width / Screen.dpi;
        float screenHeight = Screen.height / Screen.dpi;
        float diagonalInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));

        Debug.Log("Getting device inches: " + diagonalInches);
        return diagonalInches;
    }

    public void SetPopupWidthForTablet()
    {
        // Only on iOS and Android devices with a diagonal over 7 inches is the popup widened to
        // 1350 while keeping its height. Other platforms and smaller screens keep the current
        // width.
        if ((Application.platform == RuntimePlatform.IPhonePlayer && DeviceDiagonalSizeInInches() > 7.0f)
            || (Application.platform == RuntimePlatform.Android && DeviceDiagonalSizeInInches() > 7.0f))
        {
            this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(1350, this.gameObject.GetComponent<RectTransform>().sizeDelta.y);
        }
    }
    #endregion
}
