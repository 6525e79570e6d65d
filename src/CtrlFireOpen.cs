/*
 * Gathers the particle renderers of every CtrlFireOpen into one list owned by the first instance
 * to run Start. En_1 and DisEn_1 on that instance then show or hide all of them together.
 */
using System.Collections.Generic;
using UnityEngine;

public class CtrlFireOpen : MonoBehaviour
{
    public List<ParticleRenderer> boxCol;
    public static CtrlFireOpen Instance;
    void Awake()
    {
       
    }
	void Start ()
	{
	    if (Instance == null)
	    {
	        Instance = this;
	        // This replaces any list assigned in the Inspector; each object adds the first
	        // ParticleRenderer found on itself or its children.
	        Instance.boxCol = new List<ParticleRenderer>();
            Instance.boxCol.Add(GetComponentInChildren<ParticleRenderer>());
        }
	    else
	    {
            Instance.boxCol.Add(GetComponentInChildren<ParticleRenderer>());
        }
    }
    public void DisEn_1()
    {
        foreach (ParticleRenderer box in boxCol)
        {
            box.enabled = false;
        }
    }
    public void En_1()
    {
        foreach (ParticleRenderer box in boxCol)
        {
            box.enabled = true;
        }
    }
}
