/*
 * Provides static helpers that each get the current Android activity through UnityPlayer and call
 * one named Java method on it with progress or item data. The using block disposes the class
 * handle after every call.
 */
using UnityEngine;

public class xmAnalysis : MonoBehaviour {

	public static void tw_FirstOpen(){

		string userID = SystemInfo.deviceUniqueIdentifier;
		//调起SDK接口
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("FirstInit",userID);
		}
		
	}

	public static void tw_CompleteGame()
	{
		// Chapter and level come from the current selection in xmGameData. Status is 1 when
		// xmGameUI.instance.usedProps is set and 2 otherwise.
		string chapterId = xmGameData.selectChapterNum.ToString ();
		int levelId = xmGameData.selectLevelNum;
		int status = 0;

		if (xmGameUI.instance.usedProps == true) {
			status = 1;
		} else {
			status = 2;
		}
		
		//调起SDK接口
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("CompleteGame",chapterId,levelId,status );
		}

	}

	/// <summary>
	/// The chapter is turned into a string so that every CompleteGame overload passes the same
	/// argument types to Java, which matches the method by those types.
	/// </summary>
	public static void tw_CompleteGame(int chapterId,int levelId,int status)
	{
		//调起SDK接口
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("CompleteGame",chapterId.ToString (),levelId,status );
		}
	}

	public static void tw_CompleteGame(string chapterId,int levelId,int status)
	{
		//调起SDK接口
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("CompleteGame",chapterId,levelId,status );
		}
	}

	public static void tw_OnEventGetProps(int itemId,int itemNum)
	{
		//调起SDK接口
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			// Sends the fixed values "99" and 99 before the item id and count, plus a trailing 1,
			// where tw_OnEventUseProps sends the selected chapter and level instead.
			activity.Call("OnEventGetProps","99" , 99 , 
			              itemId,
			              itemNum,
			              1
			              );
		}
	}

	public static void tw_OnEventUseProps(int itemId,int itemNum)
	{
		string chapterId = xmGameData.selectChapterNum.ToString ();
		int levelId = xmGameData.selectLevelNum;
		//调起SDK接口
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("OnEventUseProps",
			              chapterId,
			              levelId,
			              itemId,
			              itemNum
			              );
		}
	}
}
