/*
 * Every 0.7 seconds, turns this object's CharacterController off while CtrlCam's camera is enabled
 * and back on while it is disabled.
 */
using UnityEngine;

public class NewCtrlPlayer : MonoBehaviour
{
	private CharacterController Cha;
	private float lastCheckTime = 0;

	// Use this for initialization
	void Start ()
	{
		Cha = GetComponent<CharacterController> ();
		lastCheckTime = Time.time;
	}

	// Update is called once per frame
	void Update ()
	{
		if(Time.time < lastCheckTime + 0.7f)
		{
			return;
		}
		// The timer restarts before the CtrlCam check, so when there is no camera the next try
		// still waits 0.7 seconds.
		lastCheckTime = Time.time;
		
		if (CtrlCam.instance == null)
			return;
		
		if (!CtrlCam.instance.cam.enabled && !Cha.enabled) {
			EnableNPCs ();
		}
		if (CtrlCam.instance.cam.enabled && Cha.enabled) {
			DisEnableNPCs ();
		}
	}

	void DisEnableNPCs ()
	{
		Cha.enabled = false;
	}

	void EnableNPCs ()
	{
		Cha.enabled = true;
	}
}
