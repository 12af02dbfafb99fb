using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class ShareHelper : MonoBehaviour
{

    Texture2D loadedTexture;
    #region Events

    private void OnEnable()
    {
        MapEvents.Instance.shareSocialLinkAction += ShareSocialLink;
        MapEvents.Instance.socialLinkPostedAction += OnSocialLinkPosted;
    }

    private void OnDisable()
    {
        MapEvents.Instance.shareSocialLinkAction -= ShareSocialLink;
        MapEvents.Instance.socialLinkPostedAction -= OnSocialLinkPosted;
    }

    // A post went through: the network's cooldown starts.
    void OnSocialLinkPosted(SocialNetworkType networkType)
    {
        ScreenController.Instance.HideLoader();
        PlayerPrefsHelper.SaveCooldawnPostTime(networkType, DateFormatHelper.GetCurrentTimeInSeconds());
    }

    #endregion

    // Called when the user clicks on a social media partner
    public void ShareSocialLink(SocialNetworkType networkType, string link, string imageLink, string title)
    {
        ScreenController.Instance.HideLoader();
        Debug.Log("link: " + link);
        Debug.Log("imageLink: " + imageLink);
        Debug.Log("networkType: " + networkType);

        int seconds = 0;
        if (!IsCoolDawnAvailable(networkType, ref seconds))
        {
            string startUp = I2.Loc.ScriptLocalization.Get("popup_cooldown_sm_1_part");
            string endUp = I2.Loc.ScriptLocalization.Get("popup_cooldown_sm_2_part");
            string info = string.Format("{0} {1} {2}", startUp, seconds, endUp);
            ScreenController.Instance.toast.ShowToast(info, SFErrorType.warning, 2f);
            return;
        }

        if (networkType == SocialNetworkType.facebook)
        {
            ScreenController.Instance.ShowLoader();
            SocialController.Instance.facebookCotroller.FacebookShare(link);
        }
        else if (networkType == SocialNetworkType.twitter)
        {
            ScreenController.Instance.ShowLoader();
            SocialController.Instance.twitterController.TwitterShare(link, PlayerPrefsHelper.GetTwitterOauthToken(), PlayerPrefsHelper.GetTwitterOauthSecretToken());
        }
        else if (networkType == SocialNetworkType.vk)
        {
            ScreenController.Instance.ShowLoader();
            SocialController.Instance.OnVkShare(link);
        }
        else if (networkType == SocialNetworkType.linkedin)
        {
            ScreenController.Instance.ShowLoader();
            SocialController.Instance.OnLinkedInShare(link);
        }
        else if (networkType == SocialNetworkType.swarm)
        {
            if (IsSocialNetworkAppInstalled(networkType))
            {
                ShareSocialImage(link, imageLink, title);
            }
        }
        else if (networkType == SocialNetworkType.instagram)
        {
            if (IsSocialNetworkAppInstalled(networkType))
            {
                ShareSocialImage(link, imageLink, title);
            }
        }
        else if (networkType == SocialNetworkType.flickr)
        {
            if (IsSocialNetworkAppInstalled(networkType))
            {
                ShareSocialImage(link, imageLink, title);
            }
        }
        else if (networkType == SocialNetworkType.pinterest)
        {
            if (IsSocialNetworkAppInstalled(networkType))
            {
                NativeShare.ShareTextEx(link, title);
            }
        }
        else if (networkType == SocialNetworkType.tumblr)
        {
            if (IsSocialNetworkAppInstalled(networkType))
            {
                ShareSocialImage(link, imageLink, title);
            }
        }
        else if (networkType == SocialNetworkType.google)
        {
            if (IsSocialNetworkAppInstalled(networkType))
            {
                ShareSocialImage(link, imageLink, title);
            }
        }
        else if (networkType == SocialNetworkType.whatsapp)
        {
            if (IsSocialNetworkAppInstalled(networkType))
            {
                ShareSocialImage(link, imageLink, title);
            }
        }
        else if (networkType == SocialNetworkType.snapchat)
        {
            if (IsSocialNetworkAppInstalled(networkType))
            {
                ShareSocialImage(link, imageLink, title);
            }
        }
        else if (networkType == SocialNetworkType.weibo)
        {
            if (IsSocialNetworkAppInstalled(networkType))
            {
                NativeShare.Share(link, null, null, "", "text/html", true, "Select sharing app");
            }
        }
        else if (networkType == SocialNetworkType.wechat)
        {
            if (IsSocialNetworkAppInstalled(networkType))
            {
                NativeShare.ShareTextEx(link, title);
            }
        }
        else if (networkType == SocialNetworkType.telegram)
        {
            if (IsSocialNetworkAppInstalled(networkType))
            {
                ShareSocialImage(link, imageLink, title);
            }
        }
        else if (networkType == SocialNetworkType.viber)
        {
            if (IsSocialNetworkAppInstalled(networkType))
            {
                NativeShare.ShareTextEx(link, title);
            }
        }
        else if (networkType == SocialNetworkType.facebook_page_park)
        {
            ScreenController.Instance.ShowLoader();

            SocialController.Instance.facebookCotroller.FacebookPageParkShare(link);
        }
        else if (networkType == SocialNetworkType.odnoklasnuku)
        {
            if (link.Contains("&"))
            {
                string[] linkArray = link.Split('&');
                link = linkArray[0];
                Debug.Log("cut link: " + link);
            }

            const string app_id = "YOUR_OK_APP_ID";
            string attachment = "{\n\"media\": [\n{\n\"type\": \"link\",\n\"url\": \"" + link + "\"\n}\n]\n}";

            string session_key = PlayerPrefsHelper.GetOKSession();

            string md5hash = MD5Hash("st.attachment=" + attachment + session_key);

            string accessToken = PlayerPrefsHelper.GetOKAccessToken();

            attachment = Uri.EscapeUriString(attachment);
            // Below calling the original official OK API share method.
            string url = "https://connect.ok.ru/dk?st.cmd=WidgetMediatopicPost&st.app=" + app_id +
                "&st.attachment=" + attachment +
                "&st.signature=" + md5hash +
                "&st.popup=on&st.access_token=" + accessToken;

            Bundle bundle = new Bundle();
            bundle.AddKey("web_url_bundle_key", url);
            bundle.AddKey("web_social_medial_type_bundle_key", networkType);

            ScreenController.Instance.ShowPopupOnMapOver("WebViewPopup", bundle);
        }
    }

    private void ShareSocialImage(string link, string imageLink, string title)
    {
        if (imageLink != null)
        {
            string imageName = "screenshot1.png";

            ScreenController.Instance.ShowLoader();
            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.popup_is_shown_after_user_choose_product_to_share, SFErrorType.info, 2f);


            if (!string.IsNullOrEmpty(title))
            {
                link = title + " " + link;
            }

            UniPasteBoard.SetClipBoardString(link);

            downloadImage(imageLink, Application.persistentDataPath + "/" + imageName);
        }
        else
        {

            ScreenController.Instance.toast.ShowToast("Cannot share at this moment", SFErrorType.warning, 2f);
        }
    }

    private void ShareSocialImageTexture(string link, string imageLink, string title)
    {
        if (imageLink != null)
        {
            string imageName = "screenshot1.png";

            ScreenController.Instance.ShowLoader();
            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.popup_is_shown_after_user_choose_product_to_share, SFErrorType.info, 2f);

            if (!string.IsNullOrEmpty(title))
            {
                link = title + " " + link;
            }

            UniPasteBoard.SetClipBoardString(link);

            WWW request = new WWW(imageLink);
            StartCoroutine(shareTexImage(request, Application.persistentDataPath + "/" + imageName));
        }
        else
        {
            ScreenController.Instance.toast.ShowToast("Cannot share at this moment", SFErrorType.warning, 2f);
        }
    }


    IEnumerator shareTexImage(WWW www, string savePath)
    {
        // Wait for download to complete
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            ScreenController.Instance.HideLoader();
            NativeShareB.ShareTexture(www.texture, string.Empty);
        }
        else
        {
            ScreenController.Instance.HideLoader();
            Debug.Log("Error: " + www.error);
        }
    }


    public void downloadImage(string url, string pathToSaveImage)
    {
        WWW www = new WWW(url);
        StartCoroutine(_downloadImage(www, pathToSaveImage));
    }

    IEnumerator _downloadImage(WWW www, string savePath)
    {
        // Wait for download to complete
        yield return www;

        // assign texture
        if (string.IsNullOrEmpty(www.error))
        {
            loadedTexture = www.texture;

            saveImage(savePath, www.bytes);
        }
        else
        {
            ScreenController.Instance.HideLoader();
            Debug.Log("Error: " + www.error);
        }
    }

    private void saveImage(string path, byte[] imageBytes)
    {
        //Create Directory if it does not exist
        if (!Directory.Exists(Path.GetDirectoryName(path)))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
        }

        try
        {
            File.WriteAllBytes(path, imageBytes);

            ScreenController.Instance.HideLoader();
            Debug.Log("ShareAndroid: " + path);
            NativeShareB.ShareTexture(loadedTexture, string.Empty);
        }
        catch (Exception)
        {
            ScreenController.Instance.HideLoader();
        }
    }

    // check for cooldawn
    public static bool IsCoolDawnAvailable(SocialNetworkType networkType, ref int secondsToShare)
    {
        if (networkType == SocialNetworkType.facebook)
        {
            if (PlayerPrefsHelper.GetCooldawnPostTime() != null && PlayerPrefsHelper.GetCooldawnPostTime().cooldown_facebook > 0 && (DateFormatHelper.GetCurrentTimeInSeconds() - PlayerPrefsHelper.GetCooldawnPostTime().cooldown_facebook) < PlayerPrefsHelper.GetCooldawnSettings().data.settings.cooldown_facebook)
            {
                // cannot post to fb
                secondsToShare = PlayerPrefsHelper.GetCooldawnSettings().data.settings.cooldown_facebook - (DateFormatHelper.GetCurrentTimeInSeconds() - PlayerPrefsHelper.GetCooldawnPostTime().cooldown_facebook);
                return false;
            }
        }
        else if (networkType == SocialNetworkType.facebook_page_park)
        {
            if (PlayerPrefsHelper.GetCooldawnPostTime() != null && PlayerPrefsHelper.GetCooldawnPostTime().cooldown_facebook_park > 0 && (DateFormatHelper.GetCurrentTimeInSeconds() - PlayerPrefsHelper.GetCooldawnPostTime().cooldown_facebook_park) < PlayerPrefsHelper.GetCooldawnSettings().data.settings.cooldown_facebook)
            {
                // cannot post to fb
                secondsToShare = PlayerPrefsHelper.GetCooldawnSettings().data.settings.cooldown_facebook - (DateFormatHelper.GetCurrentTimeInSeconds() - PlayerPrefsHelper.GetCooldawnPostTime().cooldown_facebook_park);
                return false;
            }
        }
        else if (networkType == SocialNetworkType.twitter)
        {
            if (PlayerPrefsHelper.GetCooldawnPostTime() != null && PlayerPrefsHelper.GetCooldawnPostTime().cooldown_twitter > 0 && (DateFormatHelper.GetCurrentTimeInSeconds() - PlayerPrefsHelper.GetCooldawnPostTime().cooldown_twitter) < PlayerPrefsHelper.GetCooldawnSettings().data.settings.cooldown_twitter)
            {
                // cannot post to tv
                secondsToShare = PlayerPrefsHelper.GetCooldawnSettings().data.settings.cooldown_twitter - (DateFormatHelper.GetCurrentTimeInSeconds() - PlayerPrefsHelper.GetCooldawnPostTime().cooldown_twitter);
                return false;
            }
        }
        else if (networkType == SocialNetworkType.linkedin)
        {
            if (PlayerPrefsHelper.GetCooldawnPostTime() != null && PlayerPrefsHelper.GetCooldawnPostTime().cooldown_linkedin > 0 && (DateFormatHelper.GetCurrentTimeInSeconds() - PlayerPrefsHelper.GetCooldawnPostTime().cooldown_linkedin) < PlayerPrefsHelper.GetCooldawnSettings().data.settings.cooldown_linkedin)
            {
                // cannot post to linkedin
                secondsToShare = PlayerPrefsHelper.GetCooldawnSettings().data.settings.cooldown_linkedin - (DateFormatHelper.GetCurrentTimeInSeconds() - PlayerPrefsHelper.GetCooldawnPostTime().cooldown_linkedin);
                return false;
            }
        }
        else if (networkType == SocialNetworkType.vk)
        {
            if (PlayerPrefsHelper.GetCooldawnPostTime() != null && PlayerPrefsHelper.GetCooldawnPostTime().cooldown_vk > 0 && (DateFormatHelper.GetCurrentTimeInSeconds() - PlayerPrefsHelper.GetCooldawnPostTime().cooldown_vk) < PlayerPrefsHelper.GetCooldawnSettings().data.settings.cooldown_vk)
            {
                // cannot post to vk
                secondsToShare = PlayerPrefsHelper.GetCooldawnSettings().data.settings.cooldown_vk - (DateFormatHelper.GetCurrentTimeInSeconds() - PlayerPrefsHelper.GetCooldawnPostTime().cooldown_vk);
                return false;
            }
        }
        else if (networkType == SocialNetworkType.odnoklasnuku)
        {
            if (PlayerPrefsHelper.GetCooldawnPostTime() != null && PlayerPrefsHelper.GetCooldawnPostTime().cooldown_ok > 0 && (DateFormatHelper.GetCurrentTimeInSeconds() - PlayerPrefsHelper.GetCooldawnPostTime().cooldown_ok) < PlayerPrefsHelper.GetCooldawnSettings().data.settings.cooldown_ok)
            {
                // cannot post to ok.ru
                secondsToShare = PlayerPrefsHelper.GetCooldawnSettings().data.settings.cooldown_ok - (DateFormatHelper.GetCurrentTimeInSeconds() - PlayerPrefsHelper.GetCooldawnPostTime().cooldown_ok);
                return false;
            }
        }
        else if (networkType == SocialNetworkType.sms)
        {
            if (PlayerPrefsHelper.GetCooldawnPostTime() != null && PlayerPrefsHelper.GetCooldawnPostTime().cooldown_sms > 0 && (DateFormatHelper.GetCurrentTimeInSeconds() - PlayerPrefsHelper.GetCooldawnPostTime().cooldown_sms) < PlayerPrefsHelper.GetCooldawnSettings().data.settings.cooldown_sms)
            {
                // cannot send sms
                secondsToShare = PlayerPrefsHelper.GetCooldawnSettings().data.settings.cooldown_sms - (DateFormatHelper.GetCurrentTimeInSeconds() - PlayerPrefsHelper.GetCooldawnPostTime().cooldown_sms);
                return false;
            }
        }
        else if (networkType == SocialNetworkType.email)
        {
            if (PlayerPrefsHelper.GetCooldawnPostTime() != null && PlayerPrefsHelper.GetCooldawnPostTime().cooldown_email > 0 && (DateFormatHelper.GetCurrentTimeInSeconds() - PlayerPrefsHelper.GetCooldawnPostTime().cooldown_email) < PlayerPrefsHelper.GetCooldawnSettings().data.settings.cooldown_email)
            {
                // cannot send email
                secondsToShare = PlayerPrefsHelper.GetCooldawnSettings().data.settings.cooldown_email - (DateFormatHelper.GetCurrentTimeInSeconds() - PlayerPrefsHelper.GetCooldawnPostTime().cooldown_email);
                return false;
            }
        }

        return true;
    }

    public static string MD5Hash(string input)
    {
        StringBuilder hash = new StringBuilder();
        MD5CryptoServiceProvider md5provider = new MD5CryptoServiceProvider();
        byte[] bytes = md5provider.ComputeHash(new UTF8Encoding().GetBytes(input));

        for (int i = 0; i < bytes.Length; i++)
        {
            hash.Append(bytes[i].ToString("x2"));
        }
        return hash.ToString();
    }

    /// <summary>
    /// For android only, methot checks if app is installed;
    /// </summary>
    public bool IsSocialNetworkAppInstalled(SocialNetworkType networkType)
    {
#if !UNITY_EDITOR && UNITY_ANDROID
        if (AppInstallHelper.IsAppInstalled(networkType))
        {
            return true;
        }
#else
        return true;
#endif

        string message = I2.Loc.ScriptLocalization.social_building_popup_install_app_share;
        message = StringExtensions.ReplaceTextInBrace(message, networkType.ToString());
        ScreenController.Instance.toast.ShowToast(message, SFErrorType.warning, 2f);
        return false;
    }
}
