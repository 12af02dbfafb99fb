/*
 * Shows one trophy in a popup. The achievement record arrives through the bundle, and InitUi
 * switches the layout between the earned and not-yet-earned states before handing the record to
 * the description panel. For earned trophies, the share button captures the screen to a file and
 * passes it to the native share sheet once the file appears. Closing hides the popup and asks the
 * economy controller to refresh the balance from the server.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchivementDetailPopup : BasePopup
{

    public RawImage achivementImage;
    public Text achivementDescription;
    public AchivementDescriptionPanel descriptionPanel;
    public Button shareButton;
    public Text dateTitle;
    public Text dateDescription;

    public Text youGotText;
    public Color whiteColor;
    public Color darkenedColor;

    private GetAchivementsResponse.Achievement achivementData;

    public string ScreenshotName = "screenshot.png";

    public override void OnStartPopup(Bundle bundle)
    {
        if (bundle != null)
        {
            // AchivementItem.OnItemClick writes the same key. Without it, InitUi is not called and
            // the UI keeps whatever it showed before.
            if (bundle.IsContainKey("trophy_room_achivements_detail_bundle_key"))
            {
                achivementData = (GetAchivementsResponse.Achievement)bundle.GetValueObject("trophy_room_achivements_detail_bundle_key");
                InitUi(achivementData);
            }
        }

        base.OnStartPopup(bundle);
    }

    public void InitUi(GetAchivementsResponse.Achievement achivementData)
    {
        if (achivementData != null && achivementData.texture!=null)
        {
            achivementImage.texture = achivementData.texture;            
        }

        // is_achieved is compared with 1 exactly. Any other value, and a null record, take the
        // not-earned branch, which hides sharing and shows the description text.
        if (achivementData!=null && achivementData.is_achieved == 1)
        {
            shareButton.gameObject.SetActive(true);
            achivementDescription.gameObject.SetActive(false);
            dateDescription.gameObject.SetActive(true);
            youGotText.text = I2.Loc.ScriptLocalization.Get("title_trophy_you_got_1");
        }
        else
        {
            shareButton.gameObject.SetActive(false);
            achivementDescription.gameObject.SetActive(true);
            if (achivementData!=null && !string.IsNullOrEmpty(achivementData.translation_key_for_description))
            {
                achivementDescription.text = I2.Loc.ScriptLocalization.Get(achivementData.translation_key_for_description, true, 15, true);
            }            
            dateDescription.gameObject.SetActive(false);
            youGotText.text = I2.Loc.ScriptLocalization.Get("title_trophy_you_will_get");
        }

        if (achivementData != null )
        {
            descriptionPanel.SetDescriptionData(achivementData);
        }      
    }

    public void OnShareClick()
    {
        ShareScreenshotWithText("New Achivement");
    }

    public void ShareScreenshotWithText(string text)
    {
        // The old file is deleted first, so the coroutine's existence check waits for the new
        // capture instead of finding the previous one.
        var screenShotPath = Application.persistentDataPath + "/" + ScreenshotName;

        if (System.IO.File.Exists(screenShotPath))
        {
            System.IO.File.Delete(screenShotPath);
        }

        ScreenCapture.CaptureScreenshot(ScreenshotName);

        StartCoroutine(DelayedShare(screenShotPath, text));
    }

    /// <summary>
    /// Polls every 0.05 s until the capture file exists, because CaptureScreenshot writes it later.
    /// If the file never appears, the coroutine keeps waiting for as long as this object is active.
    /// </summary>
    public System.Collections.IEnumerator DelayedShare(string screenShotPath, string text)
    {
        while (!System.IO.File.Exists(screenShotPath))
        {
            yield return new WaitForSeconds(.05f);
        }

        NativeShare.Share(text, screenShotPath, string.Empty, string.Empty, "image/png", true, string.Empty);
    }

    public void OnClosePopup()
    {
        ScreenController.Instance.HideCurrentPopup();
        EconomyController.Instance.RefreshUserBalanceFromServer(null);
    }
}
