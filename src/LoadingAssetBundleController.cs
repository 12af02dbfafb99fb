using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the asset bundles. The store fonts come as the embedded ones first; the fonts of the
/// font bundle are loaded once the player scrolls to the end of the list, and the listener then
/// gets them to append.
/// </summary>
public class LoadingAssetBundleController : MonoBehaviour
{
    public static LoadingAssetBundleController Instance { get; private set; }

    public List<Font> embededFonts;
    public List<Font> bundleFonts;

    List<Font> loadedFonts = new List<Font>();
    Action<List<Font>> fontActionListener;

    void Awake()
    {
        Instance = this;
    }

    public void InitAssetBundles(Action<bool> onLoaded)
    {
        StartCoroutine(LoadBundles(onLoaded));
    }

    IEnumerator LoadBundles(Action<bool> onLoaded)
    {
        yield return null;
        onLoaded(true);
    }

    public void OnEndFontsScrolled(int currentFontNumber, int fontsCount)
    {
        if (currentFontNumber >= fontsCount && loadedFonts.Count < bundleFonts.Count)
        {
            StartCoroutine(LoadFontBundle());
        }
    }

    IEnumerator LoadFontBundle()
    {
        yield return null;
        var newFonts = bundleFonts.GetRange(loadedFonts.Count, bundleFonts.Count - loadedFonts.Count);
        loadedFonts.AddRange(newFonts);
        if (fontActionListener != null)
        {
            fontActionListener(newFonts);
        }
    }

    public void LoadEmbededFontList(Action<List<Font>> onLoaded)
    {
        onLoaded(GetFonts());
    }

    public void SetFontActionListener(Action<List<Font>> action)
    {
        fontActionListener = action;
    }

    public void ClearList()
    {
        fontActionListener = null;
    }

    List<Font> GetFonts()
    {
        var fonts = new List<Font>(embededFonts);
        fonts.AddRange(loadedFonts);
        return fonts;
    }
}
