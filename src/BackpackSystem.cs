/*
 * Fills a fixed grid of 12 warehouse cells from DataMgr's resource list each time the panel is
 * enabled, with counts from MyPlayerPrefs and images fetched through API, and hides cells past the
 * end of the list. Awake sets the static instance before GridSystem's own Awake runs, and Start
 * wires each cell's click to open the sell panel with that item and a quantity of 1.
 */
using UnityEngine;
using FarmGame;

/// <summary>
/// 仓库界面，每次打开和出售后刷新
/// </summary>
public class BackpackSystem : GridSystem {

    public static BackpackSystem instance;

    new void Awake()
    {
        instance = this;
        base.Awake();
    }

    // Use this for initialization
    void Start () {
        OnClickButtons(delegate(int index) {
            UIMgr.instance.sellPanel.Show(DataMgr.instance.resData[index], 1);
        });
    }

    void OnEnable()
    {
        UpdateInfo();
    }

    /// <summary>
    /// 显示仓库物品的图片和数量，多余的格子隐藏
    /// </summary>
    public void UpdateInfo()
    {
        // Always walks all 12 cells; items after the twelfth in resData get no cell.
        for (int i = 0; i < getButtonSpriteLength(); i++)
        {
            BackpackCell cell = (BackpackCell)cellArray[i];
            if (i < DataMgr.instance.resData.Count)
            {
                WarehouseInfo.GetListSuccess.ResData resData = DataMgr.instance.resData[i];
                cell.SetNum(MyPlayerPrefs.getGoodsNum(resData.goods_type, resData.goods_id));
                // The image is set only when API calls the callback, so a cell can show its count
                // before its picture.
                API.instance.GetMethod(resData.goods_photo, delegate(Texture2D texture) {
                    cell.setImage(texture);
                });
                cell.button.gameObject.SetActive(true);
            }
            else
            {
                cell.button.gameObject.SetActive(false);
            }
        }
    }

    public override Sprite getButtonSprite(int index, Sprite defaultSprite = null)
    {
        return TemplateSprite;
    }

    public override int getButtonSpriteLength()
    {
        return 12;
    }
}
