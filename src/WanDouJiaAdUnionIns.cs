using UnityEngine;

 /// <summary>
 /// Lazily created singleton that forwards ad calls to the Android activity. This is not
 /// thread-safe.
 /// </summary>
 public  class WanDouJiaAdUnionIns
{
   private AndroidJavaObject mWdjUnionCls = null;
   AndroidJavaClass mWdjJavaObject;

   static WanDouJiaAdUnionIns mWdjInstrance = null;
   public static WanDouJiaAdUnionIns Instance
   {
        get 
        { 
            if(mWdjInstrance == null)
            {
                mWdjInstrance = new WanDouJiaAdUnionIns();
            }     

            return mWdjInstrance; 
        }
   }

    /// <summary>
    /// 初始化 豌豆荚Ins
    /// </summary>
    public void  InitWdjUnionIns()
    {
        // The ad calls go to the current Unity activity itself, so that activity must define
        // ShowAppWallAds and ShowFullScreenAds.
        mWdjJavaObject = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = mWdjJavaObject.GetStatic<AndroidJavaObject>("currentActivity");

        mWdjUnionCls = jo;
    }
    /// <summary>
    /// Shows the wall ads. 显示墙广告
    /// </summary>
    public void ShowAppWallAds()
    {
        // InitWdjUnionIns must be called first, because until then mWdjUnionCls is null.
        mWdjUnionCls.Call("ShowAppWallAds");
    }

    /// <summary>
    /// Shows the full screen ads.  显示插屏广告
    /// </summary>
    public void ShowFullScreenAds()
    {
        mWdjUnionCls.Call("ShowFullScreenAds");
    }
    



}
