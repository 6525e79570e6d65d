/*
 * Appends a fixed version string to the label two game-seconds after start.
 */
using UnityEngine;
using System.Collections;

public class VresionCtr : MonoBehaviour {
    public dfLabel FpsTip;
	// Use this for initialization
	IEnumerator Start () {
        yield return new WaitForSeconds(2);
        FpsTip.Text += "VersionName:" + "1.4.0.1";
	}
}
