/*
 * Lays out the ground cells in a diagonal diamond grid. Awake clones the template once per cell,
 * positions each clone from its index, records them in the list and hides the template. Cell
 * spacing follows this object's world scale.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 土地网格布局类
/// 页面左下角为原点布局
/// 行列都从0开始
/// 
/// </summary>
public class GroundLayout : MonoBehaviour
{
    public Transform templateTransform;
    Transform thisTransform;
    //模板的宽高
    public float width = 1f;
    public float height = 1f;
    //行数
    int row = 6;
    //列数
    int column = 4;
    public List<Transform> itemTransformList = new List<Transform>();

    void Awake()
    {
        thisTransform = transform;
        Init();
    }

    void Start()
    {
    }

    void Init()
    {
        // The template's active state guards the build: it is hidden afterwards, so a second Init
        // creates nothing.
        if (templateTransform.gameObject.activeSelf)
        {
            // With 6 rows and 4 columns this makes 24 cells, named Cell0 to Cell23.
            for (int i = 0; i < row * column; i++)
            {
                Transform item = Instantiate(templateTransform);
                item.SetParent(templateTransform.parent);
                item.localScale = templateTransform.localScale;
                item.name = "Cell" + i;
                CalPosition(item, i);
                itemTransformList.Add(item);
            }
            templateTransform.gameObject.SetActive(false);
        }
    }

    //获取考虑大小变换下的宽
    float getWidth()
    {
        return width * thisTransform.lossyScale.x;
    }
    //获取考虑大小变换下的高
    float getHeight()
    {
        return height * thisTransform.lossyScale.y;
    }


    void CalPosition(Transform childTransform, int i)
    {
        // Indices fill a row of 4 columns before moving to the next row.
        int rowIndex = i / column;
        int columnIndex = i % column;
        // Each column step moves half a cell down-left and each row step half a cell down-right.
        // For i = 5 (row 1, column 1), these sum to a point straight down by one full height.
        childTransform.position =
            thisTransform.position
            + columnIndex * new Vector3(-getWidth() / 2, -getHeight() / 2)
            + rowIndex * new Vector3(getWidth() / 2, -getHeight() / 2);
    }
}
