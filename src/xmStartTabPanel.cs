/*
 * Fills the intro tab shown when a level starts. Chapter 0 shows training tip trainingNum. Levels
 * listed in xmGameData.titleByLevel show their own title, text and sprite. Any other level starts
 * play at once by clicking startTabBtn.
 */
using UnityEngine;
using System.Collections.Generic;

public class xmStartTabPanel : MonoBehaviour {

	public static int trainingNum = 1;
	public static xmStartTabPanel instance;
	public dfSprite startSprite;
	public dfLabel startLabel;
	public dfLabel startTitleName;
	public dfLabel startTitleBigName;
	public dfButton startTabBtn;

	/// <summary>
	/// Sprite sizes keyed by level number. Every key of titleByLevel needs an entry here, or
	/// InitNewTitle throws KeyNotFoundException.
	/// </summary>
	Dictionary<int,Vector2> startTabSpriteSize = new Dictionary<int, Vector2>(){
		{1,new Vector2(72f,118f)},
		{2,new Vector2(250f,118f)},
		{3,new Vector2(132f,118f)},
		{5,new Vector2(230f,118f)},
		{6,new Vector2(175f,118f)},
		{8,new Vector2(281f,118f)},
		{10,new Vector2(152f,118f)},
		{13,new Vector2(96f,118f)},
		{16,new Vector2(197f,118f)},
		{37,new Vector2(258f,118f)},
		{42,new Vector2(216f,118f)},
		{44,new Vector2(199f,118f)},
		{51,new Vector2(262f,118f)},
		{54,new Vector2(218f,118f)},
		{73,new Vector2(160f,118f)},
		{77,new Vector2(229f,118f)},
		{80,new Vector2(159f,118f)},
		{84,new Vector2(145f,118f)},
		{86,new Vector2(181f,118f)}
		};
		
	/// <summary>
	/// Training tips exist only for keys 1-3, so trainingNum must stay in that range.
	/// </summary>
	Dictionary<int,string> trainingSprites = new Dictionary<int, string>(){
		{1,"Crazy CalbeZa (1)"},
		{2,"Crazy CalbeZa (6)"},
		{3,"Transfiguration Tips"},
	};
	Dictionary<int,Vector2> trainingSpritesSize = new Dictionary<int, Vector2>(){
		{1,new Vector2(124f,118f)},
		{2,new Vector2(214f,118f)},
		{3,new Vector2(230f,118f)}
	};

	void Start () {
		if(instance == null) {
			instance = this;
		}
		if(xmGameData.selectChapterNum == 0){
			InitTrainingTitle(trainingNum);
		}else{
			if(xmGameData.titleByLevel.ContainsKey(xmGameData.selectLevelNum)){
				InitNewTitle(xmGameData.selectLevelNum);
			}else{
				Time.timeScale = 1;
				CritterEscape.GameplayActive = true;
				startTabBtn.DoClick();
			}
		}
		// This runs after the branches, so level 1 stays paused even when the auto-click has set
		// time to 1.
		if(xmGameData.selectLevelNum == 1){
			Time.timeScale = 0;
		}
	}
	
	void ShowHelp(){
		Time.timeScale = 0;
		CritterEscape.GameplayEnded = false;
		CritterEscape.GameplayActive = false;
		xmGameUI.instance.ToPage(xmGameUI.GameUIType.startHelp);
	}
	public void InitTrainingTitle(int id){
		startTitleBigName.Text = "提示";
		startTitleName.Text = "新手训练-"+id;
		startLabel.Text = xmGameData.trainingStartTitle[id];
		startSprite.Size = trainingSpritesSize[id];
		startSprite.SpriteName = trainingSprites[id];
	}
	public void InitNewTitle(int key)
	{
		startSprite.Size = startTabSpriteSize[key];
		string titleLabelText = xmGameData.titleByLevel[key];
		// Splits at the first dash, so "A-B" gives the big name "A" and the small name "B". A
		// title without a dash gives -1, and Substring throws.
		int dashIndex = titleLabelText.IndexOf("-");
		startTitleBigName.Text = titleLabelText.Substring(0, dashIndex);
		startTitleName.Text = titleLabelText.Substring(dashIndex+1);
		startLabel.Text = xmGameData.titleInforByLevel[xmGameData.selectLevelNum];
		startSprite.SpriteName = xmGameData.titleSpriteByLevel[xmGameData.selectLevelNum];
	}
	

}
