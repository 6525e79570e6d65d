/*
 * Mirrors xmGameData.currentCoins into the dfLabel on the same object. It is set at Start, then
 * polled and rewritten at most every 0.2 seconds.
 */
using UnityEngine;

public class xmCurrentCoinLabel : MonoBehaviour {
    private dfLabel label;
    private float time;
    private float gapTime = 0.2f;
	// Use this for initialization
	void Start () {
        if (label == null)
        {
            label = GetComponent<dfLabel>();
        }
        label.Text = xmGameData.currentCoins.ToString();
        time = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        if (Time.time > time + gapTime)
        {
            label.Text = xmGameData.currentCoins.ToString();
            time = Time.time;
        }
	}
}
