/*
 * Shop item cell that adds image, name and price widgets to Cell. Each setter does nothing when
 * its widget is unassigned, and setImage does not activate the image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCell : Cell {

    public RawImage image;                  // 商品的图片
    public Text nameText;                   // 商品的名字
    public Text price;                      // 商品的价格

    public void setPrice(string text)
    {
        if(price != null)
        {
            this.price.text = text;
        }
    }

    public void setName(string text)
    {
        if(nameText != null)
        {
            this.nameText.text = text;
        }
    }

    public void setImage(Texture texture)
    {
        if(image != null)
        {
            image.texture = texture;
        }
    }
}
