using System;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by key (the clips under Resources/Sounds) on the sound or music source,
/// and keeps the player's sound and music switches in PlayerPrefs.
/// </summary>
public class AudioManager : GenericSingletonClass<AudioManager>
{
    public enum MixerType { Sound, Music }

    const string SOUND_SETTINGS_KEY = "sound_settings";

    public AudioSource soundSource;
    public AudioSource musicSource;

    public SoundSetting SoundSetting { get; private set; }

    public override void Awake()
    {
        base.Awake();
        string saved = PlayerPrefs.GetString(SOUND_SETTINGS_KEY);
        SoundSetting = string.IsNullOrEmpty(saved)
            ? new SoundSetting { IsMusicEnable = true, IsSoundEnable = true }
            : JsonConvert.DeserializeObject<SoundSetting>(saved);
        SetSoundVolume(SoundSetting.IsSoundEnable);
        SetMusicVolume(SoundSetting.IsMusicEnable);
    }

    /// <summary>
    /// isLoop keeps the sound playing; stopPrevious cuts what the source was playing; onComplete
    /// runs when the clip has played once.
    /// </summary>
    public void PlayNewSound(string key, MixerType mixerType = MixerType.Sound, bool isLoop = false, bool stopPrevious = false, Action onComplete = null)
    {
        var source = mixerType == MixerType.Music ? musicSource : soundSource;
        if (stopPrevious)
        {
            source.Stop();
        }
        source.clip = Resources.Load<AudioClip>("Sounds/" + key);
        source.loop = isLoop;
        source.Play();
        if (onComplete != null)
        {
            StartCoroutine(AfterClip(source.clip.length, onComplete));
        }
    }

    IEnumerator AfterClip(float seconds, Action onComplete)
    {
        yield return new WaitForSeconds(seconds);
        onComplete();
    }

    public void SetSoundVolume(bool isOn)
    {
        SoundSetting.IsSoundEnable = isOn;
        soundSource.mute = !isOn;
    }

    public void SetMusicVolume(bool isOn)
    {
        SoundSetting.IsMusicEnable = isOn;
        musicSource.mute = !isOn;
    }

    public void SetMasterVolume(bool isOn)
    {
        AudioListener.volume = isOn ? 1 : 0;
    }

    public void SaveSoundSettings()
    {
        PlayerPrefs.SetString(SOUND_SETTINGS_KEY, JsonConvert.SerializeObject(SoundSetting));
    }
}
