/*
 * Defines the collectible crystals, trail markers and hat pickup that a CEPlayer collects. Each
 * class acts in OnActivate only when the source has a CEPlayer component, and a disabled or
 * HasActivated flag stops a second collection while the pop animation or teardown runs.
 * Pickup_Taco and Pickup_TacoG record collection in PlayerPrefs under keys built from a static
 * per-class counter, so each instance's key depends on initialization order. Pickup_TacoG
 * instances stay hidden and uncollidable until the static goggles calls reveal every registered
 * instance; Pickup_TacoR also collects by proximity each frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Pickup_Taco : CEPickup {
	public GameObject poof;
	int cid;
	bool disabled;
	bool alreadyAcquired;
	string saveKey;
	
	
	/// <summary>
	/// Shared by every Pickup_Taco: each OnInitialized bumps it, so the first instance initialized
	/// gets cid 1, the second 2, and so on; a saved key matches the same pickup only if pickups
	/// initialize in the same order.
	/// </summary>
	public static int scid=0;
	public override void OnInitialized()
	{
		base.OnInitialized();
		scid++;
		cid=scid;
		// For example, selectLevelNum 3 and cid 2 give the key "CL3C2".
		saveKey = "CL"+xmGameData.selectLevelNum+"C"+cid;
		
		// A pickup collected on an earlier run stays in the level but is redrawn with the crystal
		// material and loses its flare and particles, marking it as already taken.
		if(PlayerPrefs.HasKey(saveKey) && (PlayerPrefs.GetInt(saveKey) == 1))
		{
			alreadyAcquired=true;
			Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
			foreach(var r in renderers) 
			{

				if(r.gameObject.name == "Pickup_Flare_Plane") r.enabled=false;
				else if(r.gameObject.name == "Particle System") r.enabled=false;
				else r.material = Resources.Load("Materials/Unlit_Atlas_Crystal") as Material;

			}
		}
	}

	
	public override void OnActivate(GameObject source)
	{
		if(!disabled) {
			CEPlayer p = source.GetComponent<CEPlayer>();
			if(p != null) {
				disabled = true;
				// Counters and the save flag change only on the first ever collection; a
				// re-collection still plays the sound, poof and HUD update and is destroyed.
				if(!alreadyAcquired)
				{
					CritterEscape.PlayerCrystalsEarned ++;
					// currentCrystal is stored as a string, so it is parsed, incremented and
					// written back ("4" becomes "5"); int.Parse throws if it is not a whole
					// number.
					xmGameData.currentCrystal = (int.Parse(xmGameData.currentCrystal)+1).ToString();
					PlayerPrefs.SetInt(saveKey, 1);
				}
				
				CritterEscape.PlaySound(sActivate, Vector3.zero, 0.5f);
				AddPoofEffect();
				CritterEscape.FoundHiddenItem = true;
				HUD.FoundCrystal();
				Destroy(gameObject);
			}
		}
	}
	void AddPoofEffect()
	{
		GameObject g=(GameObject)Instantiate(poof);
		// Puts the poof 2 units from the pickup toward the main camera so it draws in front of the
		// crystal.
		Vector3 dir = (Camera.mainCamera.transform.position - CachedTransform.position).normalized;
		g.transform.position = CachedTransform.position + dir*2;
	}
}
public class Pickup_TacoG : CEPickup {
	public GameObject poof;
	int cid;
	string saveKey;
	public bool disabled;
	
	public static int scid=0;

	/// <summary>
	/// Static registry of hidden crystals still waiting to be revealed; the goggles calls walk it
	/// and Pop removes an entry before destroying it.
	/// </summary>
	public static List<Pickup_TacoG> GTacos = new List<Pickup_TacoG>();
	
	public static void CrystalGogglesActivated()
	{
		// The null check skips entries whose GameObject has been destroyed, since Unity's ==
		// treats destroyed objects as null.
		foreach(var v in GTacos)
			if(v!=null) v.OnCrystalGogglesActivated();
	}
	public static void CrystalGogglesDeactivated()
	{
		foreach(var v in GTacos)		
			if(v!=null) v.OnCrystalGogglesDeactivated();	
	}
	public void OnCrystalGogglesActivated()
	{
		Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
		foreach(var r in renderers) 
		{
			r.enabled=true;
		}
	
		if(CachedCollider != null) CachedCollider.enabled = true;
	
		// Reveal animation: scale restarts at zero and grows back to full size while spinning.
		StartCoroutine( CrystalIntro() );
	}
	public void OnCrystalGogglesDeactivated()
	{
		Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
		foreach(var r in renderers) 
		{
			r.enabled=false;
		}
		CachedCollider.enabled = false;
	}
	
	public override void OnInitialized()
	{
		base.OnInitialized();
		
		scid++;
		cid=scid;
		saveKey = "PL"+CritterEscape.CurrentLevel+"C"+cid;
		
		// Already collected crystals are destroyed at once and never join GTacos; the rest start
		// invisible with their collider off so the player cannot touch them until goggles are on.
		if(PlayerPrefs.HasKey(saveKey) && (PlayerPrefs.GetInt(saveKey) == 1))
		{
			Destroy(gameObject);
		}
		else
		{
			Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
			foreach(var r in renderers) 
			{
				r.enabled=false;
			}
			CachedCollider.enabled = false;
			GTacos.Add(this);
		}
	}
		

	
	public override void OnActivate(GameObject source)
	{
		
		if(!disabled) {
			CEPlayer p = source.GetComponent<CEPlayer>();
			if(p != null) {
				disabled = true;
				// Saved immediately, before the pop animation, so leaving the level mid-animation
				// still counts the crystal.
				PlayerPrefs.SetInt(saveKey,1);
				CritterEscape.TrackEvent("Total Stealth Crystals Collected", true);
				CritterEscape.PlayerCrystalsEarned++;
				CritterEscape.PlaySound(sActivate, Vector3.zero, 0.5f);
				StartCoroutine( Pop() );
			}
		}
	}
	
	IEnumerator Pop()
	{
		
		AddPoofEffect();
		// Scale grows by 2 per second and spin is 1080 degrees per second (three turns), so
		// growing from 1 to 1.5 takes about a quarter second.
		while(CachedTransform.localScale.x<1.5f)
		{
			CachedTransform.localScale = new Vector3(CachedTransform.localScale.x+Time.deltaTime*2, CachedTransform.localScale.y+Time.deltaTime*2, CachedTransform.localScale.z+Time.deltaTime*2);
			CachedTransform.localEulerAngles += new Vector3(0,Time.deltaTime*1080,0);
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForEndOfFrame();
		if(GTacos.Contains(this)) 
			GTacos.Remove(this);
		
		Destroy(gameObject);
	}
	
	IEnumerator CrystalIntro()
	{
		CachedTransform.localScale = Vector3.zero;
		// From zero to 1 at 2 per second takes about half a second.
		while(CachedTransform.localScale.x<1)
		{
			CachedTransform.localScale = new Vector3(CachedTransform.localScale.x+Time.deltaTime*2, CachedTransform.localScale.y+Time.deltaTime*2, CachedTransform.localScale.z+Time.deltaTime*2);
			CachedTransform.localEulerAngles += new Vector3(0,Time.deltaTime*1080,0);
			yield return new WaitForEndOfFrame();
		}

	}
	void AddPoofEffect()
	{
		GameObject g=(GameObject)Instantiate(poof);
		Vector3 dir = (Camera.mainCamera.transform.position - CachedTransform.position).normalized;
		g.transform.position = CachedTransform.position + dir*2;
	}
}
public class Pickup_TacoR : CEPickup {
	public bool disabled;
	
	public override void OnInitialized()
	{
		base.OnInitialized();
	}
	
	public override void OnActivate(GameObject source)
	{
		if(!disabled) {
			CEPlayer p = source.GetComponent<CEPlayer>();
			if(p != null) {
				disabled = true;
				CritterEscape.PlayerCrystalsEarned++;
				CritterEscape.PlaySound(sActivate, Vector3.zero, 0.5f);
				StartCoroutine( Pop() );
			}
		}
	}
	
	/// <summary>
	/// Blocks collection, both by activation and by proximity, for 0.25 seconds.
	/// </summary>
	public void StartDelay()
	{
		disabled = true;
		StartCoroutine( HandleDelay() );
	}
	
	IEnumerator HandleDelay()
	{
		yield return new WaitForSeconds(0.25f);
		disabled = false;
	}
	
	/// <summary>
	/// Collects without any activation once the player comes within 4 units, as long as the pickup
	/// is not disabled.
	/// </summary>
	public override void OnEnterFrame()
	{
		if(!disabled) {
			float sqrDist = (CritterEscape.Player.CachedTransform.position - CachedTransform.position).sqrMagnitude;
			// A squared distance, so 16 means 4 units.
			if(sqrDist < 16) {
				disabled = true;
				CritterEscape.PlayerCrystalsEarned++;
				CritterEscape.PlaySound(sActivate, Vector3.zero, 0.5f);
				StartCoroutine( Pop() );
			}
		}
	}
	/// <summary>
	/// dir points from t to this pickup, so subtracting it moves the pickup toward t at 15 units
	/// per second.
	/// </summary>
	void MoveToObject(Transform t)
	{
		Vector3 dir = (CachedTransform.position - t.position).normalized;
		CachedTransform.position -= dir * Time.deltaTime * 15;
	}
	
	IEnumerator Pop()
	{
		while(CachedTransform.localScale.x<1.5f)
		{
			CachedTransform.localScale = new Vector3(CachedTransform.localScale.x+Time.deltaTime*2, CachedTransform.localScale.y+Time.deltaTime*2, CachedTransform.localScale.z+Time.deltaTime*2);
			CachedTransform.localEulerAngles += new Vector3(0,Time.deltaTime*1080,0);
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForEndOfFrame();
		// Destroys the parent object, so this pickup must sit under a parent transform.
		Destroy(CachedTransform.parent.gameObject);
	}
}

public class TrailMarkerScript : CEPickup {
	public List<GameObject> Children;
	public bool IsPrologueCompletionMarker;
	
	public Transform HoldUpTarget;
	
	public GameObject GrabParticle;
	
	bool HasActivated;

	public override void OnActivate(GameObject source)
	{
		// Only the player's activation sets this flag; other sources leave the marker waiting.
		if(!HasActivated) {
			// The sound plays for every activation from any source until the player collects the
			// marker.
			if(sActivate != null) {
				CritterEscape.PlaySound(sActivate, Vector3.zero, 0.5f);
			}
			CEPlayer p = source.GetComponent<CEPlayer>();
			if(p != null) {
				HasActivated = true;
				// Children are destroyed together with the marker.
				foreach(GameObject o in Children) Destroy(o);
				if(IsPrologueCompletionMarker)
				{
					StartCoroutine("HoldItUp");
				}
				else
					Destroy(gameObject);
			}
		}
	}
	
	IEnumerator HoldItUp()
	{
		// Prologue crystals use their own key per prologue level; the crystal count rises only the
		// first time.
		string saveKey="CLP"+CritterEscape.CurrentPrologueLevel;
		if(PlayerPrefs.HasKey(saveKey) && (PlayerPrefs.GetInt(saveKey) == 1))
		{
			Debug.Log("Crystal["+saveKey+"]: already acquired.");
		}
		else
		{
			PlayerPrefs.SetInt(saveKey, 1);
			xmGameData.currentCrystal = (int.Parse(xmGameData.currentCrystal)+1).ToString();
			Debug.Log("Crystal["+saveKey+"]: Acquired!");
		}
		
		// Gameplay is flagged as ended before the three-second hold-up so no further play happens
		// during the animation.
		CritterEscape.GameplayEnded=true;
		CritterEscape.GameplayActive=false;
		
		GameObject g=(GameObject)Instantiate(GrabParticle);
		Vector3 dir = (Camera.mainCamera.transform.position - HoldUpTarget.position).normalized;
		g.transform.position = HoldUpTarget.position + dir*2;
		// Parented to HoldUpTarget so the particle follows it during the player's animation.
		g.transform.parent = HoldUpTarget;
		
		CritterEscape.Player.DoTriforceAnim(HoldUpTarget);
		
		PrologueHUD.DisableActiveTooltip();
		var r = gameObject.GetComponentInChildren<MeshRenderer>();
		if(r!=null) r.enabled=false;
		
		// The level completes only after the 3 second pause; the training count is saved to
		// PlayerPrefs first.
		yield return new WaitForSeconds(3);
		Debug.Log("Training Num ++");
		xmStartTabPanel.trainingNum+=1;
		PlayerPrefs.SetInt("TrainingNum",xmStartTabPanel.trainingNum);
		CritterEscape.PrologueLevelCompleted();
	}
}


public class Pickup_WelkUniform : CEPickup {
	public override void OnActivate(GameObject source)
	{
		// base.OnActivate runs for every source, before the CEPlayer check.
		base.OnActivate(source);
		CEPlayer p = source.GetComponent<CEPlayer>();
		if(p != null) {
			
			xmGameUI.instance.hatSlider.HatOn();
			
			CritterEscape.PickupsCollected ++;
			CritterEscape.TrackEvent("Total Pickups Collected", true);
			CritterEscape.TrackEvent("Total Welk Hat Pickups Collected", true);
			// The counters are incremented before they are passed, so each achievement check sees
			// the updated total.
			AchievementsManager.CheckForAchievement("WelkHatPickupsCollected", ++CritterEscape.WelkHatPickupsCollected);
			AchievementsManager.CheckForAchievement("TotalPickupsCollected", ++CritterEscape.TotalPickupsCollected);
			p.ActivateWelkUniform();
			Destroy(gameObject);
		}
	}
	
	public override void OnInitialized()
	{
		base.OnInitialized();
		// Each initialized hat pickup adds one to the level's total pickup count.
		CritterEscape.TotalPickups ++;
	}
}
