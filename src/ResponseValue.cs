using System;
using UnityEngine;

/// <summary>
/// Login返回的基类， 包括ret返回值.
/// </summary>
[Serializable]
public class ResponseValue
{
    /// <summary>
    /// 存储返回值情况
    /// 如果ret = 0 则接受成功
    /// 不为0 则失败
    /// </summary>
    public int ret;
    
    /// <summary>
    /// Only keys present in the JSON are overwritten. A response without ret leaves it at 0, which
    /// callers treat as success.
    /// </summary>
    public ResponseValue FromJsonOverwrite(string json)
    {
        JsonUtility.FromJsonOverwrite(json, this);
        return this;
    }
    
}
