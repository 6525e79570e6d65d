/*
 * At start, sends one GET request whose query carries a DES-encoded JSON message. The message
 * holds fixed activity fields and the device's unique identifier. The shared Internet_Ok flag is
 * set from the request's outcome.
 */
using UnityEngine;
using System.Collections;

public class InternetTest : MonoBehaviour {
    string Url = "http://www.baidu.com";
	
    /// <summary>
    /// Static, so any script can read it. It stays false until a request comes back without an
    /// error.
    /// </summary>
    public static bool Internet_Ok = false;

    string key = "KEY_HERE";

    IEnumerator Start()
    {
	    
	    #region 检测外网
	    
	    string activeSignUpURL = "http://payment.example/PayMobilePbs/servlet/Activity/LotteryActivity";
	    string phoneNum = "10000000000";
	    
	    string activityid = "2014060101";
	    string data = "{\"activityid\":\"" + activityid + "\","
		    + "\"activitytype\":\"" + "00" + "\","
		    + "\"imei\":\"" + SystemInfo.deviceUniqueIdentifier + "\","
		    + "\"phone\":\"" + phoneNum
		    + "\"}";
	    // Encoded with the key field before it is appended to the query string.
	    data = DESTools.DESEnCode2(data, key);
       
	    string url = activeSignUpURL + "?message=" + data;

	    WWW www = new WWW(url);

	    yield return www;

	    if (www.isDone && www.error == null)
	    {
		    string msg = www.text;
		    Debug.LogError("text: " + msg);
		    InternetTest.Internet_Ok = true;
	    }
	    else if (www.error != null)
	    {
		    Debug.LogError("text:1211111211111111111111111 ");
		    InternetTest.Internet_Ok = false;
	    }

	    #endregion
    }
	// Update is called once per frame
	void Update ()
	{
	
	}
}
