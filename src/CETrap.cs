using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A trap on a trigger collider. A character entering it while IsActive is passed to
/// OnTriggerCharacter; the subclasses decide whom it harms (AffectsPlayer, AffectsEnemies).
/// A collider leaving the trigger is removed from ResidingColliders, which the subclasses fill.
/// </summary>
public class CETrap : REActor
{
	public bool IsActive;
	public bool AffectsPlayer = true;
	public bool AffectsEnemies = true;
	public float ActivationDelay = 3;
	[HideInInspector] public List<Collider> ResidingColliders = new List<Collider>();

	protected void OnTriggerEnter(Collider other)
	{
		if (IsActive && other != null && other.GetComponent<CECharacter>() != null)
		{
			OnTriggerCharacter(other);
		}
	}

	protected void OnTriggerExit(Collider other)
	{
		ResidingColliders.Remove(other);
	}

	public virtual void OnTriggerCharacter(Collider obj) {}

	/// <summary>
	/// Activates the trap again every ActivationDelay seconds of scaled time.
	/// </summary>
	public void StartActivationTimer()
	{
		if (ActivationDelay > 0) StartCoroutine(ActivationTimer());
	}

	IEnumerator ActivationTimer()
	{
		while (true)
		{
			yield return new WaitForSeconds(ActivationDelay);
			Activate(gameObject);
		}
	}
}
