/*
 * Fills a store header with the shop name, category name and domain, and downloads the logo and
 * category images from their URLs. SetHeaderUI stores the data. OnEnable starts the downloads, and
 * when either URL is still null it sets IsNeedToRefresh so that a later SetHeaderUI call starts
 * them itself. Clicking the store label logs an analytics action and opens the domain in a
 * browser.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StoreBuildingHeader : MonoBehaviour
{
	[SerializeField] private Text domainNameText;
	public RawImage logoImage;
    public RawImage categoryImage;
    public Text shopName;
	public Text categoryName;

    private string logoUrl;
    private string categoryUrl;
    private string domain;
    private bool IsNeedToRefresh;

	public void SetHeaderUI(string shopNameStr, string logoUrl, string categoryNameStr, string categoryUrl, string domain)
	{
        this.logoUrl = logoUrl;
        this.categoryUrl = categoryUrl;
        this.domain = domain;

        shopName.text = shopNameStr;
		categoryName.text = categoryNameStr;

		domainNameText.text = domain;

        // Once the flag is true it is never cleared here, so every later call restarts both
        // downloads. The else branch only runs while the flag is already false.
        if (IsNeedToRefresh == true)
        {
            OnEnable();
        }
        else
        {
            IsNeedToRefresh = false;
        }
	}

    void OnEnable()
    {
        // Runs each time the object is enabled, so once the URLs are known the images are fetched
        // again on every enable.
        if (logoUrl != null)
        {
            StartCoroutine(LoadLogoImageCoroutine(logoUrl));
        }
        else
        {
           IsNeedToRefresh = true;
        }

        if (categoryUrl != null)
        {
            StartCoroutine(LoadCategoryImageCoroutine(categoryUrl));
        }
        else
        {
            IsNeedToRefresh = true;
        }
    }

    IEnumerator LoadLogoImageCoroutine(string url)
    {
        var www = new WWW(url);
        yield return www;
        {
            // On a failed request the previous texture stays in place.
            if (www.error == null)
            {
                logoImage.texture = www.texture;
            }
        }
    }

    IEnumerator LoadCategoryImageCoroutine(string url)
    {
        var www = new WWW(url);
        yield return www;
        {
            if (www.error == null)
            {
                categoryImage.texture = www.texture;
            }
        }
    }

    public void OnStoreLabelClick()
    {
        // Analytic Track
        RestController.Instance.GameWorkdTrackAction(AnalyticActions.MyStore_Ent_App_similary.ToString(), "game_internal_visit");
        Application.OpenURL("http://" + domain);
    }
}
