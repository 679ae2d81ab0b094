/*
 * Shows an Android toast from Unity. The current activity and the message are kept in static
 * fields, and showToast runs on the Android UI thread through runOnUiThread to build a short Toast
 * and show it.
 */
using UnityEngine;
using UnityEngine.UI;
public  static class ShowToast 
{
	
	static string toastString;
	
	static AndroidJavaObject currentActivity;
	
	public static void showToastMessage(string toastMsg){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		toastString = toastMsg;
		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(showToast));
	}
	private static void showToast(){
		AndroidJavaClass toast = new AndroidJavaClass("android.widget.Toast");
		AndroidJavaObject message = toast.CallStatic<AndroidJavaObject>("makeText", currentActivity, toastString, toast.GetStatic<int>("LENGTH_SHORT"));
		message.Call("show");
	}
}
