/*
 * Shows the sales shipment history as a list, or an empty placeholder when there is none.
 * OnStartPopup deserializes the JSON string from the bundle, builds the list and selects the
 * airport delivery category in the top panel. Awake stores the instance for static access.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public class AirportDeliveryPopup : BasePopup
{
	private List<string> strTestList;

    public Transform content;
	public GameObject itemPrefab;
	public GameObject emptyPlaceholder;
	public List<float> sizeOfTextItem;
	private float itemWidth;
	private List<SalesShipmentResponse.History> salesShipmentHistoryList;


	private static AirportDeliveryPopup _instance;
	public static AirportDeliveryPopup Instance {
		get { return _instance; }
	}


	// Use this for initialization
	void Awake ()
	{
		_instance = this;
	}
    
	public override void OnStartPopup(Bundle bundle)
	{
		base.OnStartPopup(bundle);

        if (bundle != null)
        {
            var salesShipmentResponse = JsonConvert.DeserializeObject<SalesShipmentResponse>(bundle.GetValueStr("airport_salse_shipment_data_key"));
            salesShipmentHistoryList = salesShipmentResponse.data.history;
        }

		InitUI();
        MapScreen.Instance.TopPanel.SelectAirportDeliveryCategory();
	}

	public void InitUI(){
		CalculatePercentageOfTextView ();

		if (salesShipmentHistoryList != null && salesShipmentHistoryList.Count > 0) 
		{
			emptyPlaceholder.SetActive(false);
			int counter = 0;
			foreach (SalesShipmentResponse.History n in salesShipmentHistoryList) {
				GameObject salseShipmentItem  = Instantiate(itemPrefab, content) as  GameObject;
				// Each row gets the column widths, the item width and its index in the list.
				salseShipmentItem.GetComponent<SalesShipmentItem>().InitItem(n, sizeOfTextItem, itemWidth, counter);
				counter++;
			}
		}
		else
		{
			emptyPlaceholder.SetActive(true);        
		}
	}

	public void OnCloseClick(){
		ScreenController.Instance.HideCurrentPopup(true);
	}

	public List<string> GetListStr(){
		return strTestList;
	}

	private void CalculatePercentageOfTextView(){
		sizeOfTextItem = new List<float>();
		// Item width is the screen width less 170 pixels, and each column gets a share of it: on a
		// 1080-wide screen, 910 wide, the first two columns get 455 each and the other four get 0.
		itemWidth = Screen.width - 170;
		var percentageList = new List<float> () {50f, 50f, 0f, 0f,0f,0f};
		foreach (var sp in percentageList) {
			sizeOfTextItem.Add (itemWidth*sp / 100f);		
		}
	}
}
