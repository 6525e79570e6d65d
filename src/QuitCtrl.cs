/*
 * Draws a quit-confirmation window with Unity's immediate-mode GUI while canShow is true. Both of
 * its buttons set Time.timeScale back to 1 and deactivate box if it is assigned.
 */
using UnityEngine;

public class QuitCtrl : MonoBehaviour {

	public bool canShow;
	public Font font;
	public GameObject box;

	private Rect rect;
	private float ww = 340;
	private float hh = 220;

	void Update () {

	}
	void Start () {
		// The window rect is centred only once, here, so a later change in screen size does not
		// move it.
		rect = new Rect (Screen.width / 2 - ww / 2, Screen.height / 2 - hh / 2, ww, hh);
	}
	
	void OnGUI()
	{
		GUI.skin.font=  font;
		if (canShow == true) {
			rect = GUI.Window (0, rect, DoMyWindow, "");
			// Unity draws windows above other GUI controls, so this box, wider than the screen,
			// lies behind the window as a backdrop.
			GUI.Box (new Rect (0, 0, 2000, 2000), "");
		}
	}
	//这个是主窗口,id随意取，window里面还有DoMyWindow函数
	void DoMyWindow(int id)
	{
		GUI.Label (new Rect (80, 50, 200, 40), "是否确定退出游戏？");
		if (GUI.Button (new Rect (50, 100, 100, 40), "确定")) {
			Application.Quit ();
			Time.timeScale = 1f;
			if(box != null){
				box.active = false;
			}
		}
		if (GUI.Button (new Rect (200, 100, 100, 40), "返回")) {
			canShow = false;
			Time.timeScale = 1f;
			if(box != null){
				box.active = false;
			}
		}
	}
}
