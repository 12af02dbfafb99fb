/*
 * Drives the tutorial's on-screen guide: a speech bubble with text and an animated character for
 * registration screens, a static guide panel over a tap-blocking fader, and a confirmation panel
 * for skipping all tutorials. Show fills both text fields, picks one of two bubbles from the
 * screen name and device shape, and pops it in with a DOTween scale sequence. For one second after
 * a static fader opens, canClose blocks taps; after that a tap either autocompletes the pending
 * scenario (when AutoComplete is set) or opens the skip panel. The Yes and No buttons hide the
 * skip panel, and Yes also asks TutorialController to skip everything.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RegistrationTutorial : MonoBehaviour
{
    [SerializeField]
    private Button faderButton;

    [SerializeField]
    private Image buble;

    [SerializeField]
    private Image buble2;

    [SerializeField]
    private Text localizedText;

    [SerializeField]
    private Text localizedText2;

    [SerializeField]
    private KellyAnimation kellyAnimation;

    [SerializeField]
    private Image skipTutorialFader;

    [SerializeField]
    private RectTransform skipTutorialPopupRt;

    [SerializeField]
    private Image inputBlocker;

    /// <summary>
    /// Set the first time SetView runs on a tablet, so the 15 and 40 offset is applied only once
    /// per component instance.
    /// </summary>
    private bool positionCorrectedForTablet;

    [SerializeField]
    private Button staticKellyFaderButton;

    [SerializeField]
    private Button staticKellyTapToDismiss;

    [SerializeField]
    private Image staticKellyTurorPanel;

    [SerializeField]
    private Text staticKellyText;

    /// <summary>
    /// False during the first second after TurnOnStaticKellyFader, when ShowSkipTutorialInnerPanel
    /// ignores taps, so a tap arriving as the fader appears does not act on it.
    /// </summary>
    private bool canClose = true;

    /// <summary>
    /// When true, an allowed fader tap autocompletes the pending scenario instead of offering the
    /// skip panel; TutorialController sets it from justText and ShowJustFaderToAnimateHand clears
    /// it.
    /// </summary>
    public bool AutoComplete;

    /// <summary>
    /// Marks that the static fader was opened only as a backdrop for the skip panel, so
    /// HideTutorialSkipInnerPanel also hides that fader and resets the flag.
    /// </summary>
    private bool onlySkipTutorialFlow;

    public void OnEnable()
    {
        // Every enable starts with the registration fader, static fader and skip panel hidden;
        // HideStaticKellyAndAutocomplete also autocompletes the pending scenario when a
        // TutorialController instance exists.
        Hide();
        HideStaticKellyAndAutocomplete();
        HideTutorialSkipInnerPanel();
    }

    public void Show(string localizedKey, KellyAnimation.State state, string screenName)
    {
        // The same string goes into both text fields because either bubble may be the one shown;
        // it is displayed as passed, with no lookup here.
        localizedText.text = localizedKey;
        localizedText2.text = localizedKey;

        faderButton.gameObject.SetActive(true);

        kellyAnimation.Animate(state);

        SetView(screenName);

        AdjustLocalizeText(screenName);
    }

    private void SetView(string screenName)
    {
        // Phone and tablet layouts differ only for "storeName", which uses the first bubble on
        // phones and the second on tablets; "design" on a tablet also lowers the text's maximum
        // auto-size.
        var isTablet = AspectRatioDetector.IsTablet();

        // Both bubbles are hidden first so that only the one chosen below is visible afterwards.
        if (buble != null)
        {
            buble.gameObject.SetActive(false);
        }

        if (buble2 != null)
        {
            buble2.gameObject.SetActive(false);
        }

        RectTransform bubleTransform = null;

        var isDesign = false;

        if (!isTablet)
        {
            switch (screenName)
            {
                case "welcome":
                    bubleTransform = buble.rectTransform;
                    break;

                case "category":
                    bubleTransform = buble2.rectTransform;
                    break;

                case "storeName":
                    bubleTransform = buble.rectTransform;
                    break;

                case "logo":
                    bubleTransform = buble2.rectTransform;
                    break;

                case "products":
                    bubleTransform = buble2.rectTransform;
                    break;

                case "design":
                    bubleTransform = buble2.rectTransform;
                    break;

                case "finalize":
                    bubleTransform = buble2.rectTransform;
                    break;
            }
        }
        else
        {
            switch (screenName)
            {
                case "welcome":
                    bubleTransform = buble.rectTransform;
                    break;

                case "category":
                    bubleTransform = buble2.rectTransform;
                    break;

                case "storeName":
                    bubleTransform = buble2.rectTransform;
                    break;

                case "logo":
                    bubleTransform = buble2.rectTransform;
                    break;

                case "products":
                    bubleTransform = buble2.rectTransform;
                    break;

                case "design":
                    bubleTransform = buble2.rectTransform;
                    isDesign = true;
                    break;

                case "finalize":
                    bubleTransform = buble2.rectTransform;
                    break;
            }
        }

        // A maximum size of 54 applies only to "design" on a tablet; every other case, including
        // "design" on a phone, uses 57.
        if (isDesign)
        {
            localizedText.resizeTextMaxSize = 54;
            localizedText2.resizeTextMaxSize = 54;
        }
        else
        {
            localizedText.resizeTextMaxSize = 57;
            localizedText2.resizeTextMaxSize = 57;
        }

        // The offset starts from the first bubble's position even when the second bubble is
        // chosen, so on a tablet the chosen bubble lands 15 right and 40 up from the first
        // bubble's anchor.
        if (isTablet && !positionCorrectedForTablet)
        {
            var anchoredPosition = buble.rectTransform.anchoredPosition;
            anchoredPosition.x += 15;
            anchoredPosition.y += 40;
            bubleTransform.anchoredPosition = anchoredPosition;
            positionCorrectedForTablet = true;
        }

        // Pop-in: the bubble starts at scale zero, grows to 1.1 between 0.1s and 0.4s, then
        // settles at 1 by 0.55s (0.4 + 0.15).
        bubleTransform.localScale = Vector3.zero;
        bubleTransform.gameObject.SetActive(true);
        var sequence = DOTween.Sequence();
        sequence.Insert(0.1f, bubleTransform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f));
        sequence.Insert(0.4f, bubleTransform.DOScale(Vector3.one, 0.15f));
    }

    public void Hide()
    {
        faderButton.gameObject.SetActive(false);
    }

    public void ShowStaticKellyTutorial(string text)
    {
        // set value
        if (!string.IsNullOrEmpty(TutorialController.Instance.ReplaceValue))
        {    
            // ReplaceInsertion merges the controller's value into the text; a null or empty
            // ReplaceValue leaves the text as passed.
            text = text.ReplaceInsertion(TutorialController.Instance.ReplaceValue);
        }
        staticKellyText.text = text;

        // on tutorial faders
        TurnOnStaticKellyFader();

        staticKellyTurorPanel.gameObject.SetActive(true);
        staticKellyText.gameObject.SetActive(true);

        // Right-to-left handling is applied after the text is set, so it works on the final
        // string.
        LocalizationController.Instance.AdjustRTL(staticKellyText);
    }

    /// <summary>
    /// Opens the static fader with its panel and text hidden so that only the hand animation shows;
    /// clearing AutoComplete makes a fader tap offer the skip panel rather than autocomplete.
    /// </summary>
    public void ShowJustFaderToAnimateHand()
    {
        AutoComplete = false;

        TurnOnStaticKellyFader();

        staticKellyText.gameObject.SetActive(false);
        staticKellyTurorPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the fader and locks closing; each call starts another coroutine that unlocks after one
    /// second of scaled game time.
    /// </summary>
    private void TurnOnStaticKellyFader()
    {
        staticKellyFaderButton.gameObject.SetActive(true);
        canClose = false;
        StartCoroutine(WaitAndSetFaderInteractable());
    }

    IEnumerator WaitAndSetFaderInteractable()
    {
        yield return new WaitForSeconds(1);
        canClose = true;
    }

    public void HideStaticKellyAndAutocomplete()
    {
        // The null check lets this run even when no TutorialController has set Instance, as can
        // happen when it is called from OnEnable.
        staticKellyFaderButton.gameObject.SetActive(false);

        if (TutorialController.Instance != null)
        {
            TutorialController.Instance.AutocompletePendingScenario();
        }
    }

    public void OnDismissButton()
    {
        ShowSkipTutorialInnerPanel();
    }

    public void OnFaderButton()
    {
        TutorialController.Instance.DebugLogError("on fader butto");
        ShowSkipTutorialInnerPanel();
    }

    public void ShowSkipTutorialInnerPanel()
    {
        // Taps during the one-second lock are dropped, not queued.
        if (!canClose)
        {
            return;
        }

        if (AutoComplete)
        {
            HideStaticKellyAndAutocomplete();
        }
        else
        {
            TurnOnSkipTutorialPanel();
        }
    }

    public void TurnOnSkipTutorialPanel()
    {
        skipTutorialFader.gameObject.SetActive(true);
    }

    /// <summary>
    /// Used by TutorialController.ShowSkipTutorialIfMustSelectContact: it shows the static fader as
    /// a backdrop without the one-second lock and flags it so that closing the panel removes it.
    /// </summary>
    public void TurnOnlySkipTutorialPanelAndFader()
    {
        onlySkipTutorialFlow = true;
        staticKellyFaderButton.gameObject.SetActive(true);
        TurnOnSkipTutorialPanel();
    }

    public void HideTutorialSkipInnerPanel()
    {
        if (onlySkipTutorialFlow)
        {
            staticKellyFaderButton.gameObject.SetActive(false);
            onlySkipTutorialFlow = false;
        }

        skipTutorialFader.gameObject.SetActive(false);
    }

    public void ApproveSkipAllTutorials()
    {
        // The flag is cleared before skipping, so ShowSkipTutorialIfMustSelectContact stops
        // forcing the skip panel afterwards.
        TutorialController.Instance.MustSelectContactSmsOrNewsletter = false;
        TurnOffFader();
        TutorialController.Instance.SkipAllTutorials();
    }

    public void TurnOffFader()
    {
        staticKellyFaderButton.gameObject.SetActive(false);
        skipTutorialFader.gameObject.SetActive(false);
    }

    public void OnYesButton()
    {
        skipTutorialFader.gameObject.SetActive(false);
        // Running this before the approval resets any skip-only backdrop flag; TurnOffFader then
        // hides the static fader in either case.
        HideTutorialSkipInnerPanel();
        ApproveSkipAllTutorials();
    }

    public void OnNoButton()
    {
        // The static fader stays up unless it was opened only for the skip panel.
        HideTutorialSkipInnerPanel();
    }

    /// <summary>
    /// Scales this object from 0.5 to 1.1 over 0.2s, then to 1 by 0.3s. The sequence is returned so
    /// the caller can chain it or wait on it.
    /// </summary>
    public Sequence AnimateOpen()
    {
        var sequence = DOTween.Sequence();

        transform.localScale = Vector3.one * 0.5f;

        sequence.Insert(0, transform.DOScale(Vector3.one * 1.1f, 0.2f));

        sequence.Insert(0.2f, transform.DOScale(Vector3.one, 0.1f));

        return sequence;
    }

    /// <summary>
    /// Grows to 1.1 by 0.1s, then shrinks to zero by 0.3s; the object is not deactivated here.
    /// </summary>
    public Sequence AnimateClose()
    {
        var sequence = DOTween.Sequence();

        sequence.Insert(0, transform.DOScale(Vector3.one * 1.1f, 0.1f));

        sequence.Insert(0.1f, transform.DOScale(Vector3.zero, 0.2f));

        return sequence;
    }

    public void InputSetActive(bool isActive)
    {
        inputBlocker.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Follows SetView's phone bubble choice: "welcome" and "storeName" adjust the first text, and
    /// the other known names adjust the second. Unknown names adjust nothing.
    /// </summary>
    public void AdjustLocalizeText(string screenName)
    {
        switch (screenName)
        {
            case "welcome":
                LocalizationController.Instance.AdjustRTL(localizedText);
                break;
            case "category":
                LocalizationController.Instance.AdjustRTL(localizedText2);
                break;
            case "storeName":
                LocalizationController.Instance.AdjustRTL(localizedText);
                break;
            case "logo":
                LocalizationController.Instance.AdjustRTL(localizedText2);
                break;
            case "products":
                LocalizationController.Instance.AdjustRTL(localizedText2);
                break;
            case "design":
                LocalizationController.Instance.AdjustRTL(localizedText2);
                break;
            case "finalize":
                LocalizationController.Instance.AdjustRTL(localizedText2);
                break;
        }
    }
}
