/*
 * Popup for choosing products. It is reached through a static Instance and keeps the bundle it was
 * started with in CategoryBundle, which only OnStartPopup sets.
 */
using UnityEngine;

public class NewsletterListOfProductsToSelectPopup : BasePopup
{
    [HideInInspector]
    public Bundle CategoryBundle { get; private set; }
    CanvasGroup _canvasGroup;

    static NewsletterListOfProductsToSelectPopup _instance;
    public static NewsletterListOfProductsToSelectPopup Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // The first instance to wake becomes Instance; Destroy takes effect at frame end, so a
        // later instance still runs the rest of Awake.
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(this);
        }

        CacheComponents();
        // The popup starts transparent, ignoring raycasts, with the loader shown; ShowPopup
        // reverses all three.
        HidePopup();
    }

    public override void OnStartPopup(Bundle bundle)
    {
        CategoryBundle = bundle;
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
