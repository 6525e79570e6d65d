/*
 * Turns the CharacterControllers of this object's direct children off while CtrlCam's camera is
 * enabled and on while it is disabled. The first child's controller acts as the state flag for all
 * of them.
 */
using UnityEngine;

public class CtrlPlyer : MonoBehaviour
{
	public GameObject[] NPCs = new GameObject[30];
	public CharacterController[] CharactersCont = new CharacterController[30];

	
	// Use this for initialization
	void Start ()
	{
		
		// Destroy does not stop this method, so the loop below still runs for an object whose name
		// contains "e".
		if (this.gameObject.name.Contains ("e")) {
			Destroy (this.gameObject.GetComponent<CtrlPlyer> ());
		}
		// The arrays hold 30 entries, so there is room for at most 30 children.
		for (int n=0; n<this.transform.childCount; n++) {
			NPCs [n] = this.gameObject.transform.GetChild (n).gameObject;
			CharactersCont [n] = NPCs [n].GetComponent<CharacterController> ();
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!CtrlCam.instance.cam.enabled && !CharactersCont [0].enabled) {
			EnableNPCs ();
		}
		if (CtrlCam.instance.cam.enabled && CharactersCont [0].enabled) {
			DisEnableNPCs ();
		}
	}
	
	void DisEnableNPCs ()
	{
		for (int n=0; n<this.transform.childCount; n++) {
			CharactersCont [n] = NPCs [n].GetComponent<CharacterController> ();
			CharactersCont [n].enabled = false;
		}
	}

	void EnableNPCs ()
	{
		for (int n=0; n<this.transform.childCount; n++) {
			CharactersCont [n] = NPCs [n].GetComponent<CharacterController> ();
			CharactersCont [n].enabled = true;
		}
	}
}
