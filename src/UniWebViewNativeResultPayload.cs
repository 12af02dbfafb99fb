/*
 * Serializable result record holding identifier, result code and data strings.
 */
using System;

[Serializable]
public class UniWebViewNativeResultPayload
{
    public string identifier;
    public string resultCode;
    public string data;
}
