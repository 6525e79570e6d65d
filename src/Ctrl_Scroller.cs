/*
 * While the player-select panel is visible, moves the coverflow's selection off index 0 and 7 to 1
 * and 6, every frame.
 */
using UnityEngine;

public class Ctrl_Scroller : MonoBehaviour
{
	public dfPanel playerSelect_Panel;
	
	public static Ctrl_Scroller Instance;
	public dfCoverflowStore CoverFlow;
	
	void Awake ()
	{
		if (Instance == null) {
			Instance = this;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!playerSelect_Panel.IsVisible) {
			return;
		}
		
		if (CoverFlow.selectedIndex == 0) {
			CoverFlow.selectedIndex = 1;
		}
		
		if (CoverFlow.selectedIndex == 7) {
			CoverFlow.selectedIndex = 6;
		}
	}
}
