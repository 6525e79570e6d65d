/*
 * Pans the main camera with a one-finger drag, moving it in its own plane by the touch delta times
 * the frame time.
 */
using UnityEngine;

public class OverLookCamCtr : MonoBehaviour 
{
	private Vector2 m_screenpos = new Vector2();
	// Use this for initialization
	void Start () {
		Input.multiTouchEnabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		MobileInput();
	}
	
	void DesktopInput()
	{
		float h = Input.GetAxis ("Mouse X");
		float v = Input.GetAxis ("Mouse Y");
		
		if (h != 0.0f || v != 0.0f)
		{
			if (Input.GetMouseButton(0))
				Camera.main.transform.Translate (new Vector3 (h * Time.deltaTime, v * Time.deltaTime, 0));
		}
	}
	
	void MobileInput()
	{
		if (Input.touchCount <= 0) // 没有手指触摸屏幕
		{
			return;
		}
		
		// Two or more fingers are ignored.
		if (Input.touchCount == 1)
		{
			if(Input.touches[0].phase == TouchPhase.Began)
			{
				m_screenpos = Input.touches[0].position;
			}
			
			if(Input.touches[0].phase == TouchPhase.Moved)
			{  
				// Example: a 50-pixel drag in a 0.02-second frame moves the camera 1 unit along
				// its local x axis.
				Camera.main.transform.Translate (new Vector3 (Input.touches[0].deltaPosition.x  * Time.deltaTime, Input.touches[0].deltaPosition.y  * Time.deltaTime, 0));
			}
		}
	}
}
