/*
 * Popup whose OK button closes it; it marks itself as an inner popup before base setup runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewsletterSmsListOfContactsEmptyPopup : BasePopup {

    public void OnOkClick()
    {
        ScreenController.Instance.HideCurrentPopup();
    }

	public override void OnStartPopup(Bundle bundle)
	{
		// Set before calling the base method so that the base setup already sees it.
		isInnerPopup = true;
		base.OnStartPopup(bundle);
	}

}
