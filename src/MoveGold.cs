/*
 * Flies a coin sprite from a caught fish to a side's gold display at a steady speed, then plays
 * the coin sound and destroys itself; setGoldRectTransform must be called before Start.
 */
using UnityEngine;
using FishGame;

public class MoveGold : MonoBehaviour
{
    private Vector3 aimPoint;
    private Vector3 startPoint;
    private float startTime;
    private const float speed = 5;
    private RectTransform goldRectTransform;
    private float totalTime = 1;

    void Start()
    {
        // The anchored position is scaled from the 1080-high canvas to screen pixels before it is
        // converted to world space.
        aimPoint = Camera.main.ScreenToWorldPoint(goldRectTransform.anchoredPosition * Screen.height / Config.CanvasY) + new Vector3(0.2f, 0.1f, 0);
        startPoint = transform.position;
        startTime = Time.time;
        // Example: 4 units at speed 5 take 0.8 s.
        totalTime = Vector2.Distance(startPoint, aimPoint) / speed;
    }

    void Update()
    {
        float runTime = (Time.time - startTime) / totalTime;
        if (runTime <= 1)
        {
            transform.position = Vector3.Lerp(startPoint, aimPoint, runTime);
        }
        else
        {
            Sound.instance.Play(Sound.soundName.jinbi);
            Destroy(gameObject);
        }
    }

    public void setGoldRectTransform(RectTransform goldRectTransform)
    {
        this.goldRectTransform = goldRectTransform;
    }

    public RectTransform getGoldRectTransform()
    {
        return goldRectTransform;
    }
}
