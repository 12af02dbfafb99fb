/*
 * Drives the six-step store registration wizard, with one widget object per step. SetCurrentStep
 * activates only that widget, updates the progress bar and title, and either reinitializes the
 * widget or only shows its tutorial. Back and Next move between steps, but for steps 3 to 5 Next
 * only asks the widget to save and does not change the step here. Other code reaches the screen
 * through the static Instance and changes the title and button states through RegistrationEvents.
 */
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RegistrationStepsScreen : BaseScreen
{
    public RegistrationStepsWidget registrationStepsWidget;

    public CategoryWidget categoryWidget;
    public StoreNameWidget nameWidget;
    public LogoEditorWidget logoEditorWidget;
    public ProductsWidget productsWidget;
    public DesignWidget designWidget;
    public FinalizeRegistrationWidget finalizeWidget;

    public Button backBtn;
    public Button nextBtn;
    public Text backTxt;
    public Text nextTxt;

    public Text stepsTitleText;

    private int currentStep;

    private static RegistrationStepsScreen _instance;

    private List<GameObject> stepsWidgetList = new List<GameObject>();

    public static RegistrationStepsScreen Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // Assigned with no check, so the last screen object to wake becomes Instance.
        _instance = this;
    }

    void Start()
    {
        // Subscribed in Start and removed only in OnDestroy, so title and button events update
        // this screen even while it is hidden.
        RegistrationEvents.Instance.registrationStepsTitleChangedEvent += RegistrationStepsTitleChanged;
        RegistrationEvents.Instance.registrationControllChangedEvent += EnableStepsControlls;
    }

    void OnDestroy()
    {
        RegistrationEvents.Instance.registrationStepsTitleChangedEvent -= RegistrationStepsTitleChanged;
        RegistrationEvents.Instance.registrationControllChangedEvent -= EnableStepsControlls;
    }

    public override void OnStartScreen(Bundle bundle)
    {
        base.OnStartScreen(bundle);

        InitRegistrationStepsData();
    }

    public override void OnHideScreen()
    {
        base.OnHideScreen();
    }

    public void InitRegistrationStepsData()
    {
        // List order defines step numbers: index 0 is step 1, and it must match the titles chosen
        // in SetCurrentStep.
        stepsWidgetList.Clear();
        stepsWidgetList.Add(categoryWidget.gameObject);
        stepsWidgetList.Add(nameWidget.gameObject);
        stepsWidgetList.Add(logoEditorWidget.gameObject);
        stepsWidgetList.Add(productsWidget.gameObject);
        stepsWidgetList.Add(designWidget.gameObject);
        stepsWidgetList.Add(finalizeWidget.gameObject);

        // A fresh start allows Back but disables Next until EnableStepsControlls is called again,
        // for example through registrationControllChangedEvent.
        EnableStepsControlls(true, false);

        currentStep = 1;
        SetCurrentStep(currentStep, true);

        // Runs after step 1's widget is initialized and replaces any earlier shop data with a new
        // InitialShop.
        InitShopDataDefault();
    }

    public void HideScreen()
    {
        ScreenController.Instance.HideCurrentScreen();
    }

    public void OnNextStep()
    {
        // Step 2 advances at once. Steps 3, 4 and 5 ask their widget to save the logo, categories
        // or design and send tracking. Steps 1 and 6 take the last branch; from step 6 the request
        // for step 7 is ignored by SetCurrentStep.
        if (currentStep == 2)
        {
            SetCurrentStep(currentStep + 1, true);
        }
        else if (currentStep == 3)
        {
            logoEditorWidget.UpdateShop();
            AppsFlyerController.Instance.TrackNextButtonOnLogoScreenClick();
        }
        else if (currentStep == 4)
        {
            productsWidget.AddOrUpdateCategories();
            var numberProductsChosen = ProductsGridPanel.Instance.GetCurrentChoosenCount().ToString();
            AppsFlyerController.Instance.TrackNumberOfChosenProducts(numberProductsChosen);
        }
        else if (currentStep == 5)
        {
            designWidget.UpdateShopDesign();
            AppsFlyerController.Instance.TrackTemplateNextClick();
        }
        else
        {
            SetCurrentStep(currentStep + 1, true);
        }
    }

    public void OnBackStep()
    {
        // Back from step 1 leaves the wizard for the welcome screen. Other steps go back with
        // refresh off, so the widget only shows its tutorial, except step 4.
        if (currentStep == 1)
        {
            ScreenController.Instance.ShowScreen("WelcomeScreen");
        }
        else
        {
            SetCurrentStep(currentStep - 1, false);
        }
    }

    public void SetCurrentStep(int step, bool isNeedRefresh)
    {
        if (step > 6 || step < 1) return;

        if (!registrationStepsWidget.gameObject.activeSelf)
        {
            registrationStepsWidget.gameObject.SetActive(true);
        }

        currentStep = step;
        registrationStepsWidget.SetProgressStep(step);

        SetupStepWidget(step);
        InitRegistrationWidget(isNeedRefresh, step);

        switch (step)
        {
            case 1:
                RegistrationStepsTitleChanged(ScriptLocalization.title_choose_store_category_main_title);
                break;
            case 2:
                RegistrationStepsTitleChanged(ScriptLocalization.title_choose_store_name_main);
                break;
            case 3:
                RegistrationStepsTitleChanged(ScriptLocalization.title_choose_store_logo_main);
                break;
            case 4:
                RegistrationStepsTitleChanged(ScriptLocalization.title_choose_products_main);
                break;
            case 5:
                RegistrationStepsTitleChanged(ScriptLocalization.title_choose_store_template_main);
                break;
            case 6:
                // The progress bar hidden here is shown again at the start of any later call.
                registrationStepsWidget.gameObject.SetActive(false);
                RegistrationStepsTitleChanged(ScriptLocalization.title_finalize_main);
                break;
            default:
                break;
        }
    }

    public void InitRegistrationWidget(bool refresh, int step)
    {
        // The products step is always reinitialized, even when going back. Each widget object must
        // carry a RegistrationWidgetsInterface component.
        if (step == 4) refresh = true;

        if (refresh)
        {
            stepsWidgetList[step - 1].GetComponent<RegistrationWidgetsInterface>().InitWidget(null);
        }
        else
        {
            stepsWidgetList[step - 1].GetComponent<RegistrationWidgetsInterface>().ShowTutorial(true);
        }
    }

    private void SetupStepWidget(int step)
    {
        step--;

        for (int i = 0; i < stepsWidgetList.Count; i++)
        {
            if (step == i)
            {
                stepsWidgetList[i].SetActive(true);
            }
            else
            {
                stepsWidgetList[i].SetActive(false);
            }
        }
    }

    public void RegistrationStepsTitleChanged(string text)
    {
        stepsTitleText.text = text;
    }

    public void EnableStepsControlls(bool isBackEnable, bool isNextEnable)
    {
        // Toggles the Button component itself, so the label colour is set by hand: white when
        // enabled, gray otherwise.
        backBtn.enabled = isBackEnable;
        nextBtn.enabled = isNextEnable;

        SetColorOfControl(backBtn, backTxt);
        SetColorOfControl(nextBtn, nextTxt);
    }

    private void SetColorOfControl(Button button, Text txt)
    {
        if (button.enabled)
        {
            txt.color = Color.white;
        }
        else
        {
            txt.color = Color.gray;
        }
    }

    public void InitShopDataDefault()
    {
        UserData.Instance.initialShopData = new InitialShop();
    }

    public int GetCurrentStep()
    {
        return currentStep;
    }
}
