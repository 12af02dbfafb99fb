/*
 * Plays the trophy-earned animation. The achievement texture from the bundle becomes a sprite, and
 * a DOTween sequence scales, spins and slides it while a particle effect runs. Partway through, it
 * switches on the detail popup instance passed in the bundle. When the sequence completes, this
 * popup hides itself and then runs the base animation-end handling.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TrophyAnimatedPopup : BaseAnimationPopup
{
    [SerializeField]
    private Image achievementImage;

    [SerializeField]
    private Image fader;
    
    [SerializeField]
    private RectTransform particleEffectRt;

    private GetAchivementsResponse.Achievement achivementData;
    private BasePopup achivementDetailPopup;

    public override void OnStartPopup(Bundle bundle)
    {
        if (bundle != null)
        {
            if (bundle.IsContainKey("trophy_room_achivements_detail_bundle_key"))
            {
                achivementData = (GetAchivementsResponse.Achievement)bundle.GetValueObject("trophy_room_achivements_detail_bundle_key");
                InitUi(achivementData);
            }

            if (bundle.IsContainKey("trophy_room_detail_instance_bundle"))
            {
                achivementDetailPopup = (BasePopup)bundle.GetValueObject("trophy_room_detail_instance_bundle");
            }
        }

        // The base class's in and out zoom is turned off, and the sequence here moves the image
        // instead.
        SetInOutZoomAnimationAvailability(false);
        
        base.OnStartPopup(bundle);
    }

    public void InitUi(GetAchivementsResponse.Achievement achivementData)
    {
        if (achivementData != null && achivementData.texture != null)
        {
            // The sprite covers the whole texture with a centred pivot.
            achievementImage.sprite = Sprite.Create(achivementData.texture as Texture2D,
                new Rect(0.0f, 0.0f, achivementData.texture.width, achivementData.texture.height), new Vector2(0.5f, 0.5f));
        }
        else
        {
            Debug.LogError("[TrophyAnimatedPopup] texture was null");
        }

        // InitUi starts the animation, so it plays only when the bundle carries the achievement
        // key.
        AnimateRecieveTrophy().onComplete += () => OnAnimationEnd();
    }

    public Sequence AnimateRecieveTrophy()
    {
        Sequence sequence = DOTween.Sequence();

        // Timeline: particles run from 0 to 2 s. The image grows from zero to 1.1 starting at 0.5
        // s over 2 s, while spinning 720 degrees about y over 1.6 s, then settles to 1 at 2.5 s.
        // It slides 250 left from 3 s over 3 s. The detail popup is shown at 4 s, and the image
        // pulses to 1.1 at 4 s and to 0.9 at 4.5 s. The whole sequence ends at 6 s.
        sequence.InsertCallback(0f, () => particleEffectRt.gameObject.SetActive(true));
        sequence.InsertCallback(2f, () => particleEffectRt.gameObject.SetActive(false));
        fader.gameObject.SetActive(false);

        achievementImage.rectTransform.localScale = Vector3.zero;
        sequence.Insert(0.5f, achievementImage.rectTransform.DOScale(Vector3.one * 1.1f, 2f));
        sequence.Insert(2.5f, achievementImage.rectTransform.DOScale(Vector3.one, 0.5f));

        achievementImage.rectTransform.rotation = Quaternion.identity;
        sequence.Insert(0.5f, achievementImage.rectTransform.DORotate(new Vector3(0f, -720f, 0f), 1.6f, RotateMode.FastBeyond360)
                .SetEase(Ease.Linear));

        Vector2 startPosition = new Vector2(100f, 0f);
        
        // achivementDetailPopup is read when this callback fires, so the bundle must have supplied
        // it by then.
        sequence.InsertCallback(4f, () => achivementDetailPopup.gameObject.SetActive(true));
        sequence.Insert(3f, achievementImage.rectTransform.DOAnchorPosX(-250f, 3f).SetRelative());
        sequence.Insert(4f, achievementImage.rectTransform.DOScale(Vector3.one * 1.1f, 1.5f));
        sequence.Insert(4.5f, achievementImage.rectTransform.DOScale(Vector3.one * 0.9f, 1.5f));
        return sequence;
    }

    public override void OnAnimationEnd()
    {
        // Hides this popup before the base handler runs.
        OnCloseButtonPress();
        base.OnAnimationEnd();
    }

    public override void SetActionOnAnimationEnd(Action action)
    {
        base.SetActionOnAnimationEnd(action);
    }

    public void OnCloseButtonPress()
    {
        ScreenController.Instance.HideCurrentPopup(false);
    }

    public override void OnHidePopup()
    {
        base.OnHidePopup();
    }
}
