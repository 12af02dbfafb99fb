/*
 * Drives the logo text preview. It loads the shop's body color and stroke settings into sliders
 * and a toggle, applies them to previewText and its Outline component, and writes every change
 * back into the shared InitialShop as hex strings and text. Init must run before any setter,
 * because it fetches the Outline that the stroke methods use. Font changes arrive through
 * NameLogoEvents.logoFontChangedEvent. Each one picks a per-font divider for the stroke distance
 * and re-applies the last stroke size, so the visible outline rescales.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeFontController : MonoBehaviour
{
    /// <summary>
    /// Step passed to every HSVUtil conversion between a slider value and a color, so hex-to-value
    /// and value-to-color use the same scale.
    /// </summary>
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
    /// Divider for any font name not matched in SetOutlineSizeByFontName; it stays active until the
    /// first font event arrives.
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
    /// Last raw slider size, kept so a font change can recompute the Outline distance with the new
    /// divider.
    /// </summary>
    private float _outlineSize;

    [SerializeField] private Slider bodyColorSlider;
    [SerializeField] private Slider outlineColorSlider;
    [SerializeField] private Slider outlineSizeSlider;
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
    private InitialShop shopData;

    public void Init(InitialShop shop)
    {
        shopData = shop;
        _outline = previewText.GetComponent<Outline>();
        // Body color comes from the stored hex, and the slider and the preview get the same value
        // so they start in sync.
        float cV = HSVUtil.HexToValue(shopData.FontColorHex, PART_PROGRESS_VALUE);
        bodyColorSlider.value = cV;
        SetBodyTextColor(cV);
        // The stroke flag is stored as the string "1"; any other value, null included, counts as
        // off.
        bool b = shop.IsFontStrokeUsed == "1";
        strokeToggle.isOn = b;
        OnStrokeEnable(b);
        // With stroke off, the color is forced to 0 and still applied, so the stored stroke hex is
        // replaced by the color for progress 0.
        float oCV = b ? HSVUtil.HexToValue(shopData.FontStrokeColorHex, PART_PROGRESS_VALUE) : 0;
        outlineColorSlider.value = oCV;
        SetOutlineTextColor(oCV);
        // With stroke on, float.Parse throws if FontStrokeSize is not a number; with it off, size
        // 0 is applied and saved as "0".
        float oSV = b ? float.Parse(shop.FontStrokeSize) : 0;
        outlineSizeSlider.value = oSV;
        SetOutlineSize(oSV);
        previewText.text = shopData.Name;
    }

    private void Awake()
    {
        NameLogoEvents.logoFontChangedEvent += SetTextPreviewFont;
    }

    private void OnDestroy()
    {
        NameLogoEvents.logoFontChangedEvent -= SetTextPreviewFont;
    }

    public void SetBodyTextColor(float value)
    {
        Color rgbValue = HSVUtil.ConvertLogoProgressToColor(value, PART_PROGRESS_VALUE);
        colorPicker.CurrentColor = rgbValue;
        string rgbHex = HSVUtil.ToRGBHex(rgbValue);
        shopData.FontColorHex = rgbHex;
        previewText.color = rgbValue;
        bodyFontColorPointImg.color = rgbValue;
        bodyFontColorVizualImg.color = rgbValue;
    }

    public void SetOutlineTextColor(float value)
    {
        Color rgbValue = HSVUtil.ConvertLogoProgressToColor(value, PART_PROGRESS_VALUE);
        string rgbHex = HSVUtil.ToRGBHex(rgbValue);
        shopData.FontStrokeColorHex = rgbHex;
        _outline.effectColor = rgbValue;
        strokeFontColorPointImg.color = rgbValue;
        strokeFontColorVizualImg.color = rgbValue;
    }

    public void SetOutlineSize(float value)
    {
        _outlineSize = value;
        // Both axes get the value divided by the active divider: slider 4 gives 2.5 with the
        // default 1.6, or 1 for BungeeOutline's 4.
        _outline.effectDistance = new Vector2(value / _activeOutlineDivider, value / _activeOutlineDivider);
        strokeCountText.text = value + " Px";
        // The raw slider value is saved, not the divided distance, so the stored size does not
        // depend on the font.
        shopData.FontStrokeSize = value.ToString();
    }

    public void SetTextPreviewFont(Font font)
    {
        // The divider is chosen before the font is applied. It also re-runs SetOutlineSize, so
        // Init must have fetched _outline before the first font event.
        SetOutlineSizeByFontName(font);
        previewText.font = font;
        fontText.text = font.name;
    }

    private void SetOutlineSizeByFontName(Font font)
    {
        // Matches the exact Font.name; any other font falls back to the 1.6 divider.
        switch(font.name)
        {
            case _fontBungeeOutline:
                _activeOutlineDivider = _outlineBungeeOutline;
                break;
            case _fontAmaticSC:
                _activeOutlineDivider = _outlineAmaticSC;
                break;
            case _fontBubblerOne:
                _activeOutlineDivider = _outlineBubblerOne;
                break;
            case _fontAbrilFatface:
                _activeOutlineDivider = _outlineAbrilFatface;
                break;
            case _fontCrimsonText:
                _activeOutlineDivider = _outlineCrimsonText;
                break;
            case _fontAnton:
                _activeOutlineDivider = _outlineAnton;
                break;
            case _fontArchivoBlack:
                _activeOutlineDivider = _outlineArchivoBlack;
                break;
            case _fontCinzel:
                _activeOutlineDivider = _outlineCinzel;
                break;
            default:
                _activeOutlineDivider = _outlineWithNormalDivider;
                break;
        }
        // Reapplies the stored size so the visible Outline distance follows the new divider while
        // the saved size stays the same.
        SetOutlineSize(_outlineSize);
    }

    public void OnStrokeEnable(bool isStrokeOn)
    {
        if (isStrokeOn)
        {
            _outline.enabled = true;
            strokeControllerPanel.SetActive(true);
            shopData.IsFontStrokeUsed = "1";
        }
        else
        {
            _outline.enabled = false;
            strokeControllerPanel.SetActive(false);
            shopData.IsFontStrokeUsed = "0";
        }
    }

    /// <summary>
    /// Applies a picked color directly, skipping the slider conversion; unlike SetBodyTextColor it
    /// leaves bodyFontColorPointImg and the slider unchanged.
    /// </summary>
    public void OnTonePickerColorChanged(Color color)
    {
        colorPicker.CurrentColor = color;
        string rgbHex = HSVUtil.ToRGBHex(color);
        shopData.FontColorHex = rgbHex;
        previewText.color = color;
        bodyFontColorVizualImg.color = color;

    }
}
