/*
 * At start, reads the positions of child objects Cube1 and Cube2 and stores their midpoint and the
 * x/z bounds around it in CtrlCam's static fields.
 */
using UnityEngine;

public class DRAMERIO_GetSceneInfor : MonoBehaviour
{
	private Transform Trans;
	private Transform Cube1_Trans;
	private Transform Cube2_Trans;
	private Vector3 cube1Position;
	private Vector3 cube2Position;    
	private Vector3 midPosition;
	public GameObject characters;
	// Use this for initialization
	void Start () {
		Trans = transform;
		Cube1_Trans=transform.FindChild("Cube1");
		Cube2_Trans=transform.FindChild("Cube2");
		cube1Position=Cube1_Trans.position;
		cube2Position=Cube2_Trans.position;

		midPosition=(cube1Position+cube2Position)/2;
		CtrlCam.middlePosition=midPosition;
		// Cube1's offset from the midpoint equals Cube2's, so for example x=0 and x=10 give mid 5
		// and limits 0 and 10.
		CtrlCam.left_Limit=midPosition.x-Mathf.Abs(midPosition.x-cube1Position.x);
		CtrlCam.right_Limit=midPosition.x+Mathf.Abs(midPosition.x-cube1Position.x);
		CtrlCam.forward_Limit=midPosition.z+Mathf.Abs(midPosition.z-cube1Position.z);
		CtrlCam.back_Limit=midPosition.z-Mathf.Abs(midPosition.z-cube1Position.z);
	}
}
