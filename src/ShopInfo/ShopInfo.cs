/*
 * Defines the shop list request and its reply. ShopRequest carries action 1008 with a page, page
 * size and goods type. GetListSuccess fills its list of goods entries from the returned JSON.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ShopInfo{


    /// <summary>
    /// 获取商店信息.
    /// </summary>
    [Serializable]
    public class ShopRequest : RequestValue
    {
        public ShopRequest.ResData resData = new ShopRequest.ResData();
        // action为1008
        public ShopRequest()
        {
            setAction();
        }
        
        public ShopRequest(int page, int pageSize, string goods_type)
        {
            setAction();
            
            resData.page = page;
            resData.pageSize = pageSize;
            resData.goods_type = goods_type;
        }
        
        private void setAction()
        {
            action = 1008;
        }
        
        [Serializable]
        public class ResData
        {
            public int page = 1;
            /// <summary>
            /// Page size 9 is what the parameterless constructor sends; the other constructor
            /// overwrites all three values.
            /// </summary>
            public int pageSize = 9;
            public string goods_type = "1";
        }
    }

    /// <summary>
    /// 成功获取商店信息返回结果.
    /// </summary>
    [Serializable]
    public class GetListSuccess : ResponseMsg
    {
        public List<ResData> resData = new List<ResData>();
        
        /// <summary>
        /// The new modifier hides the base FromJsonOverwrite so this overload returns the derived
        /// type. Calling through a ResponseMsg reference runs the base method instead, which still
        /// fills resData but returns ResponseMsg.
        /// </summary>
        public new GetListSuccess FromJsonOverwrite(string json)
        {
            JsonUtility.FromJsonOverwrite(json, this);
            return this;
        }
        
        [Serializable]
        public class ResData
        {
            public int goods_stock = 0;
            public int goods_buyMoney = 6000;
            public string goods_describe = "可以买来在现实中烹饪，品尝";
            public int goods_id = 4;
            public string goods_name = "实体饲料鸡";
            public string goods_photo = string.Empty;
            public int goods_sellMoney = 4800;
            /// <summary>
            /// "活体‘ "非活体"
            /// </summary>
            public string goods_shape = "活体";
            public string goods_type = "1";
            public string goods_unit = "只";
            public int goods_weight = 3000;
        }
    }

}
