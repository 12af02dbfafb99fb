using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Whether a network's own app is on the device. Only Android can be asked (by package name);
/// on any other platform the app counts as installed.
/// </summary>
public static class AppInstallHelper
{
    private static readonly Dictionary<SocialNetworkType, string> androidPackages = new Dictionary<SocialNetworkType, string>
    {
        { SocialNetworkType.facebook, "com.facebook.katana" },
        { SocialNetworkType.facebook_page_park, "com.facebook.katana" },
        { SocialNetworkType.instagram, "com.instagram.android" },
        { SocialNetworkType.twitter, "com.twitter.android" },
        { SocialNetworkType.linkedin, "com.linkedin.android" },
        { SocialNetworkType.vk, "com.vkontakte.android" },
        { SocialNetworkType.odnoklasnuku, "ru.ok.android" },
        { SocialNetworkType.swarm, "com.foursquare.robin" },
        { SocialNetworkType.flickr, "com.yahoo.mobile.client.android.flickr" },
        { SocialNetworkType.tumblr, "com.tumblr" },
        { SocialNetworkType.pinterest, "com.pinterest" },
        { SocialNetworkType.whatsapp, "com.whatsapp" },
        { SocialNetworkType.snapchat, "com.snapchat.android" },
        { SocialNetworkType.youtube, "com.google.android.youtube" },
        { SocialNetworkType.weibo, "com.sina.weibo" },
        { SocialNetworkType.wechat, "com.tencent.mm" },
        { SocialNetworkType.telegram, "org.telegram.messenger" },
        { SocialNetworkType.viber, "com.viber.voip" }
    };

    public static bool IsAppInstalled(SocialNetworkType networkType)
    {
#if !UNITY_EDITOR && UNITY_ANDROID
        string packageName;
        if (!androidPackages.TryGetValue(networkType, out packageName))
        {
            return false;
        }
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        using (AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager"))
        {
            try
            {
                packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", packageName).Dispose();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
#else
        return true;
#endif
    }
}
