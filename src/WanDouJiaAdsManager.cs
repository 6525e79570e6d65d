/*
 * Gets the current Android activity from UnityPlayer in Awake. Each frame it then draws two
 * centred 200×70 buttons, and each click calls a Java method on that activity by name, so this
 * only works on Android.
 */
using UnityEngine;

public class WanDouJiaAdsManager : MonoBehaviour {
	AndroidJavaObject mWdjActivity;
	AndroidJavaClass mUnityPlayerClass;
	GameObject mReceiver;

	// Use this for initialization
	void Awake () {
		mUnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		mWdjActivity = mUnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	void Start () {
	
	}
	
	void OnGUI()
	{
		if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 80, 200, 70), "ShowAppWall"))
		{
			mWdjActivity.Call("ShowAppWallAds");
		}
		if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 80, 200, 70), "ShowAppWidget"))
		{
			mWdjActivity.Call("ShowFullScreenAds");
		}
	}
}
