/*
 * Fills one recycled cell of the choose list. ScrollCellIndex looks up the product at the given
 * index in the choose-list popup's stuffList, and InitItem shows that product's name, price and
 * downloaded icon.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StoreChooseStuffItem : MonoBehaviour
{
	public RawImage iconImage;

	public Text descritpionText;

	public Text priceText;

	private GetProductPreviewResponse.ProductStuff productStuff;

	private int idx;

	private WWW www;

	private string imUrl;

	public void InitItem(GetProductPreviewResponse.ProductStuff productStuff)
	{
		// Stops a download started for an earlier product in this reused cell and clears its icon
		// before showing the new product.
		StopAllCoroutines();
		iconImage.texture = null;
		this.productStuff = productStuff;
		// Names longer than 32 characters are cut to 32 and given "...", so a 40-character name
		// shows as 35 characters.
		if (productStuff.name.Length > 32)
		{
			descritpionText.text = productStuff.name.Substring(0, 32) + "...";
		}
		else
		{
			descritpionText.text = productStuff.name;
		}
		priceText.text = "$" + productStuff.price;
		imUrl = productStuff.image;
		LoadImageByURL(productStuff.image);
	}

	private void ScrollCellIndex(int idx)
	{
		this.idx = idx;
		InitItem(StoreBuildingStuffChooseListPopup.Instance.GetStuffList()[idx]);
	}

	public void LoadImageByURL(string url)
	{
		if (!string.IsNullOrEmpty(url))
		{
			StartCoroutine(LoadIconImageCoroutine(url));
		}
	}

	private IEnumerator LoadIconImageCoroutine(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		iconImage.texture = www.texture;
		Object.DestroyImmediate(www.texture);
		www.Dispose();
		Resources.UnloadUnusedAssets();
	}

	public int GetIndex()
	{
		return idx;
	}

	private float GetPriceValue(string value)
	{
		float result = 0f;
		// Returns 0 when the text does not parse.
		float.TryParse(value, out result);
		return result;
	}
}
