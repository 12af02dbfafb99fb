/*
 * Shows one building choice in a construction list, with its localized name and sprite, and opens
 * a detail popup on the map when clicked. InitItem must run first, since it stores the item,
 * sprite, point name and type that OnItemClick and GetBuildingTypeString later read.
 */
using I2.Loc;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class ConstructionBuildingItem : MonoBehaviour
{
	public Image buildingImage;

	public Text buildingNameTxt;

	private ConstructionPopupData.ConstructionItem itemData;

	private Sprite sprite;

	private string emptyPointName;

	private BuildingType buildingType;

	/// <summary>
	/// Caches the inputs for the click handler, then fills the label and image and nudges the image
	/// vertically by building type.
	/// </summary>
	public void InitItem(ConstructionPopupData.ConstructionItem itemData, Sprite sprite, string emptyPointName)
	{
		this.itemData = itemData;
		this.sprite = sprite;
		this.emptyPointName = emptyPointName;
		buildingType = itemData.buildingType;
		buildingNameTxt.text = GetNameByType(itemData.buildingType);
		buildingImage.sprite = sprite;
		SetMarginByType(itemData.buildingType, buildingImage);
	}

	public void OnItemClick()
	{
		// The item and the point name travel as one JSON string, while the sprite is added to the
		// bundle separately as an object.
		string value = JsonConvert.SerializeObject(new ConstructionInfoPopupData
		{
			constructionItem = itemData,
			emptyPointName = emptyPointName
		});
		Bundle bundle = new Bundle();
		bundle.AddKey("construction_info_bundle_key", value);
		bundle.AddKey("construction_info_sprite_key", sprite);
		// Hands the bundle to the map-level popup named "ConstructionInfoPopup".
		ScreenController.Instance.ShowPopupOnMap("ConstructionInfoPopup", bundle, true);
	}

	public string GetNameByType(BuildingType type)
	{
		// Any type without a case below keeps this literal, unlocalized "SHOP".
		string result = "SHOP";
		switch (type)
		{
		case BuildingType.ACADEMY:
			result = ScriptLocalization.title_city_map_academy;
			break;
		case BuildingType.ANALYTICS_CENTER:
			result = ScriptLocalization.title_city_map_analytics_center;
			break;
		case BuildingType.EMAIL:
			result = ScriptLocalization.title_city_map_email;
			break;
		case BuildingType.NEWSLETTER:
			result = ScriptLocalization.title_city_map_newsletter;
			break;
		case BuildingType.SMS:
			result = ScriptLocalization.title_city_map_sms;
			break;
		case BuildingType.TEMPLATE_DESIGNS:
			result = ScriptLocalization.title_city_map_design;
			break;
		case BuildingType.TROPHY_ROOM:
			result = ScriptLocalization.title_city_map_screen_trophy_room;
			break;
		case BuildingType.VIRTUAL_WALLET:
			result = ScriptLocalization.title_city_map_bank;
			break;
		case BuildingType.YOUR_PROFILE:
			result = ScriptLocalization.title_city_map_profile;
			break;
		}
		return result;
	}

	/// <summary>
	/// Offsets are added to the image's current local position, so each call shifts it again; for
	/// example, SMS moves up 20 units and ANALYTICS_CENTER moves down 20. Types with no offset
	/// leave the image in place.
	/// </summary>
	public void SetMarginByType(BuildingType type, Image img)
	{
		RectTransform component = img.GetComponent<RectTransform>();
		switch (type)
		{
		case BuildingType.ACADEMY:
			break;
		case BuildingType.ANALYTICS_CENTER:
			component.localPosition = new Vector2(component.localPosition.x, component.localPosition.y - 20f);
			break;
		case BuildingType.EMAIL:
			component.localPosition = new Vector2(component.localPosition.x, component.localPosition.y - 10f);
			break;
		case BuildingType.NEWSLETTER:
			break;
		case BuildingType.SMS:
			component.localPosition = new Vector2(component.localPosition.x, component.localPosition.y + 20f);
			break;
		case BuildingType.TEMPLATE_DESIGNS:
			break;
		case BuildingType.TROPHY_ROOM:
			break;
		case BuildingType.VIRTUAL_WALLET:
			break;
		case BuildingType.YOUR_PROFILE:
			component.localPosition = new Vector2(component.localPosition.x, component.localPosition.y + 20f);
			break;
		}
	}

	public string GetBuildingTypeString()
	{
		// Gives the enum member's name, for example "SMS", for the type stored by InitItem.
		return buildingType.ToString();
	}
}
