using UnityEngine;
using UnityEngine.SceneManagement;

public class GameScene : MonoBehaviour 
{
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () 
    {
        // This key also quits back to selection on desktop.
        if (Input.GetKeyDown(KeyCode.Escape))//Android手机的返回按钮对应KeyCode.Escape
        {
            SceneManager.LoadScene("choose");
        }
	}
}
