/*
 * Shows a user avatar in one Image. Ids 1 and 2 select the serialized boy and girl sprites, and id
 * 3 uses a given sprite or else downloads the image from a URL. Any other id leaves the image
 * unchanged.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UserProfileAvatarWidget : MonoBehaviour
{
    [SerializeField] private Image avatarImage;

    // Default avatars
    [SerializeField] private Sprite boySprite;
    [SerializeField] private Sprite girlSprite;
    [SerializeField] private Sprite defaultSprite;

    public void UpdateAvatarImage(int avatarIndex, string avatarUrl = "", Sprite avatarSprite = null)
    {
        if (avatarIndex == 1)
        {
            avatarImage.sprite = boySprite;
        }
        else if (avatarIndex == 2)
        {
            avatarImage.sprite = girlSprite;
        }
        else if (avatarIndex == 3) // Custom avatar
        {
            // A supplied sprite takes priority over the URL, so no download starts; with neither,
            // the image is left as it was.
            if (avatarSprite != null)
            {
                avatarImage.sprite = avatarSprite;
            }
            else if (!string.IsNullOrEmpty(avatarUrl))
            {
                StartCoroutine(LoadIconImageCoroutine(avatarUrl, avatarImage));
            }
        }
    }

    /// <summary>
    /// Builds a full-size sprite pivoted at the centre from the downloaded texture; on an error the
    /// image is left unchanged.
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
