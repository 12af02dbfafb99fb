/*
 * Drives the category step of registration. It switches between the category carousel and a detail
 * view, applies the choice made in the detail view to the carousel item that opened it, and
 * reports through RegistrationEvents whether a category is chosen. The index of the opened item is
 * kept in currentItem between OpenCategoryDetail and OnCategoryDetailChoosed.
 */
using I2.Loc;
using UnityEngine;
using static CategoryListResponse;

public class CategoryWidget : MonoBehaviour, RegistrationWidgetsInterface
{
    private static CategoryWidget _instance;

    public CarouselWidget carouselWidget;
    public CarouselDetailWidget carouselDetailWidget;

    private int currentItem = 0;

    private void Awake()
    {
        // Instance points at the last CategoryWidget to run Awake.
        _instance = this;
    }

    public static CategoryWidget Instance
    {
        get
        {
            return _instance;
        }
    }

    void Start()
    {
    }

    public void InitWidget(Bundle bundle)
    {
        if (carouselDetailWidget.gameObject.activeSelf)
        {
            carouselDetailWidget.gameObject.SetActive(false);
        }

        carouselWidget.gameObject.SetActive(true);
        carouselWidget.InitCarousel("data");
        // The choice state is reported after the carousel is rebuilt, because it reads the new
        // item list.
        IsCategoryChoosed();
        ShowTutorial(true);
    }

    public void ShowTutorial(bool isShow)
    {
        if (isShow)
        {
            TutorialController.Instance.ShowRegistrationTuturial(ScriptLocalization.registration_tutorial_category, KellyAnimation.State.Blinking, "category");
        }
    }

    public void OnCategoryDetailChoosed(bool isChoosen, bool isChooseBtn)
    {
        carouselDetailWidget.gameObject.SetActive(false);

        if (isChoosen)
        {
            carouselWidget.SetChoosenCategory(currentItem);
        }
        else
        {
            carouselWidget.DeselectCategory(currentItem);
        }

        IsCategoryChoosed();
        carouselWidget.gameObject.SetActive(true);

        // Choosing through the choose button advances registration. Closing with nothing chosen
        // and without the button scrolls the carousel back to an already chosen item, if there is
        // one.
        if (isChoosen && isChooseBtn)
        {
            RegistrationStepsScreen.Instance.OnNextStep();
        }
        else if (!isChoosen && !isChooseBtn)
        {
            carouselWidget.ScrollToChoosedItem();
        }
    }

    public void OpenCategoryDetail(int item, bool isChoosen, Category category, Sprite sprite)
    {
        currentItem = item;
        carouselWidget.gameObject.SetActive(false);
        carouselDetailWidget.InitDetail(category, isChoosen, sprite);
        carouselDetailWidget.gameObject.SetActive(true);
    }

    /// <summary>
    /// Reports true plus whether any carousel item is chosen. Nothing is reported when
    /// RegistrationEvents has no instance.
    /// </summary>
    private void IsCategoryChoosed()
    {
        bool isChoosen = false;

        for (int i = 0; i < carouselWidget.categoryItems.Count; i++)
        {
            if (carouselWidget.categoryItems[i].IsItemChoosed())
            {
                isChoosen = true;
                break;
            }
        }

        if (RegistrationEvents.Instance != null)
        {
            if (isChoosen)
            {
                RegistrationEvents.Instance.OnRegistrationControllsChange(true, true);
            }
            else
            {
                RegistrationEvents.Instance.OnRegistrationControllsChange(true, false);
            }
        }
    }

    private void OnEnable()
    {
        // On enable, the control state comes from saved shop data instead: a non-empty categories
        // list counts as a choice.
        if (UserData.Instance.initialShopData != null && UserData.Instance.initialShopData.categories != null && UserData.Instance.initialShopData.categories.Count > 0)
        {
            RegistrationEvents.Instance.OnRegistrationControllsChange(true, true);
            if (carouselWidget != null)
            {
                carouselWidget.ScrollToChoosedItem();
            }
        }
        else if (RegistrationEvents.Instance != null)
        {
            RegistrationEvents.Instance.OnRegistrationControllsChange(true, false);
        }
    }
}
