/*
 * Builds an Android send intent with type text/plain, the title as subject and the address as
 * text. It wraps the intent in a chooser titled with the same title and starts that chooser from
 * Unity's current activity.
 */
using UnityEngine;

public static class SocialNetworks
{
	/// <summary>
	/// Opens Android's share chooser with the title as subject and the address as text.
	/// </summary>
	public static void ShareURL(string title, string url)
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
		// Intent's setter methods return the intent itself, hence the typed calls; the returned
		// objects are not needed.
		intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intent.Call<AndroidJavaObject>("setType", "text/plain");
		intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), title);
		intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), url);
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intent, title);
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", chooser);
	}
}
