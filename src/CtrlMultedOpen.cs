/*
 * Collects the BoxCollider of every CtrlMultedOpen into the list of the first instance to run
 * Start, so En_ or DisEn_ on Instance turns all of them on or off at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class CtrlMultedOpen : MonoBehaviour
{
    public List<BoxCollider> boxCol;
    public static CtrlMultedOpen Instance;
    void Awake()
    {
       
    }
	void Start ()
	{
	    if (Instance == null)
	    {
	        Instance = this;
	        Instance.boxCol = new List<BoxCollider>();
        }
        Instance.boxCol.Add(GetComponent<BoxCollider>());
    }
    public void DisEn_()
    {
        foreach (BoxCollider box in boxCol)
        {
            box.enabled = false;
        }
    }
    public void En_()
    {
        foreach (BoxCollider box in boxCol)
        {
            box.enabled = true;
        }
    }
}
