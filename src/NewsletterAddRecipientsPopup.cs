/*
 * Popup holding the recipient selection. It keeps a single static instance and shows or hides
 * itself through its CanvasGroup. It closes through ScreenController and runs a tutorial check
 * once its open animation ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewsletterAddRecipientsPopup : BasePopup
{
    [SerializeField]
    private NewsletterAddRecipientsSelectedPanel newsletterAddRecipientsSelectedPanel;

    private CanvasGroup _canvasGroup;

    private static NewsletterAddRecipientsPopup _instance;
    public static NewsletterAddRecipientsPopup Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        // The first instance is kept. A later one destroys only this component, not its
        // GameObject, and still caches its CanvasGroup.
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(this);
        }
        CacheComponents();
    }

    private void CacheComponents()
    {
        _canvasGroup = GetComponent<CanvasGroup>();
    }

    public void ShowPopup()
    {
        ScreenController.Instance.HideLoader();
        // Full alpha with raycasts blocked makes the popup visible and clickable. HidePopup
        // reverses both and shows the loader instead.
        _canvasGroup.alpha = 1f;
        _canvasGroup.blocksRaycasts = true;
    }

    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);
    }

  
    private void HidePopup()
    {
        ScreenController.Instance.ShowLoader();
        _canvasGroup.alpha = 0f;
        _canvasGroup.blocksRaycasts = false;
    }

    public void OnClosePopup()
    {
        ScreenController.Instance.HideCurrentPopup(isAnimated: true);
    }

    public override void OnOpenAnimationEnd()
    {
        base.OnOpenAnimationEnd();
        TutorialController.Instance.CheckLastTutorialStepIfMustSelectContact();
    }

    public NewsletterAddRecipientsSelectedPanel GetAddRecipientsSelectedPanel()
    {
        return newsletterAddRecipientsSelectedPanel;
    }
}
