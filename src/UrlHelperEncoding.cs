using System.Text;

/// <summary>
/// Percent-encoding as OAuth 1.0 wants it (RFC 3986): letters, digits and "-._~" stay, every
/// other UTF-8 byte becomes %XX with upper-case hex. Not to be confused with URLHelper, which
/// builds the game server's addresses.
/// </summary>
public static class UrlHelper
{
    const string UnreservedChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789-_.~";

    public static string Encode(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }
        StringBuilder result = new StringBuilder();
        foreach (byte b in Encoding.UTF8.GetBytes(value))
        {
            char c = (char)b;
            if (b < 128 && UnreservedChars.IndexOf(c) != -1)
            {
                result.Append(c);
            }
            else
            {
                result.Append('%').Append(b.ToString("X2"));
            }
        }
        return result.ToString();
    }
}
