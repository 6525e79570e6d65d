/*
 * Runs a loading screen that fades in three numbered sprites in turn, holding each, then starts
 * loading the scene named in the static loadTo.
 */
using UnityEngine;
using System.Collections;

public class xmtransLoading : MonoBehaviour {
	
	public dfSprite sprite;
	
	public dfTweenColor32 tweenHide;
	public dfTweenColor32 tweenShow;
	
	public static string loadTo;
	
	IEnumerator Start () {
		sprite.SpriteName="1";
		tweenShow.Play();
		
		yield return new WaitForSeconds(3);
		
		
		tweenHide.Play();
		yield return new WaitForSeconds(1);
		
		sprite.SpriteName="2";
		tweenShow.Play();
		
		yield return new WaitForSeconds(3);
		tweenHide.Play();
		yield return new WaitForSeconds(1);
		
		sprite.SpriteName="3";
		tweenShow.Play();
		yield return new WaitForSeconds(2);
		
		
		// Reached about ten seconds after start, so loadTo must name a scene by then.
		Application.LoadLevelAsync(loadTo);
		
		
	}
	
	void Update () {
	
	}
}
