/*
 * Shows how many categories are chosen out of an allowed maximum as "current/max" text, and
 * switches the save button between a disabled and an available sprite. Callers set the counts
 * through Init and the setters, and each count change rewrites the text through UpdateUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseCategoriesPanel : MonoBehaviour
{
    public Text maxChooseDescription;
    public Sprite disableSaveBtnSprite;
    public Sprite availableSaveBtnSprite;
    public Button saveButton;

    private int maxCategories;
    private int currentCategories;

    private bool isSaveAvailable;

    /// <summary>
    /// Save is always disabled here, even when currentCategories is above zero. Only
    /// SetCurrentAddedCategories can enable it.
    /// </summary>
    public void Init(int maxCategories, int currentCategories)
    {
        this.maxCategories = maxCategories;
        this.currentCategories = currentCategories;

        UpdateUI();

        saveButton.image.sprite = disableSaveBtnSprite;
        saveButton.interactable = false;
    }

    /// <summary>
    /// Only stores the value. The shown text keeps the old maximum until UpdateUI runs again.
    /// </summary>
    public void SetMaxCategories(int maxCategories)
    {
        this.maxCategories = maxCategories;
    }

    public void SetCurrentAddedCategories(int currentCategories)
    {
        this.currentCategories = currentCategories;

        UpdateUI();

        // Zero chosen means there is nothing to save. Any other count, including a negative one,
        // enables the button.
        if (currentCategories == 0)
        {
            saveButton.image.sprite = disableSaveBtnSprite;
            saveButton.interactable = false;
        }
        else
        {
            saveButton.image.sprite = availableSaveBtnSprite;
            saveButton.interactable = true;
        }
    }

    public int GetCurrentAddedCategories()
    {
        return currentCategories;
    }

    public int GetMaxCategories()
    {
        return maxCategories;
    }

    /// <summary>
    /// Only stores a flag that IsSaveAvailable reads back. The saveButton itself is not touched.
    /// </summary>
    public void SetBtnAvailability(bool isAvailable)
    {
        isSaveAvailable = isAvailable;
    }

    public bool IsSaveAvailable()
    {
        return isSaveAvailable;
    }

    public void UpdateUI()
    {
        string firstDescription = I2.Loc.ScriptLocalization.store_title_add_collection_for_this_level_selected_1;
        // With 2 of 5 chosen this gives "2/5", which is placed between the two localized
        // fragments.
        string currentStr = currentCategories + "/" + maxCategories;
        string secondDescription = I2.Loc.ScriptLocalization.store_title_add_collection_for_this_level_selected_2;

        maxChooseDescription.text = FlipFont.AdjustShopCategoryTxt(firstDescription, currentStr, secondDescription);
    }
}
