using UnityEngine;

 /// <summary>
 /// Lazily created singleton that forwards ad calls to the Android activity. This is not
 /// thread-safe.
 /// </summary>
 public  class WanDouJiaAdUnionIns
{
   private AndroidJavaObject mWdjActivity = null;
   AndroidJavaClass mUnityPlayerClass;

   static WanDouJiaAdUnionIns mWdjInstance = null;
   public static WanDouJiaAdUnionIns Instance
   {
        get 
        { 
            if(mWdjInstance == null)
            {
                mWdjInstance = new WanDouJiaAdUnionIns();
            }     

            return mWdjInstance; 
        }
   }

    /// <summary>
    /// 初始化 豌豆荚Ins
    /// </summary>
    public void  InitWdjUnionIns()
    {
        // The ad calls go to the current Unity activity itself, so that activity must define
        // ShowAppWallAds and ShowFullScreenAds.
        mUnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mWdjActivity = mUnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
    }
    /// <summary>
    /// Shows the wall ads. 显示墙广告
    /// </summary>
    public void ShowAppWallAds()
    {
        // InitWdjUnionIns must be called first, because until then mWdjActivity is null.
        mWdjActivity.Call("ShowAppWallAds");
    }

    /// <summary>
    /// Shows the full screen ads.  显示插屏广告
    /// </summary>
    public void ShowFullScreenAds()
    {
        mWdjActivity.Call("ShowFullScreenAds");
    }
    



}
