using UnityEngine;

/// <summary>
/// Guard: roams its waypoints until it sees the player (ViewRange; while the alarm is on, at any
/// distance), then chases at RunSpeed as one of the player's Assailants and catches it within
/// CatchRange. A Hulk or MightyMuck player knocks it out; time freeze (CtrlNPC) stops it.
/// </summary>
public class NPC_WelkGuard : CECharacter
{
	public float ViewRange = 20;
	public float CatchRange = 3;

	bool Chasing;

	public override void OnInitialized()
	{
		base.OnInitialized();
		SetFaction("Team2");
		if (RoamingWaypoints.Count == 0) RoamingWaypoints.Add(CachedTransform.position);
		ActivateAI(0.1f);
	}

	public override void OnAITick()
	{
		base.OnAITick();
		CEPlayer p = CritterEscape.Player;
		if (p == null || CtrlNPC.isDIsable || KnockedOutByPlayer()) return;
		if (SeesPlayer(CritterEscape.Alarmed ? float.PositiveInfinity : ViewRange))
		{
			if (!Chasing)
			{
				Chasing = true;
				CritterEscape.TimesSeenByEnemies++;
				if (!p.Assailants.Contains(this)) p.Assailants.Add(this);
			}
			SpeedMod = Speed > 0 ? RunSpeed / Speed : 1;
			SetDestination(p.CachedTransform.position);
			if ((p.CachedTransform.position - CachedTransform.position).sqrMagnitude < CatchRange * CatchRange && !p.MightyMuckActive)
			{
				p.SetCaught(CachedTransform);
			}
		}
		else
		{
			if (Chasing)
			{
				Chasing = false;
				p.Assailants.Remove(this);
				AtDestination = true;
			}
			SpeedMod = 1;
			Roam();
		}
	}
}
