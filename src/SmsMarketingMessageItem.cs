/*
 * One row in the list of SMS templates. A click opens the next step for its template id. Templates
 * whose message contains a category placeholder first go to the collection popup with their
 * product count. All others go straight to SmsCreateCampaignPopup.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmsMarketingMessageItem : MonoBehaviour, IMarketingMessageItem
{
    [SerializeField]
    private Text _title;

    [SerializeField]
    private Text _message;

    private int _id;
    private int _numberOfProducts;
    private GetTemplatesEmailsSmsResponse.Templates template;
    private bool isCollectionSelectable;

    public void InitItem(GetTemplatesEmailsSmsResponse.Templates template, int idx)
    {
        this.template = template;
        GetTemplatesEmailsSmsResponse.Templates camp = template;
        // A template counts as needing a collection when its message contains the literal
        // "{category_name}".
        isCollectionSelectable = template.message.Contains("{category_name}");
        _numberOfProducts = template.numberOfProducts;
        _id = template.id;
        string name = string.IsNullOrEmpty(template.name) ? "NO TITLE FROM SERVER" : template.name;
        // Rows are numbered from one, so idx 0 shows as "1. name". This numbered text is also what
        // goes into the bundle as the title.
        _title.text = idx + 1 + ". " + name;
        // Empty server values get fixed fallback text so the row is never blank.
        _message.text = string.IsNullOrEmpty(template.description) ? "NO DESCRIPTION FROM SERVER" : template.description;
        
    }

    public void OnItemClick()
    {
        if (isCollectionSelectable)
        {
            Bundle bundle = new Bundle();
            bundle.AddKey("newsletter_sms_template_id_bundle_key", _id);
            bundle.AddKey("newsletter_add_collection_title_bundle_key", _title.text);
            bundle.AddKey("newsletter_add_collection_description_bundle_key", _message.text);
            // Only the collection path passes the product count.
            bundle.AddKey("newsletter_add_collection_number_of_products_bundle_key", _numberOfProducts);

            ScreenController.Instance.ShowPopupOnMapOver("NewsletterAddCollectionPopup", bundle);
        }
        else
        {
            Bundle bundle = new Bundle();
            bundle.AddKey("newsletter_sms_template_id_bundle_key", _id);
            bundle.AddKey("newsletter_add_collection_title_bundle_key", _title.text);
            bundle.AddKey("newsletter_add_collection_description_bundle_key", _message.text);

            ScreenController.Instance.ShowPopupOnMapOver("SmsCreateCampaignPopup", bundle);
        }
    }
}
