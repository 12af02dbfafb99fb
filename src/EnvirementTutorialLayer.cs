/*
 * Shows a looping hand pointer over the shop building while the tutorial is not completed, and
 * hides it when TutorialController reports the tutorial missions finished. Start places and
 * animates the hand once, and the finished callback is only heard while the component is enabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EnvirementTutorialLayer : MonoBehaviour
{
	public GameObject shop;
	public Image handImage;

	private static EnvirementTutorialLayer _instance;
    
	public static EnvirementTutorialLayer Instance
	{
		get
		{
			return _instance;
		}
	}

	private void Awake()
	{
		// Each Awake overwrites the static reference, so the most recently awakened instance is
		// the one returned.
		_instance = this;
	}

	void Start () {
		ShowHandAboveStoreBuilding();
	}

	private void OnEnable()
    {
		TutorialController.Instance.isTutorialMissionsFinishedAction += OnTutorialFinished;
	}

	private void OnDisable()
	{
		TutorialController.Instance.isTutorialMissionsFinishedAction -= OnTutorialFinished;
	}

	public void OnTutorialFinished(bool isFinished)
    {
		if (isFinished) {
			handImage.gameObject.SetActive(false);
		}
	}

	public void ShowHandAboveStoreBuilding() 
	{
		if (!TutorialController.Instance.IsTutorialCompleted())
		{
			ShowHand();

			// The hand is placed 50 units above the shop's RectTransform world position.
			Vector3 storeBuildingPosition = shop.GetComponent<RectTransform>().position;
			handImage.rectTransform.position = 
				new Vector3(storeBuildingPosition.x, storeBuildingPosition.y + 50, storeBuildingPosition.z);
			
			// The hand rises 60 over the first half second, then drops 60 over the next, so each
			// one-second cycle returns it to its start; SetLoops(-1) repeats the cycle without
			// end.
			Sequence pingPongTween = DOTween.Sequence();
			pingPongTween
				.Insert(0.0f, handImage.rectTransform.DOAnchorPosY(60.0f, 0.5f).SetRelative())
				.Insert(0.5f, handImage.rectTransform.DOAnchorPosY(-60.0f, 0.5f).SetRelative())
				.SetLoops(-1);
		}
		else
		{
			HideTutorial();
		}
	}
    
	public void ShowHand()
	{
		handImage.gameObject.SetActive(true);
	}

	public void HideTutorial()
	{
		handImage.gameObject.SetActive(false);
	}
}
