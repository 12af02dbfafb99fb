/*
 * Product list popup. On wake it hides itself behind the loader until ShowPopup is called. It
 * keeps the bundle passed on start so other code can read it through CategoryBundle.
 */
using UnityEngine;

public class NewsletterListOfProductsPopup : BasePopup
{
    CanvasGroup _canvasGroup;


    static NewsletterListOfProductsPopup _instance;
    public static NewsletterListOfProductsPopup Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // Every new instance replaces the static reference, so Instance points at the most
        // recently woken one.
        _instance = this;
        CacheComponents();
        HidePopup();
    }

    [HideInInspector]
    public Bundle CategoryBundle { get; private set; }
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

    public void OnBackClick()
    {
        ScreenController.Instance.HideCurrentPopup(true);
    }
}
