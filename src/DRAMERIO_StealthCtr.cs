/*
 * Runs the stealth bar. StealthOn_DRAMERIO sets PorpIconTip.isSeath, shows both sprites at full
 * and restarts the draining coroutine. StealthOff_DRAMERIO hides the sprites and clears the flag.
 */
using System.Collections;
using UnityEngine;

public class DRAMERIO_StealthCtr : MonoBehaviour {
	public static DRAMERIO_StealthCtr instance;
	public dfSprite StealthSprite;
	public dfSprite StealthBackSprite;
	/// <summary>
	/// Only the first instance to wake is stored in instance. A later one still hides its own bars
	/// but cannot be reached through instance.
	/// </summary>
	private void Awake(){
		if (instance==null)
		{
			instance=this;
		}
		StealthOff_DRAMERIO();
	}
	public void StealthOn_DRAMERIO(){
		PorpIconTip.isSeath=true;
		StealthSprite.IsVisible=true;
		StealthBackSprite.IsVisible=true;
		StealthSprite.FillAmount=1.0f;
		StopCoroutine("SliderStealth_DRAMERIO");
		StartCoroutine("SliderStealth_DRAMERIO");
	}
	IEnumerator SliderStealth_DRAMERIO(){
		float time=0;
		if (xmGameData.rolesPlayerHave[7]==7)
		{
			time=20;
		}else{
			time=10.1f;
		}
		while (time>0)
		{
			time-=0.1f;
			if (xmGameData.rolesPlayerHave[7]==7)
			{
				StealthSprite.FillAmount=time/20;
			}else{
				StealthSprite.FillAmount=time/10.1f;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	public void StealthOff_DRAMERIO(){
		StealthSprite.IsVisible=false;
		StealthBackSprite.IsVisible=false;
		PorpIconTip.isSeath=false;
	}
}
