/*
 * Sends the given contacts as a JSON array under the contacts key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class SaveContactsFromDeviceRequest
{
    #region API vars names

    [JsonProperty("contacts")]
    public List<GetContactsResponse.Contact> contacts { get; set; }

    #endregion
}
