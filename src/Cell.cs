/*
 * Base grid cell. Awake fills button from this object's Button component when none is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// cell基类
/// </summary>
public class Cell : MonoBehaviour {

    public Button button;       // 按钮的控件

    public void Awake()
    {
        if (button == null)
        {
            this.button = this.GetComponent<Button>();
        }
    }
}
