/*
 * Shows the player's balance and withdrawable amount, and hands the payment method with id "1" to
 * the PayPal panel. It then validates a typed withdrawal amount before sending it as a single
 * withdrawal transaction. SetData must run before OnWithdrawClick, because it stores the balance
 * response that the click handler reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class BankInfoPanel : MonoBehaviour
{
    public Text balanceText;
    public Text withdrawableAmountText;
    public InputField withdrawInputField;
    public PayPalPanel payPalPanel;

    /// <summary>
    /// Stored by SetData; OnWithdrawClick reads the withdrawable amount from it, so it stays null
    /// until SetData has run.
    /// </summary>
    private GetBalanceWithdrawResponse balanceResponse;

    public void SetData(GetBalanceWithdrawResponse balanceResponse)
    {
        this.balanceResponse = balanceResponse;

        balanceText.text = "$"+ StringFormatHelper.FormatDecimalCharsAfterPoint(balanceResponse.data.balance.balance_amount);
        withdrawableAmountText.text = "$"+ StringFormatHelper.FormatDecimalCharsAfterPoint(balanceResponse.data.balance.withdrawable_amount);

        // A non-empty list with no method of id "1" leaves the PayPal panel as it was, since
        // neither SetData nor SetDataConnected is called.
        if(balanceResponse.data.payment_methods != null && balanceResponse.data.payment_methods.Count >0 )
        {
            foreach (var paymentMethod in balanceResponse.data.payment_methods)
            {
                if(paymentMethod.payment_method_id.Equals("1"))
                {
                    payPalPanel.SetData(paymentMethod);
                    break;
                }
            }
        }
        else
        {
            payPalPanel.SetDataConnected(false);
        }
    }

    public void OnWithdrawClick()
    {
        double withdrow = 0;
        // Parsing uses the device culture; unparsable text leaves 0, which skips the rounding step
        // and later hits the less-than-1 toast if PayPal is connected.
        double.TryParse(withdrawInputField.text, out withdrow);

        if (withdrow!= 0)
        {
            // The input is rounded by the formatter and written back, so what the player sees is
            // what is sent; the formatter writes in the device culture, so it is parsed back in it.
            string stringValue = StringFormatHelper.FormatDecimalCharsAfterPoint((float)withdrow);
            withdrawInputField.text = stringValue;
            withdrow = float.Parse(stringValue);
        }

        double withdrowableAmount = 0;
        // The amount goes through ToString and back through TryParse in the device culture; a
        // failed parse leaves 0, so every amount of 1 or more then counts as above the available
        // sum.
        double.TryParse(balanceResponse.data.balance.withdrawable_amount.ToString(), out withdrowableAmount);

        // Checks run in order: PayPal connection, then the minimum of 1, then the available sum.
        // For example, 0.5 with PayPal connected gives the less-than-1 toast.
        if (!payPalPanel.isPayPalConnected)
        {
            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.bank_popup_no_email, SFErrorType.warning);
        }
        else if(withdrow < 1)
        {
            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.bank_popup_less_than_1, SFErrorType.warning);
        }
        else if(withdrow > withdrowableAmount)
        {
            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.bank_popup_available_less, SFErrorType.warning);
        }
        else if (withdrow >= 1 && withdrow <= withdrowableAmount) 
        {
            UpdateInsertTransactioRequest tReq = new UpdateInsertTransactioRequest();
            List<UpdateInsertTransactioRequest.Transaction> list = new List<UpdateInsertTransactioRequest.Transaction>();
            UpdateInsertTransactioRequest.Transaction t = new UpdateInsertTransactioRequest.Transaction();
            // The transaction type is sent as the enum member's name string.
            t.transaction_type = Enum.GetName(typeof(TransactionEnum), TransactionEnum.withdrowal);
            t.item_quantity = "1";
            // Invariant culture makes the amount always use a dot, e.g. 12.5 is sent as "12.5" on
            // any device locale.
            t.amount = withdrow.ToString(CultureInfo.InvariantCulture);
            t.is_update = "0";
            list.Add(t);

            tReq.transactions = list;

            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.bank_popup_in_progress, SFErrorType.warning);
            ScreenController.Instance.ShowLoader();
            RestController.Instance.UpdateInsertTransactionRequest(tReq);

            // The field is reset as soon as the request call returns, without waiting for the
            // server's result.
            withdrawInputField.text = "0.00";
        }
        else
        {
            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.bank_withdraw_general_error, SFErrorType.error);
        }
    }
}
