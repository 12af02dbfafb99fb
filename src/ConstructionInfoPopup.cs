/*
 * Shows the info popup shown before a building is placed. OnStartPopup reads the building item and
 * empty-point name from the bundle's JSON, and the building sprite from the bundle object. It
 * fills the texts through Init and starts a looping bob on the building image and a pop-in of the
 * character and speech bubble. The build button and the tutorial's ExecutionAction both lead to
 * OnBuildButtonClick, which closes the popup and builds at the stored empty point. OnHidePopup
 * kills the sequences so no looping tween keeps running after the popup closes.
 */
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class ConstructionInfoPopup : BasePopup
{
	[SerializeField]
	private Localize locoTutorialText;

	[SerializeField]
	private Localize locoBuildingName;

	[SerializeField]
	private Localize locoJalvidorMoney;

	[SerializeField]
	private Localize locoFreeText;

	[SerializeField]
	private Image kelly;

	[SerializeField]
	private Image bubble;

	[SerializeField]
	private Image background;

	[SerializeField]
	private Image building;

	[SerializeField]
	private Button buildButton;

	[SerializeField]
	private Button backGroundButton;

	[SerializeField]
	private Text priceAmountText;

	private ConstructionPopupData.ConstructionItem itemData;

	private Sprite buildingSprite;

	private string emptyPointName;

	private Sequence buildingFlySequence;

	private Sequence openingSequence;

	private Sequence constructionCompleteSequence;

	public override void OnStartPopup(Bundle bundle)
	{
		if (bundle != null && bundle.IsContainKey("construction_info_bundle_key"))
		{
			// Init runs only when the info key is present; otherwise itemData and emptyPointName
			// keep their earlier values, or null on a first opening.
			ConstructionInfoPopupData constructionInfoPopupData = JsonConvert.DeserializeObject<ConstructionInfoPopupData>(bundle.GetValueStr("construction_info_bundle_key"));
			Sprite sprite = bundle.GetValueObject("construction_info_sprite_key") as Sprite;
			Init(sprite, constructionInfoPopupData.constructionItem, constructionInfoPopupData.emptyPointName);
		}
		buildingFlySequence = DOTween.Sequence();
		// Both moves are relative: up 30 units from 0 to 1 s and down 30 units from 1 to 2 s. Each
		// 2 s loop therefore ends where it began, and the endless loop never drifts.
		buildingFlySequence.Insert(0f, building.rectTransform.DOAnchorPosY(30f, 1f).SetRelative());
		buildingFlySequence.Insert(1f, building.rectTransform.DOAnchorPosY(-30f, 1f).SetRelative());
		buildingFlySequence.SetLoops(-1);
		// Both start at zero scale so the opening sequence can grow them. The character overshoots
		// to 1.2 by 0.2 s and settles at 1 by 0.35 s. The bubble starts at 0.2 s, overshoots by
		// 0.4 s and settles by 0.55 s.
		kelly.rectTransform.localScale = Vector3.zero;
		bubble.rectTransform.localScale = Vector3.zero;
		openingSequence = DOTween.Sequence();
		openingSequence.Insert(0f, kelly.rectTransform.DOScale(1.2f, 0.2f));
		openingSequence.Insert(0.2f, kelly.rectTransform.DOScale(1f, 0.15f));
		openingSequence.Insert(0.2f, bubble.rectTransform.DOScale(1.2f, 0.2f));
		openingSequence.Insert(0.4f, bubble.rectTransform.DOScale(1f, 0.15f));
		base.OnStartPopup(bundle);
		// The tutorial receives the build button's rect and an action that performs the same build
		// as a click, so a tutorial step can drive the build.
		TutorialController.Instance.SetConstructionInfoBuildButtonRt(buildButton.image.rectTransform);
		TutorialController.Instance.ExecutionAction = delegate
		{
			OnBuildButtonClick();
		};
	}

	public override void OnOpenAnimationEnd()
	{
		base.OnOpenAnimationEnd();
		TutorialController.Instance.TrySwitchStepForCurrentScenario("start_playing_", 5);
	}

	private void Init(Sprite buildingSprite, ConstructionPopupData.ConstructionItem itemData, string emptyPointName, int price = 0)
	{
		this.itemData = itemData;
		this.buildingSprite = buildingSprite;
		this.emptyPointName = emptyPointName;
		building.sprite = buildingSprite;
		building.SetNativeSize();
		// The only call, from OnStartPopup, passes no price, so the default of 0 always shows the
		// localized free-building label.
		if (price == 0)
		{
			priceAmountText.text = ScriptLocalization.construction_build_free_building;
		}
		else
		{
			priceAmountText.text = price.ToString();
		}
		locoBuildingName.Term = TopPanelTextHandler.GetTextForBuildingType(itemData.buildingType);
		locoTutorialText.Term = GetInfoMessageByBuildingId(itemData.buildingType);
		// Right-to-left adjustment is applied to the Text component that sits beside the Localize
		// component, after its term has been set.
		LocalizationController.Instance.AdjustRTL(locoTutorialText.gameObject.GetComponent<Text>());
	}

	public void OnBuildButtonClick()
	{
		// Order: hide the popup, raise the map event, send the analytics event, then build at the
		// empty point recorded by Init.
		ScreenController.Instance.HideCurrentPopup(false);
		MapEvents.Instance.OnConstructionItemClick(itemData.buildingType);
		AppsFlyerController.Instance.TrackBuildingCreated(itemData.buildingType.ToString());
		OnItemClick(itemData.buildingType);
	}

	public void OnBackgroundButtonClick()
	{
		ScreenController.Instance.HideCurrentPopup(true);
	}

	public void OnItemClick(BuildingType type)
	{
		Environment.Instance.OnEmptyPointBuild(emptyPointName, type, 0);
	}

	private string GetInfoMessageByBuildingId(BuildingType type)
	{
		// Returns a localization term for the character's message. Building types not listed fall
		// through and return an empty term.
		string text = string.Empty;
		switch (type)
		{
		case BuildingType.EMAIL:
			text = "message_kelly_email_construction";
			break;
		case BuildingType.SMS:
			text = "message_kelly_sms_construction";
			break;
		case BuildingType.NEWSLETTER:
			text = "message_kelly_newsletter_construction";
			break;
		case BuildingType.FACEBOOK_PAGE_PARK:
			text = "message_kelly_facebook_park_construction";
			break;
		case BuildingType.VIRTUAL_WALLET:
			text = "message_kelly_bank_construction";
			break;
		case BuildingType.YOUR_PROFILE:
			text = "message_kelly_profile_construction";
			break;
		case BuildingType.TEMPLATE_DESIGNS:
			text = "message_kelly_design_construction";
			break;
		case BuildingType.TROPHY_ROOM:
			text = "message_kelly_trophy room_construction";
			break;
		case BuildingType.ACADEMY:
			text = "message_kelly_academy_construction";
			break;
		case BuildingType.ANALYTICS_CENTER:
			text = "message_kelly_analytics_construction";
			break;
		}
		return text;
	}

	public override void OnHidePopup()
	{
		if (buildingFlySequence != null)
		{
			buildingFlySequence.Kill();
		}
		if (openingSequence != null)
		{
			openingSequence.Kill();
		}
		if (constructionCompleteSequence != null)
		{
			constructionCompleteSequence.Kill();
		}
		base.OnHidePopup();
	}
}
