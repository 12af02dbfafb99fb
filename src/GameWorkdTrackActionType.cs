/// <summary>
/// Action codes of the game world tracking request.
/// </summary>
public enum GameWorkdTrackActionType
{
	game_internal_visit
}
