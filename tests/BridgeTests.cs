/*
 * Exercises the bridge to the Android side, whose outgoing calls appear as "android: ..." lines on
 * the console: one test checks the splash-closing message after the first frame, a second
 * interstitial request, and which incoming JSON messages reach a receiver registered by method
 * name; the other round-trips JSON text and turns a JSON array into bytes. Parallel runs are
 * turned off because the tests redirect the shared Console and drive static Host state.
 */
using System;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BridgeTests
{
    const string Activity = "android: com.unity3d.player.UnityPlayer.currentActivity.";

    [Fact]
    public void NativeBridgeClosesSplashSendsAdsAndRoutesMessages()
    {
        StringWriter android = new StringWriter();
        Console.SetOut(android);
        NativeBridge bridge = new GameObject("NativeBridge").AddComponent<NativeBridge>();
        Host.Frame(0.02f);
        bridge.showInterstial2();
        Assert.Contains(Activity + "SendMsgToNative({\"method\":\"close\",\"screen\":\"splash\"})", android.ToString());
        Assert.Contains(Activity + "SendMsgToNative({\"method\":\"interstial\",\"show\":\"two\"})", android.ToString());

        int received = 0;
        bridge.RegisterReceive("reward", data => received += (int)data["coins"]);
        bridge.RecvMsgFromNative("{\"method\":\"reward\",\"coins\":5}");
        bridge.RecvMsgFromNative("{\"method\":\"other\",\"coins\":7}");
        bridge.RecvMsgFromNative("{\"coins\":9}");
        bridge.UnRegisterReceive("reward");
        bridge.RecvMsgFromNative("{\"method\":\"reward\",\"coins\":11}");
        // Only the first message counts: the others name another method, name no method, or arrive
        // after the receiver is removed.
        Assert.Equal(5, received);
        UnityEngine.Object.Destroy(bridge.gameObject);
        Host.Frame(0.02f);
    }

    [Fact]
    public void JsonUtilRoundTripsTextAndTurnsArraysIntoBytes()
    {
        string text = "{\"method\":\"video\",\"list\":[1,2]}";
        Assert.Equal(text, JsonUtil.Stringify(JsonUtil.NewJson(text)));
        // Numbers pass through as bytes, while the string element comes out as 0.
        Assert.Equal(new byte[] { 1, 2, 255, 0 }, JsonUtil.ToArray(JsonUtil.NewArray("[1,2,255,\"x\"]")));
    }
}
