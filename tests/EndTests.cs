/*
 * Drives the game through the Play and Host helpers and checks what a level leaves behind: HUD
 * labels, results screen, tutorial tips, cameras, image effects, small motion scripts, targeting
 * queries and the end-screen goal rules. Play.Level, Hold, Run and Click advance simulated frames
 * and input, and Host.Step advances one frame. Assertions then read visible controls, PlayerPrefs
 * and the static xmGameData and CritterEscape fields. Each test calls Play.Fresh first, and one
 * test calls it again before a second level. The private helpers add components by runtime Type,
 * build dfGUI-backed objects, script a touch drag and total the player's currencies.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EndTests
{
    // Enters a level as its level-select button does: the selection first, then the scene.
    // Level 1-9 (stealth challenge): run east over the crystal onto the exit pad, wait for the results.
    static void FinishLevel9()
    {
        Play.Level(1, 9);
        Play.Hold(KeyCode.D, 1.2f);
        Play.Run(3f);
    }

    /// <summary>
    /// Reflection lets a component type held only as a Type go through the generic
    /// AddComponent&lt;T&gt;(). GetMethod with Type.EmptyTypes picks the parameterless overload,
    /// MakeGenericMethod closes it over the given type, and Invoke runs it on g. Build uses it for
    /// field types, and the image-effect test uses it for its type list.
    /// </summary>
    static Component Add(GameObject g, Type type)
    {
        return (Component)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(type).Invoke(g, null);
    }

    // An object as a scene holds it: every dfGUI field gets a child control of its type, then it wakes.
    static T Build<T>(string name) where T : Component
    {
        GameObject g = new GameObject(name);
        // The object stays inactive while its fields are filled, so activating it at the end is
        // when the component first runs, with every dfControl field already set; added to an
        // active object, it would start with those fields null.
        g.SetActive(false);
        T c = g.AddComponent<T>();
        // GetFields returns public fields only. A field the component already set, or one whose
        // type isn't a dfControl, is left alone.
        foreach (FieldInfo f in typeof(T).GetFields())
            if (typeof(dfControl).IsAssignableFrom(f.FieldType) && f.GetValue(c) == null)
            {
                // Each control gets its own child object named after owner and field, e.g.
                // Build<CtrlLoadDadTip>("LoadDadTip") gives a child "LoadDadTip.close_Button".
                GameObject child = new GameObject(name + "." + f.Name);
                child.transform.parent = g.transform;
                // The child receives the field's exact declared type (dfButton, dfLabel and so
                // on), so the assignment matches the field.
                f.SetValue(c, Add(child, f.FieldType));
            }
        g.SetActive(true);
        return c;
    }

    static void Drag(Vector2 delta, float seconds)
    {
        // Every touch sits at the screen centre 640,360. The Began touch gets one frame of its own
        // before any movement is reported.
        Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(640, 360) });
        Host.Step();
        // For the whole duration each frame reports the same deltaPosition while the position
        // stays put, so a script that reads delta sees a steady drag.
        Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(640, 360), deltaPosition = delta });
        Play.Run(seconds);
        Input.SetTouches(new Touch { phase = TouchPhase.Ended });
        Host.Step();
        // An empty touch list is set after the Ended frame, so later frames see no finger down.
        Input.SetTouches();
    }

    /// <summary>
    /// Sums coins, crystals and the five item counts into one number, e.g. coins "10", crystals "3"
    /// and one of each item give 18, so a gift that raises any single part raises the total. The
    /// currencies are strings, and int.Parse throws on any value that isn't a whole number.
    /// </summary>
    static int Wealth()
    {
        return int.Parse(xmGameData.currentCoins) + int.Parse(xmGameData.currentCrystal) + xmGameData.gameItem1Num
            + xmGameData.gameItem2Num + xmGameData.gameItem3Num + xmGameData.gameItem4Num + xmGameData.gameItem5Num;
    }

    // The challenge label and pause texts; the time challenge counts down once the player moves.
    [Fact]
    public void TimeChallengeCountsDownOnceThePlayerMoves()
    {
        Play.Fresh();
        Play.Level(1, 18);
        Assert.Equal("限时:90", Play.Text("Lab_Challenge"));
        Assert.Equal("在90秒内完成关卡", Play.Text("Lab_PauseInfo"));
        Assert.Equal("关卡:1-18", Play.Text("Lab_PauseLevel"));
        // Two idle seconds leave the label at 90, so the countdown has not started before any
        // input.
        Play.Run(2f);
        Assert.Equal("限时:90", Play.Text("Lab_Challenge"));
        // The mouse is pressed at the centre, then moved 60 px right while still held, which
        // counts as the player moving.
        Input.mousePosition = new Vector3(640, 360, 0);
        Input.SetMouseButton(0, true);
        Host.Step();
        Input.mousePosition = new Vector3(700, 360, 0);
        Play.Run(0.2f);
        Input.SetMouseButton(0, false);
        Play.Run(2.1f);
        // 0.2 s of drag plus 2.1 s of running makes 2.3 s after the move, and the label shows 88,
        // two whole seconds off 90.
        Assert.Equal("限时:88", Play.Text("Lab_Challenge"));
        Assert.Empty(Host.Errors);
    }

    // Crystal mode (chapter 5): the fifth crystal ends the side level once, with its 25-crystal reward.
    [Fact]
    public void CrystalModeEndsTheSideLevelOnce()
    {
        Play.Fresh();
        Play.Level(5, 1);
        Assert.Equal("收集宝石:0/5", Play.Text("Lab_Challenge"));
        Assert.False(Play.Visible("Lab_Idols"));
        // Four copies of the scene's crystal are placed along the x axis at 3, 5, 11 and 13,
        // together with the original making the five the challenge asks for on the run east.
        GameObject crystal = GameObject.Find("Pickup_Taco");
        foreach (float x in new[] { 3f, 5f, 11f, 13f })
            ((GameObject)UnityEngine.Object.Instantiate(crystal)).transform.position = new Vector3(x, 0, 0);
        Play.Hold(KeyCode.D, 0.85f);
        Play.Run(1.5f);
        Play.Hold(KeyCode.Escape, 0.1f);
        Assert.True(Play.Visible("End2"));
        // The five picked-up crystals plus the 25-crystal reward give 30 from an empty start.
        Assert.Equal("30", xmGameData.currentCrystal);
        Play.Run(3f);
        // Three more seconds leave the total at 30, so the reward is not granted a second time.
        Assert.Equal("30", xmGameData.currentCrystal);
        Assert.Equal("30", PlayerPrefs.GetString("Crystals"));
        Assert.Equal("5", PlayerPrefs.GetString("Chapter5Levels").Split(',')[1]);
        Assert.Empty(Host.Errors);
    }

    // The HUD counters follow coins, crystals and the chapter's idols.
    [Fact]
    public void HudCountersFollowCoinsCrystalsAndIdols()
    {
        Play.Fresh();
        Play.Level(1, 9);
        Assert.Equal("0", Play.Text("Lab_Crystals"));
        Assert.Equal("0", Play.Text("Lab_Coins"));
        Play.Hold(KeyCode.D, 0.5f);
        // Coins and the idol entry are written straight into xmGameData rather than earned, so the
        // labels can only match by reading these fields.
        xmGameData.currentCoins = "25";
        xmGameData.level1StarNum[3] = 3;
        // 1.1 s passes before the labels are read rather than one frame, so a HUD that refreshes
        // less often than every frame still catches up.
        Play.Run(1.1f);
        Assert.Equal("1", Play.Text("Lab_Crystals"));
        Assert.Equal("25", Play.Text("Lab_Coins"));
        // The 3 written into level1StarNum[3] appears as the idol count in front of the slash.
        Assert.Equal("3/108", Play.Text("Lab_Idols"));
    }

    // The exit pad ends the level: rank, goals, idols, next level opened, treasure box, save.
    [Fact]
    public void FinishPadEndsTheLevelWithGoalsStarsAndSave()
    {
        Play.Fresh();
        FinishLevel9();
        Assert.True(Play.Visible("End"));
        Assert.Equal("完美通关", Play.Text("Lab_EndTitle"));
        foreach (string mark in new[] { "GoalMark1", "GoalMark2", "GoalMark3" })
            Assert.Equal("Hook", Play.Get<dfSprite>(mark).SpriteName);
        // The rank must be digits, an optional decimal part and a percent sign, e.g. "87.5%" or
        // "100%".
        Assert.Matches(@"^\d+(\.\d+)?%$", Play.Text("Lab_Rank"));
        Assert.True(Play.Get<Animator>("Treasure_Box").GetBool("open") && Play.Get<Animator>("Idol3").GetBool("playbool"));
        Assert.True(Play.Get<dfButton>("Btn_GetGift").IsEnabled);
        // The entry at index 10, one past the finished level 9, is what marks the next level as
        // opened.
        Assert.Equal(5, xmGameData.chapter1LevelDatas[10]);
        // Chapter1Stars is saved as a comma-separated list, and its tenth field holds level 9's
        // three stars.
        Assert.Equal("3", PlayerPrefs.GetString("Chapter1Stars").Split(',')[9]);
        // The treasure list holds the chapter and level as "1 9;" once this clear makes its box
        // available.
        Assert.Contains("1 9;", PlayerPrefs.GetString("Treasures"));
        Assert.Empty(Host.Errors);
    }

    // A post-level critter scene puts on the worn hat and plays its score, idle and spin clips.
    [Fact]
    public void PostLevelSceneWearsTheHatAndPlaysItsClips()
    {
        Play.Fresh();
        CritterEscape.ActiveHat = "Winged";
        GameObject critter = new GameObject("Critter");
        critter.AddComponent<Animation>();
        GameObject helmet = new GameObject("Helmet");
        helmet.transform.parent = critter.transform;
        PostLevel_ExcellentScript scene = new GameObject("PostLevel").AddComponent<PostLevel_ExcellentScript>();
        scene.Critter = critter;
        scene.Helmet = helmet;
        scene.PlayIntro();
        Host.Step();
        // Unity's overloaded == makes the destroyed original helmet compare equal to null, while
        // scene.Helmet now refers to a fresh object of the same name under the critter.
        Assert.True(helmet == null && scene.Helmet.name == "Helmet" && scene.Helmet.transform.parent == critter.transform);
        // Any of the three score clips can be chosen, so the pattern accepts a suffix of 1, 2 or
        // 3.
        Assert.Matches("^Score_Awesome_[123]$", critter.animation.playing);
        Play.Run(2.1f);
        Assert.Equal("idle_awesome_1", critter.animation.playing);
        scene.SpinLeft();
        Assert.Equal("spin_left", critter.animation.playing);
        Play.Run(1.1f);
        Assert.Equal("annoyed", critter.animation.playing);
    }

    // The treasure box of a full clear gives a gift once; its items are added and saved.
    [Fact]
    public void GiftBoxGivesItsGiftOnce()
    {
        Play.Fresh();
        FinishLevel9();
        // The total is taken before opening, so any item the random gift adds shows up as an
        // increase.
        int before = Wealth();
        Play.Click("Btn_GetGift");
        Assert.True(Play.Visible("OpenGiftBox"));
        Assert.StartsWith("[color#", Play.Text("Lab_Gift1"));
        Play.Click("Btn_GiftOK");
        Assert.True(!Play.Visible("OpenGiftBox") && !Play.Visible("GiftTip"));
        Assert.True(Wealth() > before);
        Assert.Equal(xmGameData.currentCoins, PlayerPrefs.GetString("Coins"));
        // The disabled button and the removed "1 9;" entry both keep the same box from paying out
        // twice.
        Assert.False(Play.Get<dfButton>("Btn_GetGift").IsEnabled);
        Assert.DoesNotContain("1 9;", xmGameData.treasureCanGotLevel);
    }

    // The out-of-stock prompt (xmMessageItemClick) and a lucky-box button (xmMessageBoxClick).
    [Fact]
    public void MessageDialogsRunTheirButtonsHandlers()
    {
        Play.Fresh();
        Play.Level(1, 9);
        // With the item stock at zero, Btn_Item1 raises the out-of-stock prompt instead of using
        // an item.
        xmGameData.gameItem2Num = 0;
        Play.Click("Btn_Item1");
        Assert.True(Play.Visible("MessageItem"));
        Assert.Equal("道具不足\n是否进入商店购买", Play.Text("Lab_MessageItemText"));
        // The prompt pauses the game, and the left button restores timeScale to exactly 1.
        Assert.True(Time.timeScale < 0.001f);
        Play.Click("Btn_MessageLeft");
        Assert.True(!Play.Visible("MessageItem") && Time.timeScale == 1f);
        Play.Click("Btn_Item1");
        Play.Click("Btn_MessageRight");
        Assert.True(!Play.Visible("MessageItem") && Play.Visible("Store"));
        int calls = 0;
        // Build gives the button its dfGUI controls first; the message handler is added
        // afterwards, so it starts on an already awake button.
        xmMessageBoxClick box = Build<dfButton>("Btn_LuckyBox").gameObject.AddComponent<xmMessageBoxClick>();
        box.clickFunction += () => calls++;
        Play.Click("Btn_LuckyBox");
        // One click invokes the delegate exactly once, not once per handler or per frame.
        Assert.Equal(1, calls);
    }

    // A training scene's tips freeze time until their OK; no item is usable there.
    [Fact]
    public void TutorialTipsFreezeTimeUntilTheirOk()
    {
        Play.Fresh();
        Play.Level(1, 1);
        Play.Click("Btn_Start");
        // In this training level, item 1's lack button shows and its count label stays hidden, so
        // the item can't be used.
        Assert.True(Play.Visible("Btn_LackItem1") && !Play.Visible("Lab_Item1"));
        Play.Click("TT_CHallengeBG");
        Assert.True(Play.Visible("ChallengeTip"));
        Play.Run(3f);
        // Three seconds of running leave the tip open with timeScale at 0, so the tip holds time
        // until its OK.
        Assert.True(Play.Visible("ChallengeTip") && Time.timeScale == 0f);
        Play.Click("Btn_ChallengeOK");
        Assert.True(!Play.Visible("ChallengeTip") && Time.timeScale == 1f);
        // Once time resumes, the next tip, about crystals, appears 2.1 s later and freezes time
        // again.
        Play.Run(2.1f);
        Assert.True(Play.Visible("CrystalTip") && Time.timeScale == 0f);
    }

    // Tutorial scene 5 opens items 1-2 only and shows its two-page tip about the new item.
    [Fact]
    public void TutorialSceneOpensItsItemsAndExplainsTheNewOne()
    {
        Play.Fresh();
        Play.Level(1, 3);
        // Level 1-3 loads build index 5, the fifth tutorial scene.
        Assert.Equal(5, Application.loadedLevel);
        Play.Click("Btn_Start");
        Assert.True(Play.Visible("Lab_Item2") && !Play.Visible("Btn_LackItem2"));
        Assert.True(!Play.Visible("Lab_Item3") && Play.Visible("Btn_LackItem3"));
        Assert.Equal("在规定时间里完成关卡才能获得神像！", Play.Text("Lab_Tip11"));
        Play.Click("Btn_ItemTipOK");
        // The first OK leads straight to the second tip page, and time stays frozen between the
        // two pages.
        Assert.True(Play.Visible("ItemTip2") && Time.timeScale == 0f);
        Assert.Equal("GamingUI(22)", Play.Get<dfSprite>("NewAbility").SpriteName);
        Play.Click("Btn_ItemTip2OK");
        Assert.True(!Play.Visible("ItemTip2") && !Play.Visible("TT_TipPauseBG") && Time.timeScale == 1f);
    }

    // In-level tips raised where the player stands (level 23 page, level 10 rocket tip).
    [Fact]
    public void InLevelTipsShowWhereThePlayerStands()
    {
        Play.Fresh();
        Play.Level(1, 23);
        // The zoom-tip controller is added by hand and the player is placed on the trigger spot;
        // 0.6 s is left for it to react.
        CritterEscape.Player.gameObject.AddComponent<DRAMERIO_ZoomTipCtr>();
        CritterEscape.Player.transform.position = new Vector3(-86, 0, -78);
        Play.Run(0.6f);
        Assert.True(Play.Visible("TipLevel23") && Time.timeScale == 0f);
        // A second Play.Fresh comes before level 10, so the level 23 tip state does not carry
        // over.
        Play.Fresh();
        Play.Level(1, 10);
        Play.Click("Btn_Start");
        // The tip text object, with its controls, is built before the zoom controller arrives, so
        // the tip has its text to show when raised.
        Build<TipText_DRAMERIO>("TipText");
        CritterEscape.Player.gameObject.AddComponent<DRAMERIO_ZoomTipCtr>();
        CritterEscape.Player.transform.position = new Vector3(-98, 0, -68);
        Play.Run(0.6f);
        Assert.True(Play.Visible("MJ_Tip") && Time.timeScale == 0f);
        Play.Click("MJ_Tip");
        Assert.True(Play.Visible("HUD") && Time.timeScale == 1f);
    }

    // Power-up icons take the free slots left to right; the download prompt's two texts.
    [Fact]
    public void PowerUpIconsTakeFreeSlotsAndDownloadPromptShowsItsTexts()
    {
        Play.Fresh();
        Play.Level(1, 9);
        PorpIconTip icons = Build<PorpIconTip>("PorpIconTip");
        Host.Step();
        Play.Click("Btn_Item4");
        Play.Click("Btn_Item1");
        Host.Step();
        // The two icons sit at x 0.44 and 0.84, 0.40 apart, compared to three decimals.
        Assert.Equal(0.44f, icons.BoostMode.transform.localPosition.x, 3);
        Assert.Equal(0.84f, icons.SeathMode.transform.localPosition.x, 3);
        Play.Run(12f);
        // After 12 s both slot indices are back at -1, so the slots are released once the
        // power-ups run out.
        Assert.True(icons.index_Boost == -1 && icons.index_Seath == -1);
        CtrlLoadDadTip tip = Build<CtrlLoadDadTip>("LoadDadTip");
        tip.TipStartLoad();
        Assert.True(tip.close_Button.IsVisible && tip.gameSize_Lab.IsVisible);
        tip.LoadingTip();
        Assert.False(tip.close_Button.IsVisible || tip.gameSize_Lab.IsVisible);
        Assert.Equal("确定", tip.Btn_Nowload_Btn.Text);
    }

    // The main camera follows the player; the free map camera pans within the map's limits.
    [Fact]
    public void CameraFollowsAndFreeMapCameraStaysInsideTheMap()
    {
        Play.Fresh();
        Play.Level(1, 9);
        Play.Hold(KeyCode.D, 0.3f);
        Transform cam = GameObject.Find("Main Camera").transform;
        // Vector3 == is a tolerance comparison (squared difference under about 1e-10), so the
        // camera must sit at player plus (0, 45, -10) up to float rounding.
        Assert.True(cam.position == CritterEscape.Player.transform.position + new Vector3(0, 45, -10));
        CtrlCam free = cam.GetComponent<CtrlCam>();
        free.MinorCameraCtr();
        Assert.True(free.enabled && !cam.GetComponent<CameraController>().enabled && !CritterEscape.Player.enabled);
        // A three-second drag is long enough to reach the map edge, and the x range checks that
        // panning stopped there.
        Drag(new Vector2(20, 0), 3f);
        Assert.InRange(cam.position.x, -36f, -29f);
        Assert.Equal(new Vector3(-5, 80, 0), GameObject.Find("ZoomCamera").transform.position);
        // With the flag set, the same MinorCameraCtr call hands control back to the follow camera
        // and the player.
        CtrlCam.sceletCamCtrlScrit = true;
        free.MinorCameraCtr();
        Assert.True(cam.GetComponent<CameraController>().enabled && !free.enabled && CritterEscape.Player.enabled);
    }

    // The overlook camera moves the main camera with a one-finger drag.
    [Fact]
    public void OverlookCameraFollowsTheDrag()
    {
        Play.Fresh();
        Play.Load("Menu");
        new GameObject("OverLook").AddComponent<OverLookCamCtr>();
        Drag(new Vector2(30, 15), 1f);
        Vector3 p = Camera.main.transform.position;
        // A precision of 0 compares the values rounded to whole numbers, so e.g. 29.6 passes for
        // 30.
        Assert.Equal(30f, p.x, 0);
        Assert.Equal(16f, p.y, 0);
    }

    // Space toggles each image effect's replacement shader on its camera.
    [Fact]
    public void SpaceTogglesEveryImageEffect()
    {
        Play.Fresh();
        Type[] effects = { typeof(Amnesia), typeof(Bloom), typeof(EdgeDetect), typeof(Emboss), typeof(HolywoodNight),
            typeof(Noise), typeof(RadialBlur), typeof(Ripple), typeof(SobelEdge01), typeof(SobelEdge02),
            typeof(SobelEdge03), typeof(ThermalVision), typeof(Wiggle) };
        List<Camera> cams = new List<Camera>();
        foreach (Type effect in effects)
            cams.Add((Camera)Add(Add(new GameObject(effect.Name), typeof(Camera)).gameObject, effect).camera);
        Play.Hold(KeyCode.Space, 0.1f);
        // The shader name is the fixed prefix plus the type name, e.g.
        // "Aubergine/Replacement/Bloom".
        for (int i = 0; i < effects.Length; i++)
            Assert.Equal("Aubergine/Replacement/" + effects[i].Name, cams[i].replacementShader.name);
        Play.Hold(KeyCode.Space, 0.1f);
        Assert.All(cams, c => Assert.Null(c.replacementShader));
    }

    // Winged-hat particles, scale pulse, shader scroller and animator move.
    [Fact]
    public void SmallMotionScriptsMoveTheirObjects()
    {
        Play.Fresh();
        GameObject owner = new GameObject("Owner");
        WingedHatParticleScript hat = new GameObject("WingedHat").AddComponent<WingedHatParticleScript>();
        hat.emitter = hat.gameObject.AddComponent<ParticleEmitter>();
        hat.Owner = owner.transform;
        GameObject pulse = new GameObject("Pulse");
        pulse.AddComponent<ContrlScale>();
        MeshRenderer screen = new GameObject("Screen").AddComponent<MeshRenderer>();
        screen.material.SetFloat("_TimeMod", 0f);
        screen.gameObject.AddComponent<ShaderScroller>();
        Animator walker = new GameObject("Walker").AddComponent<Animator>();
        walker.gameObject.AddComponent<AnimatorMove>();
        Play.Run(0.3f);
        Assert.False(hat.emitter.emit);
        // The owner moves one unit per frame for nine frames, since the loop steps a frame after
        // each move; this movement starts the hat's emission.
        for (int i = 1; i <= 9; i++, Host.Step()) owner.transform.position = new Vector3(i, 0, 0);
        Assert.True(hat.emitter.emit);
        // low starts above and high below any expected scale, so the first sample replaces both.
        float low = 2, high = 0;
        for (int i = 0; i < 120; i++)
        {
            Host.Step();
            low = Math.Min(low, pulse.transform.localScale.x);
            high = Math.Max(high, pulse.transform.localScale.x);
        }
        // The scale must dip under 0.97 and rise above 1.23 within 120 frames, so a pulse of too
        // small an amplitude fails.
        Assert.True(low < 0.97f && high > 1.23f);
        // The owner stood still through those frames, so emission has stopped again.
        Assert.False(hat.emitter.emit);
        Assert.InRange(screen.material.GetFloat("_TimeMod"), 0.4f, 0.5f);
        Play.Hold(KeyCode.A, 0.1f);
        Assert.Equal("run", walker.state);
    }

    // The store's character scroller, the title loop and text facing the camera.
    [Fact]
    public void ScrollerTitleLoopAndFacingText()
    {
        Play.Fresh();
        Play.Load("Menu");
        Play.Click("Btn_Store");
        Play.Click("Tab_Characters");
        dfCoverflowStore flow = Play.Get<dfCoverflowStore>("StoreCharacters");
        flow.selectedIndex = 0;
        Host.Step();
        // An index of 0 is moved to 1 and an index of 7 to 6 after a frame, so the scroller keeps
        // its selection within 1 to 6.
        Assert.Equal(1, flow.selectedIndex);
        flow.selectedIndex = 7;
        Host.Step();
        Assert.Equal(6, flow.selectedIndex);
        MainIntroTransition title = new GameObject("Title").AddComponent<MainIntroTransition>();
        title.Critter1 = new GameObject("Critter1");
        title.Critter2 = new GameObject("Critter2");
        title.Guard = new GameObject("Guard");
        foreach (GameObject g in new[] { title.Critter1, title.Critter2, title.Guard }) g.AddComponent<Animation>();
        Play.Run(0.1f);
        Assert.True(title.Critter1.animation.playing != null || title.Critter2.animation.playing != null);
        Assert.Null(title.Guard.animation.playing);
        Play.Run(3.5f);
        Assert.Equal("", title.Guard.animation.playing);
        GameObject gameCam = new GameObject("_GameCam");
        gameCam.transform.rotation = Quaternion.LookRotation(new Vector3(0, -1, 1));
        xmToCamText text = new GameObject("Text").AddComponent<xmToCamText>();
        Host.Step();
        // The text faces against the camera's forward, compared with Vector3's tolerance ==.
        Assert.True(text.transform.forward == -gameCam.transform.forward);
    }

    // RETargetingUtility finds objects and units by name, type, faction, nearness and at random.
    [Fact]
    public void TargetingFindsByNameTypeFactionNearestAndRandom()
    {
        Play.Fresh();
        Play.Level(1, 9);
        REUnit guard = RETargetingUtility.FindUnitWithName("WELKGUARD");
        REUnit scientist = RETargetingUtility.FindUnitWithName("SCIENTIST", "Team2");
        // Unit types are assigned here, so the type queries below have something to match.
        guard.UnitType = "Guard";
        scientist.UnitType = "Scientist";
        Assert.Null(RETargetingUtility.FindUnitWithName("WELKGUARD", "Team1"));
        Assert.Equal("Pickup_Taco", RETargetingUtility.FindObjectWithName("Pickup_Taco").name);
        Assert.Same(scientist, RETargetingUtility.FindUnitOfType("Scientist"));
        Assert.Single(RETargetingUtility.FindAllUnitsOfType("Guard", "Team2"));
        Assert.Same(CritterEscape.Player, RETargetingUtility.GetNearestUnit(new Vector3(2, 0, 2)));
        Assert.Same(guard, RETargetingUtility.GetNearestUnit(new Vector3(-40, 0, 40), "Team2"));
        // The 5-unit limit leaves no unit near (0, 0, 200), so the result is null rather than the
        // nearest unit at any distance.
        Assert.Null(RETargetingUtility.GetNearestUnit(new Vector3(0, 0, 200), 5f));
        Assert.Equal("Pickup_Taco", RETargetingUtility.GetNearestObject(new Vector3(8, 0, 1)).name);
        HashSet<REUnit> drawn = new HashSet<REUnit>();
        // With two Team2 units, the chance that 50 draws miss one of them is 2 × 0.5^50, far too
        // small to matter.
        for (int i = 0; i < 50; i++) drawn.Add(RETargetingUtility.GetRandomUnit("Team2"));
        Assert.True(drawn.SetEquals(new[] { guard, scientist }));
        Assert.Null(RETargetingUtility.GetRandomUnit("Team3"));
        UnityEngine.Object.Destroy(guard.gameObject);
        // Destroy only takes effect after a frame, so the query comes after a Host.Step.
        Host.Step();
        Assert.Null(RETargetingUtility.FindUnitWithName("WELKGUARD"));
    }

    // Rule: the treasure box needs all 3 idols; a first full clear offers it, a taken one says so.
    [Fact]
    public void TreasureBoxNeedsThreeIdolsAndIsTakenOnce()
    {
        Play.Fresh();
        Play.Level(1, 9);
        xmGameEnd end = xmGameEnd.instance;
        end.Init();
        Assert.Equal("想获得宝藏，需要获得", end.Tip_Lab.Text);
        Assert.False(end.getGiftButton.IsEnabled);
        xmGameData.getCrystal = true;
        end.Init();
        Assert.True(end.Tip_Lab.Text == "有奖品可领取！" && end.getGiftButton.IsEnabled);
        // A full clear also saves Level9 as 1 in PlayerPrefs.
        Assert.Equal(1, PlayerPrefs.GetInt("Level9"));
        // Calling Init again keeps the button enabled, so showing the box does not use it up.
        end.Init();
        Assert.True(end.getGiftButton.IsEnabled);
        // Once setTreasureCanGet(1, 9, true) has run, Init reports the treasure as taken and
        // disables the button.
        end.setTreasureCanGet(1, 9, true);
        end.Init();
        Assert.True(end.Tip_Lab.Text == "宝藏已经被您取走了！" && !end.getGiftButton.IsEnabled);
    }

    // Rule: the results title and idols follow the goal count; the rank keeps the best one shown.
    [Fact]
    public void ResultsTitleFollowsGoalsAndRankKeepsTheBest()
    {
        Play.Fresh();
        Play.Level(1, 24);
        xmGameEnd end = xmGameEnd.instance;
        // One collected pickup gives the lower title and, after 1.1 s, only the first idol's
        // animation, against the higher title with none.
        CritterEscape.PickupsCollected = 1;
        end.Init();
        Assert.Equal("顺利过关", end.endTitleName.Text);
        Play.Run(1.1f);
        Assert.True(end.idil1Anim.GetBool("playbool") && !end.idil2Anim.GetBool("playbool"));
        CritterEscape.PickupsCollected = 0;
        end.Init();
        Assert.Equal("表现优秀", end.endTitleName.Text);
        xmGameData.temp_GetStars = 999;
        xmGameData.temp_Rank_Num = 50;
        xmGameUI.instance.StartCoroutine(xmGameUI.instance.ShowEnd());
        Play.Run(2.2f);
        Assert.Equal("50%", Play.Text("Lab_Rank"));
        // Level 24 keeps 2 stars, not the 999 placed in temp_GetStars, while the rank label takes
        // the 50.
        Assert.Equal(2, xmGameData.level1StarNum[24]);
    }

    // Rule: the third goal per challenge type (1 unseen, 2 time left, 3-7 target reached, 8 no pickups, 9 none).
    [Fact]
    public void ChallengeTypesPassOrFailTheThirdGoal()
    {
        Play.Fresh();
        Play.Level(1, 9);
        xmGameEnd end = xmGameEnd.instance;
        // The lambda sets the challenge type and target, sightings, challenge count and pickups,
        // reruns Init and reports whether the third goal mark shows "Hook".
        Func<int, int, int, int, int, bool> goal3 = (type, num, seen, count, pickups) =>
        {
            CritterEscape.challangeData = new ChallangeData(type, num, "", "");
            CritterEscape.TimesSeenByEnemies = seen;
            xmGameData.challangeNum = count;
            CritterEscape.PickupsCollected = pickups;
            end.Init();
            return end.nodeSprite3.SpriteName == "Hook";
        };
        Assert.True(goal3(1, 0, 0, 0, 0));
        Assert.False(goal3(1, 0, 1, 0, 0));
        // For type 2 with target 90, a challenge count of 1 passes and 0 fails.
        Assert.True(goal3(2, 90, 0, 1, 0));
        Assert.False(goal3(2, 90, 0, 0, 0));
        for (int type = 3; type <= 7; type++)
        {
            // For types 3 to 7 with target 2, a count of 2 passes and 1 fails; sightings and
            // pickups don't matter.
            Assert.True(goal3(type, 2, 5, 2, 5));
            Assert.False(goal3(type, 2, 0, 1, 0));
        }
        Assert.True(goal3(8, 0, 5, 0, 0));
        Assert.False(goal3(8, 0, 0, 0, 1));
        // Type 9 fails even with a count of 9 against a target of 5.
        Assert.False(goal3(9, 5, 0, 9, 0));
    }
}
