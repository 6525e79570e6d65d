/*
 * Scores a finished level against three goals and shows the result on the end screen. Awake clears
 * the crystal flag and the gem goal, so a crystal picked up earlier cannot carry over. Init works
 * out each goal from state left by the run in CritterEscape and xmGameData. It passes the count of
 * met goals to UnlockNextLevel, which records stars and opens the next level. It then sets the
 * treasure box from PlayerPrefs and xmGameData.treasureCanGotLevel, saves, and starts ShowIdil,
 * which plays the idol animations half a second apart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class xmGameEnd : MonoBehaviour
{
	/// <summary>
	/// Only the first Awake assigns this, so a later instance does not replace it.
	/// </summary>
	public static xmGameEnd instance;

	public dfLabel endTitleName;

	public dfLabel evaluateTitle1;
	public dfLabel evaluateTitle2;
	public dfLabel evaluateTitle3;

	public Animator anim;

	public dfSprite glodIdol1;
	public dfSprite glodIdol2;
	public dfSprite glodIdol3;

	public dfSprite nodeSprite1;
	public dfSprite nodeSprite2;
	public dfSprite nodeSprite3;

	public Animator idil1Anim;
	public Animator idil2Anim;
	public Animator idil3Anim;

	public dfSprite giftBox;
	public dfButton getGiftButton;
	public dfSprite tip1;
	public dfLabel Tip_Lab;
	public dfLabel Tip_Lab2;

	/// <summary>
	/// Slots 1 to 3 hold the three goals, and Init counts from index 1, so slot 0 never adds to the
	/// score. Being static, the values outlive the scene until reset.
	/// </summary>
	public static bool[] evaluateNodes = new bool[4];

	private void Awake()
	{
		if (instance == null) {
			instance = this;
		}
		// The box is found by name, first as a scene object and then as a spawned clone. Start
		// tries again if neither existed during Awake.
		if (GameObject.Find("Treasure_Box") != null) {
			anim = GameObject.Find("Treasure_Box").GetComponent<Animator>();
		} else if (GameObject.Find("Treasure_Box(Clone)") != null) {
			anim = GameObject.Find("Treasure_Box(Clone)").GetComponent<Animator>();
		}
		evaluateNodes[2] = false;
		xmGameData.getCrystal = false;
	}

	private void Start()
	{
		if (anim == null) {
			if (GameObject.Find("Treasure_Box") != null) {
				anim = GameObject.Find("Treasure_Box").GetComponent<Animator>();
			} else if (GameObject.Find("Treasure_Box(Clone)") != null) {
				anim = GameObject.Find("Treasure_Box(Clone)").GetComponent<Animator>();
			}
		}
	}

	public void Init()
	{
		evaluateTitle1.Text = "完成关卡";
		evaluateTitle2.Text = "宝石";
		evaluateTitle3.Text = "成就";

		// Reaching Init counts as completing the level, so goal 1 is always met.
		evaluateNodes[1] = true;
		
		evaluateNodes[3] = false;//完成本关3条件
		if (xmGameData.getCrystal) {
			evaluateNodes[2] = true;
		}//完成本关2条件
		// Goal 3 depends on gameType: 1 needs never being seen by enemies, 2 needs any challenge
		// count, 3 to 7 need at least challangeData.number, and 8 needs no pickups. Any other type
		// leaves it unmet.
		if (CritterEscape.challangeData.gameType == 1) {
			if (CritterEscape.TimesSeenByEnemies == 0) {
				evaluateNodes[3] = true;
			}
		} else if (CritterEscape.challangeData.gameType == 2) {
			if (xmGameData.challangeNum > 0) {
				evaluateNodes[3] = true;
			}
		} else if (CritterEscape.challangeData.gameType == 3 || CritterEscape.challangeData.gameType == 4 || CritterEscape.challangeData.gameType == 5 || CritterEscape.challangeData.gameType == 6 || CritterEscape.challangeData.gameType == 7) {
			if (xmGameData.challangeNum >= CritterEscape.challangeData.number) {
				evaluateNodes[3] = true;
			}
		} else if (CritterEscape.challangeData.gameType == 8) {
			if (CritterEscape.PickupsCollected == 0) {
				evaluateNodes[3] = true;
			}
		}
		// For example, completing the level and taking the crystal while failing goal 3 gives 2.
		// That value becomes evaluateCount, the star count passed to UnlockNextLevel, and the
		// index into evaluateTitle.
		int goalsMet = 0;
		for (int i = 1; i < evaluateNodes.Length; i++) {
			if (evaluateNodes[i]) {
				goalsMet++;
			}
		}
		xmGameData.evaluateCount = goalsMet;	
		UnlockNextLevel(goalsMet);
		// The treasure needs all three goals. On the first full clear no PlayerPrefs key exists
		// for the scene, so the key is written and the level is added to treasureCanGotLevel. The
		// box then stays claimable on later visits until its entry is removed.
		if (evaluateNodes[1] && evaluateNodes[2] && evaluateNodes[3]) {
			if (!PlayerPrefs.HasKey(Application.loadedLevelName)) {
				PlayerPrefs.SetInt(Application.loadedLevelName, 1);
				giftBox.SpriteName = "GamingUI(34)";
				Tip_Lab.Text = "有奖品可领取！";
				Tip_Lab2.Text = string.Empty;
				tip1.IsVisible = true;
				getGiftButton.IsEnabled = true;
				instance.setTreasureCanGet(xmGameData.selectChapterNum, xmGameData.selectLevelNum, false);
			} else if (xmGameData.treasureCanGotLevel.Contains(xmGameData.selectChapterNum + " " + xmGameData.selectLevelNum + ";"))
			{
				// The level was fully cleared before but its entry is still listed, so the prize
				// is still claimable.
				giftBox.SpriteName = "GamingUI(34)";
				Tip_Lab.Text = "有奖品可领取！";
				Tip_Lab2.Text = string.Empty;
				tip1.IsVisible = true;
				getGiftButton.IsEnabled = true;
				Debug.Log("Second Time Can Open Box @@ treasureCanGotLevel treasure--------- can got");
			}
			else
			{
				// The entry has been removed, which means the prize was already taken.
				Tip_Lab.Text = "宝藏已经被您取走了！";
				Tip_Lab2.Text = string.Empty;
				giftBox.SpriteName = "GamingUI(36)";
				getGiftButton.IsEnabled = false;
				Debug.Log("Second Time Can Open Box @@ treasureCanGotLevel Treasure-------- got");
			}
		}
		else
		{
			tip1.IsVisible = true;
			Tip_Lab.Text = "想获得宝藏，需要获得";
			Tip_Lab2.Text = "本关的3个神像哦！";
			giftBox.SpriteName = "GamingUI(36)";
			getGiftButton.IsEnabled = false;
		}
		// Saving happens after UnlockNextLevel and any treasure-list change, so both are stored.
		xmGameData.SaveLevelData();
		endTitleName.Text = xmGameData.evaluateTitle[goalsMet];
		if (evaluateNodes[1])
		{
			nodeSprite1.SpriteName = "Hook";
		}
		else
		{
			nodeSprite1.SpriteName = "no hook";
		}
		if (evaluateNodes[2])
		{
			nodeSprite2.SpriteName = "Hook";
		}
		else
		{
			nodeSprite2.SpriteName = "no hook";
		}
		if (evaluateNodes[3])
		{
			nodeSprite3.SpriteName = "Hook";
		}
		else
		{
			nodeSprite3.SpriteName = "no hook";
		}
		ShowIdil();
		xmAnalysis.tw_CompleteGame();
		if (xmGameUI.instance.usedItem1Num > 0)
		{
			xmAnalysis.tw_OnEventUseProps(1, xmGameUI.instance.usedItem1Num);
		}
		if (xmGameUI.instance.usedItem2Num > 0)
		{
			xmAnalysis.tw_OnEventUseProps(2, xmGameUI.instance.usedItem2Num);
		}
		if (xmGameUI.instance.usedItem3Num > 0)
		{
			xmAnalysis.tw_OnEventUseProps(3, xmGameUI.instance.usedItem3Num);
		}
		if (xmGameUI.instance.usedItem4Num > 0)
		{
			xmAnalysis.tw_OnEventUseProps(4, xmGameUI.instance.usedItem4Num);
		}
		if (xmGameUI.instance.usedItem5Num > 0)
		{
			xmAnalysis.tw_OnEventUseProps(5, xmGameUI.instance.usedItem5Num);
		}
		CritterEscape.Game.ActiveTheme.volume = 0f;
	}

	/// <summary>
	/// Entries use the form "chapter level;", so chapter 2, level 5 gives "2 5;". Passing true
	/// removes the entry and passing false adds it.
	/// </summary>
	public void setTreasureCanGet(int chapter, int level, bool isGot)
	{
		string item = chapter + " " + level + ";";
		if (isGot)
		{
			xmGameData.treasureCanGotLevel.Remove(item);
			Debug.Log("setTreasureCanGet @@ Remove treasureCanGotLevel " + item);
		}
		else
		{
			xmGameData.treasureCanGotLevel.Add(item);
			Debug.Log("setTreasureCanGet @@ Add treasureCanGotLevel " + item);
		}
	}

	/// <summary>
	/// Only the sprite and tip change here, and getGiftButton keeps its current state.
	/// </summary>
	public void CloseGiftBox()
	{
		giftBox.SpriteName = "GamingUI(36)";
		tip1.IsVisible = false;
	}

	/// <summary>
	/// An evaluateCount of 0 plays no idol animation.
	/// </summary>
	public void ShowIdil()
	{
		if (xmGameData.evaluateCount == 1)
		{
			StartCoroutine(ShowIdil1());
		}
		else if (xmGameData.evaluateCount == 2)
		{
			StartCoroutine(ShowIdil2());
		}
		else if (xmGameData.evaluateCount == 3)
		{
			StartCoroutine(ShowIdil3());
		}
	}

	IEnumerator ShowIdil1()
	{
		idil1Anim.SetBool("playbool", true);
		yield return new WaitForSeconds(0.5f);
	}

	IEnumerator ShowIdil2()
	{
		idil1Anim.SetBool("playbool", true);
		yield return new WaitForSeconds(0.5f);
		idil2Anim.SetBool("playbool", true);
	}

	/// <summary>
	/// Each idol starts half a second after the previous one.
	/// </summary>
	IEnumerator ShowIdil3()
	{
		idil1Anim.SetBool("playbool", true);
		yield return new WaitForSeconds(0.5f);
		idil2Anim.SetBool("playbool", true);
		yield return new WaitForSeconds(0.5f);
		idil3Anim.SetBool("playbool", true);
	}


	/// <summary>
	/// Clears the fail count and message flag, then raises this level's stars, never lowering them.
	/// For chapters 1 to 4 it marks the next level's slot with 5, or the next chapter's first level
	/// once selectLevelNum reaches 31, 72 or 108. Chapter 4 stops at 163.
	/// </summary>
	private void UnlockNextLevel(int stars)
	{
		CritterEscape.LevelFailCount = 0;
		CritterEscape.isDisplaySuperMsg = false;
		if (xmGameData.selectChapterNum == 1)
		{
			if (xmGameData.level1StarNum[xmGameData.GetChapterLevelNum(1)] <= stars)
			{
				xmGameData.level1StarNum[xmGameData.GetChapterLevelNum(1)] = stars;
			}
			if (xmGameData.selectLevelNum < 31)
			{
				xmGameData.chapter1LevelDatas[xmGameData.selectLevelNum + 1] = 5;
			}
			else if (xmGameData.chapter2LevelDatas[1] != 5)
			{
				xmGameData.chapter2LevelDatas[1] = 5;
			}
		}
		else if (xmGameData.selectChapterNum == 2)
		{
			if (xmGameData.level2StarNum[xmGameData.GetChapterLevelNum(2)] <= stars)
			{
				xmGameData.level2StarNum[xmGameData.GetChapterLevelNum(2)] = stars;
			}
			if (xmGameData.selectLevelNum < 72)
			{
				xmGameData.chapter2LevelDatas[xmGameData.GetChapterLevelNum(2) + 1] = 5;
			}
			else if (xmGameData.chapter3LevelDatas[1] != 5)
			{
				xmGameData.chapter3LevelDatas[1] = 5;
			}
		}
		else if (xmGameData.selectChapterNum == 3)
		{
			if (xmGameData.level3StarNum[xmGameData.GetChapterLevelNum(3)] <= stars)
			{
				xmGameData.level3StarNum[xmGameData.GetChapterLevelNum(3)] = stars;
			}
			if (xmGameData.selectLevelNum < 108)
			{
				xmGameData.chapter3LevelDatas[xmGameData.GetChapterLevelNum(3) + 1] = 5;
			}
			else if (xmGameData.chapter4LevelDatas[1] != 5)
			{
				xmGameData.chapter4LevelDatas[1] = 5;
			}
		}
		else if (xmGameData.selectChapterNum == 4)
		{
			if (xmGameData.level4StarNum[xmGameData.GetChapterLevelNum(4)] <= stars)
			{
				xmGameData.level4StarNum[xmGameData.GetChapterLevelNum(4)] = stars;
			}
			if (xmGameData.selectLevelNum < 163)
			{
				xmGameData.chapter4LevelDatas[xmGameData.GetChapterLevelNum(4) + 1] = 5;
			}
		}
		else if (xmGameData.selectChapterNum == 5)
		{
			Debug.Log(xmGameData.level5StarNum[xmGameData.GetChapterLevelNum(5)]);
			// A star value of 0 means this chapter 5 level has not paid out yet. Setting it to 5
			// means the 25 crystals are granted only once.
			if (xmGameData.level5StarNum[xmGameData.GetChapterLevelNum(5)] == 0)
			{
				// currentCrystal is kept as text, so it is parsed, increased and written back.
				xmGameData.currentCrystal = (int.Parse(xmGameData.currentCrystal) + 25).ToString();
				xmGameData.level5StarNum[xmGameData.GetChapterLevelNum(5)] = 5;
				xmGameData.chapter5LevelDatas[xmGameData.GetChapterLevelNum(5)] = 5;
			}
		}
	}
}
