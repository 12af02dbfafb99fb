/*
 * Holds sound on/off flags and a lazily created User singleton that stores the Twitter user id.
 * The singleton is created on the first access of Instance, without locking.
 */
using UnityEngine;

/// <summary>
/// Настройки звука
/// </summary>
public class SoundSetting
{
    public bool IsMusicEnable { get; set; }
    public bool IsSoundEnable { get; set; }
}

/// <summary>
/// Пользователь
/// </summary>
public class User
{
    #region Singleton
    static User instance;

    private User() { }

    public string twitterUserId { get; set; }

    public static User Instance 
    {
        get
        {
            if(instance == null)
            {
                instance = new User();
            }

            return instance;
        }
    }

    #endregion
}
