/*
 * Spins a glow one full turn while fading it in and out, pauses 5 s, and loops while enabled;
 * disabling kills the loop.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class XPGlowAnimation : IndependentAnimation
{


    [SerializeField]
    private RectTransform glowRt;

    [SerializeField]
    private Image glow;


    Sequence sequence;

    protected override void StartAnimate()
    {

        sequence = DOTween.Sequence();
        // Rotation and alpha are reset at the start of each loop, so every pass begins from the
        // same state.
        sequence.InsertCallback(0f, () => {
            glowRt.rotation = Quaternion.identity;
            glow.color = new Color(1, 1, 1, 0);
        });

        // FastBeyond360 makes -360 a full clockwise turn instead of no movement. The spin runs
        // from 0.1 to 2.1 s, the fade-in from 0.1 to 0.35 s and the fade-out from 1.75 to 2.0 s,
        // and the pause brings a cycle to 7.1 s.
        sequence.Insert(0.1f, glowRt.DORotate(new Vector3(0, 0, -360), 2, RotateMode.FastBeyond360));
        sequence.Insert(0.1f, glow.DOFade(1, 0.25f));
        sequence.Insert(1.75f, glow.DOFade(0, 0.25f));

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
