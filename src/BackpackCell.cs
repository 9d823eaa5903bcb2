/*
 * A backpack slot that adds an item image and an "X"-prefixed count label to Cell. SetNum is where
 * the label and the stored count change together. The hide and show methods return the cell so
 * calls can be chained.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背包的cell
/// </summary>
public class BackpackCell : Cell {

    public RawImage image;              // 商品的图片
    public Text numText;                // 商品的数量
    public int num;                     // 商品的数量

    /// <summary>
    /// This hides Cell.Awake with new, so it must call base.Awake itself to fill in button before
    /// it shows the stored count.
    /// </summary>
    new public void Awake()
    {
        base.Awake();
        if (numText != null)
        {
            SetNum(num);
        }
    }

    /// <summary>
    /// 设置数量文本是否显示
    /// </summary>
    /// <param name="value"></param>
    public void SetActive(bool value)
    {
        if (numText != null)
        {
            numText.gameObject.SetActive(value);
        }
    }

    public void SetNum(int num)
    {
        if (numText != null)
        {
            numText.text = "X" + num;
            // The count is stored only when a label exists, so SetNum(3) with no numText leaves
            // num unchanged.
            this.num = num;
        }
    }

    public void AddNum(int add)
    {
        // Setting num before calling SetNum keeps the count even without a label; for example, num
        // 2 and AddNum(3) gives 5 and the text X5.
        this.num = num + add;
        this.SetNum(num);
    }

    public void setImage(Texture texture)
    {
        if (image != null)
        {
            image.texture = texture;
            image.gameObject.SetActive(true);
        }
    }

    public BackpackCell hideImage()
    {
        if (image != null)
        {
            image.gameObject.SetActive(false);
        }
        return this;
    }

    public BackpackCell hideNumText()
    {
        if (numText != null)
        {
            numText.gameObject.SetActive(false);
        }
        return this;
    }

    public BackpackCell showNumText()
    {
        if (numText != null)
        {
            numText.gameObject.SetActive(true);
        }
        return this;
    }
}
