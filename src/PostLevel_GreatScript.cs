/*
 * Plays a random Score_Good clip after the hat swap and keeps its number, so the idle cross-fade
 * waits to match it: two seconds for clips 1 and 3, three for clip 2.
 */
using UnityEngine;
using System.Collections;

public class PostLevel_GreatScript : PostLevel_BaseScript
{
	int clipIndex;
	
	public override void PlayIntro()
	{
		base.PlayIntro();
		
		clipIndex = Random.Range(1, 4);
		
		Critter.animation.Play("Score_Good_" + clipIndex);
		
		StartCoroutine("PlayIdle");
	}
	
	IEnumerator PlayIdle()
	{
		switch(clipIndex)
		{
			case 1:
			yield return new WaitForSeconds(2f);
			break;
			case 2:
			yield return new WaitForSeconds(3f);
			break;
			case 3:
			yield return new WaitForSeconds(2f);
			break;
		}
		
		Critter.animation.CrossFade("idle_good_1", 0.2f);
	}
}
