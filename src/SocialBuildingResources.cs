/*
 * Holds per-network image paths and display titles in a component reached through a static
 * Instance. Awake publishes the instance. Start fills nineteen five-entry preview path lists plus
 * one title list, one logo list and one tower list, then builds socialResourceDataList with one
 * SocialResourceData per network. The title, logo and tower lists are joined to
 * socialResourceDataList purely by index, so all four must keep the same network order. Anything
 * reading socialResourceDataList through Instance gets null until Start has run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SocialBuildingResources : MonoBehaviour
{
	/// <summary>
	/// One list per network, each filled in Start with five building-stage paths under
	/// resourcesSocialMediaBuildingsPath. The same list objects become the previewPathList of the
	/// matching SocialResourceData, so a change made through either reference is seen by both.
	/// </summary>
	List<string> facebookPreviewPathList;
	List<string> instagramPreviewPathList;
	List<string> odnokPreviewPathList;
	List<string> tumblrPreviewPathList;
	List<string> linkedinPreviewPathList;
	List<string> swarmPreviewPathList;
	List<string> vkPreviewPathList;
	List<string> twitterPreviewPathList;
	List<string> flickrPreviewPathList;
	List<string> youtubePreviewPathList;
	List<string> googlePreviewPathList;
	List<string> facebookPageParkPreviewPathList;
	List<string> pinterestPreviewPathList;
	List<string> whatsAppPreviewPathList;
	List<string> snapChatPreviewPathList;
	List<string> weiboPreviewPathList;
	List<string> wechatPreviewPathList;
	List<string> telegramPreviewPathList;
	List<string> viberPreviewPathList;

	/// <summary>
	/// Display titles in socialResourceDataList order, so the title at index i belongs to entry i.
	/// </summary>
	List<string> socialNetworkTitlesList;
	/// <summary>
	/// Logo paths in the same network order, under resourcesSocialMediaLogosPath.
	/// </summary>
	List<string> socialIconList;
	/// <summary>
	/// Tower image paths in the same network order, under resourcesSocialMediaTowersPath.
	/// </summary>
	List<string> socialStartTowerList;

	/// <summary>
	/// Filled by Start with one entry per network. It is null before Start runs and is replaced by
	/// a new list if Start runs again.
	/// </summary>
	public List<SocialResourceData> socialResourceDataList;
	/// <summary>
	/// Set in Awake. If several instances exist, Instance returns whichever one woke last.
	/// </summary>
	static SocialBuildingResources _instance;
	/// <summary>
	/// Each folder prefix ends with a slash so a file name can be appended directly. Example: this
	/// prefix plus FB-stages-1 gives Images/SocialMediaBuildings/FB-stages-1.
	/// </summary>
	readonly string resourcesSocialMediaBuildingsPath = "Images/SocialMediaBuildings/";
	readonly string resourcesSocialMediaTowersPath = "Images/SocialMediaTowers/";
	readonly string resourcesSocialMediaLogosPath = "Images/SocialMediaLogos/";

	/// <summary>
	/// Returns null until some instance's Awake has run.
	/// </summary>
	public static SocialBuildingResources Instance
	{
		get
		{
			return _instance;
		}
	}

	/// <summary>
	/// Awake runs before Start, so other components can reach Instance from their own Start.
	/// socialResourceDataList may still be null at that point if this component's Start has not yet
	/// run.
	/// </summary>
	void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// Public, so it can be called again. Each call rebuilds every list from scratch and swaps in
	/// new SocialResourceData objects.
	/// </summary>
	public void Start ()
	{
		// Paths are added in the order of the trailing number in each file name, 1 to 5. The count
		// of five matches the maxLevels of 5 set in SocialBuildingPlatform.Start, and every
		// preview list below keeps this count.
		facebookPreviewPathList = new List<string> ();
		facebookPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "FB-stages-1");
		facebookPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "FB-stages-2");
		facebookPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "FB-stages-3");
		facebookPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "FB-stages-4");
		facebookPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "FB-stages-5");

		instagramPreviewPathList = new List<string> ();
		instagramPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0045_Instagrarm--1");
		instagramPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0046_Instagrarm--2");
		instagramPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0047_Instagrarm--3");
		instagramPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0048_Instagrarm--4");
		instagramPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0049_Instagrarm-5");

		odnokPreviewPathList = new List<string> ();
		odnokPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0035_OK-1");
		odnokPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0036_OK-2");
		odnokPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0037_OK-3");
		odnokPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0038_OK-4");
		odnokPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0039_OK-5");

		tumblrPreviewPathList = new List<string> ();
		tumblrPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0020_Tumbler-1");
		tumblrPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0021_Tumbler-2");
		tumblrPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0022_Tumbler-3");
		tumblrPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0023_Tumbler-4");
		tumblrPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0024_Tumbler-5");

		linkedinPreviewPathList = new List<string> ();
		linkedinPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "IN-stages-1");
		linkedinPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "IN-stages-2");
		linkedinPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "IN-stages-3");
		linkedinPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "IN-stages-4");
		linkedinPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "IN-stages-5");

		swarmPreviewPathList = new List<string> ();
		swarmPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0025_Swarm-1");
		swarmPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0026_Swarm-2");
		swarmPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0027_Swarm-3");
		swarmPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0028_Swarm-4");
		swarmPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0029_Swarm-5");

		vkPreviewPathList = new List<string> ();
		vkPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0010_-VK-1");
		vkPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0011_VK-2");
		vkPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0012_VK-3");
		vkPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0013_VK-4");
		vkPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0014_VK-5");

		twitterPreviewPathList = new List<string> ();
		twitterPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0015_Twitter-1");
		twitterPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0016_Twitter-2");
		twitterPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0017_Twitter-3");
		twitterPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0018_Twitter-4");
		twitterPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0019_Twitter-5");

		flickrPreviewPathList = new List<string> ();
		flickrPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0040_Klicker-1");
		flickrPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0041_Klicker--2");
		flickrPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0042_Klicker-3");
		flickrPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0043_Klicker--4");
		flickrPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0044_Klicker-5");

		youtubePreviewPathList = new List<string> ();
		youtubePreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0005_YouTube-1");
		youtubePreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0006_YouTube-2");
		youtubePreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0007_YouTube-3");
		youtubePreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0008_YouTube-4");
		youtubePreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0009_YouTube-5");

		googlePreviewPathList = new List<string> ();
		googlePreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0050_Google-1");
		googlePreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0051_Google-2");
		googlePreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0052_Google-3");
		googlePreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0053_Google-4");
		googlePreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0054_Google-5");

		facebookPageParkPreviewPathList = new List<string> ();
		// The numeric prefixes count down from 0004 to 0000 while the trailing number counts up,
		// so list order follows the trailing number, not the prefix.
		facebookPageParkPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "FBP_0004_1");
		facebookPageParkPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "FBP_0003_2");
		facebookPageParkPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "FBP_0002_3");
		facebookPageParkPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "FBP_0001_4");
		facebookPageParkPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "FBP_0000_5");

		pinterestPreviewPathList = new List<string> ();
		pinterestPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0030_Pinterest-1");
		pinterestPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0031_Pinterest-2");
		pinterestPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0032_Pinterest-3");
		pinterestPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0033_Pinterest-4");
		pinterestPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "_0034_Pinterest-5");

		whatsAppPreviewPathList = new List<string> ();
		// From WhatsApp onward, the stage number sits in or near the prefix rather than at the end
		// of the name. The list is still ordered first to fifth stage.
		whatsAppPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "0001_WhatsApp");
		whatsAppPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "0002_WhatsApp");
		whatsAppPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "0003_WhatsApp");
		whatsAppPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "0004_WhatsApp");
		whatsAppPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "0005_WhatsApp");

		snapChatPreviewPathList = new List<string> ();
		snapChatPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "0001_Snapchat");
		snapChatPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "0002_Snapchat");
		snapChatPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "0003_Snapchat");
		snapChatPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "0004_Snapchat");
		snapChatPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "0005_Snapchat");

		weiboPreviewPathList = new List<string> ();
		weiboPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "001_Weibo_stage");
		weiboPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "002_Weibo_stage");
		weiboPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "003_Weibo_stage");
		weiboPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "004_Weibo_stage");
		weiboPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "005_Weibo_stage");

		wechatPreviewPathList = new List<string> ();
		wechatPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "1_0010_1_stage_Whechat");
		wechatPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "1_0011_2_stage_Whechat");
		wechatPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "1_0012_3_stage_Whechat");
		wechatPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "1_0013_4_stage_Whechat");
		wechatPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "1_0014_5_stage_Whechat");

		telegramPreviewPathList = new List<string> ();
		telegramPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "1_1_stage_Telegram");
		telegramPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "1_2_stage_Telegram");
		telegramPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "1_3_stage_Telegram");
		telegramPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "1_4_stage_Telegram");
		telegramPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "1_5_stage_Telegram");

		viberPreviewPathList = new List<string> ();
		// Viber is the last network in every parallel list, at index 18.
		viberPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "1_0000_1_stage_Viber");
		viberPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "1_0001_2_stage_Viber");
		viberPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "1_0002_3_stage_Viber");
		viberPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "1_0003_4_stage_Viber");
		viberPreviewPathList.Add (resourcesSocialMediaBuildingsPath + "1_0004_5_stage_Viber");

		// Nineteen titles in the same order as the socialResourceDataList entries created below.
		socialNetworkTitlesList = new List<string> ();
		socialNetworkTitlesList.Add ("FACEBOOK");
		socialNetworkTitlesList.Add ("INSTAGRAM");
		socialNetworkTitlesList.Add ("ODNOKLASNIKI");
		socialNetworkTitlesList.Add ("TUMBLR");
		socialNetworkTitlesList.Add ("LINKEDIN");
		socialNetworkTitlesList.Add ("SWARM");
		socialNetworkTitlesList.Add ("VKONTAKTE");
		socialNetworkTitlesList.Add ("TWITTER");
		socialNetworkTitlesList.Add ("FLICKR");
		socialNetworkTitlesList.Add ("YOUTUBE");
		socialNetworkTitlesList.Add ("GOOGLE+");
		// Index 11 is the title of the facebook_page_park entry, the twelfth entry added to
		// socialResourceDataList.
		socialNetworkTitlesList.Add ("SOCIAL PARK");
		socialNetworkTitlesList.Add ("PINTEREST");
		socialNetworkTitlesList.Add ("WHATSAPP");
		socialNetworkTitlesList.Add ("SNAPCHAT");
		socialNetworkTitlesList.Add ("WEIBO");
		socialNetworkTitlesList.Add ("WECHAT");
		socialNetworkTitlesList.Add ("TELEGRAM");
		socialNetworkTitlesList.Add ("VIBER");

		// Logo paths use the same index order as the titles.
		socialIconList = new List<string> ();
		socialIconList.Add (resourcesSocialMediaLogosPath + "FB_logo");
		socialIconList.Add (resourcesSocialMediaLogosPath + "inst_logo");
		socialIconList.Add (resourcesSocialMediaLogosPath + "O_logo");
		socialIconList.Add (resourcesSocialMediaLogosPath + "Tumbler_logo");
		socialIconList.Add (resourcesSocialMediaLogosPath + "Linked_in_logo");
		socialIconList.Add (resourcesSocialMediaLogosPath + "Swarm_logo");
		socialIconList.Add (resourcesSocialMediaLogosPath + "VK_logo");
		socialIconList.Add (resourcesSocialMediaLogosPath + "twitter_logo");
		socialIconList.Add (resourcesSocialMediaLogosPath + "Flickr--logo");
		socialIconList.Add (resourcesSocialMediaLogosPath + "You_Tube_logo");
		socialIconList.Add (resourcesSocialMediaLogosPath + "google_logo");
		// Index 11 reuses the Facebook logo path, so the facebook_page_park entry and the facebook
		// entry at index 0 share one icon.
		socialIconList.Add (resourcesSocialMediaLogosPath + "FB_logo");
		socialIconList.Add (resourcesSocialMediaLogosPath + "Pinterest_logo");
		socialIconList.Add (resourcesSocialMediaLogosPath + "WhatsApp");
		socialIconList.Add (resourcesSocialMediaLogosPath + "Snapchat");
		socialIconList.Add (resourcesSocialMediaLogosPath + "Sina-Weibo-Logo");
		socialIconList.Add (resourcesSocialMediaLogosPath + "WeChat-Logo");
		socialIconList.Add (resourcesSocialMediaLogosPath + "Icon_telegram");
		socialIconList.Add (resourcesSocialMediaLogosPath + "Icon_viber");

		// Tower paths use the same index order as the titles and logos.
		socialStartTowerList = new List<string> ();
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "FB--tower");
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "Inst--tower");
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "OK--tower");
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "Tumbler--tower");
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "in--tower");
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "Swarm--tower");
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "VK--tower");
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "Twitter--tower");
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "FLICKER-tower");
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "YT--tower");
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "google--tower");
		// Index 11, the tower path for the facebook_page_park entry.
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "FB_PAGE_TOWER");
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "Pinterest--tower");
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "whatsapp_tower");
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "snapchat_tower");
		// The last four tower names end in _mini rather than a tower suffix. They still sit at the
		// weibo, wechat, telegram and viber indexes, 15 to 18.
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "Weibo_mini");
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "WeChat_mini");
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "telegram_mini");
		socialStartTowerList.Add (resourcesSocialMediaTowersPath + "viber_mini");

		// Nineteen entries in the same network order as the title, logo and tower lists. Inserting
		// or moving an entry here without the same change in all three lists misaligns every later
		// title, icon and tower.
		socialResourceDataList = new List<SocialResourceData> ();
		// previewPathList receives the list object itself rather than a copy, so the entry and
		// this component's field share one list.
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.facebook, previewPathList = facebookPreviewPathList });
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.instagram, previewPathList = instagramPreviewPathList });
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.odnoklasnuku, previewPathList = odnokPreviewPathList });
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.tumblr, previewPathList = tumblrPreviewPathList });
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.linkedin, previewPathList = linkedinPreviewPathList });
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.swarm, previewPathList = swarmPreviewPathList });
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.vk, previewPathList = vkPreviewPathList });
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.twitter, previewPathList = twitterPreviewPathList });
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.flickr, previewPathList = flickrPreviewPathList });
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.youtube, previewPathList = youtubePreviewPathList });
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.google, previewPathList = googlePreviewPathList });
		// The facebook_page_park type has no case in
		// SocialBuildingPlatform.GetSocialNetworkTypeById, so game-world entries processed there
		// never map to this type.
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.facebook_page_park, previewPathList = facebookPageParkPreviewPathList });
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.pinterest, previewPathList = pinterestPreviewPathList });
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.whatsapp, previewPathList = whatsAppPreviewPathList });
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.snapchat, previewPathList = snapChatPreviewPathList });
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.weibo, previewPathList = weiboPreviewPathList });
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.wechat, previewPathList = wechatPreviewPathList });
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.telegram, previewPathList = telegramPreviewPathList });
		socialResourceDataList.Add (new SocialResourceData (){ socialNetworkType = SocialNetworkType.viber, previewPathList = viberPreviewPathList });

		// The loop bound is socialResourceDataList.Count, so each of the three parallel lists
		// needs at least 19 entries, or indexing throws ArgumentOutOfRangeException. Extra entries
		// are ignored.
		for (int i = 0; i < socialResourceDataList.Count; i++) {
			// Example: i = 11 gives the facebook_page_park entry the title SOCIAL PARK, the
			// FB_logo path and the FB_PAGE_TOWER path.
			socialResourceDataList [i].titleName = socialNetworkTitlesList [i];
			socialResourceDataList [i].titleIconPath = socialIconList [i];
			socialResourceDataList [i].towerImgPath = socialStartTowerList [i];
		}
	}
}
