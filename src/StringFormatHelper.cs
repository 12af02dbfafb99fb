/*
 * Extension helpers splice values into localized text, and a second class formats, validates and
 * trims plain strings. ReplaceTextInBrace swaps the first bracketed span for a value, or falls
 * back to a marker string when no brackets exist, while ReplaceInsertion replaces a separate
 * marker. Every method is static and keeps no state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

public static class StringExtensions
{
    public static bool CaseInsensitiveContains(this string text, string value,
    StringComparison stringComparison = StringComparison.CurrentCultureIgnoreCase)
    {
        // IndexOf returns 0 for an empty value, so an empty search string always counts as
        // contained.
        return text.IndexOf(value, stringComparison) >= 0;
    }

    /// <param name="baseString">String where to replace brace value</param>
    /// <param name="insertString">insertion string</param>
    public static string ReplaceTextInBrace(this string baseString, string insertString)
    {
        if (baseString.Contains("[") && baseString.Contains("]"))
        {
            int index = baseString.IndexOf('[');

            //should be greater that -1, as -1 represents n ot found
            int lastIndex = baseString.IndexOf(']');

            // The span runs from the first '[' through the first ']'. In "Install [app] now",
            // index 8 and lastIndex 12 give length 5, so inserting "vk" yields "Install vk now".
            int length = lastIndex - index + 1;

            var builder = new System.Text.StringBuilder(baseString);

            // remove text between {[}
            builder.Remove(index, length);
            builder.Insert(index, insertString);

            baseString = builder.ToString();
        }

        else
        {
            // if does not contain text in bracer, we should not remove text
            string additionBrace = "@@?鱀@@";
            // Replace swaps every occurrence of the marker, not just the first.
            if (baseString.Contains(additionBrace))
            {
                baseString = "?" + baseString.Replace(additionBrace, insertString);
            }

            return baseString;
        }

        return baseString;
    }

    /// <param name="baseString">String where to replace the insertion tag</param>
    /// <param name="replaceValue">insertion string</param>
    public static string ReplaceInsertion(this string baseString, string replaceValue)
    {
        string additionBrace = "@@!鱀@@";
        if (baseString.Contains(additionBrace))
        {
            baseString = baseString.Replace(additionBrace, replaceValue);
        }

        return baseString;
    }
}

public class StringFormatHelper
{
    public StringFormatHelper()
    {
        
    }

    public static string FormatDecimalCharsAfterPoint(string value)
    {
        float contentFloat = 0f;
        // The input is parsed with the invariant culture, so its decimal separator is '.'. "2.456"
        // then formats as "2.46".
        contentFloat = float.Parse(value, NumberFormatInfo.InvariantInfo);

        return string.Format("{0:0.00}", contentFloat);
    }

    public static string FormatDecimalCharsAfterPoint(float value)
    {
        return string.Format("{0:0.00}", value);
    }

    public static bool IsValidEmail(string emailaddress)
    {
        Regex _emailRegex;
        _emailRegex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,20})+)$");

        Match _emailMatch = _emailRegex.Match(emailaddress);

        if (_emailMatch.Success)
        {
            return true;
        }

        return false;
    }

    public static bool IsDigitsOnly(string str)
    {
        // An empty string passes, and only ASCII 0 to 9 count as digits.
        foreach (char c in str)
        {
            if (c < '0' || c > '9')
                return false;
        }

        return true;
    }

    public static string TruncateLongString(string str, int maxLength)
    {
        // Math.Min keeps Substring in range: ("hello", 3) gives "hel" and ("hi", 3) gives "hi".
        return str.Substring(0, Math.Min(str.Length, maxLength));
    }
}
