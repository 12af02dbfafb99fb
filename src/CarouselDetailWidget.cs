/*
 * Shows one category's details and turns the choose toggle into a category selection. InitDetail
 * fills the texts and sprite and syncs the toggle while isCloseOnStart is false, so setup is not
 * taken as a user choice. Afterwards, switching the toggle on stores the category in
 * UserData.Instance.initialShopData, sends a tracking event and reports to
 * CategoryWidget.Instance.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class CarouselDetailWidget : MonoBehaviour
{
    public Text detailCategoryTitle;
    public Text chooseToggleLable;
    public Image categoryTitleImage;
    public Toggle chooseToggle;

    public Text subInfo1;
    public Text subInfo2;
    public Text subInfo3;
    public Text subInfo4;

    public Text currentlyOnJalviDorText;
    public Text competetionText;
    public Text avarageAmountText;

    private bool isChoosed;

    private CategoryListResponse.Category category;

    /// <summary>
    /// False only during InitDetail; it gates the close-and-track branch in OnChooseToggle.
    /// </summary>
    private bool isCloseOnStart;

    void Start()
    {

    }

    public void InitDetail(CategoryListResponse.Category category, bool isChoosed, Sprite sprite)
    {
        this.category = category;

        isCloseOnStart = false;

        OnChooseToggle(isChoosed);
        chooseToggle.isOn = isChoosed;

        categoryTitleImage.sprite = sprite;
        detailCategoryTitle.text = category.name;

        subInfo1.text = category.cat_sub_info_1;
        subInfo2.text = category.cat_sub_info_2;
        subInfo3.text = category.cat_sub_info_3;
        subInfo4.text = category.cat_sub_info_4;

        isCloseOnStart = true;
        
        currentlyOnJalviDorText.text = category.items_total + " " + ScriptLocalization.registration_category_desc_items;
        competetionText.text = category.cat_competition_level;
        // The server value is shown as it comes, after a dollar sign.
        avarageAmountText.text = "$" + category.cat_avg_shopping_cart;
    }

    public void OnDetailCategoryClose(bool isChooseBtn)
    {
        // Choosing replaces any earlier category list with this single category and an empty
        // subCategories list; when nothing is chosen, or initialShopData is null, nothing is
        // stored.
        if(isChoosed && UserData.Instance.initialShopData != null)
        {
            UserData.Instance.initialShopData.categories = new List<InitialShop.CategoryChooseData>();
            UserData.Instance.initialShopData.categories.Add(new InitialShop.CategoryChooseData { id = category.id.ToString(), subCategories = new List<InitialShop.SubCategoryChooseData>() });
            
            UserData.Instance.choosenCategoryName = category.name;
        }


        // Called even when nothing was stored; OnChooseToggle passes true for isChooseBtn.
        CategoryWidget.Instance.OnCategoryDetailChoosed(isChoosed, isChooseBtn);
    }

    public void OnChooseToggle(bool isChoosed)
    {
        this.isChoosed = isChoosed;
        if (isChoosed)
        {
            chooseToggleLable.text = ScriptLocalization.button_choose_store_category_chosen;

            if (isCloseOnStart)
            {
                OnDetailCategoryClose(true);
                AppsFlyerController.Instance.TrackChooseCategoryClick(category.name);
            }
        }
        else
        {
            chooseToggleLable.text = ScriptLocalization.button_choose_store_category_choose;
        }
    }
}
