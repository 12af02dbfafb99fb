/// <summary>
/// What a shared link targets: shop 0, category 1, product 2.
/// </summary>
public enum ShareUrlType
{
	SHOP = 0,
	CATEGORY,
	PRODUCT
}
