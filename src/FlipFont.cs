using System.Text;
using I2.Loc;

/// <summary>
/// Joins localized parts with values for display. The localized parts of a right-to-left language
/// come already flipped for Unity's left-to-right text, so in that case the parts are joined in
/// reverse order.
/// </summary>
public static class FlipFont
{
    /// <summary>
    /// true when the current language is written right to left.
    /// </summary>
    public static bool IsAdjustAllow()
    {
        return LocalizationManager.IsRight2Left;
    }

    public static string Reverse(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        char[] chars = text.ToCharArray();
        System.Array.Reverse(chars);
        return new string(chars);
    }

    /// <summary>
    /// "text email text" of the resend confirmation popup.
    /// </summary>
    public static string AdjustResendConfirmation(string start, string email, string end)
    {
        return Join(start, email, end);
    }

    /// <summary>
    /// "text n/max text" of the store's collections panel.
    /// </summary>
    public static string AdjustShopCategoryTxt(string start, string value, string end)
    {
        return Join(start, value, end);
    }

    /// <summary>
    /// "text minutes text" of the newsletter and SMS cooldown toast.
    /// </summary>
    public static string AdjustSMSEmailTxt(string start, string value, string end)
    {
        return Join(start, value, end);
    }

    /// <summary>
    /// "unlocks at level N".
    /// </summary>
    public static string AdjustLevelBuildingDescription(string description, string level)
    {
        return Join(description, level);
    }

    /// <summary>
    /// "margin from x% to y%".
    /// </summary>
    public static string AdjustMainQulifier(string description, string value)
    {
        return Join(description, value);
    }

    private static string Join(params string[] parts)
    {
        if (IsAdjustAllow())
        {
            System.Array.Reverse(parts);
        }
        StringBuilder result = new StringBuilder();
        foreach (string part in parts)
        {
            if (string.IsNullOrEmpty(part))
            {
                continue;
            }
            if (result.Length > 0)
            {
                result.Append(' ');
            }
            result.Append(part);
        }
        return result.ToString();
    }
}
