/*
 * Shows a wallet's balance and opens its sales and withdrawal history. On start it deserializes
 * the balance, history and withdrawal-status JSON passed in the bundle, and it fills bankInfoPanel
 * with the balance. While enabled, it listens for insert-transaction responses. A successful
 * response triggers UpdateBank, which fetches the balance and history together and replaces both
 * stored responses only if both requests succeed. The stored history and status refbook are handed
 * to the history popup when it opens.
 */
using System;
using DG.Tweening;
using Newtonsoft.Json;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class VirtualWalletPopup : BasePopup
{
    public BankInfoPanel bankInfoPanel;
	GetBalanceWithdrawResponse balanceResponse;
    GetSalesAndWithdrawHistoryResponse historyResponse;
    BaseRefBookResponse refbookResponse;
    bool IsUpdate;
    
    
    public override void OnStartPopup(Bundle bundle)
    {
        // Only the balance and history keys are checked; the statuses key is read unconditionally
        // inside the branch. Without both checked keys, the fields keep their earlier values,
        // which are null on the first start, and SetData still receives balanceResponse.
        if(bundle != null && bundle.IsContainKey("bank_balance_bundle_key") && bundle.IsContainKey("bank_history_bundle_key"))
        {
            balanceResponse = JsonConvert.DeserializeObject<GetBalanceWithdrawResponse>(bundle.GetValueStr("bank_balance_bundle_key"));
            historyResponse = JsonConvert.DeserializeObject<GetSalesAndWithdrawHistoryResponse>(bundle.GetValueStr("bank_history_bundle_key"));
            refbookResponse = JsonConvert.DeserializeObject<BaseRefBookResponse>(bundle.GetValueStr("bank_withdrawal_statuses_bundle_key"));

        }

        bankInfoPanel.SetData(balanceResponse);
        RestController.Instance.GameWorkdTrackAction(108.ToString(), "game_internal_visit");
        base.OnStartPopup(bundle);
    }
	
	public override void OnOpenAnimationEnd()
    {
        base.OnOpenAnimationEnd();
        TutorialController.Instance.ShowTutorialById("bank_");
    }
	 
	private void OnEnable()
    {
        // The handler is subscribed on enable and removed on disable, so it is attached once per
        // enabled period and a disabled popup does not react to transactions.
        RestEvents.Instance.updateInsertTransactionResponseAction += OnWithdrawResponse;
    }


    private void OnDisable()
    {
        RestEvents.Instance.updateInsertTransactionResponseAction -= OnWithdrawResponse;
    }


    public void OnCloseClick()
    {
        ScreenController.Instance.HideCurrentPopup(true);
        EconomyController.Instance.RefreshUserBalanceFromServer(null);
    }



    public void OnBankInfoClick()
    {
        bankInfoPanel.SetData(balanceResponse);
    }

    public void OnLogHistoryClick()
    {
        Bundle bundle = new Bundle();
        bundle.AddKey("log_history_rfb_bundle_key", refbookResponse);
        bundle.AddKey("log_history_hst_bundle_key", historyResponse);
        ScreenController.Instance.ShowPopupOnMap("VirtualWalletHistoryPopup", bundle, true);
    }


   public void OnWithdrawResponse(BaseResponse response)
   {
       if(response.IsStatusOk())
       {
           UpdateBank();
       }
   }
   
   void UpdateBank()
   {
        // WhenAll emits once, after both GET requests complete, as an array in the order listed:
        // xs[0] is the balance body and xs[1] is the history body. If either request fails, the
        // error handler runs instead.
        var requests = Observable.WhenAll(
                ObservableWWW.Get(URLHelper.GetBalanceWithdrawURL(), URLHelper.GetDefaultAuthoriazationHeaders(), null),
                ObservableWWW.Get(URLHelper.GetSalseAndWithdrawHistoryURL(), URLHelper.GetDefaultAuthoriazationHeaders(), null)
        );    
        requests.Subscribe(xs =>
        {
            Debug.Log(xs[0]);
            Debug.Log(xs[1]);

            // The loader is hidden on both the success path and the error path.
            ScreenController.Instance.HideLoader();

            GetBalanceWithdrawResponse balanceWithdrawResponse = JsonConvert.DeserializeObject<GetBalanceWithdrawResponse>(xs[0]);
            GetSalesAndWithdrawHistoryResponse salesAndWithdrawHistoryResponse = JsonConvert.DeserializeObject<GetSalesAndWithdrawHistoryResponse>(xs[1]);
            
            // Both responses must be OK before the fields change. For example, if the balance is
            // OK but the history fails, nothing is stored and the third branch shows the history
            // error; if both fail, the balance error is shown.
            if (balanceWithdrawResponse.IsStatusOk() && salesAndWithdrawHistoryResponse.IsStatusOk())
            {
                balanceResponse = balanceWithdrawResponse;
                historyResponse = salesAndWithdrawHistoryResponse;
                bankInfoPanel.SetData(balanceWithdrawResponse);
            }else if (!balanceWithdrawResponse.IsStatusOk()) {
                ScreenController.Instance.toast.ShowToast(balanceWithdrawResponse.error_description, SFErrorType.warning, 2f);
            }else {
                ScreenController.Instance.toast.ShowToast(salesAndWithdrawHistoryResponse.error_description, SFErrorType.warning, 2f);
            }
        }, ex =>
        {
            ScreenController.Instance.HideLoader();
            ScreenController.Instance.toast.ShowToast(ex.Message, SFErrorType.warning, 2f);
        });
   }
}
