/*
 * Holds one dropdown button. Init records which kind it is: the first true flag among map, social,
 * JalviDor money and airport wins, and only a plain building button keeps the category, data and
 * level. On click, the button compares its term with the header's term. A match just closes the
 * dropdown; otherwise it runs the action for its kind and then closes.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class TopPanelCategory : MonoBehaviour
{
    [SerializeField]
    private Button button;
    [SerializeField]
    private Image image;
    [SerializeField]
    private Text text;
    [SerializeField]
    private Sprite selectedSprite;
    [SerializeField]
    private Sprite unselectedSprite;
    [SerializeField]
    private Localize localizedText;

    private BuildingType category;
    private GetGameWorldResponse.Building buildingData;
    private int level;
    private bool isMapButton;
    private bool isSocialButton;
    private bool isJalviDorMoneyButton;
    private bool isAirportButton;
    private SocialNetworkType socialType = SocialNetworkType.none;

    public void Init(BuildingType category, bool isMapButton, bool isSocialButton, bool isJalviDorMoneyButton, bool isAirportButton, SocialNetworkType type, GetGameWorldResponse.Building buildingData, int level, string term)
    {
        // The term is set for every kind, so the label and TopPanel's duplicate check work even
        // when the other arguments are ignored.
        localizedText.Term = term;

        if (isMapButton)
        {
            this.isMapButton = true;
        }
        else if (isSocialButton)
        {
            this.isSocialButton = true;
            socialType = type;
        }
        else if (isJalviDorMoneyButton)
        {
            this.isJalviDorMoneyButton = true;
        }
        else if (isAirportButton)
        {
            this.isAirportButton = isAirportButton;
        }
        else
        {
            this.category = category;
            this.buildingData = buildingData;
            this.level = level;
        }
    }

    public void OnCategoryButtonClicked()
    {
        if (MapScreen.Instance == null)
        {
            return;
        }

        var categorySelectedTextId = MapScreen.Instance.TopPanel.GetCurrentSelectedTextId();

        // Clicking the entry that is already selected only closes the dropdown.
        if (categorySelectedTextId == localizedText.Term)
        {
            CloseCategoriesWidget();

            return;
        }

        if (isMapButton)
        {
            MapScreen.Instance.TopPanel.SelectMapCategory(true);
        }
        else if (isSocialButton)
        {
            // When no social building exists for this network nothing opens, but the dropdown
            // still closes below.
            var lastSocialNetwork = Environment.Instance.socialBuildingPlatform.GetSocialBuildingByNetworkType(socialType);

            if (lastSocialNetwork != null)
            {
                lastSocialNetwork.OnBuildingClick();
            }
        }
        else if (isJalviDorMoneyButton)
        {
            MapScreen.Instance.CurrencyPanel.OpenJalviDorMoneyShop(false);
        }
        else if (isAirportButton)
        {
            Environment.Instance.cityBuildingClickHandler.OnAirportDeliveryClick();
        }
        else
        {
            Environment.Instance.cityBuildingClickHandler.OnBuildingClicked(category, buildingData);
        }

        CloseCategoriesWidget();
    }

    public void CloseCategoriesWidget()
    {
        MapScreen.Instance.TopPanel.CloseCategoriesWidget();
    }

    public RectTransform GetRectTransform()
    {
        return image.rectTransform;
    }

    public string GetCurrentLocalizationTerm()
    {
        return localizedText.Term;
    }
}
