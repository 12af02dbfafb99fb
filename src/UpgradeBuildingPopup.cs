/*
 * Confirms a building upgrade. The bundle supplies the building type, a confirm callback, the
 * message, the target level and the price. For the shop, newsletter and sms types, confirming with
 * a callback checks the price against the user's balance, then either opens the currency shop or
 * sends the building update request. The server reply arrives on the building update event,
 * subscribed while the popup is enabled. It refreshes the user balance, and once that succeeds it
 * closes the popup and calls the confirm callback with true.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeBuildingPopup : BasePopup
{
    public Text messageText;

    private Action<bool> confirmCallBack;
    private Action<bool> cancelCallBack;
    private BuildingServerEnum buildingType;
    private int buildingPrice;
    private int upgradeLevel;

    private void OnEnable()
    {
        RestEvents.Instance.updateBuildingResponseAction += OnUpgradeBuildingResponseOk;
    }

    private void OnDisable()
    {
        RestEvents.Instance.updateBuildingResponseAction -= OnUpgradeBuildingResponseOk;
    }

    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);

        if (bundle != null)
        {
            // Type, callback, message and level are read only when the confirm action key is
            // present. The price is read separately under its own key.
            if (bundle.IsContainKey("update_building_confirm_action_bundle_key"))
            {
                buildingType = (BuildingServerEnum)bundle.GetValueObject("update_building_type_bundle_key");
                confirmCallBack = (Action<bool>)bundle.GetValueObject("update_building_confirm_action_bundle_key");
                messageText.text = bundle.GetValueStr("update_building_message_bundle_key");
                upgradeLevel = bundle.GetValueInt("update_building_level_bundle_key");
            }

            if (bundle.IsContainKey("update_building_price_bundle_key"))
            {
                buildingPrice = bundle.GetValueInt("update_building_price_bundle_key");
            }
        }
    }

    public void OnConfirmClick()
    {
        if(confirmCallBack != null)
        {
            HandleConfirmByType(buildingType);
        }
        else
        {
            ScreenController.Instance.HideCurrentPopup();
        }
    }

    public void OnCancelClick()
    {
        ScreenController.Instance.HideCurrentPopup();
    }

    public void OnCloseClick()
    {
        ScreenController.Instance.HideCurrentPopup();
    }

    /// <summary>
    /// Other building types match no case, so confirming does nothing and the popup stays open.
    /// </summary>
    private void HandleConfirmByType(BuildingServerEnum buildingType)
    {
        switch (buildingType)
        {
            case BuildingServerEnum.shop:
                UpgradeIfMoneyAvailable();
                break;
            case BuildingServerEnum.newsletter:
                UpgradeIfMoneyAvailable();
                break;
            case BuildingServerEnum.sms:
                UpgradeIfMoneyAvailable();
                break;
        }
    }

    private void UpgradeIfMoneyAvailable()
    {
        // A price equal to the balance is enough. For example, with a balance of 500, a price of
        // 500 upgrades and a price of 501 opens the shop.
        if (buildingPrice > EconomyController.Instance.userBalanceInfo.jalvidor_money)
        {
            MapScreen.Instance.CurrencyPanel.OpenJalviDorMoneyShop(false);
        }
        else
        {
            UpgradeBuildingOnServer();
        }
    }

    private void UpgradeBuildingOnServer()
    {
        WorldMapBuildingUpdateRequest request = new WorldMapBuildingUpdateRequest();

        request.building_level = upgradeLevel;
        Debug.Log("upgradeLevel: " + upgradeLevel);

        // The building type's enum value is cast to int and passed as the second argument of the
        // request.
        RestController.Instance.UpdateMapBuildingRequest(request, (int)buildingType);
    }

    public void OnUpgradeBuildingResponseOk(BaseResponse resp)
    {
        ScreenController.Instance.ShowLoader();

        // If the refresh reports false, the popup stays open and the callback is not called, but
        // the loader is hidden either way.
        Action<bool> callback = (isRefreshed) =>
        {
            if (isRefreshed)
            {
                ScreenController.Instance.HideCurrentPopup();
                confirmCallBack(true);
            }
            ScreenController.Instance.HideLoader();
        };
        EconomyController.Instance.RefreshUserBalanceFromServer(callback);
    }
}
