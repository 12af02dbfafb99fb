using System.Collections.Generic;

/// <summary>
/// What the social tower popup shows for one network: the tower's level, its followers and
/// visitors, and the follower counts that each level needs. Handed to the popup as JSON.
/// </summary>
public class SocialNetworkUserData
{
    public SocialNetworkType socialBuildingType;

    /// <summary>
    /// The server's id of the network (107 for the Facebook page park).
    /// </summary>
    public int social_network_id;

    public int level;

    public int followersCount;

    public int unique_visitors;

    public List<BaseRefBookResponse.SocialUpgradeLevel> levelOptions;
}
