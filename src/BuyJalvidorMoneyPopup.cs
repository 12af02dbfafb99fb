using UnityEngine;

/// <summary>
/// The Jalvidor money shop, opened by CurrencyPanel.OpenJalviDorMoneyShop with the packs on sale:
/// one BuyJalvidorMoneyItem a pack. A pack is bought through IAPManager (the store's billing); the
/// game's server checks the receipt and credits the money, and the balance is then refreshed. A
/// purchase that fails is told in a toast.
/// </summary>
public class BuyJalvidorMoneyPopup : BasePopup
{
	[SerializeField]
	private BuyJalvidorMoneyItem itemPrefab;

	[SerializeField]
	private Transform itemsContainer;

	private IAPManager iapManager;

	public override void OnStartPopup(Bundle bundle)
	{
		base.OnStartPopup(bundle);
		GetSMProductsResponse response = (GetSMProductsResponse)bundle.GetValueObject("sm_products_response_bundle_key");
		foreach (GetSMProductsResponse.Product product in response.data.products)
		{
			BuyJalvidorMoneyItem item = Instantiate(itemPrefab, itemsContainer);
			item.gameObject.SetActive(true);
			item.Init(product, this);
		}
		iapManager = new IAPManager(response.data.products, null, OnPurchaseEnd);
	}

	public void BuyProduct(string SKU)
	{
		ScreenController.Instance.ShowLoader();
		iapManager.PurchaseItem(SKU);
	}

	private void OnPurchaseEnd(IAPManager.PurchaseResult result)
	{
		ScreenController.Instance.HideLoader();
		if (result.IsSuccess)
		{
			EconomyController.Instance.RefreshUserBalanceFromServer();
		}
		else
		{
			string reason = (result.PurchaseError == IAPManager.PurchaseError.ShopPurchaseFail) ? result.PurchaseFailureReason.ToString() : result.PurchaseError.ToString();
			ScreenController.Instance.toast.ShowToast(reason, SFErrorType.warning);
		}
	}

	public void OnCloseClick()
	{
		ScreenController.Instance.HideCurrentPopup(true);
	}
}
