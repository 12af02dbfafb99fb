/*
 * Level-up popup that shows the bundle's text, turns off its in/out zoom animation, and closes
 * itself after a fixed wait. Enabling it starts a nine-second coroutine, during which the fader
 * button is not interactable. OnAnimationEnd then closes the popup and re-enables the button.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpPopup : BaseAnimationPopup
{
    [SerializeField]
    private Text levelText;
    [SerializeField]
    private Button faderButton;

    #region Overrride BasePopup methods

    public override void OnStartPopup(Bundle bundle)
    {
        // The zoom setting and the text are both applied before the base start runs.
        SetInOutZoomAnimationAvailability(false);
        if (bundle != null && bundle.IsContainKey("level_up_bundle_key"))
        {
           string messageText = bundle.GetValueStr("level_up_bundle_key");
           levelText.text = messageText;
        }
        base.OnStartPopup(bundle);
    }
    #endregion

    #region UnityMethods
    public void OnEnable()
    {
        StartCoroutine(WaitAnimationEnd());
    }

    public void OnCloseButtonPress()
    {
        ScreenController.Instance.HideCurrentPopup(false);
    }

    IEnumerator WaitAnimationEnd()
    {
        faderButton.interactable = false;
        yield return new WaitForSeconds(9f);
        OnAnimationEnd();
    }

    public override void OnAnimationEnd()
    {
        OnCloseButtonPress();
        faderButton.interactable = true;
        base.OnAnimationEnd();
    }
    #endregion
}
