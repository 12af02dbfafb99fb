/// <summary>
/// Adds no members, so its whole shape comes from BaseRefBookResponse.
/// </summary>
public class RefBookBuildingGroupResponse : BaseRefBookResponse
{

}
