using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Suggestions shown when a domain is taken: one tag per available zone. A tag tap is sent through
/// MapEvents.optionDomanTagClickAction, and AddOwnDomainPopup searches again in that zone.
/// </summary>
public class HintDomainsPanel : MonoBehaviour
{
	[SerializeField]
	private Button tagPrefab;

	[SerializeField]
	private Transform tagsContainer;

	private List<Button> tags = new List<Button>();

	public void InitTags(List<CheckDomainResponse.OptionalAvailableDomain> domains)
	{
		ClearTags();
		foreach (CheckDomainResponse.OptionalAvailableDomain domain in domains)
		{
			CheckDomainResponse.OptionalAvailableDomain tagDomain = domain;
			Button tag = Instantiate(tagPrefab, tagsContainer);
			tag.gameObject.SetActive(true);
			tag.GetComponentInChildren<Text>().text = "." + tagDomain.tld;
			tag.onClick.AddListener(delegate
			{
				MapEvents.Instance.OnOptionDomainTagClick(tagDomain);
			});
			tags.Add(tag);
		}
	}

	private void ClearTags()
	{
		foreach (Button tag in tags)
		{
			Destroy(tag.gameObject);
		}
		tags.Clear();
	}
}
