/*
 * Shows the unsubscribed contacts stored in UserData in a looping scroll list, filters them by
 * search text, and restores one on request. MoveToSubscribed remembers the contact at the tapped
 * row and sends the restore request. When the restore response event fires, OnContactRestored
 * removes that contact from UserData and from the shown list, then rebuilds the view. Its private
 * GetFilteredContactList and SetUpListView hide the base versions, so calls made inside this class
 * use them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;


public class ListOfItemsToConnectUnsubscribedPanel : ListOfItemsCommonBehaviour
{
    [SerializeField]
    private LoopVerticalScrollRect _loopVerticaScrollRect;
    /// <summary>
    /// Rows currently shown: either the full filtered list or a search subset. Row indices point
    /// into this list.
    /// </summary>
    private List<GetContactsResponse.Contact> _unsubscribed;

    /// <summary>
    /// Links the restore request to its response handler.
    /// </summary>
    private GetContactsResponse.Contact restoreContact;

    private void Start()
    {
        // With no stored list the view is never set up and _unsubscribed stays null.
        if (UserData.Instance.DeviceContactUnsubscrined == null ) // No unsubscribed list
        {
            return;
        }
        _unsubscribed = GetFilteredContactList();
        SetUpListView(_unsubscribed.Count);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        RestEvents.Instance.RestoreContactResponseAction += OnContactRestored;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        RestEvents.Instance.RestoreContactResponseAction -= OnContactRestored;
    }

    private List<GetContactsResponse.Contact> GetFilteredContactList()
    {
        // Keeps only the stored contacts flagged isUnsubscribed.
        return  UserData.Instance.DeviceContactUnsubscrined.Where(item => item.isUnsubscribed).ToList();
    }

    private void SetUpListView(int count)
    {
        // Resets the scroll position to the top and rebuilds the rows from index 0.
        _loopVerticaScrollRect.totalCount = count;
        _loopVerticaScrollRect.content.anchoredPosition = Vector2.zero;
        _loopVerticaScrollRect.RefillCells(0); // By Index
    }

    public override void MoveToSubscribed(int itemIndex, string contactEmail)
    {
        ScreenController.Instance.ShowLoader();
        // The index counts into the shown list, so it lines up with the shown row.
        restoreContact = _unsubscribed[itemIndex];

        // Make a api called using rest to move contact to subscribed list
        DeleteContactRequest deleteContactReq = new DeleteContactRequest();
        deleteContactReq.is_deleted = 0;
        RestController.Instance.DeleteContact(restoreContact.shopId, restoreContact.socialNetworkId, restoreContact.fullName, deleteContactReq);
    }

    protected override void OnContactSearchClick(string enteredValue)
    {
        if (string.IsNullOrEmpty(enteredValue))
        {
            _unsubscribed = GetFilteredContactList();
        }
        else
        {
            // A contact matches when the text appears in its address or its full name, compared
            // case-insensitively in the current culture. Example: "ann" matches "Joanna".
            var tempUnsubscribed = GetFilteredContactList().Where(contact => contact.emailPhoneData.CaseInsensitiveContains(enteredValue, StringComparison.CurrentCultureIgnoreCase)
                                                                            || contact.fullName.CaseInsensitiveContains(enteredValue, StringComparison.CurrentCultureIgnoreCase)).ToList();
            _unsubscribed = tempUnsubscribed;
        }

        SetUpListView(_unsubscribed.Count);
    }

    public override List<GetContactsResponse.Contact> GetContactList()
    {
        return _unsubscribed;
    }

    /// <summary>
    /// The response content isn't checked; any restore response removes the remembered contact.
    /// </summary>
    private void OnContactRestored(BaseResponse response)
    {
        // Both lists lose the same restored contact, wherever it sits in each.
        UserData.Instance.DeviceContactUnsubscrined.Remove(restoreContact);
        _unsubscribed.Remove(restoreContact);
        SetUpListView(_unsubscribed.Count);
    }

}
