/*
 * Runs the clipart picker: a looping horizontal scroll over the clipart list from UserData, with
 * one visible item highlighted and an "n of total" counter. Selection is held by the visible
 * LogoPreviewItem children rather than in a field; GetSelectedItemIndex scans them each time. Near
 * the list ends the next and back buttons move the highlight, and in the middle they shift the
 * scroll position by one item's share. The static Instance points at whichever instance ran Awake
 * last.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class LogoPreViewController : MonoBehaviour
{
	public Image previewImage;

	public List<Sprite> iconsList;

	//logoPreviewModel
	private List<BaseRefBookResponse.Clipart> clipart;
	
	//bg sprites
	public Sprite enableItemBg;
	public Sprite disableItemBg;

	//text counter
	public Text iconsCounterText;

	//scrolls
	public LoopHorizontalScrollRect loopHorizontalScrollRect;
	private int currentPosistion;
	private List<LogoPreviewItem> logoPreviewList;

	private int startLoadNumber;
	/// <summary>
	/// offsetIdx is how many items at each end move the highlight instead of scrolling;
	/// offsetIdxNext is the start-side bound for forward steps, lowered to 4 on taller screens.
	/// </summary>
	private int offsetIdx = 5;
	private int offsetIdxNext = 5;
	
	public RectTransform scrollContentRectTransform;
	
	private bool isLeftDirection;
	private float xScrollPos;
	private static LogoPreViewController _instance;
	/// <summary>
	/// Static, so the icon analytics event is sent at most once for the field's lifetime, shared by
	/// all instances.
	/// </summary>
	private static bool _needToSendIconAnalytics = true;
	void Awake()
	{
		_instance = this;
		NameLogoEvents.logoPreviewItemChangedEvent += OnLogoItemChanged;
		xScrollPos = 0f;
	}
	
	void Start ()
	{	
		InitScrollList();

		NormalizeBigHeightScreen();
	}

	public static LogoPreViewController Instance
	{
		get{return _instance;}
	}
	
	void OnDestroy()
	{
		NameLogoEvents.logoPreviewItemChangedEvent -= OnLogoItemChanged;
	}

	public void OnValueChanged(Vector2 vector)
	{
		// A decrease in x since the last call marks a leftward scroll; no change counts as not
		// left.
		if (xScrollPos - vector.x > 0)
		{
			isLeftDirection = true;
		}
		else
		{
			isLeftDirection = false;
		}
		xScrollPos = vector.x;
	}

	private void InitScrollList()
	{
		clipart = UserData.Instance.refBookClipart;
		logoPreviewList = new List<LogoPreviewItem>();
		iconsList = new List<Sprite>();
		startLoadNumber = 0;

		// Shows "1 of N" at the start, because SetIconsCountText adds 1 to the index.
		SetIconsCountText(0, clipart.Count);
		//USe horisontal Scroll
		loopHorizontalScrollRect.totalCount = clipart.Count;
	}

	public void CheckContentCount()
	{
		// The middle child is taken as the selection, or three earlier when moving left; e.g. 10
		// children gives child 5, or child 2 when moving left. Moving left therefore needs at
		// least 6 children.
		int centerCount = scrollContentRectTransform.childCount / 2;
		if (isLeftDirection)
		{
			centerCount -= 3;
		}
		foreach (RectTransform rect in scrollContentRectTransform)
		{
			rect.gameObject.GetComponent<LogoPreviewItem>().SetItemSelected(false, disableItemBg);
		}

		LogoPreviewItem item =
			scrollContentRectTransform.GetChild(centerCount).gameObject.GetComponent<LogoPreviewItem>();
		item.SetItemSelected(true, enableItemBg);
		SetIconsCountText(item.GetIndex(), clipart.Count);
	}

	/// <summary>
	/// If no visible child has this index, every item is cleared and the counter is left unchanged.
	/// </summary>
	public void SelectByIndex(int index)
	{
		foreach (RectTransform rect in scrollContentRectTransform)
		{
			LogoPreviewItem item = rect.gameObject.GetComponent<LogoPreviewItem>();
			if (item.GetIndex() != index)
			{
				item.SetItemSelected(false, disableItemBg);
			}
			else
			{
				item.SetItemSelected(true, enableItemBg);
				SetIconsCountText(item.GetIndex(), clipart.Count);
			}
		}
		
	}

	public List<BaseRefBookResponse.Clipart> GetCliparts()
	{
		return clipart;
	}
	
	public void OnNextLogoImg()
	{
		float scroll_pos = loopHorizontalScrollRect.horizontalNormalizedPosition;
		int selectedItemIdx = GetSelectedItemIndex();
		// Example with 20 cliparts and offsetIdx 5: selections 15 to 19 move the highlight forward
		// and stop at 19, selections 0 to 4 move the highlight, and 5 to 14 scroll by 1/20.
		if (selectedItemIdx >= clipart.Count - offsetIdx && selectedItemIdx < clipart.Count)
		{
			int nextIdx = selectedItemIdx + 1;
			if (nextIdx < clipart.Count)
			{
				SelectByIndex(nextIdx);
			}
		}
		else if (selectedItemIdx >= 0 && selectedItemIdx < offsetIdxNext)
		{
			int nextIdx = selectedItemIdx + 1;
			SelectByIndex(nextIdx);
		}
		else
		{
			loopHorizontalScrollRect.horizontalNormalizedPosition = scroll_pos + 1f/clipart.Count;
		}
	}
	
	public void OnBackLogoImg()
	{
		float scroll_pos = loopHorizontalScrollRect.horizontalNormalizedPosition;
		int selectedItemIdx = GetSelectedItemIndex();
		// With 20 cliparts: selections 1 to 4 move the highlight and also scroll back, 15 to 19
		// move only the highlight, and 5 to 14 only scroll. Selection 0 does nothing.
		if (selectedItemIdx > 0 && selectedItemIdx < offsetIdx)
		{
			int nextIdx = selectedItemIdx - 1;
			SelectByIndex(nextIdx);
			loopHorizontalScrollRect.horizontalNormalizedPosition = scroll_pos - 1f/clipart.Count;
		}
		else if (selectedItemIdx >= clipart.Count - offsetIdx && selectedItemIdx < clipart.Count)
		{
			int nextIdx = selectedItemIdx - 1;
			SelectByIndex(nextIdx);
		}
		else if (selectedItemIdx >= offsetIdx && selectedItemIdx <= clipart.Count - offsetIdx)
		{
			loopHorizontalScrollRect.horizontalNormalizedPosition = scroll_pos - 1f/clipart.Count;
		}
		
	}

	private int GetSelectedItemIndex()
	{
		// Returns 0 when nothing is selected, the same as the first item; if several children are
		// selected, the last one scanned wins.
		int itemIdx = 0;
		foreach (RectTransform rect in scrollContentRectTransform)
		{
			LogoPreviewItem item = rect.gameObject.GetComponent<LogoPreviewItem>();
			if (item.IsSelected())
			{
				itemIdx = item.GetIndex();
			}
		}

		return itemIdx;
	}

	public void SetPreviewImg(Sprite sprite)
	{
		SendChooseIconAnalytics();
		this.previewImage.sprite = sprite;
		RegistrationEvents.Instance.OnRegistrationControllsChange(true, true);
	}

	private void SendChooseIconAnalytics()
	{
		// The first call is skipped while the preview has no sprite yet, so the initial assignment
		// is not counted; after one send the event never fires again.
		if (_needToSendIconAnalytics && previewImage.sprite != null)
		{
			AppsFlyerController.Instance.TrackChooseIcon();
			_needToSendIconAnalytics = false;
		}
	}

	public void OnLogoItemChanged(int item)
	{
		currentPosistion = item;
		// InitScrollList leaves both lists empty, so this loop does nothing unless they are
		// filled; iconsList needs at least as many entries as logoPreviewList.
		for(int i = 0; i < logoPreviewList.Count; i++)
		{
			if(i == item)
			{
				logoPreviewList[i].SetItem(enableItemBg, iconsList[i]);
				logoPreviewList[i].SetUserData();
				this.previewImage.sprite = iconsList[i];
				SetIconsCountText(i, clipart.Count);
			}
			else
			{
				logoPreviewList[i].SetItem(disableItemBg, iconsList[i]);
			}
		}
	}

	public void SetIconsCountText(int item, int allItemsCount)
	{
		int currItem = item + 1;
		iconsCounterText.text = currItem + " " + I2.Loc.ScriptLocalization.logo_editor_of_font_count_text + " " + allItemsCount;
	}

	private void NormalizeBigHeightScreen()
	{
		// A width-to-height ratio below 1.35 uses 4, e.g. 1024x768 is about 1.33; a 1920x1080
		// screen is about 1.78 and keeps 5.
		if ((float)Screen.width / Screen.height < 1.35f)
		{
			offsetIdxNext = 4;
		}
	}
}
