/*
 * Shows a title and a message from the bundle, and each time it is enabled starts a coroutine that
 * hides the current popup after 2.1 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TitleMessagePopup : BasePopup
{
    public Text titleText;
    public Text messageText;

    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);
        // Without a bundle, both texts keep their prefab values.
        if (bundle != null)
        {
            titleText.text = bundle.GetValueStr("mtp_title_bundle_key");
            messageText.text = bundle.GetValueStr("mtp_message_bundle_key");
        }
    }

    public void OnEnable()
    {
        StartCoroutine(ShowMessagePopupCoroutine());
    }

    private IEnumerator ShowMessagePopupCoroutine()
    {
        yield return new WaitForSeconds(2.1f);
        ScreenController.Instance.HideCurrentPopup();
    }
}
