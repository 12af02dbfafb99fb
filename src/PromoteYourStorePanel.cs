/*
 * Shows the shop's name and logo. On enable, until a logo has loaded, it subscribes to the shop
 * response and requests the shop. The response sets the name and looks the logo's content item id
 * up among the clipart in UserData to find a url to download. _isImageLoaded is set only after a
 * download succeeds, so each enable repeats the request until then.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class PromoteYourStorePanel : MonoBehaviour
{
    [SerializeField] private RawImage _shopImage;
    [SerializeField] private Text _shopName;

    private bool _isImageLoaded;


    private void OnEnable()
    {
        if (!_isImageLoaded)
        {
            RestEvents.Instance.getShopResponseAction += OnGetShopDone;
            RestController.Instance.GetShopRequest();
        }
    }

    private void OnDisable()
    {
        RestEvents.Instance.getShopResponseAction -= OnGetShopDone;
    }

    private void OnGetShopDone(GetShopResponse shopResponse)
    {
        _shopName.text = shopResponse.data.shop.name;
        SetLogoImage(shopResponse.data.shop.logo_content_item_id.ToString());
    }

    private void SetLogoImage(string logoId)
    {
        // Ids are compared as strings; only the first matching clipart is used, and with no match
        // the image is left unchanged.
        if (UserData.Instance.refBookClipart != null && logoId != null)
        {
            foreach (BaseRefBookResponse.Clipart clipart in UserData.Instance.refBookClipart)
            {
                string content_item_id = clipart.content_item_id.ToString();
                if (logoId.Equals(content_item_id))
                {
                    string url = clipart.url;
                    StartCoroutine(LoadLogoImageCoroutine(url));
                    break;
                }
            }
        }
    }

    private IEnumerator LoadLogoImageCoroutine(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        // The texture is set and the loaded flag raised only when the download reports no error.
        if (www.error == null)
        {
            _shopImage.texture = www.texture;
            _isImageLoaded = true;
        }
    }

}
