using UnityEngine;

public class P_Ctrl : MonoBehaviour {
	float time1 = 0;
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
		ani=this.gameObject.GetComponent<Animation>();
		if(!ani.enabled)
			ani.enabled=true;

		time1 = Time.time;
	}
	void Update () 
	{
		if(Time.time < time1 + 1)
		{
			return;
		}
		time1 = Time.time;

		if (CtrlCam.instance == null)
			return;
		if (!CtrlCam.instance.cam.enabled && !ani.enabled) {
			EnableNPCs ();
		}
		if (CtrlCam.instance.cam.enabled && ani.enabled) {
			DisEnableNPCs ();
		}
		
		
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
