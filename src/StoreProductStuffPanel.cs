/*
 * Holds a looping vertical scroll rect reference; Init does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreProductStuffPanel : MonoBehaviour
{
	public LoopVerticalScrollRect loopVerticaScrollRect;

	public void Init()
	{
	}
}
