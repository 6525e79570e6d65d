using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A moving character. ActivateAI(interval) makes OnEnterFrame call OnAITick every interval of
/// scaled time while alive (a disabled component gets no frames, so no ticks). SetDestination
/// starts a walk that OnEnterFrame advances through AdvanceTowardPoint until the point is reached
/// or passed, then OnWaypointReached and OnDestinationReached run.
/// </summary>
public class CECharacter : REUnit
{
	public float Speed = 10;
	public float RunSpeed = 10;
	[HideInInspector] public float SpeedMod = 1;
	public float TurnRate = 10;
	public float ArriveDistance = 0.5f;

	public List<Vector3> RoamingWaypoints = new List<Vector3>();
	[HideInInspector] public List<CECharacter> Assailants = new List<CECharacter>();
	[HideInInspector] public CharacterController CC;

	[HideInInspector] public bool AtDestination = true;
	[HideInInspector] public bool IsIdle = true;
	[HideInInspector] public bool HasDied;
	[HideInInspector] public bool Stunned;
	public bool RotatesTowardDestination = true;
	public bool PathingEnabled = true;
	public bool ObeysAnimationStates = true;
	public bool IgnoreSleepTimer;

	Vector3 Destination;
	float AIInterval;
	float AITimer;
	int RoamIndex;

	protected override void Awake()
	{
		base.Awake();
		CC = GetComponent<CharacterController>();
		// A clone gets lists of its own, not the original's.
		Assailants = new List<CECharacter>();
		RoamingWaypoints = RoamingWaypoints == null ? new List<Vector3>() : new List<Vector3>(RoamingWaypoints);
	}

	public override void OnInitialized()
	{
		base.OnInitialized();
		if (CC == null) CC = GetComponent<CharacterController>();
	}

	public void ActivateAI(float interval)
	{
		AIInterval = interval;
		AITimer = 0;
	}

	public override void OnEnterFrame()
	{
		base.OnEnterFrame();
		if (AIInterval > 0 && !HasDied)
		{
			AITimer += Time.deltaTime;
			if (AITimer >= AIInterval)
			{
				AITimer = 0;
				OnAITick();
			}
		}
		MoveStep();
	}

	void MoveStep()
	{
		IsIdle = true;
		if (AtDestination || Stunned || HasDied) return;
		Vector3 before = CachedTransform.position;
		Vector3 toGo = Destination - before;
		toGo.y = 0;
		if (toGo.sqrMagnitude > ArriveDistance * ArriveDistance)
		{
			AdvanceTowardPoint(Destination);
			IsIdle = (CachedTransform.position - before).sqrMagnitude < 0.000001f;
			Vector3 remaining = Destination - CachedTransform.position;
			remaining.y = 0;
			// Still short of the point and not past it: keep walking.
			if (remaining.sqrMagnitude > ArriveDistance * ArriveDistance && remaining.x * toGo.x + remaining.z * toGo.z > 0) return;
		}
		AtDestination = true;
		OnWaypointReached();
		OnDestinationReached();
	}

	public void SetDestination(Vector3 destination)
	{
		Destination = destination;
		AtDestination = false;
	}

	public override void AdvanceTowardPoint(Vector3 thePosition)
	{
		Vector3 direction = thePosition - CachedTransform.position;
		direction.y = 0;
		direction.Normalize();
		if (RotatesTowardDestination) TurnTowardPoint(thePosition);
		Vector3 step = direction * (Speed * SpeedMod * Time.deltaTime);
		if (CC) { if (CC.enabled) CC.Move(step); }
		else CachedTransform.position += step;
	}

	public void FacePoint(Vector3 point)
	{
		Vector3 dir = point - CachedTransform.position;
		dir.y = 0;
		if (dir.sqrMagnitude > 0.000001f) CachedTransform.rotation = Quaternion.LookRotation(dir);
	}

	public void TurnTowardPoint(Vector3 point)
	{
		Vector3 dir = point - CachedTransform.position;
		dir.y = 0;
		if (dir.sqrMagnitude < 0.000001f) return;
		Vector3 look = Vector3.Slerp(CachedTransform.forward, dir.normalized, Mathf.Clamp(TurnRate * Time.deltaTime, 0, 1));
		look.y = 0;
		if (look.sqrMagnitude > 0.000001f) CachedTransform.rotation = Quaternion.LookRotation(look);
	}

	public bool Encumbered()
	{
		return Stunned || HasDied;
	}

	public void SetFaction(string faction)
	{
		Faction = faction;
	}

	public void EnableRenderers(Renderer[] renderers)
	{
		if (renderers == null) return;
		foreach (Renderer r in renderers) if (r != null) r.enabled = true;
	}

	public void DisableRenderers(Renderer[] renderers)
	{
		if (renderers == null) return;
		foreach (Renderer r in renderers) if (r != null) r.enabled = false;
	}

	/// <summary>
	/// Stops the character for good and takes it off the player's list of chasers.
	/// </summary>
	public override void Die()
	{
		if (HasDied) return;
		HasDied = true;
		AtDestination = true;
		if (CritterEscape.Player != null) CritterEscape.Player.Assailants.Remove(this);
	}

	public void Burn() { Die(); }

	public void Slice() { Die(); }

	public void Melt() { Die(); }

	/// <summary>
	/// On arrival, heads for the next roaming waypoint in turn.
	/// </summary>
	protected void Roam()
	{
		if (!AtDestination || RoamingWaypoints.Count == 0) return;
		SetDestination(RoamingWaypoints[RoamIndex % RoamingWaypoints.Count]);
		RoamIndex++;
	}

	/// <summary>
	/// True when the live player is within range (times EnemyViewMod) and not hidden by stealth or
	/// disguise.
	/// </summary>
	protected bool SeesPlayer(float range)
	{
		CEPlayer p = CritterEscape.Player;
		if (p == null || p.HasDied || !CritterEscape.GameplayActive || p.StealthMode || p.DisguiseMode) return false;
		range *= CritterEscape.EnemyViewMod;
		return (p.CachedTransform.position - CachedTransform.position).sqrMagnitude < range * range;
	}

	/// <summary>
	/// A Hulk or MightyMuck player knocks this character out when the squared distance is under
	/// its AttackRange (16 to 55, like the 16 = 4 units of Pickup_TacoR).
	/// </summary>
	protected bool KnockedOutByPlayer()
	{
		CEPlayer p = CritterEscape.Player;
		if (p == null || p.HasDied || !(p.HulkMode || p.MightyMuckActive)) return false;
		if ((p.CachedTransform.position - CachedTransform.position).sqrMagnitude >= p.AttackRange) return false;
		if (p.pHulkHit != null && collider != null) p.HulkAttack(CachedTransform);
		CritterEscape.EnemiesDefeated++;
		Die();
		return true;
	}
}
