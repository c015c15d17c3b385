/*
 * Sends a plain-text string to other Android apps by building an ACTION_SEND Intent and starting
 * it from the Unity player's current activity, then disposing each Java proxy it created.
 */
using UnityEngine;

public class AndroidTextIntent : MonoBehaviour
{
	
	public void Send (string text)
	{
		AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
		
		AndroidJavaObject intent = new AndroidJavaObject ("android.content.Intent");
		// setAction, setType and putExtra each return the Intent as a new proxy, which is disposed
		// at once; the original intent proxy is kept for startActivity.
		intent.Call<AndroidJavaObject> ("setAction", "android.intent.action.SEND").Dispose ();
		
		intent.Call<AndroidJavaObject> ("setType", "text/plain").Dispose ();
		intent.Call<AndroidJavaObject> ("putExtra", "android.intent.extra.TEXT", text).Dispose ();
		
		currentActivity.Call ("startActivity", intent);
		
		intent.Dispose ();
		currentActivity.Dispose ();
		playerClass.Dispose ();
	}
}
