/*
 * Builds the top-up request for API.Pay. Both constructors set action 1006, and the parameterless
 * one keeps the ResData defaults of user 1 and amount 1000.
 */
using System;

namespace PayInfo {
    /// <summary>
    /// 充值.
    /// </summary>
    [Serializable]
    public class PayRequest : RequestValue
    {
        public PayRequest.ResData resData = new PayRequest.ResData();
        
        public PayRequest()
        {
            setAction();
        }
        
        public PayRequest(int user_id, int user_money)
        {
            setAction();
            resData.user_id = user_id;
            resData.user_money = user_money;
        }
        
        private void setAction()
        {
            action = 1006;
        }
        
        [Serializable]
        public class ResData
        {
            public int user_id = 1;
            public int user_money = 1000;
        }
    }

}
