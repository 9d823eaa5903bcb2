/*
 * Builds the nickname-change request sent by API.ChangeNickName: action 1004, with the user id and
 * new nickname in ResData.
 */
using System;
using UnityEngine;

[Serializable]
public class NickNameRequest : RequestValue
{
    public NickNameRequest.ResData resData = new NickNameRequest.ResData();
    
    public NickNameRequest(int user_id, string user_nickName)
    {
        setAction();
        resData.user_id = user_id;
        resData.user_nickName = user_nickName;
    }
    
    private void setAction()
    {
        action = 1004;
    }
    
    [Serializable]
    public class ResData
    {
        public int user_id;
        public string user_nickName;
    }
}
