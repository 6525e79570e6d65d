/*
 * Keeps a music button's sprite matched to the saved "musicvolume" value, where a missing key
 * reads as 0; only the first instance is kept in the static field.
 */
using UnityEngine;

public class Btn_PauseAudioEvents : MonoBehaviour
{
	public static Btn_PauseAudioEvents instance;
	
	public dfButton 				Self;
	
	void Awake()
	{
		if (instance == null) {
			instance = this;
		}
		
		if (PlayerPrefs.GetInt ("musicvolume") == 0) {
			Self.BackgroundSprite = "Option(2)";
		} else {
			Self.BackgroundSprite = "Option(1)";				
		}
	}
	
	/// <summary>
	/// The music button: flips the look and the saved setting.
	/// </summary>
	public void ToggleMusic()
	{
		// Changestate must run before the flip, because it reads the old value and shows the
		// sprite for the new one. For example, 0 shows "Option(1)", which is Awake's sprite for 1.
		Changestate();
		PlayerPrefs.SetInt("musicvolume", PlayerPrefs.GetInt("musicvolume") == 0 ? 1 : 0);
	}

	public void Changestate()
	{
		if (PlayerPrefs.GetInt ("musicvolume") == 0) {
			Self.BackgroundSprite = "Option(1)";
		} else {
			Self.BackgroundSprite = "Option(2)";				
		}
	}
}
