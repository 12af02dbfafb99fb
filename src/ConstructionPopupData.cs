using System.Collections.Generic;

/// <summary>
/// What ConstructionPopup lists: the buildings that can go on one empty map point. Handed to the
/// popup as JSON.
/// </summary>
public class ConstructionPopupData
{
    public string emptyPointName;

    public List<ConstructionItem> constructionItemList;

    public class ConstructionItem
    {
        public BuildingType buildingType;
    }
}
