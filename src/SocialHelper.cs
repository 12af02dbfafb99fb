/*
 * Static helpers that translate social network identifiers between enums and integer codes, and
 * turn reference-book leveling options into a follower-based level. ConvertLocalType and
 * ConvertServerType are fixed switch tables. GetLevelRedirectBordersByType extracts the ordered
 * threshold list for one network id, and GetLevelByCount then finds the level for a follower count
 * in that list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SocialHelper
{
    /// <summary>
    /// Maps a SocialNetworkType to its integer code through a fixed table; for example, twitter
    /// gives 3 and none gives 200. Any enum value without a case returns 0.
    /// </summary>
    public static int ConvertLocalType(SocialNetworkType networkType)
    {
        int result = 0;
        switch (networkType)
        {
            case SocialNetworkType.facebook:
                result = 1;
                break;
            case SocialNetworkType.twitter:
                result = 3;
                break;
            case SocialNetworkType.instagram:
                result = 5;
                break;
            case SocialNetworkType.linkedin:
                result = 6;
                break;
            case SocialNetworkType.odnoklasnuku:
                result = 10;
                break;
            case SocialNetworkType.swarm:
                result = 8;
                break;
            case SocialNetworkType.flickr:
                result = 9;
                break;
            case SocialNetworkType.vk:
                result = 4;
                break;
            case SocialNetworkType.facebook_page_park:
                result = 15;
                break;
            case SocialNetworkType.pinterest:
                result = 17;
                break;
            case SocialNetworkType.snapchat:
                result = 18;
                break;
            case SocialNetworkType.tumblr:
                result = 7;
                break;
            case SocialNetworkType.whatsapp:
                result = 16;
                break;
            case SocialNetworkType.google:
                result = 2;
                break;
            case SocialNetworkType.weibo:
                result = 19;
                break;
            case SocialNetworkType.wechat:
                result = 20;
                break;
            case SocialNetworkType.telegram:
                result = 21;
                break;
            case SocialNetworkType.viber:
                result = 22;
                break;
            case SocialNetworkType.none:
                result = 200;
                break;
        }
        return result;
    }

    /// <summary>
    /// Casts the incoming integer to SocialTypeOauth without a range check and maps it to another
    /// integer code; for example, TWITTER gives 7. FACEBOOK and any value without a case both
    /// return 0, so the result alone cannot tell them apart.
    /// </summary>
    public static int ConvertServerType(int networkTypeCode)
    {
        var socialType = (SocialConnectionHandler.SocialTypeOauth)networkTypeCode;
        int result = 0;
        switch (socialType)
        {
            case SocialConnectionHandler.SocialTypeOauth.FACEBOOK:
                result = 0;
                break;
            case SocialConnectionHandler.SocialTypeOauth.TWITTER:
                result = 7;
                break;
            case SocialConnectionHandler.SocialTypeOauth.INSTAGRAM:
                result = 1;
                break;
            case SocialConnectionHandler.SocialTypeOauth.LINKEDIN:
                result = 4;
                break;
            case SocialConnectionHandler.SocialTypeOauth.OK:
                result = 2;
                break;
            case SocialConnectionHandler.SocialTypeOauth.SWARM:
                result = 5;
                break;
            case SocialConnectionHandler.SocialTypeOauth.FLICKR:
                result = 8;
                break;
            case SocialConnectionHandler.SocialTypeOauth.VKONTAKTE:
                result = 6;
                break;
            case SocialConnectionHandler.SocialTypeOauth.FACEBOOK_PAGE_PARK:
                result = 11;
                break;
            case SocialConnectionHandler.SocialTypeOauth.PINTEREST:
                result = 17;
                break;
            case SocialConnectionHandler.SocialTypeOauth.SNAPCHAT:
                result = 18;
                break;
            case SocialConnectionHandler.SocialTypeOauth.TUMBLR:
                result = 3;
                break;
            case SocialConnectionHandler.SocialTypeOauth.WHATSAPP:
                result = 16;
                break;
            case SocialConnectionHandler.SocialTypeOauth.GOOGLE:
                result = 10;
                break;
            case SocialConnectionHandler.SocialTypeOauth.WEIBO:
                result = 19;
                break;
            case SocialConnectionHandler.SocialTypeOauth.WECHAT:
                result = 20;
                break;
            case SocialConnectionHandler.SocialTypeOauth.TELEGRAM:
                result = 21;
                break;
            case SocialConnectionHandler.SocialTypeOauth.VIBER:
                result = 22;
                break;
            case SocialConnectionHandler.SocialTypeOauth.NONE:
                result = 23;
                break;
        }
        return result;
    }

    /// <summary>
    /// Collects the leveling options of every reference-book entry whose id equals serverNetworkId,
    /// with 107 looked up as 15. No match gives an empty list, and several matches have their
    /// options appended one after another.
    /// </summary>
    public static List<BaseRefBookResponse.SocialUpgradeLevel> GetLevelRedirectBordersByType(List<BaseRefBookResponse.SocialNetworks> socialNetworksRefbook, int serverNetworkId)
    {
        if (serverNetworkId == 107)
            serverNetworkId = 15;


        Dictionary<string, BaseRefBookResponse.SocialUpgradeLevel> leveling_options = null;
        List<BaseRefBookResponse.SocialUpgradeLevel> resultLevels = new List<BaseRefBookResponse.SocialUpgradeLevel>();

        foreach (var item in socialNetworksRefbook)
        {
            if (item.id == serverNetworkId)
            {
                // Every double quote is stripped before the string is parsed as a dictionary of
                // SocialUpgradeLevel values keyed by string. A matching entry must have a non-null
                // leveling_options, because Replace is called on it.
                string leveling_options_json = item.leveling_options;
                leveling_options_json = leveling_options_json.Replace("\"", string.Empty);

                leveling_options = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, BaseRefBookResponse.SocialUpgradeLevel>>(leveling_options_json);

                // Only the values are kept, in the dictionary's enumeration order, and their
                // positions become the levels counted by GetLevelByCount.
                foreach (var option in leveling_options)
                {
                    resultLevels.Add(option.Value);
                }
            }
        }


        return resultLevels;
    }

    /// <summary>
    /// Returns the 1-based position of the threshold band that contains followersCount, or 0 when
    /// the count is below the first threshold or the list is empty. Each band runs from its
    /// threshold up to, but not including, the next one, and the last band is open-ended.
    /// Thresholds are expected in ascending order; otherwise the last matching band wins. Example
    /// with thresholds 0, 100 and 1000: 150 followers fails band 1, matches band 2 and fails the
    /// last band, giving level 2, while 5000 followers gives 3.
    /// </summary>
    public static int GetLevelByCount(int followersCount, List<BaseRefBookResponse.SocialUpgradeLevel> optionList)
    {
        int level = 0;

        for (int i = 0; i < optionList.Count; i++)
        {
            if (i == (optionList.Count - 1))
            {
                if (followersCount >= optionList[i].threshold)
                {
                    level = i + 1;
                }
            }
            else if (followersCount >= optionList[i].threshold && followersCount < optionList[i + 1].threshold)
            {
                level = i + 1;
            }
        }

        return level;
    }
}
