/*
 * Receives payment results as comma-separated strings and passes the pay id and pay string to a
 * callback registered through SetCallback. The callback runs at most once per registration. Awake
 * publishes the instance through Instance and keeps the object alive across scene loads.
 */
using System;
using UnityEngine;

public class AdPayCallback : MonoBehaviour
{
    private Action<int, string> callback;
    private static AdPayCallback mInstance;

    public static AdPayCallback Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        Debug.Log("+++AdPayCallback Awake: ");
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void handleResult(String result)
    {
        Debug.Log("+++AdPayCallback handleResult: " + result);
        if (!String.IsNullOrEmpty(result))
        {
            //返回格式：0/1,支付id,支付串
            string[] s = result.Split(',');
            // Only a result that begins with "1" fires the callback. For example, "1,5,abc" calls
            // callback(5, "abc") and then clears it, so the next result needs a new SetCallback. A
            // result starting with "0" leaves the registered callback in place.
            if (s[0].Equals("1"))
            {
                Debug.Log("+++AdPayCallback payid : " + s[1]);
                Debug.Log("+++AdPayCallback payStr : " + s[2]);
                if (callback != null)
                {
                    callback(int.Parse(s[1]), s[2]);
                    callback = null;
                }
            }
        }
    }

    public void SetCallback(Action<int, string> action)
    {
        this.callback = action;
    }
}
