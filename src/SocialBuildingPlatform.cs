/// <summary>
/// Lays out and rebuilds a set of SocialBuilding components on a grid of 18 fixed screen slots.
/// Start gives each building a fresh level-0 data object and the slot at its own list index.
/// BuildSocialBuildings and UpdateSocialBuilding copy server or caller values onto buildings of a
/// matching network type. UpdatePositionAndConstruct then sorts the list by level, reassigns slots
/// by rank and reconstructs every building. Level-up qualifiers found in the game-world data each
/// send one map update request through RestController, and their names are combined into a single
/// toast. socialBuildingList is replaced on every relayout, so list order changes over time.
/// </summary>
public class SocialBuildingPlatform : UnityEngine.MonoBehaviour {
    public System.Collections.Generic.List<SocialBuilding> socialBuildingList;
    /// <summary>
    /// Filled by InitPositionsList. Slot i goes to the building at index i, so the building list
    /// must never be longer than this list.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.Vector2> socilBuildingPositions;

    private int currentLevel;

    /// <summary>
    /// InitPositionsList has to run first because the loop indexes into the slots it fills. Each
    /// building gets its own SocialBuildingData at level 0 with 5 levels. A building list longer
    /// than 18 entries throws ArgumentOutOfRangeException here.
    /// </summary>
    void Start() {
        InitPositionsList();
        for (int i = 0; i < socialBuildingList.Count; i++) {
            var socialBuildingData = new SocialBuildingData();
            socialBuildingData.currentLevel = 0;
            socialBuildingData.maxLevels = 5;
            socialBuildingList[i].position = socilBuildingPositions[i];
            socialBuildingList[i].SetSocialBuildingData(socialBuildingData);
        }
    }

    /// <summary>
    /// Eighteen slots in two rows of nine, with x stepping from 250 to 1455. Within a row, y
    /// alternates between two values (648/700, then 330/380), which staggers neighbouring
    /// buildings. Index 0 is the slot the highest-level building receives after sorting.
    /// </summary>
    void InitPositionsList() {
        socilBuildingPositions = new System.Collections.Generic.List<UnityEngine.Vector2>();
        socilBuildingPositions.Add(new UnityEngine.Vector2(250, 648));
        socilBuildingPositions.Add(new UnityEngine.Vector2(405, 700));
        socilBuildingPositions.Add(new UnityEngine.Vector2(555, 648));
        socilBuildingPositions.Add(new UnityEngine.Vector2(700, 700));
        socilBuildingPositions.Add(new UnityEngine.Vector2(855, 648));
        socilBuildingPositions.Add(new UnityEngine.Vector2(1005, 700));
        socilBuildingPositions.Add(new UnityEngine.Vector2(1155, 648));
        socilBuildingPositions.Add(new UnityEngine.Vector2(1305, 700));
        socilBuildingPositions.Add(new UnityEngine.Vector2(1455, 648));
        socilBuildingPositions.Add(new UnityEngine.Vector2(250, 330));
        socilBuildingPositions.Add(new UnityEngine.Vector2(405, 380));
        socilBuildingPositions.Add(new UnityEngine.Vector2(555, 330));
        socilBuildingPositions.Add(new UnityEngine.Vector2(700, 380));
        socilBuildingPositions.Add(new UnityEngine.Vector2(855, 330));
        socilBuildingPositions.Add(new UnityEngine.Vector2(1005, 380));
        socilBuildingPositions.Add(new UnityEngine.Vector2(1155, 330));
        socilBuildingPositions.Add(new UnityEngine.Vector2(1305, 380));
        socilBuildingPositions.Add(new UnityEngine.Vector2(1455, 330));
    }

    /// <summary>
    /// Forces the same level onto every building and reconstructs each one where it stands; unlike
    /// the other update paths, it neither re-sorts the list nor moves buildings between slots.
    /// </summary>
    public void BuildBuildings (int level) {
        foreach (SocialBuilding building in socialBuildingList)
        {
            building.currentLevel = level;
            building.ConstructBuilding ();
        }
    }

    /// <summary>
    /// For each marketing_tools entry, the entry's social_network_id is mapped to a network type,
    /// and every building of that type takes the entry's level and counters. Example: an entry with
    /// social_network_id 3 and building_level "2" sets the twitter building to level 2.
    /// </summary>
    public void BuildSocialBuildings (GetGameWorldResponse gameWorld)
    {
        var socialBuildingNamesHasNewLevel = new System.Collections.Generic.List<string>();
        foreach (System.Collections.Generic.KeyValuePair<string, GetGameWorldResponse.SocialBuilding> buildingItem in gameWorld.data.items.marketing_toolsDictionary) 
        {
            foreach (SocialBuilding building in socialBuildingList) 
            {
                // An id with no case in GetSocialNetworkTypeById maps to SocialNetworkType.none,
                // so it matches only buildings whose type is none.
                if (building.buildingType == GetSocialNetworkTypeById(buildingItem.Value.social_network_id)) {
                    var level = 0;
                    var uniqueVisitors = 0;
                    // TryParse writes 0 to its out value when the text is null or not a number, so
                    // an unparsable visitor count becomes 0.
                    int.TryParse(buildingItem.Value.social_network_info.unique_visitors, out uniqueVisitors);

                    // A null level keeps the default of 0, and a non-numeric level also ends as 0
                    // through TryParse.
                    if (buildingItem.Value.building_level != null) {
                        int.TryParse(buildingItem.Value.building_level, out level);
                    }
                 
                    building.currentLevel = level;
                    building.social_network_id = buildingItem.Value.social_network_id;
                    building.nof_friends = buildingItem.Value.social_network_info.nof_friends;
                    building.nof_followers = buildingItem.Value.social_network_info.nof_followers;
                    building.unique_visitors = uniqueVisitors;
                    // Either qualifiers or level_grown_up may be null. Only a non-empty value
                    // counts as a level-up.
                    if (buildingItem.Value.qualifiers != null && buildingItem.Value.qualifiers.level_grown_up != null) {
                        if (!string.IsNullOrEmpty(buildingItem.Value.qualifiers.level_grown_up.value)) {
                            socialBuildingNamesHasNewLevel.Add(buildingItem.Value.name);
                            // The network id is used both as the cell id string and as the
                            // building id. It was copied from the entry just above, so both equal
                            // the entry's id. Example: id 5 sends cell id "5" and building id 5.
                            SendSocialBuidlingQuilifiers(level, "" + building.social_network_id, building.social_network_id,
                                buildingItem.Value.qualifiers.level_grown_up.qualifier_id);
                        }
                    }
                }
            }
            // This call sits inside the outer loop, so the list is sorted and every building
            // reconstructed once per dictionary entry. An empty dictionary causes no relayout
            // here.
            UpdatePositionAndConstruct ();
        }

        // Runs once after all entries, so several level-ups share one toast.
        ShowUpgradeSocialBuldingMessage (socialBuildingNamesHasNewLevel);
    }

    /// <summary>
    /// Wraps a single qualifier, whose id is the qualifier number as text and whose value is an
    /// empty string, together with the level and cell id, and passes the request and building id to
    /// RestController.
    /// </summary>
    private void SendSocialBuidlingQuilifiers (int level, string cellId, int buidlingId, int quialifier) 
    {
        var mapBuildingUpgradeRequestObject = new WorldMapBuildingUpdateRequest ();
        mapBuildingUpgradeRequestObject.building_level = level;
        mapBuildingUpgradeRequestObject.world_map_ceil_id = cellId;
        var qualifiersList = new System.Collections.Generic.List<WorldMapBuildingUpdateRequest.Qualifier>();
        qualifiersList.Add (new WorldMapBuildingUpdateRequest.Qualifier {qualifier_id = quialifier.ToString (), value = string.Empty});
        mapBuildingUpgradeRequestObject.qualifiers = qualifiersList;
        RestController.Instance.UpdateMapBuildingRequest (mapBuildingUpgradeRequestObject, buidlingId);
    }

    /// <summary>
    /// Applies the caller's values to every building of the given type, writing followersCount as a
    /// string to both friends and followers. It then re-sorts and reconstructs all buildings.
    /// </summary>
    public void UpdateSocialBuilding (SocialNetworkType type, int network_id, int buildingLevel, int followersCount)
    {
        foreach (SocialBuilding building in socialBuildingList) {
            if (building.buildingType == type) {
                building.currentLevel = buildingLevel;
                building.social_network_id = network_id;
                building.nof_friends = followersCount.ToString ();
                building.nof_followers = followersCount.ToString ();
            }
        }

        UpdatePositionAndConstruct ();
    }

    /// <summary>
    /// Ranks buildings by level, highest first, and gives the building at rank i the slot at index
    /// i. Example: levels [2, 5, 0] become [5, 2, 0] and take slots 0, 1 and 2.
    /// </summary>
    void UpdatePositionAndConstruct () 
    {
        // OrderByDescending is a stable sort, so buildings with equal levels keep their previous
        // relative order. The field then points to a new list, so any index held from before the
        // call may now refer to a different building.
        socialBuildingList = System.Linq.Enumerable.ToList (System.Linq.Enumerable.OrderByDescending (socialBuildingList, (SocialBuilding x) => { return x.currentLevel; }));
        var i = 0;
        foreach (SocialBuilding item in socialBuildingList) {
            // socialBuildingList[i] and item are the same element, because i advances in step with
            // the enumeration.
            socialBuildingList[i].position = socilBuildingPositions[i];
            item.ConstructBuilding ();
            // Each building is moved to the last sibling in turn, so the final sibling order
            // equals the sorted order and lower-ranked buildings are drawn after higher-ranked
            // ones.
            item.gameObject.GetComponent<UnityEngine.RectTransform>().SetAsLastSibling();
            i++;
        }
    }

    /// <summary>
    /// Calls DestroyBuilding on each entry but leaves the list itself unchanged.
    /// </summary>
    public void DestroyAllBuildings ()
    {
        foreach (SocialBuilding sb in socialBuildingList) {
            sb.DestroyBuilding ();
        }
    }

    /// <summary>
    /// Joins the names with ", " (["A", "B"] gives "A, B"), substitutes the result for the
    /// [sm_name] token in the localized text and shows it as a warning toast. An empty list shows
    /// nothing.
    /// </summary>
    void ShowUpgradeSocialBuldingMessage(System.Collections.Generic.List<string> socialBuildingNamesHasNewLevel) {
        if (socialBuildingNamesHasNewLevel.Count > 0) {
            string names = string.Empty;
            for (int i = 0; i < socialBuildingNamesHasNewLevel.Count; i++) {
                if (i == 0) {
                    names = socialBuildingNamesHasNewLevel[i];
                } else {
                    names = names + ", " + socialBuildingNamesHasNewLevel[i];
                }
            }

            string newTitle = I2.Loc.ScriptLocalization.sm_name_level_up_message;
            newTitle = newTitle.Replace("[sm_name]", names);
            ScreenController.Instance.toast.ShowToast (newTitle, SFErrorType.warning, 2);
        }
    }

    /// <summary>
    /// Ids 1 to 11 and 16 to 22 have cases. Ids 12 to 15, and any other value, fall through to
    /// none.
    /// </summary>
    private SocialNetworkType GetSocialNetworkTypeById(int ceilId) {
        var networkType = SocialNetworkType.none;
        switch (ceilId) {
            case 1:
                networkType = SocialNetworkType.facebook;
                break;
            case 2:
                networkType = SocialNetworkType.google;
                break;
            case 3:
                networkType = SocialNetworkType.twitter;
                break;
            case 4:
                networkType = SocialNetworkType.vk;
                break;
            case 5:
                networkType = SocialNetworkType.instagram;
                break;
            case 6:
                networkType = SocialNetworkType.linkedin;
                break;
            case 7:
                networkType = SocialNetworkType.tumblr;
                break;
            case 8:
                networkType = SocialNetworkType.swarm;
                break;
            case 9:
                networkType = SocialNetworkType.flickr;
                break;
            case 10:
                networkType = SocialNetworkType.odnoklasnuku;
                break;
            case 11:
                networkType = SocialNetworkType.youtube;
                break;
            case 16:
                networkType = SocialNetworkType.whatsapp;
                break;
            case 17:
                networkType = SocialNetworkType.pinterest;
                break;
            case 18:
                networkType = SocialNetworkType.snapchat;
                break;
            case 19:
                networkType = SocialNetworkType.weibo;
                break;
            case 20:
                networkType = SocialNetworkType.wechat;
                break;
            case 21:
                networkType = SocialNetworkType.telegram;
                break;
            case 22:
                networkType = SocialNetworkType.viber;
                break;
            default:
                break;
        }
        return networkType;
    }

    /// <summary>
    /// Each of the eleven listed building types returns its own number from 101 to 111. Any other
    /// type returns 0.
    /// </summary>
    public int GetBuildingId(BuildingType buildingType)
    {
        var buildingId = 0;
        switch (buildingType) {
            case BuildingType.SHOP:
                buildingId = 101;
                break;
            case BuildingType.ACADEMY:
                buildingId = 102;
                break;
            case BuildingType.SMS:
                buildingId = 103;
                break;
            case BuildingType.NEWSLETTER:
                buildingId = 104;
                break;
            case BuildingType.EMAIL:
                buildingId = 105;
                break;
            case BuildingType.TEMPLATE_DESIGNS:
                buildingId = 106;
                break;
            case BuildingType.FACEBOOK_PAGE_PARK:
                buildingId = 107;
                break;
            case BuildingType.VIRTUAL_WALLET:
                buildingId = 108;
                break;
            case BuildingType.TROPHY_ROOM:
                buildingId = 109;
                break;
            case BuildingType.YOUR_PROFILE:
                buildingId = 110;
                break;
            case BuildingType.ANALYTICS_CENTER:
                buildingId = 111;
                break;
            default:
                break;
        }

        return buildingId;
    }

    /// <summary>
    /// Returns the first building of the type in the list's current level-sorted order, or null if
    /// no building matches.
    /// </summary>
    public SocialBuilding GetSocialBuildingByNetworkType(SocialNetworkType type) 
    {
        SocialBuilding building = null;
        foreach (SocialBuilding socialBuilding in socialBuildingList)
        {
            if (socialBuilding.buildingType == type) {
                building = socialBuilding;
                break;
            }
        }

        return building;
    }
}
