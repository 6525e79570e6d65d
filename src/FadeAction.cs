/*
 * Deactivates its GameObject at start when built for the ChinaMobileJiDi target.
 */
using UnityEngine;

public class FadeAction : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		if (Menu.gameBuildTarget == Menu.BuildTarget.ChinaMobileJiDi) {
			gameObject.SetActive (false);	
		}
	}
	
}
