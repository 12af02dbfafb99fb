/*
 * Blinks a star once and then waits, looping while enabled; disabling kills the loop.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class XPStarGlowAnimation : IndependentAnimation
{

    [SerializeField]
    private Image star;

    Sequence sequence;

    protected override void StartAnimate()
    {
        sequence = DOTween.Sequence();
        // Each loop starts with the star transparent.
        sequence.InsertCallback(0f, () => {
            star.color = new Color(1, 1, 1, 0);
        });

        // The fade-in runs from 0.1 to 0.5 s and the fade-out from 0.6 to 1.0 s, and with the 5 s
        // interval each cycle lasts 6 s.
        sequence.Insert(0.1f, star.DOFade(1, 0.4f));
        sequence.Insert(0.6f, star.DOFade(0, 0.4f));

        sequence.AppendInterval(5);
        sequence.SetLoops(-1);

        base.StartAnimate();
    }

    protected override void StopAnimate()
    {
        if (sequence != null)
        {
            sequence.Kill();
        }

        base.StopAnimate();
    }
}
