/*
 * Shows which control scheme is saved under the GameCtrl preference by picking sprites for the
 * joystick and path buttons; the select methods store the choice. Update repaints every frame, so
 * a selection shows at once.
 */
using UnityEngine;

public class optionstart : MonoBehaviour 
{
	public dfButton joybutton;
	public dfButton pathbutton;
	void Start()
	{
		// Value 1 means path; 2, or any other value including the unset default 0, shows joystick
		// as chosen.
		if(PlayerPrefs.GetInt ("GameCtrl") == 1)
		{
			joybutton.BackgroundSprite = "1.2Start Page_Set up4";
			pathbutton.BackgroundSprite="1.2Start Page_Set up1";
		}
		else
		{
			joybutton.BackgroundSprite = "1.2Start Page_Set up3";
			pathbutton.BackgroundSprite="1.2Start Page_Set up2";
		}
	}
	
	public void SelectJoystick()
	{
		PlayerPrefs.SetInt("GameCtrl", 2);
	}

	public void SelectPath()
	{
		PlayerPrefs.SetInt("GameCtrl", 1);
	}

	void Update()
	{
		if(PlayerPrefs.GetInt("GameCtrl") == 1)
		{
			joybutton.BackgroundSprite="1.2Start Page_Set up4";
			pathbutton.BackgroundSprite="1.2Start Page_Set up1";
		}
		else
		{
			joybutton.BackgroundSprite="1.2Start Page_Set up3";
			pathbutton.BackgroundSprite="1.2Start Page_Set up2";
		}
	}
}
