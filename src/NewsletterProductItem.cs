/*
 * Fills one recycled product cell. ScrollCellIndex takes a row index from the scroll list and
 * looks up that product in NewsletterListOfProductsPanel. The cell shows the product's shortened
 * name and price and loads its image from the web. When the last loaded product is drawn, the cell
 * asks the panel to load more.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NewsletterProductItem : MonoBehaviour
{
    [SerializeField]
    RawImage iconImage;

    [SerializeField]
    Text descritpionText;

    [SerializeField]
    Text priceText;

    const int PRODUCT_MAX_LENGTH = 40;

    int _index;

    void InitItem(GetProductPreviewResponse.ProductStuff productItem)
    {
        // Stopping pending loads and clearing the texture keeps a reused cell from showing the
        // previous product's image.
        StopAllCoroutines();
        iconImage.texture = null;
        // Long names are cut: a 50-character name shows its first 40 characters plus "...", 43 in
        // all.
        if (productItem.name.Length > PRODUCT_MAX_LENGTH)
        {
            descritpionText.text = productItem.name.Substring(0, PRODUCT_MAX_LENGTH) + "...";
        }
        else
        {
            descritpionText.text = productItem.name;
        }
        priceText.text = "$" + productItem.price;

        if (!string.IsNullOrEmpty(productItem.image))
        {
            StartCoroutine(LoadIconImageCoroutine(productItem.image));
        }
    }

    IEnumerator LoadIconImageCoroutine(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        iconImage.texture = www.texture;
        DestroyImmediate(www.texture);
        www.Dispose();
        Resources.UnloadUnusedAssets();
    }

    #region PublicAPI

    public void ScrollCellIndex(int index)
    {
        _index = index;
        InitItem(NewsletterListOfProductsPanel.Instance.GetListOfProducts()[_index]);

        // With 20 products loaded, drawing index 19 triggers LoadMore.
        if( NewsletterListOfProductsPanel.Instance.GetListOfProducts().Count - 1 == _index)
        {
            NewsletterListOfProductsPanel.Instance.LoadMore();
        }

    }

    public int GetIndex()
    {
        return _index;
    }

    #endregion
}
