/*
 * Holds the player's economy state and keeps it in step with the server. A user record arrives
 * either from a direct call or from a refresh request, and is copied field by field into
 * userBalanceInfo. Each setter raises the matching EconomyEvents notification so listeners see the
 * new value. When the record carries an updates block, changes in experience and level also raise
 * animation events, and a level change is reported back to the server as seen.
 * EconomyEvents.Instance must be set before any update runs, since every setter dereferences it.
 */
using System;
using Newtonsoft.Json;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class EconomyController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the last instance to wake replaces any earlier one.
    /// </summary>
    private static EconomyController _instance;
    
    public UserBalanceInfo userBalanceInfo { get; set; }
    public UserGetInfoResponse.User userServerData { get; set; }

    public static EconomyController Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Creates the balance holder here so setters called later never meet a null userBalanceInfo.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        InitObjectsDefault();
    }

    private void InitObjectsDefault()
    {
        userBalanceInfo = new UserBalanceInfo();
    }

    /// <summary>
    /// Applies fields in a fixed order, level first, so level listeners fire before percent
    /// listeners; a null balance leaves real_money at its previous value and raises no real-money
    /// event.
    /// </summary>
    public void UpdateUserInfoBalance(UserGetInfoResponse.User user)
    {
        userServerData = user;
        UpdateLevel(user.level_id);
        UpdateExperience(user.xp_balance);
        UpdateJalviDorMoney(user.sm_balance);
        UpdateLevelPercent(user.next_level_percentage);
        if (user.balance != null)
        {
            UpdateRealMoney(user.balance.balance);
        }

        if (user.updates != null)
        {
            TryAnimateUserUpdates(user.updates);
        }
    }

    public void UpdateLevel(int level)
    {
        userBalanceInfo.level = level;
        EconomyEvents.Instance.OnLevelUpdate(level);
    }

    public void UpdateLevelPercent(float percent)
    {
        userBalanceInfo.level_percent = percent;
        EconomyEvents.Instance.OnLevelPercentageUpdate(percent);
    }

    public void UpdateExperience(float experience)
    {
        userBalanceInfo.experience = experience;
        EconomyEvents.Instance.OnExperienceUpdate(experience);
    }

    public void UpdateJalviDorMoney(float jalvidorMoney)
    {
        userBalanceInfo.jalvidor_money = jalvidorMoney;
        EconomyEvents.Instance.OnJalviDorMoneyUpdate(jalvidorMoney);
    }

    public void UpdateRealMoney(float realMoney)
    {
        userBalanceInfo.real_money = realMoney;
        EconomyEvents.Instance.OnRealMoneyUpdate(realMoney);
    }

    public void RefreshUserBalanceFromServer(Action<bool> isRefreshedCallback = null)
    {
        // On a request error only the warning handler runs; the callback is not invoked.
        ObservableWWW.Get(URLHelper.GetMyInfoWithRefreshURL(true), URLHelper.GetDefaultAuthoriazationHeaders())
            .Subscribe(x => { UserInfoRespponse(x, isRefreshedCallback);}
                , ex => { RestController.Instance.responseHandler.BaseResponseError(ex.ToString(), SFErrorType.warning); });
    }

    private void UserInfoRespponse(string response, Action<bool> isRefreshedCallback)
    {
        var data = JsonConvert.DeserializeObject<UserGetInfoResponse>(response);
        if (data.IsStatusOk())
        {
            this.UpdateUserInfoBalance(data.data.user);
            if (isRefreshedCallback != null)
            {
                isRefreshedCallback.Invoke(true);
            }
        }
        else
        {
            // The callback gets false before the error handler is given the parsed response.
            if (isRefreshedCallback != null)
            {
                isRefreshedCallback.Invoke(false);
            }
            
            RestController.Instance.responseHandler.BaseResponseError(data);
        }
    }

    private void TryAnimateUserUpdates(UserGetInfoResponse.Updates updates)
    {
        
        // Raises an animation only when old and new values differ; e.g. level_id 3 to 4 raises
        // OnLevelAnimation(3, 4) and sends "4" as the seen level, while 4 to 4 does nothing.
        if (updates.xp_balance != null &&
            updates.xp_balance.prev_value != updates.xp_balance.current_value)
        {
            EconomyEvents.Instance.OnExperienceAnimation((float)updates.xp_balance.prev_value, (float)updates.xp_balance.current_value);
        }
        
        if (updates.level_id != null &&
            updates.level_id.prev_value != updates.level_id.current_value)
        {
            EconomyEvents.Instance.OnLevelAnimation(updates.level_id.prev_value, updates.level_id.current_value);
            UpdateUserSeenData updateUserSeenData = new UpdateUserSeenData();
            updateUserSeenData.level_id = updates.level_id.current_value.ToString();
            RestController.Instance.UpdateUserLastSeenDataRequest(updateUserSeenData);
        }
    }
}
