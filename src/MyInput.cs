/*
 * Filters mouse and touch presses so world clicks ignore presses that land on UI. A world click
 * also closes every active popup tagged "UIPanel".
 */
using UnityEngine;

/// <summary>
/// 输入管理
/// </summary>
public class MyInput
{

    //如果不点击在UI上是true
    public static bool GetMouseButtonDown(int button)
    {
        // True only on the press frame when the pointer is not over UI. Hiding the panels is a
        // side effect of such a press.
        if (Input.GetMouseButtonDown(button))
        {
            // Reads touch 0 when a touch is present, else the mouse pointer (-1).
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.touchCount > 0 ? Input.GetTouch(0).fingerId : -1))
            {
                return false;
            }
            else
            {
                HideAllUIPanel();
                return true;
            }
        }
        return false;
    }

    //隐藏所有的弹出框物体并隐藏它
    public static void HideAllUIPanel()
    {
        // FindGameObjectsWithTag finds only active objects, so panels that are already hidden are
        // skipped.
        GameObject[] uiPanels = GameObject.FindGameObjectsWithTag("UIPanel");
        if (uiPanels.Length > 0)
        {
            for (int i = 0; i < uiPanels.Length; i++)
            {
                uiPanels[i].SetActive(false);
            }
        }
    }

    //判断是否点击了UI
    public static bool IsPointerOverGameObject(int index = 0)
    {
        // Uses the touch at the given index when that many touches exist, and otherwise the mouse
        // pointer id -1.
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.touchCount > index ? Input.GetTouch(index).fingerId : -1))
        {
            return true;
        }
        return false;
    }
}
