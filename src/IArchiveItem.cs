/// <summary>
/// Contract for list items initialised from an index, a campaign and a category icon.
/// </summary>
public interface IArchiveItem
{
	void InitItem(int index, GetListOfCampaignsResponse.Campaigns campaign, string categoryIcon);
}
