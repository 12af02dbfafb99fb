// Stand-in for the HSV color picker asset (HSVPicker): ColorPicker holds the current color and
// raises onValueChanged when it changes; HSVUtil converts colors. ConvertLogoProgressToColor and
// HexToValue were the game's additions to HSVUtil and are not here: the stand-in's palette maps a
// slider position, in steps of `part`, to black (first step), white (last step) and, between them,
// fully saturated hues around the color wheel; HexToValue gives the step of the nearest palette color.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class ColorChangedEvent : UnityEvent<Color> { }

public class ColorPicker : MonoBehaviour
{
    Color color = Color.white;
    public ColorChangedEvent onValueChanged = new ColorChangedEvent();

    public Color CurrentColor
    {
        get => color;
        set
        {
            if (color == value) return;
            color = value;
            onValueChanged.Invoke(value);
        }
    }
}

public static class HSVUtil
{
    /// <summary>"#RRGGBB".</summary>
    public static string ToRGBHex(Color color)
    {
        Color32 c = color;
        return "#" + c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");
    }

    public static Color ConvertLogoProgressToColor(float value, float part)
    {
        int steps = Steps(part), step = Mathf.Clamp((int)Math.Round(value / part), 0, steps);
        if (step == 0) return Color.black;
        if (step == steps) return Color.white;
        return Color.HSVToRGB((step - 1f) / (steps - 1), 1, 1);
    }

    public static float HexToValue(string hex, float part)
    {
        if (!TryParse(hex, out var target)) return 0;
        int steps = Steps(part), best = 0;
        float bestDistance = float.MaxValue;
        for (int step = 0; step <= steps; step++)
        {
            var c = ConvertLogoProgressToColor(step * part, part);
            var d = (c.r - target.r) * (c.r - target.r) + (c.g - target.g) * (c.g - target.g) + (c.b - target.b) * (c.b - target.b);
            if (d < bestDistance) { bestDistance = d; best = step; }
        }
        return best * part;
    }

    static int Steps(float part) => Math.Max(2, (int)Math.Round(1 / part));

    static bool TryParse(string hex, out Color color)
    {
        color = Color.black;
        hex = (hex ?? "").TrimStart('#');
        if (hex.Length < 6 || !int.TryParse(hex.Substring(0, 6), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var rgb)) return false;
        color = new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
        return true;
    }
}
