using UnityEngine;

/// <summary>
/// Removes or re-adds NPC_TCB3 on this object.
/// </summary>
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
        // Destroy acts only on the component cached in Start, not on one added later.
        Destroy(TCB3);
    }
    public void Add_NPCWelkScientist()
    {
        gameObject.AddComponent<NPC_TCB3>();

    }
}
