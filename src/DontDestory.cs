using UnityEngine;

public class DontDestory : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Called in Start, so the object persists only once its Start has run.
        DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
