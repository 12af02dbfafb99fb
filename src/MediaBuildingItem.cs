/*
 * Shows one building level as a tile in one of three states: built, with a check mark; offered,
 * with its upgrade price; or locked, with the level's own cost. The click handler turns the
 * offered state into a confirmation popup and the locked state into an info popup. Confirming the
 * upgrade updates the tile, the recipients limit and the map building through the shared popup and
 * environment instances. InitItem must run before any click, because the handlers read the state
 * that InitItem stores.
 */
using UnityEngine;
using System;
using I2.Loc;
using UnityEngine.UI;

public class MediaBuildingItem : MonoBehaviour
{
    public Image buildingImage;
    public Image okImage;
    public Text countLockedTxt;
    public Text countAvailableTxt;
    public Image availableImg;
    private int index;
    private BaseRefBookResponse.BuildingLevel buildingLevel;
    private GetAvailableUpgradesResponse.BuidlingUpgradeDetail upgradeDetail;
    private bool isConsructed;
    private BuildingServerEnum buidlingType;

    public void InitItem(int index, Sprite buildingSprite, BaseRefBookResponse.BuildingLevel buildingLevel,
        GetAvailableUpgradesResponse.BuidlingUpgradeDetail upgradeDetail, bool isConsructed, BuildingServerEnum buidlingType)
    {
        this.index = index;
        this.upgradeDetail = upgradeDetail;
        this.isConsructed = isConsructed;
        this.buildingLevel = buildingLevel;
        this.buidlingType = buidlingType;

        buildingImage.sprite = buildingSprite;
        // Resizes the image to the sprite's own pixel size, since thumbnails and full art can
        // differ in size.
        buildingImage.SetNativeSize();

        //is constructed
        if (isConsructed)
        {
            okImage.gameObject.SetActive(true);
            countAvailableTxt.gameObject.SetActive(false);
            availableImg.gameObject.SetActive(false);
            countLockedTxt.gameObject.SetActive(false);
        }
        else
        {
            //is available for construction
            if (upgradeDetail != null)
            {
                okImage.gameObject.SetActive(false);
                countAvailableTxt.gameObject.SetActive(true);
                // The offered state shows the upgrade's group_sm_cost, while the locked state
                // below shows the level's upgrade_cost instead.
                countAvailableTxt.text = upgradeDetail.group_sm_cost.ToString();
                availableImg.gameObject.SetActive(true);
                countLockedTxt.gameObject.SetActive(false);
            }
            //is locked
            else
            {
                countLockedTxt.text = buildingLevel.upgrade_cost.ToString();
                okImage.gameObject.SetActive(false);
                countAvailableTxt.gameObject.SetActive(false);
                availableImg.gameObject.SetActive(false);
                countLockedTxt.gameObject.SetActive(true);
            }
        }
    }

    public void OnItemClick()
    {
        //is available for construction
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
         // Runs when the confirmation popup reports a choice. On yes, it marks this tile built,
         // shows a success toast, stores this level as the new limit for recipients and raises the
         // building on the map to this level number.
         System.Action<bool> confirmAction = (isConfirm) =>
         {
             if (isConfirm)
             {
                 NewsletterSmsPopup.Instance.GetBuildingUpdatesPanel().RefreshCurrentUpgrade(index);
                 ScreenController.Instance.toast.ShowToast(ScriptLocalization.buidling_upgrade_success_txt, SFErrorType.info, 2);
                 NewsletterSmsPopup.Instance.UpgradeLevelData(buildingLevel);
                 Environment.Instance.UpdateBuildingLevel(GetBuildingType(buidlingType), buildingLevel.building_level);
             }
             else
             {

             }
         };

        System.Action<bool> cancelAction = (isCancel) =>
        {
            if (isCancel)
            {

            }
        };

        // Hands the prompt, both callbacks, the building type, the price and the target level to
        // the popup under fixed bundle keys.
        Bundle bundle = new Bundle();
        bundle.AddKey("update_building_message_bundle_key", ScriptLocalization.buildung_upgrade_main_question_txt + " \n" + GetUpgradeBuildingMessage());
        bundle.AddKey("update_building_confirm_action_bundle_key", confirmAction);
        bundle.AddKey("update_building_cancel_action_bundle_key", cancelAction);
        bundle.AddKey("update_building_type_bundle_key", buidlingType);
        bundle.AddKey("update_building_price_bundle_key", upgradeDetail.group_sm_cost);
        bundle.AddKey("update_building_level_bundle_key", buildingLevel.building_level);

        ScreenController.Instance.ShowPopupOnMapOver("UpgradeBuildingPopup", bundle);
    }

    /// <summary>
    /// Shows only the built state. It also hides the price and availability marks, which only the
    /// offered state had shown.
    /// </summary>
    public void RefreshUpdate(Sprite sprite, bool isConsructed)
    {
        buildingImage.sprite = sprite;
        this.isConsructed = isConsructed;

        if (isConsructed)
        {
            okImage.gameObject.SetActive(true);
            countAvailableTxt.gameObject.SetActive(false);
            availableImg.gameObject.SetActive(false);
        }
    }

    private void ShowAvailablePercentagePopup()
    {
        Bundle bundle = new Bundle();
        // The title fills the level's user_level_id into a localized template.
        bundle.AddKey("mtp_title_bundle_key", FlipFont.AdjustLevelBuildingDescription(ScriptLocalization.unlocks_for_sms_newsletter, buildingLevel.user_level_id.ToString()));
        bundle.AddKey("mtp_message_bundle_key", GetUpgradeBuildingMessage());

        ScreenController.Instance.ShowPopupOnMapOver("TitleMessagePopup", bundle);
    }

    private string GetUpgradeBuildingMessage()
    {
        string symbol = " ";
        if(FlipFont.IsAdjustAllow())
        {
            symbol = "/n";
        }

        // Builds "prefix max suffix" from localized text and the level's main_qualifier_max_value,
        // the same figure that NewsletterSmsPopup stores as the recipients limit.
        return ScriptLocalization.media_recepients_pref_txt + " " + buildingLevel.main_qualifier_max_value + " " + ScriptLocalization.media_recepients_sufx_txt;
    }

    private BuildingType GetBuildingType(BuildingServerEnum serverType)
    {
        switch (serverType)
        {
            case BuildingServerEnum.shop:
                return BuildingType.SHOP;

            case BuildingServerEnum.sms:
                return BuildingType.SMS;

            case BuildingServerEnum.newsletter:
                return BuildingType.NEWSLETTER;
        }

        // Any server type other than shop, sms or newsletter maps to SHOP.
        return BuildingType.SHOP;
    }
}
