/*
 * Connects a Unity game to its Android host activity by exchanging JSON strings. Each outgoing
 * request is a JSON object with a "method" key, such as closing the splash screen or showing
 * banner, interstitial or reward-video ads, sent through SendMsgToNative. Incoming text reaches
 * RecvMsgFromNative, which routes it by its "method" field to a handler registered under that
 * name. Instance stays null until Awake runs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
public class NativeBridge : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened component wins.
    /// </summary>
    static NativeBridge _instance = null;
    public static NativeBridge Instance
    {
        get { return _instance; }
    }

    public static bool played = false;

    void Awake()
    {
        _instance = this;
        // Keeps this object alive across scene loads so native replies still have a receiver.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // Runs once when the component starts, asking the host to close its splash screen.
        JsonData json = JsonUtil.NewJson ("{}");
        json.put ("method", "close");
        json.put ("screen", "splash");
        SendMsgToNative (JsonUtil.Stringify (json));
    }

    public void showBanner()
    {
        Debug.LogError ("show banner");
        JsonData json = JsonUtil.NewJson ("{}");
        json.put ("method", "banner");
        json.put ("show", "show");
        SendMsgToNative (JsonUtil.Stringify (json));
    }

    public void hideBanner()
    {
        Debug.LogError ("hide banner");
        JsonData json = JsonUtil.NewJson ("{}");
        json.put ("method", "banner");
        json.put ("show", "hide");
        SendMsgToNative (JsonUtil.Stringify (json));
    }

    public void showInterstial1()
    {
        Debug.LogError ("showInterstial1");
        JsonData json = JsonUtil.NewJson ("{}");
        json.put ("method", "interstial");
        json.put ("show", "one");
        SendMsgToNative (JsonUtil.Stringify (json));
    }

    public void showInterstial2()
    {
        Debug.LogError ("showInterstial2");
        JsonData json = JsonUtil.NewJson ("{}");
        json.put ("method", "interstial");
        json.put ("show", "two");
        SendMsgToNative (JsonUtil.Stringify (json));
    }

    public void showRewardVideo()
    {
        Debug.LogError ("showRewardVideo");
        JsonData json = JsonUtil.NewJson ("{}");
        json.put ("method", "video");
        json.put ("show", "reward");
        SendMsgToNative (JsonUtil.Stringify (json));
    }

    public void SendMsgToNative(string msg)
    {
        // Any exception from the Java calls is swallowed, so a failed send returns silently.
        try
        {
            using AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
            using AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
            ajo.Call("SendMsgToNative", msg);
        }
        catch(Exception)
        {

        }

    }

    public delegate void NativeReceive(JsonData data);

    Dictionary<string,NativeReceive> methods = new Dictionary<string, NativeReceive>();

    public void RegisterReceive(string method ,NativeReceive del)
    {
        // Assigning through the indexer replaces an earlier handler, so each method name has at
        // most one handler.
        methods[method] = del;
    }

    public void UnRegisterReceive(string method)
    {
        // Removing a name that was never registered does nothing.
        methods.Remove (method);
    }

    public void RecvMsgFromNative (string msg)
    {
        Debug.Log ("xxxxx2" + msg);
        JsonData json = JsonUtil.NewJson (msg);
        string method = json.optString ("method", string.Empty);
        // Messages whose method has no registered handler are dropped.
        if(methods.ContainsKey(method))
        {
            NativeReceive nr = methods [method];
            // The handler receives the whole parsed object, including its "method" key.
            nr (json);
        }
    }


}
