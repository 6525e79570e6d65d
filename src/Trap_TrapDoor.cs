/*
 * A floor trap opens when an undisguised player enters its trigger while it is closed. After a
 * delay it animates its texture open, stays open for 4.5 seconds, then closes again. While it is
 * open, the colliders stored in ResidingColliders are replayed each frame through
 * OnTriggerCharacter. That melts an unprotected player or a qualifying character and records stats
 * and achievements. Melted characters go into Victims, and a loop started in OnInitialized pulls
 * them toward the trap centre. The open and close texture coroutines cancel each other through the
 * IsOpening and IsClosing flags.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


public class Trap_TrapDoor : CETrap
{
	public static bool isDisEN = false;
	private int controllerAdded = 0;

	public GameObject AnimatedAsset;
	public ParticleEmitter Bubbles;
	public bool IsOpen		= false;	
	public bool IsOpening 	= false;
	public bool IsClosing 	= false;

	private List<Transform> Victims;
	
	/// <summary>
	/// The bubbles and opening animation start at 0.7 s, the pit becomes lethal at 1.2 s, and it
	/// closes again at 5.7 s.
	/// </summary>
	private IEnumerator TurnOn()
	{	
		yield return new WaitForSeconds(0.7f);
		
		Bubbles.emit = true;	
		StartCoroutine("OpenPitTexture");
		
		if(sActivate != null && CritterEscape.GameplayActive)
			CritterEscape.PlaySound(sActivate, CachedTransform.position, 4f);
		
		yield return new WaitForSeconds(0.5f);
		
		IsOpen = true;
		
		yield return new WaitForSeconds(4.5f);
		
		TurnOff();
	}
	
	public override void OnEnterFrame()
	{
		// triggerstay refused to work so collision loop is here
		if (IsOpen && ResidingColliders.Count > 0)
		{
			foreach (Collider residingCollider in ResidingColliders)
			{
				OnTriggerCharacter(residingCollider);
			}
			
			// Clearing the list means each stored collider is handled once by this loop, until it
			// is added again while the trap is closed.
			ResidingColliders.Clear();
		}
	}
	
	private void TurnOff()
	{
		Bubbles.emit = false;	
		StartCoroutine("ClosePitTexture");
		IsOpen = false;	
	}
	
	public override void OnTriggerCharacter(Collider obj)
	{
		base.OnTriggerCharacter(obj);
		
		if(obj == null)
			return;
		if(obj.gameObject == null)
			return;
		
		if(CritterEscape.LastBonusCrystalCollected)
			return;
			
		if (IsOpen)
		{
			CEPlayer player = obj.gameObject.GetComponent<CEPlayer>();
			
			// The player is spared while MightyMuck is active or the Hazmat hat is worn. When
			// CtrlNPC.isDIsable is set, stats and achievements still count but SetMelted is
			// skipped.
			if(AffectsPlayer && player != null && !player.HasDied && 
				!player.MightyMuckActive && CritterEscape.ActiveHat != "Hazmat")
			{
				if(player.HulkMode)
					player.HulkStop ();
				
				CritterEscape.TrackEvent("Total Times Defeated", true);
				CritterEscape.TrackEvent("Total Times Defeated by Ooze Pits", true);
				
				AchievementsManager.CheckForAchievement("KOdByOozePit", ++CritterEscape.KOdByOozePit);
				AchievementsManager.CheckForAchievement("KOdByTraps", ++CritterEscape.KOdByTraps);
				
				if(!CtrlNPC.isDIsable)
					player.SetMelted();
			}
			else if(AffectsEnemies && player == null)
			{
				CECharacter enemy = obj.GetComponent<CECharacter>();
				
				if(enemy != null)
				{
					// Rescued critters melt only when the player exists and is unprotected, and
					// characters with NPC_TCB3 but no rescued-critter component are left unharmed.
					if(obj.GetComponent<NPC_RescuedCritter>() != null)
					{
						if(CritterEscape.Player != null && !CritterEscape.Player.MightyMuckActive && 
							CritterEscape.ActiveHat != "Hazmat")
						{
							CritterEscape.TrackEvent("Total Caged Critters Defeated", true);
							CritterEscape.TrackEvent("Total Caged Critters Defeated by Ooze Pits", true);
							
							AchievementsManager.CheckForAchievement("CrittersSacrificed", ++CritterEscape.CrittersSacrificed);
							
							if(!enemy.HasDied)
							{
								enemy.Melt();
								DrawIn(enemy.CachedTransform);
							}
						}
					}
					else if(obj.GetComponent<NPC_TCB3>() == null)
					{
						CritterEscape.TrackEvent("Total Enemies Defeated", true);
						CritterEscape.TrackEvent("Total Enemies Defeated by Ooze Pits", true);
						
						AchievementsManager.CheckForAchievement("KOdEnemiesWithTraps", ++CritterEscape.KOdEnemiesWithTraps);
						
						if(!enemy.HasDied)
						{
							enemy.Melt();
							DrawIn(enemy.CachedTransform);
						}
					}
				}
			}
		}
		else
		{		
			// While the pit is closed, contacts are stored so that OnEnterFrame can hit them once
			// it opens.
			if (!ResidingColliders.Contains(obj))
				ResidingColliders.Add(obj);
	
			CEPlayer player = obj.gameObject.GetComponent<CEPlayer>();
		
			if(player != null && !player.DisguiseMode)
				StartCoroutine(TurnOn());	
		}
	}
	
	public override void OnInitialized()
	{
		// controllerAdded stops CtrlMultedOpen being added twice if OnInitialized runs again.
		if(controllerAdded == 0)
		{
			gameObject.AddComponent<CtrlMultedOpen>();
			controllerAdded = 1;
		}
		
		base.OnInitialized();
		
		AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
		Bubbles.emit = false;
		
		IsActive = true;
		
		Victims = new List<Transform>();
		
		// TractorLoop runs for the object's life and polls every 0.3 s while Victims is empty.
		StartCoroutine("TractorLoop");
	}
	
	private IEnumerator TractorLoop()
	{
		while(true)
		{
			if(Victims.Count > 0)
			{
				TractorObjects();
				yield return new WaitForFixedUpdate();
			}
			else
				yield return new WaitForSeconds(0.3f);
		}
	}
	
	private void DrawIn(Transform theVictim)
	{
		if(!Victims.Contains(theVictim))
			Victims.Add (theVictim);
	}		
		
	private void TractorObjects()
	{
		foreach(Transform victim in Victims)
		{
			if(victim != null)
				TractorObject(victim);
		}
	}
	
	private void TractorObject(Transform t)
	{
		// Y is zeroed after normalising, so the pull stays horizontal at no more than 4 units per
		// second.
		Vector3 direction = (CachedTransform.position - t.position).normalized;
		direction.y = 0f;
		
		t.position += direction * Time.deltaTime * 4f;
	}
	
	/// <summary>
	/// This steps the texture offset y down by 0.05 per frame until it reaches -0.5, about 10
	/// frames from 0, and first cancels any close in progress.
	/// </summary>
	private IEnumerator OpenPitTexture()
	{		
		if(IsClosing)
		{
			StopCoroutine("ClosePitTexture");
			IsClosing = false;
		}
		
		IsOpening = true;
	
		while(IsOpening)
		{			
			float v = AnimatedAsset.renderer.material.GetTextureOffset("_MainTex").y;
			if (v > -0.5f)
			{
				AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, v - 0.05f));
				yield return null;
			}
			
			else
			{
				IsOpening = false;
				AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, -0.5f));
			}
		}
	}

	
	/// <summary>
	/// This reverses the opening by stepping y up by 0.05 per frame back to 0, and first cancels
	/// any open in progress.
	/// </summary>
	private IEnumerator ClosePitTexture()
	{
		if(IsOpening)
		{
			StopCoroutine("OpenPitTexture");
			IsOpening = false;
		}
		
		IsClosing = true;
		
		while(IsClosing)
		{		
			float v = AnimatedAsset.renderer.material.GetTextureOffset("_MainTex").y;
			if (v < 0f)
			{
				AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, v + 0.05f));
				yield return null;
			}
			
			else
			{
				IsClosing = false;
				AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
			}
		}
	}

	void OnDestroy(){
		// Removes the CtrlMultedOpen component that OnInitialized added.
		Destroy (GetComponent<CtrlMultedOpen>());
	}
}
