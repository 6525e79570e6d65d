/*
 * Turns the particle emitter on while the owner moves and off while it stands still or is missing,
 * checking every tenth of a second.
 */
using UnityEngine;
using System.Collections;

public class WingedHatParticleScript : MonoBehaviour
{
	public ParticleEmitter emitter;
	public Transform Owner;
	
	private Vector3 lastPosition;
	
	// Use this for initialization
	IEnumerator Start ()
	{
		lastPosition = new Vector3(0,0,0);
		
		while(true)
		{
			if(Owner != null)
			{
				if(Owner.position != lastPosition)
				{
					emitter.emit = true;
				}
				else
				{
					emitter.emit = false;
				}
				
				lastPosition = Owner.position;
			}
			else
			{
				emitter.emit = false;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
}
