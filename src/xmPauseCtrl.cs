/*
 * Lets the player switch between fixed-joystick and path-drawing control, from the pause menu and
 * from the start page. The choice is kept in the PlayerPrefs key GameCtrl (1 = path drawing, 2 =
 * joystick) and in CritterEscape.ControlScheme. Switching adds or destroys a LineDrawer on the
 * Main object and points the camera back at the player. Update keeps the two button sprites
 * matched to GameCtrl.
 */
using UnityEngine;

public class xmPauseCtrl : MonoBehaviour {

	public dfButton joystickBt;
	public dfButton pathfindBt;
	public dfSprite joySprite;
	public dfSprite pathSprite;
	public static xmPauseCtrl instance;
	
	void Awake () {
		if(instance == null) {
			instance = this;
		}
		// When GameCtrl is unset, GetInt returns 0, so neither branch runs and the scheme is left
		// as it was.
		if(PlayerPrefs.GetInt("GameCtrl") ==1){
			joystickBt.NormalBackgroundColor = new Color32(255,255,255,0);
			pathfindBt.NormalBackgroundColor = new Color32(255,255,255,255);
			CritterEscape.ControlScheme = CritterEscape.ControlSchemes.PathDrawing;
			pathSprite.SpriteName = "1.2Start Page_Set up1";
			joySprite.SpriteName = "1.2Start Page_Set up4";
			
		}else if(PlayerPrefs.GetInt("GameCtrl") ==2){
			joystickBt.NormalBackgroundColor = new Color32(255,255,255,255);
			pathfindBt.NormalBackgroundColor = new Color32(255,255,255,0);
			CritterEscape.ControlScheme = CritterEscape.ControlSchemes.JoystickFixed;
			pathSprite.SpriteName = "1.2Start Page_Set up2";
			joySprite.SpriteName = "1.2Start Page_Set up3";
			
		}

		// On a first run, with no level 1 played and this flag not yet set, joystick is forced
		// once. The next Update sets the sprites to match.
		if(!PlayerPrefs.HasKey("isHasPlayLevel1") && !PlayerPrefs.HasKey("isSetMode_Joy_")){
			PlayerPrefs.SetInt("isSetMode_Joy_",1);
			PlayerPrefs.SetInt("GameCtrl",2);
			joystickBt.NormalBackgroundColor = new Color32(255,255,255,255);
			pathfindBt.NormalBackgroundColor = new Color32(255,255,255,0);
			CritterEscape.ControlScheme = CritterEscape.ControlSchemes.JoystickFixed;
		}
		
	}

	/// <summary>
	/// The joystick sprite name serves as a marker, so the sprites are reassigned only when they
	/// differ from GameCtrl.
	/// </summary>
	void Update(){
		if(PlayerPrefs.GetInt("GameCtrl")== 1){
			if(joySprite.SpriteName == "1.2Start Page_Set up4"){
				return;
			}else{
				pathSprite.SpriteName = "1.2Start Page_Set up1";
				joySprite.SpriteName = "1.2Start Page_Set up4";
			}
		}else{
			if(joySprite.SpriteName == "1.2Start Page_Set up3"){
				return;
			}else{
				pathSprite.SpriteName = "1.2Start Page_Set up2";
				joySprite.SpriteName = "1.2Start Page_Set up3";
			}
		}
	}
	
	public void ClickJoystick(){
		joystickBt.NormalBackgroundColor = new Color32(255,255,255,255);
		pathfindBt.NormalBackgroundColor = new Color32(255,255,255,0);
		CritterEscape.ControlScheme = CritterEscape.ControlSchemes.JoystickFixed;
		PlayerPrefs.SetInt("GameCtrl",2);
		// Removes the path drawer and any target marker, so no path input remains under joystick
		// control.
		Destroy(GameObject.Find("Main").GetComponent<LineDrawer>());
		CritterEscape.ActiveLineDrawer = null;
		PlayerPrefs.SetInt("hasClick_Drawing",0);
		Destroy(GameObject.Find("TargetPrefab(Clone)"));
		CritterEscape.CameraController.SetTarget(CritterEscape.Player.transform);
		Time.timeScale =  1;
		// Ends with time stopped, so the game stays paused behind the menu.
		Time.timeScale = 0;
		
	}
	public void ClickPathFinding(){
		// hasClick_Drawing stops a second LineDrawer from being added until the joystick is chosen
		// again, here or on the start page, which resets the flag.
		if(PlayerPrefs.GetInt("hasClick_Drawing") ==1){
			return ;
		}
		// Choosing path drawing again while it is already active does nothing.
		if(CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing){
			return;
		}
		
		PlayerPrefs.SetInt("hasClick_Drawing",1);
		joystickBt.NormalBackgroundColor = new Color32(255,255,255,0);
		pathfindBt.NormalBackgroundColor = new Color32(255,255,255,255);
		CritterEscape.ControlScheme = CritterEscape.ControlSchemes.PathDrawing;
		CritterEscape.ActiveLineDrawer = GameObject.Find("Main").AddComponent<LineDrawer>();
		PlayerPrefs.SetInt("GameCtrl",1);
		CritterEscape.CameraController.SetTarget(CritterEscape.Player.transform);
		Time.timeScale =  1;
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// The start-page versions end with time running and switch to the HUD, so play begins.
	/// </summary>
	public void ClickJoystickStart(){
		
		joystickBt.NormalBackgroundColor = new Color32(255,255,255,255);
		pathfindBt.NormalBackgroundColor = new Color32(255,255,255,0);
		CritterEscape.ControlScheme = CritterEscape.ControlSchemes.JoystickFixed;
		PlayerPrefs.SetInt("GameCtrl",2);
		Destroy(GameObject.Find("Main").GetComponent<LineDrawer>());
		CritterEscape.ActiveLineDrawer = null;
		PlayerPrefs.SetInt("hasClick_Drawing",0);
		Destroy(GameObject.Find("TargetPrefab(Clone)"));
		CritterEscape.CameraController.SetTarget(CritterEscape.Player.transform);
		Time.timeScale =  1;
		xmGameUI.instance.ToPage(xmGameUI.GameUIType.HUD);
	}

	public void ClickPathFindingStart(){
		
		// A LineDrawer is added only when the saved choice was joystick. This call does not set
		// hasClick_Drawing.
		if(PlayerPrefs.GetInt("GameCtrl") == 2){
			joystickBt.NormalBackgroundColor = new Color32(255,255,255,0);
			pathfindBt.NormalBackgroundColor = new Color32(255,255,255,255);
			CritterEscape.ControlScheme = CritterEscape.ControlSchemes.PathDrawing;
			CritterEscape.ActiveLineDrawer = GameObject.Find("Main").AddComponent<LineDrawer>();
			PlayerPrefs.SetInt("GameCtrl",1);
			CritterEscape.CameraController.SetTarget(CritterEscape.Player.transform);
		}
		Time.timeScale =  1;
		xmGameUI.instance.ToPage(xmGameUI.GameUIType.HUD);
	}
}
