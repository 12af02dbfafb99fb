/*
 * Shows one social network's academy progress as a tile: Init sets its logo, upper-cased name and
 * a "viewed/total" count, such as "3/10". A tap shows the loader and asks the server for that
 * network's videos. The reply arrives through a shared event that the tile subscribes to only
 * while it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class AcademySocialNetworkVideoItem : MonoBehaviour
{
    [SerializeField] Image socialLogo;
    [SerializeField] Text socialNameText;
    [SerializeField] Text watchCountText;

    SocilNetworkAcademyVideos socilNetworkAcademyVideos;
    Sprite logoSprite;

    private void OnEnable()
    {
        RestEvents.Instance.getAcademyVideosResponseAction += AcademyVideosResponse;
    }

    private void OnDisable()
    {
        RestEvents.Instance.getAcademyVideosResponseAction -= AcademyVideosResponse;
    }

    public void Init(SocilNetworkAcademyVideos data, Sprite socialLogoSprite)
    {
        socilNetworkAcademyVideos = data;
        logoSprite = socialLogoSprite;
        socialLogo.sprite = logoSprite;
        socialNameText.text = data.socialNetworkName.ToUpper();
        watchCountText.text = string.Format("{0}/{1}", data.viewedVideos, data.totalVideos);
    }

    public void OnClick()
    {
        ScreenController.Instance.ShowLoader();
        RestController.Instance.GetAcademyVideos(socilNetworkAcademyVideos.socialNetworkId, socilNetworkAcademyVideos.socialNetworkType);
    }

    private void AcademyVideosResponse(GetAcademyVideosResponse response, int socialNetworkId) 
    {
        // Every enabled tile receives every reply, so only the tile whose network id matches hides
        // the loader and opens the videos popup with the response and this tile's logo.
        if (socialNetworkId != socilNetworkAcademyVideos.socialNetworkId) return;
        ScreenController.Instance.HideLoader();

        if (response.IsStatusOk())
        {
            var b = new Bundle("academy_popup_video_data_bundle_key", response);
            b.AddKey("academy_popup_video_logo_sprite_bundle_key", socialLogo.sprite);
            ScreenController.Instance.ShowPopupOnMap("AcademyVideosPopup", b, true);
        }
    }
}
