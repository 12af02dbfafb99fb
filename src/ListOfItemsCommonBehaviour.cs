/*
 * Base behaviour for the contact list panels: it exposes the most recently awoken panel as a
 * static instance, forwards search events to an overridable handler, and gives subclasses virtual
 * hooks for selection and list setup. LoadAllContactsFromServer builds one paged URL for each of
 * three contact sources and fetches all three at once. On success it queues
 * ThisWillBeExecutedOnTheMainThread on the main thread. That coroutine parses the three responses,
 * keeps contacts that have an address for the current channel and removes duplicates. It stores
 * deleted contacts in UserData as unsubscribed, appends the rest to deviceContactList, advances
 * the paging offset and calls SetUpListView. loadingContactsURL blocks a second request for the
 * same page until the first one finishes or fails.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;
using Newtonsoft.Json;
using UniRx;
using I2.Loc;

public class ListOfItemsCommonBehaviour : MonoBehaviour
{
    /// <summary>
    /// Search text sent as a filter in every contact URL; an empty string means no search.
    /// </summary>
    [SerializeField]
    public string enteredValue = string.Empty;
    /// <summary>
    /// The shown contacts, rebuilt with GetFilteredContactList from the whole accumulated list each
    /// time a page arrives.
    /// </summary>
    public List<GetContactsResponse.Contact> _subscribed;
    public List<GetContactsResponse.Contact> _selected;

    /// <summary>
    /// Paging offset put into each URL; it grows by 100 after a page that yields contacts, matching
    /// maxLimit.
    /// </summary>
    [SerializeField]
    public int pullRefreshOffset = 0;
    /// <summary>
    /// Passed to SetUpListView as refillCells when a page arrives, and read at the moment the
    /// coroutine is queued.
    /// </summary>
    public bool refreshCell = false;
    /// <summary>
    /// Phone URL of the batch in flight, or null when idle.
    /// </summary>
    private string loadingContactsURL;
    /// <summary>
    /// Contacts accumulated across pages; it must be non-null before a page arrives or a filter
    /// runs.
    /// </summary>
    public List<GetContactsResponse.Contact> deviceContactList;

    private static ListOfItemsCommonBehaviour _instance;
    /// <summary>
    /// Set in Awake, so it points to whichever subclass woke last.
    /// </summary>
    public static ListOfItemsCommonBehaviour Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        _instance = this;
    }

    protected virtual void OnEnable()
    {
        NewsletterSmsEvents.OnContactsSearchAction += OnContactSearchClick;
    }

    protected virtual void OnDisable()
    {
        NewsletterSmsEvents.OnContactsSearchAction -= OnContactSearchClick;
    }

    protected virtual void OnContactSearchClick(string enteredValue)
    {
    }

    public virtual void MoveToSubscribed(int itemIndex, string contactEmail)
    {

    }

    public virtual void MoveToUnSubscribed(int itemIndex, string contactEmail)
    {
    }

    public virtual void SetContactSelectState(string contactEmail, bool isSelected)
    {
    }

    public virtual List<GetContactsResponse.Contact> GetContactList()
    {
        return null;
    }

    public virtual bool IsUserCanSelectItem()
    {
        return false;
    }

    public virtual int GetListCount()
    {
        return 0;
    }


    public virtual void SetUpListView(int count, bool showEmptyListPlaceholder, bool refillCells)
    {

    }

    public virtual List<GetContactsResponse.Contact> GetListOfSelectedContacts()
    {
        return _selected;
    }

    /// <summary>
    /// Filters in two passes: first it drops contacts whose fullName matches any contact in
    /// UserData.DeviceContactUnsubscrined, then it drops those flagged isUnsubscribed. Example: for
    /// A, B, C with B stored as unsubscribed, the result is A, C. Matching is by name, so two
    /// contacts that share a name are both dropped. Both lists must be non-null.
    /// </summary>
    public List<GetContactsResponse.Contact> GetFilteredContactList()
    {
        // Remove unsubscribed
        var tempRemoveUnsubscribed = deviceContactList.Where(ah => UserData.Instance.DeviceContactUnsubscrined.All(h => !h.fullName.Equals(ah.fullName))).ToList();

        // Return user data unsubscribed
        return tempRemoveUnsubscribed.Where(item => !item.isUnsubscribed).ToList();
    }

    public void LoadAllContactsFromServer()
    {
        int maxLimit = 100;
        string channel = UserData.Instance.NewsletterSmsBuildingType;
        // The server expects "phone_number" as the channel for sms; other types pass through
        // unchanged.
        if (channel.Equals("sms"))
        {
            channel = "phone_number";
        }

        string requestURLphone = URLHelper.GetContactsURL(channel, NewsletterSmsConstants.PhoneContactsID, enteredValue, maxLimit, pullRefreshOffset);
        string requestURLgmail = URLHelper.GetContactsURL(channel, NewsletterSmsConstants.GmailContactsID, enteredValue, maxLimit, pullRefreshOffset);
        string requestURLyahoo = URLHelper.GetContactsURL(channel, NewsletterSmsConstants.YahooContactsID, enteredValue, maxLimit, pullRefreshOffset);
        // A page still on its way is not asked for again, so it cannot be appended twice.
        if (requestURLphone == loadingContactsURL)
            return;
        // The phone URL stands as the key for the whole batch of three.
        loadingContactsURL = requestURLphone;
        //Test purpose 
        Debug.Log("urlPhone: " + requestURLphone);
        Debug.Log("urlGmail: " + requestURLgmail);
        Debug.Log("urlYahoo: " + requestURLyahoo);

        // WhenAll emits once, with the bodies in argument order: [0] phone, then the two other
        // sources. A failure in any request sends the whole batch to the error handler.
        Observable.WhenAll(ObservableWWW.Get(requestURLphone, URLHelper.GetDefaultAuthoriazationHeaders()),
            ObservableWWW.Get(requestURLgmail, URLHelper.GetDefaultAuthoriazationHeaders()),
            ObservableWWW.Get(requestURLyahoo, URLHelper.GetDefaultAuthoriazationHeaders())).Subscribe(xs => {
            if (!RestController.Instance.GetResponseHandler().HasError(xs))
            {
                new System.Threading.Thread(() => {
                    System.Threading.Thread.CurrentThread.IsBackground = true;

                    UnityMainThreadDispatcher.Instance().Enqueue(ThisWillBeExecutedOnTheMainThread(xs, refreshCell));
                }).Start();
            }
            else
            {
                // Clearing the guard lets the same page be asked for again.
                loadingContactsURL = null;
            }
        }, ex => {
            loadingContactsURL = null;
            // On a failed request the loader is hidden and the exception message is shown as a
            // warning toast for 2 seconds.
            ScreenController.Instance.HideLoader();
            ScreenController.Instance.toast.ShowToast(ex.Message, SFErrorType.warning, 2f);
        });
    }

    public IEnumerator ThisWillBeExecutedOnTheMainThread(string[] xs, bool refreshCell)
    {
        Debug.Log(xs[0]);
        Debug.Log(xs[1]);
        Debug.Log(xs[2]);
        // Cleared first, so the next page can be requested as soon as this one is handled.
        loadingContactsURL = null;

        GetContactsResponse phoneList = JsonConvert.DeserializeObject<GetContactsResponse>(xs[0]);
        GetContactsResponse gmailList = JsonConvert.DeserializeObject<GetContactsResponse>(xs[1]);
        GetContactsResponse yahooList = JsonConvert.DeserializeObject<GetContactsResponse>(xs[2]);

        List<GetContactsResponse> contactsLists = new List<GetContactsResponse>();
        contactsLists.Add(phoneList);
        contactsLists.Add(gmailList);
        contactsLists.Add(yahooList);

        List<GetContactsResponse.Contact> deviceContacts = new List<GetContactsResponse.Contact>();
        List<GetContactsResponse.Contact> unsubscribedContacts = new List<GetContactsResponse.Contact>();

        foreach (GetContactsResponse lists in contactsLists) // contact | contact_delete in the response
        {
            // A missing deleted list becomes empty, so the Union and RemoveAll below don't fail.
            if (lists.data.contacts_deleted == null)
                lists.data.contacts_deleted = new List<GetContactsResponse.Contact>();

            var tempList = lists.data.contacts;
            // The union only lets one loop set emailPhoneData on both lists; contacts and
            // contacts_deleted are still added to separate lists below.
            tempList = lists.data.contacts.Union(lists.data.contacts_deleted).ToList();

            foreach (var contact in tempList)
            {
                switch (UserData.Instance.NewsletterSmsBuildingType)
                {
                    case "email":
                        contact.emailPhoneData = contact.email;
                        break;
                    case "sms":
                        contact.emailPhoneData = contact.phoneNumber;
                        break;
                }
            }
                     
            // Contacts with no address for the channel are dropped. Example: in sms mode, a
            // contact with only an email gets an empty emailPhoneData and is removed.
            lists.data.contacts.RemoveAll(item => string.IsNullOrEmpty(item.emailPhoneData));
            deviceContacts.AddRange(lists.data.contacts);

            lists.data.contacts_deleted.RemoveAll(item => string.IsNullOrEmpty(item.emailPhoneData));
            unsubscribedContacts.AddRange(lists.data.contacts_deleted);
        }

        // Remove duplicates created by union in contact_deleted w/ contact
        RemoveDuplicateContacts(deviceContacts);
        // The stored unsubscribed list is replaced only when this batch holds some, and it is then
        // replaced, not appended.
        RemoveDuplicateContacts(unsubscribedContacts);

        // Devide unsubscribed
        if (unsubscribedContacts.Count > 0)
        {
            foreach (var contact in unsubscribedContacts)
            {
                contact.isUnsubscribed = true;
            }
            UserData.Instance.DeviceContactUnsubscrined = unsubscribedContacts;
        }

        // An empty page leaves the offset and the view unchanged. Example: at offset 0, a batch
        // yielding 40 contacts moves the offset to 100 and adds 40 rows.
        if (deviceContacts.Count > 0)
        {
            pullRefreshOffset = pullRefreshOffset + 100;
            deviceContactList.AddRange(deviceContacts);
            _subscribed = GetFilteredContactList();
            SetUpListView(GetFilteredContactList().Count, true, refreshCell);
        }
        yield return null;

    }

    /// <summary>
    /// Keeps the first contact for each emailPhoneData in list order, so the phone source wins over
    /// later sources. The list is changed in place so the caller's reference still holds the
    /// result. Example: [a (phone), b, a (second source)] becomes [a (phone), b].
    /// </summary>
    private void RemoveDuplicateContacts(List<GetContactsResponse.Contact> deviceContacts)
    {
        if (deviceContacts.Count > 0)
        {
            var distinctContacts = deviceContacts.GroupBy(item => item.emailPhoneData).Select(x => x.First()).ToList();
            deviceContacts.Clear();
            deviceContacts.AddRange(distinctContacts);
        }
    }
}
