/*
 * Runs the in-level tutorial popups for each tutorial scene as chains of coroutines. Start resets
 * every static click flag and hides every panel, then picks the chain by the loaded scene index.
 * Each step pauses the game with Time.timeScale 0, shows its panel and tween, and polls a static
 * flag every frame until it becomes true. It then restores timeScale 1 or hands off to the next
 * step. yield return null still advances at timeScale 0, but WaitForSeconds counts scaled time, so
 * the two-second delays between steps only pass after the previous step has resumed the game.
 */
using UnityEngine;
using System.Collections;

public class Tutorial11SceneCtrl : MonoBehaviour {

    /// <summary>
    /// Nothing in this class sets these flags true; each tip waits until other code does. Start
    /// clears them all, and only isClick_Revive_Ok is cleared again after use, so every other tip
    /// shows at most once per scene load.
    /// </summary>
    public static bool isClike_chal_Ok;
    public static bool isClike_PliceMan_Ok;
    public static bool isClike_Crystal_Ok;
    public static bool isClike_PassLevel_Ok;
    public static bool isClike_UseSeadth_Ok;
    public static bool isClike_UseSeadth2_Ok;
    public static bool isClike_TipUsePause_Ok;
    public static bool isClike_TipUsePause2_Ok;
    public static bool isClick_Revive_Ok;

    public dfLabel Tip_11;
    public dfLabel Tip_12;
    public dfLabel Tip_21;
    public dfLabel Tip_22;

    public dfTweenVector3 ChallengeIn;
    public dfTweenVector3 ChallengeOut;

    public dfTweenVector3 PoliceManIn;
    public dfTweenVector3 PoliceManOut;

    public dfTweenVector3 CrystalIn;
    public dfTweenVector3 CrystalOut;

    public dfTweenVector3 PassLevelIn;
    public dfTweenVector3 PassLevelOut;

    public dfTweenVector3 UseSeadthIn;

    public dfTweenVector3 UseSeadth2In;

    public dfTweenVector3 UseTimePauseIn;
    public dfTweenVector3 UseTimePause2In;

    public dfTweenVector3 ReviveIn;

    public dfSprite TT_Bg;
    public dfSprite TT_CHallengeBG;
    public dfSprite TT_UseSeadthBG;
    public dfSprite TT_TipPauseBG;
    public dfSprite TT_TipBoostBG;
    public dfSprite TT_TipHulkBG;
    public dfSprite TT_TipSuperBG;
    public dfSprite TT_TipStoreBG;

    public dfPanel panelChallenge_StarTip;
    public dfPanel panelPolicManTip;
    public dfPanel panelCrystal_StarTip;
    public dfPanel panelPassLevel_StarTip;
    public dfPanel panelUseSeadth_Tip;
    public dfPanel panelUseSeadth2_Tip;
    public dfPanel panelTipUsePause_Tip;
    public dfPanel panelTipUsePause2_Tip;
    public dfPanel Revive_Tip;
    public dfSprite newAbility;

    public static Tutorial11SceneCtrl instance = null;

    /// <summary>
    /// Gate for the first step in the challenge scene; Start polls it before starting the challenge
    /// tip.
    /// </summary>
    public static bool isClike_challenge = false;
    void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }

	/// <summary>
	/// Start is a coroutine so it can wait on isClike_challenge across frames without blocking.
	/// </summary>
	IEnumerator Start () {
	
        isClike_challenge = false;

        isClike_chal_Ok = false;
        isClike_PliceMan_Ok = false;
        isClike_Crystal_Ok = false;
        isClike_PassLevel_Ok = false;
        isClike_UseSeadth_Ok = false;
        isClike_UseSeadth2_Ok = false;
        isClike_TipUsePause_Ok = false;
        isClike_TipUsePause2_Ok = false;
        isClick_Revive_Ok = false;

        TT_CHallengeBG.IsVisible = false;
        TT_UseSeadthBG.IsVisible = false;
        TT_TipPauseBG.IsVisible = false;
        TT_TipBoostBG.IsVisible = false;
        TT_TipHulkBG.IsVisible = false;
        TT_TipSuperBG.IsVisible = false;
        TT_TipStoreBG.IsVisible = false;

        panelChallenge_StarTip.IsVisible = false;
        panelPolicManTip.IsVisible = false;
        panelCrystal_StarTip.IsVisible = false;
        panelPassLevel_StarTip.IsVisible = false;
        panelUseSeadth_Tip.IsVisible = false;
        panelUseSeadth2_Tip.IsVisible = false;
        panelTipUsePause_Tip.IsVisible = false;
        panelTipUsePause2_Tip.IsVisible = false;
        Revive_Tip.IsVisible = false;

        // For scene indices above 11 it waits one frame before checking which tutorial scene is
        // loaded.
        if (Application.loadedLevel > 11)
        {

            yield return null;
        }

        if (Application.loadedLevel == (int)ENUM_TUTORIAL_SCENE.TUTORIAL_SCENE_3)
        {
            TT_CHallengeBG.IsVisible = true;
            // The game stays paused from here until the challenge tip's click sets timeScale back
            // to 1.
            Time.timeScale = 0;
            while (!isClike_challenge)
            {
                yield return null;
            }
          

            // Chain for this scene: Challenge, then Crystal, then PoliceMan, then PassLevel; each
            // step starts the next only after its own click.
            StartCoroutine(ShowTT_Challenge_Tip());
		}
        else if (Application.loadedLevel == (int)ENUM_TUTORIAL_SCENE.TUTORIAL_SCENE_4)
        {
                // This scene uses the two-page item tip: UseSeadth, then UseSeadth2.
                Time.timeScale = 0;
            TT_UseSeadthBG.IsVisible = true;
            panelUseSeadth_Tip.IsVisible = true;
            StartCoroutine(ShowTT_UseSeadth_Tip());
        }
        else if (Application.loadedLevel == (int)ENUM_TUTORIAL_SCENE.TUTORIAL_SCENE_5)
        {
            Time.timeScale = 0;
            TT_TipPauseBG.IsVisible = true;
            // Scenes 5 to 10 share ShowTT_UsePause_Tip for the first page and differ here only in
            // background sprite and the two text lines. What follows the first page is decided
            // inside that coroutine by the scene index.
            StartCoroutine(ShowTT_UsePause_Tip("在规定时间里完成关卡才能获得神像！","小提示：时间暂停了就不用怕了~ "));
        }
        else if (Application.loadedLevel == (int)ENUM_TUTORIAL_SCENE.TUTORIAL_SCENE_6)
        {
            Time.timeScale = 0;
            TT_TipBoostBG.IsVisible = true;
             StartCoroutine(ShowTT_UsePause_Tip("时间流逝很快，注意左下角的挑战哦！", "小提示：加速就可以更快完成任务哦~"));
        }
        else if (Application.loadedLevel == (int)ENUM_TUTORIAL_SCENE.TUTORIAL_SCENE_7)
        {
            Time.timeScale = 0;
            TT_TipHulkBG.IsVisible = true;
            StartCoroutine(ShowTT_UsePause_Tip("被警卫发现后，千万不要让他追上！", "小提示：变强壮后就能打败警卫哦~"));
        }
        else if (Application.loadedLevel == (int)ENUM_TUTORIAL_SCENE.TUTORIAL_SCENE_8)
        {
            Time.timeScale = 0;
            TT_TipSuperBG.IsVisible = true;
            StartCoroutine(ShowTT_UsePause_Tip("打败全部警卫才能获得神像！", "小提示：变成超人后就天下无敌了哦~"));
        }

        else if (Application.loadedLevel == (int)ENUM_TUTORIAL_SCENE.TUTORIAL_SCENE_9)
        {
            Time.timeScale = 0;
            TT_TipStoreBG.IsVisible = true;
            // The text is split across two labels, so one sentence continues from the first line
            // onto the second.
            StartCoroutine(ShowTT_UsePause_Tip("进入商店可以【补充道具和礼包】【购","买角色】【兑换宝石】和【兑换金币】~"));
        }
        else if (Application.loadedLevel == (int)ENUM_TUTORIAL_SCENE.TUTORIAL_SCENE_10)
        {
            Time.timeScale = 0;
            TT_Bg.IsVisible = true;
            StartCoroutine(ShowTT_UsePause_Tip("一些小伙伴被坏人关在了笼子里，我们", "要勇敢的救出他们，把他们带到终点！"));

        }
	
	}

    /// <summary>
    /// Public coroutine for other code to start: it pauses the game, waits for the revive click,
    /// then calls Relive on the player.
    /// </summary>
    public IEnumerator RevivePlay()
    {
        Debug.Log("YYYYYYY");
        ReviveIn.Play();
        Revive_Tip.IsVisible = true;
        Time.timeScale = 0;
        TT_Bg.IsVisible = true;

        // Polling with yield return null keeps advancing each frame while timeScale is 0.
        while(!isClick_Revive_Ok)
       {
           yield return null;
       }

       Time.timeScale =1;
        Revive_Tip.IsVisible = false;
        // Relive runs only after the click, once time has been resumed.
        CritterEscape.Player.Relive();
        TT_Bg.IsVisible = false;
        // Clearing the flag makes a later RevivePlay wait for a fresh click; otherwise the next
        // revive would pass its wait at once.
        isClick_Revive_Ok = false;
    }

    IEnumerator ShowTT_Challenge_Tip()
    {
        ChallengeIn.Play();
        panelChallenge_StarTip.IsVisible = true;
        Time.timeScale = 0;

        while(!isClike_chal_Ok)
        {
            yield return null;
        }

        Time.timeScale = 1;

        panelChallenge_StarTip.IsVisible = false;
        TT_CHallengeBG.IsVisible =false ;
        // Hands off to the Crystal tip, whose two-second wait can elapse because timeScale is 1
        // again.
        StartCoroutine(ShowTT_Crystal_StarTip());
    }

   
    IEnumerator ShowTT_PliceMan()
    {
        // WaitForSeconds uses scaled time, so this delay only counts down while the game is
        // running.
        yield return new WaitForSeconds(2);
       
        TT_Bg.IsVisible = true;
        PoliceManIn.Play();
        panelPolicManTip.IsVisible = true;
        Time.timeScale = 0;


        while(!isClike_PliceMan_Ok)
        {
            yield return null;
        }

        Time.timeScale = 1;

        TT_Bg.IsVisible = false;
        panelPolicManTip.IsVisible = false;

        // Last step of the challenge chain; it ends without starting another.
        StartCoroutine(ShowTT_PassLevel_StarTip());
    }

    IEnumerator ShowTT_Crystal_StarTip()
    {
        yield return new WaitForSeconds(2);
        CrystalIn.Play();
        panelCrystal_StarTip.IsVisible = true;
        Time.timeScale = 0;
        TT_Bg.IsVisible = true;
        while(!isClike_Crystal_Ok)
        {
            yield return null;
        }

        Time.timeScale = 1;
        TT_Bg.IsVisible = false;
        panelCrystal_StarTip.IsVisible = false;

        StartCoroutine(ShowTT_PliceMan());
    }

    IEnumerator ShowTT_PassLevel_StarTip()
    {
        yield return new WaitForSeconds(2);
        TT_Bg.IsVisible = true;
        panelPassLevel_StarTip.IsVisible = true;
        PassLevelIn.Play();
        Time.timeScale = 0;

        while(!isClike_PassLevel_Ok)
        {
            yield return null;
        }

        Time.timeScale = 1;
        TT_Bg.IsVisible = false;
        panelPassLevel_StarTip.IsVisible = false;

    }

    IEnumerator ShowTT_UseSeadth_Tip()
    {
        // The first page leaves the game paused and leaves the cleanup to page two.
        Time.timeScale = 0;
        panelUseSeadth_Tip.IsVisible = true;
        panelUseSeadth2_Tip.IsVisible = false;
        UseSeadthIn.Play();
        while(!isClike_UseSeadth_Ok)
        {

            yield return null;
        }

        // Page two restores timeScale and hides both pages and the background.
        StartCoroutine(ShowTT_UseSeadth2_Tip());
    }

    IEnumerator ShowTT_UseSeadth2_Tip()
    {
        Time.timeScale = 0;
        panelUseSeadth_Tip.IsVisible = false;
        panelUseSeadth2_Tip.IsVisible = true;
        UseSeadth2In.Play();
        while(!isClike_UseSeadth2_Ok)
        {
            yield return null;
        }

        Time.timeScale = 1;
        panelUseSeadth_Tip.IsVisible = false;
        panelUseSeadth2_Tip.IsVisible = false;
        TT_UseSeadthBG.IsVisible = false;
    }

    /// <summary>
    /// First page of the shared item tip; the two strings fill Tip_11 and Tip_12.
    /// </summary>
    IEnumerator ShowTT_UsePause_Tip(string line1,string line2)
    {
        Time.timeScale = 0;
        Tip_11.Text = line1;
        Tip_12.Text = line2;
        panelTipUsePause_Tip.IsVisible = true;
        panelUseSeadth2_Tip.IsVisible = false;
        UseTimePauseIn.Play();
        while (!isClike_TipUsePause_Ok)
        {
            yield return null;
        }

        // After the click, scenes 5 to 8 give newAbility a scene-specific sprite, position and
        // size and move to page two. Scenes 9 and 10 have no second page and resume the game here.
        // In any other scene no branch matches and timeScale stays 0.
        if (Application.loadedLevel == (int)ENUM_TUTORIAL_SCENE.TUTORIAL_SCENE_5)
        {
           newAbility.SpriteName = "GamingUI(22)";
           newAbility.Position = new Vector2(46.0f,-21.0f);
            newAbility.Size = new Vector2(391.0f, 179.0f);
            StartCoroutine(ShowTT_UsePause2_Tip("使用时间暂停可以获得额外10秒闯关","时间，10秒里警卫也变成了木头人哦~"));
        }
        else if (Application.loadedLevel == (int)ENUM_TUTORIAL_SCENE.TUTORIAL_SCENE_6)
        {
            newAbility.SpriteName = "GamingUI(25)";
            newAbility.Position = new Vector2(28,-21);
            newAbility.Size = new Vector2(332.0f, 183.0f);
            StartCoroutine(ShowTT_UsePause2_Tip("使用加速道具， 可以让角色急速移动。","警卫就追不上啦~"));
        }
        else if (Application.loadedLevel == (int)ENUM_TUTORIAL_SCENE.TUTORIAL_SCENE_7)
        {
            newAbility.SpriteName = "GamingUI(24)";
            newAbility.Position = new Vector2(28,-21);
            newAbility.Size = new Vector2(348.0f, 178.0f);
            StartCoroutine(ShowTT_UsePause2_Tip("使用巧克力，  10秒内可以让角色变大","变强壮，就能打败警卫！"));
        }
        else if (Application.loadedLevel == (int)ENUM_TUTORIAL_SCENE.TUTORIAL_SCENE_8)
        {
            newAbility.SpriteName = "GamingUI(23)";
            newAbility.Position = new Vector2(82.0f, -21.0f);
            newAbility.Size = new Vector2(355.0f, 179.0f);
            // Passing string.Empty leaves Tip_21 blank, so only the second line shows.
            StartCoroutine(ShowTT_UsePause2_Tip(string.Empty, "变身超人， 可以让角色免疫一切伤害！"));
        }
        else if (Application.loadedLevel == (int)ENUM_TUTORIAL_SCENE.TUTORIAL_SCENE_9)
        {
            panelTipUsePause_Tip.IsVisible = false;
                Time.timeScale = 1;
			TT_TipStoreBG.IsVisible = false;
        }
        else if(Application.loadedLevel == (int)ENUM_TUTORIAL_SCENE.TUTORIAL_SCENE_10)
        {
            panelTipUsePause_Tip.IsVisible = false;
            Time.timeScale = 1;
            TT_Bg.IsVisible = false;
        }
   }

    /// <summary>
    /// Second page: hides page one and fills Tip_21 and Tip_22.
    /// </summary>
    IEnumerator ShowTT_UsePause2_Tip(string line1,string line2)
    {
        Time.timeScale = 0;
        Tip_21.Text = line1;
        Tip_22.Text = line2;
        panelTipUsePause_Tip.IsVisible = false;
        panelTipUsePause2_Tip.IsVisible = true;
        UseTimePause2In.Play();
        while (!isClike_TipUsePause2_Ok)
        {

            yield return null;
        }

        Time.timeScale = 1;

        panelTipUsePause2_Tip.IsVisible = false;
        // Each scene hides the background sprite that Start showed for it.
        if (Application.loadedLevel == (int)ENUM_TUTORIAL_SCENE.TUTORIAL_SCENE_5)
        {
			TT_TipPauseBG.IsVisible = false;
        }
        else if (Application.loadedLevel == (int)ENUM_TUTORIAL_SCENE.TUTORIAL_SCENE_6)
        {
			TT_TipBoostBG.IsVisible = false;
        }
        else if (Application.loadedLevel == (int)ENUM_TUTORIAL_SCENE.TUTORIAL_SCENE_7)
        {
			TT_TipHulkBG.IsVisible = false;
        }
        else if (Application.loadedLevel == (int)ENUM_TUTORIAL_SCENE.TUTORIAL_SCENE_8)
        {
			TT_TipSuperBG.IsVisible = false;
        }
    }
}
