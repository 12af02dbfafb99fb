/*
 * Runs the own-domain purchase popup in two stages: the user first picks a zone from a dropdown
 * and checks a name, then, if the name is free, enters contact details and buys it. OnStartPopup
 * reads the zone list, shop data and free/paid mode from the bundle, then sets up validation and
 * the dropdown. Search and buy send REST requests and show a loader; the answers come back through
 * RestEvents into OnCheckDomain and OnPurchaseDomain, which hide the loader and switch panels. Any
 * edit to the name or zone sends the view back to the check stage.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class AddOwnDomainPopup : BasePopup
{
	[SerializeField]
	private GameObject topDomainPanel;

	[SerializeField]
	private GameObject topFreeDomainPanel;

	[SerializeField]
	private GameObject checkDomainNamePanel;

	[SerializeField]
	private GameObject domainPricePanel;

	[SerializeField]
	private GameObject contactFieldPanel;

	[SerializeField]
	private GameObject searchHintRect;

	[SerializeField]
	private GameObject hintPanel;

	[SerializeField]
	private GameObject notAvailableStatusPanel;

	[SerializeField]
	private RectTransform scrollRectTransform;

	[SerializeField]
	private Text priceText;

	[SerializeField]
	private Text checkDomainStatusText;

	[SerializeField]
	private Text takenDomainText;

	[SerializeField]
	private CustomInputField checkDomainInput;

	[SerializeField]
	private Dropdown domainDropDown;

	[SerializeField]
	private HintDomainsPanel hintDomainsPanel;

	[SerializeField]
	private Text buttonBuyText;

	[SerializeField]
	private GameObject tagPanel;

	[SerializeField]
	private Text searchDomainBtnText;

	[SerializeField]
	private OwnDomainContactInput nameInput;

	[SerializeField]
	private OwnDomainContactInput phoneCountryInput;

	[SerializeField]
	private OwnDomainContactInput phoneInput;

	[SerializeField]
	private OwnDomainContactInput emailInput;

	[SerializeField]
	private OwnDomainContactInput streetInput;

	[SerializeField]
	private OwnDomainContactInput cityInput;

	[SerializeField]
	private OwnDomainContactInput stateInput;

	[SerializeField]
	private OwnDomainContactInput postalCodeInput;

	[SerializeField]
	private OwnDomainContactInput countryInput;

	private string d_zones_str = string.Empty;

	/// <summary>
	/// Result of the last successful check; OnBuyButton reads its price and finalDomainName, so
	/// buying depends on a check having succeeded first.
	/// </summary>
	private CheckDomainResponse.Domain checkDataDomain;

	/// <summary>
	/// Full name of the last search, the typed text plus the zone; it is shown in the taken-domain
	/// text when the name is unavailable.
	/// </summary>
	private string currentCheckDomain;

	private List<BaseRefBookResponse.DomainZone> domain_zones;

	private GetShopResponse.Shop shopData;

	/// <summary>
	/// True when the popup is in free-domain mode. In that mode only free zones are listed, and the
	/// flag is sent with each check request.
	/// </summary>
	private bool isFreeDomainType;

	/// <summary>
	/// Subscriptions are made here and removed in OnDisable, so REST answers and tag clicks reach
	/// this popup only while it is enabled.
	/// </summary>
	private void OnEnable()
	{
		RestEvents.Instance.checkDomainResponseAction += OnCheckDomain;
		RestEvents.Instance.purchaseDomainResponseAction += OnPurchaseDomain;
		MapEvents.Instance.optionDomanTagClickAction += OnGetDomainTagClick;
	}

	private void OnDisable()
	{
		RestEvents.Instance.checkDomainResponseAction -= OnCheckDomain;
		RestEvents.Instance.purchaseDomainResponseAction -= OnPurchaseDomain;
		MapEvents.Instance.optionDomanTagClickAction -= OnGetDomainTagClick;
	}

	public override void OnStartPopup(Bundle bundle)
	{
		base.OnStartPopup(bundle);
		// Without the zones key, all three fields keep whatever values they held before.
		if (bundle != null && bundle.IsContainKey("add_own_domain_zones_bundle_key"))
		{
			domain_zones = (List<BaseRefBookResponse.DomainZone>)bundle.GetValueObject("add_own_domain_zones_bundle_key");
			shopData = (GetShopResponse.Shop)bundle.GetValueObject("domain_shop_data_bundle_key");
			isFreeDomainType = bundle.GetValueBool("own_domain_is_free_type_bundle_key");
		}
		SetInputFieldsValidation();
		SetCheckView(true);
		hintPanel.SetActive(false);
		// Comes after SetCheckView, which hides the search hint.
		searchHintRect.SetActive(true);
		SetDomainTypeView(isFreeDomainType);
	}

	/// <summary>
	/// In free mode, only zones with is_for_free_after_first_sale equal to 1 are offered, and the
	/// button texts change. In paid mode the full list is used as it is.
	/// </summary>
	private void SetDomainTypeView(bool isFreeDomainType)
	{
		List<BaseRefBookResponse.DomainZone> list = new List<BaseRefBookResponse.DomainZone>();
		if (isFreeDomainType)
		{
			foreach (BaseRefBookResponse.DomainZone domain_zone in domain_zones)
			{
				if (domain_zone.is_for_free_after_first_sale == 1)
				{
					list.Add(domain_zone);
				}
			}
			searchDomainBtnText.text = ScriptLocalization.own_domain_free_button_search;
			buttonBuyText.text = ScriptLocalization.own_domain_free_button_take;
		}
		else
		{
			list = domain_zones;
			searchDomainBtnText.text = ScriptLocalization.own_domain_button_search_domain;
			buttonBuyText.text = ScriptLocalization.own_domain_button_total_price;
		}
		SetupDropDown(list);
		topDomainPanel.SetActive(!isFreeDomainType);
		topFreeDomainPanel.SetActive(isFreeDomainType);
	}

	/// <summary>
	/// Returns the popup to the search stage: price, contact and not-available panels are hidden
	/// and the status reads as not yet checked. clearInput also empties the name field.
	/// </summary>
	private void SetCheckView(bool clearInput = false)
	{
		checkDomainNamePanel.SetActive(true);
		checkDomainStatusText.gameObject.SetActive(true);
		if (clearInput)
		{
			checkDomainInput.ClearInput();
		}
		checkDomainStatusText.text = ScriptLocalization.own_domain_title_status_start_looking;
		domainPricePanel.SetActive(false);
		contactFieldPanel.SetActive(false);
		notAvailableStatusPanel.SetActive(false);
		searchHintRect.SetActive(false);
		// Runs last, so neither the ok nor the wrong marker stays shown after the reset.
		checkDomainInput.ClearVisual();
	}

	/// <summary>
	/// Option indexes follow the list order. OnSearchButton appends the selected option's text
	/// directly to the typed name, so the zone text carries its own leading dot.
	/// </summary>
	private void SetupDropDown(List<BaseRefBookResponse.DomainZone> domain_zones)
	{
		domainDropDown.ClearOptions();
		List<string> list = new List<string>();
		for (int i = 0; i < domain_zones.Count; i++)
		{
			list.Add(domain_zones[i].zone);
			d_zones_str = d_zones_str + domain_zones[i].zone + " ; ";
		}
		domainDropDown.AddOptions(list);
	}

	private void SetMainView()
	{
		scrollRectTransform.offsetMax = new Vector2(0f, 0f);
		// The price is shown as a whole number with a fixed suffix; for example, a price of 12
		// shows as "12.00".
		priceText.text = checkDataDomain.price + ".00";
		checkDomainNamePanel.SetActive(true);
		domainPricePanel.SetActive(true);
		contactFieldPanel.SetActive(true);
	}

	/// <summary>
	/// Available: green marker and status text. Taken: red marker, the status text is swapped for
	/// the not-available panel, and the panel names the checked domain.
	/// </summary>
	private void SetDomainCheckStatus(bool isAvailable)
	{
		if (isAvailable)
		{
			checkDomainInput.SetVisualState(true);
			notAvailableStatusPanel.SetActive(false);
			checkDomainStatusText.gameObject.SetActive(true);
			checkDomainStatusText.text = ScriptLocalization.own_domain_title_status_available;
		}
		else
		{
			checkDomainInput.SetVisualState(false);
			notAvailableStatusPanel.SetActive(true);
			checkDomainStatusText.gameObject.SetActive(false);
			takenDomainText.text = currentCheckDomain;
		}
	}

	/// <summary>
	/// Each character limit equals the predicate's upper bound. Name, street, city, state, postal
	/// code and country must pass IsInfoValid and a minimum length; for example, the country must
	/// be exactly two characters. Phone parts must be digits only: the country part 1 to 3 digits,
	/// the number exactly 10.
	/// </summary>
	private void SetInputFieldsValidation()
	{
		checkDomainInput.SetCharacterLimit(50);
		checkDomainInput.SetCheckPredicate((string x) => !string.IsNullOrEmpty(x) && x.Length >= 3 && x.Length <= 50);
		nameInput.SetCharacterLimit(100);
		nameInput.SetCheckPredicate((string x) => IsInfoValid(x) && x.Length >= 5 && x.Length <= 100);
		phoneCountryInput.SetCharacterLimit(3);
		phoneCountryInput.SetCheckPredicate((string x) => !string.IsNullOrEmpty(x) && StringFormatHelper.IsDigitsOnly(x) && x.Length >= 1 && x.Length <= 3);
		phoneInput.SetCharacterLimit(10);
		phoneInput.SetCheckPredicate((string x) => !string.IsNullOrEmpty(x) && StringFormatHelper.IsDigitsOnly(x) && x.Length == 10);
		emailInput.SetCharacterLimit(50);
		emailInput.SetCheckPredicate((string x) => !string.IsNullOrEmpty(x) && StringFormatHelper.IsValidEmail(x));
		streetInput.SetCharacterLimit(150);
		streetInput.SetCheckPredicate((string x) => IsInfoValid(x) && x.Length >= 5 && x.Length <= 150);
		cityInput.SetCharacterLimit(50);
		cityInput.SetCheckPredicate((string x) => IsInfoValid(x) && x.Length >= 2 && x.Length <= 50);
		stateInput.SetCharacterLimit(50);
		stateInput.SetCheckPredicate((string x) => IsInfoValid(x) && x.Length >= 2 && x.Length <= 50);
		postalCodeInput.SetCharacterLimit(50);
		postalCodeInput.SetCheckPredicate((string x) => IsInfoValid(x) && x.Length >= 4 && x.Length <= 50);
		countryInput.SetCharacterLimit(2);
		countryInput.SetCheckPredicate((string x) => IsInfoValid(x) && x.Length == 2);
	}

	private void OnPurchaseDomain(PurchaseDomainResponse response)
	{
		ScreenController.Instance.HideLoader();
		if (response.IsStatusOk())
		{
			ScreenController.Instance.HideCurrentPopup();
			Bundle bundle = new Bundle("purchase_domain_final_name_bundle_key", response.data.domain.finalDomainName);
			ScreenController.Instance.ShowPopupOnMapOver("PurchaseDomainSuccessfulPopup", bundle);
		}
		else
		{
			// Uses error.message when it exists and is not empty; otherwise falls back to
			// error_description.
			string text = ((response.error == null || string.IsNullOrEmpty(response.error.message)) ? response.error_description : response.error.message);
			ScreenController.Instance.toast.ShowToast(text);
		}
	}

	private void OnCheckDomain(CheckDomainResponse response)
	{
		ScreenController.Instance.HideLoader();
		if (response.IsStatusOk())
		{
			checkDataDomain = response.data.domain;
			// Available: the view moves to the price and contact stage.
			if (checkDataDomain.isAvailable)
			{
				hintPanel.SetActive(false);
				SetMainView();
				SetDomainCheckStatus(true);
			}
			else
			{
				// Taken: alternative tags are shown only when the server sent at least one.
				if (response.data.domain.optional_available_domains != null && response.data.domain.optional_available_domains.Count > 0)
				{
					tagPanel.SetActive(true);
					hintDomainsPanel.InitTags(response.data.domain.optional_available_domains);
				}
				else
				{
					tagPanel.SetActive(false);
				}
				hintPanel.SetActive(true);
				// SetCheckView must come before SetDomainCheckStatus(false), because it hides the
				// not-available panel and resets the status text. The typed name is kept here, so
				// the user can edit it.
				SetCheckView();
				SetDomainCheckStatus(false);
			}
		}
		else
		{
			// A failed request clears the typed name and returns to the search stage.
			SetCheckView(true);
			string text = ((response.error == null || string.IsNullOrEmpty(response.error.message)) ? response.error_description : response.error.message);
			ScreenController.Instance.toast.ShowToast(text);
		}
	}

	/// <summary>
	/// Selects the dropdown option whose text equals "." plus the tag's tld, then searches again.
	/// If several options match, the last one wins. If none matches, the current zone stays.
	/// </summary>
	public void OnGetDomainTagClick(CheckDomainResponse.OptionalAvailableDomain optionalAvailableDomain)
	{
		List<Dropdown.OptionData> options = domainDropDown.options;
		string text = "." + optionalAvailableDomain.tld;
		for (int i = 0; i < options.Count; i++)
		{
			Dropdown.OptionData optionData = options[i];
			if (optionData.text.Equals(text))
			{
				domainDropDown.value = i;
			}
		}
		OnSearchButton();
	}

	private bool IsFreeDomainGranted()
	{
		if (shopData.is_free_domain_granted == 1)
		{
			return true;
		}
		return false;
	}

	public void OnСloseButton()
	{
		ScreenController.Instance.HideCurrentPopup();
		Environment.Instance.FakeClickOnBuilding(BuildingType.SHOP);
	}

	public void OnBuyButton()
	{
		// The balance is checked before the fields, so a short balance opens its own popup without
		// marking any field.
		if (EconomyController.Instance.userBalanceInfo.jalvidor_money < (float)checkDataDomain.price)
		{
			ScreenController.Instance.ShowPopupOnMapOver("NotEnoughJalvidorMoneyPopup");
			return;
		}
		OwnDomainContactInput[] contactInputs = new OwnDomainContactInput[9] { cityInput, countryInput, emailInput, nameInput, phoneInput, phoneCountryInput, stateInput, streetInput, postalCodeInput };
		bool allValid = true;
		// There is no early exit, so every field runs Check and updates its own ok or wrong marker
		// before the single toast.
		foreach (OwnDomainContactInput ownDomainContactInput in contactInputs)
		{
			if (!ownDomainContactInput.Check())
			{
				allValid = false;
			}
		}
		if (!allValid)
		{
			string text = ScriptLocalization.Get("own_domain_popup_empty_fields");
			ScreenController.Instance.toast.ShowToast(text);
			return;
		}
		ScreenController.Instance.ShowLoader();
		PurchaseDomainRequest purchaseDomainRequest = new PurchaseDomainRequest();
		purchaseDomainRequest.contactInfo = new PurchaseDomainRequest.ContactInfo();
		purchaseDomainRequest.contactInfo.city = cityInput.TextValue;
		purchaseDomainRequest.contactInfo.countryCode = countryInput.TextValue;
		purchaseDomainRequest.contactInfo.email = emailInput.TextValue;
		purchaseDomainRequest.contactInfo.fullName = nameInput.TextValue;
		// The two phone parts are joined with a hyphen; for example, "7" and "0123456789" become
		// "7-0123456789".
		purchaseDomainRequest.contactInfo.phoneNumber = phoneCountryInput.TextValue + "-" + phoneInput.TextValue;
		purchaseDomainRequest.contactInfo.stateCode = stateInput.TextValue;
		purchaseDomainRequest.contactInfo.street = streetInput.TextValue;
		purchaseDomainRequest.contactInfo.zip = postalCodeInput.TextValue;
		// The purchase targets the server's finalDomainName from the last check, not the text now
		// in the input.
		RestController.Instance.PurchaseDomainName(purchaseDomainRequest, checkDataDomain.finalDomainName);
	}

	public void OnSearchButton()
	{
		// Check enforces 3 to 50 characters and updates the marker; the regex then allows only
		// letters, digits and dots.
		if (checkDomainInput.Check())
		{
			Regex regex = new Regex("^[a-zA-Z0-9.]*$");
			if (!regex.IsMatch(checkDomainInput.TextValue))
			{
				ScreenController.Instance.toast.ShowToast(ScriptLocalization.use_symbols_keyboard);
				return;
			}
			// For example, "myshop" with the ".store" option selected gives "myshop.store".
			currentCheckDomain = checkDomainInput.TextValue + domainDropDown.options[domainDropDown.value].text;
			ScreenController.Instance.ShowLoader();
			RestController.Instance.CheckDomainName(currentCheckDomain, isFreeDomainType);
		}
	}

	public void OnInputDomainChanged(string newDomain)
	{
		SetCheckView();
	}

	/// <summary>
	/// Requires a non-empty value made only of letters, digits, dots and spaces; the length limits
	/// are added by each caller's predicate.
	/// </summary>
	private bool IsInfoValid(string textValue)
	{
		Regex regex = new Regex("^[a-zA-Z0-9. ]+$");
		if (string.IsNullOrEmpty(textValue) || !regex.IsMatch(textValue))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// True when the name ends with any known zone string; for example, "shop.store" matches
	/// ".store".
	/// </summary>
	private bool IsEndOfDomainValid(string domainName)
	{
		foreach (BaseRefBookResponse.DomainZone domain_zone in domain_zones)
		{
			if (domainName.EndsWith(domain_zone.zone))
			{
				return true;
			}
		}
		return false;
	}

	public void OnDropDownValueChanged()
	{
		string text = domainDropDown.captionText.text;
		Debug.Log(text);
		// Changing the zone sends the view back to the check stage, so the new zone must be
		// searched before buying.
		SetCheckView();
	}

	/// <summary>
	/// Free mode opens only when the shop's is_free_domain_granted equals 1; otherwise a warning
	/// toast shows for 5 seconds.
	/// </summary>
	public void OnGetFreeDomainClick()
	{
		if (IsFreeDomainGranted())
		{
			ShowOwnDomainPopup(true);
		}
		else
		{
			ScreenController.Instance.toast.ShowToast(ScriptLocalization.own_domain_popup_make_first_sale, SFErrorType.warning, 5f);
		}
	}

	public void OnBackClick()
	{
		ShowOwnDomainPopup(false);
	}

	/// <summary>
	/// Reopens this same popup with the current zones and shop data and the requested mode, so
	/// OnStartPopup rebuilds it from the bundle.
	/// </summary>
	private void ShowOwnDomainPopup(bool isFreeDomainType)
	{
		Bundle bundle = new Bundle();
		bundle.AddKey("add_own_domain_zones_bundle_key", domain_zones);
		bundle.AddKey("domain_shop_data_bundle_key", shopData);
		bundle.AddKey("own_domain_is_free_type_bundle_key", isFreeDomainType);
		ScreenController.Instance.ShowPopupOnMap("AddOwnDomainPopup", bundle);
	}
}
