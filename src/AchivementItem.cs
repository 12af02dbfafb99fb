/*
 * One trophy cell in the trophy-room grid. InitItem stores the record and shows a lock overlay for
 * unearned trophies. OnEnable puts the record's already-downloaded texture on the image, and a
 * click opens the detail popup with the record in a bundle.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AchivementItem : MonoBehaviour
{

    public GetAchivementsResponse.Achievement achivementData { get; set; }
    public RawImage rawImage;
    public Image lockImage;

    public void InitItem(GetAchivementsResponse.Achievement achivement)
    {
        achivementData = achivement;
        
        if (achivementData.is_achieved == 0)
        {
            lockImage.gameObject.SetActive(true);
        }
        else
        {
            lockImage.gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        // Only a texture already attached to the record is used. Cells whose download failed keep
        // the prefab's image.
        if (achivementData != null && achivementData.texture!=null)
        {
            rawImage.texture = achivementData.texture;
        }
    }

    public void OnItemClick()
    {
        Bundle bundle = new Bundle();
        bundle.AddKey("trophy_room_achivements_detail_bundle_key", achivementData);
        ScreenController.Instance.ShowPopupOnMapOver("AchivementDetailPopup", bundle);
    }

    IEnumerator LoadIconImageCoroutine(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
            rawImage.texture = www.texture;
            DestroyImmediate(www.texture);
            www.Dispose();
            Resources.UnloadUnusedAssets();
        }
    }

}
