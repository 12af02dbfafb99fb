/*
 * Drives the logo text styling: body color, outline (stroke) color, outline size and font. Each
 * setting is applied to the preview Text and its Outline component, and the matching value is
 * written into UserData's initialShopData. Font changes arrive through logoFontChangedEvent, which
 * is attached in Awake and removed in OnDestroy. Each font change picks a per-font divider and
 * reapplies the stored outline size through it. Start resets all colors to black, turns the stroke
 * off and sets size 1, so the shop data starts from those values.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class FontController : MonoBehaviour
{
	private const float PART_PROGRESS_VALUE = 0.047619f;
	private const string _fontBungeeOutline = "BungeeOutline-Regular";
	private const string _fontAmaticSC = "AmaticSC-Regular";
	private const string _fontBubblerOne = "BubblerOne-Regular";
	private const string _fontAbrilFatface = "AbrilFatface-Regular";
	private const string _fontCrimsonText = "CrimsonText-Regular";
	private const string _fontAnton = "Anton-Regular";
	private const string _fontArchivoBlack = "ArchivoBlack-Regular";
	private const string _fontCinzel = "Cinzel-Regular";
	/// <summary>
	/// The outline effect distance is the size divided by the active divider, so a larger divider
	/// draws a thinner outline for the same size.
	/// </summary>
	private const float _outlineWithNormalDivider = 1.6f;
	private const float _outlineBungeeOutline = 4f;
	private const float _outlineAmaticSC = 2.66f;
	private const float _outlineBubblerOne = 2f;
	private const float _outlineAbrilFatface = 2f;
	private const float _outlineCrimsonText = 2f;
	private const float _outlineAnton = 1f;
	private const float _outlineArchivoBlack = 1f;
	private const float _outlineCinzel = 4f;
	private float _activeOutlineDivider = _outlineWithNormalDivider;
	private Outline _outline;
	/// <summary>
	/// The last requested size is kept so that a font change can reapply it with the new divider.
	/// </summary>
	private float _outlineSize;
	
	public Text previewText;
	public Text fontText;
	public Text strokeCountText;

	public Image bodyFontColorPointImg;
	public Image strokeFontColorPointImg;
	public Image bodyFontColorVizualImg;
	public Image strokeFontColorVizualImg;

	public Toggle strokeToggle;

	public GameObject strokeControllerPanel;

    public ColorPicker colorPicker;
	
	void Awake ()
	{
		// Cached and subscribed in Awake so font changes sent before Start are not missed.
		CacheComponents();
		NameLogoEvents.logoFontChangedEvent += SetTextPreviewFont;
	}

	void Start ()
	{
        colorPicker.CurrentColor = Color.black;
        bodyFontColorPointImg.color = Color.black;
        strokeFontColorPointImg.color = Color.black;

        bodyFontColorVizualImg.color = Color.black;
        strokeFontColorVizualImg.color = Color.black;

        UserData.Instance.initialShopData.FontColorHex = ColorUtility.ToHtmlStringRGB(Color.black);
        UserData.Instance.initialShopData.FontStrokeColorHex = ColorUtility.ToHtmlStringRGB(Color.black);

        // Start then relies on _outline being set, because OnStrokeEnable and SetOutlineSize both
        // use it.
        CacheComponents();
		OnStrokeEnable(false);
		// With the default divider of 1.6, size 1 gives an effect distance of 0.625 on each axis
		// and the label "1 Px".
		SetOutlineSize(1);
	}

	void OnEnable()
	{	
		previewText.text = UserData.Instance.initialShopData.Name;
	}
	
	void OnDestroy()
	{
		NameLogoEvents.logoFontChangedEvent -= SetTextPreviewFont;
	}

	private void CacheComponents()
	{
		_outline = previewText.GetComponent<Outline>();
	}
	
	public void SetBodyTextColor(float value)
	{
		// The slider value is turned into a color by HSVUtil using the step constant.
		Color newColor = HSVUtil.ConvertLogoProgressToColor(value, PART_PROGRESS_VALUE);

        colorPicker.CurrentColor = newColor;

		string colorHex = HSVUtil.ToRGBHex(newColor);

		//Save to shopData
		UserData.Instance.initialShopData.FontColorHex = colorHex;

		previewText.color = newColor;
		bodyFontColorPointImg.color = newColor;
		bodyFontColorVizualImg.color = newColor;
		Debug.Log(colorHex);
	}

	public void SetOutlineTextColor(float value)
	{	
		Color newColor = HSVUtil.ConvertLogoProgressToColor(value, PART_PROGRESS_VALUE);

		string colorHex = HSVUtil.ToRGBHex(newColor);

		//Save to shopData
		UserData.Instance.initialShopData.FontStrokeColorHex = colorHex;

		// The outline color is visible only while the stroke is enabled, but it is stored either
		// way.
		_outline.effectColor = newColor;
		strokeFontColorPointImg.color = newColor;
		strokeFontColorVizualImg.color = newColor;
	}

	public void SetOutlineSize(float value)
	{
		_outlineSize = value;
		// Example: size 4 with the AmaticSC divider of 2.66 gives about 1.50 on both axes, and
		// with the Anton divider of 1 it gives 4.
		_outline.effectDistance = new Vector2(value/_activeOutlineDivider, value/_activeOutlineDivider);
		strokeCountText.text = value + " Px";

		//Save to shopData
		UserData.Instance.initialShopData.FontStrokeSize = value.ToString();
	}

	public void SetTextPreviewFont(Font font)
	{
		// The divider is chosen before the font is assigned; reapplying the size also rewrites the
		// stroke size in the shop data.
		SetOutlineSizeByFontName(font);
		previewText.font = font;
		fontText.text = font.name;
	}

	private void SetOutlineSizeByFontName(Font font)
	{
		// Matches on the exact font asset name, and any unknown name falls back to 1.6. Several
		// fonts share a divider, e.g. Cinzel uses the BungeeOutline value of 4.
		switch (font.name)
		{
			case _fontBungeeOutline:
			case _fontCinzel:
				_activeOutlineDivider = _outlineBungeeOutline;
				break;
			case _fontAmaticSC:
				_activeOutlineDivider = _outlineAmaticSC;
				break;
			case _fontBubblerOne:
			case _fontAbrilFatface:
			case _fontCrimsonText:
				_activeOutlineDivider = _outlineBubblerOne;
				break;
			case _fontAnton:
			case _fontArchivoBlack:
				_activeOutlineDivider = _outlineAnton;
				break;
			default:
				_activeOutlineDivider = _outlineWithNormalDivider;
				break;
		}

		SetOutlineSize(_outlineSize);
	}

	/// <summary>
	/// The stroke flag is stored as the string "1" or "0"; turning the stroke off keeps the stored
	/// stroke color and size.
	/// </summary>
	public void OnStrokeEnable(bool isStrokeOn)
	{
		if(isStrokeOn)
		{
			_outline.enabled = true;
			strokeControllerPanel.SetActive(true);
			UserData.Instance.initialShopData.IsFontStrokeUsed = "1";
		}
		else
		{
			_outline.enabled = false;
			strokeControllerPanel.SetActive(false);
			UserData.Instance.initialShopData.IsFontStrokeUsed = "0";
		}
	}

	//from ColorPicker
	public void OnTonePickerColorChanged(Color color)
	{
        // This path updates the body color and its visual image but leaves bodyFontColorPointImg
        // unchanged.
        colorPicker.CurrentColor = color;

        string colorHex = HSVUtil.ToRGBHex(color);

        //Save to shopData
        UserData.Instance.initialShopData.FontColorHex = colorHex;

        previewText.color = color;
		bodyFontColorVizualImg.color = color;
	}
}
