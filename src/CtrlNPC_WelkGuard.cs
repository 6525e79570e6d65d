using UnityEngine;

/// <summary>
/// Removes or re-adds NPC_WelkGuard on this object.
/// </summary>
public class CtrlNPC_WelkGuard : MonoBehaviour
{
    public NPC_WelkGuard WelkGuard;
    public static CtrlNPC_WelkGuard Instance;
    void Awake()
    {
        if (Instance == null)
            Instance = this;
    }
	void Start ()
	{
	    WelkGuard = gameObject.GetComponent<NPC_WelkGuard>();
	}
    public void Destroy_NPCWelkScientist()
    {
        // The reference cached in Start stays stale after Add, so repeated cycles do not remove
        // the new component.
        Destroy(WelkGuard);
    }
    public void Add_NPCWelkScientist()
    {
        gameObject.AddComponent<NPC_WelkGuard>();

    }
}
