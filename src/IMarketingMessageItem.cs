/// <summary>
/// Contract for items set up from a template and its index.
/// </summary>
public interface IMarketingMessageItem
{
	void InitItem(GetTemplatesEmailsSmsResponse.Templates template, int idx);
}
