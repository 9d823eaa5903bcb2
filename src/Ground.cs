/*
 * Numbers the plots that GroundLayout has created in list order, 0 upward, and keeps them in
 * groundItemList; every listed transform must carry a GroundItem.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 土地，GroundLayout生成的地块按顺序编号
/// </summary>
[RequireComponent(typeof(GroundLayout))]
public class Ground : MonoBehaviour {

    public List<GroundItem> groundItemList = new List<GroundItem>();

    // GroundLayout的Awake先生成地块
    void Awake()
    {
        List<Transform> itemTransformList = GetComponent<GroundLayout>().itemTransformList;
        for (int i = 0; i < itemTransformList.Count; i++)
        {
            GroundItem item = itemTransformList[i].GetComponent<GroundItem>();
            item.index = i;
            groundItemList.Add(item);
        }
    }
}
