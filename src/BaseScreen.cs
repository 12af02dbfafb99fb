/*
 * Base behaviour for full screens. OnStartScreen gives every Button and Toggle, inactive ones
 * included, a SoundButton, and the hide and resume hooks are left empty for subclasses.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseScreen : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}

    void AddSoundButtons()
    {
        var buttons = GetComponentsInChildren<Button>(true);
        foreach (var button in buttons)
        {
            button.gameObject.AddComponent<SoundButton>();
        }
        var toggles = GetComponentsInChildren<Toggle>(true);
        foreach (var toggle in toggles)
        {
            toggle.gameObject.AddComponent<SoundButton>();
        }
    }

    // Update is called once per frame
    void Update () {
	
	}

    public virtual void OnStartScreen(Bundle bundle)
    {
        AddSoundButtons();
    }

    public virtual void OnHideScreen()
    {
    }

    public virtual void OnResumeScreen()
    {
    }

    public void Quit()
    {
        // Has no effect in the Unity editor; it closes only a built player.
        Application.Quit();
    }
}
