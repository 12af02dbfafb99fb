using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Tells whether the game server can be reached: any HTTP answer counts as a connection, a
/// network failure as none.
/// </summary>
public class InternetConnectionChecker : MonoBehaviour
{
    public static InternetConnectionChecker Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void CheckInternetConnection(Action<bool> onChecked)
    {
        StartCoroutine(Check(onChecked));
    }

    IEnumerator Check(Action<bool> onChecked)
    {
        var request = UnityWebRequest.Get(URLHelper.ServerUrl);
        yield return request.SendWebRequest();
        onChecked(!request.isNetworkError);
    }
}
