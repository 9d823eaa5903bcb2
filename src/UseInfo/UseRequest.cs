/*
 * Builds the use-item request for API.Use. Its action must be one of 1010 to 1014, which setAction
 * checks.
 */
using System;
using UnityEngine;


namespace UseInfo
{
    /// <summary>
    /// 去使用接口.
    /// </summary>
    [Serializable]
    public class UseRequest : RequestValue
    {
        public UseRequest.ResData resData = new UseRequest.ResData();
        
        public UseRequest()
        {
            setAction();
        }
        
        /// <summary>
        /// 去使用（非消耗，化肥生长包）.
        /// </summary>
        /// <param name="user_id">User identifier.</param>
        /// <param name="goods_id">Goods identifier.</param>
        public UseRequest(int action, int user_id, int goods_id)
        {
            setAction(action);
            
            resData.user_id = user_id;
            resData.goods_id = goods_id;
        }
        
        /// <summary>
        /// An action outside 1010 to 1014 is only logged, so action keeps its default 0 while
        /// resData is still filled. The parameterless constructor uses 1010.
        /// </summary>
        private void setAction(int action = 1010)
        {
            if (action >= 1010 && action <= 1014)
            {
                this.action = action;
            }
            else
            {
                Debug.Log("action错误");
            }
        }
        
        [Serializable]
        public class ResData
        {
            public int user_id = 1;
            public int goods_id = 1;
        }
    }

}
