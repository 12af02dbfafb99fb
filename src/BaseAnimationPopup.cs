using System;

/// <summary>
/// Base for popups that play their own animation (level up, trophy) and tell the opener when it
/// is over: the action set through SetActionOnAnimationEnd runs once when OnAnimationEnd is called.
/// </summary>
public class BaseAnimationPopup : BasePopup
{
    private Action onAnimationEndAction;

    public virtual void SetActionOnAnimationEnd(Action action)
    {
        onAnimationEndAction = action;
    }

    public virtual void OnAnimationEnd()
    {
        if (onAnimationEndAction != null)
        {
            Action action = onAnimationEndAction;
            onAnimationEndAction = null;
            action();
        }
    }
}
