/*
 * Represents one building on the city map: its type, level and server data, the sprite and
 * animation overlay for its level, and its clicks. Awake caches the Button, builds the park's
 * overlay for its inspector level, and gives the profile building an avatar component.
 * UpdateBuildingLevel writes the level into buildingData, creating it if absent, and then picks a
 * sprite by level. At level 5 a shop also gets an extra invisible tap zone. SetPosition places the
 * building, and for a new building it plays a sound, a woosh particle and a fade-in while clicks
 * are blocked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class CityBuilding : MonoBehaviour
{
    public Text buildingNameTxt;
    public BuildingType buildingType;
    public ConstructionType constructionType;
    public int buildingLevel;
    public List<Sprite> buidlingLevelSpriteList;
    public Image baseBuildingImage;
    public GameObject[] animationPrefabs;

    /// <summary>
    /// The single overlay made from animationPrefabs; ManageAnimatedObjectsLayer replaces it rather
    /// than stacking a new one.
    /// </summary>
    private GameObject currentAnimation;

    public GetGameWorldResponse.Building buildingData { get; set; }
    public string pointerName { get; set; }
    private bool isBuildingConstructed { get; set; }

    public Button CityButton { get; private set; }

    public void Awake(){
        CityButton = GetComponent<Button>();

        if (buildingType == BuildingType.FACEBOOK_PAGE_PARK)
        {
            ManageAnimatedObjectsLayer (buildingLevel);


        }


        if (buildingType == BuildingType.YOUR_PROFILE) {
            gameObject.AddComponent<UserProfileBuildingAvatar>();
        }
    }

    public void OnBuildingClick()
    {
        Debug.Log ("buildingType: " + buildingType);

        // This stays 0 when there is no data, no social info, or the count string is not an
        // integer, because TryParse writes 0 on failure.
        var followers = 0;

        if(buildingData !=null && buildingData.social_network_info != null)
        {
            int.TryParse(buildingData.social_network_info.nof_followers, out followers);
        }


        // buildingData may still be null here, for example when no server data was assigned to the
        // building.
        Environment.Instance.cityBuildingClickHandler.OnBuildingClicked(buildingType, buildingData);

       


    }


    public void UpdateBuildingLevel(int level)
    {

        if (buildingData != null)
        {
            buildingData.building_level = level;
        }else{
            buildingData = new GetGameWorldResponse.Building();
            buildingData.building_level = level;
        }
        
        buildingLevel = level;
       
        if (buildingType == BuildingType.FACEBOOK_PAGE_PARK || 
            buildingType == BuildingType.SHOP || 
            buildingType == BuildingType.NEWSLETTER ||
            buildingType == BuildingType.SMS)
        {
           

            if (baseBuildingImage != null)
            {
               
                if (buildingType == BuildingType.NEWSLETTER || buildingType == BuildingType.SMS || buildingType == BuildingType.SHOP)
                {
                    // These three types have no level-0 sprite, so level 0 is raised to 1 in both
                    // fields. A shop also sends a level-1 update request with no map cell id.
                    if (buildingLevel == 0)
                    {
                        buildingLevel = 1;
                        buildingData.building_level = 1;
                        if (buildingType == BuildingType.SHOP)
                        {
                            var upgradeRequest = new WorldMapBuildingUpdateRequest();
                            upgradeRequest.building_level = 1;
                            upgradeRequest.world_map_ceil_id = null;
                            RestController.Instance.UpdateMapBuildingRequest(upgradeRequest, 101);
                        }
                      

                    }
                 
                    // This list starts at level 1, so level 3 uses index 2.
                    baseBuildingImage.sprite = buidlingLevelSpriteList[buildingLevel - 1];
                }
                else
                {
                    // The park's list is indexed by level directly, starting at level 0. A level
                    // with no sprite leaves the current sprite in place.
                    if (buidlingLevelSpriteList.Count > buildingLevel)
                    {
                        baseBuildingImage.sprite = buidlingLevelSpriteList[buildingLevel];
                    }
                }

                if (buildingType == BuildingType.FACEBOOK_PAGE_PARK)
                {
                    ManageAnimatedObjectsLayer(buildingLevel);

                }
            }
        }
       

        // This tests the passed level rather than buildingLevel. Calling it again at level 5 adds
        // another tap zone.
        if (buildingType == BuildingType.SHOP && level == 5)
        {
            CreateTapZoneForUpgradedShop();
        }

    }

    public void SetPosition(Vector2 position, bool isJustBuilt = false)
    {
       
        // The park keeps its position in the scene; other types move to the given local position.
        if (buildingType != BuildingType.FACEBOOK_PAGE_PARK)
        {
            GetComponent<RectTransform>().localPosition = position;
        }

        if (isJustBuilt)
        {
            
            // The button is blocked for the reveal and turned back on by the 4 s callback below.
            var button = GetComponent<Button>();
            if (button != null)
            {
                button.interactable = false;
            }
            
            GenericSingletonClass<AudioManager>.Instance.PlayNewSound("Building is constructed");



            // The particle prefab is loaded from Resources, then parented and centered on the
            // building at unit scale.
            var wooshParticleGo = Instantiate(Resources.Load("ParticlesPrefabs/WooshParticle", typeof(GameObject))) as GameObject;
            var wooshParticleRT = wooshParticleGo.GetComponent<RectTransform>();
            wooshParticleRT.SetParent(transform);
            wooshParticleRT.anchoredPosition = Vector2.zero;
            wooshParticleRT.anchoredPosition3D = Vector3.zero;
            wooshParticleRT.localScale = Vector3.one;


            // The building's own image goes transparent, fades in from 2 s to 3 s, and then at 4 s
            // the particle is destroyed and the button restored.
            var img = gameObject.GetComponent<Image>();
            img.color = new Color(1, 1, 1, 0);
            var mySequence = DOTween.Sequence();
            mySequence.Insert (2, img.DOFade (1, 1));
            mySequence.InsertCallback(4f, () => {
                DestroyImmediate(wooshParticleGo);
                if (button != null)
                {
                    button.interactable = true;
                }
            });

        }
    }

    /// <summary>
    /// The index must lie in 0..Length-1, or nothing changes and the old overlay stays. For
    /// example, with 3 prefabs, index 3 returns early because 2 &lt; 3.
    /// </summary>
    public void ManageAnimatedObjectsLayer(int index)
    {
        if (animationPrefabs == null || animationPrefabs.Length - 1 < index)
        {
            return;
        }

        if (currentAnimation != null)
        {
            DestroyImmediate(currentAnimation);
        }

        currentAnimation = GameObject.Instantiate(animationPrefabs[index]);
        currentAnimation.transform.SetParent(transform);
        var rt = currentAnimation.GetComponent<RectTransform>();
        rt.localScale = Vector2.one;
        // The overlay's anchored z is set to 0, with x and y copied from its world position.
        rt.anchoredPosition3D = new Vector3(rt.position.x, rt.position.y, 0);


    }

    /// <summary>
    /// Adds a fully transparent 571×837 image, 125 units above center, with a Button that calls
    /// OnBuildingClick. A zero-alpha Image still catches raycasts by default, and Transition.None
    /// stops press tinting.
    /// </summary>
    private void CreateTapZoneForUpgradedShop()
    {
        var tapZoneGO = new GameObject("shopTapZone");
        var tapZoneImage = tapZoneGO.AddComponent<Image>();
        var tapZoneButton = tapZoneGO.AddComponent<Button>();

        tapZoneImage.rectTransform.SetParent(transform);

        tapZoneImage.rectTransform.localScale = Vector3.one;
        tapZoneImage.rectTransform.anchoredPosition3D = Vector3.zero;
        tapZoneImage.rectTransform.anchoredPosition = new Vector2(0,125);
        tapZoneImage.rectTransform.sizeDelta = new Vector2(571,837);
        tapZoneImage.color = new Color(1,1,1,0);


        tapZoneButton.onClick.AddListener(OnBuildingClick);
        tapZoneButton.transition = Selectable.Transition.None;
    }


}
