using UnityEngine;

/// <summary>
/// Scientist: roams its waypoints and raises the alarm (CritterEscape.Alarmed) when it sees the
/// player. It catches no one; a Hulk or MightyMuck player knocks it out.
/// </summary>
public class NPC_WelkScientist : CECharacter
{
	public float ViewRange = 20;

	bool Seeing;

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
		if (CritterEscape.Player == null || CtrlNPC.isDIsable || KnockedOutByPlayer()) return;
		bool sees = SeesPlayer(ViewRange);
		if (sees && !Seeing)
		{
			CritterEscape.TimesSeenByEnemies++;
			if (!CritterEscape.Alarmed) CritterEscape.PlaySound(CritterEscape.sScientistFound, CachedTransform.position);
			CritterEscape.Alarmed = true;
			FacePoint(CritterEscape.Player.CachedTransform.position);
		}
		Seeing = sees;
		if (!sees) Roam();
	}
}
