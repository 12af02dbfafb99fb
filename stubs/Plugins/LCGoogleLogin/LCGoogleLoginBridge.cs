// Stand-in for LCGoogleLogin's LCGoogleLoginBridge (native Google Sign-In): a sign-in service that
// signs in one local test user by asking the sign-in stand-in
//   GET https://accounts.google.com/__signin?client_id=..&scopes=a,b&server_auth_code=0|1
// answered {"user_id", "user_name", "email", "access_token", "refresh_token"?, "server_auth_code"?};
// the engine routes that host to the GameServer stand-in. The callback runs on the main thread.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;

public static class LCGoogleLoginBridge
{
    static string clientId = "";
    static JObject user; // the signed-in account, null when signed out

    public static void InitWithClientID(string clientID) => clientId = clientID ?? "";

    /// <summary>A silent sign-in only renews an account already signed in, as on a device with no UI shown.</summary>
    public static bool LoginUser(Action<bool> callback, bool isSilent, bool requestServerAuthCode = false, bool forceCodeForeRefreshToken = false, List<string> requestedScopes = null)
    {
        if (isSilent && user == null)
        {
            Engine.Post(() => callback?.Invoke(false));
            return true;
        }
        var url = "https://accounts.google.com/__signin?client_id=" + Uri.EscapeDataString(clientId)
                  + "&scopes=" + Uri.EscapeDataString(string.Join(",", requestedScopes ?? new List<string>()))
                  + "&server_auth_code=" + (requestServerAuthCode ? "1" : "0");
        WebLayer.Send("GET", url, null, null, reply =>
        {
            var ok = false;
            if (reply.error == null)
            {
                try
                {
                    var signedIn = JObject.Parse(reply.text);
                    ok = !string.IsNullOrEmpty((string)signedIn["user_id"]);
                    if (ok) user = signedIn;
                }
                catch (JsonException e) { Debug.LogWarning("Google sign-in reply unreadable: " + e.Message); }
            }
            else Debug.LogWarning("Google sign-in failed: " + reply.error);
            callback?.Invoke(ok);
        });
        return true;
    }

    public static void LogoutUser() => user = null;

    public static string GSIUserName() => Field("user_name");
    public static string GSIUserID() => Field("user_id");
    public static string GSIEmail() => Field("email");
    public static string GSIAccessToken() => Field("access_token");
    public static string GSIRefreshToken() => Field("refresh_token");
    public static string GSIServerAuthCode() => Field("server_auth_code");

    static string Field(string name) => (string)user?[name];
}
