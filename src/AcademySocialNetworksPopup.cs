/*
 * Lays out the academy's social networks as a grid of tiles, three per row, from the response
 * passed in the bundle, and maps the network enum to a numeric id. OnStartPopup reads the list and
 * builds the grid; CreateList skips excluded ids, starts a new row every third shown item and
 * gives each tile a logo matched on id and type. One frame later UpdateLastItems fixes the widths
 * in a partial row. The tutorial starts once the open animation ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AcademySocialNetworksPopup : BasePopup
{
    List<SocilNetworkAcademyVideos> socialNetworks;
    [SerializeField] AcademySocialNetworkVideoItem itemPrefab;
    [SerializeField] RectTransform rowPrefab;
    [SerializeField] RectTransform contentRect;

    [SerializeField] List<SocialNetworkLogoSprite> socialNetworkSprites;

    List<RectTransform> rows = new List<RectTransform>();
    List<AcademySocialNetworkVideoItem> items = new List<AcademySocialNetworkVideoItem>();

    /// <summary>
    /// Network ids left out of the grid; GetSocialIdByNetwork maps youtube, yahoo and mailru to 11,
    /// 12 and 14.
    /// </summary>
    readonly List<int> excludedSocilNetworks = new List<int>() { 11, 12, 14 };

    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);
        var data = bundle.GetValueObject("academy_popup_social_video_data_bundle_key") as GetAcademySocialNetworkVideosResponse;
        socialNetworks = data.data.socialNetworks;

        CreateList();
    }

    public override void OnOpenAnimationEnd() {
        base.OnOpenAnimationEnd();
        // tutorial start
        TutorialController.Instance.ShowTutorialById("academy_");
    }

    void CreateList()
    {
        var itemsCount = 0;
        var rowCount = 0;

        RectTransform rt = null;

        for (int i = 0; i < socialNetworks.Count; i++)
        {
            if (excludedSocilNetworks.Contains(socialNetworks[i].socialNetworkId))
                continue;

            // Counts only shown items, so excluded networks leave no gaps: with five shown items,
            // rows start at items 0 and 3, giving two rows.
            if (itemsCount % 3 == 0)
            {
                rt = Instantiate(rowPrefab, contentRect);
                rows.Add(rt);
                rowCount++;
            }

            var item = Instantiate(itemPrefab, rt);
            items.Add(item);

            var socialId = socialNetworks[i].socialNetworkId;
            // A null type becomes an empty string so it can match a sprite entry with an empty
            // type; if no entry matches, the tile gets a null sprite.
            var type = socialNetworks[i].socialNetworkType == null ? string.Empty : socialNetworks[i].socialNetworkType;

            var logoSprite = socialNetworkSprites.Find(x => x.socialId == socialId && x.type == type);

            item.Init(socialNetworks[i], logoSprite == null ? null : logoSprite.sprite);
            itemsCount++;
        }

        StartCoroutine(UpdateLastItems(rowCount, itemsCount));
    }

    System.Collections.IEnumerator UpdateLastItems(int rowCount, int itemCount)
    {
        // Waits one frame so the layout group has sized the rows and items before their sizes are
        // read.
        yield return null;

        // Empty slots in the last row: 2 rows and 5 items give 6 - 5 = 1.
        var itemsRemain = rowCount * 3 - itemCount;

        // A single short row turns off width control and sizes each item to a third of the row
        // minus one spacing: row 900 and spacing 30 give (900 - 30) / 3 = 290.
        if (rowCount == 1 && itemCount < 3)
        {
            var row = rows[0].GetComponent<HorizontalLayoutGroup>();
            row.childForceExpandWidth = false;
            row.childControlWidth = false;

            var spacing = row.spacing;

            var rowWidth = rows[0].sizeDelta.x;
            var itemWidth = (rowWidth - spacing) / 3;

            for (int i = 0; i < itemCount; i++)
            {
                var itemRect = items[i].transform as RectTransform;
                itemRect.sizeDelta = new Vector2(itemWidth, itemRect.sizeDelta.y);
            }
        }
        else if (itemsRemain > 0 && rowCount > 1)
        {
            // With several rows, the first item's width, set by a full row, is copied to the tail
            // items so they match the full-row tiles.
            var itemWidth = (items[0].transform as RectTransform).sizeDelta.x;
            var row = rows[rows.Count - 1].GetComponent<HorizontalLayoutGroup>();
            row.childForceExpandWidth = false;
            row.childControlWidth = false;

            for (int i = items.Count - 1; i >= items.Count - 1 - itemsRemain; i--)
            {
                var itemRect = items[i].transform as RectTransform;
                itemRect.sizeDelta = new Vector2(itemWidth, itemRect.sizeDelta.y);
            }
        }
    }

    public void OnCloseButton()
    {
		ScreenController.Instance.HideCurrentPopup(true);
	}

    public void OnBackButton() 
    {
		ScreenController.Instance.HideCurrentPopup(true);
	}

    /// <summary>
    /// Returns the academy id for a network, with -1 for email, none and any enum value not listed.
    /// </summary>
    public static int GetSocialIdByNetwork(SocialNetworkType network)
    {
        switch (network)
        {
            case SocialNetworkType.email: { return -1; /* not supporeted */ }
            case SocialNetworkType.facebook: { return 1; }
            case SocialNetworkType.facebook_page_park: { return 15; }
            case SocialNetworkType.flickr: { return 9; }
            case SocialNetworkType.google: { return 2; }
            case SocialNetworkType.instagram: { return 5; }
            case SocialNetworkType.linkedin: { return 6; }
            case SocialNetworkType.mailru: { return 14; }
            case SocialNetworkType.odnoklasnuku: { return 10; }
            case SocialNetworkType.sms: { return 100; }
            case SocialNetworkType.swarm: { return 8; }
            case SocialNetworkType.tumblr: { return 7; }
            case SocialNetworkType.twitter: { return 3; }
            case SocialNetworkType.vk: { return 4; }
            case SocialNetworkType.yahoo: { return 12; }
            case SocialNetworkType.youtube: { return 11; }
            case SocialNetworkType.whatsapp: { return 16; }
            case SocialNetworkType.pinterest: { return 17; }
            case SocialNetworkType.snapchat: { return 18; }
            case SocialNetworkType.weibo: { return 19; }
            case SocialNetworkType.wechat: { return 20; }
            case SocialNetworkType.telegram: { return 21; }
            case SocialNetworkType.viber: { return 22; }
            case SocialNetworkType.none: { return -1; /* not supporeted */ }
        }

        return -1;
    }
}
