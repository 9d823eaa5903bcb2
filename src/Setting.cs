/*
 * Persists the background-music and sound-effect switches in PlayerPrefs as 1 or 0. The static
 * readers are used by other components.
 */
using UnityEngine;
using UnityEngine.UI;

public class Setting : MonoBehaviour
{

    public Toggle backgroundMusicToggle;
    public Toggle soundEffectsToggle;

    // Use this for initialization
    void Start()
    {
        // The toggles are optional for display, but the change handlers below read them directly.
        if (backgroundMusicToggle != null)
        {
            backgroundMusicToggle.isOn = isBackgroundMusicOn();
        }
        if (soundEffectsToggle != null)
        {
            soundEffectsToggle.isOn = isSoundEffectsOn();
        }
    }

    public void OnBackgroundMusicToggleChanged()
    {
        PlayerPrefs.SetInt("BackgroundMusic", backgroundMusicToggle.isOn ? 1 : 0);
    }

    public void OnSoundEffectsToggleChanged()
    {
        PlayerPrefs.SetInt("SoundEffects", soundEffectsToggle.isOn ? 1 : 0);
    }

    public static bool isBackgroundMusicOn()
    {
        // Defaults to 1, so both switches are on until the player turns them off.
        return PlayerPrefs.GetInt("BackgroundMusic", 1) == 1;
    }

    public static bool isSoundEffectsOn()
    {
        return PlayerPrefs.GetInt("SoundEffects", 1) == 1;
    }

    public void OnClickCloseButton()
    {
        gameObject.SetActive(false);
    }
}
