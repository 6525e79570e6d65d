using UnityEngine;

/// <summary>
/// An object that can be activated. Activate passes the source on to OnActivate; playing
/// sActivate is left to the subclasses.
/// </summary>
public class REActor : REObject
{
	public AudioClip sActivate;

	public void Activate(GameObject source)
	{
		OnActivate(source);
	}

	public virtual void OnActivate(GameObject source) {}
}
