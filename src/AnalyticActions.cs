/// <summary>
/// Tracked player actions sent as the id of a game world tracking request.
/// </summary>
public enum AnalyticActions
{
	MyStore_Ent_App_similary
}
