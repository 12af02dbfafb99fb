/*
 * Fills the header's title and description texts at Start from the bundle stored by the
 * add-collection popup singleton, so that popup must already have received the bundle.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddCollectionHeaderPanel : MonoBehaviour
{
    [SerializeField]
    private Text _titleText;

    [SerializeField]
    private Text _descriptionText;

    private void Start()
    {
        SetUiData();
    }

    private void SetUiData()
    {
        Bundle bundle = NewsletterAddCollectionPopup.Instance.MarketingItemData;

        _titleText.text = bundle.GetValueStr("newsletter_add_collection_title_bundle_key");
        _descriptionText.text = bundle.GetValueStr("newsletter_add_collection_description_bundle_key");
    }
}
