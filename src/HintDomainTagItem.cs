using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One suggested zone of HintDomainsPanel (".net"); a tap is sent through
/// MapEvents.optionDomanTagClickAction.
/// </summary>
public class HintDomainTagItem : MonoBehaviour
{
	[SerializeField]
	private Text tagText;

	private CheckDomainResponse.OptionalAvailableDomain domain;

	public void Init(CheckDomainResponse.OptionalAvailableDomain domain)
	{
		this.domain = domain;
		tagText.text = "." + domain.tld;
	}

	public void OnTagClick()
	{
		MapEvents.Instance.OnOptionDomainTagClick(domain);
	}
}
