// Stand-in for the native share plugins (NativeShare, NativeShareB): the device's share sheet is
// not here, so what would be shared is printed on standard output ("[share] ...", as the engine
// prints the addresses it would open) and kept in Shared, most recent last.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class NativeShare
{
    public static readonly List<string> Shared = new List<string>();

    public static void Share(string body, string filePath, string url, string subject, string mimeType, bool chooser, string chooserText)
        => Record(string.Join(" | ", new[] { subject, body, url, filePath, mimeType }.Where(s => !string.IsNullOrEmpty(s))));

    public static void ShareTextEx(string text, string subject) => Record(string.IsNullOrEmpty(subject) ? text : subject + " | " + text);

    internal static void Record(string what)
    {
        Shared.Add(what);
        Console.Out.WriteLine("[share] " + what);
    }
}

public static class NativeShareB
{
    public static void ShareTexture(Texture2D texture, string text)
        => NativeShare.Record("image " + (texture != null ? texture.width + "x" + texture.height : "none") + (string.IsNullOrEmpty(text) ? "" : " | " + text));
}
