using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns up to two characters from SpawnPrefab while the player is near, trying again every
/// ActivationDelay seconds.
/// </summary>
public class Spawner : REActor {
	public GameObject SpawnPrefab;
	public float ActivationDelay;
	
	List<CECharacter> ActiveNPCs;
	
	public void StartActivationTimer()
	{
		LoopActivationTimer();
	}
	public void StartActivationTimer(float delay)
	{
		ActivationDelay = delay;
		LoopActivationTimer();
	}
	void LoopActivationTimer()
	{
		StartCoroutine( ActivationTimer() );
	}
	/// <summary>
	/// Each pass starts the next, so every StartActivationTimer call begins its own endless loop.
	/// </summary>
	IEnumerator ActivationTimer()
	{
		yield return new WaitForSeconds(ActivationDelay);
		Activate(null);
		LoopActivationTimer();
	}
	
	public override void OnActivate(GameObject source)
	{
		base.OnActivate(source);
		float sqrDist = (CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude;
		// 4400 is a squared distance, about 66 units; ActiveNPCs.Count includes every character
		// added, and this class never removes entries.
		if(sqrDist < 4400 && ActiveNPCs.Count < 2) {
			GameObject g = (GameObject)GameObject.Instantiate(SpawnPrefab, CachedTransform.position, CachedTransform.rotation);
			CECharacter ch = g.GetComponent<CECharacter>();
			if(ch != null) {
				ActiveNPCs.Add(ch);
				// The spawn point becomes the new character's first roaming waypoint.
				ch.RoamingWaypoints.Add(ch.CachedTransform.position);
			}
		}
	}
	
	public override void OnInitialized()
	{
		base.OnInitialized();
		// The list must exist before the first timer fires, one second later.
		ActiveNPCs = new List<CECharacter>();
		StartActivationTimer(1);
	}
}
