using UnityEngine;

/// <summary>
/// A floor switch on a trigger collider: every character entering it activates it with the
/// character's GameObject.
/// </summary>
public class CESwitch : REActor
{
	protected void OnTriggerEnter(Collider other)
	{
		if (other != null && other.GetComponent<CECharacter>() != null)
		{
			Activate(other.gameObject);
		}
	}
}
