/*
 * Panel for choosing an animal for a plot: Init sets the shared instance and hides the panel, Show
 * keeps the plot and opens it, and a choice takes one animal from storage.
 */
using UnityEngine;
using FarmGame;

/// <summary>
/// 空地的弹出框，选择放置的动物
/// </summary>
public class Popup : MonoBehaviour {

    public static Popup instance;
    GroundItem groundItem;

    public void Init()
    {
        instance = this;
        gameObject.SetActive(false);
    }

    public void Show(GroundItem groundItem)
    {
        this.groundItem = groundItem;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 放置动物，从仓库取出一只
    /// </summary>
    /// <param name="species">0 鸡 1 猪 2 牛</param>
    public void OnClickAnimal(int species)
    {
        // The animal is placed and the panel closed only when the storage deduction succeeds.
        if (MyPlayerPrefs.addGoodsNum("0", species, -1))
        {
            groundItem.Place(species);
            gameObject.SetActive(false);
        }
        else
        {
            MessageBoxPanel.instance.ShowMessage("数量不足");
        }
    }
}
