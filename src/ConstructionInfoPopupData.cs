/// <summary>
/// What ConstructionInfoPopup shows: the building picked in ConstructionPopup and the empty map
/// point it goes on. Handed to the popup as JSON.
/// </summary>
public class ConstructionInfoPopupData
{
    public ConstructionPopupData.ConstructionItem constructionItem;

    public string emptyPointName;
}
