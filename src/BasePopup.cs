/*
 * Base behaviour for popups. On start it gives every Button and Toggle a SoundButton, plays an
 * open sound and raises the shared map panels as configured. It then either zooms in or calls
 * OnOpenAnimationEnd at once. On hide it records the top panel's selected text id, and on resume
 * it restores that id and reapplies panel settings looked up by screen name. The panel flags
 * default to false, so SetUIPanelSettings must run before OnStartPopup for any panel to be raised.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BasePopup : MonoBehaviour {
    /// <summary>
    /// When false, OnStartPopup skips AnimateOpen and calls OnOpenAnimationEnd immediately.
    /// </summary>
    bool isZoomAnimationAvailable = true;
    string screenName = string.Empty;
    bool isTopPanelOnTop;
    bool isJalviDorMoneyOnTop;
    bool isRealMoneyOnTop;
    /// <summary>
    /// When true, OnHidePopup does not record the top panel's selected text id.
    /// </summary>
    protected bool isInnerPopup = false;
    string currentSelectedCategoryText;

    public void SetScreenName(string name)
    {
        screenName = name;
    }

    void AddSoundButtons()
    {
        // The true argument includes inactive children, so controls shown later also get a
        // SoundButton.
        var buttons = GetComponentsInChildren<Button>(true);
        foreach (var button in buttons)
        {
            button.gameObject.AddComponent<SoundButton>();
        }
        var toggles = GetComponentsInChildren<Toggle>(true);
        foreach (var toggle in toggles)
        {
            toggle.gameObject.AddComponent<SoundButton>();
        }
    }

    public virtual void OnStartPopup(Bundle bundle)
    {
        AddSoundButtons();
        AudioManager.Instance.PlayNewSound("Open menu or window");
        ApplyUIPanelSettings();

        if (isZoomAnimationAvailable)
        {
            AnimateOpen().OnComplete(()=>{
                OnOpenAnimationEnd();
            });
        }
        else
        {
            OnOpenAnimationEnd();
        }
    }

    public virtual void OnHidePopup()
    {
        AudioManager.Instance.PlayNewSound("Close window");

        if (MapScreen.Instance != null && !isInnerPopup) {
            // Saved so that OnResumePopup can put the same category text back.
            currentSelectedCategoryText = MapScreen.Instance.TopPanel.GetCurrentSelectedTextId();
        }
    }

    public virtual void OnResumePopup()
    {
        // An empty value means nothing was recorded, and the world map title id is never restored.
        if (!string.IsNullOrEmpty(currentSelectedCategoryText) && currentSelectedCategoryText != "title_main_menu_navigation_world_map") {
            MapScreen.Instance.TopPanel.SetLocalizedTerm(currentSelectedCategoryText);
        }

        // With no screen name set, resume leaves the panel order as it is.
        if (!string.IsNullOrEmpty(screenName)) {
            SetUIPanelSettings(TopPanelVisibilityBindings.GetTopPanelSettingsForPopup(screenName));
            ApplyUIPanelSettings();
        }
    }

    public void SetInOutZoomAnimationAvailability(bool isAvailable)
    {
        isZoomAnimationAvailable = isAvailable;
    }

    public bool IsInOutZoomAnimationAvailable()
    {
        return isZoomAnimationAvailable;
    }

    public void SetUIPanelSettings(PopupTopPanelSettings settings)
    {
        isTopPanelOnTop = settings.ShowTopPanel;

        isJalviDorMoneyOnTop = settings.ShowJalviDorMoney;
        isRealMoneyOnTop = settings.ShowRealMoney;
    }

    public void ApplyUIPanelSettings() {
        if (MapScreen.Instance != null) {
            if (MapScreen.Instance.TopPanel != null && isTopPanelOnTop) {
                MapScreen.Instance.TopPanel.SetTopPanelAsLastSibling();
                // Recording here too gives OnResumePopup a value even for an inner popup that
                // raises the top panel.
                currentSelectedCategoryText = MapScreen.Instance.TopPanel.GetCurrentSelectedTextId();
            }

            // The currency panel is raised when either flag is set, and both flags are passed on.
            if (isJalviDorMoneyOnTop || isRealMoneyOnTop) {
                if (MapScreen.Instance.CurrencyPanel != null) {
                    MapScreen.Instance.CurrencyPanel.SetAsLastSibling(isJalviDorMoneyOnTop, isRealMoneyOnTop);
                }
            }
        }
    }

    public Sequence AnimateOpen()
    {
        var sequence = DOTween.Sequence();

        // Starts at half size, reaches 1.1 at 0.2 s, then settles to 1 by 0.3 s.
        transform.localScale = Vector3.one * 0.5f;
        sequence.Insert(0, transform.DOScale(Vector3.one * 1.1f, 0.2f));
        sequence.Insert(0.2f, transform.DOScale(Vector3.one, 0.1f));

        return sequence;
    }
    public Sequence AnimateClose()
    {
        var sequence = DOTween.Sequence();
        // Swells to 1.1 in 0.1 s, then shrinks to zero by 0.3 s. It only scales and does not
        // deactivate the object.
        sequence.Insert(0, transform.DOScale(Vector3.one * 1.1f, 0.1f));
        sequence.Insert(0.1f, transform.DOScale(Vector3.zero, 0.2f));
        return sequence;
    }

    /// <summary>
    /// Empty hook, run after the open animation or right away when zoom is off.
    /// </summary>
    public virtual void OnOpenAnimationEnd(){}
}
