using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Told after a domain purchase, with the domain bought; OK returns to the store, which then shows
/// it.
/// </summary>
public class PurchaseDomainSuccessfulPopup : BasePopup
{
	[SerializeField]
	private Text domainText;

	public override void OnStartPopup(Bundle bundle)
	{
		base.OnStartPopup(bundle);
		domainText.text = bundle.GetValueStr("purchase_domain_final_name_bundle_key");
	}

	public void OnOkClick()
	{
		ScreenController.Instance.HideCurrentPopup();
		EconomyController.Instance.RefreshUserBalanceFromServer();
		Environment.Instance.FakeClickOnBuilding(BuildingType.SHOP);
	}
}
