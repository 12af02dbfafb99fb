/*
 * Holds a coroutine that waits 0.1 seconds and then asks for iOS contacts permission.
 */
using UnityEngine;
using ContactsPlugin;
using System.Collections.Generic;

public class DeviceContactsPermissionController : MonoBehaviour
{
    void Start()
    {
    }

    System.Collections.IEnumerator CheckPermissionAfterDelay()
    {
        yield return new WaitForSeconds(0.1f);
        Contacts.RequestForIOSPermissions();
    }
}
