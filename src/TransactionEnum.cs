/// <summary>
/// Transaction kinds: sell 0, refund 1, withdrowal 2.
/// </summary>
public enum TransactionEnum
{
	sell = 0,
	refund,
	withdrowal
}
