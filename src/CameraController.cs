using UnityEngine;

/// <summary>
/// Main camera rig: after every frame it sits Offset * Zoom away from its target (the player when
/// none is set). The zoom animations move Zoom from 1 (normal view) toward ZoomedIn (close-up),
/// a full change taking ZoomTime seconds of scaled time.
/// </summary>
public class CameraController : MonoBehaviour
{
	public Transform Target;
	public Vector3 Offset = new Vector3(0, 45, -10);
	public float ZoomedIn = 0.4f;
	public float ZoomTime = 0.5f;
	[HideInInspector] public float Zoom = 1;

	float ZoomGoal = 1;
	float ZoomBackAt = -1;

	void Awake()
	{
		CritterEscape.CameraController = this;
	}

	public void SetTarget(Transform target)
	{
		Target = target;
	}

	void LateUpdate()
	{
		if (ZoomBackAt >= 0 && Time.time >= ZoomBackAt)
		{
			ZoomGoal = 1;
			ZoomBackAt = -1;
		}
		float step = Time.deltaTime / ZoomTime;
		Zoom = ZoomGoal > Zoom ? Mathf.Clamp(Zoom + step, Zoom, ZoomGoal) : Mathf.Clamp(Zoom - step, ZoomGoal, Zoom);

		Transform t = Target;
		if (t == null && CritterEscape.Player != null) t = CritterEscape.Player.CachedTransform;
		if (t == null) return;
		transform.position = t.position + Offset * Zoom;
	}

	/// <summary>
	/// Closes in on the critter holding up the level's crystal and stays there.
	/// </summary>
	public void AnimateTriforceZoom()
	{
		ZoomGoal = ZoomedIn;
		ZoomBackAt = -1;
	}

	/// <summary>
	/// Closes in on the critter and goes back out once time seconds have passed.
	/// </summary>
	public void AnimateZoomToCritter(float time)
	{
		ZoomGoal = ZoomedIn;
		ZoomBackAt = Time.time + time;
	}
}
