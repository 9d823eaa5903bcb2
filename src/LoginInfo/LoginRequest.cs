/*
 * Builds the login request. The constructor sets action 1002 and puts the account name and
 * password in a nested ResData, which RequestValue.ToJson serializes before API encrypts it into
 * the URL.
 */
using System;
using UnityEngine;

namespace LoginInfo{
    /// <summary>
    /// Login的Request.
    /// </summary>
    [Serializable]
    public class LoginRequest : RequestValue
    {
        public LoginRequest.ResData resData = new LoginRequest.ResData();
        
        /// <summary>
        /// 传入账号密码
        /// </summary>
        /// <param name="user_name">User name.</param>
        /// <param name="user_password">User password.</param>
        public LoginRequest(string user_name, string user_password)
        {
            action = 1002;
            resData.user_name = user_name;
            resData.user_password = user_password;
        }
        
        [Serializable]
        public class ResData
        {
            // 说明：此案例使用自己的账户， 使用自己的账户请自行修改
            public String user_name = "13800000000";
            /// <summary>
            /// The only constructor always overwrites these defaults with its arguments.
            /// </summary>
            public String user_password = "13800000000";
        }
    }
}
