/*
 * Shows terms-and-conditions HTML from a JSON bundle in a UniWebView created at runtime, and
 * reports the result through RegistrationEvents: true from the confirm button, false from close. A
 * second bundle key hides the confirm button so the terms can be viewed without accepting.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class TermsAndConditionsPopup : BasePopup
{
    [SerializeField]
    private GameObject confirmButton;
    public Text subjectText;
    public RectTransform webViewRect;
    private UniWebView webView;

    public override void OnStartPopup(Bundle bundle)
    {
        if (bundle != null && bundle.IsContainKey("terms_conditions_bundle_key"))
        {
            TermsConditionsResponse termsResponse = JsonConvert.DeserializeObject<TermsConditionsResponse>(bundle.GetValueStr("terms_conditions_bundle_key"));
            InitUi(termsResponse);
        }

        if (bundle != null && bundle.IsContainKey("terms_conditions_no_confirm_bundle_key"))
        {
            confirmButton.SetActive(false);
        }
    }

    private void InitUi(TermsConditionsResponse termsResponse)
    {
        // Null-conditional access gives null when data or settings is missing, and the page is
        // then loaded with only the head element.
        string text = termsResponse.data?.settings?.terms_conditions;
        // Create WebView component dynamically via a GameObject.
        GameObject webViewObject = new GameObject("UniWebView");
        this.webView = webViewObject.AddComponent<UniWebView>();

        webView.SetUseWideViewPort(true);

        // When the system language is Hebrew, the frame is fixed from the screen size: 80% of the
        // width and 60% of the height, offset left by width/9.2 and down by height/6.3. Other
        // languages follow webViewRect.
        if (Application.systemLanguage == SystemLanguage.Hebrew)
        {
            webView.Frame = new Rect(-(Screen.width / 9.2f), Screen.height / 6.3f, Screen.width*0.8f, Screen.height*0.6f);
        }
        else
        {
            webView.ReferenceRectTransform = webViewRect;
            webView.Frame = new Rect(0, 0, Screen.width, Screen.height);
        }
        // The viewport meta tag makes the page scale to the device width.
        webView.LoadHTMLString("<head><meta name=\"viewport\" content=\"width=device-width, initial-scale=1\"></head>" + text, string.Empty, false);
        webView.Show();
    }

    public void OnCloseClick()
    {
        // Only the UniWebView component is destroyed, before the event fires and the popup hides.
        Destroy(webView);
        RegistrationEvents.Instance.OnTermsAndConditionAccept(false);
        ScreenController.Instance.HideCurrentPopup(false);
    }

    public void OnConfirmButtonClick()
    {
        Destroy(webView);
        RegistrationEvents.Instance.OnTermsAndConditionAccept(true);
        ScreenController.Instance.HideCurrentPopup(false);
    }

    
}
