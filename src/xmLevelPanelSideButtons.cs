/*
 * Every gapTime seconds (one second), sets the left and right buttons' visibility from the
 * coverflow index of xmLevelSelectPanel.instance and the selected chapter. Only in the Menu scene
 * does it also show NeedStars_bg, and only for chapter 5. The buttons are refreshed before the
 * scene check, so they update in any scene.
 */
using UnityEngine;

public class xmLevelPanelSideButtons : MonoBehaviour {

	float gapTime = 1f;
	float time;
	public dfButton left;
	public dfButton right;
	public dfSprite NeedStars_bg;
	
	void Start () {
		time = Time.time;
		NeedStars_bg.IsVisible = false;
	}
	
	void Update () {

		if (Time.time > time + gapTime) {
			time = Time.time;
			UpdateData ();
			if (Application.loadedLevelName != "Menu") {
				return;
			}
			if (xmGameData.selectChapterNum!=5)
			{
				NeedStars_bg.IsVisible = false;
			}
			else{
				NeedStars_bg.IsVisible = true;
			}

		}

	}

	void UpdateData(){
		if (xmLevelSelectPanel.instance.coverFlow.selectedIndex == 0) {
			left.IsVisible = false;
		}else if(!left.IsVisible){left.IsVisible = true;}
		
		
		// The right button hides at index 2 for chapter 4, at index 1 for chapter 5 and at index 3
		// for every other chapter. The left button hides only at index 0.
		if(xmGameData.selectChapterNum == 4){
			if (xmLevelSelectPanel.instance.coverFlow.selectedIndex == 2) {
				right.IsVisible = false;
			}else if(!right.IsVisible){right.IsVisible = true;}
		}else if(xmGameData.selectChapterNum == 5){
			if (xmLevelSelectPanel.instance.coverFlow.selectedIndex == 1) {
				right.IsVisible = false;
			}else if(!right.IsVisible){right.IsVisible = true;}
		}else{
			if (xmLevelSelectPanel.instance.coverFlow.selectedIndex == 3) {
				right.IsVisible = false;
			}else if(!right.IsVisible){right.IsVisible = true;}
		}
		

	}

}
