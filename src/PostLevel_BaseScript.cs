/*
 * Base behaviour for the post-level critter scene. PlayIntro swaps in the active hat, the three
 * exit methods cross-fade to a farewell clip and mark the scene as exiting, and the spin methods
 * play a short spin before settling into an annoyed idle. isSpinning blocks new spins until that
 * coroutine finishes two seconds later, and isExiting stops the annoyed clip from overriding a
 * farewell. Subclasses override PlayIntro to add their score animation after calling the base.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PostLevel_BaseScript : MonoBehaviour
{
	public GameObject Critter;
	public GameObject Background;
	public GameObject Helmet;
	public Renderer CritterRenderer;
	
	/// <summary>
	/// isExiting is only ever set to true here, nothing in this class clears it; isSpinning is true
	/// for the two seconds of PlayAnnoyedIdle.
	/// </summary>
	bool isExiting,
		isSpinning;
	
	/// <summary>
	/// Unused.
	/// </summary>
	static Dictionary<string, int> pt;
	
	public virtual void PlayIntro()
	{
		SetHat();
	}
	
	public void PlayReload()
	{
		Critter.animation.CrossFade("retry", 0.5f);
		
		isExiting = true;
	}
	
	public void PlayNext()
	{
		Critter.animation.CrossFade("continue", 0.5f);
		
		isExiting = true;
	}
	
	public void PlayMain()
	{
		Critter.animation.CrossFade("wave", 0.5f);
		
		isExiting = true;
	}
	
	public void SpinRight()
	{
		// A spin requested during the two-second window is dropped, not queued.
		if(isSpinning) return;
		
		Critter.animation.CrossFade("spin_right", 0.1f);
		
		StartCoroutine("PlayAnnoyedIdle");
	}
	
	public void SpinLeft()
	{
		if(isSpinning) return;
		
		Critter.animation.CrossFade("spin_left", 0.1f);
		
		StartCoroutine("PlayAnnoyedIdle");
	}
	
	IEnumerator PlayAnnoyedIdle()
	{
		isSpinning = true;
		
		yield return new WaitForSeconds(1f);
		
		// Skipped when an exit clip started during the spin, so the farewell is not replaced by
		// the annoyed idle.
		if(!isExiting) Critter.animation.CrossFade("annoyed", 1f);
		
		yield return new WaitForSeconds(1f);
		
		isSpinning = false;
	}
	
	void SetHat()
	{
		// A value matching no case, null included, leaves the default helmet in place.
		switch (CritterEscape.ActiveHat)
		{
			case "Clown":
				SwitchHats("Hats/tally_hat_clown_prefab");	
				break;	
			case "Cowboy":
				SwitchHats("Hats/tally_hat_cowboy_prefab");		
				break;
			case "Fire":
				SwitchHats("Hats/tally_hat_fire_prefab");		
				break;
			case "Fruit":
				SwitchHats("Hats/tally_hat_fruit_prefab");		
				break;
			case "Hazmat":
				SwitchHats("Hats/tally_hat_hazmat_prefab");				
				// Hazmat and Ninja also replace the critter's body material, not just the hat.
				CritterRenderer.material = Resources.Load("Hats/Materials/tally_hat_hazmat_crittermat") as Material;
				break;
			case "Headphones":
				SwitchHats("Hats/tally_hat_headphones_prefab");		
				break;
			case "Kilowatt":
				SwitchHats("Hats/tally_hat_kilowatt_prefab");		
				break;
			case "Nerd":
				SwitchHats("Hats/tally_hat_nerd_prefab");	
				break;
			case "Ninja":
				SwitchHats("Hats/tally_hat_ninja_prefab");	
				CritterRenderer.material = Resources.Load("Hats/Materials/tally_hat_ninja_mat") as Material;			
				break;
			case "Tophat":
				SwitchHats("Hats/tally_hat_tophat_prefab");			
				break;
			case "Viking":
				SwitchHats("Hats/tally_hat_viking_prefab");		
				break;
			case "Winged":
				SwitchHats("Hats/tally_hat_winged_prefab");	
				break;
			case "Ninjette":
				SwitchHats("Hats/tally_hat_ninjette_prefab");	
				break;
			case "Brutus":
				SwitchHats("Hats/tally_hat_brutus_prefab");	
				break;
			case "Santa":
				SwitchHats("Hats/tally_hat_santa_prefab");	
				break;
			case "Pirate":
				SwitchHats("Hats/tally_hat_pirate_prefab");	
				break;
			case "Goggles":
				SwitchHats("Hats/tally_hat_nvg_prefab");	
				break;					
		}
	}
	
	
	void SwitchHats(string path)
	{
		if(Helmet != null)
		{
			GameObject newHelmet = Instantiate(Resources.Load(path)) as GameObject;
				
			// The old helmet is replaced only when the loaded prefab instantiated as a GameObject;
			// otherwise it stays.
			if(newHelmet != null)
			{
				newHelmet.transform.position = Helmet.transform.position;
				newHelmet.transform.rotation = Helmet.transform.rotation;
				// Copying position, rotation and parent before the old helmet is destroyed puts
				// the new hat exactly where the old one sat, and it keeps the old name.
				newHelmet.transform.parent = Helmet.transform.parent;
				newHelmet.name = Helmet.name;
						
				Destroy(Helmet.gameObject);
				// Helmet now refers to the new hat, so a later swap replaces that one in turn.
				Helmet = newHelmet;	
			}
		}	
	}
}
