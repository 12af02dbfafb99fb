/*
 * Connect popup that hides by making its CanvasGroup transparent and ignoring input instead of
 * deactivating, trading visibility with the global loader.
 */
using UnityEngine;

public class NewsletterConnectToPopup : BasePopup
{
    private CanvasGroup _canvasGroup;

    private void Awake()
    {
        CacheComponents();
    }

    private void CacheComponents()
    {
        // A CanvasGroup is required on the same object; ShowPopup and HidePopup use it without a
        // null check.
        _canvasGroup = GetComponent<CanvasGroup>();
    }

    public void ShowPopup()
    {
        ScreenController.Instance.HideLoader();

        _canvasGroup.alpha = 1f;
        _canvasGroup.blocksRaycasts = true;
    }

    public void HidePopup()
    {
        ScreenController.Instance.ShowLoader();

        _canvasGroup.alpha = 0f;
        _canvasGroup.blocksRaycasts = false;
    }

    public void OnClosePopup()
    {
        ScreenController.Instance.HideCurrentPopup(true);
    }

    public override void OnStartPopup(Bundle bundle)
    {
        // Set before the base call so the base start logic already sees the popup as inner.
        isInnerPopup = true;
        base.OnStartPopup(bundle);
    }
}
