/// <summary>
/// Holds fixed names used as audio keys, one per game event: ambient music, store creation,
/// construction, missions, achievements, money purchase, daily bonus, inbox, level up, opening,
/// clicking and closing windows, and three push notification kinds. Each value is a readable phrase
/// rather than its field name. Because the members are const, the text is compiled into each
/// caller, so a changed value takes effect only where code is rebuilt.
/// </summary>
public static class AudioKeys
{
	public const string AmbientMusic = "Ambient music";

	public const string StoreCreated = "Store is Created";

	public const string BuildingConstructed = "Building is constructed";

	public const string MissionCompleted = "Mission is completed";

	public const string AchievementReceived = "Achievement is received";

	public const string BuyJalvidorMoney = "Buy Jalvidor Money";

	public const string DailybonusReceived = "Daily bonus is received";

	public const string NewInboxMessage = "New inbox message";

	public const string LevelUp = "Level Up";

	public const string OpenMenu = "Open menu or window";

	public const string ClickButton = "Click button in window or choose something in menus";

	public const string Close = "Close window";

	public const string PushGeneral = "JalviDor General Push";

	public const string PushSale = "New Sale Push";

	public const string PushOrder = "Order Shipped Push";
}
