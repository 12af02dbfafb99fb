/*
 * Static event hub for the newsletter and SMS screens. Each public static Action field is paired
 * with a method that raises it only when a handler is attached, so raising an event with no
 * subscribers does nothing. Listeners add and remove handlers on the fields directly. Handlers run
 * synchronously inside the raising call, in the order they were added.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Newtonsoft.Json;

public class NewsletterSmsEvents
{
	// Tab Acces to Emails/Sms
	public static Action OnTabAccesToEmailsSmsClickAction;
	public static void OnTabAccesToEmailsSmsClick() {
		if (OnTabAccesToEmailsSmsClickAction != null) {
			OnTabAccesToEmailsSmsClickAction();
		}
	}

	// Tab Achive
	public static Action OnTabAchiveClickAction;
	public static void OnTabAchiveClick() {
		if (OnTabAchiveClickAction != null) {
			OnTabAchiveClickAction();
		}
	}

	// Category Cell
	public static Action<int, string, string, string> OnCreateNewCampaignAction;
	/// <summary>
	/// Passes the category id, icon URL, name and product total through unchanged; the total is a
	/// string.
	/// </summary>
	public static void OnCreateNewCampaignClick(int categoryId, string iconUrl, string name, string totalProducts) {
		if (OnCreateNewCampaignAction != null) {
			OnCreateNewCampaignAction(categoryId, iconUrl, name, totalProducts);
		}
	}

	// Contact List
	public static Action<string> OnContactsSearchAction;
	public static void OnContactsSearch(string enteredValue) {
		if(OnContactsSearchAction != null) {
			OnContactsSearchAction(enteredValue);
		}
	}

	// Selected Contact to be Send
	public static Action <int, int> OnSelectedContactToBeSendAction;
	/// <summary>
	/// Reports how many contacts are selected and the maximum allowed.
	/// </summary>
	public static void OnSelectedContactToBeSend(int selectedCount, int maxContacts)
	{
		if (OnSelectedContactToBeSendAction != null)
		{
			OnSelectedContactToBeSendAction(selectedCount,maxContacts);
		}
	}

	// Selected Contact to be Send DONE Button
	public static Action<int> OnSelectedContactsDoneAction;
	public static void OnSelectedContactsDone(int numberOfSelectedContacts)
	{
		if (OnSelectedContactsDoneAction != null)
		{
			OnSelectedContactsDoneAction(numberOfSelectedContacts);
		}
	}

	// Contacts list autoselect
	public static Action<bool> OnAutoselectClickAction;
	/// <summary>
	/// Handlers receive the new autoselect state.
	/// </summary>
	public static void OnAutoselectClick(bool status) {
		if (OnAutoselectClickAction != null) {
			OnAutoselectClickAction(status);
		}
	}

	public static Action OnUpdatePhoneConnectStateAction;
	/// <summary>
	/// The phone, Gmail and Yahoo connect-state events take no arguments; listeners must read the
	/// current state themselves.
	/// </summary>
	public static void OnUpdatePhoneConnectState()
	{
		if (OnUpdatePhoneConnectStateAction != null)
		{
			OnUpdatePhoneConnectStateAction();
		}
	}

	public static Action OnUpdateGmailConnectStateAction;
	public static void OnUpdateGmailConnectState()
	{
		if (OnUpdateGmailConnectStateAction != null)
		{
			OnUpdateGmailConnectStateAction();
		}
	}

	public static Action OnUpdateYahooConnectStateAction;
	public static void OnUpdateYahooConnectState()
	{
		if (OnUpdateYahooConnectStateAction != null)
		{
			OnUpdateYahooConnectStateAction();
		}
	}


	public static Action<bool> OnLoadContactsFromServerAction;
	/// <summary>
	/// The flag tells handlers whether to show the "contacts updated" popup after loading.
	/// </summary>
	public static void OnLoadContactsFromServer(bool showUpdatedPopup)
	{
		if (OnLoadContactsFromServerAction != null)
		{
			OnLoadContactsFromServerAction(showUpdatedPopup);
		}
	}

}
