/*
 * Drives the newsletter contact search box. On wake it caches the child InputField and switches
 * the placeholder and header wording between e-mail and phone by the user's newsletter building
 * type. It passes search text to NewsletterSmsEvents.OnContactsSearch from the search button, or
 * when an edit ends empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewsletterLOCSearchPanel : MonoBehaviour
{
    [SerializeField]
    Text _placeHolderText;

    [SerializeField]
    Text _emailSmsHeader;

    InputField _inputField;

    void Awake()
    {
        CacheComponents();
        SetTextAccordingToBuildingType();
    }

    void CacheComponents()
    {
        _inputField = GetComponentInChildren<InputField>();
    }

    void SetTextAccordingToBuildingType()
    {
        // Any value other than "email" or "sms" leaves both texts as they were authored.
        switch (UserData.Instance.NewsletterSmsBuildingType)
        {
            case "email":
                // Replace changes only the matching substring, so a placeholder without " Phone"
                // stays as it is.
                _placeHolderText.text = _placeHolderText.text.Replace(" Phone", "E-mail");
                _emailSmsHeader.text = "E-mail";
                break;
            case "sms":
                _placeHolderText.text = _placeHolderText.text.Replace("E-mail", " Phone");
                _emailSmsHeader.text = " Phone";
                break;
            default:
                break;
        }
    }

    void OnEnable()
    {
        _inputField.onEndEdit.AddListener(OnInputEnd);
    }

    void OnDisable()
    {
        // This removes every onEndEdit listener, not only OnInputEnd.
        _inputField.onEndEdit.RemoveAllListeners();
    }

    public void OnSearchClick()
    {
        NewsletterSmsEvents.OnContactsSearch(_inputField.text);
    }

    public void OnInputTouch()
    {
        // Only an interactable field takes focus; the placeholder hidden here is shown again in
        // OnInputEnd.
        if (_inputField.interactable)
        {
            _inputField.Select();
            _inputField.ActivateInputField();
            _inputField.placeholder.gameObject.SetActive(false);
        }
    }

    void OnInputEnd(string value)
    {
        // An edit that ends empty sends an empty search, so clearing the box triggers a search;
        // non-empty text is searched only through OnSearchClick.
        if (string.IsNullOrEmpty(value))
        {
            NewsletterSmsEvents.OnContactsSearch(value);
        }
        _inputField.placeholder.gameObject.SetActive(true);
    }
	
}
