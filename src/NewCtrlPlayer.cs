using UnityEngine;

public class NewCtrlPlayer : MonoBehaviour
{
	private CharacterController Cha;
	private float timeStep = 0;

	// Use this for initialization
	void Start ()
	{
		Cha = this.gameObject.GetComponent<CharacterController> ();
		timeStep = Time.time;
	}

	// Update is called once per frame
	void Update ()
	{
		if(Time.time < timeStep + 0.7f)
		{
			return;
		}
		timeStep = Time.time;
		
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
