/*
 * After the hat swap, plays a random Score_Bad clip numbered 1 to 3 and fades to the bad idle
 * after three seconds.
 */
using UnityEngine;
using System.Collections;

public class PostLevel_GoodScript : PostLevel_BaseScript
{
	public override void PlayIntro()
	{
		base.PlayIntro();
		
		Critter.animation.Play("Score_Bad_" + Random.Range(1, 4));
		
		StartCoroutine("PlayIdle");
	}
	
	IEnumerator PlayIdle()
	{
		yield return new WaitForSeconds(3f);
		Critter.animation.CrossFade("idle_bad_1", 0.2f);
	}
}
