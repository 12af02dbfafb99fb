/*
 * Popup for contacts already unsubscribed; unlike the to-subscribe popup, it keeps no static
 * instance.
 */
using UnityEngine;

public class NewsletterLOCUnsubscribedPopup : BasePopup
{
    CanvasGroup _canvasGroup;

    void Awake()
    {
        CacheComponents();
    }

    void CacheComponents()
    {
        _canvasGroup = GetComponent<CanvasGroup>();
    }

    public void ShowPopup()
    {
        ScreenController.Instance.HideLoader();
        _canvasGroup.alpha = 1f;
        _canvasGroup.blocksRaycasts = true;
    }

    void HidePopup()
    {
        ScreenController.Instance.ShowLoader();
        _canvasGroup.alpha = 0f;
        _canvasGroup.blocksRaycasts = false;
    }

    public void OnClosePopup()
    {
        ScreenController.Instance.HideCurrentPopup(true);
    }

    public void OnBackClick()
    {
        // The current popup closes first, then the to-subscribe popup is reopened over the map by
        // its name.
        ScreenController.Instance.HideCurrentPopup(true);
        ScreenController.Instance.ShowPopupOnMapOver("NewsletterLOCToSubscribePopup");
    }
}
