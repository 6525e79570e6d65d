using UnityEngine;

/// <summary>
/// Root of the RE/CE objects: caches its transform and collider, registers with REGame and turns
/// the Unity messages into OnInitialized (once, at Start), OnEnterFrame (every Update while
/// enabled) and OnDestroyed. The messages are protected so that the engine finds them on every
/// subclass; the traps' own private OnDestroy hides this one, which is why REGame also drops
/// destroyed entries by itself.
/// </summary>
public class REObject : MonoBehaviour
{
	public string InternalName;
	[HideInInspector] public Transform CachedTransform;
	[HideInInspector] public Collider CachedCollider;

	bool Initialized;

	protected virtual void Awake()
	{
		CachedTransform = transform;
		CachedCollider = collider;
		if (string.IsNullOrEmpty(InternalName)) InternalName = gameObject.name;
		REGame.GetGameInstanceObject().AddObject(this);
	}

	protected void Start()
	{
		// A collider added after this component is picked up here.
		if (CachedCollider == null) CachedCollider = collider;
		if (!Initialized)
		{
			Initialized = true;
			OnInitialized();
		}
	}

	protected void Update()
	{
		OnEnterFrame();
	}

	protected void OnDestroy()
	{
		REGame.GetGameInstanceObject().RemoveObject(this);
		OnDestroyed();
	}

	public virtual void OnInitialized() {}

	public virtual void OnEnterFrame() {}

	public virtual void OnDestroyed() {}
}
