using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Input over the city map; it sits on the map's ScrollRect, which does the scrolling. A drag that goes further than
/// dragSensitivity from where it was pressed is reported through
/// MapEvents.dragIsOutOfSensetiveAction, so the building under the finger does not take it for a
/// tap; the end of the drag reports false. MoveScreenToTransform scrolls a map object into the
/// middle of the screen (the tutorial uses it to show a building).
/// </summary>
public class MapInputCotroller : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	[SerializeField]
	private ScrollRect mapScrollRect;

	public float dragSensitivity = 30f;

	public float moveToTransformTime = 0.5f;

	private bool isDragOutOfSensetive;

	private static MapInputCotroller _instance;

	public static MapInputCotroller Instance
	{
		get
		{
			return _instance;
		}
	}

	private void Awake()
	{
		_instance = this;
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		isDragOutOfSensetive = false;
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (!isDragOutOfSensetive && Vector2.Distance(eventData.position, eventData.pressPosition) > dragSensitivity)
		{
			isDragOutOfSensetive = true;
			MapEvents.Instance.OnDragIsOutOfSensetive(true);
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (isDragOutOfSensetive)
		{
			isDragOutOfSensetive = false;
			MapEvents.Instance.OnDragIsOutOfSensetive(false);
		}
	}

	/// <summary>
	/// Scrolls the map so that target ends up over the middle of the viewport.
	/// </summary>
	public Tween MoveScreenToTransform(RectTransform target)
	{
		mapScrollRect.StopMovement();
		RectTransform content = mapScrollRect.content;
		Vector3 offset = mapScrollRect.viewport.position - target.position;
		Vector2 endPosition = content.anchoredPosition + new Vector2(offset.x, offset.y);
		return content.DOAnchorPos(endPosition, moveToTransformTime);
	}
}
