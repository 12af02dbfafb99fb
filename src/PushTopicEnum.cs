/// <summary>
/// Push topic kinds, numbered 0 to 3 in declared order.
/// </summary>
public enum PushTopicEnum
{
	user_id = 0,
	broadcast,
	ios,
	android
}
