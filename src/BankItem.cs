/*
 * Turns the sales and withdrawal history of a response into rows for a recycling vertical scroll
 * list. LogPanel.SetData stamps each entry with a parsed date and sets aside entries without an
 * order id. It then keeps the earliest entry of each order as one summed, expandable row, puts the
 * order-less entries back and sorts everything newest first. BankItem fills one row from an entry
 * and draws its sprites and colors from the LogPanel singleton, so a LogPanel must have run Awake
 * before any row is set up. ShowExpandedList passes the rows of one order to a separate popup as
 * JSON.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the history list. InitItem writes its texts, sprites and panel states from one entry,
/// and any field that a branch does not touch keeps its earlier value.
/// </summary>
public class BankItem : MonoBehaviour
{
    public GameObject datePanel;
    public GameObject timePanel;
    public GameObject productPanel;
    public GameObject profitPanel;
    public GameObject amountPanel;
    public GameObject statusPanel;
    public Text dataText;
    public Text timeText;
    public Text orderIdText;
    public Text productCountText;
    public Text productText;
    public Text profitText;
    public Text amountText;
    public Text statusText;
    public Text amountTitleText;
    public Text statusTitleText;
    public Image ExpantClickImage;

    public Image itemBgImage;
    public Image withdrawBgImage;

    public GetSalesAndWithdrawHistoryResponse.History historyItem;
    public int idx;

    public void InitItem(GetSalesAndWithdrawHistoryResponse.History historyItem, List<BaseRefBookResponse.WithdrawalStatus> statuses)
    {
        this.historyItem = historyItem;

        if (historyItem.transaction_type != null)
        {
            // The type name is parsed ignoring case. Enum.Parse throws if the text matches no
            // TransactionEnum member, so an unknown type stops the rest of the row setup.
            TransactionEnum currentTransactionType = (TransactionEnum)System.Enum.Parse(typeof(TransactionEnum), historyItem.transaction_type, true);
            switch (currentTransactionType)
            {
                // Sale rows take their status from delivery and PayPal state, and the amount
                // column shows the sale price. itemBg[1], statusBg[0] and sellColor mark the row
                // as a sale.
                case TransactionEnum.sell:

                    SetStatusForSell(historyItem);

                    amountTitleText.text = ScriptLocalization.title_bank_log_sales_price;

                    productPanel.gameObject.SetActive(true);
                    profitPanel.gameObject.SetActive(true);

                    if (historyItem.amount_total != null)
                    {
                        profitText.text = "$" + historyItem.amount_total;
                    }
                    amountText.text = "$" + StringFormatHelper.FormatDecimalCharsAfterPoint(historyItem.sell_price);
                    itemBgImage.sprite = LogPanel.Instance.itemBg[1];
                    withdrawBgImage.sprite = LogPanel.Instance.statusBg[0];
                    amountText.color = LogPanel.Instance.sellColor;
                    break;
                // Every other type is drawn as a withdrawal. The amount is negative and comes from
                // amount_total, the product and profit panels are hidden, itemBg[0] is used, and a
                // status sprite and name are chosen from withdrawal_status_id.
                default:

                    amountTitleText.text = ScriptLocalization.title_bank_log_amount;

                    productPanel.gameObject.SetActive(false);
                    profitPanel.gameObject.SetActive(false);
                    amountText.text = "-$" + StringFormatHelper.FormatDecimalCharsAfterPoint(historyItem.amount_total);
                    itemBgImage.sprite = LogPanel.Instance.itemBg[0];
                    withdrawBgImage.sprite = GetStatusBg(historyItem.withdrawal_status_id);
                    amountText.color = LogPanel.Instance.withdrawColor;
                    Debug.Log(" historyItem.withdrawal_status_id):" + historyItem.withdrawal_status_id);
                    statusText.text = GetStatusName(statuses, historyItem.withdrawal_status_id);

                    statusTitleText.text = ScriptLocalization.bank_log_status_withdraw;

                    break;
            }
        }
        // This runs after the switch for every entry, so profitText finally shows the formatted
        // amount, replacing the amount_total text set in the sale branch.
        profitText.text = "$" + StringFormatHelper.FormatDecimalCharsAfterPoint(historyItem.amount);
        // dateTimeLatest is filled by LogPanel.SetData; an entry with neither timestamp keeps the
        // default DateTime.
        DateTime date = historyItem.dateTimeLatest;
        // Month/day/year, with no zero padding on any part.
        dataText.text = date.Month + "/" + date.Day + "/" + date.Year;
        string minute = string.Empty;
        // Only minutes get a leading zero: 9 hours and 5 minutes gives 9:05, and hours stay
        // unpadded.
        if (date.Minute.ToString().Length == 1)
        {
            minute = "0";
        }
        timeText.text = date.Hour + ":" + minute + date.Minute.ToString();
        productCountText.text = historyItem.item_quantity;
        orderIdText.text = historyItem.order_id;
        productText.text = historyItem.item_name;


        // Grouped orders (is_expandable, set in LogPanel.SetExpandedItems) show the expand image
        // instead of the product name, and their amount is replaced by the order's summed
        // sell_price_total. If no image is assigned, the row always takes the else branch and
        // shows the product name.
        if (ExpantClickImage != null && historyItem.is_expandable)
        {
            ExpantClickImage.gameObject.SetActive(true);
            productText.gameObject.SetActive(false);
            amountText.text = "$" + StringFormatHelper.FormatDecimalCharsAfterPoint(historyItem.sell_price_total);
        }
        else
        {
            if (ExpantClickImage != null)
            {
                ExpantClickImage.gameObject.SetActive(false);
            }
            productText.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Get locale status name
    /// </summary>
    private string GetWithdrawStatusName(string serverStatus)
    {
        // Maps the server status name using case-sensitive matches. Requested and Processing
        // become the localized processing text, Completed and Rejected get their own texts, and
        // any other name falls back to processing.
        string COMPLETED = ScriptLocalization.bank_log_order_status_completed;
        string REJECTED = ScriptLocalization.bank_log_order_status_rejected;
        string PROCESSING = ScriptLocalization.bank_log_order_status_processing;

        string lStatus = serverStatus;
        if (lStatus.Equals("Requested"))
        {
            lStatus = PROCESSING;
        }
        else if (lStatus.Equals("Processing"))
        {
            lStatus = PROCESSING;
        }
        else if (lStatus.Equals("Completed"))
        {
            lStatus = COMPLETED;
        }
        else if (lStatus.Equals("Rejected"))
        {
            lStatus = REJECTED;
        }
        else
        {
            lStatus = PROCESSING;
        }

        return lStatus;
    }

    /// <summary>
    /// Finds the status whose id equals the entry's withdrawal_status_id and localizes its name.
    /// New and Pending return the processing text unchanged, while other names are upper-cased
    /// after mapping. A null list, a null id or no matching id all give the literal "NULL".
    /// </summary>
    private string GetStatusName(List<BaseRefBookResponse.WithdrawalStatus> statuses, string id)
    {
        if (statuses != null)
        {
            if (id != null)
            {
                foreach (BaseRefBookResponse.WithdrawalStatus item in statuses)
                {
                    if (item.id.Equals(id))
                    {
                        if (item.name.Equals("New") || item.name.Equals("Pending"))
                        {
                            return ScriptLocalization.bank_log_order_status_processing;
                        }
                        else
                        {
                            return GetWithdrawStatusName(item.name).ToUpper();
                        }
                    }
                }
            }
            return "NULL";
        }
        else
        {
            return "NULL";
        }
    }

    /// <summary>
    /// Picks the withdrawal status sprite: id "10" uses statusBg[2], "100" uses statusBg[3], and
    /// any other id or null uses statusBg[1]. statusBg[0] is left for sale rows, so the list needs
    /// at least four sprites.
    /// </summary>
    private Sprite GetStatusBg(string id)
    {
        if (id != null)
        {
            if (id.Equals("10"))
            {
                return LogPanel.Instance.statusBg[2];
            }
            else if (id.Equals("100"))
            {
                return LogPanel.Instance.statusBg[3];
            }
            else
            {
                return LogPanel.Instance.statusBg[1];
            }
        }
        return LogPanel.Instance.statusBg[1];
    }

    /// <summary>
    /// delivery_status wins when it is exactly wc-completed (completed) or wc-canceled (rejected).
    /// Otherwise paypal_trans_status decides, compared ignoring case. application means processing,
    /// failed or rejected mean rejected, and anything else, including null, means completed.
    /// </summary>
    public void SetStatusForSell(GetSalesAndWithdrawHistoryResponse.History historyItem)
    {
        string COMPLETED = ScriptLocalization.bank_log_order_status_completed;
        string REJECTED = ScriptLocalization.bank_log_order_status_rejected;
        string PROCESSING = ScriptLocalization.bank_log_order_status_processing;

        if (historyItem.delivery_status != null && historyItem.delivery_status.Equals("wc-completed"))
        {
            statusText.text = COMPLETED;
        }
        else if (historyItem.delivery_status != null && historyItem.delivery_status.Equals("wc-canceled"))
        {
            statusText.text = REJECTED;
        }
        else
        {
            if (string.Equals(historyItem.paypal_trans_status, "application", StringComparison.OrdinalIgnoreCase))
            {
                statusText.text = PROCESSING;
            }
            else
            if (string.Equals(historyItem.paypal_trans_status, "failed", StringComparison.OrdinalIgnoreCase) || string.Equals(historyItem.paypal_trans_status, "rejected", StringComparison.OrdinalIgnoreCase))
            {
                statusText.text = REJECTED;
            }
            else
            {
                statusText.text = COMPLETED;
            }
        }
    }
}

/// <summary>
/// Holds the processed history for the bank log. It is also the scene-wide instance that rows read
/// sprites and colors from, and it feeds the scroll list by index.
/// </summary>
public class LogPanel : MonoBehaviour
{
    /// <summary>
    /// The last response applied; while it is non-null, SetData ignores new data unless IsUpdate is
    /// true.
    /// </summary>
    private GetSalesAndWithdrawHistoryResponse historyResponse;

    public Text titleText;
    public Text totalAmountText;
    public Text salesTitleText;
    public Text placeHolderText;

    public LoopVerticalScrollRect loopVerticalScrollRect;

    private BaseRefBookResponse refbookResponse;
    /// <summary>
    /// After SetData, dateHistoryList holds the entries that have an order id, in ascending date
    /// order. actualHistoryList holds the first entry of each order, actualExtandSetHistoryList is
    /// what the scroll list shows (newest first), and nullOrderHistoryList holds the entries
    /// without an order id.
    /// </summary>
    private List<GetSalesAndWithdrawHistoryResponse.History> dateHistoryList;
    private List<GetSalesAndWithdrawHistoryResponse.History> actualHistoryList;
    private List<GetSalesAndWithdrawHistoryResponse.History> actualExtandSetHistoryList;
    private List<GetSalesAndWithdrawHistoryResponse.History> nullOrderHistoryList;

    /// <summary>
    /// BankItem indexes these lists: itemBg needs indexes 0 and 1, and statusBg needs 0 to 3.
    /// </summary>
    public List<Sprite> itemBg;
    public List<Sprite> statusBg;
    public Color sellColor;
    public Color withdrawColor;

    /// <summary>
    /// Set in Awake, so the last LogPanel to wake becomes the instance.
    /// </summary>
    private static LogPanel _instance;

    public static LogPanel Instance
    {
        get
        {
            return _instance;
        }
    }

    public void SetData(BaseRefBookResponse refbookResponse, GetSalesAndWithdrawHistoryResponse historyResponse, bool IsUpdate)
    {
        if (this.historyResponse == null || IsUpdate)
        {
            this.refbookResponse = refbookResponse;
            this.historyResponse = historyResponse;
            Debug.Log("historyResponse.data.history Count: " + historyResponse.data.history.Count);
            // This is the response's own list, so the RemoveAll below also drops order-less
            // entries from historyResponse.data.history.
            dateHistoryList = historyResponse.data.history;
            if (dateHistoryList.Count > 0)
            {
                placeHolderText.gameObject.SetActive(false);
                salesTitleText.gameObject.SetActive(true);
            }
            else
            {
                placeHolderText.gameObject.SetActive(true);
                salesTitleText.gameObject.SetActive(false);
            }

            // dateTimeLatest comes from updated_at when present, else from created_at. A
            // digits-only value is read as a Unix timestamp. Any other text must exactly match the
            // pattern with milliseconds and a trailing Z, or ParseExact throws. A digits-only
            // value too large for long fails TryParse and leaves the date unset.
            for (int i = 0; i < dateHistoryList.Count; i++)
            {
                if (dateHistoryList[i].updated_at != null)
                {
                    if (StringFormatHelper.IsDigitsOnly(dateHistoryList[i].updated_at))
                    {
                        long unixTime;
                        var isParsed = long.TryParse(dateHistoryList[i].updated_at, out unixTime);
                        if (isParsed)
                        {
                            dateHistoryList[i].dateTimeLatest = DateFormatHelper.UnixTimeStampToDateTime(unixTime);
                        }
                    }
                    else
                    {
                        dateHistoryList[i].dateTimeLatest = System.DateTime.ParseExact(dateHistoryList[i].updated_at, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", null);
                    }
                }
                else if (dateHistoryList[i].created_at != null)
                {
                    if (StringFormatHelper.IsDigitsOnly(dateHistoryList[i].created_at))
                    {
                        long unixTime;
                        var isParsed = long.TryParse(dateHistoryList[i].created_at, out unixTime);
                        if (isParsed)
                        {
                            dateHistoryList[i].dateTimeLatest = DateFormatHelper.UnixTimeStampToDateTime(unixTime);
                        }
                    }
                    else
                    {
                        dateHistoryList[i].dateTimeLatest = System.DateTime.ParseExact(dateHistoryList[i].created_at, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", null);
                    }
                }
            }

            // Entries without an order id are kept apart so they skip grouping and the total, and
            // they rejoin the visible list at the end.
            nullOrderHistoryList = new List<GetSalesAndWithdrawHistoryResponse.History>();
            foreach (var item in dateHistoryList)
            {
                if (item.order_id == null)
                {
                    nullOrderHistoryList.Add(item);
                }
                Debug.Log("hs: " + item.transaction_type);
            }

            dateHistoryList.RemoveAll(x => x.order_id == null);

            Debug.Log("nullOrderHistoryList.Count: " + nullOrderHistoryList.Count);

            // Sorting ascending before grouping makes First() below pick each order's earliest
            // entry, because GroupBy keeps elements in source order.
            dateHistoryList = dateHistoryList.OrderBy(x => x.dateTimeLatest).ToList();

            // This must run after the RemoveAll, so the total sums amount_total only over entries
            // that have an order id.
            SetTotalProfit();
            Debug.Log("actualHistoryList Count: " + dateHistoryList.Count());
            // Example: sorted rows A1, B1, A2 give the representatives A1 and B1.
            actualHistoryList = dateHistoryList.GroupBy(x => x.order_id).Select(x => x.First()).ToList();

            SetExpandedItems(dateHistoryList, actualHistoryList);

            // Order-less entries rejoin as ordinary rows. The stable ascending sort followed by
            // Reverse puts the newest first, and entries with equal dates appear in reverse of
            // their sorted order.
            actualExtandSetHistoryList.AddRange(nullOrderHistoryList);
            actualExtandSetHistoryList = actualExtandSetHistoryList.OrderBy(x => x.dateTimeLatest).ToList();
            actualExtandSetHistoryList.Reverse();

            // totalCount sets how many cells the scroll rect has; GetHistoryItem serves indexes 0
            // to totalCount - 1 from this list.
            loopVerticalScrollRect.totalCount = actualExtandSetHistoryList.Count;
            loopVerticalScrollRect.RefreshCells();
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Builds actualExtandSetHistoryList from Clone of each representative. For every remaining row
    /// of the same order, it marks the clone expandable, replaces its name with the expand label,
    /// and adds the row's item_quantity, amount and amount_total into it. Example: a representative
    /// quantity of "2" and a later row of "3" give "5"; text that does not parse counts as 0.
    /// </summary>
    private void SetExpandedItems(List<GetSalesAndWithdrawHistoryResponse.History> dateHistoryList, List<GetSalesAndWithdrawHistoryResponse.History> actualHistoryList)
    {
        actualExtandSetHistoryList = new List<GetSalesAndWithdrawHistoryResponse.History>();

        actualHistoryList.ForEach(item =>
        {
            actualExtandSetHistoryList.Add((GetSalesAndWithdrawHistoryResponse.History)item.Clone());
        });

        // These are the rows that Equals matches to no representative; they are merged into their
        // order's row below. The nested Any makes this scan grow with entries times orders.
        var list = dateHistoryList.Where(p => !actualHistoryList.Any(p2 => p2.Equals(p))).ToList();
        Debug.Log("actualHistoryList Count: " + actualHistoryList.Count);
        Debug.Log("actualExtandSetHistoryList Count: " + actualExtandSetHistoryList.Count);

        foreach (var item in list)
        {
            foreach (var item1 in actualExtandSetHistoryList)
            {
                if (item1.order_id != null && item1.order_id.Equals(item.order_id))
                {
                    item1.is_expandable = true;
                    item1.item_name = "CLICK TO EXPAND";
                    // A field is summed only when the representative already has it; a null field
                    // there stays null even if later rows carry a value.
                    if (item1.item_quantity != null)
                    {
                        var item1itemEarned = 0;
                        int.TryParse(item1.item_quantity, out item1itemEarned);
                        var itemEarned = 0;
                        int.TryParse(item.item_quantity, out itemEarned);
                        item1.item_quantity = string.Empty + (item1itemEarned + itemEarned);
                    }

                    if (item1.amount != null)
                    {
                        var item1itemEarned = 0.0f;
                        float.TryParse(item1.amount, NumberStyles.Float, CultureInfo.InvariantCulture, out item1itemEarned);
                        var itemEarned = 0.0f;
                        float.TryParse(item.amount, NumberStyles.Float, CultureInfo.InvariantCulture, out itemEarned);
                        // Amounts are summed as float and written back as invariant text, so they
                        // can lose cents precision.
                        item1.amount = (item1itemEarned + itemEarned).ToString(CultureInfo.InvariantCulture);
                    }
                    if (item1.amount_total != null)
                    {
                        var item1itemEarned = 0.0f;
                        float.TryParse(item1.amount_total, NumberStyles.Float, CultureInfo.InvariantCulture, out item1itemEarned);
                        var itemEarned = 0.0f;
                        float.TryParse(item.amount_total, NumberStyles.Float, CultureInfo.InvariantCulture, out itemEarned);
                        item1.amount_total = (item1itemEarned + itemEarned).ToString(CultureInfo.InvariantCulture);
                    }
                }
            }
        }

        // This runs while the list still holds only order rows, before SetData adds the order-less
        // entries.
        SetTotalSumForExpandedItemByOrderId(dateHistoryList, actualExtandSetHistoryList);
    }

    /// <summary>
    /// For each shown row, sums sell_price across all entries of its order (the first parameter
    /// receives dateHistoryList) and stores the result as sell_price_total, which BankItem shows
    /// for expandable rows. Example: "10" and "5.5" give "15.5", and a single-entry order gets its
    /// own price.
    /// </summary>
    private void SetTotalSumForExpandedItemByOrderId(List<GetSalesAndWithdrawHistoryResponse.History> actualHistoryList, List<GetSalesAndWithdrawHistoryResponse.History> actualExtandedHistoryList)
    {
        foreach (var extendItem in actualExtandedHistoryList)
        {
            // Every entry here has an order id, since SetData removed the others, so p.order_id is
            // not null.
            var list = actualHistoryList.Where(p => p.order_id.Equals(extendItem.order_id)).ToList();
            float totalSum = 0;
            foreach (var item in list)
            {
                if (item.sell_price != null)
                {
                    var sellPrice = 0.0f;
                    float.TryParse(item.sell_price, NumberStyles.Float, CultureInfo.InvariantCulture, out sellPrice);
                    totalSum = totalSum + sellPrice;
                }
            }
            extendItem.sell_price_total = totalSum.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Example: amount_total values "12.5" and "7.5" give 20, shown with a dollar sign through
    /// FormatDecimalCharsAfterPoint. Null or unparsable values add nothing.
    /// </summary>
    private void SetTotalProfit()
    {
        float totalSum = 0;
        foreach (var item in dateHistoryList)
        {
            if (item.amount_total != null)
            {
                var itemAmount = 0.0f;
                float.TryParse(item.amount_total, NumberStyles.Float, CultureInfo.InvariantCulture, out itemAmount);
                totalSum = totalSum + itemAmount;
            }
        }
        totalAmountText.text = "$" + StringFormatHelper.FormatDecimalCharsAfterPoint(totalSum);
    }

    /// <summary>
    /// Collects every entry of the order in ascending date order and sends them as JSON in a
    /// Bundle. The two keys must match the ones VirtualWalletExpandedHistoryPopup.OnStartPopup
    /// reads.
    /// </summary>
    public void ShowExpandedList(string orderId)
    {
        var orderIdList = new List<GetSalesAndWithdrawHistoryResponse.History>();
        foreach (var item in dateHistoryList)
        {
            // SetData must have run first: it fills dateHistoryList and removes entries whose
            // order_id is null.
            if (item.order_id.Equals(orderId))
            {
                orderIdList.Add(item);
            }
        }
        Debug.Log("expandedList: " + orderIdList.Count);
        var bundle = new Bundle();
        bundle.AddKey("bank_expanded_title_bundle_key", orderId);
        bundle.AddKey("bank_expanded_list_bundle_key", Newtonsoft.Json.JsonConvert.SerializeObject(orderIdList));
        ScreenController.Instance.ShowPopupOnMapOver("VirtualWalletExpandedHistoryPopup", bundle);
    }



    /// <summary>
    /// idx is a position in the newest-first list built by SetData; an out-of-range index throws.
    /// </summary>
    public GetSalesAndWithdrawHistoryResponse.History GetHistoryItem(int idx)
    {
        return actualExtandSetHistoryList[idx];
    }

    public BaseRefBookResponse GetRefBookResponse()
    {
        return refbookResponse;
    }
}
