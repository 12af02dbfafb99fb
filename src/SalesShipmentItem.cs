/*
 * Displays one row of the shipment list. InitItem picks one of two background sprites by index
 * parity, sets the row width, and sets six column widths from sizes. It then fills the text fields
 * from the stored sales history entry. A tap on the row opens that entry's tracking URL in the
 * system browser when the URL is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Seller Sales Manager Shipment Item
/// </summary>
public class SalesShipmentItem : MonoBehaviour {

    // Properties

	public RectTransform keyRect;
    public Text trackingNumberTxt;
    public Text firstNameTxt;
    public Text lastNameTxt;
    public Text orederTxt;
    public Text shipmentAdressTxt;
    public Text deliveryStatusTxt;

    public Image backgroundImg;
    public Sprite firstItemSprite;
    public Sprite secondItemSprite;

    private int idx;

    private SalesShipmentResponse.History salesHistory;

    public Color defaultStatusColor;
    public Color proceedStatusColor;
    public Color rejectStatusColor;

    // Public Methods

    /// <summary>
    /// Shipment item initialize.
    /// </summary>
    /// <param name="index">Index.</param>
    public void InitItem(SalesShipmentResponse.History salesHistory, List<float> sizes, float itemWidth, int index)
    {
        this.salesHistory = salesHistory;

        // Even rows (0, 2, 4) use firstItemSprite and odd rows use secondItemSprite, which gives
        // alternating stripes.
        if(index % 2 == 0)
        {
            backgroundImg.sprite = firstItemSprite;
        }
        else
        {
            backgroundImg.sprite = secondItemSprite;
        }

        GetComponent<RectTransform>().sizeDelta = new Vector2(itemWidth, GetComponent<RectTransform>().sizeDelta.y);
		// sizes must hold at least six widths. Entries 0 to 5 go to keyRect and then the five text
		// columns, in that order; only the widths change, and heights keep their current values.
		keyRect.sizeDelta = new Vector2 (sizes [0], keyRect.sizeDelta.y);
		firstNameTxt.GetComponent<RectTransform> ().sizeDelta = new Vector2 (sizes [1], firstNameTxt.GetComponent<RectTransform> ().sizeDelta.y);
		lastNameTxt.GetComponent<RectTransform> ().sizeDelta = new Vector2 (sizes [2], lastNameTxt.GetComponent<RectTransform> ().sizeDelta.y);
		orederTxt.GetComponent<RectTransform> ().sizeDelta = new Vector2 (sizes [3], orederTxt.GetComponent<RectTransform> ().sizeDelta.y);
		shipmentAdressTxt.GetComponent<RectTransform> ().sizeDelta = new Vector2 (sizes [4], shipmentAdressTxt.GetComponent<RectTransform> ().sizeDelta.y);
		deliveryStatusTxt.GetComponent<RectTransform> ().sizeDelta = new Vector2 (sizes [5], deliveryStatusTxt.GetComponent<RectTransform> ().sizeDelta.y);

        trackingNumberTxt.text = salesHistory.sf_tracking_number;
        firstNameTxt.text = salesHistory._billing_first_name;
        lastNameTxt.text = salesHistory._billing_last_name;
        orederTxt.text = salesHistory.order_id;
        shipmentAdressTxt.text = salesHistory.buyer_address;
        deliveryStatusTxt.text = salesHistory.status;

    }

    /// <summary>
    /// Raises the item click event.
    /// </summary>
    public void OnItemClick()
    {
        string url = salesHistory.tracking_url;

        // Does nothing when the tracking URL is null or empty.
        if (!string.IsNullOrEmpty(url))
        {
            Application.OpenURL(salesHistory.tracking_url);
        }
    }
}
