/*
 * Drives the city map's HUD widget. It shows the shop name read from stored JSON, mirrors the
 * level, experience and level-progress values pushed through EconomyEvents, and routes level,
 * experience and shop-name taps to the map's building click handler. Building data for the shop
 * and the profile reaches it only through BindButtonToBuilding, so those taps depend on that call
 * having happened first. The event subscriptions and the looping scale pulse on the missions
 * button exist only between OnEnable and OnDisable.
 */
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class CityMapUIWidgetController : MonoBehaviour
{
    [SerializeField]
    private Text _shopName;
    [SerializeField]
    private Text _experienceValue;
    [SerializeField]
    private Image levelFiller;
    [SerializeField]
    private Image levelFillerMask;
    [SerializeField]
    private Text levelValue;
    [SerializeField]
    private Image missionsButtonImage;
    [SerializeField]
    private Button userMarketButton;

    /// <summary>
    /// Building records captured by BindButtonToBuilding; each is paired with the flag below that
    /// says whether it has been set yet.
    /// </summary>
    private GetGameWorldResponse.Building shopBuildingData;
    private GetGameWorldResponse.Building yourProfileBuildingData;
    private bool isProfileBuilt;
    private bool isShopInited;
    /// <summary>
    /// The single active missions-button pulse. Both Start methods kill it first, so at most one
    /// sequence ever drives the image's scale.
    /// </summary>
    private Sequence missionsButtonSequence;

    private readonly string _unavailableText = "unavailable";
    
    /// <summary>
    /// Every subscription made here is removed one for one in OnDisable. Re-enabling the widget
    /// therefore never adds a second handler, and a disabled widget receives no updates.
    /// </summary>
    private void OnEnable()
    {
        EconomyEvents.Instance.ExperienceUpdateAction += OnExpirienceUpdated;
        EconomyEvents.Instance.LevelUpdateAction += OnLevelUpdated;
        EconomyEvents.Instance.LevelAnimationAction += OnLevelAnimation;
        EconomyEvents.Instance.LevelPercentageAction += OnLevelPercentUpdated;

        StartRegularButtonSequence();
    }

    private void OnDisable()
    {
        EconomyEvents.Instance.ExperienceUpdateAction -= OnExpirienceUpdated;
        EconomyEvents.Instance.LevelUpdateAction -= OnLevelUpdated;
        EconomyEvents.Instance.LevelAnimationAction -= OnLevelAnimation;
        EconomyEvents.Instance.LevelPercentageAction -= OnLevelPercentUpdated;

        StopAnimateMissionsButton();
    }

    public void UpdateUI()
    {
        ShowShopName();
    }

    private void ShowShopName()
    {
        // Reads the shop JSON kept by PlayerPrefsHelper. When data.shop is null, the label keeps
        // its previous text; when the name is null or empty, the label shows the unavailable text
        // instead.
        var loadedShop = JsonConvert.DeserializeObject<GetShopResponse>(PlayerPrefsHelper.GetShop());

        GetShopResponse.Shop shopData = loadedShop.data.shop;

        if (shopData != null)
        {
            _shopName.text = string.IsNullOrEmpty(shopData.name) ? _unavailableText : shopData.name;
        }
    }

    private void ShowExperienceValue()
    {
        levelFiller.fillAmount = 0.72f;
        levelFillerMask.fillAmount = 0.72f;
    }

    public void OnLevelIconClick()
    {
        GoToUserProfile();
    }

    public void OnExpIconClick()
    {
        GoToUserProfile();
    }

    /// <summary>
    /// Opens the profile building when one has been bound. Otherwise it passes the enum's name,
    /// "YOUR_PROFILE", as a string to the environment's empty-point click.
    /// </summary>
    private void GoToUserProfile()
    {
        if (isProfileBuilt)
        {
            Environment.Instance.cityBuildingClickHandler.OnBuildingClicked(BuildingType.YOUR_PROFILE, yourProfileBuildingData);
        }
        else
        {
            Environment.Instance.ClickOnAnyEmptyPoint(BuildingType.YOUR_PROFILE.ToString());
        }
    }

    public void OnStoreNameIconClick()
    {
        if (isShopInited)
        {
            Environment.Instance.cityBuildingClickHandler.OnBuildingClicked(BuildingType.SHOP, shopBuildingData);
        }
    }

    public void OnLevelUpdated (int level)
    {
        levelValue.text = level.ToString();
    }

    /// <summary>
    /// Image clamps fillAmount to the 0–1 range, so percent is a fraction of the level: 0.5 fills
    /// half, and 1.4 shows full. The filler and its mask get the same value so they stay aligned.
    /// </summary>
    public void OnLevelPercentUpdated(float percent)
    {
        levelFiller.fillAmount = percent;
        levelFillerMask.fillAmount = percent;
    }

    /// <summary>
    /// The tracking call is skipped when currentLevel is 1 or less, but the sound and the popup
    /// always run. For currentLevel 3, the popup bundle carries "level_up_bundle_key" = "3".
    /// </summary>
    public void OnLevelAnimation(int prevLevel, int currentLevel)
    {
        if (currentLevel > 1)
        {
            AppsFlyerController.Instance.TrackUserLevelUp();
        }

        GenericSingletonClass<AudioManager>.Instance.PlayNewSound("Level Up",
            AudioManager.MixerType.Sound, false, false, null);

        var bundle = new Bundle();
        bundle.AddKey("level_up_bundle_key", currentLevel.ToString());
        ScreenController.Instance.ShowAnimatedPopupOnMap("LevelUpPopup", bundle, null, false, false);
    }

    public void OnExpirienceUpdated(float exp)
    {
        _experienceValue.text = exp.ToString();
    }

    /// <summary>
    /// Only SHOP and YOUR_PROFILE are stored, and any other category is ignored. A later call for
    /// the same type replaces the stored data.
    /// </summary>
    public void BindButtonToBuilding(BuildingType category, GetGameWorldResponse.Building buildingData, int level)
    {
        switch (category)
        {
            case BuildingType.SHOP:
                shopBuildingData = buildingData;
                isShopInited = true;
                break;
            case BuildingType.YOUR_PROFILE:
                yourProfileBuildingData = buildingData;
                isProfileBuilt = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shrinks to 0.8 over 0–0.25 s, grows to 1.1 over 0.25–0.5 s, and settles to 1 over 0.5–0.65
    /// s. A 5 s pause is then appended after that end, so each loop lasts 5.65 s, and SetLoops(-1)
    /// repeats it until killed.
    /// </summary>
    public void StartRegularButtonSequence()
    {
        StopAnimateMissionsButton();
        missionsButtonSequence = DOTween.Sequence();

        missionsButtonSequence
            .Insert(0f, missionsButtonImage.rectTransform.DOScale((Vector3.one * 0.8f), 0.25f))
            .Insert(0.25f, missionsButtonImage.rectTransform.DOScale((Vector3.one * 1.1f), 0.25f))
            .Insert(0.5f, missionsButtonImage.rectTransform.DOScale((Vector3.one), 0.15f))
            .AppendInterval(5f)
            .SetLoops(-1);
    }

    /// <summary>
    /// Same pulse as the regular sequence, but with a 0.5 s pause, so it repeats every 1.15 s.
    /// </summary>
    public void StartMissionCompleteButtonSequence()
    {
        StopAnimateMissionsButton();
        missionsButtonSequence = DOTween.Sequence();

        missionsButtonSequence
            .Insert(0f, missionsButtonImage.rectTransform.DOScale((Vector3.one * 0.8f), 0.25f))
            .Insert(0.25f, missionsButtonImage.rectTransform.DOScale((Vector3.one * 1.1f), 0.25f))
            .Insert(0.5f, missionsButtonImage.rectTransform.DOScale((Vector3.one), 0.15f))
            .AppendInterval(0.5f)
            .SetLoops(-1);
    }

    private void StopAnimateMissionsButton()
    {
        if (missionsButtonSequence != null)
        {
            missionsButtonSequence.Kill();
            missionsButtonSequence = null;
        }
    }

    public RectTransform GetUserMarketButtonRt()
    {
        return userMarketButton.image.rectTransform;
    }

    public RectTransform GetMissionsButtonRt()
    {
        return missionsButtonImage.rectTransform;
    }
}
