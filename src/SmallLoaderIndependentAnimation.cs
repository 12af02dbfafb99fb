/*
 * Uses IndependentAnimation's enable and disable hooks but only calls the base versions; the
 * serialized loader image is not tweened here.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SmallLoaderIndependentAnimation : IndependentAnimation 
{

    [SerializeField] private Image loader;


    protected override void StartAnimate()
    {
        base.StartAnimate();

    }

    protected override void StopAnimate()
    {
        base.StopAnimate();
    }
}
