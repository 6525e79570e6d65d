using UnityEngine;

/// <summary>
/// Caged critter: the live player coming within RescueRange frees it (RescuedCritters); it then
/// follows the player. Killed after its rescue, it counts as lost (LostCritters).
/// </summary>
public class NPC_RescuedCritter : CECharacter
{
	public float RescueRange = 4;
	public float FollowDistance = 3;
	public bool Rescued;

	public override void OnInitialized()
	{
		base.OnInitialized();
		SetFaction("Team1");
		ActivateAI(0.1f);
	}

	public override void OnAITick()
	{
		base.OnAITick();
		CEPlayer p = CritterEscape.Player;
		if (p == null || p.HasDied) return;
		float sqrDist = (p.CachedTransform.position - CachedTransform.position).sqrMagnitude;
		if (!Rescued)
		{
			if (CritterEscape.GameplayActive && sqrDist < RescueRange * RescueRange)
			{
				Rescued = true;
				CritterEscape.RescuedCritters++;
			}
		}
		else if (sqrDist > FollowDistance * FollowDistance)
		{
			SetDestination(p.CachedTransform.position);
		}
	}

	public override void Die()
	{
		if (!HasDied && Rescued) CritterEscape.LostCritters++;
		base.Die();
	}
}
