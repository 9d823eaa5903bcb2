/*
 * Base for the buy and sell panels: holds unit price, quantity and item identity, writes the total
 * into dealText, and on confirm refreshes the gold display and closes itself.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 交易面板基类（购买、出售）
/// </summary>
public class Deal : MonoBehaviour {

    public Text title;                  // 面板标题
    public Text dealText;               // 交易金额文本
    public int price;                   // 单价
    public int index;                   // 物品id
    public string type;                 // 物品类型
    public int num;                     // 数量

    // Use this for initialization
    public void Start () {
    }

    /// <summary>
    /// 交易完成，刷新金币并关闭面板
    /// </summary>
    public virtual void OnClickButton()
    {
        FarmGame.Gold.instance.Show();
        gameObject.SetActive(false);
    }

    public virtual void SetDealText()
    {
        dealText.text = getMoney() + "金币" + "\n" + "购买";
    }

    public int getMoney()
    {
        // For example, price 30 and num 2 give 60, and SetDealText writes "60金币" and "购买" on two
        // lines.
        return price * num;
    }

    public void Show()
    {
        SetDealText();
    }
}
