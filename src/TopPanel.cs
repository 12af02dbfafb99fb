/*
 * Runs the top panel's category dropdown: a list of TopPanelCategory buttons under a background
 * image that slides in and out with a DOTween sequence. Init creates the fixed buttons,
 * AddNewBuilding adds one per newly reported building type, and CreateSocialCategoryWidget adds
 * social-network buttons. All of these go through CreateCategoryWidget, which skips any button
 * whose localization term already exists. The Select methods only change the header's localization
 * term, and TopPanelCategory compares its own term against that term to tell whether it is already
 * selected.
 */
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class TopPanel : MonoBehaviour
{
    [SerializeField]
    private Image background;
    [SerializeField]
    private Image arrowDown;
    [SerializeField]
    private Image arrowUp;
    [SerializeField]
    private List<TopPanelCategory> categoriesWidgets;
    [SerializeField]
    private Button selectedCategory;
    [SerializeField]
    private Button tapToCloseZoneButton;
    [SerializeField]
    private TopPanelCategory categoryWidgetPrefab;
    [SerializeField]
    private VerticalLayoutGroup verticalLayoutGroup;
    [SerializeField]
    private Text selectedCategoryText;
    [SerializeField]
    private RectTransform topPanelRectTransform;
    [SerializeField]
    private Localize localizedSelectedText;
    [SerializeField]
    private ScrollRect scrollRect;
    [SerializeField]
    private RectTransform backGroundDropDownRect;
    [SerializeField]
    private RectTransform scrollDropDownRect;

    /// <summary>
    /// Building types that already have a plain building button. The list is created by whichever
    /// of Init or AddNewBuilding runs first.
    /// </summary>
    private List<BuildingType> categories;
    /// <summary>
    /// The one open or close slide. Each of those methods kills it before starting another, so two
    /// tweens never move the background at once.
    /// </summary>
    private Sequence categoriesPanelMoveSequence;

    public void Awake()
    {
        // The panel starts by sliding shut, and the background becomes inactive once that 0.3 s
        // tween ends.
        CloseCategoriesWidget();

        tapToCloseZoneButton.gameObject.SetActive(false);
    }

    public void Init()
    {
        if (categories == null)
        {
            categories = new List<BuildingType>();
        }

        // Recording these two types stops AddNewBuilding from creating a second button for them.
        // The five calls below yield five distinct terms: park, shop, world map, JalviDor money
        // and airport delivery.
        categories.Add(BuildingType.FACEBOOK_PAGE_PARK);
        categories.Add(BuildingType.SHOP);

        CreateCategoryWidget(BuildingType.FACEBOOK_PAGE_PARK);
        CreateCategoryWidget(BuildingType.SHOP);
        CreateCategoryWidget(BuildingType.SHOP, true);
        CreateCategoryWidget(BuildingType.SHOP, false, false, true);
        CreateCategoryWidget(BuildingType.SHOP, false, false, false, true);
    }

    public void AddNewBuilding(BuildingType category, GetGameWorldResponse.Building buildingData, int level)
    {
        if (categories == null)
        {
            categories = new List<BuildingType>();
        }

        if (categories.Contains(category))
        {
            return;
        }

        CreateCategoryWidget(category, false, false, false, false, SocialNetworkType.none, buildingData, level);
        categories.Add(category);
    }

    public void CreateSocialCategoryWidget(SocialNetworkType type)
    {
        CreateCategoryWidget(BuildingType.FACEBOOK_PAGE_PARK, false, true, false, false, type);
    }

    private void CreateCategoryWidget(BuildingType category, bool isMapWidget = false, bool isSocialWidget = false, bool isJalviDorMoneyButton = false, bool isAirportButton = false,
        SocialNetworkType type = SocialNetworkType.none, GetGameWorldResponse.Building buildingData = null, int level = 0)
    {
        // The term is both the button's label key and its identity. Any widget already in
        // categoriesWidgets with the same term stops creation here.
        var localizationKey = TopPanelTextHandler.GetTextForBuildingType(category, isMapWidget, isSocialWidget, isJalviDorMoneyButton, isAirportButton, type);

        foreach (var widget in categoriesWidgets)
        {
            if (widget.GetCurrentLocalizationTerm() == localizationKey)
                return;
        }
        
        var widgetTemp = Instantiate(categoryWidgetPrefab);

        widgetTemp.Init(category, isMapWidget, isSocialWidget, isJalviDorMoneyButton, isAirportButton, type, buildingData, level, localizationKey);

        var rectTransform = widgetTemp.GetRectTransform();
        // SetParent keeps the world transform by default, so the scale is reset to one afterwards
        // to undo scaling taken from the new parent. The z of the anchored position is forced to
        // 0.
        rectTransform.SetParent(background.rectTransform);
        rectTransform.localScale = Vector2.one;
        rectTransform.anchoredPosition3D = new Vector3(rectTransform.position.x, rectTransform.position.y, 0.0f);

        categoriesWidgets.Add(widgetTemp);

        background.enabled = true;
    }

    public void SelectCategory(BuildingType category)
    {
        localizedSelectedText.Term = TopPanelTextHandler.GetTextForBuildingType(category);
    }

    public void SelectMapCategory(bool hideCurrentPopup = false)
    {
        localizedSelectedText.Term = TopPanelTextHandler.GetTextForBuildingType(BuildingType.SHOP, true);

        if (hideCurrentPopup)
        {
            ScreenController.Instance.HideCurrentPopup(true);
        }

        SetCurrencyPanelRealMoneyActive(true);
    }

    public void SetLocalizedTerm(string term)
    {
        localizedSelectedText.Term = term;
    }

    /// <summary>
    /// Returns an empty string when the Localize component or its term is missing, so callers can
    /// compare without null checks.
    /// </summary>
    public string GetCurrentSelectedTextId()
    {
        string currentSelectedTextId = string.Empty;

        if (localizedSelectedText != null && localizedSelectedText.Term != null)
        {
            currentSelectedTextId = localizedSelectedText.Term;
        }

        return currentSelectedTextId;
    }

    public void SelectSocialCategory(SocialNetworkType type)
    {
        localizedSelectedText.Term = TopPanelTextHandler.GetTextForBuildingType(BuildingType.SHOP, false, true, false, false, type);
    }

    public void SelectJalviDorMoneyCategory()
    {
        localizedSelectedText.Term = TopPanelTextHandler.GetTextForBuildingType(BuildingType.SHOP, false, false, true, false, SocialNetworkType.none);
    }

    public void SelectAirportDeliveryCategory()
    {
        localizedSelectedText.Term = TopPanelTextHandler.GetTextForBuildingType(BuildingType.SHOP, false, false, false, true, SocialNetworkType.none);
    }

    /// <summary>
    /// Decides by whether the background object is active. During the close slide it is still
    /// active, but selectedCategory is non-interactable while either slide runs.
    /// </summary>
    public void OpenOrCloseCategoriesWidget()
    {
        if (!background.gameObject.activeSelf)
        {
            OpenCategoriesWidget();
        }
        else
        {
            CloseCategoriesWidget();
        }
    }

    public void OpenCategoriesWidget()
    {
        selectedCategory.interactable = false;
        background.gameObject.SetActive(true);
        arrowDown.gameObject.SetActive(false);
        arrowUp.gameObject.SetActive(true);

        if (categoriesPanelMoveSequence != null)
        {
            categoriesPanelMoveSequence.Kill();
            categoriesPanelMoveSequence = null;
        }

        // Jumps the background up by its own height (for example, 400 for a 400-unit panel), then
        // slides it down to 0 over 0.3 s.
        var visiblePointY = background.rectTransform.rect.height;
        background.rectTransform.anchoredPosition = new Vector2(0f, visiblePointY);

        categoriesPanelMoveSequence = DOTween.Sequence();
        categoriesPanelMoveSequence
            .Insert(0, background.rectTransform.DOAnchorPosY(0f, 0.3f).SetEase(Ease.Linear))
            .InsertCallback(0.3f, () =>
            {
                // Runs when the slide ends at 0.3 s. The header button and the tap-to-close zone
                // come back only now, so taps during the slide are not taken.
                selectedCategory.interactable = true;
                tapToCloseZoneButton.gameObject.SetActive(true);
            });
    }

    public void CloseCategoriesWidget()
    {
        selectedCategory.interactable = false;
        arrowDown.gameObject.SetActive(true);
        arrowUp.gameObject.SetActive(false);

        if (categoriesPanelMoveSequence != null)
        {
            categoriesPanelMoveSequence.Kill();
            categoriesPanelMoveSequence = null;
        }

        // Slides up by the panel height and deactivates the background only when the slide
        // finishes, so the panel stays visible while moving.
        var visiblePointY = background.rectTransform.rect.height;

        categoriesPanelMoveSequence = DOTween.Sequence();
        categoriesPanelMoveSequence
            .Insert(0, background.rectTransform.DOAnchorPosY(visiblePointY, 0.3f).SetEase(Ease.Linear))
            .InsertCallback(0.3f, () =>
            {
                background.gameObject.SetActive(false);
                selectedCategory.interactable = true;
                tapToCloseZoneButton.gameObject.SetActive(false);
            });
    }

    /// <summary>
    /// Moves the panel to the end of its siblings so it draws above them, and hides the real-money
    /// widget; SelectMapCategory shows that widget again.
    /// </summary>
    public void SetTopPanelAsLastSibling()
    {
        if (topPanelRectTransform != null)
        {
            topPanelRectTransform.SetAsLastSibling();
        }

        SetCurrencyPanelRealMoneyActive(false);
    }

    private void SetCurrencyPanelRealMoneyActive(bool isActive)
    {
        if (MapScreen.Instance != null && MapScreen.Instance.CurrencyPanel != null)
        {
            MapScreen.Instance.CurrencyPanel.RealMoneyWidgetSetActive(isActive);
        }
    }

    /// <summary>
    /// Hides the zone at once instead of waiting for the close callback, so a second tap cannot
    /// reach it during the slide.
    /// </summary>
    public void OnTapToCloseZoneClick()
    {
        CloseCategoriesWidget();
        tapToCloseZoneButton.gameObject.SetActive(false);
    }
}
