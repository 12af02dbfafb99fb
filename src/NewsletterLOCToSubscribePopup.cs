/*
 * Popup for contacts to subscribe, which starts hidden with the loader shown until ShowPopup is
 * called. Awake keeps the first instance as the static Instance. Visibility is switched through
 * the CanvasGroup's alpha and raycast blocking.
 */
using UnityEngine;

public class NewsletterLOCToSubscribePopup : BasePopup
{
    CanvasGroup _canvasGroup;

    static NewsletterLOCToSubscribePopup _instance;
    public static NewsletterLOCToSubscribePopup Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        if( _instance == null)
        {
            _instance = this;
        }
        else if( _instance != this)
        {
            // Destroy(this) removes only this component, not its GameObject.
            Destroy(this);
        }

        CacheComponents();
        HidePopup();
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
}
