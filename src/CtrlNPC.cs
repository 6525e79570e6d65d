/*
 * Switches all child NPCs of this object between frozen and active. Start caches each child with
 * its CharacterController and Animation. DisEnableNPCs and EnableNPCs walk those slots, toggling
 * the animation, the controller and one AI script chosen by a name substring. The static isDIsable
 * flag records which of the two was called last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CtrlNPC : MonoBehaviour
{
    public static bool  isDIsable;
    public static CtrlNPC Instance = null;
    /// <summary>
    /// There are 30 fixed slots, so more than 30 children makes Start throw
    /// IndexOutOfRangeException.
    /// </summary>
    public GameObject[] NPCs = new GameObject[30];
    public Animation[] Anims = new Animation[30];
    public CharacterController[] CharactersCont = new CharacterController[30];
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            NPCs[i] = gameObject.transform.GetChild(i).gameObject;
            CharactersCont[i] = NPCs[i].GetComponent<CharacterController>();
            Anims[i] = NPCs[i].GetComponent<Animation>();
        }
    }

    public void DisEnableNPCs()
    {
        isDIsable = true;
        for (int i = 0; i < transform.childCount; i++)
        {
            // Destroyed NPCs compare equal to null in Unity and are skipped; the loop uses the
            // current child count, which can differ from the count at Start.
            if (NPCs[i] == null)
                continue;
            Anims[i] = NPCs[i].GetComponent<Animation>();
            if (Anims[i] != null)
            {
                Anims[i].enabled = false;
            }
            // Names are matched case-sensitively in this order, and only the first match is
            // switched. An NPC matching no name keeps its AI script running. A matching NPC must
            // carry that script, or reading .enabled on the null result throws.
            if (NPCs[i].name.Contains("WELKGUARD"))
            {
                NPCs[i].GetComponent<NPC_WelkGuard>().enabled = false;
            }
            else if (NPCs[i].name.Contains("GUARDAMATON"))
            {
                NPCs[i].GetComponent<NPC_Guardamaton>().enabled = false;
            }
            else if (NPCs[i].name.Contains("SCIENTIST"))
            {
                NPCs[i].GetComponent<NPC_WelkScientist>().enabled = false;
            }
            else if (NPCs[i].name.Contains("TCB3"))
            {
                NPCs[i].GetComponent<NPC_TCB3>().enabled = false;
            }
            // This uses the controller cached in Start or in the last EnableNPCs, while the
            // animation above is fetched again.
            CharactersCont[i].enabled = false;
        }
    }
    /// <summary>
    /// It waits half a second of scaled time, so it never resumes while timeScale is 0.
    /// </summary>
    IEnumerator Delayed(int i)
    {
        yield return new WaitForSeconds(0.5f);
        NPCs[i].GetComponent<NPC_WelkGuard>().enabled = false;
    }
    public void EnableNPCs()
    {
        isDIsable = false;
        for (int i = 0; i < transform.childCount; i++)
        {
            if(NPCs[i]==null)
               continue;
            CharactersCont[i] = NPCs[i].GetComponent<CharacterController>();
            Anims[i] = NPCs[i].GetComponent<Animation>();

            CharactersCont[i].enabled = true;
            if (Anims[i] != null)
            {
                Anims[i].enabled = true;
            }

            if (NPCs[i].name.Contains("WELKGUARD"))
            {
                NPCs[i].GetComponent<NPC_WelkGuard>().enabled = true;
            }
            else if (NPCs[i].name.Contains("GUARDAMATON"))
            {
                NPCs[i].GetComponent<NPC_Guardamaton>().enabled = true;
            }
            else if (NPCs[i].name.Contains("SCIENTIST"))
            {
                NPCs[i].GetComponent<NPC_WelkScientist>().enabled = true;
            }
            else if (NPCs[i].name.Contains("TCB3"))
            {
                NPCs[i].GetComponent<NPC_TCB3>().enabled = true;
            }
        }
    }
}
