using UnityEngine;

/// <summary>
/// A pickup on a trigger collider: a character entering it activates the pickup with the
/// character's GameObject; the subclasses decide whether that source may collect it.
/// </summary>
public class CEPickup : REActor
{
	protected void OnTriggerEnter(Collider other)
	{
		if (other != null && other.GetComponent<CECharacter>() != null)
		{
			Activate(other.gameObject);
		}
	}
}
