/*
 * Lets the player choose a built-in boy avatar (id 1), a girl avatar (id 2) or a Facebook photo
 * (id 3). On opening, it reads raw user data and an optional ready sprite from the bundle. Each
 * choice updates the selection marks, then pushes the change to any UserProfileAvatarWidget and
 * UserProfilePopup found in the scene. A Facebook photo is also uploaded as PNG, and the content
 * id from the server's reply is saved through the profile popup with avatar id 3.
 */
using Facebook.Unity;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UserAvatarPopup : BasePopup
{
    public Text txtStatus;
    public Image ProfilePicture;

    [SerializeField] private Image boySelectMark;
    [SerializeField] private Image girlSelectMark;
    [SerializeField] private Image customPhotoSelectMark;

    [SerializeField] private Image customAvatarPlaceholder;
    [SerializeField] private Image customAvatar;

    /// <summary>
    /// Set only when the bundle carries "rawUserData"; read within this class only by OnStartPopup.
    /// </summary>
    private GetUserProfileResponse.User userData;

    public override void OnStartPopup(Bundle bundle)
    {
        if (bundle.IsContainKey("rawUserData"))
        {
            userData = bundle.GetValueObject("rawUserData") as GetUserProfileResponse.User;

            // A sprite already loaded by the profile popup is reused, so no second download
            // starts.
            bool needsDownladAvatar = true;
            if (bundle.IsContainKey("userAvatarSprite"))
            {
                Sprite sp = bundle.GetValueObject("userAvatarSprite") as Sprite;
                customAvatar.sprite = sp;
                needsDownladAvatar = false;
            }

            InitAvatar(userData.avatar_type_id, userData.avatar_url, needsDownladAvatar);
        }
        base.OnStartPopup(bundle);
    }

    /// <summary>
    /// Index 1 marks the boy, 2 the girl and 3 the custom photo; any other value clears all three
    /// marks and shows the placeholder.
    /// </summary>
    public void InitAvatar(int index, string avatarUrl = "", bool needsDownloadAvatar = true) 
    {
        boySelectMark.gameObject.SetActive(index == 1);
        girlSelectMark.gameObject.SetActive(index == 2);
        customPhotoSelectMark.gameObject.SetActive(index == 3);
        customAvatarPlaceholder.gameObject.SetActive(index != 3);
        customAvatar.gameObject.SetActive(index == 3);

        // The download runs only for a custom avatar with a URL that has not already been
        // supplied; the selection handlers call with the defaults, so they never download.
        if (index == 3 && !string.IsNullOrEmpty(avatarUrl) && needsDownloadAvatar)
        {
            StartCoroutine(LoadIconImageCoroutine(avatarUrl, customAvatar));
        }
    }

    public void SetBoyAvatar() 
    {
        // FindObjectOfType returns null when no such object is active, so each scene update is
        // skipped when its target is absent.
        InitAvatar(1);
        var profileWidget = FindObjectOfType<UserProfileAvatarWidget>();
        if (profileWidget != null)
        {
            profileWidget.UpdateAvatarImage(1);
        }

        var profilePopup = FindObjectOfType<UserProfilePopup>();
        if (profilePopup != null)
        {
            string avatarContentId = "";
            // An empty content id makes SaveUserData leave avatar_content_id unset and send only
            // the type id.
            profilePopup.SaveUserData(avatarId: 1, avatarContentId: avatarContentId);
            // For index 1 the URL is ignored and the profile popup shows its boy sprite.
            profilePopup.SetUserAvatarSprite(string.Empty, 1);
        }
    }

    public void SetGirlAvatar() 
    {
        InitAvatar(2);
        var profileWidget = FindObjectOfType<UserProfileAvatarWidget>();
        if (profileWidget != null)
        {
            profileWidget.UpdateAvatarImage(2);
        }

        var profilePopup = FindObjectOfType<UserProfilePopup>();
        if (profilePopup != null)
        {
            string avatarContentId = "";
            profilePopup.SaveUserData(avatarId: 2, avatarContentId: avatarContentId);
            profilePopup.SetUserAvatarSprite(string.Empty, 2);
        }
    }

    public void SetCustomAvatar() 
    {
        // The picked picture arrives later in GetPicture.
        SocialController.Instance.facebookCotroller.GetImageFromFacebook(GetPicture);
    }

    void GetPicture(IGraphResult result)
    {
        // Results with an error or no texture are ignored, and the current selection stays as it
        // was.
        if (result.Error == null && result.Texture != null) 
        {
            // The sprite takes a fixed 160 by 160 region from the texture's bottom-left corner,
            // with its pivot at (0, 0).
            Sprite sprite = Sprite.Create(result.Texture, new Rect(0, 0, 160, 160), new Vector2());
            customAvatar.sprite = sprite;
            // The sprite is assigned first; InitAvatar(3) with an empty URL then only switches the
            // marks and starts no download.
            InitAvatar(3);

            // Update player's avatar
            var profilePopup = FindObjectOfType<UserProfilePopup>();
            if (profilePopup != null)
            {
                profilePopup.ChangeUserAvatar(sprite);
            }

            var profileWidget = FindObjectOfType<UserProfileAvatarWidget>();
            if (profileWidget != null)
            {
                profileWidget.UpdateAvatarImage(3, avatarSprite: sprite);
            }

            // The local views change at once, but avatar id 3 and its content id are saved only
            // after a successful upload reply.
            StartCoroutine(UploadUserAvatarToServer(sprite));
        }
    }

    private IEnumerator UploadUserAvatarToServer(Sprite avatarSprite)
    {
        WWWForm postForm = new WWWForm();
        postForm.AddField("type_id", "1");
        postForm.AddBinaryData("file", avatarSprite.texture.EncodeToPNG(), "avatar.png", "image/png");

        // Headers come from the form, so the multipart content type matches the body in rawData;
        // the authorization entry is added to that same dictionary.
        var headers = postForm.headers;
        byte[] rawData = postForm.data;
        headers[URLHelper.AUTHORIZATION_KEY] = URLHelper.ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken();

        WWW upload = new WWW(URLHelper.GetPostUserAvatarUrl(), rawData, headers);
        yield return upload;
        // On an error, the upload is only logged, and the loader is not hidden here.
        if (upload.error == null)
        {
            SetUserAvatarResponse responceData = JsonConvert.DeserializeObject<SetUserAvatarResponse>(upload.text);
            if (responceData != null)
            {
                HandleSetAvatarRequest(responceData);
            }
        }
        else
        {
            Debug.LogError("Error during upload: " + upload.error);
        }
    }
    /// <summary>
    /// Handles a raw reply only when it parses with a null error field.
    /// </summary>
    private void SetResponse(string resp)
    {
        if (resp != null)
        {
            SetUserAvatarResponse avatarResponce = JsonConvert.DeserializeObject<SetUserAvatarResponse>(resp);
            if (avatarResponce.error == null)
                HandleSetAvatarRequest(avatarResponce);
        }
    }

    // Get avatar content id from response
    private static void HandleSetAvatarRequest(SetUserAvatarResponse responceData)
    {
        // Only the first content item's id is used; an empty list does nothing.
        if (responceData != null && responceData.data.contentitems.Count > 0)
        {
            var contentItemresult = responceData.data.contentitems[0].result;
            string contentItemId = contentItemresult.data.content_item.id;

            var userProfilePopup = FindObjectOfType<UserProfilePopup>();
            if (userProfilePopup != null)
            {
                userProfilePopup.SaveUserData(avatarId: 3, avatarContentId: contentItemId);
                // The loader is hidden only when a profile popup was found to save the id.
                ScreenController.Instance.HideLoader();
            }
        }
    }

    public void OnCloseButtonClick() 
    {
        ScreenController.Instance.HideCurrentPopup(true);
    }

    /// <summary>
    /// On a failed download, the target image keeps its current sprite.
    /// </summary>
    public IEnumerator LoadIconImageCoroutine(string url, Image imageToSet)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
            imageToSet.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
            DestroyImmediate(www.texture);
            www.Dispose();

            Resources.UnloadUnusedAssets();
        }
    }
}
