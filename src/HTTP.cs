/*
 * Coroutine-based GET helper. Each public GetMethod starts a coroutine that waits on a WWW request
 * and passes the result to a delegate: text for one overload, a Texture2D for the other. When a
 * text request fails, the callback still runs and receives a ResponseMsg JSON with ret -1, so
 * callers handle network errors the same way as server errors. A failed image request only logs.
 * GetText and isUtf8 are static helpers that turn raw bytes into a string by checking byte order
 * marks and then scanning for UTF-8 sequences.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HTTP : MonoBehaviour
{
    public delegate void OnResponse(string response);
    public delegate void OnImageResponse(Texture2D texture);

    public void GetMethod(string url, OnResponse onResponse)
    {
        StartCoroutine(WaitForGetMethod(url, onResponse));
    }

    public void GetMethod(string url, OnImageResponse onResponse)
    {
        // Any URL that doesn't start with "http" is appended directly to the StreamingAssets path
        // with no separator added, so "/icons/a.png" becomes streamingAssetsPath + "/icons/a.png".
        if (!url.StartsWith("http"))
        {
            url = Application.streamingAssetsPath + url;
        }
        StartCoroutine(WaitForGetMethod(url, onResponse));
    }

    IEnumerator WaitForGetMethod(string url, OnResponse onResponse)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            if (onResponse != null)
            {
                onResponse(www.text);
            }
            else
            {
                Debug.Log("onResponse == null");
            }
        }
        else
        {
            Debug.Log("网络错误！");
            // 失败也回调，ret不为0，调用方走失败的分支
            if (onResponse != null)
            {
                onResponse(new ResponseMsg() { ret = -1, Msg = "网络错误！" }.ToJson());
            }
        }
        www.Dispose();
    }
    IEnumerator WaitForGetMethod(string url, OnImageResponse onImageResponse)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            if (onImageResponse != null)
            {
                onImageResponse(www.texture);
            }
            else
            {
                Debug.Log("onResponse == null");
            }

        }
        else
        {
            Debug.Log("网络错误！");
        }
        www.Dispose();
    }


    public static string GetText(byte[] buff)
    {
        string r = string.Empty;
        // An empty buffer returns string.Empty without decoding anything.
        if (buff.Length > 0)
        {
            // Byte order marks are checked first and dropped from the decoded text: three bytes
            // for UTF-8, two bytes for UTF-16 big or little endian.
            if (buff.Length >= 3 && buff[0] == 0xEF && buff[1] == 0xBB && buff[2] == 0xBF)
            {
                r = System.Text.Encoding.UTF8.GetString(buff, 3, buff.Length - 3);
            }
            else if (buff.Length >= 2 && buff[0] == 0xFE && buff[1] == 0xFF)
            {
                r = System.Text.Encoding.BigEndianUnicode.GetString(buff, 2, buff.Length - 2);
            }
            else if (buff.Length >= 2 && buff[0] == 0xFF && buff[1] == 0xFE)
            {
                r = System.Text.Encoding.Unicode.GetString(buff, 2, buff.Length - 2);
            }
            else
            {
                // With no BOM present, the UTF-8 scan decides; bytes that fail it are decoded with
                // the platform default encoding.
                if (isUtf8(buff))
                {
                    r = System.Text.Encoding.UTF8.GetString(buff);
                }
                else
                {
                    r = System.Text.Encoding.Default.GetString(buff);
                }
            }
        }

        return r;

    }
    //utf8编码 检查编码 封装成函数
    static bool isUtf8(byte[] buff)
    {
        // Only lead bytes of two-, three- and four-byte sequences trigger a check, and only the
        // high bit of the bytes that follow is tested. Continuation bytes match no branch when
        // visited, and ASCII always passes. So C3 A9 passes, while C3 41 fails because 0x41 & 0x80
        // is 0.
        for (int i = 0; i < buff.Length; i++)
        {
            if ((buff[i] & 0xE0) == 0xC0) //110x xxxx
            {
                // A lead byte too close to the end of the buffer counts as a failure instead of
                // reading past it.
                if (i + 1 >= buff.Length || (buff[i + 1] & 0x80) != 0x80)
                {
                    return false;
                }
            }
            else if ((buff[i] & 0xF0) == 0xE0)
            {
                if (i + 2 >= buff.Length || (buff[i + 1] & 0x80) != 0x80 || (buff[i + 2] & 0x80) != 0x80)
                {
                    return false;
                }
            }
            else if ((buff[i] & 0xF8) == 0xF0)
            {
                if (i + 3 >= buff.Length || (buff[i + 1] & 0x80) != 0x80 || (buff[i + 2] & 0x80) != 0x80 || (buff[i + 3] & 0x80) != 0x80)
                {
                    return false;
                }
            }
        }
        return true;
    }
    static bool isGBK(byte[] buff)
    {
        return false;
    }
}
