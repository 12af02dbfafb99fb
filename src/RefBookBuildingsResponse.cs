/// <summary>
/// Declares no members, so its whole shape comes from BaseResponse.
/// </summary>
public class RefBookBuildingsResponse : BaseResponse
{
}
