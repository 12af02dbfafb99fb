/*
 * Lets the user step through the fonts available for the shop logo, one at a time or repeatedly
 * while a button is held. Init stores the shop and requests the embedded font list once. When the
 * list arrives, the shop's saved font is selected, and fonts loaded later are appended through a
 * second listener. Every selection goes through SetFontPreview, and the click handlers then report
 * the chosen font name to analytics.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


public class ChangeChooseFontWidget : MonoBehaviour {

    private List<Font> fontsList = null;
    public Text fontPreviewText;
    public Text fontCounterText;
    /// <summary>
    /// 1-based position of the shown font, so valid values run from 1 to fontsList.Count. It stays
    /// 0 until the list loads, which leaves previous clicks without effect until then.
    /// </summary>
    private int currentFontNumber;
    
    private InitialShop shopData;
    
    public void Init(InitialShop shop)
    {
        this.shopData = shop;
        LoadAssetBundleFonts();
    }

    public void OnPreviousFontClick()
    {
        // Stops at the first font, with no wrap-around to the end.
        if (currentFontNumber > 1)
        {
            currentFontNumber--;
            SetFontPreview(currentFontNumber);
            SendChooseFontAnalytics();
        }
    }

    public void OnNextFontClick()
    {
        // A click before the font list has loaded, while fontsList is still null, does nothing.
        if (fontsList != null && currentFontNumber < fontsList.Count)
        {
            currentFontNumber++;
            SetFontPreview(currentFontNumber);
            SendChooseFontAnalytics();
            
            // Only forward moves report the current position and the total to the loading
            // controller.
            LoadingAssetBundleController
                .Instance
                .OnEndFontsScrolled(currentFontNumber, fontsList.Count);
        }
    }

    void SendChooseFontAnalytics()
    {
        // Reads the name from the preview after SetFontPreview has set it, so this call must come
        // after that one.
        string selectedFontName = fontPreviewText.font.name;
        AppsFlyerController.Instance.TrackChooseFont(selectedFontName);
    }

    void SetFontPreview(int fontNumber)
    {
        // For font 3 of 12 this reads "3 <localized text> 12". The counter is written even when
        // fontNumber is out of range and no font changes.
        fontCounterText.text = fontNumber + " " + I2.Loc.ScriptLocalization.logo_editor_of_font_count_text + " " + fontsList.Count;

        // Converts the 1-based position into a list index.
        int targetFontId = fontNumber - 1;

        for (int i = 0; i < fontsList.Count; i++)
        {
            if (targetFontId == i)
            {
                fontPreviewText.font = fontsList[targetFontId];
                shopData.FontName = fontPreviewText.font.name;
                Debug.Log(shopData.FontName);

                //Обновляем текст лого имени магазина
                NameLogoEvents.Instance.OnFontChanged(fontsList[targetFontId]);
            }
        }
    }
    
    void LoadAssetBundleFonts()
    {
        if (null == fontsList)
        {
            System.Action<List<Font>> action = (lFontList) =>
            {
                if (null != lFontList)
                {
                    this.fontsList = lFontList;
                    this.currentFontNumber = 1;
                    for (int i = 0; i < fontsList.Count; i++)
                    {
                        // Matches the shop font against the font name SetFontPreview saves; if several
                        // match, the last one wins, and with no match the first font is kept.
                        if (fontsList[i].name == shopData.FontName)
                        {
                            currentFontNumber = i + 1;
                        }
                    }
                    SetFontPreview(this.currentFontNumber);
                    // Registered only after the first list has arrived, because the
                    // additional-font handler appends to fontsList and needs it to be non-null.
                    SetAdditionalLoadedFontListener();
                }
            };
            LoadingAssetBundleController.Instance.LoadEmbededFontList(action);
        }
    }

    void SetAdditionalLoadedFontListener()
    {
        System.Action<List<Font>> action = (lFontList) =>
        {
            if (null != lFontList)
            {
                // Appending keeps the current position valid, so only the total shown in the
                // counter grows.
                fontsList.AddRange(lFontList);
                SetFontPreview(this.currentFontNumber);
            }
        };
        LoadingAssetBundleController.Instance.SetFontActionListener(action);
    }

    public void OnLongButtonPrevClick()
    {
        StartCoroutine(StarPrevCoroutine());
    }

    public void OnLongButtonNextClick()
    {
        StartCoroutine(StarNextCoroutine());
    }

    public void OnLongPressCancel()
    {
        // Stops every coroutine on this component, which ends either held-button loop.
        StopAllCoroutines();
    }

    public IEnumerator StarPrevCoroutine()
    {
        while (true)
        {
            OnPreviousFontClick();
            // Repeats every 0.1 s, so holding for one second steps about ten fonts. The click
            // handler's range check stops the loop's effect at the first font.
            yield return new WaitForSeconds(0.1f);
        }
    }

    public IEnumerator StarNextCoroutine()
    {
        while (true)
        {
            OnNextFontClick();
            yield return new WaitForSeconds(0.1f);
        }
    }
}
