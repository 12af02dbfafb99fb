using System;
using UnityEngine;

/// <summary>
/// Relay for what happens on the city map: drags, building and construction taps, domain tags,
/// inbox updates, social connections and shares. Subscribers add handlers with += and remove them
/// with -= when they go away.
/// </summary>
public class MapEvents : MonoBehaviour
{
    public Action<bool> dragIsOutOfSensetiveAction;
    public Action<SocialNetworkUserData> SocialPopupDataAction;
    public Action<BuildingType> OnConstructionItemClickAction;
    public Action<CheckDomainResponse.OptionalAvailableDomain> optionDomanTagClickAction;
    public Action<GetInboxPlayerMessagesResponse> GetInboxMessagesAction;

    //Social networks
    public Action<int> FollowerCountAction;
    public Action shareWebSiteAction;
    public Action<SocialNetworkType, string, string, string> shareSocialLinkAction;
    public Action<SocialNetworkType> socialLinkPostedAction;
    public Action<string> flickrVerifierUrlRedirectedAction;
    public Action<string> swarmCodeVerifierUrlRedirectedAction;

    private static MapEvents _instance;
    public static MapEvents Instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// true while a map drag has gone past the tap threshold, false when it is over.
    /// </summary>
    public void OnDragIsOutOfSensetive(bool isOutOfSensetive)
    {
        if (dragIsOutOfSensetiveAction != null)
            dragIsOutOfSensetiveAction(isOutOfSensetive);
    }

    public void OnSocialPopupShow(SocialNetworkUserData data)
    {
        if (SocialPopupDataAction != null)
            SocialPopupDataAction(data);
    }

    public void OnConstructionItemClick(BuildingType buildingType)
    {
        if (OnConstructionItemClickAction != null)
            OnConstructionItemClickAction(buildingType);
    }

    public void OnOptionDomainTagClick(CheckDomainResponse.OptionalAvailableDomain optionalAvailableDomain)
    {
        if (optionDomanTagClickAction != null)
            optionDomanTagClickAction(optionalAvailableDomain);
    }

    public void OnGetMessagesReceived(GetInboxPlayerMessagesResponse messages)
    {
        if (GetInboxMessagesAction != null)
            GetInboxMessagesAction(messages);
    }

    public void OnFollowerCount(int count)
    {
        if (FollowerCountAction != null)
            FollowerCountAction(count);
    }

    public void OnShareWebSite()
    {
        if (shareWebSiteAction != null)
            shareWebSiteAction();
    }

    public void OnShareSocialLink(SocialNetworkType networkType, string link, string imageLink, string title)
    {
        if (shareSocialLinkAction != null)
            shareSocialLinkAction(networkType, link, imageLink, title);
    }

    /// <summary>
    /// A post on the network went through.
    /// </summary>
    public void OnSocialLinkPosted(SocialNetworkType networkType)
    {
        if (socialLinkPostedAction != null)
            socialLinkPostedAction(networkType);
    }

    public void OnFlickrVerifierUrlRedirected(string redirectUrl)
    {
        if (flickrVerifierUrlRedirectedAction != null)
            flickrVerifierUrlRedirectedAction(redirectUrl);
    }

    public void OnSwarmCodeVerifierUrlRedirected(string redirectUrl)
    {
        if (swarmCodeVerifierUrlRedirectedAction != null)
            swarmCodeVerifierUrlRedirectedAction(redirectUrl);
    }
}
