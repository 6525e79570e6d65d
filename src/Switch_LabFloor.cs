/*
 * A floor switch that counts hits toward stats and achievements and swaps which of two planes is
 * visible on each activation. OnInitialized sets the starting plane from DefaultsToOn, so exactly
 * one plane shows from then on.
 */
using UnityEngine;

public class Switch_LabFloor : CESwitch {
		
	public MeshRenderer TogglePlaneOff;
	public MeshRenderer TogglePlaneOn;
	
	bool HitOnce;
	bool hasBeenHit;
	public bool DefaultsToOn;
	public override void OnActivate(GameObject source)
	{
		base.OnActivate(source);
		CritterEscape.TrackEvent("Total Switches Hit", true);
		// The first hit sets HitOnce, so later hits count as hit more than once.
		if(HitOnce) {
			CritterEscape.TrackEvent("Total Switches Hit More Than Once", true);
		} else {
			HitOnce = true;
		}
		// The achievement counter rises only once per switch.
		if(!hasBeenHit) {
			hasBeenHit = true;
			AchievementsManager.CheckForAchievement("SwitchesHit", ++CritterEscape.SwitchesHit);
		}
		// Swapping keeps exactly one plane enabled.
		if(TogglePlaneOff.enabled) {
			TogglePlaneOff.enabled = false;
			TogglePlaneOn.enabled = true;
		} else {
			TogglePlaneOff.enabled = true;
			TogglePlaneOn.enabled = false;
		}
	}
	
	public override void OnInitialized()
	{
		base.OnInitialized();
		
		if(DefaultsToOn) {
			TogglePlaneOff.enabled = false;
			TogglePlaneOn.enabled = true;
		} else {
			TogglePlaneOff.enabled = true;
			TogglePlaneOn.enabled = false;
		}
	}
	
	public override void OnDestroyed()
	{
		base.OnDestroyed();
	}
	
	public override void OnEnterFrame ()
	{
		base.OnEnterFrame();
	}
}
