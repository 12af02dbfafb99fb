/*
 * Fills one row of the unsubscribed list from the shared contact list by index. It shows a
 * one-based number, the name without RTL reversal and the email/phone text. When the row is
 * toggled, it sends the contact back through MoveToSubscribed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListOfContactsUnsubscribedItem : MonoBehaviour
{
    [SerializeField] private Text _orderNumber;
    [SerializeField] private Text _name;
    [SerializeField] private Text _emailPhone;

    private int _index;

    private void InitItem(int index, GetContactsResponse.Contact contact)
    {
        _orderNumber.text = ++index + string.Empty;
        _name.text = contact.fullName;
        _emailPhone.text = contact.emailPhoneData;
    }

    public void ScrollCellIndex(int index)
    {
        _index = index;
        // The index must be valid for whatever list GetContactList returns at that moment.
        InitItem(index, ListOfItemsCommonBehaviour.Instance.GetContactList()[_index]);
    }

    public int GetIndex()
    {
        return _index;
    }

    public void OnSubscribeChange()
    {
        ListOfItemsCommonBehaviour.Instance.MoveToSubscribed(GetIndex(), _emailPhone.text);
    }
}
