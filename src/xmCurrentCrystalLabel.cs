/*
 * Mirrors xmGameData.currentCrystal into the dfLabel on the same object. It is set at Start, then
 * polled and rewritten about once per second in Update.
 */
using UnityEngine;

public class xmCurrentCrystalLabel : MonoBehaviour {
    private dfLabel label;
    private float time;
    private float gapTime = 0.3f;
	// Use this for initialization
	void Start () {
        if (label == null)
        {
            label = GetComponent<dfLabel>();
        }
        label.Text = xmGameData.currentCrystal.ToString();
        time = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        if (Time.time > time + 1f)
        {
            label.Text = xmGameData.currentCrystal.ToString();
            time = Time.time;
        }
	}
}
