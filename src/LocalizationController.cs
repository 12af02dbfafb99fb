using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Applies the player's language: the one saved in PlayerPrefs becomes I2's current language, and
/// texts of a right-to-left language are aligned to the right.
/// </summary>
public class LocalizationController : MonoBehaviour
{
    private static LocalizationController _instance;
    public static LocalizationController Instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Switches to the saved language when I2 has it; otherwise the current one stays.
    /// </summary>
    public void SetLocalization()
    {
        string language = PlayerPrefsHelper.GetLanguage();
        if (string.IsNullOrEmpty(language))
        {
            return;
        }
        if (LocalizationManager.HasLanguage(language, true, true, true))
        {
            LocalizationManager.CurrentLanguage = LocalizationManager.GetSupportedLanguage(language);
        }
    }

    /// <summary>
    /// The language name as the settings show it, e.g. "English" gives "ENGLISH".
    /// </summary>
    public string AdjustLangugeName(string languageName)
    {
        if (string.IsNullOrEmpty(languageName))
        {
            return string.Empty;
        }
        return languageName.Trim().ToUpper();
    }

    /// <summary>
    /// For a right-to-left language, a left-aligned text becomes right-aligned.
    /// </summary>
    public void AdjustRTL(Text text)
    {
        if (text == null || !LocalizationManager.IsRight2Left)
        {
            return;
        }
        switch (text.alignment)
        {
            case TextAnchor.UpperLeft:
                text.alignment = TextAnchor.UpperRight;
                break;
            case TextAnchor.MiddleLeft:
                text.alignment = TextAnchor.MiddleRight;
                break;
            case TextAnchor.LowerLeft:
                text.alignment = TextAnchor.LowerRight;
                break;
        }
    }
}
