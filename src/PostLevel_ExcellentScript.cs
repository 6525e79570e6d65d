/*
 * After the hat swap, plays one of three Score_Awesome clips at random, then cross-fades to the
 * awesome idle two seconds later.
 */
using UnityEngine;
using System.Collections;

public class PostLevel_ExcellentScript : PostLevel_BaseScript
{
	public override void PlayIntro()
	{
		base.PlayIntro();
		
		Critter.animation.Play("Score_Awesome_" + Random.Range(1, 4));
		
		StartCoroutine("PlayIdle");
	}
	
	IEnumerator PlayIdle()
	{
		yield return new WaitForSeconds(2f);
		Critter.animation.CrossFade("idle_awesome_1", 0.2f);	
	}
}
