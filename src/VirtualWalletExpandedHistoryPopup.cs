/*
 * Popup that lists the entries of one order, received from LogPanel.ShowExpandedList as JSON in a
 * Bundle, and serves them to its scroll list by index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VirtualWalletExpandedHistoryPopup : BasePopup
{
    List<GetSalesAndWithdrawHistoryResponse.History> actualHistoryList;

    public Text titleText;

    public LoopVerticalScrollRect loopVerticalScrollRect;

    private static VirtualWalletExpandedHistoryPopup _instance;

    public static VirtualWalletExpandedHistoryPopup Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    public override void OnStartPopup(Bundle bundle)
    {
        // Both keys are needed. Without them the title and list keep their previous values, but
        // the base popup start still runs.
        if (bundle != null && bundle.IsContainKey("bank_expanded_title_bundle_key") && bundle.IsContainKey("bank_expanded_list_bundle_key"))
        {
            titleText.text = "ORDER ID : " + bundle.GetValueStr("bank_expanded_title_bundle_key");
            actualHistoryList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<GetSalesAndWithdrawHistoryResponse.History>>(bundle.GetValueStr("bank_expanded_list_bundle_key"));
            loopVerticalScrollRect.totalCount = actualHistoryList.Count;
            loopVerticalScrollRect.RefreshCells();
        }

        base.OnStartPopup(bundle);
    }

    /// <summary>
    /// idx indexes the entries in the ascending date order in which they were sent.
    /// </summary>
    public GetSalesAndWithdrawHistoryResponse.History GetHistoryItem(int idx)
    {
        return actualHistoryList[idx];
    }

    public void OnCloseClick()
    {
        ScreenController.Instance.HideCurrentPopup(true);
    }
}
