/*
 * Singleton that switches the LineDrawer on the same object on or off. The reference is fetched in
 * Start, so Enable and DisEnable work only after Start has run.
 */
using UnityEngine;

public class CtrlDrawLine : MonoBehaviour
{
    public LineDrawer DrawLine_Scr;
    public static CtrlDrawLine Instance;
    void Awake()
    {
        if (Instance == null)
            Instance = this;
    }
	// Use this for initialization
	void Start ()
	{
	    DrawLine_Scr = gameObject.GetComponent<LineDrawer>();
	}
    public void DisEnable()
    {
      DrawLine_Scr.enabled = false;
    }
    public void Enable()
    {
        DrawLine_Scr.enabled = true;
        
    }
}
