/*
 * Asks the user to resend the email confirmation. It shows a description built from two localized
 * strings around the address. Resend calls the resend endpoint, then closes with an info toast on
 * success, or hands errors to the shared response handler.
 */
using I2.Loc;
using Newtonsoft.Json;
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class EmailResendConfirmationPopup : BasePopup
{

    public Text descriptionText;
    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);
        // The address is read only when a bundle is given; with no bundle the description text is
        // left as it is.
        if (bundle != null)
        {
            string email = bundle.GetValueStr("confirm_email_detail_bundle_key");
            InitUI(email);
        }
    }

    public void InitUI(string email)
    {
        string zero = ScriptLocalization.popup_email_confirmation_title_2;
        // The address is wrapped in a rich text color tag so it stands out from the localized
        // parts.
        string first = "<color=#00ffffff>"+email+"</color>";
        string secodn = ScriptLocalization.popup_email_confirmation_title_3;
        string resendTitle = FlipFont.AdjustResendConfirmation(zero, first, secodn);
        descriptionText.text = resendTitle;

    }

    public void OnResentClick()
    {
        ScreenController.Instance.ShowLoader();
        var observableGetCodes = UniRx.ObservableWWW.Get(URLHelper.GetUserResendConfirmationURL("email"), URLHelper.GetDefaultAuthoriazationHeaders());
        observableGetCodes.Subscribe(x =>
        {
            ParseResendInfo(x);
        },
        ex =>
        {
            RestController.Instance.responseHandler.BaseResponseError((UniRx.WWWErrorException)ex);
        }
       );
    }



    public void ParseResendInfo(string response)
    {

        BaseResponse baseResponse = JsonConvert.DeserializeObject<BaseResponse>(response);

        // The loader is hidden here only on the success path.
        if (baseResponse.IsStatusOk())
        {
            ScreenController.Instance.HideLoader();
            ScreenController.Instance.HideCurrentPopup(true);
            ScreenController.Instance.toast.ShowToast(ScriptLocalization.popup_email_confirmation_title_4, SFErrorType.info);
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError((BaseResponse)baseResponse);
        }
	
    }

    public void OnCancelClick()
    {
        ScreenController.Instance.HideCurrentPopup(true);
    }

}
