/*
 * Destroy removes the cached NPC_TCB3 and Add attaches a new one. Unity destroys at the end of the
 * frame, so both copies exist briefly if these are called together.
 */
using UnityEngine;

public class CtrlNPC_TCB3 : MonoBehaviour
{
    public NPC_TCB3 TCB3;
    public static CtrlNPC_TCB3 Instance;
    void Awake()
    {
        if (Instance == null)
            Instance = this;
    }
	void Start ()
	{
	    TCB3 = gameObject.GetComponent<NPC_TCB3>();
	}
    public void Destroy_NPCWelkScientist()
    {
        Destroy(TCB3);
    }
    public void Add_NPCWelkScientist()
    {
        TCB3 = gameObject.AddComponent<NPC_TCB3>();

    }
}
