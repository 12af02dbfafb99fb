using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lets the player pick which of their Facebook pages the page park posts to. The pick (id and
/// page token) is saved, and the page's follower count is asked for, which puts the park up
/// (MapEvents.FollowerCountAction).
/// </summary>
public class FacebookChoosePagePopup : BasePopup
{
    public Dropdown pagesDropdown;

    public Button confirmButton;

    private List<FacebookPageListResponse.Datum> pages = new List<FacebookPageListResponse.Datum>();

    public override void OnStartPopup(Bundle bundle)
    {
        isInnerPopup = true;
        base.OnStartPopup(bundle);
        if (bundle != null && bundle.IsContainKey("facebook_pages_bundle_key"))
        {
            FacebookPageListResponse pageList = JsonConvert.DeserializeObject<FacebookPageListResponse>(bundle.GetValueStr("facebook_pages_bundle_key"));
            pages = pageList.data ?? new List<FacebookPageListResponse.Datum>();
        }

        List<string> options = new List<string>();
        foreach (FacebookPageListResponse.Datum page in pages)
        {
            options.Add(page.name);
        }
        pagesDropdown.ClearOptions();
        pagesDropdown.AddOptions(options);
        pagesDropdown.value = 0;
        confirmButton.interactable = pages.Count > 0;
    }

    public RectTransform GetConfirmButton()
    {
        return confirmButton.image.rectTransform;
    }

    public void OnChoosePageClick()
    {
        if (pages.Count == 0)
        {
            return;
        }
        FacebookPageListResponse.Datum page = pages[pagesDropdown.value];
        PlayerPrefsHelper.SaveFacebookPageId(page.id);
        PlayerPrefsHelper.SaveFacebookPageAccessToken(page.access_token);
        ScreenController.Instance.HideCurrentPopup(true);
        RestController.Instance.GetNofFriendsRequestById(SocialHelper.ConvertLocalType(SocialNetworkType.facebook_page_park), page.id);
    }

    public void OnCloseClick()
    {
        ScreenController.Instance.HideCurrentPopup(true);
    }
}
