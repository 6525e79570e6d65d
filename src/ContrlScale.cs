/*
 * Makes this object pulse by easing its x and y scale back and forth between about 0.95 and 1.25
 * each frame, while z stays at 1.
 */
using UnityEngine;

public class ContrlScale : MonoBehaviour
{
    private Transform Trans;
    private bool isFangDa;
    private Vector3 targetScale = new Vector3(1.25f, 1.25f, 1f);
	void Start ()
	{
	    Trans = gameObject.transform;
	}
	
	void Update () {
	    Trans.localScale = Vector3.Slerp(Trans.localScale, targetScale, Time.deltaTime*3f);
	    // The flip points sit just inside the targets because the easing only approaches a target
	    // and never quite reaches it.
	    if (Trans.localScale.x > 1.24f)
	    {
	        targetScale= new Vector3(0.95f,0.95f,1f);
	    }
	    if (Trans.localScale.x < 0.96f)
	    {
	        targetScale = new Vector3(1.25f, 1.25f, 1f);
	    }
	}
}
