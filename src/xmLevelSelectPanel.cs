/*
 * Fills the level-select page for xmGameData.selectChapterNum. It names the chapter, gives each
 * 1-based slot button a level id and star count through its xmLevelItem, and hides the slots above
 * the chapter's level count, up to 36. For chapter 5 it also works out how many total stars are
 * still needed to open the next level (25 per step). It publishes that through the static
 * OK_NextLevel and nextNeedNum. The static instance is read by xmLevelPanelSideButtons for the
 * coverflow index.
 */
using UnityEngine;

public class xmLevelSelectPanel : MonoBehaviour {
	
	public dfLabel mChapterName ;
	public dfButton[] allLevelButtons;
	public GameObject starsItem;
	/// <summary>
	/// Awake sets this only when it is empty, so the first panel to wake stays the shared one.
	/// </summary>
	public static xmLevelSelectPanel instance = null;
	public xmLevelItem[] levelItems;
	public dfLabel chapter5NextNeed;
	public static string nextNeedNum;
	/// <summary>
	/// True when the next chapter-5 level may be opened, either because enough stars are earned or
	/// because the unlock count permits it.
	/// </summary>
	public static bool OK_NextLevel;
	public dfCoverflow coverFlow;
	public dfPanel levelPanel;
	public dfTweenFloat floatTween;

	public void SetLevelItemsUI(int chapterid){
		
		switch (chapterid) {
		case 1:
			
			break;
		case 2:

			break;
		case 3:

			break;
		case 4:

			break;
		case 5:

			break;
			
		}
	}
	void Update () {
		// Every 100th frame, shows chapter5NextNeed again if anything hid it.
		if ((Time.frameCount % 100) == 0 && (!chapter5NextNeed.IsVisible)) {
			chapter5NextNeed.IsVisible = true;
		}
	}
	public void SetLevelData(){
		coverFlow.selectedIndex = 0;
		// Level counts and names are indexed directly by chapter number.
		int levelCount = xmGameData.chapterLevelNums [xmGameData.selectChapterNum];
		mChapterName.Text = xmGameData.chapterNames [xmGameData.selectChapterNum];
		for (int i = 1; i<=levelCount; i++) {
			xmLevelItem levelItem = new xmLevelItem();
			// Uses the slot button's own xmLevelItem when it has one.
			if(allLevelButtons[i].gameObject != null&& allLevelButtons[i].GetComponent<xmLevelItem>()!=null){
				levelItem = allLevelButtons[i].GetComponent<xmLevelItem>();
			}

			levelItem.levelLabelNum = i;
			levelItem.Show ();
			// Chapters 1-3 take 36 consecutive ids each, so chapter 2, slot 5 gives 5+36 = 41.
			// Chapter 4, slot 1 gives 140. Chapter 5 slots 1-12 give 109-120, and from slot 13 the
			// ids restart at 164.
			if(xmGameData.selectChapterNum <=3){
				levelItem.levelId = i+(xmGameData.selectChapterNum-1) *36 ;
			}else if(xmGameData.selectChapterNum== 4){
				levelItem.levelId = 139+i;
			}else if(xmGameData.selectChapterNum == 5){
				if(i <= 12){
					levelItem.levelId = 108 +i;
				}
				else{
					levelItem.levelId = 164+i-13;
				}
			}

			// Each chapter's star array is read with the same 1-based slot index.
			if(xmGameData.selectChapterNum == 1){
				levelItem.starNum = xmGameData.level1StarNum[i];
			}else if(xmGameData.selectChapterNum == 2){
				levelItem.starNum = xmGameData.level2StarNum[i];
			}else if(xmGameData.selectChapterNum == 3){
				levelItem.starNum = xmGameData.level3StarNum[i];
			}else if(xmGameData.selectChapterNum == 4){
				levelItem.starNum = xmGameData.level4StarNum[i];
			}else if(xmGameData.selectChapterNum == 5){
				levelItem.starNum = xmGameData.level5StarNum[i];
			}
			
			
			// Init runs after the id and star count are set, so it sees this slot's values.
			levelItem.Init();
			
			// This sits inside the slot loop, so it repeats for every slot, with the same result
			// each time.
			if(xmGameData.selectChapterNum == 5){

				Debug.LogError("xmGameData.selectChapterNum: "+xmGameData.selectChapterNum);
				if(!chapter5NextNeed.IsVisible){
					chapter5NextNeed.IsVisible = true;
				}
				OK_NextLevel  = false;
				int unlockNumNowLevel = xmGameData.GetChapterLevelNum();
				int numNowLevel = xmGameData.selectChapter5LevelNum;
				Debug.LogError("LevelNum: "+xmGameData.selectLevelNum);
				Debug.LogError("unlockNumNowLevel"+unlockNumNowLevel);
				Debug.LogError("fix Award Position!!!");
				Debug.LogError("numNowLevel: "+numNowLevel);
				// The need is 25*(numNowLevel+1) minus all stars earned. With numNowLevel 2 and 60
				// stars, 75-60 = 15 remain and OK_NextLevel stays false. With 80 stars the result
				// is -5 and the next level opens.
				chapter5NextNeed.Text = "开启下一关需要："+(25*(numNowLevel+1)-xmGameData.GetAllLevelStars());
				if( (25*(numNowLevel+1) - xmGameData.GetAllLevelStars())> 0){
					OK_NextLevel = false;
					Debug.LogError("fix Award Position!!!!!!!");
					nextNeedNum = chapter5NextNeed.Text;
				}else{
					OK_NextLevel = true;
					chapter5NextNeed.Text = "开启下一关需要:"+(25*(numNowLevel+1)-xmGameData.GetAllLevelStars());
				}
				// When the unlock count does not exceed the selected chapter-5 level, the next
				// level opens whatever the star total.
				if(unlockNumNowLevel<=numNowLevel){
					Debug.LogError("is ReSet!!!");
					OK_NextLevel = true;
				}
			}

		}
		// Hiding reaches index 36, so allLevelButtons needs at least 37 entries with an
		// xmLevelItem on each.
		if (levelCount < 36) {
			for (int i = levelCount+1; i<=36;i++) {
				xmLevelItem levelItem = allLevelButtons[i].GetComponent<xmLevelItem>();
				levelItem.Hide ();
			}
		}

	}


	/// <summary>
	/// Repeats the chapter-5 star check without touching the slots. Here the star requirement is
	/// overridden only when unlockNumNowLevel is strictly below numNowLevel.
	/// </summary>
	public void SetChapter5LevelData(){
		if(xmGameData.selectChapterNum == 5){
			int unlockNumNowLevel = xmGameData.GetChapterLevelNum();
			int numNowLevel = xmGameData.selectChapter5LevelNum;
			Debug.LogError("LevelNum: "+xmGameData.selectLevelNum);
			chapter5NextNeed.Text = "开启下一关需要："+(25*(numNowLevel+1)-xmGameData.GetAllLevelStars());
			if( (25*(numNowLevel+1) - xmGameData.GetAllLevelStars())> 0){
				OK_NextLevel = false;
				Debug.LogError("fix Award Position!!!!!!!!!");
				nextNeedNum = chapter5NextNeed.Text;
			}else{
				OK_NextLevel = true;
				Debug.LogError("fix Award Position!!!!!!!!!!!!");
				chapter5NextNeed.Text = "开启下一关需要:"+(25*(numNowLevel+1)-xmGameData.GetAllLevelStars());
			}
			
			
			if(unlockNumNowLevel<numNowLevel){
				OK_NextLevel = true;
				Debug.LogError("fix Award Position!!！！！！！！！！！！！！！!!!!!");
			}
			Debug.LogError("unlockNumNowLevel"+unlockNumNowLevel);
			Debug.LogError("numNowLevel: "+numNowLevel);
		}

		
	}





	/// <summary>
	/// On a return to the SelectLevel page the panel starts at opacity 0, and Start then plays
	/// floatTween and fills the levels.
	/// </summary>
	void Awake(){
		if(instance == null) {
			instance = this;
		}
		floatTween = GetComponent<dfTweenFloat>();
		if(Menu.currentPage == Menu.MenuPageType.SelectLevel){
			levelPanel.Opacity = 0;
		}
	}
	void Start () {
		if(Menu.currentPage == Menu.MenuPageType.SelectLevel){
			floatTween.Play();
			SetLevelData();
		}
		// Resetting the page to Menu makes the SelectLevel branch run only for the load that asked
		// for it.
		Menu.currentPage = Menu.MenuPageType.Menu;
	}
	
	
	public void SetLevelProperties(){
		// Index 0 holds 0 so that chapter numbers index directly. The button array is sized to the
		// largest chapter plus one.
		int[] chapterLevelCounts = new int[]{0,xmGameData.chapter1LevelNum,xmGameData.chapter2LevelNum,xmGameData.chapter3LevelNum,xmGameData.chapter4LevelNum,xmGameData.chapter5LevelNum};
		int maxNum = Mathf.Max(chapterLevelCounts);
		allLevelButtons = new dfButton[maxNum+1];
		for(int i= 1;i<maxNum+1;i++){
			// A scene object named Btn_LevelItem1 up to Btn_LevelItemN must exist for every index,
			// or GetComponent is called on null.
			allLevelButtons[i] = GameObject.Find("Btn_LevelItem"+i).GetComponent<dfButton>();
			xmLevelItem levelItem = allLevelButtons[i].GetComponent<xmLevelItem>();
			// The id here is just the slot number; SetLevelData replaces it with the chapter's
			// real id.
			levelItem.levelId = i;
			if(xmGameData.selectChapterNum == 1){
				levelItem.starNum = xmGameData.level1StarNum[i];
			}else if(xmGameData.selectChapterNum == 2){
				levelItem.starNum = xmGameData.level2StarNum[i];
			}else if(xmGameData.selectChapterNum == 3){
				levelItem.starNum = xmGameData.level3StarNum[i];
			}else if(xmGameData.selectChapterNum == 4){
				levelItem.starNum = xmGameData.level4StarNum[i];
			}else if(xmGameData.selectChapterNum == 5){
				levelItem.starNum = xmGameData.level5StarNum[i];
			}

		}

	}

	/// <summary>
	/// For each slot, clones starsItem under the button just below its centre and copies the three
	/// star sprites into stars[1..3]. Index 0 stays empty.
	/// </summary>
	public void CreatStars(){
		int[] chapterLevelCounts = new int[]{0,xmGameData.chapter1LevelNum,xmGameData.chapter2LevelNum,xmGameData.chapter3LevelNum,xmGameData.chapter4LevelNum,xmGameData.chapter5LevelNum};
		int maxNum = Mathf.Max(chapterLevelCounts);
		for(int i = 1;i<maxNum+1;i++){
			GameObject newStars = Instantiate(starsItem) as GameObject;
			newStars.transform.parent = allLevelButtons[i].gameObject.transform;
			newStars.transform.localPosition = new Vector3(0,-0.03f,0);
			allLevelButtons[i].gameObject.GetComponent<xmLevelItem>().stars = new dfSprite[4];
			allLevelButtons[i].gameObject.GetComponent<xmLevelItem>().stars[1] = newStars.GetComponent<xmStarsItem>().star1;
			allLevelButtons[i].gameObject.GetComponent<xmLevelItem>().stars[2] = newStars.GetComponent<xmStarsItem>().star2;
			allLevelButtons[i].gameObject.GetComponent<xmLevelItem>().stars[3] = newStars.GetComponent<xmStarsItem>().star3;
		}
	}

	public void killSprite(){
		dfSprite[] sprites = GetComponentsInChildren<dfSprite>();
		foreach(dfSprite sprite in sprites){
			if(sprite.gameObject.name == "Sprite"){
				// DestroyImmediate removes the object at once, rather than at the end of the
				// frame.
				DestroyImmediate(sprite.gameObject);
			}
		}
	}
	public void KillStars(){
		dfPanel[] panels = GetComponentsInChildren<dfPanel>();
		foreach(dfPanel panel in panels){
			// Stars(Clone) is the name Unity gives a cloned object called Stars.
			if(panel.gameObject.name == "Stars(Clone)"){
				DestroyImmediate(panel.gameObject);
			}
		}
	}

}
