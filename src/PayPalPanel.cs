/*
 * Shows and saves the PayPal email used as the shop's payment method. SetData fills the field and
 * marks the panel connected when an email exists. Any edit marks it disconnected, which re-enables
 * the connect button. Clicking the button validates the email and sends an update request built
 * from the stored user and shop. The response event, subscribed only while the panel is enabled,
 * marks the panel connected and hides the loader.
 */
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PayPalPanel : MonoBehaviour
{

    public InputField paymentMethodEmail;
    public Text statusText;
    public Button connectButton;

    public Sprite blueDefaultBtnSprite;
    public Sprite greenDefaultBtnSprite;

    public Sprite bluePressBtnSprite;
    public Sprite greenPressBtnSprite;

    public bool isPayPalConnected { get; set; }

    void Start()
    {
    }

    /// <summary>
    /// The panel starts as disconnected and becomes connected only when a stored email is
    /// present.
    /// </summary>
    public void SetData(GetBalanceWithdrawResponse.PaymentMethod paymentMethod)
    {
        // Resetting first leaves an empty value in the disconnected look.
        SetDataConnected(false);
        paymentMethodEmail.text = paymentMethod.value;
        if (!string.IsNullOrEmpty(paymentMethod.value))
        {
            SetDataConnected(true);
        }
    }

    public void OnEditEmail(string email)
    {
        SetDataConnected(false);
    }

    /// <summary>
    /// Saves only when disconnected; while connected the button is also not interactable.
    /// </summary>
    public void OnConnectDisconnectClick()
    {
        if (!isPayPalConnected)
        {
            SaveEmailClick();
        }
    }

    public void SaveEmailClick()
    {
        // An empty field or a badly formed email shows the incorrect-format toast and sends
        // nothing.
        if (paymentMethodEmail.text.Equals(string.Empty) || !StringFormatHelper.IsValidEmail(paymentMethodEmail.text))
        {
            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.popup_login_incorrect_email_format, SFErrorType.error, 2);

        }
        else
        {
            // User and shop ids come from JSON cached in PlayerPrefs.
            UserGetInfoResponse userInfoResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<UserGetInfoResponse>(PlayerPrefsHelper.GetUserInfo());
            GetShopResponse shopResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<GetShopResponse>(PlayerPrefsHelper.GetShop());

            ScreenController.Instance.ShowLoader();

            var paymentMethodList = new List<UpdatePaymentOptionRequest.PaymentMethod>();

            // The request carries one method, id "1", active and default, whose value is the
            // entered email.
            var paymentMethod = new UpdatePaymentOptionRequest.PaymentMethod();
            paymentMethod.payment_method_id = "1";
            paymentMethod.is_active = "1";
            paymentMethod.is_by_default = "1";
            paymentMethod.value = paymentMethodEmail.text;
            paymentMethodList.Add(paymentMethod);

            UpdatePaymentOptionRequest requestData = new UpdatePaymentOptionRequest();
            requestData.user_id = userInfoResponse.data.user.id;
            requestData.shop_id = shopResponse.data.shop.id;
            requestData.payment_methods = paymentMethodList;

            RestController.Instance.UpdateInsertPaymentMethodRequest(requestData);
        }
    }

    public void SetDataConnected(bool isConnected)
    {
        isPayPalConnected = isConnected;
        // A fresh SpriteState sets only the pressed sprite, so the button's other transition
        // sprites are cleared on each call.
        var sprite2 = new SpriteState();
        if (isConnected)
        {
            connectButton.gameObject.GetComponent<Image>().sprite = greenDefaultBtnSprite;
            sprite2.pressedSprite = greenPressBtnSprite;
            statusText.text = ScriptLocalization.title_bank_connected;
            connectButton.interactable = false;
        }
        else
        {
            connectButton.gameObject.GetComponent<Image>().sprite = blueDefaultBtnSprite;
            sprite2.pressedSprite = bluePressBtnSprite;
            statusText.text = ScriptLocalization.title_bank_disconnected;
            connectButton.interactable = true;
        }
        connectButton.spriteState = sprite2;
    }

    private void OnEnable()
    {
        RestEvents.Instance.updateInsertPaymentMethodResponseAction += OnPaymentUpdated;
    }
    private void OnDisable()
    {
        RestEvents.Instance.updateInsertPaymentMethodResponseAction -= OnPaymentUpdated;
    }

    /// <summary>
    /// Marks the panel connected whatever the response holds.
    /// </summary>
    public void OnPaymentUpdated(BaseResponse response)
    {
        SetDataConnected(true);
        ScreenController.Instance.HideLoader();
    }
}
