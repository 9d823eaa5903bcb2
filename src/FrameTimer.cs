/*
 * Counts down the seconds until a plot's animal matures: Show computes the remaining time from the
 * stage length N, the last stage and the time already used, and Update lowers it every frame while
 * the object is active.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 倒计时，显示动物成熟还需要的秒数
/// </summary>
public class FrameTimer : MonoBehaviour {

    public static FrameTimer instance;
    public Text timeText;
    float seconds;

    public void Init()
    {
        instance = this;
        gameObject.SetActive(false);
    }

    public void Show(GroundItem groundItem)
    {
        Animal animal = groundItem.animal;
        // With N = 10 and a last stage of 3, the total is 20 seconds, so 7 seconds already used
        // leaves 13; Update clamps the count at 0 and rounds up, so 0.2 seconds shows as 1秒.
        seconds = (animal.getMaxStage() - 1) * animal.N - FarmGame.MyPlayerPrefs.getUsedTime("AnimalTime", groundItem.index);
        gameObject.SetActive(true);
    }

    // 每帧倒数
    void Update()
    {
        seconds = Mathf.Max(0, seconds - Time.deltaTime);
        timeText.text = Mathf.CeilToInt(seconds) + "秒";
    }
}
