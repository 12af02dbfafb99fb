/*
 * One reusable cell in the logo picker, bound to a clipart by index. ScrollCellIndex records the
 * index, clears the icon and starts downloading that clipart's image. When the cell is selected,
 * the clipart's content id and sprite go into UserData, and the sprite is shown as the preview
 * through LogoPreViewController.Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LogoPreviewItem : MonoBehaviour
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
        LogoPreViewController.Instance.SelectByIndex(idx);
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
        // A selected cell whose image has not arrived stores nothing here; LoadIconImageCoroutine
        // does so once the sprite is ready.
        if (isSelected && iconImg.sprite != null)
        {
            var clipart = LogoPreViewController.Instance.GetCliparts()[idx];
            this.clipart = clipart;
            SetUserData();
            LogoPreViewController.Instance.SetPreviewImg(iconImg.sprite);
        }
    }

    public void SetUserData()
    {
        UserData.Instance.initialShopData.LogoContentItemId = clipart.content_item_id.ToString();
        UserData.Instance.userLogoSprite = iconImg.sprite;
    }

    /// <summary>
    /// Cells are rebound to new indexes, so the old icon is cleared before the new download starts.
    /// </summary>
    private void ScrollCellIndex(int idx)
    {
        this.idx = idx;
        iconImg.sprite = null;
        LogoPreViewController.Instance.CheckContentCount();
		LoadImageByURL(LogoPreViewController.Instance.GetCliparts()[idx].url);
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
        // loadIdx keeps the index at request time. If the cell was rebound during the download, or
        // the download failed, the result is dropped, so a reused cell never shows another
        // clipart's image.
        int loadIdx = idx;
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error) || loadIdx != idx)
        {
            www.Dispose();
            yield break;
        }
        var sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
        iconImg.sprite = sprite;

        if (isSelected && sprite != null)
        {
            var clipart = LogoPreViewController.Instance.GetCliparts()[idx];
            this.clipart = clipart;
            SetUserData();

            LogoPreViewController.Instance.SetPreviewImg(sprite);
        }
        DestroyImmediate(www.texture);
        www.Dispose();

        // Memory clean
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
