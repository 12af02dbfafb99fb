/*
 * Popup that passes the reference book and history from its Bundle to LogPanel, forcing a rebuild
 * each time it opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class VirtualWalletHistoryPopup : BasePopup
{
    public LogPanel logPanel;

    public override void OnStartPopup(Bundle bundle)
    {
        BaseRefBookResponse refBookResponse = (BaseRefBookResponse)bundle.GetValueObject("log_history_rfb_bundle_key");
        GetSalesAndWithdrawHistoryResponse callbackResponse = (GetSalesAndWithdrawHistoryResponse)bundle.GetValueObject("log_history_hst_bundle_key");

        // IsUpdate true makes LogPanel rebuild even if it already holds a response.
        logPanel.SetData(refBookResponse, callbackResponse, true);

        base.OnStartPopup(bundle);
    }

    public void OnCloseClick()
    {
        ScreenController.Instance.HideCurrentPopup(true);
    }

    public void OnBackClick()
    {
        ScreenController.Instance.HideCurrentPopup(true);
        Environment.Instance.cityBuildingClickHandler.GetBankInfoData();
    }
}
