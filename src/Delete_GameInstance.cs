/*
 * Removes the GameObject it is attached to as soon as it wakes.
 */
using UnityEngine;

public class Delete_GameInstance : MonoBehaviour
{
	
	
	void Awake ()
	{
		DestroyImmediate (this.gameObject);
	}
	
	// Use this for initialization
	void Start ()
	{
		DestroyImmediate (this.gameObject);
	}
}
