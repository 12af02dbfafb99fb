/*
 * A reusable row for one product, showing a name cut to 32 characters plus an ellipsis, a price
 * and a downloaded image, with one button to disable or re-enable the product. ScrollCellIndex
 * binds the row to an entry of ProductStuffPanel.Instance's list and asks the panel to load more
 * when the last entry is shown. Each click sets is_disabled, reports it through RestEvents and
 * swaps the visible button.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;


public class StuffItem : MonoBehaviour
{
    public RawImage iconImage;
    public Text descritpionText;
    public Text priceText;
    public Button disableBtn;
    public Button addBtn;

    string Id;

    GetProductPreviewResponse.ProductStuff productStuff;

    private int idx;
    
    WWW www;
    private string imUrl;

    public void InitItem(GetProductPreviewResponse.ProductStuff productStuff)
    {
        // Rows are reused, so any download for the previous product is stopped and its image
        // cleared before binding.
        StopAllCoroutines();
        iconImage.texture = null;
        
        this.productStuff = productStuff;

        if (productStuff.name.Length > 32)
        {
            descritpionText.text = productStuff.name.Substring(0, 32) + "...";
        }
        else
        {
            descritpionText.text = productStuff.name;
        }

        priceText.text = productStuff.price + "$";
        imUrl = productStuff.image;
        LoadImageByURL(productStuff.image);
        CheckDisableStateButton();
    }

    private void CheckDisableStateButton()
    {
        // is_disabled 1 shows only the add button; any other value shows only the disable button.
        if (productStuff.is_disabled == 1)
        {
            disableBtn.gameObject.SetActive(false);
            addBtn.gameObject.SetActive(true);
        }
        else
        {
            disableBtn.gameObject.SetActive(true);
            addBtn.gameObject.SetActive(false);
        }
    }

    private void ScrollCellIndex(int idx)
    {
        this.idx = idx;
        InitItem(ProductStuffPanel.Instance.GetStuffList()[idx]);
        // Reaching index Count - 1, for example 19 of 20 entries, asks the panel for the next
        // page.
        if(idx == ProductStuffPanel.Instance.GetStuffList().Count-1)
        {
            ProductStuffPanel.Instance.LoadMore();
        }
    }

    public void LoadImageByURL(string url)
    {
        if (!string.IsNullOrEmpty(url))
        {
            StartCoroutine(LoadIconImageCoroutine(url));
        }
    }

    IEnumerator LoadIconImageCoroutine(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        iconImage.texture = www.texture;

        DestroyImmediate(www.texture);
        www.Dispose();

        // Memory clean
        Resources.UnloadUnusedAssets();
    }

    public int GetIndex()
    {
        return idx;
    }

    public void OnDisableClick()
    {
        productStuff.is_disabled = 1;
        RestEvents.Instance.OnProductManage(productStuff.ID, productStuff.is_disabled);
        CheckDisableStateButton();
    }

    public void OnEnableClick()
    {
        productStuff.is_disabled = 0;
        RestEvents.Instance.OnProductManage(productStuff.ID, productStuff.is_disabled);
        CheckDisableStateButton();
    }

}
