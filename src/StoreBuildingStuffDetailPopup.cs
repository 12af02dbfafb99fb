/*
 * Detail popup for one store product, opened from StoreStuffItem. It reads the product JSON,
 * texture, price and ids from the bundle, and the share button asks the REST controller for a
 * short product link. The link comes back through MapEvents.shareSocialLinkAction, which is
 * subscribed only while the popup is enabled; the handler marks the mission tutorial finished,
 * hides the loader and opens the native share sheet. While the tutorial is not complete, a hand
 * image bobs up and down until the tutorial-finished event hides it.
 */
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class StoreBuildingStuffDetailPopup : BasePopup
{
    public RawImage iconImage;
    public Text descritpionTxt;
    public Text priceTxt;
    public Image handImage;

    private string productId;
    private string subcategoryId;
    
    public override void OnStartPopup(Bundle bundle)
    {
        isInnerPopup = true;
        
        if (bundle != null && bundle.IsContainKey("store_building_stuff_data_bundle_key"))
        {
            GetProductPreviewResponse.ProductStuff productStuff = JsonConvert.DeserializeObject<GetProductPreviewResponse.ProductStuff>(bundle.GetValueStr("store_building_stuff_data_bundle_key"));
            descritpionTxt.text = productStuff.name;
            iconImage.texture = (Texture)bundle.GetValueObject("store_building_stuff_texture_bundle_key");
            // StoreStuffItem sends the price as a string already formatted to two decimals with
            // the margin included, so only the dollar sign is added here.
            priceTxt.text = "$" + bundle.GetValueStr("store_building_stuff_price_bundle_key");
            productId = bundle.GetValueStr("store_building_stuff_product_id_bundle_key");
            subcategoryId = bundle.GetValueStr("store_building_stuff_subcategory_id_bundle_key");
            
            ShowTutorial();
        }

        base.OnStartPopup(bundle);
    }

    private void OnEnable()
    {
        MapEvents.Instance.shareSocialLinkAction += OnShareLinkReponse;
        TutorialController.Instance.isTutorialMissionsFinishedAction += OnTutorialFinished;
    }

    private void OnDisable()
    {
        MapEvents.Instance.shareSocialLinkAction -= OnShareLinkReponse;
        TutorialController.Instance.isTutorialMissionsFinishedAction -= OnTutorialFinished;
    }

    public void OnCloseClick()
    {
        ScreenController.Instance.HideCurrentPopup(true);
    }

    public void OnShareClick()
    {                        
        // The loader stays up until OnShareLinkReponse arrives.
        ScreenController.Instance.ShowLoader();
        var request = new ProductShareLinkRequest();
        request.category_id = subcategoryId;
        request.product_id = productId;
        request.is_short_url = "1";
        Debug.Log("subcategoryId: " + subcategoryId);
        Debug.Log("productId: " + productId);
        RestController.Instance.GetProductShareLinkRequest(ShareUrlType.PRODUCT, SocialNetworkType.none, request);
    }

    public void OnShareLinkReponse(SocialNetworkType type, string link, string imageLink, string title)
    {
        Debug.Log("OnShareLinkReponse 0");
        TutorialController.Instance.MissionTutorialFinished();
        ScreenController.Instance.HideLoader();
        
        Debug.Log("link: " + link);
        
        // Shares text only: the title and link joined by a space, with no file attached.
        NativeShare.Share(title + " " + link, null, null, string.Empty, "text/html", true, "Select sharing app");
    }

    public void ShowTutorial()
    {
        if (!TutorialController.Instance.IsTutorialCompleted())
        {
            handImage.gameObject.SetActive(true);

            //tweener
            {
                Sequence sequence = DOTween.Sequence();

                // Relative moves: up 100 over 0.5 s, then down 100 over the next 0.5 s, looping
                // forever, so the hand returns to its start on each cycle.
                sequence.Insert(0f, handImage.rectTransform.DOAnchorPosY(100f, 0.5f).SetRelative());
                sequence.Insert(0.5f, handImage.rectTransform.DOAnchorPosY(-100f, 0.5f).SetRelative());
                sequence.SetLoops(-1);
            }
        }
        else
        {
            handImage.gameObject.SetActive(false);
        }
    }

    public void OnTutorialFinished(bool isFinished)
    {
        // Only a true flag hides the hand; false leaves it as it is.
        if (isFinished)
        {
            handImage.gameObject.SetActive(false);
        }
    }
}
