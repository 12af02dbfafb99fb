/*
 * Renders one product cell of a scrolling list. The scroll view calls ScrollCellIndex with a row
 * index, and the cell reloads itself from the shared list on
 * NewsletterListOfProductsToSelectPanel. Selection state lives in that list rather than in the
 * cell, so reused cells show the right mark, and every change goes through SetProductSelectState.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class NewsletterProductToSelectItem : MonoBehaviour
{
    [SerializeField]
    private RawImage iconImage;
    
    [SerializeField]
    private Text descritpionText;

    [SerializeField]
    private Text priceText;

    [SerializeField]
    private GameObject _selectedImage;

    private const int PRODUCT_MAX_LENGTH = 32;

    private int _index;
    private string _productId;

    public string ProductId
    {
        get { return _productId; }
    }

    private void InitItem(GetProductPreviewResponse.ProductStuff productItem)
    { 
        // Stops a download started for the row this cell showed before, so a late image cannot
        // land on the new row.
        StopAllCoroutines();
        _productId = productItem.ID;
        iconImage.texture = null;
        // Names longer than 32 characters are cut to 32 and given an ellipsis, so a 40-character
        // name becomes 35 characters.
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

        ShowSelectedImage(productItem.isSelected);
        // Writes the current state back to the panel each time the cell is initialised.
        OnValueChanged(productItem.isSelected);
    }
    
    private IEnumerator LoadIconImageCoroutine(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        
        iconImage.texture = www.texture;

        DestroyImmediate(www.texture);
        www.Dispose();

        Resources.UnloadUnusedAssets();
    }

    public void OnItemClick()
    {
        // Reads selection from the shared list rather than the checkmark, because the cell may
        // have been reused for another row.
        bool isCurrentItemSelected = NewsletterListOfProductsToSelectPanel.Instance.GetListOfProducts().First(item => item.ID.Equals(_productId)).isSelected;

        if (isCurrentItemSelected)
        {
            ShowSelectedImage(false);
            OnValueChanged(false);
        }
        else
        {
            // Selecting is refused when the panel's check fails, while deselecting always goes
            // through.
            if(NewsletterListOfProductsToSelectPanel.Instance.IsUserCanSelectProduct())
            {
                ShowSelectedImage(true);
                OnValueChanged(true);
            }
        }
    }

    public void ShowSelectedImage(bool status)
    {
        _selectedImage.SetActive(status);
    }

    public void ScrollCellIndex(int index)
    {
        _index = index;

        InitItem(NewsletterListOfProductsToSelectPanel.Instance.GetListOfProducts()[_index]);
    }

    private void OnValueChanged(bool isChosen)
    {
        NewsletterListOfProductsToSelectPanel.Instance.SetProductSelectState(_productId, isChosen);
    }

    public int GetIndex()
    {
        return _index;
    }
}
