/*
 * Base of every request: action and ifkey serialize alongside each subclass's resData.
 */
using System;
using UnityEngine;

[Serializable]
public class RequestValue
{
    public int action;
    public String ifkey = "YOUR_IF_KEY";

    public virtual String ToJson(){
        return JsonUtility.ToJson(this);
    }
}
