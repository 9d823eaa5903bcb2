/*
 * Defines the buy request sent through API.Buy and the reply it reads back. BuyRequest serializes
 * an action code plus a nested ResData of user, goods and quantity. BuyResponse fills itself in
 * place from the returned JSON and returns itself, so the parse can be chained onto its
 * construction.
 */
using System;
using UnityEngine;

namespace BuyInfo {
    /// <summary>
    /// 购买物品.
    /// </summary>
    [Serializable]
    public class BuyRequest : RequestValue
    {
        
        public BuyRequest.ResData resData = new BuyRequest.ResData();
        
        public BuyRequest()
        {
            setAction();
        }
        
        /// <summary>
        /// 总金额是根据服务器 - 物品 * 个数
        /// </summary>
        /// <param name="user_id">User identifier.</param>
        /// <param name="goods_id">Goods identifier.</param>
        /// <param name="deal_number">Deal number.</param>
        public BuyRequest(int user_id, int goods_id, int deal_number)
        {
            setAction();
            
            resData.user_id = user_id;
            resData.goods_id = goods_id;
            resData.deal_number = deal_number;
        }
        
        private void setAction(){
            // Action 1009 is the code this request carries in its serialized JSON. Both
            // constructors set it before any field is filled.
            action = 1009;
        }
        
        [Serializable]
        public class ResData
        {
            public int user_id = 1;
            public int goods_id = 1;
            /// <summary>
            /// 购买的个数
            /// </summary>
            public int deal_number = 3;
        }
    }

    /// <summary>
    /// 购买成功，返回结果.
    /// </summary>
    [Serializable]
    public class BuyResponse : ResponseMsg
    {
        /// <summary>
        /// FromJsonOverwrite replaces this only when the reply JSON has a deal_money key; otherwise
        /// 200 stays.
        /// </summary>
        public int deal_money = 200;


        public BuyResponse FromJsonOverwrite(string json)
        {
            JsonUtility.FromJsonOverwrite(json, this);
            return this;
        }
    }

}
