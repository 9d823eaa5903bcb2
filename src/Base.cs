/*
 * Reloads the "game" scene and plays the click sound, as a button handler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using FishGame;

public class Base : MonoBehaviour
{

    public void BackHome()
    {
        SceneManager.LoadScene("game");
        Sound.instance.Play(Sound.soundName.click);
    }
}
