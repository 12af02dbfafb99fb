/*
 * Sweeps a glow ray diagonally across a coin in a loop while the object is enabled and kills the
 * loop on disable, using the IndependentAnimation hooks.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CoinGlowAnimation : IndependentAnimation
{
    [SerializeField]
    private RectTransform rayRt;

    Sequence glowSequence;

    public float startX = -50;
    public float startY = 50;
    public float finishX = 50;
    public float finishY = -50;
    public float animationTime = 2;
    public float backTime = 5;

    protected override void StartAnimate ()
    {
        // Killing the old loop keeps a re-enable from running two sweeps.
        if (glowSequence != null)
        {
            glowSequence.Kill();
        }
        rayRt.anchoredPosition = new Vector2(startX, startY);
        glowSequence = DOTween.Sequence();

        // With the defaults, the ray moves linearly from (-50,50) to (50,-50) in 2 s and rests
        // there. The 5 s callback snaps it back, so each pass lasts 5 s.
        glowSequence.Insert(0, rayRt.DOAnchorPos(new Vector2(finishX, finishY), animationTime).SetEase(Ease.Linear));
        glowSequence.InsertCallback(backTime, () => { rayRt.anchoredPosition = new Vector2(startX, startY); });

        glowSequence.SetLoops(-1);

        base.StartAnimate();
    }

    protected override void StopAnimate()
    {
        if (glowSequence != null)
        {
            glowSequence.Kill();
        }

        base.StopAnimate();
    }
}
