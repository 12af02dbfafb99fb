/*
 * Displays one academy video as a tile in one of three states: closed (locked, reward shown), play
 * (reward shown) or watched (reward marked claimed, replay icon). Init sets the watched flag from
 * the data and picks a state, then downloads the preview image through UniRx. OnDestroy disposes
 * the download and destroys the sprite and texture it made. A tap on an unlocked tile tells the
 * server the video was watched and opens the video's url in a web view popup with sound off.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class AcademyVideoItem : MonoBehaviour
{
    [SerializeField] Image stateImage;
    [SerializeField] Image previewImage;
    [SerializeField] Text videoTitleText;
    [SerializeField] Text rewardTitleText;
    [SerializeField] Text rewardCountText;
    [SerializeField] Text rewardClaimedText;
    [SerializeField] GameObject rewardObject;

    [SerializeField] Sprite closeStateSprite;
    [SerializeField] Sprite playStateSprite;
    [SerializeField] Sprite againStateSprite;

    public AcademyVideo AcademyVideo { get; private set; }
    public bool IsClosed { get; private set; }
    public bool IsWatched { get; private set; }

    IDisposable disposable;
    Texture2D previewTexture;

    public void Init(AcademyVideo data)
    {
        AcademyVideo = data;
        IsWatched = AcademyVideo.isWatched;
        videoTitleText.text = AcademyVideo.title;

        // IsClosed is still false on a fresh item, so this branch only runs if SetCloseState(true)
        // was called before Init.
        if (IsClosed)
        {
            SetClosedState();
        }
        else
        {
            if (AcademyVideo.isWatched)
            {
                SetWatchedState();
            }
            else
            {
                SetPlayState();
            }
        }

        SetPreviewImage();
    }

    private void SetPreviewImage()
    {
        if (string.IsNullOrEmpty(AcademyVideo.previewImageUrl)) return;

        // The subscription is kept so OnDestroy can cancel a download still running when the tile
        // is removed.
        disposable = ObservableWWW.GetWWW(AcademyVideo.previewImageUrl).Subscribe(x =>
        {
            var texture = x.texture;
            previewTexture = texture;
            // The sprite covers the whole texture with a centered pivot; both are created here,
            // which is why OnDestroy destroys them.
            var sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            previewImage.sprite = sprite;
        });
    }

    private void OnDestroy()
    {
        if (disposable != null)
            disposable.Dispose();

        if (previewImage.sprite != null)
        {
            Destroy(previewImage.sprite);
        }

        if (previewTexture != null)
        {
            Destroy(previewTexture);
        }
    }

    /// <summary>
    /// Used by the popup to lock or unlock the tile; unlocking returns to the watched or play state
    /// from IsWatched, so the watched flag survives a lock.
    /// </summary>
    public void SetCloseState(bool isClose)
    {
        if (isClose)
        {
            SetClosedState();
        }
        else
        {
            if (IsWatched)
            {
                SetWatchedState();
            }
            else
            {
                SetPlayState();
            }
        }
    }

    private void SetPlayState()
    {
        IsWatched = false;
        IsClosed = false;
        rewardObject.SetActive(true);
        rewardCountText.text = AcademyVideo.reward.ToString();
        rewardClaimedText.gameObject.SetActive(false);
        rewardTitleText.gameObject.SetActive(true);
        stateImage.sprite = playStateSprite;
        stateImage.SetNativeSize();
    }

    private void SetClosedState()
    {
        IsClosed = true;
        rewardObject.SetActive(true);
        rewardCountText.text = AcademyVideo.reward.ToString();
        rewardClaimedText.gameObject.SetActive(false);
        rewardTitleText.gameObject.SetActive(true);
        stateImage.sprite = closeStateSprite;
        stateImage.SetNativeSize();
    }

    public void SetWatchedState()
    {
        IsWatched = true;
        IsClosed = false;
        rewardObject.SetActive(false);
        rewardClaimedText.gameObject.SetActive(true);
        rewardTitleText.gameObject.SetActive(false);
        stateImage.sprite = againStateSprite;
        stateImage.SetNativeSize();
    }

    public void OnClick()
    {
        if (IsClosed) return;

        RestController.Instance.AcademyWatchVideo(AcademyVideo.id);

        var b = new Bundle();
        b.AddKey("web_url_bundle_key", AcademyVideo.youtubeUrl);
        b.AddKey("web_view_sound_bundle_key", false);
        ScreenController.Instance.ShowPopupOnMapOver("WebViewPopup", b);
    }
}
