using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An actor with a type, a faction and named stats, plus the movement and AI hooks that
/// CECharacter drives.
/// </summary>
public class REUnit : REActor
{
	public string UnitType;
	public string Faction;

	/// <summary>
	/// Stat values keyed "stat.field", for example "Health.Current"; a missing one reads 0.
	/// </summary>
	[System.NonSerialized] public Dictionary<string, float> Stats = new Dictionary<string, float>();

	public float GetStat(string theStat, string theField)
	{
		float value;
		Stats.TryGetValue(theStat + "." + theField, out value);
		return value;
	}

	public virtual void AdvanceTowardPoint(Vector3 thePosition) {}

	public virtual void Die() {}

	public virtual void OnAITick() {}

	public virtual void OnDestinationReached() {}

	public virtual void OnStatModified(string theStat, float byAmount) {}

	public virtual void OnWaypointReached() {}
}
