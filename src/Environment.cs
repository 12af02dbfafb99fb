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

    [SerializeField] private CityBuilding shopBuilding;
    [SerializeField] private CityBuilding facebookPageParkBuilding;
    [SerializeField] private CityBuilding academyBuilding;
    [SerializeField] private CityBuilding analyticsCenterBuilding;
    [SerializeField] private CityBuilding emailBuilding;
    [SerializeField] private CityBuilding newsletterBuilding;
    [SerializeField] private CityBuilding smsBuilding;
    [SerializeField] private CityBuilding templateDesignsBuilding;
    [SerializeField] private CityBuilding trophyRoomBuilding;
    [SerializeField] private CityBuilding virtualWalletBuilding;
    [SerializeField] private CityBuilding yourProfileBuilding;

    /// <summary>
    /// The construction points of the map; a point is shown only while no building stands on it.
    /// </summary>
    [SerializeField] private List<MapBuildingInputCotroller> emptyPoints;

    /// <summary>
    /// The buildings a player can put up on a construction point, in the order ConstructionPopup
    /// lists them.
    /// </summary>
    private static readonly BuildingType[] constructionTypes =
    {
        BuildingType.ACADEMY,
        BuildingType.ANALYTICS_CENTER,
        BuildingType.EMAIL,
        BuildingType.NEWSLETTER,
        BuildingType.SMS,
        BuildingType.TEMPLATE_DESIGNS,
        BuildingType.TROPHY_ROOM,
        BuildingType.VIRTUAL_WALLET,
        BuildingType.YOUR_PROFILE
    };

    private Dictionary<BuildingType, CityBuilding> cityBuildings;
    private List<BuildingType> builtBuildings = new List<BuildingType>();

    private static Environment _instance;

    public static Environment Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        _instance = this;

        cityBuildings = new Dictionary<BuildingType, CityBuilding>
        {
            { BuildingType.SHOP, shopBuilding },
            { BuildingType.FACEBOOK_PAGE_PARK, facebookPageParkBuilding },
            { BuildingType.ACADEMY, academyBuilding },
            { BuildingType.ANALYTICS_CENTER, analyticsCenterBuilding },
            { BuildingType.EMAIL, emailBuilding },
            { BuildingType.NEWSLETTER, newsletterBuilding },
            { BuildingType.SMS, smsBuilding },
            { BuildingType.TEMPLATE_DESIGNS, templateDesignsBuilding },
            { BuildingType.TROPHY_ROOM, trophyRoomBuilding },
            { BuildingType.VIRTUAL_WALLET, virtualWalletBuilding },
            { BuildingType.YOUR_PROFILE, yourProfileBuilding }
        };

        // Each slot holds the building of its own type.
        foreach (KeyValuePair<BuildingType, CityBuilding> pair in cityBuildings)
        {
            pair.Value.buildingType = pair.Key;
        }
    }

    #region Game world

    /// <summary>
    /// Lays out the map from a game world reply, raw or already parsed by ResponseHandler: every
    /// building the server lists stands on its cell with its level, every other constructible
    /// building is hidden, and only the free points are shown. Can be called again to reload.
    /// </summary>
    public void BuildGameWorld(GetGameWorldResponse gameWorld)
    {
        if (gameWorld == null || !gameWorld.IsStatusOk())
        {
            return;
        }

        // A raw reply has only the JSON groups; the typed dictionaries and the building list are
        // filled here.
        if (gameWorld.data.items.shopDictionary == null)
        {
            gameWorld = RestController.Instance.responseHandler.ParseGameWord(gameWorld);
        }

        builtBuildings.Clear();
        foreach (BuildingType type in constructionTypes)
        {
            cityBuildings[type].gameObject.SetActive(false);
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

        if (gameWorld.data.items.marketing_toolsDictionary != null)
        {
            socialBuildingPlatform.BuildSocialBuildings(gameWorld);
        }
    }

    /// <summary>
    /// Shows the building of that type with its data, on the given point if there is one (the
    /// point is then taken), and binds it to the top panel and the HUD buttons.
    /// </summary>
    private void PlaceBuilding(BuildingType type, GetGameWorldResponse.Building buildingData, MapBuildingInputCotroller point, bool isJustBuilt)
    {
        CityBuilding building = cityBuildings[type];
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
        CityBuilding building;
        cityBuildings.TryGetValue(type, out building);
        return building;
    }

    public bool IsBuild(BuildingType type)
    {
        return builtBuildings.Contains(type);
    }

    public void UpdateBuildingLevel(BuildingType type, int level)
    {
        CityBuilding building = GetCityBuilding(type);
        if (building != null)
        {
            building.UpdateBuildingLevel(level);
        }
    }

    /// <summary>
    /// Acts as a tap on the building, e.g. to bring its popup back after an inner popup closes.
    /// A building not on the map yet does nothing.
    /// </summary>
    public void FakeClickOnBuilding(BuildingType type)
    {
        if (IsBuild(type))
        {
            GetCityBuilding(type).OnBuildingClick();
        }
    }

    /// <summary>
    /// Turns every building and construction point tap on or off (off while the map is dragged).
    /// </summary>
    public void SetCityButtonsInteractable(bool isInteractable)
    {
        foreach (CityBuilding building in cityBuildings.Values)
        {
            if (building.CityButton != null)
            {
                building.CityButton.interactable = isInteractable;
            }
        }
        foreach (MapBuildingInputCotroller point in emptyPoints)
        {
            Button button = point.GetComponent<Button>();
            if (button != null)
            {
                button.interactable = isInteractable;
            }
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
        foreach (BuildingType type in constructionTypes)
        {
            if (!IsBuild(type))
            {
                data.constructionItemList.Add(new ConstructionPopupData.ConstructionItem { buildingType = type });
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
    /// Puts up the building on the named point and saves it on the server at level 1. A building
    /// already built is left as it is, so a second call for the same tap does nothing. Every
    /// building is free (price 0).
    /// </summary>
    public void OnEmptyPointBuild(string pointName, BuildingType type, int price = 0)
    {
        MapBuildingInputCotroller point = FindEmptyPoint(pointName);
        if (IsBuild(type) || point == null || !point.gameObject.activeSelf)
        {
            return;
        }

        int buildingId = GetBuildingId(type);
        GetGameWorldResponse.Building buildingData = new GetGameWorldResponse.Building();
        buildingData.building_id = buildingId;
        buildingData.world_map_ceil_id = pointName;
        buildingData.building_level = 1;

        PlaceBuilding(type, buildingData, point, true);
        SaveBuildingOnServer(pointName, buildingId, buildingData.building_level);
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
        if (string.IsNullOrEmpty(pointName))
        {
            return null;
        }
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
        foreach (BuildingType buildingType in cityBuildings.Keys)
        {
            if (GetBuildingId(buildingType) == buildingId)
            {
                type = buildingType;
                return true;
            }
        }
        type = BuildingType.SHOP;
        return false;
    }
}
