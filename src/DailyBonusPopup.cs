using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The day's bonus, opened by MapScreen.OnGetDailyBonus. Redeeming adds it on the server (once a
/// day), stores the day so the map asks again only tomorrow, refreshes the balance and then starts
/// the tutorial, as the map does on a day without a bonus.
/// </summary>
public class DailyBonusPopup : BasePopup
{
    public Text rewardText;

    void OnEnable()
    {
        RestEvents.Instance.redeemDailyBonusResponseAction += OnRedeemDailyBonusResponse;
    }

    void OnDisable()
    {
        RestEvents.Instance.redeemDailyBonusResponseAction -= OnRedeemDailyBonusResponse;
    }

    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);
        var response = (GetDailyBonusResponse)bundle.GetValueObject("dailybonus_popup_data_bundle_key");
        rewardText.text = response.data.dailyBonuses[response.data.currentDay - 1].congratulationText;
    }

    public void OnRedeemClick()
    {
        ScreenController.Instance.ShowLoader();
        RestController.Instance.RedeemDailyBonus();
    }

    void OnRedeemDailyBonusResponse(BaseResponse response)
    {
        ScreenController.Instance.HideLoader();
        if (response.IsStatusOk())
        {
            PlayerPrefsHelper.SaveLastDailyBonusDate(DateTime.UtcNow.ToString("yyyy-MM-dd"));
            EconomyController.Instance.RefreshUserBalanceFromServer();
            ScreenController.Instance.HideCurrentPopup(true);
            MapScreen.Instance.GetTutorialUserData();
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(response);
            ScreenController.Instance.HideCurrentPopup(true);
        }
    }
}
