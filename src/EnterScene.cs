using UnityEngine;
using UnityEngine.SceneManagement;

public class EnterScene : MonoBehaviour {
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}

    /// <summary>
    /// The start button leads to the selection scene.
    /// </summary>
    public void OnClickStartGame()
    {
        SceneManager.LoadScene("choose");
    }
}
