/*
 * Wraps a Unity InputField with a predicate and a pair of ok/wrong marker objects. The predicate
 * runs on every value change and end of edit; callers can also run Check themselves and read the
 * result.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CustomInputField : MonoBehaviour
{
	[SerializeField]
	private InputField inputField;

	[SerializeField]
	private GameObject okState;

	[SerializeField]
	private GameObject wrongState;

	private Predicate<string> checkPredicate;

	/// <summary>
	/// Both events route to the same handler, so markers update while typing as well as on end of
	/// edit.
	/// </summary>
	private void OnEnable()
	{
		inputField.onEndEdit.AddListener(OnEndOrEdit);
		inputField.onValueChanged.AddListener(OnEndOrEdit);
	}

	private void OnDisable()
	{
		inputField.onEndEdit.RemoveAllListeners();
		inputField.onValueChanged.RemoveAllListeners();
	}

	private void OnEndOrEdit(string text)
	{
		Check();
	}

	public void ClearInput()
	{
		inputField.text = string.Empty;
	}

	public void SetCheckPredicate(Predicate<string> predicate)
	{
		checkPredicate = predicate;
	}

	/// <summary>
	/// With no predicate set, every value is valid. updateVisual set to false validates without
	/// touching the markers.
	/// </summary>
	public bool Check(bool updateVisual = true)
	{
		bool isValid = true;
		if (checkPredicate != null)
		{
			isValid = checkPredicate(TextValue);
		}
		if (updateVisual)
		{
			SetVisualState(isValid);
		}
		return isValid;
	}

	public void SetCharacterLimit(int limit)
	{
		inputField.characterLimit = limit;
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

	public void ClearVisual()
	{
		// Markers change only when both are assigned; if either is missing, nothing is shown or
		// hidden.
		if (!(okState == null) && !(wrongState == null))
		{
			okState.SetActive(false);
			wrongState.SetActive(false);
		}
	}

	public void SetVisualState(bool isOk)
	{
		if (!(okState == null) && !(wrongState == null))
		{
			okState.SetActive(isOk);
			wrongState.SetActive(!isOk);
		}
	}
}
