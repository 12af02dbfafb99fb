/*
 * Keeps a static reference to the most recently awakened instance. Init passes the product
 * dictionary of a preview response to InitList. InitItemPrefab loads a named prefab from
 * Resources/Prefabs/ListItems/Registration and parents it under transformListParentGO.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class ProductStuffScrollRect : MonoBehaviour {

	public GameObject transformListParentGO;
	public List<Sprite> spriteList;

	private static ProductStuffScrollRect _instance;
	public static ProductStuffScrollRect Instance{
		get{ return _instance;}	
	}

	void Awake(){
		_instance = this;
	}

	public void Init(GetProductPreviewResponse response){
		InitList (response.data.values);
	}

	private void InitList(Dictionary<string, GetProductPreviewResponse.ProductStuff> products){
	}

	private GameObject InitItemPrefab(string prefabName)
	{
		GameObject listItem;
		// Because of the "as GameObject" cast, listItem is null if the loaded asset is not a
		// GameObject.
		listItem = Instantiate(Resources.Load("Prefabs/ListItems/Registration/"+prefabName), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

		listItem.transform.SetParent (transformListParentGO.transform);

		RectTransform panelRectTransform = listItem.GetComponent<RectTransform>();
		// Zero offsets stretch the item to its anchors, and scale and z are reset after SetParent,
		// which keeps world transform by default.
		panelRectTransform.offsetMin = new Vector2(0, 0);
		panelRectTransform.offsetMax = new Vector2(0, 0);
		panelRectTransform.localScale = new Vector3(1,1,1);
		panelRectTransform.localPosition = new Vector3(panelRectTransform.localPosition.x, panelRectTransform.localPosition.y, 0);

		return listItem;
	}
}
