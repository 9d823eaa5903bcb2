/*
 * Holds the two shapes a login reply is read into. API.Login picks LoginSuccess when ret is 0 and
 * LoginFail otherwise. Each fills itself in place from the same JSON and returns itself.
 */
using System;
using UnityEngine;

namespace LoginInfo{
    [Serializable]
    public class LoginSuccess : ResponseValue
    {
        public int user_id = 1;
        public int photo_id = 1;
        public int user_money = 220640;
        public string user_nickName = "农场主";
        public string now_time = "2017-03-24 15:54:04";
        public LoginSuccess FromJsonOverwrite(string json)
        {
            JsonUtility.FromJsonOverwrite(json, this);
            return this;
        }
    }
    
    /// <summary>
    /// Login失败.
    /// </summary>
    [Serializable]
    public class LoginFail : ResponseValue
    {
        /// <summary>
        /// json返回的消息， ret == 0 则为Success， 不为0则为Fail
        /// </summary>
        public string Msg;
        
        public LoginFail FromJsonOverwrite(string json)
        {
            JsonUtility.FromJsonOverwrite(json, this);
            return this;
        }
    }
}
