using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message over everything, hidden again after the given seconds.
/// </summary>
public class Toast : MonoBehaviour
{
    public Text messageText;

    /// <summary>
    /// Raised for each message shown.
    /// </summary>
    public event Action<string, SFErrorType> onShown;

    void Awake()
    {
        Hide();
    }

    public void ShowToast(string message, SFErrorType type = SFErrorType.info, float seconds = 2f)
    {
        messageText.text = message;
        messageText.gameObject.SetActive(true);
        CancelInvoke("Hide");
        Invoke("Hide", seconds);
        if (onShown != null)
        {
            onShown(message, type);
        }
    }

    void Hide()
    {
        messageText.gameObject.SetActive(false);
    }
}
