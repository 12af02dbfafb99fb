/*
 * Fills one row of the subscribed contacts list from ListOfItemsCommonBehaviour's shared list by
 * index. It shows a one-based number, the name (reversed when it holds Hebrew or Arabic letters)
 * and the email/phone text. When the row is toggled, it moves the contact to the unsubscribed
 * list.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class ListOfContactsItem : MonoBehaviour
{
    [SerializeField] private Text _number;
    [SerializeField] private Text _name;
    [SerializeField] private Text _emailPhoneNumber;

    private int _index;

    private void InitItem(int index, GetContactsResponse.Contact contact)
    {
        // The prefix increment makes the label one-based, and the comparison below then uses that
        // incremented value.
        _number.text = ++index + string.Empty;

        _name.text = UpdateNameRTL(contact.fullName);
        _emailPhoneNumber.text = contact.emailPhoneData;

        if (index == ListOfItemsCommonBehaviour.Instance.GetListCount() - 1)
        {
            ListOfItemsCommonBehaviour.Instance.LoadAllContactsFromServer();
        }
    }

    private string UpdateNameRTL(string name){
        // Reverses the whole string when any Hebrew or Arabic character appears; the name must not
        // be null, since Regex.IsMatch throws on null.
        if (Regex.IsMatch(name, @"\p{IsHebrew}") || Regex.IsMatch(name, @"\p{IsArabic}"))
        {
           name = FlipFont.Reverse(name);
        }

        return name;
    }

    public void ScrollCellIndex(int index)
    {
        _index = index;
        InitItem(index, ListOfItemsCommonBehaviour.Instance.GetContactList()[_index]);
    }

    public int GetIndex()
    {
        return _index;
    }

    public void OnSubscribeChange()
    {
        // Passes the shown emailPhoneData text along with the index, not the contact object.
        ListOfItemsCommonBehaviour.Instance.MoveToUnSubscribed(GetIndex(), _emailPhoneNumber.text);
    }
}
