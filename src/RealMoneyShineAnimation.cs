/*
 * Twinkles two star images one after the other while enabled, pauses, and repeats; disabling kills
 * the loop.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RealMoneyShineAnimation : IndependentAnimation{


	[SerializeField] 
    private Image stars1;

    [SerializeField]
    private Image stars2;

    private Sequence sequence;

    protected override void StartAnimate()
    {
        sequence = DOTween.Sequence();
        // The time-0 callback resets both stars to transparent at the start of every loop.
        sequence.InsertCallback(0f, () => {
            stars1.color = new Color(1, 1, 1, 0);
            stars2.color = new Color(1, 1, 1, 0);
        });

        // Star 1 fades in from 0.1 to 0.6 s and out by 1.1 s, and star 2 fades in from 1.1 to 1.6
        // s and out by 2.1 s. The appended 5 s gives a 7.1 s cycle.
        sequence.Insert(0.1f, stars1.DOFade(1, 0.5f));
        sequence.Insert(0.6f, stars1.DOFade(0, 0.5f));

        sequence.Insert(1.1f, stars2.DOFade(1, 0.5f));
        sequence.Insert(1.6f, stars2.DOFade(0, 0.5f));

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
