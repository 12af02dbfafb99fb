/*
 * Draws one building-level tile of the shop and decides what tapping it does. InitItem puts each
 * tile in one of three states. A constructed tile shows a check mark, no price and a disabled
 * button. An upgradable tile has an upgrade detail and shows its group_sm_cost. A locked tile
 * shows the level's upgrade_cost. Tapping an upgradable tile opens a confirmation popup whose
 * confirm callback marks the tile built through StoreBuildingLevelsPanel and informs the popup and
 * the environment. Tapping a locked tile opens a popup with the margin range built by
 * GetAvailablePercentage.
 */
using I2.Loc;
using Newtonsoft.Json;
using System;
using System.Globalization;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static BaseRefBookResponse;
using static GetAvailableUpgradesResponse;

public class StoreBuildingLevelItem : MonoBehaviour
{
	public Image buildingImage;
	public Image okImg;
    public Text priceText;
    public Text availablePriceText;
    public Image availableImage;

	/// <summary>
	/// One-based level number. It is passed back to StoreBuildingLevelsPanel.RefreshCurrentUpgrade,
	/// which subtracts one to find this tile.
	/// </summary>
	private int index;

    private BuildingLevel buildingLevel;
	private BuidlingUpgradeDetail upgradeDetail;
    private bool isConsructed;

	public void InitItem(int index, Sprite buildingSprite, BuildingLevel buildingLevel, BuidlingUpgradeDetail upgradeDetail, bool isConsructed)
	{ 
		this.index = index;
		this.upgradeDetail = upgradeDetail;
		this.isConsructed = isConsructed;
		this.buildingLevel = buildingLevel;
        buildingImage.sprite = buildingSprite;
        buildingImage.SetNativeSize();

		// Constructed and upgradable tiles are drawn 40 units higher. Locked tiles stay at the
		// origin.
		if (isConsructed || upgradeDetail != null)
		{
			buildingImage.rectTransform.anchoredPosition = new Vector2(0, 40);
		}
		else
		{
			buildingImage.rectTransform.anchoredPosition = Vector2.zero;
		}

		// When a tile is both constructed and has an upgrade detail, the constructed state wins.
		if (isConsructed)
		{
			okImg.gameObject.SetActive(true);
			priceText.gameObject.SetActive(false);
            availablePriceText.gameObject.SetActive(false);
			availableImage.gameObject.SetActive(false);
            Button btn = buildingImage.GetComponent<Button>();

            // The Button on the image is optional. Without it, only the visuals change.
            if(btn != null)
            {
                btn.interactable = false;
            }
		}
        else if (upgradeDetail != null)
        {
            okImg.gameObject.SetActive(false);
            priceText.gameObject.SetActive(false);
            availablePriceText.gameObject.SetActive(true);
            availablePriceText.text = upgradeDetail.group_sm_cost.ToString();
            availableImage.gameObject.SetActive(true);
		}
        else
		{
			priceText.text = buildingLevel.upgrade_cost.ToString();

			okImg.gameObject.SetActive(false);
			priceText.gameObject.SetActive(true);
            availablePriceText.gameObject.SetActive(false);
            availableImage.gameObject.SetActive(false);
		}
	}

	public void OnItemClick()
	{
		// Tapping a constructed tile does nothing. A tile with neither an upgrade detail nor level
		// data also does nothing.
		if (!isConsructed && upgradeDetail != null)
		{
			ShowConformationPopup();
		}
		else if (!isConsructed && buildingLevel != null)
		{
			ShowAvailablePercentagePopup();
		}
	}

	private void ShowConformationPopup()
	{
		// Runs only if the user confirms. The tile is refreshed first, then the popup and the
		// environment learn of the new level, all taken from this tile's buildingLevel.
		Action<bool> okAction = (isConfirm) =>
		{
			if (isConfirm == true)
			{
				StoreBuildingLevelsPanel.Instance.RefreshCurrentUpgrade(index);
				ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.buidling_upgrade_success_txt, SFErrorType.info, 2f);
				StoreBuildingPopup.Instance.UpgradeLevelData(buildingLevel);

				Environment.Instance.UpdateBuildingLevel(BuildingType.SHOP, buildingLevel.building_level);
			}
			else
			{
                
			}
		};

		Action<bool> cancelAction = (isCancel) =>
		{
			if (isCancel == true)
			{

			}
		};

		Bundle bundle = new Bundle();

		string message = ScriptLocalization.buildung_upgrade_main_question_txt + " \n" + GetAvailablePercentage();

		bundle.AddKey("update_building_message_bundle_key", message);
		bundle.AddKey("update_building_confirm_action_bundle_key", okAction);
		bundle.AddKey("update_building_cancel_action_bundle_key", cancelAction);

		bundle.AddKey("update_building_type_bundle_key", BuildingServerEnum.shop);
        // Needs upgradeDetail to be non-null, which OnItemClick checks before calling.
        bundle.AddKey("update_building_price_bundle_key", upgradeDetail.group_sm_cost);
        bundle.AddKey("update_building_level_bundle_key", buildingLevel.building_level);

		ScreenController.Instance.ShowPopupOnMapOver("UpgradeBuildingPopup", bundle);
	}

	/// <summary>
	/// Only a true isConsructed changes the visible state. The image position and button state set
	/// in InitItem are left as they were.
	/// </summary>
	public void RefreshUpdate(Sprite sprite, bool isConsructed)
    {
        buildingImage.sprite = sprite;
        this.isConsructed = isConsructed;

        if (isConsructed)
        {
            okImg.gameObject.SetActive(true);
            priceText.gameObject.SetActive(false);
            availablePriceText.gameObject.SetActive(false);
            availableImage.gameObject.SetActive(false);
        }
    }

    private void ShowAvailablePercentagePopup()
	{
		Bundle bundle = new Bundle();
        bundle.AddKey("mtp_title_bundle_key", FlipFont.AdjustLevelBuildingDescription(ScriptLocalization.unlocks_for_shop, buildingLevel.user_level_id.ToString()));
        bundle.AddKey("mtp_message_bundle_key", GetAvailablePercentage());

		ScreenController.Instance.ShowPopupOnMapOver("TitleMessagePopup", bundle);
	}

	/// <summary>
	/// A parse failure leaves that value at 0. When the default parses to a nonzero number, each
	/// factor becomes a percent change, and min and max are rounded to the nearest half, with
	/// halves going away from zero. For example, 1.1234 becomes about 12.34; doubled that is 24.68,
	/// which rounds to 25, giving 12.5. Likewise 1.2789 becomes 27.89; doubled that is 55.78, which
	/// rounds to 56, giving 28. When the default is 0, min and max are shown as parsed, without
	/// that conversion.
	/// </summary>
	private string GetAvailablePercentage()
	{
        float value = 0, min = 0, max = 0;

        float.TryParse(buildingLevel.main_qualifier_default_value, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        float.TryParse(buildingLevel.main_qualifier_min_value, NumberStyles.Float, CultureInfo.InvariantCulture, out min);
        float.TryParse(buildingLevel.main_qualifier_max_value, NumberStyles.Float, CultureInfo.InvariantCulture, out max);

        if(value != 0)
        {
            value = value * 100 - 100;
            min = min * 100 - 100;
            max = max * 100 - 100;

            min = (float)(System.Math.Round(min * 2, System.MidpointRounding.AwayFromZero) / 2);
            max = (float)(System.Math.Round(max * 2, System.MidpointRounding.AwayFromZero) / 2);
        }
  
        string currentValue = min + "% " + ScriptLocalization.main_store_upgrade_symbol_to + " " + max + "%";
        string description = ScriptLocalization.store_min_max_margin_upgrade_txt;
		string adjusted = FlipFont.AdjustMainQulifier(description, currentValue);

		return adjusted;
	}
}
