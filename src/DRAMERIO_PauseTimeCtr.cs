/*
 * Manages the pause-time bar. PauseTimeOn_DRAMERIO flags PorpIconTip.isPauseTime, shows both
 * sprites full and restarts a coroutine that empties the fill over 20 s if rolesPlayerHave[7] is
 * 7, else over 10.1 s. PauseTimeOff_DRAMERIO reverses the flag and the visibility.
 */
using System.Collections;
using UnityEngine;

public class DRAMERIO_PauseTimeCtr : MonoBehaviour {
	public static DRAMERIO_PauseTimeCtr instance;
	public dfSprite PauseTimeSprite;
	public dfSprite PauseTimeBackSprite;
	private void Awake(){
		if (instance==null)
		{
			instance=this;
		}
		// Bars start hidden and isPauseTime starts false until PauseTimeOn_DRAMERIO is called.
		PauseTimeOff_DRAMERIO();
	}
	public void PauseTimeOn_DRAMERIO(){
		PorpIconTip.isPauseTime=true;
		PauseTimeSprite.IsVisible=true;
		PauseTimeBackSprite.IsVisible=true;
		PauseTimeSprite.FillAmount=1.0f;
		StopCoroutine("SliderPauseTime_DRAMERIO");
		StartCoroutine("SliderPauseTime_DRAMERIO");
	}
	IEnumerator SliderPauseTime_DRAMERIO(){
		float time=0;
		if (xmGameData.rolesPlayerHave[7]==7)
		{
			time=20;
		}else{
			time=10.1f;
		}
		while (time>0)
		{
			// Each 0.1 s step lowers the fill by 0.1/20 = 0.005 in the 20 s case, or by about
			// 0.0099 in the 10.1 s case.
			time-=0.1f;
			if (xmGameData.rolesPlayerHave[7]==7)
			{
				PauseTimeSprite.FillAmount=time/20;
			}else{
				PauseTimeSprite.FillAmount=time/10.1f;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	public void PauseTimeOff_DRAMERIO(){
		PauseTimeSprite.IsVisible=false;
		PauseTimeBackSprite.IsVisible=false;
		PorpIconTip.isPauseTime=false;
	}
}
