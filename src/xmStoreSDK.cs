/*
 * Connects the game to a payment method on the Android activity and to a remote activation-code
 * and sign-up service. Purchase methods call NormalPay with a product number, and each matching
 * ...Success method raises the event for that item. The coroutines build a JSON message by joining
 * strings, encrypt it with DESTools and key, and send it as the "message" query parameter. They
 * then decrypt the reply, pick a message by the codes in it, and open menu page 8. Only the first
 * instance is kept in the static field.
 */
using UnityEngine;
using System.Collections;

public class xmStoreSDK : MonoBehaviour {
	
	private string checkActiveURL = "http://payment.example/PayMobilePbs/servlet/activeCode/QueryActiveCode";
	
	private string key = "KEY_HERE";
	
	private string useActiveCode = "http://payment.example/PayMobilePbs/servlet/activeCode/UseActiveCode";
	
		public string activeSignUpURL = "http://payment.example/PayMobilePbs/servlet/Activity/LotteryActivity";
	public static xmStoreSDK instance = null;

	public static bool Internet_Ok;
	
	public delegate void BuyCrystal1Success();
	/// <summary>
	/// Handlers receive no data. Each Success method raises its event directly, so a handler has to
	/// be attached before that method runs, or the call throws.
	/// </summary>
	public event BuyCrystal1Success buyCrystal1Success;

	public delegate void BuyCrystal2Success();
	public event BuyCrystal2Success buyCrystal2Success;


	public delegate void BuyCrystal3Success();
	public event BuyCrystal3Success buyCrystal3Success;

	public delegate void BuyCoin1Success();
	public event BuyCoin1Success buyCoin1Success;

	public delegate void BuyCoin2Success();
	public event BuyCoin2Success buyCoin2Success;

	public delegate void BuyCoin3Success();
	public event BuyCoin3Success buyCoin3Success;

	public delegate void BuyCharacter1Success();
	public event BuyCharacter1Success buyCharacter1Success;

	public delegate void BuyCharacter2Success();
	public event BuyCharacter2Success buyCharacter2Success;

	public delegate void BuyCharacter3Success();
	public event BuyCharacter3Success buyCharacter3Success;

	public delegate void BuyCharacter4Success();
	public event BuyCharacter4Success buyCharacter4Success;

	public delegate void BuyCharacter5Success();
	public event BuyCharacter5Success buyCharacter5Success;

	public delegate void BuyCharacter6Success();
	public event BuyCharacter6Success buyCharacter6Success;

	public delegate void BuyCharacter7Success();
	public event BuyCharacter7Success buyCharacter7Success;

	public delegate void BuyChapter2();
	public event BuyChapter2 buyChapter2Success;

	public delegate void BuyChapter3();
	public event BuyChapter3 buyChapter3Success;

	public delegate void BuyChapter4();
	public event BuyChapter4 buyChapter4Success;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
		}
	}
	
	/// <summary>
	/// Character purchases skip the payment call and go straight to the success event.
	/// </summary>
	public void PurchaseCharacter1()
	{
		PurchaseCharacter1Success ();
	}

	public void PurchaseCharacter2()
	{
		PurchaseCharacter2Success ();
	}

	public void PurchaseCharacter3()
	{
		PurchaseCharacter3Success ();
	}

	public void PurchaseCharacter4()
	{
		PurchaseCharacter4Success ();
	}

	public void PurchaseCharacter5()
	{
		PurchaseCharacter5Success ();
	}

	public void PurchaseCharacter6()
	{
		PurchaseCharacter6Success ();
	}

	public void PurchaseCharacter7()
	{
		PurchaseCharacter7Success ();
	}
	
	/// <summary>
	/// Chooses the event from xmGameData.toPurchaseChapterid, and any id other than 2, 3 or 4
	/// raises nothing.
	/// </summary>
	public void PurchaseChapterSuccess()
	{
		if(xmGameData.toPurchaseChapterid == 2)
		{
				buyChapter2Success();
		}
		else if(xmGameData.toPurchaseChapterid == 3)
		{
				buyChapter3Success();
		}
		else if(xmGameData.toPurchaseChapterid == 4)
		{
				buyChapter4Success();
		}
	}

	public void ToBuyChapter2()
	{

		//调用支付SDK
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("NormalPay",7);
		}
	}

	public void ToBuyChapter3()
	{
		
		//调用支付SDK
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("NormalPay",7);
		}
	}

	/// <summary>
	/// Each of these methods only starts a payment by passing a fixed product number to NormalPay.
	/// It raises no event itself, so any reward depends on the matching Success method being called
	/// later.
	/// </summary>
	public void PurchaseCrystal1()
	{
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("NormalPay",4);
		}
	}
	
	public void PurchaseCrystal2()
	{
		
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("NormalPay",5);
		}
	}

	public void PurchaseCrystal3()
	{

		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("NormalPay",6);
		}
	}
	
	public void PurchaseCoin1()
	{
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("NormalPay",1);
		}
	}

	public void PurchaseCoin2()
	{
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("NormalPay",2);
		}
	}

	public void PurchaseCoin3()
	{
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("NormalPay",3);
		}
	}

	public void MoreGame()
	{
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("MoreGames");
		}
	}

	public void PurchaseCharacter1Success()
	{
		buyCharacter1Success ();
	}
	
	public void PurchaseCharacter2Success()
	{
		buyCharacter2Success ();
	}
	
	public void PurchaseCharacter3Success()
	{
		buyCharacter3Success ();
	}
	
	public void PurchaseCharacter4Success()
	{
		buyCharacter4Success ();
	}
	
	public void PurchaseCharacter5Success()
	{
		buyCharacter5Success ();
	}
	
	public void PurchaseCharacter6Success()
	{
		buyCharacter6Success ();
	}
	
	public void PurchaseCharacter7Success()
	{
		buyCharacter7Success ();
	}

	public void PurchaseCoin1Success()
	{
		buyCoin1Success ();
	}
	
	public void PurchaseCoin2Success()
	{
		buyCoin2Success ();
	}
	
	public void PurchaseCoin3Success()
	{
		buyCoin3Success ();
	}

	public void PurchaseCrystal1Success()
	{
		buyCrystal1Success ();
	}
	
	public void PurchaseCrystal2Success()
	{
		buyCrystal2Success ();

	}
	
	public void PurchaseCrystal3Success()
	{
		buyCrystal3Success ();
	}
	
	
	/// <summary>
	/// For example, the code ABC gives {"codetype":"00","activecode":"ABC"} before encryption.
	/// </summary>
	IEnumerator CheckActiveCode (string activeCode)
	{
		string data = "{\"codetype\":\"00\"," + 
			"\"activecode\":\"" + activeCode + "\"}"; 
		Debug.Log (data);

		data = DESTools.DESEnCode2(data, key);
		
		string url = checkActiveURL + "?message=" + data;
		Debug.Log (url);
		//发起激活请求
		WWW www = new WWW(url);
		
		// Yielding the WWW suspends the coroutine until the request has finished.
		yield return www;
		if (www.isDone) {
			string returnCode = www.text;
			
			returnCode = DESTools.DESDeCode2(returnCode, key);
			Debug.Log(returnCode);
			// A reply counts as valid if its decrypted text contains "00" anywhere. The gift
			// message is shown first, and then UseActiveCode is started by its name string, so
			// renaming that method stops it from running.
			if(returnCode.Contains("00"))
			{
				xmMessageMenu.instance.GotGift();

				//激活码验证通过则发送记录激活码请求
				StartCoroutine("UseActiveCode", activeCode);
			}
			else
			{
				xmMessageMenu.instance.Error();
			}
			// Page 8 opens after either branch, once the message has been set.
			Menu.instance.OpenPage(8);
		}
	}

	/// <summary>
	/// Also sends the device's unique identifier. On success, the message depends on whether an
	/// "isAward" key exists, and this coroutine does not write that key.
	/// </summary>
	IEnumerator UseActiveCode (string activeCode)
	{
		string data = "{\"codetype\":\"00\"," + 
			"\"imei\":\"" + SystemInfo.deviceUniqueIdentifier +  "\"," +
			"\"activecode\":\"" + activeCode +  "\"}"; 
		data = DESTools.DESEnCode2(data, key);
		
		string url = useActiveCode + "?message=" + data;
		
		//发起使用激活码请求
		WWW www = new WWW(url);
		
		yield return www;
		if (www.isDone) {
			string returnCode = www.text;
			
			returnCode = DESTools.DESDeCode2(returnCode, key);
			Debug.Log(returnCode);
			if(returnCode.Contains("00"))
			{
				if(!PlayerPrefs.HasKey("isAward"))
				{
					xmMessageMenu.instance.GotGift_DRAMERIO();
				}
				else
				{
					xmMessageMenu.instance.HasPaid_DRAMERIO();
				}
            }
			else
			{
				xmMessageMenu.instance.Error();
			}
			Menu.instance.OpenPage(8);
		}
	}

	IEnumerator ActiveSignUp (string phoneNum)
	{	
		// Both checks run before any request. No network gives error "05", and a number that is
		// empty or not 11 characters long gives "06"; each opens page 8 and ends the coroutine.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			xmMessageMenu.instance.SignUpError("05");
			Menu.instance.OpenPage(8);
			yield break;
		}
		if (phoneNum == System.String.Empty || phoneNum.Length != 11) {
			xmMessageMenu.instance.SignUpError("06");
			Menu.instance.OpenPage(8);
			yield break;
		}
		//获取活动ID
		
		string activityid = "2014060106";
		string data = "{\"activityid\":\"" + activityid + "\"," + 
			"\"activitytype\":\"00\"," +
				"\"imei\":\"" + SystemInfo.deviceUniqueIdentifier + "\"," +
				"\"phone\":\"" + phoneNum + "\"}"; 
		data = DESTools.DESEnCode2(data, key);
		
		string url = activeSignUpURL + "?message=" + data;
		
		WWW www = new WWW(url);
		// The signing flag and the button colour are set before the wait, and nothing in this
		// coroutine clears them.
		Menu.instance.isSigning = true;
		Menu.instance.Btn_Sign.NormalBackgroundColor = new Color32(0, 0, 102, 255);
		yield return www;
		if (www.isDone) {
			string returnCode = www.text;
			Debug.Log (returnCode);
			
			returnCode = DESTools.DESDeCode2(returnCode, key);
			Debug.Log(returnCode);
			// The quoted codes "00" and "10" are tested first. "03", "04" and "99" match anywhere
			// in the text, and any other reply shows no message but still opens page 8.
			if(returnCode.Contains("\"00\""))
			{	//报名成功
				// Success and already-registered both store isSignUp 1 and Signed 5 and report
				// chapter "#", level -2 and status 1 through xmAnalysis. Only success also grants
				// the award.
				PlayerPrefs.SetInt("isSignUp",1);
				xmAnalysis.tw_CompleteGame("#",-2,1);
				PlayerPrefs.SetInt("Signed", 5);
				// Award_Activity opens page 8 itself, and the shared line after the branches opens
				// it again.
				Award_Activity();
				Menu.instance.SignUpSuccess();

			}
			else if(returnCode.Contains("\"10\"")){
				PlayerPrefs.SetInt("isSignUp",1);
				xmAnalysis.tw_CompleteGame("#",-2,1);
				PlayerPrefs.SetInt("Signed", 5);
				xmMessageMenu.instance.SignUpError("10");		//已经报名了

			}
			else if(returnCode.Contains("03"))
			{	//手机号码不合法
				xmMessageMenu.instance.SignUpError("03");

			}
			else if(returnCode.Contains("04") || returnCode.Contains("99"))
			{	//活动不存在
				xmMessageMenu.instance.SignUpError("04");
				
			}
			Menu.instance.OpenPage(8);
		}
	}

	/// <summary>
	/// Opens page 8 before GetAward sets the message that appears on it.
	/// </summary>
	public void Award_Activity()
	{

		Menu.instance.OpenPage(8);		
		GetAward();
	}

	/// <summary>
	/// Without an "isAward" key, the gift message is shown and isSignUp is set to 1. This method
	/// reads isAward but never writes it.
	/// </summary>
	public void GetAward()
	{
		if(!PlayerPrefs.HasKey("isAward"))
		{
			xmMessageMenu.instance.GotGift_DRAMERIO();
			PlayerPrefs.SetInt("isSignUp",1);
		}
		else
		{
			xmMessageMenu.instance.HasPaid_DRAMERIO();
		}
	}
}
