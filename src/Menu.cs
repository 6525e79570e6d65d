using UnityEngine;
using System.Collections;

/// <summary>
/// Menu-scene controller: shows one page of the menu at a time, opens chapters and the store, and
/// loads levels behind the loading page.
/// </summary>
public class Menu : MonoBehaviour {

	/// <summary>
	/// Page numbers: each value is the index of its panel in pages.
	/// </summary>
	public enum MenuPageType
	{
		Menu = 0,
		SelectChapter = 1,
		SelectLevel = 2,
		Store = 3,
		Message = 8,
		Loading = 9
	};

	/// <summary>
	/// Store tabs in the order of the store tabstrip: the value is the tab index.
	/// </summary>
	public enum StorePageType
	{
		items = 0,
		characters,
		crystals,
		coins
	};

	public enum BuildTarget
	{
		Default = 0,
		ChinaMobileJiDi
	};

	public static Menu instance;

	/// <summary>
	/// Page opened when the menu scene starts; a level load sets it so that leaving the level
	/// comes back to its level list.
	/// </summary>
	public static MenuPageType currentPage = MenuPageType.Menu;
	public static BuildTarget gameBuildTarget = BuildTarget.Default;

	/// <summary>
	/// Indexed by page number (see MenuPageType); empty slots are skipped.
	/// </summary>
	public dfPanel[] pages;
	public dfTabstrip storeTabstrip;
	public dfProgressBar loadProgress;
	public dfLabel progressTip_Lab;
	public dfButton Btn_Sign;
	public dfTextbox phoneNum_Txt;
	public dfTextbox activeCode_Txt;
	public bool isSigning = false;
	public MenuPageType storeFromType = MenuPageType.Menu;
	// Scene of xmtransLoading, the story frames shown before the first level.
	public string storySceneName = "transLoading";

	private MenuPageType startPage;

	// xmLevelSelectPanel resets currentPage in its Start, so it is read here first.
	void Awake(){
		if(instance == null) {
			instance = this;
		}
		startPage = currentPage;
	}

	void Start(){
		OpenPage((int)startPage);
	}

	public void OpenPage(int page){
		for(int i = 0; i < pages.Length; i++) {
			if(pages[i] != null) {
				pages[i].IsVisible = (i == page);
			}
		}
	}

	public void ToChapter(int chapterId){
		xmGameData.selectChapterNum = chapterId;
		CritterEscape.CurrentChapter = chapterId;
		OpenPage((int)MenuPageType.SelectLevel);
		xmLevelSelectPanel.instance.SetLevelData();
	}

	public void ToStore(MenuPageType fromType, StorePageType storeType){
		storeFromType = fromType;
		if(storeTabstrip != null) {
			storeTabstrip.SelectedIndex = (int)storeType;
		}
		OpenPage((int)MenuPageType.Store);
	}

	public void StoreBack(){
		OpenPage((int)storeFromType);
	}

	public IEnumerator LoadToLevel_(string levelName){
		OpenPage((int)MenuPageType.Loading);
		SetReturnPage();
		yield return LoadAsync(levelName);
	}

	/// <summary>
	/// xmtransLoading.loadTo must be set first: the story scene loads that level when it ends.
	/// </summary>
	public IEnumerator LoadLevel_Loading(){
		OpenPage((int)MenuPageType.Loading);
		SetReturnPage();
		yield return LoadAsync(storySceneName);
	}

	// A chapter level returns to its level list; the prologue (chapter 0) returns to the menu.
	void SetReturnPage(){
		currentPage = xmGameData.selectChapterNum > 0 ? MenuPageType.SelectLevel : MenuPageType.Menu;
	}

	/// <summary>
	/// Same loading loop as xmGameUI's: the bar and the percentage follow the load each frame.
	/// </summary>
	IEnumerator LoadAsync(string sceneName){
		AsyncOperation async = Application.LoadLevelAsync(sceneName);
		while(!async.isDone) {
			if(loadProgress != null) {
				loadProgress.Value = async.progress;
			}
			if(progressTip_Lab != null) {
				progressTip_Lab.Text = "加载" + Mathf.Floor(async.progress * 100) + "%";
			}
			yield return null;
		}
	}

	/// <summary>
	/// Btn_Sign: signs up for the activity with the typed phone number.
	/// </summary>
	public void SignUp(){
		xmStoreSDK.instance.StartCoroutine("ActiveSignUp", phoneNum_Txt.Text);
	}

	/// <summary>
	/// The code button: checks the typed activation code, then uses it.
	/// </summary>
	public void ActiveCode(){
		xmStoreSDK.instance.StartCoroutine("CheckActiveCode", activeCode_Txt.Text);
	}

	public void SignUpSuccess(){
		isSigning = false;
		Btn_Sign.IsVisible = false;
	}
}
