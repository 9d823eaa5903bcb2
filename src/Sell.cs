/*
 * Sell dialog built on Deal. Show copies an item's sell price, id and type plus a quantity into
 * the inherited fields and opens the panel. OnClickButton removes that quantity from the stored
 * goods and, only if that succeeds, adds getMoney() gold, refreshes the backpack and runs the base
 * click handling.
 */
using UnityEngine;
using UnityEngine.UI;
using FarmGame;

public class Sell : Deal{
    public void Awake()
    {
        title.text = "出售";
    }
    // Use this for initialization
    new public void Start () {
        base.Start();
    }

    /// <summary>
    /// 点击出售
    /// </summary>
    public override void OnClickButton()
    {

        // The negated count is passed to addGoodsNum, and a false return is reported as not enough
        // stock, with no gold added.
        if (MyPlayerPrefs.addGoodsNum(type, index, -num))
        {
            MyPlayerPrefs.addGoldNum(getMoney());

            BackpackSystem.instance.UpdateInfo();
            base.OnClickButton();
        }
        else {
            MessageBoxPanel.instance.ShowMessage("物品数量不足");
        }
    }
    public override void SetDealText()
    {
        dealText.text = getMoney() + "金币" + "\n" + "出售";
    }

    public void Show(WarehouseInfo.GetListSuccess.ResData resData,int num)
    {
        this.price = resData.goods_sellMoney;
        this.index = resData.goods_id;
        this.type = resData.goods_type;
        this.num = num;
        Show();
        gameObject.SetActive(true);
    }
}
