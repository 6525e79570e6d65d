/*
 * Drives the chapter-1 level through a scripted host and checks what the player would see and what
 * gets saved after simulated keys, mouse drags and button clicks. Each fact calls Play.Fresh,
 * opens the level with Play.Level, then advances frames with Host.Step or Play.Run before
 * asserting on visible pages, Time.timeScale, static flags such as CritterEscape.GameplayActive
 * and CtrlNPC.isDIsable, PlayerPrefs and the player object. Press and Items are shared helpers,
 * and each fact ends by requiring Host.Errors to be empty.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests
{
    // Chapter-1 level as its level button sets it up (9 opens on the HUD, 10 on a title page).
    static void Press(KeyCode key)
    {
        // The key is held for exactly one frame and released on the next, so two Press calls in a
        // row count as two separate presses rather than one long hold.
        Input.SetKey(key, true);
        Host.Step();
        Input.SetKey(key, false);
        Host.Step();
    }

    static string Items()
    {
        // Each count's decimal text is joined in item order, so stocks 2,1,2,2,2 give "21222". The
        // string reads one digit per item only while every count stays between 0 and 9.
        return "" + xmGameData.gameItem1Num + xmGameData.gameItem2Num + xmGameData.gameItem3Num + xmGameData.gameItem4Num + xmGameData.gameItem5Num;
    }

    // Title page, HUD, Escape pauses and saves, help, resume, store and back, menu.
    [Fact]
    public void LevelUiTitleHudPauseStoreAndMenu()
    {
        Play.Fresh();
        Play.Level(1, 10);
        Assert.True(Play.Visible("StartTitle"));
        // The title page holds the game at a time scale of exactly zero until Btn_Start is
        // clicked.
        Assert.Equal(0f, Time.timeScale);
        Play.Click("Btn_Start");
        Assert.True(Play.Visible("HUD") && CritterEscape.GameplayActive && Time.timeScale == 1f);
        Play.Click("Btn_Item1");
        Press(KeyCode.Escape);
        // The bound accepts a near-zero time scale as well as an exact zero.
        Assert.True(Play.Visible("Pause") && !CritterEscape.GameplayActive && Time.timeScale < 1e-6f);
        // Btn_Item1 took one from the second stock (2 to 1), and Escape has already written that
        // to "Items". The saved text carries a leading field ahead of the five stocks.
        Assert.Equal("0,2,1,2,2,2", PlayerPrefs.GetString("Items"));
        Play.Click("Btn_Help");
        Assert.True(Play.Visible("Help"));
        Play.Click("Btn_HelpBack");
        Play.Click("Btn_Resume");
        Assert.True(Play.Visible("HUD") && CritterEscape.GameplayActive && Time.timeScale == 1f);
        Play.Click("Btn_Store");
        // The store stops gameplay but, unlike pause, leaves the time scale at 1.
        Assert.True(Play.Visible("Store") && !CritterEscape.GameplayActive && Time.timeScale == 1f);
        Play.Click("Btn_StoreBack");
        Assert.True(Play.Visible("HUD") && CritterEscape.GameplayActive);
        // Escape reopens the pause page, because Btn_Menu is only reached from there.
        Press(KeyCode.Escape);
        Play.Click("Btn_Menu");
        Assert.True(Play.Visible("Loading"));
        // One second lets the loading page finish before the scene name is read.
        Play.Run(1f);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    // Rule (13): a fresh install starts muted; the pause page's music button turns it on, saves it, and a restart keeps it.
    [Fact]
    public void MusicChoiceIsSavedAndSurvivesRestart()
    {
        Play.Fresh();
        Play.Level(1, 9);
        dfButton music = Play.Get<dfButton>("Btn_Music");
        // On a fresh install the music button is at half opacity and the theme plays at volume 0.
        Assert.True(CritterEscape.IsMuted && music.Opacity == 0.5f && CritterEscape.Game.ActiveTheme.volume == 0f);
        Press(KeyCode.Escape);
        Play.Click("Btn_Music");
        Assert.True(!CritterEscape.IsMuted && music.Opacity == 1f && CritterEscape.Game.ActiveTheme.volume == 1f);
        Assert.Equal(1, PlayerPrefs.GetInt("musicvolume"));
        Play.Click("Btn_Restart");
        Assert.True(Play.Visible("Loading"));
        Play.Run(1f);
        // A different button instance shows that the scene was rebuilt, so the opacity checked
        // next comes from the saved "musicvolume" and not from the old button.
        Assert.NotSame(music, Play.Get<dfButton>("Btn_Music"));
        Assert.Equal(1f, Play.Get<dfButton>("Btn_Music").Opacity);
        Assert.True(!CritterEscape.IsMuted && CritterEscape.Game.ActiveTheme.isPlaying && CritterEscape.Game.ActiveTheme.volume == 1f);
        Assert.Empty(Host.Errors);
    }

    // First play defaults to the joystick; the pause page switches to drawn paths and back.
    [Fact]
    public void ControlSchemeSwitchesBetweenJoystickAndDrawnPath()
    {
        Play.Fresh();
        Play.Level(1, 9);
        GameObject main = GameObject.Find("Main");
        Assert.Equal(CritterEscape.ControlSchemes.JoystickFixed, CritterEscape.ControlScheme);
        Assert.True(PlayerPrefs.GetInt("GameCtrl") == 2 && main.GetComponent<LineDrawer>() == null);
        Press(KeyCode.Escape);
        Play.Click("Btn_PathFinding");
        // A second click has to leave the scheme on drawn paths rather than toggling back.
        Play.Click("Btn_PathFinding");
        Assert.Equal(CritterEscape.ControlSchemes.PathDrawing, CritterEscape.ControlScheme);
        // Exactly one LineDrawer means the repeated click did not add a second one.
        Assert.Single(main.GetComponentsInChildren<LineDrawer>());
        Assert.Same(main.GetComponent<LineDrawer>(), CritterEscape.ActiveLineDrawer);
        Assert.True(PlayerPrefs.GetInt("GameCtrl") == 1 && GameObject.Find("TargetPrefab(Clone)") != null);
        Assert.Equal("1.2Start Page_Set up1", Play.Get<dfSprite>("PathLook").SpriteName);
        // Switching schemes happens on the pause page, so time stays frozen throughout.
        Assert.Equal(0f, Time.timeScale);
        Play.Click("Btn_Joystick");
        Assert.Equal(CritterEscape.ControlSchemes.JoystickFixed, CritterEscape.ControlScheme);
        // Going back to the joystick removes the component and also clears the static reference to
        // it.
        Assert.True(main.GetComponent<LineDrawer>() == null && CritterEscape.ActiveLineDrawer == null);
        Assert.True(PlayerPrefs.GetInt("GameCtrl") == 2 && GameObject.Find("TargetPrefab(Clone)") == null);
        Assert.Equal("1.2Start Page_Set up3", Play.Get<dfSprite>("JoystickLook").SpriteName);
        Assert.Empty(Host.Errors);
    }

    // Rule (14): the drawn-path choice is saved, so the restarted level comes up with it.
    [Fact]
    public void SavedPathSchemeComesBackOnRestart()
    {
        Play.Fresh();
        Play.Level(1, 9);
        Press(KeyCode.Escape);
        Play.Click("Btn_PathFinding");
        // Restart is clicked straight from pause without resuming, so the saved "GameCtrl" alone
        // has to bring the path scheme back.
        Play.Click("Btn_Restart");
        Play.Run(1f);
        Assert.Equal(CritterEscape.ControlSchemes.PathDrawing, CritterEscape.ControlScheme);
        Assert.NotNull(GameObject.Find("Main").GetComponent<LineDrawer>());
        Assert.Same(GameObject.Find("Main").GetComponent<LineDrawer>(), CritterEscape.ActiveLineDrawer);
        Assert.Equal("1.2Start Page_Set up1", Play.Get<dfSprite>("PathLook").SpriteName);
        // The start page's joystick, then the pause page's drawn path again.
        xmGameUI.instance.ToPage(xmGameUI.GameUIType.StartSelectCtrl);
        // The start-select page's joystick button must override a scheme restored from the saved
        // value.
        Play.Click("Btn_JoystickStart");
        Assert.Equal(CritterEscape.ControlSchemes.JoystickFixed, CritterEscape.ControlScheme);
        Press(KeyCode.Escape);
        Play.Click("Btn_PathFinding");
        Assert.Equal(CritterEscape.ControlSchemes.PathDrawing, CritterEscape.ControlScheme);
        Assert.Empty(Host.Errors);
    }

    // Keys move the critter with the run clip and footsteps; letting go stops it on the idle clip.
    [Fact]
    public void KeysMoveThePlayerWithRunClipAndFootsteps()
    {
        Play.Fresh();
        CEPlayer p = Play.Level(1, 9);
        Assert.True(Play.Visible("HUD") && !Play.Visible("StartTitle"));
        // Console output is captured only while the key is held, because the footstep sound
        // reports itself there as "Audio: play Footstep".
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        Input.SetKey(KeyCode.S, true);
        Play.Run(0.5f);
        // The real console is restored before any assert, so a failure message prints normally.
        Console.SetOut(console);
        Assert.Equal("run", p.currentPlayer.animation.playing);
        Assert.Contains("Audio: play Footstep", log.ToString());
        Input.SetKey(KeyCode.S, false);
        // A single frame after release is enough; after that the position must not change.
        Host.Step();
        Vector3 stop = p.transform.position;
        Play.Run(0.5f);
        // Holding S for 0.5 s moves the player more than 7 units toward negative z, with no drift
        // in x.
        Assert.True(stop.z < -7f && Math.Abs(stop.x) < 0.01f, "moved to " + stop);
        Assert.Equal(stop, p.transform.position);
        Assert.Equal("idle", p.currentPlayer.animation.playing);
        Assert.Empty(Host.Errors);
    }

    // Rule (15): a mouse drag steers toward the pointer; a drag inside the dead zone holds the critter still.
    [Fact]
    public void DragMovesTowardPointerButNotInsideDeadZone()
    {
        Play.Fresh();
        CEPlayer p = Play.Level(1, 9);
        // The drag is anchored at the screen point where the button goes down.
        Input.mousePosition = new Vector3(640, 360, 0);
        Input.SetMouseButton(0, true);
        Host.Step();
        // A pointer offset of (10, 5) pixels lies inside the dead zone, so the player stays at the
        // origin.
        Input.mousePosition = new Vector3(650, 365, 0);
        Play.Run(0.5f);
        Assert.Equal(Vector3.zero, p.transform.position);
        // A pointer offset of 160 pixels upward steers toward positive z with no change in x.
        Input.mousePosition = new Vector3(640, 520, 0);
        Play.Run(0.5f);
        Assert.True(p.transform.position.z > 5f && Math.Abs(p.transform.position.x) < 0.01f, "moved to " + p.transform.position);
        Assert.Equal("run", p.currentPlayer.animation.playing);
        Input.SetMouseButton(0, false);
        Host.Step();
        Vector3 stop = p.transform.position;
        Play.Run(0.3f);
        // Releasing the button stops the player within one frame.
        Assert.Equal(stop, p.transform.position);
        Assert.Empty(Host.Errors);
    }

    // Rule (15): a drawn path is only walked after the stroke ends, up to its last point.
    [Fact]
    public void DrawnPathIsWalkedAfterTheStrokeEnds()
    {
        Play.Fresh();
        CEPlayer p = Play.Level(1, 9);
        Press(KeyCode.Escape);
        Play.Click("Btn_PathFinding");
        Play.Click("Btn_Resume");
        LineDrawer line = CritterEscape.ActiveLineDrawer;
        Input.mousePosition = new Vector3(640, 360, 0);
        Input.SetMouseButton(0, true);
        // Eleven frames move the pointer 20 pixels each, from 640 to 840, while the button stays
        // held.
        for (int i = 0; i <= 10; i++)
        {
            Input.mousePosition = new Vector3(640 + 20 * i, 360, 0);
            Host.Step();
        }
        // While the stroke is still being drawn, points are collected but the player does not
        // move.
        Assert.True(line.isDrawing && line.Path.Count > 5);
        Assert.Equal(Vector3.zero, p.transform.position);
        Vector3 end = line.CamTarget.transform.position;
        // The 200-pixel stroke ends with its target near world x = 10, checked to one decimal
        // place.
        Assert.Equal(10f, end.x, 1);
        Input.SetMouseButton(0, false);
        Play.Run(1.5f);
        Assert.True(Vector3.Distance(end, p.transform.position) < 1f, "stopped at " + p.transform.position);
        // Once the path has been walked, it is emptied.
        Assert.Empty(line.Path);
        Assert.Empty(Host.Errors);
    }

    // Items 1-5 spend their stock, count their use and show their bars.
    [Fact]
    public void ItemButtonsSpendStockCountUseAndShowBars()
    {
        Play.Fresh();
        CEPlayer p = Play.Level(1, 9);
        xmGameUI ui = xmGameUI.instance;
        Assert.False(Play.Visible("StealthFill") || Play.Visible("HulkFill") || Play.Visible("BoostFill") || Play.Visible("PauseTimeFill"));
        Play.Click("Btn_Item1");
        Assert.True(p.StealthMode && Play.Visible("StealthFill") && ui.usedItem1Num == 1 && ui.usedItem2Num == 0);
        Assert.True(Items() == "21222" && Play.Text("Lab_Item1") == "1" && Play.Text("Lab_Item2") == "2");
        Play.Click("Btn_Item2");
        Assert.True(p.HulkMode && Play.Visible("HulkFill") && ui.usedItem2Num == 1 && Items() == "21122");
        // Hulk mode scales the character model to 8 on every axis.
        Assert.Equal(new Vector3(8, 8, 8), p.currentPlayer.transform.localScale);
        Play.Click("Btn_Item4");
        Assert.True(p.BonusSpeed > 0 && Play.Visible("BoostFill") && ui.usedItem4Num == 1 && Items() == "11122");
        Play.Click("Btn_Item5");
        Assert.True(CtrlNPC.isDIsable && Play.Visible("PauseTimeFill") && ui.usedItem5Num == 1 && Items() == "11121");
        Play.Run(1f);
        // The freeze bar drains over time and falls below 0.95 after 1 s.
        Assert.True(Play.Get<dfSprite>("PauseTimeFill").FillAmount < 0.95f);
        Play.Click("Btn_Item3");
        Assert.True(p.MightyMuckActive && ui.usedItem3Num == 1 && Items() == "11111");
        Assert.Equal("1", Play.Text("Lab_Item4"));
        // After 14 more seconds the timed stealth, boost and freeze effects and their bars have
        // ended.
        Play.Run(14f);
        Assert.False(p.StealthMode || Play.Visible("StealthFill") || Play.Visible("BoostFill") || Play.Visible("PauseTimeFill"));
        Assert.Empty(Host.Errors);
    }

    // Rule (16): out of stock, the prompt nearly freezes time; "返回" resumes, "确定" opens the store.
    [Fact]
    public void OutOfStockPromptFreezesAndLeadsBackOrToStore()
    {
        Play.Fresh();
        Play.Level(1, 9);
        // Emptying the stock that Btn_Item1 draws on makes its next click hit the out-of-stock
        // prompt.
        xmGameData.gameItem2Num = 0;
        Play.Click("Btn_Item1");
        Assert.True(Play.Visible("MessageItem") && Time.timeScale < 1e-6f && !CritterEscape.GameplayActive);
        Assert.Equal("道具不足\n是否进入商店购买", Play.Text("Lab_MessageItemText"));
        // A refused use is not counted.
        Assert.Equal(0, xmGameUI.instance.usedItem1Num);
        Play.Click("Btn_MessageLeft");
        Assert.True(!Play.Visible("MessageItem") && Time.timeScale == 1f && CritterEscape.GameplayActive);
        Play.Click("Btn_Item1");
        // The right-hand button opens the store with the time scale back at 1.
        Play.Click("Btn_MessageRight");
        Assert.True(!Play.Visible("MessageItem") && Play.Visible("Store") && Time.timeScale == 1f);
        Play.Click("Btn_StoreBack");
        Assert.True(Play.Visible("HUD") && CritterEscape.GameplayActive);
        Assert.Empty(Host.Errors);
    }

    // Rule (16): time freeze stops the NPCs; a second use restarts the countdown; they come back at its end.
    [Fact]
    public void TimeFreezeStopsNpcsAndRestartsOnSecondUse()
    {
        Play.Fresh();
        Play.Level(1, 9);
        NPC_WelkGuard guard = Play.Get<NPC_WelkGuard>("WELKGUARD");
        NPC_WelkScientist scientist = Play.Get<NPC_WelkScientist>("SCIENTIST");
        Play.Click("Btn_Item5");
        Assert.True(CtrlNPC.isDIsable && !guard.enabled && !scientist.enabled && PorpIconTip.isPauseTime);
        // Freezing also turns off each guard's CharacterController and Animation, not only its
        // behaviour script.
        Assert.False(guard.GetComponent<CharacterController>().enabled || guard.GetComponent<Animation>().enabled);
        Play.Run(6f);
        Play.Click("Btn_Item5");
        Play.Run(6f);
        // This check comes 12 s after the first use and 6 s after the second, and the NPCs are
        // still frozen, so the second use restarted the countdown.
        Assert.True(CtrlNPC.isDIsable && !guard.enabled && Play.Visible("PauseTimeFill"));
        Play.Run(5f);
        // By 11 s after the second use the freeze has ended and every disabled part has been
        // turned back on.
        Assert.True(!CtrlNPC.isDIsable && guard.enabled && scientist.enabled && !PorpIconTip.isPauseTime);
        Assert.True(guard.GetComponent<CharacterController>().enabled && guard.GetComponent<Animation>().enabled);
        Assert.False(Play.Visible("PauseTimeFill"));
        Assert.Empty(Host.Errors);
    }

    // Rule (16): super mode ends a running freeze and hulk, then blocks every item, even out of stock.
    [Fact]
    public void SuperModeEndsFreezeAndBlocksEveryItem()
    {
        Play.Fresh();
        CEPlayer p = Play.Level(1, 9);
        Play.Click("Btn_Item2");
        Play.Click("Btn_Item5");
        Play.Click("Btn_Item3");
        // Super mode switches the NPCs back on straight away.
        Assert.True(p.MightyMuckActive && !CtrlNPC.isDIsable && Play.Get<NPC_WelkGuard>("WELKGUARD").enabled);
        Assert.False(Play.Visible("PauseTimeFill") || Play.Visible("HulkFill"));
        xmGameData.gameItem2Num = 0;
        foreach (string item in new[] { "Btn_Item1", "Btn_Item2", "Btn_Item3", "Btn_Item4", "Btn_Item5" })
            Play.Click(item);
        // Stocks went from 22222 to 22111 through the three uses above, and then the second stock
        // was set to 0. The unchanged "20111" shows that none of the five clicks spent anything.
        Assert.Equal("20111", Items());
        // Even Btn_Item1, whose stock is now empty, raises no prompt while super mode is active.
        Assert.False(Play.Visible("MessageItem") || p.StealthMode);
        Assert.True(Time.timeScale == 1f && CritterEscape.GameplayActive);
        // The sum of 1 is the earlier Btn_Item3 use alone.
        Assert.Equal(1, xmGameUI.instance.usedItem3Num + xmGameUI.instance.usedItem1Num + xmGameUI.instance.usedItem4Num);
        Assert.Empty(Host.Errors);
    }
}
