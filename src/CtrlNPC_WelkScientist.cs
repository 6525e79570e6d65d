/*
 * Keeps a reference to the NPC_WelkScientist on this object so it can be destroyed and later
 * replaced. The first instance to wake becomes Instance, and Add re-caches the new component.
 */
using UnityEngine;

public class CtrlNPC_WelkScientist : MonoBehaviour
{
    public NPC_WelkScientist WelkScientist;
    public static CtrlNPC_WelkScientist Instance;
    void Awake()
    {
        if (Instance == null)
            Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        WelkScientist = gameObject.GetComponent<NPC_WelkScientist>();
    }
    public void Destroy_NPCWelkScientist()
    {
        Destroy(WelkScientist);
    }
    public void Add_NPCWelkScientist()
    {
        WelkScientist = gameObject.AddComponent<NPC_WelkScientist>();

    }
}
