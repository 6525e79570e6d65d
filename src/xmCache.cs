using UnityEngine;

/// <summary>
/// Has no behaviour; it only marks the GameObject it sits on.
/// </summary>
public class xmCache : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
