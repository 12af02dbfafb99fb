/*
 * Loads a font list once through the asset-bundle controller and lets the user step through it
 * with previous and next buttons. currentFontNumber is 1-based and kept between 1 and the list
 * count. Each step calls SetFontPreview, which applies the font to the preview text, records its
 * name in the shop data and raises the font-changed event. Analytics is then sent with the new
 * font's name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ChooseFontWidget : MonoBehaviour
{
	List<Font> fontsList;
	
	public Text fontPreviewText;
	public Text fontCounterText;
	
	private int currentFontNumber;

	void Start ()
	{
		// Fonts are requested only while no list is held; a null list from the callback leaves
		// fontsList null, so the next button does nothing.
		if(fontsList == null)
		{
			System.Action<List<Font>> loadFontCallback = (lFontList) => 
			{
				if(lFontList != null)
				{
					fontsList = lFontList;
					currentFontNumber = 1;
					SetFontPreview(currentFontNumber);
				}
			};

			LoadingAssetBundleController.Instance.LoadEmbededFontList(loadFontCallback);
		} 
	}

	public void OnEnalbe()
	{
	}

	public void OnPreviousFontClick()
	{
		// Stops at 1, so pressing previous on the first font neither changes the preview nor sends
		// analytics.
		if(currentFontNumber > 1)
		{
			currentFontNumber--;
			SetFontPreview(currentFontNumber);
			SendChooseFontAnalytics();
		}
	}

	public void OnNextFontClick()
	{
		if(fontsList != null && currentFontNumber < fontsList.Count)
		{
			currentFontNumber++;
			SetFontPreview(currentFontNumber);
			SendChooseFontAnalytics();
		}
	}

	private void SendChooseFontAnalytics()
	{
		string fontName =  fontPreviewText.font.name;
		AppsFlyerController.Instance.TrackChooseFont(fontName);
	}

	private void SetFontPreview(int fontNumber)
	{
		fontCounterText.text = fontNumber + " " + I2.Loc.ScriptLocalization.logo_editor_of_font_count_text + " " + fontsList.Count;
		// Converts the 1-based counter to a list index, e.g. font number 3 becomes index 2; a
		// number outside the list updates only the counter text.
		int fontIndex = fontNumber - 1; 
		for(int i = 0; i < fontsList.Count; i++)
		{
			if(fontIndex == i)
			{
				fontPreviewText.font = fontsList[fontIndex];
				//shopData for registration
				UserData.Instance.initialShopData.FontName = fontPreviewText.font.name;
				Debug.Log(fontPreviewText.font.name);
				NameLogoEvents.Instance.OnFontChanged(fontsList[fontIndex]);
			}
		}
	}
}
