/*
 * Lists the videos of one social network as a grid, three per row, sorted by order id, and unlocks
 * them in sequence. OnStartPopup reads the videos and logo from the bundle, sets the header from
 * the first video's network name and builds the grid. UpdateVideoStates then leaves every video up
 * to and including the first unwatched one open and locks the rest. When the server confirms a
 * watch through the shared event, the matching tile becomes watched, the lock chain is recomputed
 * and the balance is refreshed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AcademyVideosPopup : BasePopup
{
    [SerializeField] Image socialLogoImage;
    [SerializeField] Text socialNameText;
    [SerializeField] AcademyVideoItem itemPrefab;
    [SerializeField] RectTransform rowPrefab;
    [SerializeField] List<SocialNetworkLogoSprite> socialNetworkSprites;
    [SerializeField] RectTransform contentRect;

    List<RectTransform> rows = new List<RectTransform>();
    List<AcademyVideoItem> items = new List<AcademyVideoItem>();

    List<AcademyVideo> videoList;

    private void OnEnable()
    {
        RestEvents.Instance.watchVideoResponseAction += WatchVideoResponse;
    }

    private void OnDisable()
    {
        RestEvents.Instance.watchVideoResponseAction -= WatchVideoResponse;
    }

    private void WatchVideoResponse(BaseResponse response, int videoId)
    {
        // Replies for videos not in this popup find no item and are ignored.
        var item = items.Find(x => x.AcademyVideo.id == videoId);
        if(item != null)
        {
            item.SetWatchedState();
            UpdateVideoStates();
            EconomyController.Instance.RefreshUserBalanceFromServer(null);
        }
    }

    public override void OnStartPopup(Bundle bundle)
    {
        var data = bundle.GetValueObject("academy_popup_video_data_bundle_key") as GetAcademyVideosResponse;
        var sprite = (Sprite)bundle.GetValueObject("academy_popup_video_logo_sprite_bundle_key");
        videoList = data.data.videos;

        if (videoList != null && videoList.Count > 0)
        {
            var socialName = videoList[0].socialNetworkName;
            // The header is the upper-cased network name plus a localized title; with no videos it
            // keeps its prefab text and logo.
            socialNameText.text = socialName.ToUpper() + " " + I2.Loc.ScriptLocalization.title_academy_education_video_main;

            if (sprite != null)
            {
                socialLogoImage.sprite = sprite;
            }
        }

        CreateList();

        base.OnStartPopup(bundle);
    }

    void CreateList()
    {
        // Sorting before creating tiles makes the tile order, and therefore the unlock order,
        // follow orderId.
        videoList.Sort((s1, s2) => s1.orderId.CompareTo(s2.orderId));
        var itemsCount = 0;
        var rowCount = 0;

        RectTransform rt = null;

        for (int i = 0; i < videoList.Count; i++)
        {
            if (itemsCount % 3 == 0)
            {
                rt = Instantiate(rowPrefab, contentRect);
                rows.Add(rt);
                rowCount++;
            }

            var item = Instantiate(itemPrefab, rt);
            items.Add(item);
            item.Init(videoList[i]);
            itemsCount++;
        }

        UpdateVideoStates();

        StartCoroutine(UpdateLastItems(rowCount, itemsCount));
    }

    /// <summary>
    /// обновляю состояния валидных видосов, выстраиваю очередить опять же
    /// </summary>
    void UpdateVideoStates()
    {
        // Becomes true after the first unwatched item; that item stays open and every later one is
        // locked. Example: watched, watched, unwatched, unwatched gives open, open, open, locked.
        var nextVideoForWatch = false;
        for (int i = 0; i < items.Count; i++)
        {
            var item = items[i];
            if (nextVideoForWatch)
            {
                item.SetCloseState(true);
            }
            else
            {
                item.SetCloseState(false);
            }

            if (!item.IsWatched) { nextVideoForWatch = true;  /* one next video right for user */  }
        }
    }

    System.Collections.IEnumerator UpdateLastItems(int rowCount, int itemCount)
    {
        // One frame's wait lets the layout group size rows and items before their widths are read;
        // the sizing then follows the same rules as the social networks popup.
        yield return null;

        var itemsRemain = rowCount * 3 - itemCount;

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
        // Unlike the back button, closing also asks the server for the user balance.
        EconomyController.Instance.RefreshUserBalanceFromServer(null);
    }

    public void OnBackButton() 
    {
        SocialMediaBuldingPopup.GoToAcademy();
    }
}
