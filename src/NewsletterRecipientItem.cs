/*
 * Fills one recycled contact row with a number, name, e-mail or phone, and a select button,
 * reading from ListOfItemsCommonBehaviour.Instance. Tapping the row toggles the contact's send
 * selection, found by its displayed e-mail or phone. Deselecting always goes through; selecting
 * needs IsUserCanSelectItem to return true.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using System.Linq;

public class NewsletterRecipientItem :  MonoBehaviour
{
	[SerializeField]
	Text	_orderNumber;
	[SerializeField]
	Text	_name;
	[SerializeField]
	Text	_emailPhone;

	[SerializeField]
	Button _selectButton;

	[SerializeField]
	Text _selectButtonState;

	[SerializeField]
	Sprite _selectSprite;

	[SerializeField]
	Sprite _selectedSprite;

	int	_index;

	void InitItem(int index, GetContactsResponse.Contact contact)
	{
		// index is increased in place, so the row shows a 1-based number and the check below uses
		// it. For index 18 the row shows 19, and with 20 items a load is requested.
		_orderNumber.text = (index += 1) + string.Empty;
		_name.text = contact.fullName;
		_emailPhone.text = contact.emailPhoneData;
		SetSelectedState(contact.isSelectedToSend);
		if( index == ListOfItemsCommonBehaviour.Instance.GetListCount() - 1)
		{
			ListOfItemsCommonBehaviour.Instance.LoadAllContactsFromServer();
		}
	}

	#region PublicAPI
	public void ScrollCellIndex(int index)
	{
		_index = index;
		InitItem(index, ListOfItemsCommonBehaviour.Instance.GetContactList()[_index]);

	}

	public void OnItemClick()
	{
		// First throws if no contact matches the shown text; with duplicate values, the first
		// match decides.
		bool isSelected = ListOfItemsCommonBehaviour.Instance.GetContactList().First(item => item.emailPhoneData.Equals(_emailPhone.text)).isSelectedToSend;
		
		// The stored flag, not the button's look, decides whether this tap deselects or selects.
		if ( isSelected)
		{
			SetSelectedState(false);
			OnValueChanged(false);
		}
		else if(ListOfItemsCommonBehaviour.Instance.IsUserCanSelectItem())
		{
			SetSelectedState(true);
			OnValueChanged(true);
		}
	}

	void SetSelectedState(bool status)
	{
		if ( status)
		{
			_selectButtonState.text = I2.Loc.ScriptLocalization.button_sms_contacts_selected;	
			_selectButton.image.sprite = _selectedSprite;
		}
		else
		{
			_selectButtonState.text = I2.Loc.ScriptLocalization.button_sms_contacts_select;
			_selectButton.image.sprite = _selectSprite;
		}
	}

	void OnValueChanged(bool isChosen)
	{
		// The contact is identified by its displayed e-mail or phone text, not by the row index.
		ListOfItemsCommonBehaviour.Instance.SetContactSelectState(_emailPhone.text, isChosen);
	}

	public int GetIndex()
	{
		return _index;
	}
	#endregion
}
