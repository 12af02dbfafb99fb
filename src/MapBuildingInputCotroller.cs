using UnityEngine;

/// <summary>
/// A free construction point on the city map (the green point). A tap opens the construction
/// list for this point; the point's GameObject name is the map cell id the server keeps.
/// </summary>
public class MapBuildingInputCotroller : MonoBehaviour
{
	public void OnEmtyPointClick()
	{
		Environment.Instance.OnEmptyPointClick(this);
	}
}
