/*
 * Base for animations that run while enabled: OnEnable calls StartAnimate and OnDisable calls
 * StopAnimate, and subclasses override both.
 */
using UnityEngine;

public class IndependentAnimation : MonoBehaviour
{

    public void OnEnable()
    {
        StartAnimate();
    }

    public void OnDisable()
    {
        StopAnimate();
    }

    protected virtual void StartAnimate()
    {
        
    }

    protected virtual void StopAnimate()
    {
      
    }

}
