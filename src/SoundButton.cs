using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the shared menu click sound whenever a Button or Toggle on the same GameObject is used.
/// </summary>
public class SoundButton : MonoBehaviour
{
    private Button button;
    private Toggle toggle;

    // Start is called before the first frame update
    void Start()
    {
        button = GetComponent<Button>();
        toggle = GetComponent<Toggle>();

        // It is possible to have two buttonSound components attached to one button. In this case the first script is working and the other is to be removed.
        var soundButtonArray = GetComponents<SoundButton>();
        // The SoundButton whose Start runs first destroys the others before their Start runs, so
        // each control gets only one click listener.
        for (int i = 0; i < soundButtonArray.Length; i++)
        {
            if (soundButtonArray[i] != this)
            {
                DestroyImmediate(soundButtonArray[i]);
            }
        }

        // A GameObject can carry both a Button and a Toggle; each one present gets the same sound.
        if (button != null)
        {
            button.onClick.AddListener(OnClick);
        }
        if (toggle != null)
        {
            toggle.onValueChanged.AddListener(OnToggle);
        }
    }

    private void OnDestroy()
    {
        if (button == null || button.onClick == null)
        {
            return;
        }
        if (button != null)
        {
            button.onClick.RemoveListener(OnClick);
        }
        if (toggle != null)
        {
            toggle.onValueChanged.RemoveListener(OnToggle);
        }
    }

    private void OnClick()
    {
        AudioManager.Instance.PlayNewSound("Click button in window or choose something in menus", AudioManager.MixerType.Sound, false, false, null);
    }

    private void OnToggle(bool value)
    {
        AudioManager.Instance.PlayNewSound("Click button in window or choose something in menus", AudioManager.MixerType.Sound, false, false, null);
    }
}
