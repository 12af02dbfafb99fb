/*
 * Popup whose OK button only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewsletterSmsContactsUpdatedPopup : BasePopup {

    public void OnOkClick()
    {
        ScreenController.Instance.HideCurrentPopup();
    }

}
