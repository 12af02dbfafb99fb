/*
 * One product row in the store list. InitItem, called directly or through ScrollCellIndex when a
 * cell gets a new index, stops the previous coroutines and clears the icon. It then trims the
 * name, computes the marked-up price, and starts loading the image and syncing the enable and
 * disable buttons. Clicking the row packs the product, texture, price and ids into a bundle for
 * StoreBuildingStuffDetailPopup. The two buttons flip is_disabled and report the change through
 * RestEvents.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class StoreStuffItem : MonoBehaviour
{  

    public RawImage iconImage;
    public Text descritpionText;
    public Text priceText;
    public Text proftiPriceText;

    public Button disableBtn;
    public Button enableBtn;

    private GetProductPreviewResponse.ProductStuff productStuff;
    private int idx;
    private WWW www;
    private string imUrl;
    private string wholePrice;

    public void InitItem(GetProductPreviewResponse.ProductStuff productStuff, float marginCoof)
    {
        // Stopping coroutines first keeps a download started for an earlier product from landing
        // on this cell after it is reused.
        StopAllCoroutines();
        iconImage.texture = null;
        this.productStuff = productStuff;

        // Names longer than 32 characters are cut to 32 and followed by three dots. For example, a
        // 40-character name shows its first 32 characters plus the dots.
        if(productStuff.name.Length>32)
        {
            descritpionText.text = productStuff.name.Substring(0,32) + "...";
        }
        else
        {
            descritpionText.text = productStuff.name;
        }
        
        UpdateMarginPriceUI(marginCoof);
        imUrl = productStuff.image;
        LoadImageByURL(productStuff.image);

        StartCoroutine(CheckBtnCreateCoroutine());
    }

    private void OnEnable()
    {
    }

    private void ScrollCellIndex(int idx)
    {
        this.idx = idx;     
        InitItem(StoreBuildingStuffListPopup.Instance.GetStuffList()[idx], StoreBuildingStuffListPopup.Instance.GetMarginalityCoof());
    }

    public void LoadImageByURL(string url)
    {
        if (!string.IsNullOrEmpty(url))
        {
            StartCoroutine(LoadIconImageCoroutine(url));
        }
    }

    IEnumerator CheckBtnCreateCoroutine()
    {
        // Button state is set 0.05 s after init, and again when the image finishes loading.
        yield return new WaitForSeconds(0.05f);
        CheckDisableStateButton();
    }

    IEnumerator LoadIconImageCoroutine(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        
        iconImage.texture = www.texture;
        DestroyImmediate(www.texture);
        www.Dispose();
        Resources.UnloadUnusedAssets();

        CheckDisableStateButton();
    }

    public int GetIndex()
    {
        return idx;
    }

    private float GetPriceValue(string value)
    {
        float val = 0;
        // Parsed with the invariant culture, so a dot is the decimal separator on every device.
        // Text that does not parse gives 0, which shows as a $0.00 price.
        float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out val);

        return val;
    }

    public void OnItemClick()
    {
        if(StoreBuildingStuffListPopup.Instance.currentBuildingLevelData==null)
        {
            Debug.Log("StoreBuildingStuffListPopup.Instance.currentBuildingLevelData == null");
        }
        Debug.Log("On item clc");
        Bundle bundle = new Bundle();
        bundle.AddKey("store_building_stuff_data_bundle_key", JsonConvert.SerializeObject(productStuff));
        bundle.AddKey("store_building_stuff_texture_bundle_key", iconImage.texture);
        bundle.AddKey("store_building_stuff_price_bundle_key", wholePrice);
        bundle.AddKey("store_building_stuff_product_id_bundle_key", productStuff.ID);
        bundle.AddKey("store_building_stuff_subcategory_id_bundle_key", StoreBuildingStuffListPopup.Instance.GetSubcategoryid());

        ScreenController.Instance.ShowPopupOnMapOver("StoreBuildingStuffDetailPopup", bundle);
    }

    public void UpdateMarginPriceUI(float marginCoof)
    {
        float price = GetPriceValue(productStuff.price);
        // marginCoof is a percentage. For example, price 10 with margin 25 gives a profit of 2.50
        // and a whole price of 12.50.
        float profitPrice = price * (marginCoof / 100);

        proftiPriceText.text = "$" + string.Format("{0:0.00}", profitPrice);
        // wholePrice is kept as the formatted string without the dollar sign and is passed to the
        // detail popup on click.
        wholePrice = string.Format("{0:0.00}", price + profitPrice);
        priceText.text = "$" + wholePrice;
    }

    private void CheckDisableStateButton()
    {
        // Any exception here, such as from a null product, is caught and only logged.
        try
        {
            if (productStuff.is_disabled == 1)
            {
                disableBtn.gameObject.SetActive(false);
                enableBtn.gameObject.SetActive(true);
            }
            else
            {
                disableBtn.gameObject.SetActive(true);
                enableBtn.gameObject.SetActive(false);
            }
        }
        catch (System.Exception)
        {
            Debug.Log("Catcj");
        }
    }

    public void OnDisableClick()
    {
        // The local state changes before the event fires, and the buttons refresh right away
        // without waiting for a server reply.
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
