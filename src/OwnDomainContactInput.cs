using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One contact field of the domain purchase form: an InputField with a validity predicate and a
/// wrong-state mark shown after a failed check. Editing the field hides the mark again.
/// </summary>
public class OwnDomainContactInput : MonoBehaviour
{
	[SerializeField]
	private InputField inputField;

	[SerializeField]
	private GameObject wrongState;

	private Predicate<string> checkPredicate;

	private void OnEnable()
	{
		inputField.onValueChanged.AddListener(OnValueChanged);
	}

	private void OnDisable()
	{
		inputField.onValueChanged.RemoveListener(OnValueChanged);
	}

	private void OnValueChanged(string text)
	{
		SetWrongState(false);
	}

	public void SetCharacterLimit(int limit)
	{
		inputField.characterLimit = limit;
	}

	public void SetCheckPredicate(Predicate<string> predicate)
	{
		checkPredicate = predicate;
	}

	/// <summary>
	/// With no predicate set, any text counts as valid. A failed check shows the wrong-state mark.
	/// </summary>
	public bool Check()
	{
		bool isValid = checkPredicate == null || checkPredicate(TextValue);
		SetWrongState(!isValid);
		return isValid;
	}

	public string TextValue
	{
		get
		{
			return inputField.text;
		}
		set
		{
			inputField.text = value;
		}
	}

	private void SetWrongState(bool isWrong)
	{
		if (wrongState != null)
		{
			wrongState.SetActive(isWrong);
		}
	}
}
