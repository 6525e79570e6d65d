/*
 * Once a second, disables this object's Animation while CtrlCam's camera is enabled and re-enables
 * it while the camera is disabled.
 */
using UnityEngine;

public class P_Ctrl : MonoBehaviour {
	float lastCheckTime = 0;
	public static P_Ctrl Instance;
	Animation ani;
	void Awake()
	{
		if (Instance == null) {
			Instance = this;	
		}
	}


	void Start()
	{
		ani=GetComponent<Animation>();
		if(!ani.enabled)
			ani.enabled=true;

		lastCheckTime = Time.time;
	}
	void Update () 
	{
		if(Time.time < lastCheckTime + 1)
		{
			return;
		}
		lastCheckTime = Time.time;

		if (CtrlCam.instance == null)
			return;
		if (!CtrlCam.instance.cam.enabled && !ani.enabled) {
			EnableNPCs ();
		}
		if (CtrlCam.instance.cam.enabled && ani.enabled) {
			DisEnableNPCs ();
		}
		
		
		// This check runs after the camera toggle. Once FinishPadTrigger reports entry, the
		// animation ends every check disabled, even if it was re-enabled just above.
		if(FinishPadTrigger.HasEnteredTrigger)
		{
			ani.enabled=false;
		}
	}
	void DisEnableNPCs ()
	{
		ani.enabled=false;
	}
	
	void EnableNPCs ()
	{
		ani.enabled=true;
	}

	public void Close_Ani()
	{
		ani.enabled=false;
	}
}
