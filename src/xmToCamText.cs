/*
 * Each frame, turns this object to face the camera named _GameCam by pointing its forward axis
 * opposite the camera's forward.
 */
using UnityEngine;

public class xmToCamText : MonoBehaviour {
	public Transform target;
	public bool liveUpdate=false;
	private Transform thisT;
	private Transform camT;
	private void Awake(){
		thisT=transform;
		camT=GameObject.Find("_GameCam").transform;
	}
	private void Update () {
		if(liveUpdate || Application.isPlaying) FaceCamera();
	}
	
	private void FaceCamera(){
		
		
		thisT.rotation=Quaternion.LookRotation(-camT.forward);
	}
}
