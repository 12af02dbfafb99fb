/*
 * Each cell of the clipart scroll list holds one clipart index and downloads its icon from that
 * clipart's URL. When selected, it writes the clipart's content_item_id and sprite into the shop
 * and user data and shows the sprite in the controller's preview. ScrollCellIndex reassigns a
 * cell's index, clears the icon, re-runs the controller's center selection and starts a new
 * download.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ChangeLogoPreviewItem : MonoBehaviour
{
    public Image backgroundImg;
    public Image iconImg;

    private int currentItem;
    private BaseRefBookResponse.Clipart clipart;
    private int idx;
    private bool isSelected;

    public void InitItem(int data, BaseRefBookResponse.Clipart clipart)
    {
        currentItem = data;
        this.clipart = clipart;
    }

    public void OnItemClick()
    {
        ChangeLogoPreViewController.Instance.SelectByIndex(idx);
    }

    public void SetItem(Sprite background, Sprite icon)
    {
        backgroundImg.sprite = background;
        iconImg.sprite = icon;
    }

    public void SetItemSelected(bool isSelected, Sprite background)
    {
        this.isSelected = isSelected;
        backgroundImg.sprite = background;
        // Without a loaded icon only the flag and background change; the coroutine finishes the
        // selection once the download arrives.
        if (isSelected && iconImg.sprite != null)
        {
            clipart = ChangeLogoPreViewController.Instance.GetCliparts()[idx];
            SetUserData();
            ChangeLogoPreViewController.Instance.SetPreviewImg(iconImg.sprite);
        }
    }

    public void SetUserData()
    {
        if (ChangeLogoPreViewController.Instance != null && ChangeLogoPreViewController.Instance.shopData != null)
        {
            // Writes the id as text into the controller's shop data only when both exist; the user
            // sprite is set either way.
            ChangeLogoPreViewController.Instance.shopData.LogoContentItemId = clipart.content_item_id.ToString();
        }
        UserData.Instance.userLogoSprite = iconImg.sprite;
    }

    private void ScrollCellIndex(int idx)
    {
        this.idx = idx;

        iconImg.sprite = null;

        ChangeLogoPreViewController.Instance.CheckContentCount();

        LoadImageByURL(ChangeLogoPreViewController.Instance.GetCliparts()[idx].url);
    }

    public void LoadImageByURL(string url)
    {
        if (string.IsNullOrEmpty(url) == false)
        {
            StartCoroutine(LoadIconImageCoroutine(url));
        }
    }

    private IEnumerator LoadIconImageCoroutine(string url)
    {
        // If the download failed or the cell was reassigned to another index meanwhile, the result
        // is dropped, so an icon from an earlier index is not shown.
        int requestIdx = idx;
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error) || requestIdx != idx)
        {
            www.Dispose();
            yield break;
        }
        // The sprite pivot is its bottom-left corner.
        Sprite sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
        iconImg.sprite = sprite;

        if (isSelected && sprite != null)
        {
            clipart = ChangeLogoPreViewController.Instance.GetCliparts()[idx];
            SetUserData();
            ChangeLogoPreViewController.Instance.SetPreviewImg(sprite);
        }

        //Memory leak fix
        DestroyImmediate(www.texture);
        www.Dispose();
        Resources.UnloadUnusedAssets();
    }

    public int GetIndex()
    {
        return idx;
    }

    public bool IsSelected()
    {
        return isSelected;
    }
}
