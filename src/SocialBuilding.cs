/*
 * Builds a stacked UI building from Image children of this object's RectTransform, one part per
 * sprite, and gives the parts looping fade, move or rotate effects chosen by `buildingType`.
 * `ConstructBuilding` clears the old parts and calls `InitBuildingPart` from bottom to top: base,
 * each level, top, then sign. Each call reads and rewrites the shared `previousOffset`, so every
 * part is placed relative to the one before it. `InitBuildingPart` nudges the height through
 * `UdjustOffsetLocal` and attaches a DOTween sequence through `InitBuildingPartAnimation`. On
 * click, `OnBuildingClick` fetches the game world, `ParseGameWorld` rebuilds all social buildings
 * and then `ShowSocialBuildingPopup` raises the popup event. `buildingType`, `currentLevel`,
 * `position` and the sprite lists must be set before `ConstructBuilding` runs, because it reads
 * all of them.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Sequence = DG.Tweening.Sequence;

public class SocialBuilding : MonoBehaviour
{

    /// <summary>
    /// Backing field for `currentLevel`. Writing it directly skips the top-panel widget side effect
    /// in the property setter.
    /// </summary>
    int level;
    public int social_network_id { get; set; }
    /// <summary>
    /// Raw counts kept as strings. `GetFollowersCount` parses them, and a value that does not parse
    /// counts as 0.
    /// </summary>
    public string nof_friends { get; set; }
    public string nof_followers { get; set; }
    public int unique_visitors { get; set; }

    public Sprite sign;
    public Sprite top;
    public Sprite baseFund;
    /// <summary>
    /// Indexed 0 to currentLevel-1 by `ConstructBuilding`, so it needs at least `currentLevel`
    /// entries. With fewer, the loop throws `ArgumentOutOfRangeException`.
    /// </summary>
    public List<Sprite> spriteLevels;
    /// <summary>
    /// Overlay sprites used by the animations. `AnimateBuildingPart` skips indexes past the end,
    /// but the `viber` branch reads index 1 directly.
    /// </summary>
    public List<Sprite> animationSprites;
    /// <summary>
    /// Parts created by `InitBuildingPart` and destroyed by `DestroyBuilding`. The list stays null
    /// until the first `ConstructBuilding`.
    /// </summary>
    private List<GameObject> goPartsList;


    /// <summary>
    /// Height, in the parent's local units, where the last placed part ends. Each
    /// `InitBuildingPart` sets it to that part's adjusted offset plus its native height.
    /// </summary>
    float previousOffset;

    /// <summary>
    /// Duration in seconds of each fade in and fade out added by `AnimateBuildingPart`.
    /// </summary>
    float baseAnimationTime = 0.5f;
    SocialBuildingData socialBuildingData;

    public SocialNetworkType buildingType;

    public int currentLevel
    {
        get
        {
            return level;
        }
        set
        {
            // The category widget is created only when the level goes from 0 to a positive value.
            // Changes such as 2 to 3, or 0 to 0, do not create it. Dropping to 0 and rising again
            // creates it again.
            if(this.level == 0 && value > 0){  
                MapScreen.Instance.TopPanel.CreateSocialCategoryWidget(buildingType);
            }

            this.level = value;
        }
    }

    public Vector2 position { get; set; }

    /// <summary>
    /// Rebuilds every part from scratch. The offset reset and `DestroyBuilding` come first so the
    /// new stack starts at 0 and old parts do not linger under it.
    /// </summary>
    public void ConstructBuilding()
    {
        previousOffset = 0;
        DestroyBuilding();
        goPartsList = new List<GameObject>();

        // A level-0 building has only a top and a sign. The top starts at 0 and the sign sits
        // right on the top's height.
        if (currentLevel == 0)
        {
            InitBuildingPart(-1, "top", BuildingPartType.top, top, previousOffset);
            InitBuildingPart(-1, "sign", BuildingPartType.sign, sign, previousOffset);
        }
        else
        {
            // The base is always placed at 0, whatever `previousOffset` holds.
            InitBuildingPart(-1, "base", BuildingPartType.basFund, baseFund, 0);
            for (int i = 0; i < currentLevel; i++)
            {
                // Each level starts 50 units below the end of the previous part, so the parts
                // overlap. For example, a base 100 high gives `previousOffset` 100, so level 0
                // goes at 50 before adjustment. If that level is 80 high, level 1 goes at 130 - 50
                // = 80. Passing `i` makes the animation see it as level i+1.
                InitBuildingPart(i, "level" + i, BuildingPartType.level, spriteLevels[i], previousOffset - 50f , i);
            }
            // The top also overlaps the last level by 50, but the sign is placed flush on the top
            // with no overlap.
            InitBuildingPart(-1, "top", BuildingPartType.top, top, previousOffset - 50f);
            InitBuildingPart(-1, "sign", BuildingPartType.sign, sign, previousOffset);
        }

        // The building's own position is applied only after its parts exist, then the object is
        // shown.
        var rt = gameObject.GetComponent<RectTransform>();
        rt.anchoredPosition = position;
        
        gameObject.SetActive(true);

    }

    /// <summary>
    /// Click handler. It either shows a toast or starts a request for the game world whose reply
    /// reaches `ParseGameWorld`.
    /// </summary>
    public void OnBuildingClick()
    {
        Debug.Log("On building click");
        // `youtube` buildings stop here with an info toast: no loader is shown and no request is
        // made.
        if (buildingType == SocialNetworkType.youtube)
        {
            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.functionality_coming_soon_message, SFErrorType.info, 2f);
            return;
        }
        
        ScreenController.Instance.ShowLoader();
        var url = URLHelper.GetGameWorldURL();

        // Success hands the raw response text to `ParseGameWorld`. A transport error goes to
        // `BaseResponseError` as a warning, with the exception's text as the message.
        ObservableWWW.Get(url, URLHelper.GetDefaultAuthoriazationHeaders())
                     .Subscribe(x =>
                     {
                         ParseGameWorld(x);
                     }, ex => { RestController.Instance.responseHandler.BaseResponseError(ex + "", SFErrorType.warning); });
    }

    /// <summary>
    /// Deserializes the game world and, on OK status, rebuilds the buildings before opening this
    /// building's popup. Other statuses go to the shared error handler.
    /// </summary>
    public void ParseGameWorld(string response)
    {
        var data = JsonConvert.DeserializeObject<GetGameWorldResponse>(response);
        if (data.IsStatusOk())
        {
            // `marketing_tools` arrives as an untyped JSON value. It is serialized back to text
            // and parsed again into a string-keyed dictionary, so it must be filled before
            // `BuildSocialBuildings` reads the response.
            data.data.items.marketing_toolsDictionary = JsonConvert.DeserializeObject<Dictionary<string, GetGameWorldResponse.SocialBuilding>>(data.data.items.marketing_tools.ToString());
            

            // The platform rebuild runs first. The popup that follows reads this component's
            // current level and counters.
            Environment.Instance.socialBuildingPlatform.BuildSocialBuildings(data);
            this.ShowSocialBuildingPopup();
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(data);
        }
    }

    /// <summary>
    /// Creates one Image part under this object, places it at the adjusted offset and advances
    /// `previousOffset`. `partLevel` is -1 for base, top and sign. `index` is the level number, or
    /// -1 for other parts.
    /// </summary>
    GameObject InitBuildingPart(int partLevel, string goName, BuildingPartType type, Sprite sprite, float offset, int index = -1)
    {
        GameObject go = new GameObject();
        go.name = goName;
        go.AddComponent<RectTransform>();
        // The part is parented before its layout is set, so the anchors and position below are
        // relative to this building.
        go.transform.SetParent(gameObject.transform);
        RectTransform goRectTransform = go.GetComponent<RectTransform>();
        // Anchor and pivot at bottom-centre mean the local y position sets where the part's bottom
        // edge sits, horizontally centred.
        goRectTransform.offsetMin = new Vector2(0.5f, 0);
        goRectTransform.offsetMax = new Vector2(0.5f, 0);
        goRectTransform.anchorMin = new Vector2(0.5f, 0f);
        goRectTransform.anchorMax = new Vector2(0.5f, 0f);
        goRectTransform.pivot = new Vector2(0.5f, 0);
        goRectTransform.localScale = new Vector3(1f, 1f);
        go.AddComponent<Image>();
        go.GetComponent<Image>().sprite = sprite;
        // `SetNativeSize` makes `sizeDelta` equal the sprite's size. `previousOffset` below reads
        // that height.
        go.GetComponent<Image>().SetNativeSize();
        // The adjustment is applied before placement, and `previousOffset` is built from the
        // adjusted value. A nudge on one part therefore shifts every part stacked above it.
        offset = UdjustOffsetLocal(type, offset, partLevel);
        goRectTransform.localPosition = new Vector2(0f, offset);
        previousOffset = offset + goRectTransform.sizeDelta.y;
        goPartsList.Add(go);
        // Adding 1 turns -1 into 0 for non-level parts and level i into i+1. The animation table
        // therefore compares `levelBuilt` as a 1-based level.
        InitBuildingPartAnimation(type, goRectTransform, index + 1);
        return go;
    }

    /// <summary>
    /// Picks effects from the pair of `buildingType` and part type, and most pairs add none. A
    /// sequence is created for every part either way, and it ends with a 4-second pause and loops
    /// forever.
    /// </summary>
    void InitBuildingPartAnimation(BuildingPartType type, RectTransform parentTransform, int levelBuilt)
    {
        Sequence sequence = DOTween.Sequence();
        switch (this.buildingType)
        {
            case SocialNetworkType.instagram:
            switch (type)
            {
                case BuildingPartType.top:
               
                    AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(26f, 100f));
                    break;
                case BuildingPartType.level:
                
                    // `levelBuilt` is 1-based here, so 1 is the first level above the base.
                    if (levelBuilt == 1)
                    {
                        AnimateBuildingPart(sequence, 2, parentTransform, new Vector2(-2f, 5.2f));
                    }

                    if (levelBuilt == 2)
                    {
                        AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(-23.1f, 25.6f));
                    }

                    if (levelBuilt == 5)
                    {
                        AnimateBuildingPart(sequence, 2, parentTransform, new Vector2(-2f, 29.3f));
                    }

                    break;
            }
                break;
            case SocialNetworkType.flickr:
                switch (type)
                {
                    case BuildingPartType.top:
                   
                        AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(24.6f, 103.3f));
                        AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(-26.9f, 113.8f));
                        break;
                }
                break;
            case SocialNetworkType.facebook:
                switch (type)
                {
                    case BuildingPartType.level:
                   
                        // `levelBuilt` is passed as the step, so each level's overlay fades in at
                        // 2 × level seconds. Level 1 fades in at 2s, level 2 at 4s, so the glow
                        // climbs the stack.
                        AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(-2.7f, 25.5f), levelBuilt);
                        break;
                }

                break;
            case SocialNetworkType.google:
                
                switch (type)
                {
                    case BuildingPartType.top:
                   
                        AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(-0.4f, 36.43f), -1);
                        break;
                    case BuildingPartType.level:
                   
                        // The two overlays use steps 0 and 1, so they fade in at 0s and 2s within
                        // the loop.
                        if (levelBuilt == 3)
                        {
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(-26.4f, 60.1f), 0);
                            AnimateBuildingPart(sequence, 2, parentTransform, new Vector2(10.8f, 63.88f), 1);
                        }

                        break;
                }
                break;
            case SocialNetworkType.linkedin:
                switch (type)
                {
                    case BuildingPartType.top:
                    
                        AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(-0.4f, 23.23f), -1);
                        break;
                }
                break;
            case SocialNetworkType.swarm:
                switch (type)
                {
                    case BuildingPartType.level:
                    
                        if (levelBuilt == 3)
                        {
                            // The same sprite is placed five times. Steps 0 and 1 split them into
                            // two groups that fade in at 0s and 2s.
                            AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(-44.9f, 70f), 0);
                            AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(13f, 52.5f), 0);
                            AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(-2.9f, 30.8f), 1);
                            AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(-44.9f, 19.9f), 1);
                            AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(13f, 0f), 1);
                        }

                        break;
                }

                break;
            case SocialNetworkType.twitter:
                switch (type)
                {
                    case BuildingPartType.level:
                    
                        if (levelBuilt == 5)
                        {
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(43.6f, 32.8f), 0);
                            AnimateBuildingPart(sequence, 2, parentTransform, new Vector2(-24.9f, 11.9f), 1);
                        }

                        break;
                }
                break;
            case SocialNetworkType.vk:
                switch (type)
                {
                    case BuildingPartType.level:
                    
                        if (levelBuilt == 1)
                        {
                            // Levels 1, 4 and 5 each get the same seven overlays at the same
                            // positions and steps.
                            AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(2.2f, 9.6f), 0);
                            AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(2.2f, 38.8f), 1);
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(-21f, 8.8f), 0);
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(-21f, 19.7f), 1);
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(-21f, 31.56f), 0);
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(-21f, 42.6f), 1);
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(-21f, 54f), 0);
                        }

                        if (levelBuilt == 4)
                        {
                            AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(2.2f, 9.6f), 0);
                            AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(2.2f, 38.8f), 1);
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(-21f, 8.8f), 0);
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(-21f, 19.7f), 1);
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(-21f, 31.56f), 0);
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(-21f, 42.6f), 1);
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(-21f, 54f), 0);
                        }

                        if (levelBuilt == 5)
                        {
                            AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(2.2f, 9.6f), 0);
                            AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(2.2f, 38.8f), 1);
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(-21f, 8.8f), 0);
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(-21f, 19.7f), 1);
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(-21f, 31.56f), 0);
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(-21f, 42.6f), 1);
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(-21f, 54f), 0);
                        }

                        break;
                }

                break;
            case SocialNetworkType.youtube:
                switch (type)
                {
                    case BuildingPartType.top:
                    
                        AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(-0.42f, 38f), -1);
                        break;
                }

                break;
            case SocialNetworkType.snapchat:
                switch (type)
                {
                    case BuildingPartType.top:
                    
                        AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(-0.4f, 23.23f), 0);
                        break;
                }

                break;
            case SocialNetworkType.whatsapp:
                switch (type)
                {
                    case BuildingPartType.top:
                    
                        AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(-0.4f, 23.23f), 1);
                        break;
                    case BuildingPartType.level:
                    
                        if (levelBuilt == 2)
                        {
                            // The part itself is rotated here, not an overlay. Between 3s and 4s
                            // it swings from +20 to -20 degrees and back several times, ending at
                            // 0.
                            sequence.Insert(3, parentTransform.DORotate(new Vector3(0, 0, 20), 0.1f).SetEase(Ease.Linear));
                            sequence.Insert(3.1f, parentTransform.DORotate(new Vector3(0, 0, -20), 0.2f).SetEase(Ease.Linear));
                            sequence.Insert(3.3f, parentTransform.DORotate(new Vector3(0, 0, 20), 0.2f).SetEase(Ease.Linear));
                            sequence.Insert(3.5f, parentTransform.DORotate(new Vector3(0, 0, -20), 0.2f).SetEase(Ease.Linear));
                            sequence.Insert(3.7f, parentTransform.DORotate(new Vector3(0, 0, 20), 0.2f).SetEase(Ease.Linear));
                            sequence.Insert(3.9f, parentTransform.DORotate(new Vector3(0, 0, 0), 0.1f).SetEase(Ease.Linear));
                        }

                        if (levelBuilt == 5)
                        {
                            // `FastBeyond360` makes a target of 360 a full turn. A shortest-path
                            // mode would treat 360 as equal to 0 and not turn at all.
                            sequence.Insert(4f, parentTransform.DORotate(new Vector3(0, 0, 360), 2f, RotateMode.FastBeyond360));
                        }

                        break;
                }

                break;
            case SocialNetworkType.pinterest:
                switch (type)
                {
                    case BuildingPartType.top:
                    
                        AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(-0.4f, 23.23f), 2);
                        break;
                }

                break;
            case SocialNetworkType.tumblr:
                switch (type)
                {
                    case BuildingPartType.top:
                    
                        AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(-0.4f, 23.23f), 3);
                        break;
                }

                break;
            case SocialNetworkType.weibo:
                switch (type)
                {
                    case BuildingPartType.top:
                    
                        AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(-0.4f, 36.43f), 2);
                        break;
                }

                break;
            case SocialNetworkType.wechat:
                switch (type)
                {
                    case BuildingPartType.top:
                    
                        AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(-0.4f, 36.43f), -1);
                        break;
                    case BuildingPartType.level:
                    
                        if (levelBuilt == 2)
                        {
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(0f, 0f), 0);
                        }

                        if (levelBuilt == 4)
                        {
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(0f, 0f), 1);
                        }

                        break;
                }

                break;
            case SocialNetworkType.telegram:
                switch (type)
                {
                    case BuildingPartType.top:
                    
                        AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(-0.4f, 36.43f), 1);
                        break;
                    case BuildingPartType.level:
                    
                        if (levelBuilt == 4)
                        {
                            AnimateBuildingPart(sequence, 1, parentTransform, new Vector2(0f, 0f), 0);
                        }

                        if (levelBuilt == 1)
                        {
                            AnimateBuildingPart(sequence, 3, parentTransform, new Vector2(0f, 0f), 0);
                            AnimateBuildingPart(sequence, 4, parentTransform, new Vector2(0f, 0f), 1);
                        }

                        break;
                }
                break;
            case SocialNetworkType.viber:
                switch (type)
                {
                    case BuildingPartType.top:
                    
                        AnimateBuildingPart(sequence, 0, parentTransform, new Vector2(-0.4f, 36.43f), -1);
                        break;
                    case BuildingPartType.level:
                    
                        if (levelBuilt == 4)
                        {
                            // This overlay is made directly and set fully opaque, so it stays
                            // visible. It is placed at a fixed position and then moved only along
                            // x by two tweens.
                            var image = CreateImageForAnimation(animationSprites[1], parentTransform, new Vector2(0f, 0f));
                            image.rectTransform.anchoredPosition = new Vector3(-7f, 172f, 0f);
                            image.color = new Color(1f, 1f, 1f, 1f);
                            sequence.Insert(0f, image.rectTransform.DOLocalMoveX(7f, 1f)
                                                      .SetEase(Ease.Linear));
                            sequence.Insert(0f, image.rectTransform.DOLocalMoveX(-7f, 1f)
                                                      .SetEase(Ease.Linear)
                                                      .SetDelay(1f));
                        }

                        if (levelBuilt == 2)
                        {
                            // The overlay uses sprite index 2 at step 0, so it fades in at 0s and
                            // out at 1s.
                            AnimateBuildingPart(sequence, 2, parentTransform, new Vector2(50f, 20f), 0);
                        }

                        break;
                }

                break;
        }



        // The pause is appended after the last inserted tween, so the loop length is the last
        // tween's end plus 4s. For the first `facebook` level, the fade-out ends at 3.5s, so the
        // loop is 7.5s. An empty sequence just loops 4 idle seconds.
        sequence.AppendInterval(4f);
        // A loop count of -1 repeats the sequence without end.
        sequence.SetLoops(-1);
    }

    public enum BuildingPartType
    {
        sign,
        top,
        level,
        basFund
    };

    /// <summary>
    /// Adds an overlay image as a child of the part, plus a fade-in and a later fade-out, to the
    /// given sequence. Nothing is added when `animationSprites` is null or `index` is past its end.
    /// </summary>
    void AnimateBuildingPart(Sequence sequence, int index, RectTransform parentTransform, Vector2 offset, int modifiedStep = -1)
    {
        if (animationSprites != null && index <= animationSprites.Count - 1)
        {
            var image = CreateImageForAnimation(animationSprites[index], parentTransform, offset);

            // Without a step, the start time follows the sprite index. Index 2 fades in at 4s and
            // out at 5s. A step of 0 or more replaces this, so index 1 with step 0 starts at 0s.
            float fromTime = index * 2f;
            if (modifiedStep > -1)
            {
                fromTime = modifiedStep * 2f;
            }

            // The fade-out starts 1s after the fade-in starts. With 0.5s fades, the overlay is
            // fully visible for about 0.5s.
            float toTime = fromTime + 1f;

            sequence.Insert(fromTime, image.DOFade(1f, baseAnimationTime));
            sequence.Insert(toTime, image.DOFade(0f, baseAnimationTime));
        }
    }

    /// <summary>
    /// Creates a child Image at `offset` under the given part. It starts at alpha 0 so it stays
    /// invisible until a fade tween raises it.
    /// </summary>
    Image CreateImageForAnimation(Sprite sprite, RectTransform parentTransform, Vector2 offset)
    {
        GameObject go = new GameObject();
        Image image = go.AddComponent<Image>();
        image.rectTransform.SetParent(parentTransform);
        SetDefaultOffsetsAndPivot(image.rectTransform);
        image.sprite = sprite;
        image.SetNativeSize();
        image.rectTransform.anchoredPosition = offset;
        image.color = new Color(1f, 1f, 1f, 0f);
        // Turning off `raycastTarget` keeps the overlay from catching UI pointer events.
        image.raycastTarget = false;
        return image;
    }

    /// <summary>
    /// Applies the same bottom-centre anchor, pivot and unit scale that `InitBuildingPart` uses for
    /// parts.
    /// </summary>
    void SetDefaultOffsetsAndPivot(RectTransform rectTransformio)
    {
        rectTransformio.offsetMin = new Vector2(0.5f, 0);
        rectTransformio.offsetMax = new Vector2(0.5f, 0);
        rectTransformio.anchorMin = new Vector2(0.5f, 0f);
        rectTransformio.anchorMax = new Vector2(0.5f, 0f);
        rectTransformio.pivot = new Vector2(0.5f, 0);
        rectTransformio.localScale = Vector3.one;
    }

    /// <summary>
    /// Destroys every part made by the last build. Overlay images go with their parent part. A null
    /// list, before the first build, is skipped.
    /// </summary>
    public void DestroyBuilding()
    {
        if (goPartsList != null)
        {
            foreach (var go in goPartsList)
            {
                Destroy(go);
            }
        }
    }

    /// <summary>
    /// Sets the level through the property, so the 0-to-positive widget side effect still applies.
    /// </summary>
    public void SetCurrentLevel(int level)
    {
        this.currentLevel = level;
    }

    public SocialBuildingData GetSocialBuildingData()
    {
        return this.socialBuildingData;
    }

    public void SetSocialBuildingData(SocialBuildingData socialBuildingData)
    {
        this.socialBuildingData = socialBuildingData;
    }

    /// <summary>
    /// Returns the offset shifted by fixed amounts for some network types. Each check is
    /// independent, so several can add up for one part. For `whatsapp` with `currentLevel` 3, the
    /// top gets +35 and level part 3 gets +30.
    /// </summary>
    float UdjustOffsetLocal(BuildingPartType partType, float offset, int partLevel)
    {
        if (this.buildingType == SocialNetworkType.odnoklasnuku &&
            partType == BuildingPartType.level)
        {
            // Applies to every level part of this type. Level parts only exist when `currentLevel`
            // is above 0.
            offset -= 10f;
        }
        if (this.buildingType == SocialNetworkType.linkedin &&
            partType == BuildingPartType.level)
        {
            offset -= 20f;
        }

        if(this.buildingType == SocialNetworkType.facebook){
            if (partType == BuildingPartType.level || partType == BuildingPartType.top)
            {
                // The `currentLevel != 0` checks here and below mean a level-0 building, with only
                // a top and sign, keeps its offsets unchanged.
                if (this.currentLevel != 0)
                {
                    offset -= 40f;
                }
            }
        }

        if (this.buildingType == SocialNetworkType.snapchat)
        {
            if (partType == BuildingPartType.level || partType == BuildingPartType.top)
            {
                // `partLevel` is the 0-based loop index, so 3 is the fourth level. Top parts carry
                // -1 and never match these level checks.
                if (this.currentLevel != 0 && partLevel == 3)
                {
                    offset += 10f;
                }
                if (this.currentLevel != 0 && partLevel == 4)
                {
                    offset += 30f;
                }
                if (this.currentLevel != 0 && partType == BuildingPartType.top)
                {
                    offset += 25f;
                }
            }
        }
        if (this.buildingType == SocialNetworkType.whatsapp)
        {
            if (partType == BuildingPartType.level || partType == BuildingPartType.top)
            {
                if (this.currentLevel != 0 && partType == BuildingPartType.top)
                {
                    offset += 35f;
                }
                if (this.currentLevel != 0 && partLevel == 1)
                {
                    offset += 20f;
                }
                if (this.currentLevel != 0 && partLevel == 2)
                {
                    offset += 20f;
                }
                if (this.currentLevel != 0 && partLevel == 3)
                {
                    offset += 30f;
                }
                if (this.currentLevel != 0 && partLevel == 4)
                {
                    offset += 20f;
                }
            }
        }

        if (this.buildingType == SocialNetworkType.weibo)
        {
            if (partType == BuildingPartType.level || partType == BuildingPartType.top)
            {
                if (this.currentLevel != 0 && partLevel == 1)
                {
                    offset += 30f;
                }
            }
        }

        if (this.buildingType == SocialNetworkType.wechat)
        {
            if (partType == BuildingPartType.level || partType == BuildingPartType.top)
            {
                if (this.currentLevel != 0 && partType == BuildingPartType.top)
                {
                    offset += 15f;
                }
                if (this.currentLevel != 0 && partLevel == 1)
                {
                    offset += 20f;
                }
                if (this.currentLevel != 0 && partLevel == 2)
                {
                    offset += 20f;
                }
                if (this.currentLevel != 0 && partLevel == 3)
                {
                    offset += 30f;
                }
                if (this.currentLevel != 0 && partLevel == 4)
                {
                    offset += 20f;
                }
            }
        }

        if (this.buildingType == SocialNetworkType.telegram)
        {
            if (partType == BuildingPartType.level || partType == BuildingPartType.top)
            {
                if (this.currentLevel != 0 && partType == BuildingPartType.top)
                {
                    offset += 20f;
                }
                if (this.currentLevel != 0 && partLevel == 1)
                {
                    offset += 20f;
                }
                if (this.currentLevel != 0 && partLevel == 2)
                {
                    offset += 20f;
                }
                if (this.currentLevel != 0 && partLevel == 3)
                {
                    offset += 20f;
                }
                if (this.currentLevel != 0 && partLevel == 4)
                {
                    offset += 20f;
                }
            }
        }

        if (this.buildingType == SocialNetworkType.viber)
        {
            if (partType == BuildingPartType.level || partType == BuildingPartType.top)
            {
                // For `viber`, level 0 drops 20 and level 3 drops 50. These shifts also lower
                // every part placed after them.
                if (this.currentLevel != 0 && partLevel == 0)
                {
                    offset -= 20f;
                }
                if (this.currentLevel != 0 && partLevel == 2)
                {
                    offset += 20f;
                }
                if (this.currentLevel != 0 && partLevel == 3)
                {
                    offset -= 50f;
                }
                if (this.currentLevel != 0 && partLevel == 4)
                {
                    offset += 40f;
                }
            }
        }

        return offset;
    }

    /// <summary>
    /// Copies type, parsed follower count, level, network id and visitor count into a new data
    /// object. It raises the popup event with that data and then selects this type's category in
    /// the top panel.
    /// </summary>
    private void ShowSocialBuildingPopup()
    {
        SocialNetworkUserData data = new SocialNetworkUserData();
        data.socialBuildingType = buildingType;
        data.followersCount = GetFollowersCount();
        data.level = currentLevel;
        data.social_network_id = social_network_id;
        data.unique_visitors = unique_visitors;
        MapEvents.Instance.OnSocialPopupShow(data);
    
        MapScreen.Instance.TopPanel.SelectSocialCategory(buildingType);
    }

    int GetFollowersCount(){
        int followersCount = 0;
        // For twitter, nof_followers, if present, is returned directly and the checks below are
        // skipped.
        if(buildingType == SocialNetworkType.twitter && nof_followers != null){
            Int32.TryParse(this.nof_followers, out followersCount);
            return followersCount;
        }
        
        // `facebook_page_park` reads only the followers count. Other types prefer `nof_friends`
        // and fall back to `nof_followers` only when friends is null. If `nof_friends` is "abc"
        // and `nof_followers` is "50", the result is 0.
        if (buildingType == SocialNetworkType.facebook_page_park)
        {
            if (nof_followers != null)
            {
                Int32.TryParse(this.nof_followers, out followersCount);
            }
        }else if(nof_friends != null){
            // A failed `TryParse` sets the out value to 0, so bad text yields 0 rather than an
            // exception.
            Int32.TryParse(this.nof_friends, out followersCount);
        }else if(nof_followers != null){
            Int32.TryParse(this.nof_followers, out followersCount);
        }
        return followersCount;
    }
}
