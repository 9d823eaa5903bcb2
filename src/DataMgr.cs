/*
 * Holds the ground and crop sprites and the warehouse item list for the scene, reached through the
 * static instance set in Awake. Start requests the warehouse list for the logged-in user. On
 * success it replaces resData; on failure it shows the response message in MessageBoxPanel.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataMgr : MonoBehaviour {

	public static DataMgr instance;
	[System.Serializable]
	public class PlantSprite
	{
		public Sprite[] spriteArray;
	}
	public Sprite[] groundSpriteArray;          //地块图片列表
	public PlantSprite[] plantSpriteArray;      //作物图片列表

    public List<WarehouseInfo.GetListSuccess.ResData> resData = new List<WarehouseInfo.GetListSuccess.ResData>();

    void Awake()
    {
        instance = this;
    }

    // 获取物品列表
    void Start()
    {
        API.instance.GetWarehouseList(new WarehouseInfo.WarehouseRequest(FarmGame.Config.loginSuccess.user_id, 1, 12, "0"),
            delegate(WarehouseInfo.GetListSuccess getListSuccess)
            {
                resData = getListSuccess.resData;
            },
            delegate(ResponseMsg responseMsg)
            {
                MessageBoxPanel.instance.ShowMessage(responseMsg.Msg);
            });
    }

	public Sprite getGroundImage(int index)
	{
		// An index at or past the array length returns null instead of throwing.
		if (index < groundSpriteArray.Length)
		{
			return groundSpriteArray[index];
		}
		return null;
	}

	public int getGroundImageCount()
	{
		return groundSpriteArray.Length;
	}

}
