using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene : MonoBehaviour 
{
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}

    /// <summary>
    /// Also the base for the splash scene.
    /// </summary>
    public void OnClickBack()
    {
        SceneManager.LoadScene("Enter");
    }
}
