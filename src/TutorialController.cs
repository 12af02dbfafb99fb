/*
 * Acts as a scene-wide singleton front for the tutorial: other code reaches it through Instance,
 * which Awake sets, and it passes scenario work to TutorialStepsController and guide-panel work to
 * RegistrationTutorial. It runs the pointing hand and tap zone: ShowHandAnimation places them over
 * a target RectTransform and loops a two-way DOTween move, and StopHandAnimation puts the hand
 * back where it started. Step ids are a scenario key joined with an index, so completing one step
 * and showing the next is done by building strings. It also holds the RectTransforms that steps
 * point at, stored through setters, and a flag that forces the skip panel while a contact must be
 * chosen for SMS or newsletter.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour
{
    public Image hand;
    public Image handCommon;
    public Image tapZone;
    /// <summary>
    /// Default width and height given to the tap zone by ShowHandAnimation when the caller passes
    /// no size.
    /// </summary>
    public const float DefaultTapZoneSizeX = 350;
    public const float DefaultTapZoneSizeY = 350;

    private Vector3 currentStorePosistion;

    public GameObject collectionPosition;
    public GameObject stuffPosition;
    public GameObject sharePosition;

    [SerializeField]
    private TutorialStepsController tutorialStepsController;

    public RegistrationTutorial registrationTutorial;

    /// <summary>
    /// Invoked by OnTutorialMissionFinished; left null when nothing listens.
    /// </summary>
    public Action<bool> isTutorialMissionsFinishedAction;

    private static TutorialController _instance;

    /// <summary>
    /// Because this constant is false, DebugLogError writes nothing; setting it to true turns every
    /// DebugLogError call into a Unity error log.
    /// </summary>
    public const bool ShowDebugs = false;

    public enum HandMoveDirection
    {
        LowLeft,
        LowRight,
        MiddleCenter,
        LowHorizontal
    }

    /// <summary>
    /// SkipAllTutorials marks every step of this scenario complete; null means there is nothing to
    /// mark.
    /// </summary>
    public TutorialStepsScenarios.Scenario LastExecutedScenario { get; set; }

    public static TutorialController Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        // The last TutorialController to run Awake becomes Instance.
        _instance = this;
    }

    public void OnTutorialMissionFinished(bool isFinish)
    {
        if (isTutorialMissionsFinishedAction != null)
        {
            isTutorialMissionsFinishedAction(isFinish);
        }
    }

    public void ShowMissionStepOnStore()
    {
        EnvirementTutorialLayer.Instance.ShowHandAboveStoreBuilding();
    }

    public void ShowHand()
    {
        hand.gameObject.SetActive(true);
    }

    public void HideTutorial()
    {
        hand.gameObject.SetActive(false);
        EnvirementTutorialLayer.Instance.HideTutorial();
    }

    public void SetCurrentPositionByStep()
    {
        currentStorePosistion = new Vector3();
    }

    public void MissionTutorialFinished()
    {
        PlayerPrefsHelper.SetTutorialForMission(true);
        OnTutorialMissionFinished(true);
    }

    public bool IsTutorialCompleted()
    {
        // Reports completed when the tutorial was already shown or when no mission has started
        // yet, so before any mission it returns true.
        return PlayerPrefsHelper.IsTutorialShown() || !PlayerPrefsHelper.IsMissionStarted();
    }

    /// <summary>
    /// The running hand loop, plus the parent and position the hand had before ShowHandAnimation
    /// moved it; StopHandAnimation uses them to restore the hand.
    /// </summary>
    private DG.Tweening.Sequence handSequence;
    private Transform startHandParent;
    private Vector2 startHandPosition;

    public void ShowRegistrationTuturial(string key, KellyAnimation.State state, string screenName)
    {
        registrationTutorial.Show(key, state, screenName);
    }

    /// <summary>
    /// When justText is true, a fader tap autocompletes the pending scenario instead of offering to
    /// skip; the hand and tap zone are hidden because this step shows text only.
    /// </summary>
    public void ShowStaticKellyTutorial(string key, bool justText)
    {
        registrationTutorial.AutoComplete = justText;
        registrationTutorial.ShowStaticKellyTutorial(key);

        handCommon.gameObject.SetActive(false);
        tapZone.gameObject.SetActive(false);
    }

    public void InitScenarios(string userName, List<string> tutorialsListFromServer)
    {
        tutorialStepsController.InitScenarios(userName, tutorialsListFromServer);
    }

    public void ShowTutorialById(string id)
    {
        tutorialStepsController.ShowAvailableStepsForScenario(id);
    }

    /// <summary>
    /// Faders and hand are cleared first; the steps controller then completes the pending scenario
    /// and may show the next step of the scenario in progress.
    /// </summary>
    public void AutocompletePendingScenario()
    {
        registrationTutorial.TurnOffFader();
        StopHandAnimation();
        tutorialStepsController.AutocompletePendingScenario();
    }

    /// <summary>
    /// Merged into the static guide text by RegistrationTutorial.ShowStaticKellyTutorial when it is
    /// not empty.
    /// </summary>
    public string ReplaceValue { get; set; }

    /// <summary>
    /// Only the steps of the last executed scenario are marked complete; other scenarios just lose
    /// their pending ids.
    /// </summary>
    public void SkipAllTutorials()
    {
        var lastType = LastExecutedScenario != null ? LastExecutedScenario.Type.ToString() : string.Empty;
        DebugLogError("SKIP ALL TUTORIALS " + lastType);
        StopHandAnimation();

        if (LastExecutedScenario != null)
        {
            tutorialStepsController.MarkLastTutorialAsCompleted(LastExecutedScenario);
        }

        tutorialStepsController.RemovePendingIds();
    }

    public void TrySwitchStepForCurrentScenario(string id, int index)
    {
        // Example: id "sms_" and index 3 complete "sms_3" and try to show "sms_4"; the parentheses
        // matter, since id + index + 1 would build "sms_31".
        CompleteTutorialStepById(id + index);
        ShowTutorialStepByKeyIfAvailable(id + (index + 1));

        DebugLogError("switched " + id + index + " succesfully");
    }

    /// <summary>
    /// loops goes to DOTween SetLoops, where -1 repeats forever. The x and y offsets move the
    /// hand's path, and the tap-zone offsets and size apply to the tap zone only.
    /// </summary>
    public void ShowHandAnimation(RectTransform parent, HandMoveDirection handMoveDirection, int loops, bool onlyHandAnimation, 
        float xCorrectment = 0, float yCorrectment = 0, float xCorrrectmentTapZone = 0, float yCorrrectmentTapZone = 0,
        float tapSizeX = DefaultTapZoneSizeX, float tapSizeY = DefaultTapZoneSizeY)
    {
        if(onlyHandAnimation)
        {
            registrationTutorial.ShowJustFaderToAnimateHand();
        }

        DebugLogError("show hand animation");

        var startPosition = Vector2.zero;
        var endPosition = Vector2.zero;
        var rotation = Vector3.zero;

        // The previous loop is killed so that two sequences never drive the hand at the same time.
        if (handSequence != null)
        {
            handSequence.Kill();
        }
        
        // SetParent keeps world position by default, so zeroing the anchored position under the
        // target and then returning to the original parent leaves the hand and tap zone over the
        // target. The scale resets undo the scale changes this reparenting causes.
        if(parent != null && parent.gameObject.activeInHierarchy)
        {
            handCommon.gameObject.SetActive(true);
            startHandParent = handCommon.rectTransform.parent;
            startHandPosition = handCommon.rectTransform.anchoredPosition;

            handCommon.enabled = true;
            handCommon.rectTransform.SetParent(parent);
            handCommon.rectTransform.localScale = Vector3.one;
            handCommon.rectTransform.anchoredPosition = Vector2.zero;
            handCommon.rectTransform.rotation = Quaternion.identity;

            tapZone.gameObject.SetActive(true);
            tapZone.enabled = true;
            tapZone.rectTransform.SetParent(parent);
            tapZone.rectTransform.localScale = Vector3.one;
            tapZone.rectTransform.anchoredPosition = Vector2.zero;

            handCommon.rectTransform.SetParent(startHandParent);
            handCommon.rectTransform.localScale = Vector3.one;

            tapZone.rectTransform.SetParent(startHandParent);
            tapZone.rectTransform.localScale = Vector3.one;
        }
        else if(handMoveDirection == HandMoveDirection.MiddleCenter)
        {
            handCommon.gameObject.SetActive(true);
            handCommon.enabled = true;
            tapZone.gameObject.SetActive(true);
            tapZone.enabled = true;

            tapZone.rectTransform.anchoredPosition = Vector2.zero;
            handCommon.rectTransform.anchoredPosition = Vector2.zero;
        }
        else
        {
            // Any other direction without an active target autocompletes the pending scenario and
            // returns, so the step does not wait on a hand that cannot be placed.
            AutocompletePendingScenario();
            DebugLogError("Pending scenario was skipped cuz was no transform to show hand");
            return;
        }

        // Tap-zone offsets are added after placement, so they are relative to the target; the size
        // is set again on every call.
        tapZone.rectTransform.anchoredPosition = new Vector2(tapZone.rectTransform.anchoredPosition.x + xCorrrectmentTapZone,
           tapZone.rectTransform.anchoredPosition.y + yCorrrectmentTapZone);

        tapZone.rectTransform.sizeDelta = new Vector2(tapSizeX, tapSizeY);
        
        // Example for LowLeft with the hand placed at (x, y): it starts at (x+90, y+120), ends at
        // (x+150, y+160) and tilts 20 degrees. LowRight mirrors this with a 180-degree turn about
        // y. MiddleCenter and LowHorizontal use fixed positions and ignore where the hand was
        // placed.
        switch (handMoveDirection)
        {
            case HandMoveDirection.LowLeft:
                rotation = new Vector3(0, 0, 20);
                startPosition = new Vector2(handCommon.rectTransform.anchoredPosition.x + 90,
                    handCommon.rectTransform.anchoredPosition.y + 120);
                endPosition = new Vector2(startPosition.x + 60, startPosition.y + 40);
                break;
            case HandMoveDirection.LowRight:
                rotation = new Vector3(0, 180, 20);
                startPosition = new Vector2(handCommon.rectTransform.anchoredPosition.x - 90, 
                    handCommon.rectTransform.anchoredPosition.y + 120);
                endPosition = new Vector2(startPosition.x - 60, startPosition.y + 40);
                break;
            case HandMoveDirection.MiddleCenter:
                rotation = new Vector3(0, 0, 0);
                startPosition = new Vector2(0, -80);
                endPosition = new Vector2(0, 80);
                break;
            case HandMoveDirection.LowHorizontal:
                rotation = new Vector3(0, 0, -50);
                startPosition = Vector2.zero;
                endPosition = new Vector2(160, 0);
                break;
        }

        startPosition = new Vector2(startPosition.x + xCorrectment, startPosition.y + yCorrectment);
        endPosition = new Vector2(endPosition.x + xCorrectment, endPosition.y + yCorrectment);

        handCommon.rectTransform.anchoredPosition = startPosition;
        // Rotate adds to the current rotation; the target branch and StopHandAnimation reset the
        // rotation to identity.
        handCommon.rectTransform.Rotate(rotation);

        // One cycle lasts two seconds: out to the end position over 1s, then back to the start by
        // 2s.
        handSequence = DOTween.Sequence();
        handSequence.Insert(0, handCommon.rectTransform.DOAnchorPos(endPosition, 1));
        handSequence.Insert(1, handCommon.rectTransform.DOAnchorPos(startPosition, 1));

        handSequence.SetLoops(loops);
    }

    public void StopHandAnimation()
    {
        // Does nothing if no hand animation has been started. Once it has, the hand and tap zone
        // are hidden even when the loop has already finished, and the hand returns to its recorded
        // parent, position and rotation.
        if (handSequence != null)
        {
            if (handSequence.IsPlaying())
            {
                handSequence.Kill();
            }

            handCommon.gameObject.SetActive(false);
            tapZone.gameObject.SetActive(false);

            if (startHandParent != null)
            {
                handCommon.rectTransform.SetParent(startHandParent);
                handCommon.rectTransform.localScale = Vector3.one;
                handCommon.rectTransform.anchoredPosition = startHandPosition;
                handCommon.rectTransform.rotation = Quaternion.identity;
            }
        }
    }

    public void CompleteTutorialStepById(string id)
    {
        tutorialStepsController.CompleteTutorialStepById(id);
    }

    public void ShowTutorialStepByKeyIfAvailable(string id)
    {
        tutorialStepsController.ShowTutorialStepByKeyIfAvailable(id);
    }

    public void OnTapZonePressed()
    {
        ExecuteCurrentTutorialAction();
    }

    public void OnHandPressed()
    {
        ExecuteCurrentTutorialAction();
    }

    private void ExecuteCurrentTutorialAction()
    {
        // The current step's registered action runs if one is set; the static fader is then hidden
        // and the pending scenario autocompleted in either case.
        if (ExecutionAction != null)
        {
            ExecutionAction();
        }

        registrationTutorial.HideStaticKellyAndAutocomplete();
    }

    private BuildingServerEnum buildingType;

    public void SetBuildingType(BuildingServerEnum type)
    {
        buildingType = type;
    }

    public void HandleSmsNewsletterTutorial(int number)
    {
        // The stored building type chooses the id prefix; types other than newsletter and sms do
        // nothing. Example: sms with number 2 completes "sms_2" and tries to show "sms_3".
        DebugLogError("HANDLE SMS NEWSLETTER TUTOR " + number);
        
        if (buildingType == BuildingServerEnum.newsletter)
        {
            CompleteTutorialStepById("newsletter_" + number);
            ShowTutorialStepByKeyIfAvailable("newsletter_" + (number + 1));
        }

        if (buildingType == BuildingServerEnum.sms)
        {
            CompleteTutorialStepById("sms_" + number);
            ShowTutorialStepByKeyIfAvailable("sms_" + (number + 1));
        }
    }

    /// <summary>
    /// Set by CheckLastTutorialStepIfMustSelectContact and cleared by
    /// RegistrationTutorial.ApproveSkipAllTutorials.
    /// </summary>
    public bool MustSelectContactSmsOrNewsletter { get; set; }

    public bool ShowSkipTutorialIfMustSelectContact()
    {
        if (MustSelectContactSmsOrNewsletter)
        {
            registrationTutorial.TurnOnlySkipTutorialPanelAndFader();
        }

        // The flag is returned so the caller can tell whether the skip panel was shown in place of
        // its usual flow.
        return MustSelectContactSmsOrNewsletter;
    }

    public void CheckLastTutorialStepIfMustSelectContact()
    {
        var id = tutorialStepsController.GetNextCompleteStep();

        DebugLogError(id + " CheckLastTutorialStepIfMustSelectContact");

        // Only these two step ids raise the flag; this method never clears it.
        if(id == "newsletter_13" || id == "sms_11")
        {
            MustSelectContactSmsOrNewsletter = true;
        }
    }

    public void InputSetActive(bool isActive)
    {
        registrationTutorial.InputSetActive(isActive);
    }

    public Action ExecutionAction { get; set; }

    /// <summary>
    /// Hand targets stored by the setters below and returned by the matching getters; each stays
    /// null until its setter is called. The other getters query live scene objects on every call.
    /// </summary>
    private RectTransform constructionPopupItemRt;

    private RectTransform constructionInfoBuildButtonRt;

    private RectTransform yourStoreProductRt;

    private RectTransform marginSliderRt;

    private RectTransform connectToPhoneRt;

    private RectTransform connectButtonRt;

    private RectTransform newsletterSendButtonRt;

    public void SetConstructionPopupItem(RectTransform itemRt)
    {
        constructionPopupItemRt = itemRt;
    }

    public void SetConstructionInfoBuildButtonRt(RectTransform itemRt)
    {
        constructionInfoBuildButtonRt = itemRt;
    }
    
    public void SetYourStoreProductRt(RectTransform itemRt)
    {
        yourStoreProductRt = itemRt;
    }

    public void SetMarginSliderRt(RectTransform itemRt)
    {
        marginSliderRt = itemRt;
    }

    public void SetConnectToPhoneRt(RectTransform itemRt)
    {
        connectToPhoneRt = itemRt;
    }

    public void SetConnectButtonRt(RectTransform itemRt)
    {
        connectButtonRt = itemRt;
    }

    public void SetNewsletterSendButtonRt(RectTransform itemRt)
    {
        newsletterSendButtonRt = itemRt;
    }

    public RectTransform GetUserMarketButton()
    {
        return MapScreen.Instance.mapUIWidgetController.GetUserMarketButtonRt();
    }

    public RectTransform GetAnyBuildPoint()
    {
        return Environment.Instance.GetAnyEmptyPointRt();
    }

    public RectTransform GetConstructionPopupItemRt()
    {
        return constructionPopupItemRt;
    }

    public RectTransform GetConstructionInfoBuildButtonRt()
    {
        return constructionInfoBuildButtonRt;
    }

    public RectTransform GetShopBuildingRt()
    {
        return Environment.Instance.GetCityBuilding(BuildingType.SHOP).GetComponent<RectTransform>();
    }
    
    public RectTransform GetYourStoreProductRt()
    {
        return yourStoreProductRt;
    }

    public RectTransform GetMarginSliderRt()
    {
        return marginSliderRt;
    }

    public RectTransform GetMissionButtonRt()
    {
        return MapScreen.Instance.mapUIWidgetController.GetMissionsButtonRt();
    }

    public RectTransform GetConnectToPhoneRt()
    {
        return connectToPhoneRt;
    }

    public RectTransform GetConnectButton()
    {
        return connectButtonRt;
    }

    public RectTransform GetNewsletterSendButtonRt()
    {
        return newsletterSendButtonRt;
    }

    public void MarkAllTutorialStepsCompletedByKey(string key)
    {
        tutorialStepsController.MarkAllScenariosAsCompletedByKey(key);
    }

    public void DebugLogError(string text)
    {
        // Since ShowDebugs is a constant, this call costs only the string building done by the
        // caller.
        if (ShowDebugs)
        {
            Debug.LogError(text);
        }
    }
}
