/*
 * Uses the same sprite mapping as the other pause button. Changestate swaps to the sprite for the
 * opposite stored value but never writes "musicvolume", so the setting has to be flipped elsewhere
 * to match.
 */
using UnityEngine;

public class Btn_PauseAudioEvents1 : MonoBehaviour
{
	public static Btn_PauseAudioEvents1 instance;
	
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
	
	public void Changestate()
	{
		if (PlayerPrefs.GetInt ("musicvolume") == 0) {
			Self.BackgroundSprite = "Option(1)";
		} else {
			Self.BackgroundSprite = "Option(2)";				
		}
	}
}
