/*
 * Sets a dfLabel's text from the localization table by id. It needs xmLocalizationManager's Awake
 * to have run first.
 */
using UnityEngine;

public class xmLocalText : MonoBehaviour {
	public string id;
	private dfLabel label;
	void Awake ()
	{
		label = GetComponent<dfLabel> ();
		Init ();
	}
	
	void Init ()
	{
		label.Text = xmLocalizationManager.instance.GetText (id);
	}
}
