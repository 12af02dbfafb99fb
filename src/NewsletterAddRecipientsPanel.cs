/*
 * Recipient picker. Start resets the selection, reads the recipient cap from UserData for email or
 * sms mode, and loads the first page of contacts. A search resets paging and reloads from the
 * server. Autoselect either picks random distinct contacts up to the cap or clears the selection.
 * Each selection is kept twice, as isSelectedToSend flags on _subscribed and as entries in
 * _selected. Every change broadcasts the selected count and the cap through
 * OnSelectedContactToBeSend.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using System;

public class NewsletterAddRecipientsPanel : ListOfItemsCommonBehaviour
{
    [SerializeField]
    private LoopVerticalScrollRect _loopVerticaScrollRect;

    /// <summary>
    /// Stays 0 when there is no NewsletterSmsPopup instance; then IsUserCanSelectItem refuses every
    /// selection.
    /// </summary>
    private int _maxNumberOfRecipients;
    private int selectedCount;

    [SerializeField]
    private GameObject placeholderText;

    private void Start()
    {
        Debug.Log("Start");
        // Resets the shared state before loading. deviceContactList must exist before
        // GetFilteredContactList and LoadAllContactsFromServer run.
        enteredValue = string.Empty;
        selectedCount = 0;
        UserData.Instance.SelectedContacts.Clear();
        _selected = new List<GetContactsResponse.Contact>();
        deviceContactList = new List<GetContactsResponse.Contact>();

        _subscribed = GetFilteredContactList();
        if (NewsletterSmsPopup.Instance != null && !NewsletterSmsPopup.Instance.IsSmsBuilding())
        {
            // int.Parse throws if the stored cap isn't a number.
            _maxNumberOfRecipients = int.Parse(UserData.Instance.NewsletterMaxNofRecipients);
        }
        else if (NewsletterSmsPopup.Instance != null && NewsletterSmsPopup.Instance.IsSmsBuilding())
        {
            _maxNumberOfRecipients = int.Parse(UserData.Instance.SmsMaxNofRecipients);
        }

	    if (_subscribed != null && _subscribed.Count > 0)
	    {
		    SetMaxNumberOfRecipients();
		    SetUpListView(_subscribed.Count, false, true);
	    }

        LoadAllContactsFromServer();

        NewsletterSmsEvents.OnSelectedContactToBeSend(_selected.Count, _maxNumberOfRecipients);
    }

    /// <summary>
    /// Replaces the cap and rebroadcasts it with the current selection count.
    /// </summary>
    public void UpdateTotalCount(int totalCount)
    {
        _maxNumberOfRecipients = totalCount;
        NewsletterSmsEvents.OnSelectedContactToBeSend(_selected.Count, _maxNumberOfRecipients);
    }

    private void SetMaxNumberOfRecipients()
    {
        if (_maxNumberOfRecipients > _subscribed.Count)
        {
            UpdateMaxNumberOfRecipients();
        }
    }

    private void UpdateMaxNumberOfRecipients()
    {
    }


    protected override void OnEnable()
    {
        base.OnEnable();
        NewsletterSmsEvents.OnAutoselectClickAction += OnAutoselectClick;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        NewsletterSmsEvents.OnAutoselectClickAction -= OnAutoselectClick;
    }

    private void OnAutoselectClick(bool status)
    {
        if (_subscribed.Count < 1)
        {
            return;
        }

        // true selects at random from scratch; false clears every selection.
        if (status)
        {
            _selected.Clear();
            // Reset
            foreach (var email in _subscribed)
            {
                email.isSelectedToSend = false;
            }

            // Prevent random reselected
            int rangeNumber = _maxNumberOfRecipients;
            if (rangeNumber > _subscribed.Count)
            {
                rangeNumber = _subscribed.Count;
            }
            List<int> rangeNum = new List<int>();

            //Get unique random number to get selected items by index
            while (rangeNum.Count < rangeNumber)
            {
                // Random.Range with ints excludes the maximum, so indices run from 0 to Count-1.
                // Repeats are redrawn.
                int randIndex = UnityEngine.Random.Range(0, _subscribed.Count);

                if (!rangeNum.Contains(randIndex))
                {
                    rangeNum.Add(randIndex);
                }
            }
            foreach (var rangeIndex in rangeNum)
            {
                SelectContactByRandomIndex(rangeIndex);
            }
            Debug.Log("rangeNumb " + rangeNum.Count);
        }
        else
        {
            _subscribed.Where(item => item.isSelectedToSend).ToList().ForEach(item => { item.isSelectedToSend = false; });
            _selected.Clear();
        }

        // Redraws the visible cells without changing the count or the scroll position.
        _loopVerticaScrollRect.RefreshCells();
        NewsletterSmsEvents.OnSelectedContactToBeSend(_selected.Count, _maxNumberOfRecipients);
    }

    private void SelectContactByRandomIndex(int randomIndex)
    {
        _selected.Add(_subscribed[randomIndex]);
        // Flags the first contact with the same address, which after deduplication is the contact
        // just added.
        _subscribed.First(item => item.emailPhoneData.Equals(_subscribed[randomIndex].emailPhoneData)).isSelectedToSend = true;
    }

    /// <summary>
    /// Checks before a new selection is added, so this path never goes past the cap. Example: with
    /// a cap of 10 and 10 selected, it shows a toast and returns false.
    /// </summary>
    public override bool IsUserCanSelectItem()
    {
        if (_selected.Count < _maxNumberOfRecipients)
        {
            return true;
        }
        else
        {
            ScreenController.Instance.toast.ShowToast("You can't select more contacts, please deselect one of them\r\n ", SFErrorType.warning, 2);
            return false;
        }
    }

    /// <summary>
    /// The placeholder follows count alone. refillCells false keeps the scroll position when a page
    /// is appended.
    /// </summary>
    public override void SetUpListView(int count, bool showEmptyListPlaceholder, bool refillCells)
    {
        if (count > 0)
        {
            placeholderText.SetActive(false);
        }
        else
        {
            placeholderText.SetActive(true);
        }
        
        _loopVerticaScrollRect.totalCount = count;
        if (refillCells)
        {
            _loopVerticaScrollRect.RefillCells(0);
        }
    }

    protected override void OnContactSearchClick(string enteredValue)
    {
        // A new search starts from offset 0 with an empty accumulated list, so the results replace
        // the old list and the view refills from the top. refreshCell stays true for later pages.
        refreshCell = true;
        pullRefreshOffset = 0;
        deviceContactList.Clear();
        this.enteredValue = enteredValue;
        LoadAllContactsFromServer();
    }
    
    public override void SetContactSelectState(string contactEmail, bool isSelected)
    {
        // Looks up the contact by emailPhoneData, so in sms mode the argument is a phone number.
        // First throws if no contact matches.
        _subscribed.First(item => item.emailPhoneData.Equals(contactEmail)).isSelectedToSend = isSelected;
        if (isSelected)
        {
            selectedCount++;
            _selected.Add(_subscribed.First(item => item.emailPhoneData.Equals(contactEmail)));
        }
        else
        {
            selectedCount--;
            _selected.Remove(_subscribed.First(item => item.emailPhoneData.Equals(contactEmail)));
        }

        Debug.Log("_selected.Count: " + _selected.Count);
        NewsletterSmsEvents.OnSelectedContactToBeSend(_selected.Count, _maxNumberOfRecipients);
    }

    public override List<GetContactsResponse.Contact> GetContactList()
    {
        return _subscribed;
    }

    public override int GetListCount()
    {
        // Returns whatever count SetUpListView last set on the scroll rect.
        return _loopVerticaScrollRect.totalCount;
    }

    public override List<GetContactsResponse.Contact> GetListOfSelectedContacts()
    {
        return _selected;
    }


}
