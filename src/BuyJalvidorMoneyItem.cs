using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One pack of the Jalvidor money shop: its amount and price; a tap buys it.
/// </summary>
public class BuyJalvidorMoneyItem : MonoBehaviour
{
	[SerializeField]
	private Text amountText;

	[SerializeField]
	private Text priceText;

	private GetSMProductsResponse.Product product;

	private BuyJalvidorMoneyPopup popup;

	public void Init(GetSMProductsResponse.Product product, BuyJalvidorMoneyPopup popup)
	{
		this.product = product;
		this.popup = popup;
		amountText.text = product.sm_amount.ToString();
		priceText.text = "$" + product.price_usd.ToString("0.00", CultureInfo.InvariantCulture);
	}

	public void OnBuyClick()
	{
		popup.BuyProduct(product.SKU);
	}
}
