/*
 * On Awake, instantiates the UserPhoto widget prefab under this object, sizes it and places it
 * around the parent's centre. It then fetches the user profile over HTTP with the default
 * authorization headers. The avatar type and URL from the reply go to the prefab's
 * UserProfileAvatarWidget.
 */
using Newtonsoft.Json;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class UserProfileBuildingAvatar : MonoBehaviour
{
	private UserProfileAvatarWidget avatarWidget;

	public void Awake()
	{
		// The prefab is loaded from Resources by path; the cast yields null if the loaded asset is
		// not a GameObject.
		GameObject avatarPhotoWidget = Instantiate(Resources.Load("Prefabs/Widgets/UserPhoto"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		// SetParent keeps the world transform by default, so the scale is reset to one on the next
		// line.
		avatarPhotoWidget.transform.SetParent(gameObject.transform);
		avatarPhotoWidget.transform.localScale = Vector3.one;

		RectTransform rt = avatarPhotoWidget.GetComponent<RectTransform>();
		RectTransform rt_existing = avatarPhotoWidget.GetComponent<RectTransform>();

		// Resize container for avatar
		rt.sizeDelta = new Vector2(219.74f, 230.98f);
		rt.anchorMin = new Vector2(0.5f, 0.5f);
		rt.anchorMax = new Vector2(0.5f, 0.5f);
		rt.pivot = new Vector2(0.5f, 0.5f);

		avatarPhotoWidget.transform.position = Vector3.zero;
		// The anchors and pivot are centred, so the widget ends up 13.5 units right of and 218
		// units above the parent's centre.
		rt.anchoredPosition3D = new Vector3(13.5f, 218f, 0);

		// The component must be on the prefab's root object, or avatarWidget stays null.
		avatarWidget = avatarPhotoWidget.GetComponent<UserProfileAvatarWidget>();
		GetUserProfileData();
	}

	private void GetUserProfileData()
	{
		var request = ObservableWWW.Get(URLHelper.GetUserProfileUrl(), URLHelper.GetDefaultAuthoriazationHeaders());
		// WhenAll over a single request yields a one-element array, so xs[0] is the response body.
		var disposable = Observable.WhenAll(request).Subscribe(xs =>
		{
			Debug.Log(xs[0]);
			// The loader is hidden on both the success path and the error path.
			ScreenController.Instance.HideLoader();

			if (!RestController.Instance.GetResponseHandler().HasError(xs))
			{
				// parse response data
				Bundle bundle = new Bundle();
				bundle.AddKey("user_profile_data_key", xs[0]);

				GetUserProfileResponse userProfile = JsonConvert.DeserializeObject<GetUserProfileResponse>(xs[0]);
				if (userProfile != null && userProfile.data.user != null)
				{
					// Passes the profile's avatar type and URL; for id 3 without a sprite, the
					// widget downloads from the URL.
					avatarWidget.UpdateAvatarImage(userProfile.data.user.avatar_type_id, userProfile.data.user.avatar_url);
				}
			}
		}, ex =>
		{
			Debug.LogException(ex);
			ScreenController.Instance.HideLoader();
		});
	}
}
