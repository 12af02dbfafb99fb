/*
 * Maps each dropdown button kind to its localization term. The terms double as identities:
 * TopPanel skips creating a button whose term already exists and writes terms into the header, and
 * TopPanelCategory compares its term with the header's to detect reselection. Every kind therefore
 * needs a distinct term, and a kind without a case gets an empty string.
 */
using UnityEngine;

public static class TopPanelTextHandler
{
    /// <summary>
    /// Flags are checked in the order map, JalviDor money, social, airport, and the first true one
    /// wins regardless of category. For example, (SHOP, isMapWidget: true) returns the world-map
    /// term. Only when all flags are false does the category choose the term, and the optional
    /// defaults let callers pass just a category.
    /// </summary>
    public static string GetTextForBuildingType(BuildingType category, bool isMapWidget = false, bool isSocialWidget = false, bool isJalviDorMoneyButton = false, bool isAirportButton = false, 
        SocialNetworkType type = SocialNetworkType.none)
    {
        string textToReturn = string.Empty;

        if (isMapWidget)
        {
            textToReturn = "title_main_menu_navigation_world_map";
        }
        else if (isJalviDorMoneyButton)
        {
            textToReturn = "title_main_menu_jalvidor_money";
        }
        else if (isSocialWidget)
        {
            textToReturn = GetTextForSocialType(type);
        }
        else if (isAirportButton)
        {
            textToReturn = "airport_delivery_building_name";
        }
        else
        {
            // A building type not listed below returns string.Empty.
            switch (category)
            {
                case BuildingType.ACADEMY:
                {
                    textToReturn = "title_main_menu_navigation_academy";
                    break;
                }
                case BuildingType.ANALYTICS_CENTER:
                {
                    textToReturn = "title_main_menu_navigation_analytic_center";
                    break;
                }
                case BuildingType.EMAIL:
                {
                    textToReturn = "title_main_menu_navigation_email";
                    break;
                }
                // FACEBOOK_PAGE_PARK as a building gets its own term, separate from the facebook
                // network term returned by GetTextForSocialType, so both buttons can coexist.
                case BuildingType.FACEBOOK_PAGE_PARK:
                {
                    textToReturn = "title_main_menu_navigation_facebook_park";
                    break;
                }
                case BuildingType.NEWSLETTER:
                {
                    textToReturn = "title_main_menu_navigation_newsletter";
                    break;
                }
                case BuildingType.SHOP:
                {
                    textToReturn = "title_main_menu_navigation_shop";
                    break;
                }
                case BuildingType.SMS:
                {
                    textToReturn = "title_main_menu_navigation_sms";
                    break;
                }
                case BuildingType.TEMPLATE_DESIGNS:
                {
                    textToReturn = "title_main_menu_navigation_design";
                    break;
                }
                case BuildingType.TROPHY_ROOM:
                {
                    textToReturn = "title_main_menu_navigation_trophy_room";
                    break;
                }
                case BuildingType.VIRTUAL_WALLET:
                {
                    textToReturn = "title_main_menu_navigation_bank";
                    break;
                }
                case BuildingType.YOUR_PROFILE:
                {
                    textToReturn = "title_main_menu_navigation_profile";
                    break;
                }
            }
        }

        return textToReturn;
    }

    /// <summary>
    /// Serves both the social buttons and SelectSocialCategory, so a button and the header match
    /// when both use the same network; instagram, for example, gives the instagram navigation term
    /// on both sides. SocialNetworkType.none and any unlisted network return string.Empty.
    /// </summary>
    public static string GetTextForSocialType(SocialNetworkType type)
    {
        string textToReturn = string.Empty;

        switch (type)
        {
            case SocialNetworkType.facebook:
            {
                textToReturn = "title_main_menu_navigation_facebook";
                break;
            }
            case SocialNetworkType.flickr:
            {
                textToReturn = "title_main_menu_navigation_flicker";
                break;
            }
            case SocialNetworkType.google:
            {
                textToReturn = "title_main_menu_navigation_google";
                break;
            }
            case SocialNetworkType.instagram:
            {
                textToReturn = "title_main_menu_navigation_instagram";
                break;
            }
            case SocialNetworkType.linkedin:
            {
                textToReturn = "title_main_menu_navigation_linkedin";
                break;
            }
            case SocialNetworkType.odnoklasnuku:
            {
                textToReturn = "title_main_menu_navigation_ok";
                break;
            }
            case SocialNetworkType.swarm:
            {
                textToReturn = "title_main_menu_navigation_swarm";
                break;
            }
            case SocialNetworkType.tumblr:
            {
                textToReturn = "title_main_menu_navigation_tumbler";
                break;
            }
            case SocialNetworkType.twitter:
            {
                textToReturn = "title_main_menu_navigation_twitter";
                break;
            }
            case SocialNetworkType.vk:
            {
                textToReturn = "title_main_menu_navigation_vk";
                break;
            }
            case SocialNetworkType.youtube:
            {
                textToReturn = "title_main_menu_navigation_youtube";
                break;
            }
            case SocialNetworkType.snapchat:
            {
                textToReturn = "title_main_menu_snapchat";
                break;
            }
            case SocialNetworkType.pinterest:
            {
                textToReturn = "title_main_menu_navigation_pinterest";
                break;
            }
            case SocialNetworkType.whatsapp:
            {
                textToReturn = "title_main_menu_whatsapp";
                break;
            }
            case SocialNetworkType.weibo:
            {
                textToReturn = "title_main_menu_weibo";
                break;
            }
            case SocialNetworkType.wechat:
            {
                textToReturn = "title_main_menu_wechat";
                break;
            }
            case SocialNetworkType.telegram:
            {
                textToReturn = "title_main_menu_telegram";
                break;
            }
            case SocialNetworkType.viber:
            {
                textToReturn = "title_main_menu_viber";
                break;
            }
        }

        return textToReturn;
    }
}
