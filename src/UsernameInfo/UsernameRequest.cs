/*
 * Builds a nickname-change request with action 1004, the same code NickNameRequest uses.
 * API.ChangeUsername sends it with the user id and new nickname.
 */
using System;
using UnityEngine;

namespace UsernameInfo {
    [Serializable]
    public class UsernameRequest : RequestValue
    {
        
        public UsernameRequest.ResData resData = new UsernameRequest.ResData();
        
        public UsernameRequest(int user_id, string user_nickName)
        {
            action = 1004;
            resData.user_id = user_id;
            resData.user_nickName = user_nickName;
        }
        
        [Serializable]
        public class ResData
        {
            /// <summary>
            /// 此案例使用自己的user_id
            /// </summary>
            public int user_id = 1;
            public string user_nickName = "user_nickName";
        }
    }
}
