using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Path drawing: while a finger or the left mouse button is down during gameplay, the pointer is
/// mapped flat onto the ground (screen x to world x, screen y to world z, UnitsPerPixel around
/// the point the camera looks at) and a point is added every MinSpacing units. A new stroke
/// starts the path at the critter. CamTarget marks the end of the path.
/// </summary>
public class LineDrawer : MonoBehaviour
{
	public List<Vector3> Path = new List<Vector3>();
	[HideInInspector] public bool isDrawing;
	public GameObject CamTarget;
	public float UnitsPerPixel = 0.05f;
	public float MinSpacing = 1;

	void Awake()
	{
		CritterEscape.ActiveLineDrawer = this;
		Path = new List<Vector3>();
		if (CamTarget == null)
		{
			CamTarget = (GameObject)Instantiate(Resources.Load("TargetPrefab"));
			CamTarget.name = "TargetPrefab(Clone)";
			CamTarget.SetActive(true);
		}
		if (CamTarget.renderer == null) CamTarget.AddComponent<MeshRenderer>();
		CamTarget.renderer.enabled = false;
	}

	void Update()
	{
		CEPlayer player = CritterEscape.Player;
		bool down = Input.touchCount > 0 || Input.GetMouseButton(0);
		if (!down || !CritterEscape.GameplayActive || player == null)
		{
			isDrawing = false;
			return;
		}
		if (!isDrawing)
		{
			isDrawing = true;
			player.OnLastNode = false;
			Path.Clear();
			Path.Add(player.CachedTransform.position);
		}
		Vector3 screen = Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;
		Vector3 point = ScreenToGround(screen, player.CachedTransform.position);
		if ((point - Path[Path.Count - 1]).sqrMagnitude >= MinSpacing * MinSpacing) Path.Add(point);
		UpdateCritterPath();
	}

	Vector3 ScreenToGround(Vector3 screen, Vector3 ground)
	{
		Vector3 center = ground;
		if (Camera.mainCamera != null)
		{
			center = Camera.mainCamera.transform.position;
			CameraController cc = CritterEscape.CameraController;
			if (cc != null) center = center - cc.Offset * cc.Zoom;
		}
		return new Vector3(center.x + (screen.x - Screen.width / 2f) * UnitsPerPixel, ground.y,
			center.z + (screen.y - Screen.height / 2f) * UnitsPerPixel);
	}

	/// <summary>
	/// Puts the end marker on the last point, shown while the path has any points.
	/// </summary>
	public void UpdateCritterPath()
	{
		if (CamTarget == null) return;
		CamTarget.renderer.enabled = Path.Count > 0;
		if (Path.Count > 0) CamTarget.transform.position = Path[Path.Count - 1];
	}

	void OnDestroy()
	{
		if (CritterEscape.ActiveLineDrawer == this) CritterEscape.ActiveLineDrawer = null;
	}
}
