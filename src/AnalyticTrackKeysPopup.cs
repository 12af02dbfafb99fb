/*
 * Edits three shop analytics ids. OnStartPopup takes the shop response from the bundle and InitUI
 * copies the non-null ids into the input fields. Each save handler rejects empty input, and the fb
 * field also rejects anything other than digits. It then writes the value into
 * AnalyticCenterPopup's shared shop response and sends an UpdateShopIdsRequest with only that
 * field set. The shared copy is updated before the server confirms the save.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Analytic track keys popup.
/// </summary>
public class AnalyticTrackKeysPopup : BasePopup {

	public InputField gaInputField;

	public InputField fbInputField;

	public InputField awInputField;

	private GetShopResponse shopResponse;

	/// <summary>
	/// Ons the start popup.
	/// </summary>
	/// <param name="bundle">Bundle.</param>
	public override void OnStartPopup (Bundle bundle)
	{

		base.OnStartPopup (bundle);

		if (bundle != null) {

			// Needs the shop response stored under this key; InitUI dereferences it without a null
			// check.
			shopResponse = (GetShopResponse) bundle.GetValueObject ("analytics_track_shop_ids_bundle_key");

            InitUI ();

        }

    }

    /// <summary>
    /// Inits the UI.
    /// </summary>
	private void InitUI() {
		
		// A null id leaves its field with whatever text it already had.
		if (shopResponse.data.shop.ga_tracking_id != null) {

			this.gaInputField.text = shopResponse.data.shop.ga_tracking_id;

		}

		if (shopResponse.data.shop.fb_pixel_id != null) {

			this.fbInputField.text = shopResponse.data.shop.fb_pixel_id;

		}

		if (shopResponse.data.shop.gadw_customer_id != null) {

			this.awInputField.text = shopResponse.data.shop.gadw_customer_id;

		}
	}

	/// <summary>
	/// Raises the G a save click event.
	/// </summary>
	public void OnGASaveClick() {

		if (!this.gaInputField.text.Equals (string.Empty)) {

			UpdateShopIdsRequest shopIdsRequest = new UpdateShopIdsRequest ();

			shopIdsRequest.ga_tracking_id = this.gaInputField.text; 


			// Updates the hub's shared shop response right away, without waiting for the callback.
			AnalyticCenterPopup.Instance.GetShopResponse ().data.shop.ga_tracking_id = this.gaInputField.text;

			SendKeyToServer (shopIdsRequest);

		} else {

			ShowEmtpyError ();

		}

	}

	/// <summary>
	/// Raises the F b save click event.
	/// </summary>
	public void OnFBSaveClick() {

		if (!this.fbInputField.text.Equals (string.Empty)) {
			
			// Allows ASCII digits only: "123" is sent, "12a" shows the validation toast.
			if (this.IsDigitsOnly (this.fbInputField.text)) {

				UpdateShopIdsRequest shopIdsRequest = new UpdateShopIdsRequest ();

				shopIdsRequest.fb_pixel_id = this.fbInputField.text; 

				AnalyticCenterPopup.Instance.GetShopResponse ().data.shop.fb_pixel_id = this.fbInputField.text;

				SendKeyToServer (shopIdsRequest);

			} else {

				ScreenController.Instance.toast.ShowToast (I2.Loc.ScriptLocalization.analytics_track_key_field_facebook_validation, SFErrorType.warning);

			}

		} else {

			ShowEmtpyError ();

		}

	}

	/// <summary>
	/// Raises the A w save click event.
	/// </summary>
	public void OnAWSaveClick() {

		if (!this.awInputField.text.Equals (string.Empty)) {
				
			UpdateShopIdsRequest shopIdsRequest = new UpdateShopIdsRequest ();

			shopIdsRequest.gadw_customer_id = this.awInputField.text; 


			AnalyticCenterPopup.Instance.GetShopResponse ().data.shop.gadw_customer_id = this.awInputField.text;

			SendKeyToServer (shopIdsRequest);

		} else {

			ShowEmtpyError ();

		}

	}

	/// <summary>
	/// Sends the key to server.
	/// </summary>
	/// <param name="shopIdsRequest">Shop identifiers request.</param>
	public void SendKeyToServer(UpdateShopIdsRequest shopIdsRequest) {
		
		// Shows a toast only on success. A false result shows nothing here.
		System.Action<bool> callback = (bool isSaved) => {

			if (isSaved) {

				ScreenController.Instance.toast.ShowToast (I2.Loc.ScriptLocalization.analytics_track_key_save_success, SFErrorType.info);

			}

		};

		RestController.Instance.UpdateShopAnalyticsIds (shopIdsRequest, callback);

	}

	/// <summary>
	/// Raises the close click event.
	/// </summary>
	public void OnCloseClick () {

		ScreenController.Instance.HideCurrentPopup (true);

	}

	public void ShowEmtpyError() {

		ScreenController.Instance.toast.ShowToast (I2.Loc.ScriptLocalization.analytics_track_key_field_validation, SFErrorType.error);

	}

	/// <summary>
	/// Returns false at the first character outside '0' to '9'. An empty string returns true, but
	/// callers reject empty input first.
	/// </summary>
	private bool IsDigitsOnly(string str)
	{
		foreach (char c in str)
		{
			if (c < '0' || c > '9')
				return false;
		}

		return true;
	}
}
