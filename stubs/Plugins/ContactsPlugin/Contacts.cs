// Stand-in for the device contacts plugin (ContactsPlugin): the stand-in device's address book is
// the file contacts.json under Application.persistentDataPath,
//   [{"name": "Ann Lee", "phones": ["+15550100"], "emails": ["ann@example.com"]}, ...]
// (no file: an empty address book). LoadContactsFromDevice reads it and answers on the main thread
// a frame later, as the native plugin does; an unreadable file is reported through onFailed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace ContactsPlugin
{
    public class PhoneContact { public string Number; }
    public class EmailContact { public string Address; }

    public class Contact
    {
        public string Id;
        public string Name;
        public List<PhoneContact> Phones = new List<PhoneContact>();
        public List<EmailContact> Emails = new List<EmailContact>();
    }

    public static class Contacts
    {
        class Entry { public string name; public List<string> phones; public List<string> emails; }

        public static string AddressBookPath => Path.Combine(Application.persistentDataPath, "contacts.json");
        public static List<Contact> ContactsFromDevice { get; private set; } = new List<Contact>();

        public static void LoadContactsFromDevice(Action onDone, Action<string> onFailed)
        {
            Engine.Post(() =>
            {
                List<Entry> entries;
                try
                {
                    entries = File.Exists(AddressBookPath)
                        ? JsonConvert.DeserializeObject<List<Entry>>(File.ReadAllText(AddressBookPath)) ?? new List<Entry>()
                        : new List<Entry>();
                }
                catch (Exception e) when (e is JsonException || e is IOException)
                {
                    onFailed?.Invoke(e.Message);
                    return;
                }
                ContactsFromDevice = entries.Select((e, i) => new Contact
                {
                    Id = (i + 1).ToString(),
                    Name = e.name ?? "",
                    Phones = (e.phones ?? new List<string>()).Select(p => new PhoneContact { Number = p }).ToList(),
                    Emails = (e.emails ?? new List<string>()).Select(a => new EmailContact { Address = a }).ToList(),
                }).ToList();
                onDone?.Invoke();
            });
        }

        /// <summary>The stand-in device is not an iPhone: there is no permission to ask for.</summary>
        public static void RequestForIOSPermissions() { }
    }
}
