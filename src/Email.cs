/*
 * Exposes the last-awoken Email through a static instance so other code can show or hide its
 * new-messages marker.
 */
using UnityEngine;

public class Email : MonoBehaviour
{
    public GameObject newMessages;

    private static Email _instance;

    public static Email Instance
    {
        get{return _instance;}
    }

    void Awake()
    {
        // Each Awake overwrites the instance, and it is null before the first Awake runs.
        _instance = this;
    }

    
    public void SetNewMessageLabel(bool IsActive)
    {
        newMessages.SetActive(IsActive);
    }
}
