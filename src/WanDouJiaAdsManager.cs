using UnityEngine;

public class WanDouJiaAdsManager : MonoBehaviour {
	AndroidJavaObject mWdjUnionCls;
	AndroidJavaClass mWdjJavaObject;
	GameObject mReceiver;

	// Use this for initialization
	void Awake () {
		mWdjJavaObject = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		mWdjUnionCls = mWdjJavaObject.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	void Start () {
	
	}
	
	void OnGUI()
	{
		if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 80, 200, 70), "ShowAppWall"))
		{
			mWdjUnionCls.Call("ShowAppWallAds");
		}
		if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 80, 200, 70), "ShowAppWidget"))
		{
			mWdjUnionCls.Call("ShowFullScreenAds");
		}
	}
}
