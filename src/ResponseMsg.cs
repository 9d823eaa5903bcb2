using System;
using UnityEngine;



/// <summary>
/// Response message.
/// </summary>
public class ResponseMsg : ResponseValue{
    
    /// <summary>
    /// json返回的消息， ret == 0 则为Success， 不为0则为Fail
    /// </summary>
    public string Msg;
    
    /// <summary>
    /// The new keyword hides the base method. A call through a ResponseValue reference still gets
    /// the base version.
    /// </summary>
    public new ResponseMsg FromJsonOverwrite(string json){
        JsonUtility.FromJsonOverwrite(json, this);
        return this;
    }
    
    public virtual String ToJson(){
        return JsonUtility.ToJson(this);
    }
}
