/*
 * Fills a history scroll cell from the log panel's entry at its index, together with the
 * withdrawal status reference list. It shows the status detail panel only when the entry has both
 * a status id and a user comment. Clicking the row opens the expanded list for its order when the
 * entry is expandable. Clicking the status label shows the same comment as a warning toast.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BankHistoryItem : BankItem
{
    public GameObject withdrawDetailPanel;
    public Text withdrawText;

    private void ScrollCellIndex(int idx)
    {
        this.idx = idx;
        InitItem(LogPanel.Instance.GetHistoryItem(idx), LogPanel.Instance.GetRefBookResponse().data.refbooks.withdrawal_statuses);

        // The detail panel is optional, so cells without one skip the status display entirely.
        if (withdrawDetailPanel != null)
        {
            if (historyItem.withdrawal_status_id != null && historyItem.withdrawal_status_comment_for_user != null)
            {
                withdrawDetailPanel.SetActive(true);
                withdrawText.text = historyItem.withdrawal_status_comment_for_user;
            }
            else
            {
                withdrawDetailPanel.SetActive(false);
            }
        }
    }

    public void OnItemClick()
    {
        if(historyItem.is_expandable)
        {
            LogPanel.Instance.ShowExpandedList(historyItem.order_id);
        }
    }

    public void OnStatusLabelClick()
    {
        if(historyItem.withdrawal_status_id != null && historyItem.withdrawal_status_comment_for_user != null)
        {
            ScreenController.Instance.toast.ShowToast(historyItem.withdrawal_status_comment_for_user, SFErrorType.warning); 
        }
    }
}
