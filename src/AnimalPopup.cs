/*
 * Shows the name of the animal growing on a chosen plot and offers a speed-up; Show records the
 * plot and starts the countdown, and OnClickSpeedUp uses that recorded plot, so Show must come
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 生长中动物的弹出框：名字、剩余时间和加速
/// </summary>
public class AnimalPopup : MonoBehaviour {

    public static AnimalPopup instance;
    public Text nameText;
    GroundItem groundItem;

    public void Init()
    {
        instance = this;
        gameObject.SetActive(false);
    }

    public void Show(GroundItem groundItem)
    {
        this.groundItem = groundItem;
        nameText.text = groundItem.animal.livingThingsName;
        gameObject.SetActive(true);
        UIMgr.instance.frameTimer.Show(groundItem);
    }

    // 点击加速
    public void OnClickSpeedUp()
    {
        groundItem.animal.SpeedUp(groundItem.index);
        gameObject.SetActive(false);
    }
}
