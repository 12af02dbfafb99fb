using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The city map. The store and the Facebook page park always stand on the map; every other
/// building is put up by the player on a free construction point (the green points), whose name
/// is the map cell id the server keeps in world_map_ceil_id. BuildGameWorld lays the map out from
/// the server's game world; the social towers are handed to socialBuildingPlatform.
/// </summary>
public class Environment : MonoBehaviour
{
    public CityBuildingClickHandler cityBuildingClickHandler;
    public SocialBuildingPlatform socialBuildingPlatform;

    /// <summary>
    /// The buildings of the map, each with its buildingType.
    /// </summary>
    [SerializeField] private List<CityBuilding> cityBuildings;

    /// <summary>
    /// The construction points of the map; a point is shown only while no building stands on it.
    /// </summary>
    [SerializeField] private List<MapBuildingInputCotroller> emptyPoints;

    private List<BuildingType> builtBuildings = new List<BuildingType>();

    private static Environment _instance;

    public static Environment Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        _instance = this;
    }

    #region Game world

    /// <summary>
    /// Lays out the map from the game world reply: every building the server lists stands on its
    /// cell with its level, every other building but the store and the park is hidden, and only
    /// the free points are shown. Can be called again to reload.
    /// </summary>
    public void BuildGameWorld(GetGameWorldResponse gameWorld)
    {
        // Both callers pass the raw reply: the typed dictionaries and the building list are
        // filled here.
        gameWorld = RestController.Instance.responseHandler.ParseGameWord(gameWorld);

        builtBuildings.Clear();
        foreach (CityBuilding building in cityBuildings)
        {
            building.gameObject.SetActive(false);
        }
        foreach (MapBuildingInputCotroller point in emptyPoints)
        {
            point.gameObject.SetActive(true);
        }

        foreach (GetGameWorldResponse.Building buildingData in gameWorld.data.buidlingList)
        {
            // A building the server does not list yet comes as null.
            if (buildingData == null)
            {
                continue;
            }

            BuildingType type;
            if (!TryGetBuildingType(buildingData.building_id, out type) || builtBuildings.Contains(type))
            {
                continue;
            }

            PlaceBuilding(type, buildingData, FindEmptyPoint(buildingData.world_map_ceil_id), false);
        }

        // The store and the park are part of the map even before the server lists them.
        if (!builtBuildings.Contains(BuildingType.SHOP))
        {
            PlaceBuilding(BuildingType.SHOP, new GetGameWorldResponse.Building { building_id = GetBuildingId(BuildingType.SHOP) }, null, false);
        }
        if (!builtBuildings.Contains(BuildingType.FACEBOOK_PAGE_PARK))
        {
            PlaceBuilding(BuildingType.FACEBOOK_PAGE_PARK, new GetGameWorldResponse.Building { building_id = GetBuildingId(BuildingType.FACEBOOK_PAGE_PARK) }, null, false);
        }

        socialBuildingPlatform.BuildSocialBuildings(gameWorld);
    }

    /// <summary>
    /// Shows the building of that type with its data, on the given point if there is one (the
    /// point is then taken), and binds it to the top panel and the HUD buttons.
    /// </summary>
    private void PlaceBuilding(BuildingType type, GetGameWorldResponse.Building buildingData, MapBuildingInputCotroller point, bool isJustBuilt)
    {
        CityBuilding building = GetCityBuilding(type);
        building.gameObject.SetActive(true);
        building.buildingData = buildingData;

        if (point != null)
        {
            building.pointerName = point.name;
            building.SetPosition(point.GetComponent<RectTransform>().localPosition, isJustBuilt);
            point.gameObject.SetActive(false);
        }
        else
        {
            building.pointerName = buildingData.world_map_ceil_id;
        }

        building.UpdateBuildingLevel(buildingData.building_level);
        builtBuildings.Add(type);

        int level = building.buildingData.building_level;
        MapScreen.Instance.TopPanel.AddNewBuilding(type, building.buildingData, level);
        MapScreen.Instance.mapUIWidgetController.BindButtonToBuilding(type, building.buildingData, level);
        MapScreen.Instance.CurrencyPanel.BindButtonToBuilding(type, building.buildingData, level);
    }

    public CityBuilding GetCityBuilding(BuildingType type)
    {
        return cityBuildings.Find(x => x.buildingType == type);
    }

    public bool IsBuild(BuildingType type)
    {
        return builtBuildings.Contains(type);
    }

    public void UpdateBuildingLevel(BuildingType type, int level)
    {
        GetCityBuilding(type).UpdateBuildingLevel(level);
    }

    /// <summary>
    /// Acts as a tap on the building, e.g. to bring its popup back after an inner popup closes.
    /// </summary>
    public void FakeClickOnBuilding(BuildingType type)
    {
        GetCityBuilding(type).OnBuildingClick();
    }

    /// <summary>
    /// Turns every building and construction point tap on or off (off while the map is dragged).
    /// </summary>
    public void SetCityButtonsInteractable(bool isInteractable)
    {
        foreach (CityBuilding building in cityBuildings)
        {
            building.CityButton.interactable = isInteractable;
        }
        foreach (MapBuildingInputCotroller point in emptyPoints)
        {
            point.GetComponent<Button>().interactable = isInteractable;
        }
    }

    #endregion

    #region Construction

    /// <summary>
    /// A tap on a free point lists the buildings not yet built.
    /// </summary>
    public void OnEmptyPointClick(MapBuildingInputCotroller point)
    {
        ShowConstructionPopup(point, null);
    }

    /// <summary>
    /// Opens the construction list on the first free point with the building of that type
    /// (its BuildingType name) already picked, e.g. from a HUD icon whose building is not built.
    /// </summary>
    public void ClickOnAnyEmptyPoint(string buildingTypeName)
    {
        MapBuildingInputCotroller point = FindFreePoint();
        if (point != null)
        {
            ShowConstructionPopup(point, buildingTypeName);
        }
    }

    public RectTransform GetAnyEmptyPointRt()
    {
        MapBuildingInputCotroller point = FindFreePoint();
        return point == null ? null : point.GetComponent<RectTransform>();
    }

    private void ShowConstructionPopup(MapBuildingInputCotroller point, string autoSelectTypeName)
    {
        ConstructionPopupData data = new ConstructionPopupData();
        data.emptyPointName = point.name;
        data.constructionItemList = new List<ConstructionPopupData.ConstructionItem>();
        foreach (CityBuilding building in cityBuildings)
        {
            if (!IsBuild(building.buildingType))
            {
                data.constructionItemList.Add(new ConstructionPopupData.ConstructionItem { buildingType = building.buildingType });
            }
        }

        // Everything is built: there is nothing to offer.
        if (data.constructionItemList.Count == 0)
        {
            return;
        }

        Bundle bundle = new Bundle("construction_building_bundle_key", JsonConvert.SerializeObject(data));
        if (!string.IsNullOrEmpty(autoSelectTypeName))
        {
            bundle.AddKey("construction_autoselect_key", autoSelectTypeName);
        }
        ScreenController.Instance.ShowPopupOnMap("ConstructionPopup", bundle, true);
    }

    /// <summary>
    /// Puts up the building on the named point, saves it on the server at level 1 and tells the
    /// player it is built. A building already built is left as it is, so the second call for the
    /// same tap (ConstructionPopup and ConstructionInfoPopup both call) does nothing.
    /// </summary>
    public void OnEmptyPointBuild(string pointName, BuildingType type, int price = 0)
    {
        if (IsBuild(type))
        {
            return;
        }
        MapBuildingInputCotroller point = FindEmptyPoint(pointName);

        int buildingId = GetBuildingId(type);
        GetGameWorldResponse.Building buildingData = new GetGameWorldResponse.Building();
        buildingData.building_id = buildingId;
        buildingData.world_map_ceil_id = pointName;
        buildingData.building_level = 1;

        PlaceBuilding(type, buildingData, point, true);
        SaveBuildingOnServer(pointName, buildingId, buildingData.building_level);
        ScreenController.Instance.ShowPopupOnMap("ConstructionCompletePopup");
    }

    /// <summary>
    /// Sends the building's cell and level to the server (PUT world/buildings/{buildingId}).
    /// </summary>
    public void SaveBuildingOnServer(string cellId, int buildingId, int level)
    {
        WorldMapBuildingUpdateRequest request = new WorldMapBuildingUpdateRequest();
        request.building_level = level;
        request.world_map_ceil_id = cellId;
        RestController.Instance.UpdateMapBuildingRequest(request, buildingId);
    }

    private MapBuildingInputCotroller FindEmptyPoint(string pointName)
    {
        return emptyPoints.Find(x => x.name == pointName);
    }

    private MapBuildingInputCotroller FindFreePoint()
    {
        return emptyPoints.Find(x => x.gameObject.activeSelf);
    }

    #endregion

    private int GetBuildingId(BuildingType type)
    {
        return socialBuildingPlatform.GetBuildingId(type);
    }

    private bool TryGetBuildingType(int buildingId, out BuildingType type)
    {
        foreach (CityBuilding building in cityBuildings)
        {
            if (GetBuildingId(building.buildingType) == buildingId)
            {
                type = building.buildingType;
                return true;
            }
        }
        type = BuildingType.SHOP;
        return false;
    }
}
