/*
 * Implements the fire pit and laser grid traps, which toggle on each activation and kill
 * characters that touch them. A trigger hit on the player records stats and achievements and kills
 * them unless they are dead, under MightyMuck or wearing the matching hat. Enemies are killed too,
 * except NPC_TCB3, and rescued critters are spared while the player is immune. Both traps add
 * controller components on initialization and destroy them in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Trap_Firepit : CETrap {
	public ParticleEmitter fire;

	int controllersAdded;
	
	IEnumerator TurnOn()
	{
		// The fire shows at once, but IsActive only follows fire.emit after 0.5 seconds, so a
		// TurnOff or hat extinguish during that half-second leaves IsActive false.
		fire.emit = true;
		if(sActivate != null && CritterEscape.GameplayActive) {
			CritterEscape.PlaySound(sActivate, CachedTransform.position, 5.3f);
		}
		yield return new WaitForSeconds(0.5f);
		IsActive = fire.emit;
	}
	
	void TurnOff()
	{
		fire.emit = false;
		IsActive = false;
	}

	public override void OnTriggerCharacter(Collider obj)
	{
		base.OnTriggerCharacter(obj);
		if(obj == null) {
			return;
		}
		if(obj.gameObject == null) {
			return;
		}
		CEPlayer player = obj.gameObject.GetComponent<CEPlayer>();
		if(AffectsPlayer && player != null) 
		{
			// With the Fire hat the else branch runs whatever HasDied is; dead or MightyMuck
			// players without it are ignored.
			if(!player.HasDied && !player.MightyMuckActive && CritterEscape.ActiveHat != "Fire") 
			{
				CritterEscape.TrackEvent("Total Times Defeated", true);
				CritterEscape.TrackEvent("Total Times Defeated by Fire Pits", true);
				AchievementsManager.CheckForAchievement("KOdByFirePit",++CritterEscape.KOdByFirePit);
				AchievementsManager.CheckForAchievement("KOdByTraps",++CritterEscape.KOdByTraps);
				
				if(xmGameData.rolesPlayerHave[8] != 7){
					Debug.LogError("xmGameData.rolesPlayerHave[8] :" + xmGameData.rolesPlayerHave[8]);
					player.SetBurned();
				}
				
			}
			else if(CritterEscape.ActiveHat=="Fire")
			{
				//fire damage
				GameObject smoke=(GameObject)Instantiate(CritterEscape.SmokePrefab);
				Vector3 dir = (Camera.mainCamera.transform.position - CachedTransform.position).normalized;
				smoke.transform.position = CachedTransform.position + dir*2;
				smoke.transform.parent = CachedTransform;
				// Only the emitter is put out; IsActive keeps its value, so the next OnActivate
				// still sees the trap as on and turns it off.
				fire.emit = false;
			}
		}
		if(AffectsEnemies && player == null) 
		{
			CECharacter c = obj.GetComponent<CECharacter>();
			if(c != null) 
			{
				// Rescued critters burn only while the player has neither MightyMuck nor the Fire
				// hat.
				if(obj.GetComponent<NPC_RescuedCritter>() != null) 
				{
					if(CritterEscape.Player != null && !CritterEscape.Player.MightyMuckActive && CritterEscape.ActiveHat!="Fire") 
					{
						CritterEscape.TrackEvent("Total Caged Critters Defeated", true);
						CritterEscape.TrackEvent("Total Caged Critters Defeated by Fire Pits", true);
						AchievementsManager.CheckForAchievement("CrittersSacrificed", ++CritterEscape.CrittersSacrificed);
						c.Burn();
					}
				} 
				else if(obj.GetComponent<NPC_TCB3>() == null) 
				{
					CritterEscape.TrackEvent("Total Enemies Defeated", true);
					CritterEscape.TrackEvent("Total Enemies Defeated by Fire Pits", true);
					AchievementsManager.CheckForAchievement("KOdEnemiesWithTraps", ++CritterEscape.KOdEnemiesWithTraps);
					c.Burn();
				}
			}
		}
	}
	
	public override void OnActivate(GameObject source)
	{
		base.OnActivate(source);
		// Checking fire.emit too lets an activation during the half-second warm-up turn the trap
		// off.
		if(IsActive || fire.emit) 
		{
			TurnOff();
		} else {
			StartCoroutine( TurnOn() );
		}
	}
	
	public override void OnInitialized()
	{
		
		// controllersAdded starts at 0 for each instance, so the two controllers are added once;
		// OnDestroy removes them.
		if(controllersAdded==0)
		{
			gameObject.AddComponent<CtrlMultedOpen>();
			gameObject.AddComponent<CtrlFireOpen>();
			controllersAdded++;
		}
		
		
		
		base.OnInitialized();
		if(IsActive) StartCoroutine( TurnOn() ); else TurnOff();
		StartActivationTimer();
	}
	
	
	void OnDestroy()
	{
		Destroy(GetComponent<CtrlMultedOpen>());
		Destroy(GetComponent<CtrlFireOpen>());
	}
}
/////////////////////////////////////////////////////////////////////////
public class Trap_LaserGrid : CETrap {
	
	int controllersAdded;
	
	public GameObject lasers;
	public bool ActivateOnStart;
	
	public List<Trap_LaserGrid> Conductors;
	
	public static float Duration=0.75f;
	public float Duration1=0.75f;
	
	bool forceRender;
	
	IEnumerator TurnOn()
	{
		// IsActive becomes true at once, unlike the fire pit.
		IsActive = true;
		// forceRender is a one-shot flag so a grid activated on start is drawn even before
		// gameplay is active.
		if(CritterEscape.GameplayActive || forceRender) {
			forceRender = false;
			lasers.renderer.enabled = true;
		}
		
		// While the static Duration is 100 (set by Dis_En), grids run hidden.
		if(Duration == 100){ lasers.renderer.enabled = false; }
		
		if(sActivate != null && CritterEscape.GameplayActive) {
			CritterEscape.PlaySound(sActivate, CachedTransform.position, 4f);
		}
		yield return new WaitForSeconds(Duration1);
		// When the pulse ends, every conductor is activated, so the pulse passes down a chain of
		// grids; two grids listing each other keep passing it back and forth.
		if(IsActive) {
			
			foreach(Trap_LaserGrid conductor in Conductors) {
				conductor.Activate(gameObject);
			}
			TurnOff();
		}
	}
	
	void TurnOff()
	{
		IsActive = false;
		lasers.renderer.enabled = false;
	}

	public override void OnTriggerCharacter(Collider obj)
	{
		base.OnTriggerCharacter(obj);
		if(obj == null) {
			return;
		}
		if(obj.gameObject == null) {
			return;
		}
		
		// All effects are skipped once the last bonus crystal has been collected.
		if(CritterEscape.LastBonusCrystalCollected==false)
		{
			CEPlayer player = obj.gameObject.GetComponent<CEPlayer>();
			if(AffectsPlayer && player != null) 
			{
				if(!player.HasDied && !player.MightyMuckActive && CritterEscape.ActiveHat != "Kilowatt") 
				{
					if(player.HulkMode) player.HulkStop();
					CritterEscape.TrackEvent("Total Times Defeated", true);
					CritterEscape.TrackEvent("Total Times Defeated by Laser Grids", true);
					AchievementsManager.CheckForAchievement("KOdByLaserGrid",++CritterEscape.KOdByLaserGrid);
					AchievementsManager.CheckForAchievement("KOdByTraps",++CritterEscape.KOdByTraps);
					
					if(CtrlNPC.isDIsable==false)
					player.SetSliced();
					
				} 
				else return;
			} 
			if(AffectsEnemies && player == null) 
			{
				CECharacter c = obj.GetComponent<CECharacter>();
				if(c != null) 
				{
					if((obj.GetComponent<NPC_RescuedCritter>() != null)) 
					{
						if(CritterEscape.Player != null && !CritterEscape.Player.MightyMuckActive && CritterEscape.ActiveHat != "Kilowatt") 
						{
							CritterEscape.TrackEvent("Total Caged Critters Defeated", true);
							CritterEscape.TrackEvent("Total Caged Critters Defeated by Laser Grids", true);
							AchievementsManager.CheckForAchievement("CrittersSacrificed", ++CritterEscape.CrittersSacrificed);
							c.Slice();
						}
					} 
					else if(obj.GetComponent<NPC_TCB3>() == null) 
					{
						CritterEscape.TrackEvent("Total Enemies Defeated", true);
						CritterEscape.TrackEvent("Total Enemies Defeated by Laser Grids", true);
						AchievementsManager.CheckForAchievement("KOdEnemiesWithTraps", ++CritterEscape.KOdEnemiesWithTraps);
						c.Slice();
					}
				}
			}
		}
	}
	
	public override void OnActivate(GameObject source)
	{
		base.OnActivate(source);
		// Stopping by name works only because TurnOn is started by name; it also cancels a pending
		// hand-off to conductors.
		StopCoroutine("TurnOn");
		if(IsActive) {
			TurnOff();
		} else {
			StartCoroutine("TurnOn");
		}
		
		
	}
	
	public override void OnInitialized()
	{
		if(controllersAdded==0)
		{
			gameObject.AddComponent<CtrlMultedOpen>();
			controllersAdded++;
		}
		
		
		base.OnInitialized();
		if(IsActive==false) {
			lasers.renderer.enabled = false;
		}
		if(ActivateOnStart) {
			forceRender = true;
			Activate(gameObject);
		}
	}
	
	/// <summary>
	/// Duration is static, so this hides lasers on every grid, while only this grid's Duration1
	/// becomes 100 seconds.
	/// </summary>
	void Dis_En()
	{
		Duration=100;
		Duration1 = Duration;
	}
	void _en()
	{
		// Resetting controllersAdded lets a later OnInitialized add another CtrlMultedOpen.
		controllersAdded=0;
		Duration=0.75f;
		Duration1 = Duration;
	}
	
	
	void OnDestroy()
	{
		Destroy(GetComponent<CtrlMultedOpen>());
	}
}
