/*
 * Shows one selectable collection in a choose list: its name, item count, thumbnail and a
 * choose/chosen toggle. Toggling flips the local IsAdded flag and moves the shared count on
 * StoreProductChooseScrollRect up or down by one. Tapping the item requests a product preview from
 * the server. If the response status is ok, it opens a popup that carries the raw JSON.
 */
using Newtonsoft.Json;
using UniRx;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreProductChooseItem : MonoBehaviour
{
	public RawImage iconImage;
	public Text titleTxt;
	public Text itemCountTxt;
    public Text btnAddTxt;
	public Button addBtn;
    public Image addBtnIconImage;

    public Sprite availableBtnSprite;
    public Sprite selectedBtnSprite;

    /// <summary>
    /// The subcategory's id as text, used to build the preview URL.
    /// </summary>
    private string id;
	private SubCategoryListResponse.SubCategory subCategory;
    private bool IsAdded;

    /// <summary>
    /// subCategory must be non-null, because its fields are read before the later null check. The
    /// initial chosen state comes from is_collection_added.
    /// </summary>
    public void InitItem(SubCategoryListResponse.SubCategory subCategory)
    {
        this.subCategory = subCategory;

        titleTxt.text = subCategory.name;
        itemCountTxt.text = subCategory.items_total + " " + I2.Loc.ScriptLocalization.title_marketing_actions_list_of_items_items_count;
        id = subCategory.id.ToString();

        IsAdded = subCategory.is_collection_added;
        SetUIByAvailability(IsAdded);

        if (subCategory != null && subCategory.thumbnail != null)
        {
            StartCoroutine(LoadIconImageCoroutine(subCategory.thumbnail));
        }
    }

    /// <summary>
    /// Reloads the thumbnail on each enable once a subcategory is set. An item enabled after
    /// InitItem can therefore start a second download.
    /// </summary>
    void OnEnable()
    {
        if (subCategory != null && subCategory.thumbnail != null)
        {
            StartCoroutine(LoadIconImageCoroutine(subCategory.thumbnail));
        }
    }

    public void OnItemClick()
    {
        ScreenController.Instance.ShowLoader();

        // The loader stays up until either ParseResponse or the error handler hides it.
        ObservableWWW.Get(URLHelper.GetProductPreviewURL(id, 0, 9999, "-"), URLHelper.GetDefaultAuthoriazationHeaders())
            .Subscribe(x =>
            {
                ParseResponse(x);
            }, ex =>
                {
                    // Web errors go to the shared handler; other errors are logged.
                    ScreenController.Instance.HideLoader();
                    var wwwError = ex as WWWErrorException;
                    if (wwwError != null)
                        RestController.Instance.responseHandler.BaseResponseError(wwwError);
                    else
                        Debug.LogException(ex);
                });
    }

    private void ParseResponse(string resp)
    {
        Debug.Log("resp: " + resp);

        ScreenController.Instance.HideLoader();

        BaseResponse baseResponse;
        // The response is parsed only for its status. On success, the raw string rather than the
        // parsed object goes into the bundle.
        baseResponse = JsonConvert.DeserializeObject<BaseResponse>(resp);

        if (baseResponse.IsStatusOk() == true)
        {
            Bundle bundle = new Bundle();

            bundle.AddKey("store_building_stuff_list_bundle_key", resp);
            ScreenController.Instance.ShowPopupOnMapOver("StoreBuildingStuffChooseListPopup", bundle);
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(baseResponse);
        }
    }

    public void OnAddClick()
    {
        // The count change is relative, so each toggle must be matched by exactly one call:
        // choosing adds one and unchoosing subtracts one. There is no bound check here.
        IsAdded = !IsAdded;
        UpdateCurrentAddedCount(IsAdded);
        SetUIByAvailability(IsAdded);
    }

    private void UpdateCurrentAddedCount(bool IsAdded)
    {
        if (IsAdded == true)
        {
            StoreProductChooseScrollRect.Instance.SetCollectionCount(StoreProductChooseScrollRect.Instance.GetCurrentAddedCollectionsCount() + 1);
        }
        else
        {
            StoreProductChooseScrollRect.Instance.SetCollectionCount(StoreProductChooseScrollRect.Instance.GetCurrentAddedCollectionsCount() - 1); ;
        }
    } 

    private void SetUIByAvailability(bool IsAdded)
    {
        string btnText = I2.Loc.ScriptLocalization.button_choose_store_template_choose;
        string btnChosenText = I2.Loc.ScriptLocalization.button_choose_store_template_chosen;

        if (IsAdded == true)
        {
            addBtnIconImage.sprite = selectedBtnSprite;
            btnAddTxt.text = btnChosenText;
        }
        else
        {
            addBtnIconImage.sprite = availableBtnSprite;
            btnAddTxt.text = btnText;
        }
    }

    IEnumerator LoadIconImageCoroutine(string url)
    {
        var www = new WWW(url);
        yield return www;
        {
            // On a failed request the icon keeps its previous texture.
            if (www.error == null)
            {
                iconImage.texture = www.texture;

                DestroyImmediate(www.texture);
                www.Dispose();
                Resources.UnloadUnusedAssets();
            }
        }
    }

    /// <summary>
    /// Replaces the data without redrawing the title, count or button.
    /// </summary>
    public void SetSubcategory(SubCategoryListResponse.SubCategory subCategory)
    {
        this.subCategory = subCategory;
    }

    public SubCategoryListResponse.SubCategory GetSubcategory()
    {
        return subCategory;
    }

    /// <summary>
    /// Only sets interactable. The chosen flag and its sprite are left unchanged.
    /// </summary>
    public void SetButtonAvailability(bool isAvailable)
    {
        addBtn.interactable = isAvailable;
    }

    public bool IsCollectionAdded()
    {
        return IsAdded;
    }
}
