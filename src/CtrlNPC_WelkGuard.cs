/*
 * Removes or re-adds the NPC_WelkGuard script on this object. Add does not check for an existing
 * copy, so calling it twice leaves two, with the field pointing at the newer one.
 */
using UnityEngine;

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
        Destroy(WelkGuard);
    }
    public void Add_NPCWelkScientist()
    {
        WelkGuard = gameObject.AddComponent<NPC_WelkGuard>();

    }
}
