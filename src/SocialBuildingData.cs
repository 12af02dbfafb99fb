/// <summary>
/// Level state of one social tower on the map.
/// </summary>
public class SocialBuildingData
{
    public int currentLevel;

    public int maxLevels;
}
