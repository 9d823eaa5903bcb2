/*
 * Defines the warehouse calls. WarehouseRequest (action 1007) asks for one page of the user's
 * goods filtered by type. SellAllRequest (action 1015) carries only the user id for API.SellAll.
 * GetListSuccess reads the returned goods list in place. ShopSystem also uses GetListSuccess and
 * its ResData to hold its shop page, reading goods_buyMoney, goods_name and goods_photo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WarehouseInfo
{
    /// <summary>
    /// 获取获取仓库信息接口的Request.
    /// </summary>
    [Serializable]
    public class WarehouseRequest : RequestValue
    {
        
        public WarehouseRequest.ResData resData = new WarehouseRequest.ResData();
        // action为1007
        public WarehouseRequest()
        {
            setAction();
        }
        /// <summary>
        /// 仓库接口，获取仓库物品信息
        /// </summary>
        /// <param name="user_id">User identifier.</param>
        /// <param name="page">Page.</param>
        /// <param name="pageSize">Page size.</param>
        /// <param name="goods_type">Goods type.</param>
        public WarehouseRequest(int user_id, int page, int pageSize, string goods_type)
        {
            setAction();
            resData.user_id = user_id;
            resData.page = page;
            resData.pageSize = pageSize;
            resData.goods_type = goods_type;
        }
        
        private void setAction()
        {
            action = 1007;
        }
        
        [Serializable]
        public class ResData
        {
            // 此案例使用自己的user_id
            // 仓库接口，获取仓库物品信息
            public int user_id = 1;
            public int page = 1;
            /// <summary>
            /// Twelve items per page unless the four-argument constructor supplies another size;
            /// goods_type "0" is the default filter.
            /// </summary>
            public int pageSize = 12;
            public string goods_type = "0";
        }
    }

    [Serializable]
    public class SellAllRequest : RequestValue
    {
        
        public SellAllRequest.ResData resData = new SellAllRequest.ResData();
        
        /// <summary>
        /// The parameterless constructor leaves user_id at 1; the other constructor sets it.
        /// </summary>
        public SellAllRequest()
        {
            setAction();
        }
        
        /// <summary>
        /// SellAll的Request
        /// </summary>
        /// <param name="user_id">User identifier.</param>
        public SellAllRequest(int user_id)
        {
            setAction();
            resData.user_id = user_id;
        }
        
        private void setAction()
        {
            action = 1015;
        }
        
        [Serializable]
        public class ResData
        {
            // 此案例使用自己的user_id
            public int user_id = 1;
        }
    }
    
    /// <summary>
    /// 获取仓库物品列表成功返回结果.
    /// </summary>
    [Serializable]
	public class GetListSuccess : ResponseMsg
	{
        public List<ResData> resData = new List<ResData>();
        
        /// <summary>
        /// Hides ResponseMsg.FromJsonOverwrite so the call returns GetListSuccess. JsonUtility
        /// fills resData from a resData array in the JSON and leaves fields without a matching key
        /// at their current values.
        /// </summary>
        public new GetListSuccess FromJsonOverwrite(string json)
        {
            JsonUtility.FromJsonOverwrite(json, this);
            return this;
        }
        [Serializable]
		public class ResData{
			public int goods_buyMoney = 6000;
			public String goods_describe = "可以买来在现实中烹饪，品尝";
			public int goods_id = 4;
			public String goods_name = "实体饲料鸡";
			public int goods_number = 6;
			/// <summary>
			/// 图片URL
			/// </summary>
			public String goods_photo = string.Empty;
			public int goods_sellMoney = 4800;
			public int goods_time = 120;
			/// <summary>
			/// "0" 动物 "1" 作物 "2" 化肥
			/// </summary>
			public String goods_type = "1";
			/// <summary>
			/// 单位
			/// </summary>
			public String goods_unit = "只";
			/// <summary>
			/// 质量.....
			/// </summary>
			public int goods_weight = 3000;
		}
	}
}
