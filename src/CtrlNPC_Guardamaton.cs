/*
 * Singleton that removes or re-adds the NPC_Guardamaton script on this object. Add attaches a
 * fresh component with default settings and keeps it for the next Destroy call.
 */
using UnityEngine;

public class CtrlNPC_Guardamaton : MonoBehaviour
{
    public NPC_Guardamaton Guardamaton;
    public static CtrlNPC_Guardamaton Instance;
    void Awake()
    {
        if (Instance == null)
            Instance = this;
    }
	void Start ()
	{
	    Guardamaton = gameObject.GetComponent<NPC_Guardamaton>();
    }
    public void Destroy_NPCWelkScientist()
    {
        Destroy(Guardamaton);
    }
    public void Add_NPCWelkScientist()
    {
        Guardamaton = gameObject.AddComponent<NPC_Guardamaton>();

    }
}
