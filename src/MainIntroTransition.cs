/*
 * Repeats an intro cycle forever: a random critter animates, the guard follows 3.5 seconds later,
 * and the cycle restarts five seconds after that.
 */
using UnityEngine;
using System.Collections;

public class MainIntroTransition : MonoBehaviour
{
	public GameObject Critter1, Critter2;
	public GameObject Guard;
	public GameObject Background;
	
	void Start()
	{
		StartAnimationLoop();
	}
	
	void StartAnimationLoop()
	{
		StartCoroutine("AnimationLoop");
	}
	
	IEnumerator AnimationLoop()
	{
		// Integer Range excludes the upper bound, so r is 0 or 1, an even chance for each critter.
		int r = Random.Range(0, 2);
		
		if(r == 1)
		{
			Critter1.animation.Play();
		}
		else
		{
			Critter2.animation.Play();
		}
		
		yield return new WaitForSeconds(3.5f);
		
		Guard.animation.Play();
		
		yield return new WaitForSeconds(5f);
		
		StartAnimationLoop();
	}
}
