/*
 * Turns the logo about its y axis from its starting angle to 0 over one second, holds it there,
 * and loads the Enter scene after two seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashImageScene : Scene
{
    public RectTransform logo;
    private float initAngles = 90;
    private float time = 1;

    private const float targetAngles = 0;
    private float beginTime;

    // Use this for initialization  
    void Start()
    {
        initAngles = logo.localEulerAngles.y;
        beginTime = Time.time;
    }

    void FixedUpdate()
    {
        float runTime = Time.time - beginTime;
        if (runTime < 2)
        {
            // Lerp clamps t above 1, so the logo stays at 0 from the first second on.
            float t = runTime / time;
            logo.localEulerAngles = new Vector3(0, Mathf.Lerp(initAngles, targetAngles, t), 0);
        }
        else
        {
            SceneManager.LoadScene("Enter");
        }
    }
}
