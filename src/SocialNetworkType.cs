/// <summary>
/// Network and channel choices numbered from 0, with none last at 23.
/// </summary>
public enum SocialNetworkType
{
	facebook = 0,
	instagram,
	odnoklasnuku,
	tumblr,
	linkedin,
	swarm,
	vk,
	twitter,
	flickr,
	youtube,
	google,
	facebook_page_park,
	email,
	sms,
	yahoo,
	mailru,
	whatsapp,
	pinterest,
	snapchat,
	weibo,
	wechat,
	telegram,
	viber,
	none
}
