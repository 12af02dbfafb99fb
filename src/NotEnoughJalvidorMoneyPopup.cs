/// <summary>
/// Told when the Jalvidor money is less than a price (a domain's): it closes, or leads to the money
/// shop.
/// </summary>
public class NotEnoughJalvidorMoneyPopup : BasePopup
{
	public void OnBuyJalvidorMoneyClick()
	{
		ScreenController.Instance.HideCurrentPopup();
		MapScreen.Instance.CurrencyPanel.OpenJalviDorMoneyShop(true);
	}

	public void OnCloseClick()
	{
		ScreenController.Instance.HideCurrentPopup(true);
	}
}
