/*
 * Shows the UI root only in scene index 1, loading the UIRoot prefab from Resources when none is
 * assigned. In every other scene it hides the root. The object is kept across scene loads.
 */
using UnityEngine;

public class LoadUIRoot : MonoBehaviour
{
    public GameObject uiRoot;

    void Awake()
    {
    	if (Application.loadedLevel != 1)
    	{
    		if (uiRoot != null)
    			uiRoot.SetActive(false);
    	}
		else
		{
			if (uiRoot != null)
				uiRoot.SetActive(true);
			else
			{
				uiRoot = Instantiate(Resources.Load("UIRoot")) as GameObject;
			}
		}
	}

    void Start()
    {
	    DontDestroyOnLoad(this);    
    }
	
	
}
