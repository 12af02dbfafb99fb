/*
 * Shows one marketing template as a numbered title and description. A click opens the
 * add-collection popup with a bundle holding the template id, the shown title and description, and
 * the product count; the header panel reads the title and description keys back.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewsletterMarketingMessageItem : MonoBehaviour, IMarketingMessageItem
{
    [SerializeField]
    private Text _title;

    [SerializeField]
    private Text _message;

    private int _id;
    private int _numberOfProducts;

    public void InitItem(GetTemplatesEmailsSmsResponse.Templates template, int idx)
    {
        _id = template.id;
        _numberOfProducts = template.numberOfProducts;
        // idx is 0-based, so the first template shows as "1. " followed by its name.
        _title.text = (idx+1)+". " + template.name;
        _message.text = template.description;
    }

    public void OnItemClick()
    {
        Bundle bundle = new Bundle();
        bundle.AddKey("newsletter_sms_template_id_bundle_key", _id);
        bundle.AddKey("newsletter_add_collection_title_bundle_key", _title.text);
        bundle.AddKey("newsletter_add_collection_description_bundle_key", _message.text);
        bundle.AddKey("newsletter_add_collection_number_of_products_bundle_key", _numberOfProducts);
        ScreenController.Instance.ShowPopupOnMapOver("NewsletterAddCollectionPopup", bundle);
    }
}
