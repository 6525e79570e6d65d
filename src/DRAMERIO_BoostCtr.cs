/*
 * Drives the boost timer bar. BoostOn_DRAMERIO sets PorpIconTip.isBoost, shows both sprites at
 * full fill and restarts a coroutine that drains the fill every 0.1 s. BoostOff_DRAMERIO hides the
 * sprites and clears the flag. The drain lasts 20 s when rolesPlayerHave[7] equals 7, otherwise
 * 10.1 s.
 */
using System.Collections;
using UnityEngine;

public class DRAMERIO_BoostCtr : MonoBehaviour {
	public static DRAMERIO_BoostCtr instance;
	public dfSprite BoostSprite;
	public dfSprite BoostBackSprite;
	private void Awake(){
		if (instance==null)
		{
			instance=this;
		}
		BoostOff_DRAMERIO();
	}
	public void BoostOn_DRAMERIO(){
		PorpIconTip.isBoost=true;
		BoostSprite.IsVisible=true;
		BoostBackSprite.IsVisible=true;
		BoostSprite.FillAmount=1.0f;
		StopCoroutine("SliderBoost_DRAMERIO");
		StartCoroutine("SliderBoost_DRAMERIO");
	}
	IEnumerator SliderBoost_DRAMERIO(){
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
				BoostSprite.FillAmount=time/20;
			}else{
				BoostSprite.FillAmount=time/10.1f;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	public void BoostOff_DRAMERIO(){
		BoostSprite.IsVisible=false;
		BoostBackSprite.IsVisible=false;
		PorpIconTip.isBoost=false;
	}
}
