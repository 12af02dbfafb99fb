/// <summary>
/// Transaction status values 0 to 4, from application through accrued.
/// </summary>
public enum PayPalTransactionStatus
{
	application = 0,
	failed,
	rejected,
	withdrowed,
	accrued
}
