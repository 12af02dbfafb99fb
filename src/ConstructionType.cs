/// <summary>
/// Three construction states, numbered 0 to 2 in declared order.
/// </summary>
public enum ConstructionType
{
	available,
	constracted,
	locked
}
