/*
 * Relays economy changes from EconomyController to any listeners through a static instance: value
 * events carry the new value and animation events carry the old and new values. Each On method
 * invokes its public Action field only when at least one handler is attached.
 */
using System;
using UnityEngine;

public class EconomyEvents :MonoBehaviour
{
    /// <summary>
    /// These are public delegate fields, so listeners should add with += and remove with -=;
    /// assigning with = drops every other handler.
    /// </summary>
    public Action<int> LevelUpdateAction;
    public Action<float> LevelPercentageAction;
    public Action<float> ExperienceUpdateAction;
    public Action<float> JalviDorMoneyUpdateAction;
    public Action<float> RealMoneyUpdateAction;
    public Action<int, int> LevelAnimationAction;
    public Action<float, float> ExperienceAnimationAction;
    public Action<float, float> JalviDorMoneyAnimationAction;
    public Action<float, float> RealMoneyAnimationAction;
    
    private static EconomyEvents _instance;
    public static EconomyEvents Instance { get { return _instance; } }

    /// <summary>
    /// The last instance to wake becomes Instance; until this runs, Instance is null.
    /// </summary>
    private void Awake()
    {
        _instance = this;
    }
    
    public void OnLevelUpdate(int level)
    {
        // The null check skips the call when nothing is attached, since invoking a null delegate
        // throws.
        if (LevelUpdateAction != null)
            LevelUpdateAction(level);
    }

    public void OnLevelPercentageUpdate(float percent)
    {
        if (LevelPercentageAction != null)
            LevelPercentageAction(percent);
    }

    public void OnExperienceUpdate(float experience)
    {
        if(ExperienceUpdateAction != null)
            ExperienceUpdateAction(experience);
    }
    
    public void OnJalviDorMoneyUpdate(float jalviDorMoney)
    {
        if(JalviDorMoneyUpdateAction != null)
            JalviDorMoneyUpdateAction(jalviDorMoney);
    }
    
    public void OnRealMoneyUpdate(float realMoney)
    {
        if(RealMoneyUpdateAction != null)
            RealMoneyUpdateAction(realMoney);
    }

    //Animations
    
    public void OnLevelAnimation(int prevLevel, int currentLevel)
    {
        if(LevelAnimationAction != null)
            LevelAnimationAction(prevLevel, currentLevel);
    }
    
    /// <summary>
    /// Receives xp values already cast to float by EconomyController.
    /// </summary>
    public void OnExperienceAnimation(float oldExp, float newExp)
    {
        if(ExperienceAnimationAction != null)
            ExperienceAnimationAction(oldExp, newExp);
    }
    
    public void OnJalviDorMoneyAnimation(float oldJalviDorMoney, float newJalviDorMoney)
    {
        if(JalviDorMoneyAnimationAction != null)
            JalviDorMoneyAnimationAction(oldJalviDorMoney, newJalviDorMoney);
    }
    
    public void OnRealMoneyAnimation(float oldRealMoney, float newRealMoney)
    {
        if(RealMoneyAnimationAction != null)
            RealMoneyAnimationAction(oldRealMoney, newRealMoney);
    }
}
