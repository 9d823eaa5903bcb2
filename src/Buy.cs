/*
 * The purchase variant of the deal dialog. It fills the dialog from a warehouse list entry,
 * charges gold on confirm and adds the goods only when the charge succeeds.
 */
using UnityEngine;

public class Buy : Deal {
	
	// Use this for initialization
	public void Awake () {
        title.text = "购买";
	}

    public void Start()
    {
        base.Start();
    }

    public override void OnClickButton()
    {
        // The gold change is applied first, and its result decides the outcome. When it fails, no
        // goods are added and a "not enough gold" message shows for 3 seconds.
        if (FarmGame.MyPlayerPrefs.addGoldNum(-getMoney()))
        {
            FarmGame.MyPlayerPrefs.addGoodsNum(type, index, num);
            base.OnClickButton();
        }
        else {
            MessageBoxPanel.instance.ShowMessage("金币不足", 3f);
        }
    }

    public override void SetDealText()
    {
        base.SetDealText();
    }

    public void Show(WarehouseInfo.GetListSuccess.ResData resData) {
        price = resData.goods_buyMoney;
        index = resData.goods_id;
        type = resData.goods_type;
        // A purchase always starts at a quantity of one, before the base Show runs.
        num = 1;
        Show();
        gameObject.SetActive(true);
    }
}
