/*
 * Shows a draining Hulk timer bar. HulkOn_DRAMERIO raises PorpIconTip.isHulk, shows both sprites
 * and restarts the countdown; HulkOff_DRAMERIO hides them and lowers the flag.
 */
using System.Collections;
using UnityEngine;

public class DRAMERIO_HulkCtr : MonoBehaviour {
	public static DRAMERIO_HulkCtr instance;
	public dfSprite HulkSprite;
	public dfSprite HulkBackSprite;
	private void Awake(){
		if (instance==null)
		{
			instance=this;
		}
		HulkOff_DRAMERIO();
	}
	public void HulkOn_DRAMERIO(){
		PorpIconTip.isHulk=true;
		HulkSprite.IsVisible=true;
		HulkBackSprite.IsVisible=true;
		HulkSprite.FillAmount=1.0f;
		// Stopping by name first means a repeat call restarts the drain from full instead of
		// running two countdowns at once.
		StopCoroutine("SliderHulk_DRAMERIO");
		StartCoroutine("SliderHulk_DRAMERIO");
	}
	IEnumerator SliderHulk_DRAMERIO(){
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
				HulkSprite.FillAmount=time/20;
			}else{
				HulkSprite.FillAmount=time/10.1f;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	public void HulkOff_DRAMERIO(){
		HulkSprite.IsVisible=false;
		HulkBackSprite.IsVisible=false;
		PorpIconTip.isHulk=false;
	}
}
