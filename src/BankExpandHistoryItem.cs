/*
 * Binds a scroll cell to the expanded-history popup's entry at its index, and clicking the cell
 * does nothing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BankExpandHistoryItem : BankItem
{
    private void ScrollCellIndex(int idx)
    {
        this.idx = idx;
        InitItem(VirtualWalletExpandedHistoryPopup.Instance.GetHistoryItem(idx), null);
    }

    public void OnItemClick()
    {

    }
}
