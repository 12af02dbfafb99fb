/*
 * Search bar and autoselect toggle for the recipient list. Awake labels the placeholder and header
 * for email or sms mode. While enabled, the toggle and the input's end-edit event are wired to
 * handlers that raise NewsletterSmsEvents: toggling sends the autoselect state, and a search sends
 * the input text. The list panels listen for these events.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewsletterAddRecipientsSearchPanel : MonoBehaviour
{
    [SerializeField]
    private Toggle _autoselectToggle;
    [SerializeField]
    private Text _placeHolderText;

    [SerializeField]
    private Text _emailSmsHeader;


    private Text _autoselectToggleText;

    private InputField _inputField;

    private void Awake()
    {
        CacheComponents();
        SetTextAccordingToBuildingType();
    }

    private void CacheComponents()
    {
        _autoselectToggleText = _autoselectToggle.GetComponentInChildren<Text>();
        _inputField = GetComponentInChildren<InputField>();
    }

    private void SetTextAccordingToBuildingType()
    {
        switch (UserData.Instance.NewsletterSmsBuildingType)
        {
            case "email":
                // Replace only changes text that contains the exact source substring, including
                // the leading space of " Phone".
                _placeHolderText.text = _placeHolderText.text.Replace(" Phone", "E-mail");
                _emailSmsHeader.text = "E-mail";
                break;

            case "sms":
                _placeHolderText.text = _placeHolderText.text.Replace("E-mail", " Phone");
                _emailSmsHeader.text = " Phone";
                break;
        }
    }

    private void OnEnable()
    {
        _autoselectToggle.onValueChanged.AddListener(OnAutoselectClick);
        _inputField.onEndEdit.AddListener(OnInputEnd);
    }

    private void OnDisable()
    {
        // RemoveAllListeners clears only listeners added in code, so listeners set in the
        // inspector stay.
        _autoselectToggle.onValueChanged.RemoveAllListeners();
        _inputField.onEndEdit.RemoveAllListeners();
    }

    private void OnAutoselectClick(bool isChosen)
    {
        Debug.Log("OnAutoselectClick: " + isChosen);
        string autoselectedText = I2.Loc.ScriptLocalization.button_newsletter_autoselected;
        string autoselectText = I2.Loc.ScriptLocalization.button_newsletter_autoselect;
        // Sets the toggle label to the localized autoselected or autoselect text.
        _autoselectToggleText.text = isChosen ? autoselectedText : autoselectText;
        NewsletterSmsEvents.OnAutoselectClick(isChosen);
    }

    public void OnSearchClick()
    {
        NewsletterSmsEvents.OnContactsSearch(_inputField.text);
    }

    public void OnInputTouch()
    {
        if (_inputField.interactable)
        {
            _inputField.Select();
            _inputField.ActivateInputField();
            // The placeholder is hidden while typing and shown again in OnInputEnd.
            _inputField.placeholder.gameObject.SetActive(false);
        }
    }

    private void OnInputEnd(string value)
    {
        // Finishing with empty text sends an empty search so the full list comes back. Non-empty
        // text waits for OnSearchClick.
        if (string.IsNullOrEmpty(value))
        {
            NewsletterSmsEvents.OnContactsSearch(value);
        }

        _inputField.placeholder.gameObject.SetActive(true);
    }
}
