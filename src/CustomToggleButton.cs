using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// An on/off switch drawn as a button with an "on" and an "off" picture. A tap flips it and raises
/// onValueChanged; setting IsOn from code only changes the picture.
/// </summary>
public class CustomToggleButton : MonoBehaviour
{
	[SerializeField]
	private GameObject onState;

	[SerializeField]
	private GameObject offState;

	public UnityEvent onValueChanged = new UnityEvent();

	private bool isOn;

	public bool IsOn
	{
		get
		{
			return isOn;
		}
		set
		{
			isOn = value;
			onState.SetActive(isOn);
			offState.SetActive(!isOn);
		}
	}

	public void OnClick()
	{
		IsOn = !IsOn;
		onValueChanged.Invoke();
	}
}
