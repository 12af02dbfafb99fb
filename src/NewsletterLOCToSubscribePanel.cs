/*
 * Lists the contacts still to subscribe in a recycling vertical scroll list, and lets the user
 * remove one by marking it deleted on the server. Start resets the inherited contact state, sizes
 * the list from the filtered contacts, shows the popup and requests contacts. A search clears the
 * loaded contacts and requests them again with the new text. Removal takes two steps:
 * MoveToUnSubscribed stores the target and sends the delete request, and OnContactUnsubscribed,
 * attached while enabled, applies the change when the response arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class NewsletterLOCToSubscribePanel : ListOfItemsCommonBehaviour
{
    [SerializeField]
    LoopVerticalScrollRect _listOfItemsScrollRect;

    [SerializeField]
    Text emptyListPlaceholderText;

    /// <summary>
    /// MoveToUnSubscribed stores the contact and index awaiting the delete response, and
    /// OnContactUnsubscribed reads them; a second removal before that response overwrites both.
    /// </summary>
    GetContactsResponse.Contact unsubscribeContact;

    int unsubscribeContactIndex;

    void Start()
    {
        deviceContactList = new List<GetContactsResponse.Contact>();
        enteredValue = string.Empty;
        _subscribed = GetFilteredContactList();
        SetUpListView(_subscribed.Count, true, false);
        NewsletterLOCToSubscribePopup.Instance.ShowPopup();
        LoadAllContactsFromServer();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        RestEvents.Instance.DeleteContactResponseAction += OnContactUnsubscribed;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        RestEvents.Instance.DeleteContactResponseAction -= OnContactUnsubscribed;
    }

    protected override void OnContactSearchClick(string enteredValue)
    {
        Debug.Log("On contact search click !!!! " + string.IsNullOrEmpty(enteredValue));
        refreshCell = true;
        pullRefreshOffset = 0;
        deviceContactList.Clear();
        this.enteredValue = enteredValue;
        LoadAllContactsFromServer();
    }

    public override void MoveToUnSubscribed(int itemIndex, string contactData)
    {
        ScreenController.Instance.ShowLoader();
        unsubscribeContactIndex = itemIndex;
        // First throws if no loaded contact has this e-mail or phone value; with duplicate values,
        // the first match is taken.
        unsubscribeContact = deviceContactList.First(item => item.emailPhoneData.Equals(contactData));
        DeleteContactRequest request = new DeleteContactRequest();
        request.is_deleted = 1;
        RestController.Instance.DeleteContact(unsubscribeContact.shopId, unsubscribeContact.socialNetworkId, unsubscribeContact.fullName, request);
    }

    public override void SetUpListView(int count, bool showEmptyListPlaceholder, bool refillCells)
    {
        // The empty-list placeholder shows only when the count is zero and the caller asks for it.
        if (count == 0 && showEmptyListPlaceholder)
        {
            emptyListPlaceholderText.gameObject.SetActive(true);
        }
        else
        {
            emptyListPlaceholderText.gameObject.SetActive(false);
        }

        _listOfItemsScrollRect.totalCount = count;

        // Cells are redrawn only when refillCells is true, as after a removal.
        if(refillCells)
            _listOfItemsScrollRect.RefreshCells();
    }

    public override int GetListCount()
    {
        return _listOfItemsScrollRect.totalCount;
    }

    public override List<GetContactsResponse.Contact> GetContactList()
    {
        return _subscribed;
    }

    public void OnUnsubscribedClick()
    {
        // The current popup is closed before the unsubscribed-contacts popup opens over the map.
        ScreenController.Instance.HideCurrentPopup(true);
        ScreenController.Instance.ShowPopupOnMapOver("NewsletterLOCUnsubscribedPopup");
    }

    void OnContactUnsubscribed(BaseResponse response)
    {
        unsubscribeContact.isUnsubscribed = true;
        UserData.Instance.DeviceContactUnsubscrined.Add(unsubscribeContact);
        // The stored index addresses _subscribed; the list is then resized with cells redrawn so
        // the removed row disappears.
        _subscribed.RemoveAt(unsubscribeContactIndex);
        SetUpListView(_subscribed.Count, true, true);

    }
}
