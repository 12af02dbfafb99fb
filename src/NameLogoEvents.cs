/*
 * Relays logo editor changes, a chosen font or a preview item index, to listeners through static
 * events. Instance returns the object whose Awake ran last, and each On method does nothing when
 * no handler is subscribed.
 */
using UnityEngine;
using System;

public class NameLogoEvents : MonoBehaviour
{
    private static NameLogoEvents _instance;
    public static NameLogoEvents Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    public static event Action<Font> logoFontChangedEvent;
    public void OnFontChanged(Font font)
    {
        if (logoFontChangedEvent != null)
        {
            logoFontChangedEvent(font);
        }
    }

    public static event Action<int> logoPreviewItemChangedEvent;
    public void OnLogoPreviewItemChanged(int item)
    {
        if (logoPreviewItemChangedEvent != null)
        {
            logoPreviewItemChangedEvent(item);
        }
    }
}
