/*
 * Runs the design step of registration. It sizes and fills the template carousel for the first
 * saved category, opens the preview panel when an item is clicked, records the chosen theme id in
 * the shop data, and sends the shop update that moves registration forward. Click and choice
 * events are handled for the object's whole life, while shop responses and image-load events are
 * handled only while it is enabled. The loader shown in InitWidget is hidden once every item has
 * reported its image loaded.
 */
using UnityEngine;

public class DesignWidget : MonoBehaviour, RegistrationWidgetsInterface
{
    public DesignPreviewPanel designPreviewPanel;
    public DesignScrollRect designScrollRect;

    public RectTransform designTransform;

    /// <summary>
    /// Counts image-load events since the last enable. It is compared with the item count to decide
    /// when to hide the loader.
    /// </summary>
    private int loadImagesCount;

    public void InitWidget(Bundle bundle)
    {
        ScreenController.Instance.ShowLoader();

        float height = 0;

        if (designTransform != null)
        {
            // Items are 40 units shorter than the area and 1.5 times as wide as they are tall. A
            // 640-high area gives 600 by 900 items.
            height = designTransform.rect.height - 40;
        }
        else
        {
            height = this.gameObject.GetComponent<RectTransform>().rect.height - 40;
        }
            

        float width = height * 1.5f;

        designScrollRect.corouselController.itemWidth = (int)width;
        // Uses the first saved category, so initialShopData.categories must not be empty. No
        // chosen theme is passed.
        designScrollRect.InitCarousel(UserData.Instance.refBookThemesWP, UserData.Instance.initialShopData.categories[0].id, null, (int)width, (int)height);
        ShowTutorial(true);
    }

    public void ShowTutorial(bool isShow)
    {
        if (isShow)
        {
            TutorialController.Instance.ShowRegistrationTuturial(I2.Loc.ScriptLocalization.registration_tutorial_template, KellyAnimation.State.Blinking, "design");
        }
    }

    public void UpdateShopDesign()
    {
        // Stores the texture of the chosen item. If several items are chosen, the last one wins.
        for(int i = 0; i < designScrollRect.GetDesingItems().Count; i++)
        {
            DesignItem item = designScrollRect.GetDesingItems()[i];
            if (item.IsChoosen())
            {
                UserData.Instance.designTexture = item.GetTexture();
            }
        }

        ScreenController.Instance.ShowLoader();
        // The response arrives in OnUpdateShopResponse, which hides the loader and advances the
        // step.
        RestController.Instance.UpdateShopRequest(UserData.Instance.initialShopData, null);

    }

    void Start()
    {
        RegistrationEvents.Instance.designItemClickEvent += OnItemClick;
        RegistrationEvents.Instance.designItemChoosedEvent += OnDesignItemChoosen;
    }

    void OnDestroy()
    {
        RegistrationEvents.Instance.designItemClickEvent -= OnItemClick;
        RegistrationEvents.Instance.designItemChoosedEvent -= OnDesignItemChoosen;
    }

    private void OnEnable()
    {
        loadImagesCount = 0;
        RestEvents.Instance.updateShopResponseAction += OnUpdateShopResponse;
        RegistrationEvents.Instance.designItemLoadFinishEvent += OnDesignImageLoadFinish;

        // The next control is enabled only when a theme id is already saved.
        if (UserData.Instance.initialShopData != null && UserData.Instance.initialShopData.theme_wp_id != null)
        {
            RegistrationEvents.Instance.OnRegistrationControllsChange(true, true);
        } else
        {
            RegistrationEvents.Instance.OnRegistrationControllsChange(true, false);
        }
    }

    private void OnDisable()
    {
        RestEvents.Instance.updateShopResponseAction -= OnUpdateShopResponse;
        RegistrationEvents.Instance.designItemLoadFinishEvent -= OnDesignImageLoadFinish;
    }

    public void OnUpdateShopResponse(GetShopResponse response)
    {
        // Uses the final domain name, and falls back to the temporary one when the final name is
        // null or empty.
        if (!string.IsNullOrEmpty(response.data.shop.final_domain_name))
        {
            UserData.Instance.domainName = response.data.shop.final_domain_name;
        }
        else
        {
            UserData.Instance.domainName = response.data.shop.temp_domain_name;
        }

        ScreenController.Instance.HideLoader();

        if (RegistrationStepsScreen.Instance != null)
        {
            // Advances registration by one step once the shop update has answered.
            RegistrationStepsScreen.Instance.SetCurrentStep(RegistrationStepsScreen.Instance.GetCurrentStep() + 1, true);
        }
    }

    public void OnItemClick(BaseRefBookResponse.ThemesWp theme, Texture texture, bool isChoosen)
    {
        
        designPreviewPanel.ShowDetail(theme, texture, isChoosen);
        designPreviewPanel.gameObject.SetActive(true);
    }

    public void OnPreviewCloseClick()
    {
        designPreviewPanel.gameObject.SetActive(false);
    }

    public void OnDesignItemChoosen(BaseRefBookResponse.ThemesWp theme, bool isChoosen)
    {
        if (isChoosen)
        {
            UserData.Instance.initialShopData.theme_wp_id = theme.id;
            RegistrationEvents.Instance.OnRegistrationControllsChange(true, true);
        } else
        {
            UserData.Instance.initialShopData.theme_wp_id = null;
            RegistrationEvents.Instance.OnRegistrationControllsChange(true, false);
        }

        DiselectAllAndSelectChoosed(theme, isChoosen);
    }

    private void DiselectAllAndSelectChoosed(BaseRefBookResponse.ThemesWp theme, bool isChoosen)
    {
        // Clears every item first, then marks only items with the same theme id, and none when
        // isChoosen is false. theme.id must not be null here.
        for (int i = 0; i < designScrollRect.GetDesingItems().Count; i++)
        {
            designScrollRect.GetDesingItems()[i].SetChoosen(false);
        }

        for (int i = 0; i < designScrollRect.GetDesingItems().Count; i++)
        {
            if (theme.id.Equals(designScrollRect.GetDesingItems()[i].GetTheme().id) && isChoosen)
            {
                designScrollRect.GetDesingItems()[i].SetChoosen(true);
            }
        }
    }

    public void OnDesignImageLoadFinish()
    {
        loadImagesCount++;
        
        // Equality check: the loader is hidden when the count reaches exactly the number of items.
        if(designScrollRect.GetDesingItems().Count == loadImagesCount)
        {
           ScreenController.Instance.HideLoader();
        }
    }
}
