using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Suggestions shown when a domain is taken: one HintDomainTagItem per available zone. A tag tap is
/// sent through MapEvents.optionDomanTagClickAction, and AddOwnDomainPopup searches again in that
/// zone.
/// </summary>
public class HintDomainsPanel : MonoBehaviour
{
	[SerializeField]
	private HintDomainTagItem tagPrefab;

	[SerializeField]
	private Transform tagsContainer;

	private List<HintDomainTagItem> tags = new List<HintDomainTagItem>();

	public void InitTags(List<CheckDomainResponse.OptionalAvailableDomain> domains)
	{
		ClearTags();
		foreach (CheckDomainResponse.OptionalAvailableDomain domain in domains)
		{
			HintDomainTagItem tag = Instantiate(tagPrefab, tagsContainer);
			tag.gameObject.SetActive(true);
			tag.Init(domain);
			tags.Add(tag);
		}
	}

	private void ClearTags()
	{
		foreach (HintDomainTagItem tag in tags)
		{
			Destroy(tag.gameObject);
		}
		tags.Clear();
	}
}
