// Start-up: splash screens, the start-up controller, save and load, localized labels, loading and transitions.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartupTests
{
    // A new process on the same device: objects go, memory starts over as a new run's, the save file stays.
    static string Logged(Action run)
    {
        TextWriter old = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { run(); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }

    static T Make<T>(string name, Action<T> set) where T : Component
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        T c = g.AddComponent<T>();
        set(c);
        g.SetActive(true);
        return c;
    }

    // The Logo scene fades its two logos, plays the intro movie on the first run only, then opens Menu.
    [Fact]
    public void LogoSplashFadesLogosThenOpensMenu()
    {
        Play.Fresh();
        string first = Logged(() => Play.Load("Logo", 2f));
        GUITexture logo = Play.Get<GUITexture>("Logo");
        Assert.Equal("logo_company", logo.texture.name);
        Assert.True(logo.color.a > 0.2f);
        Assert.Equal(1024f, logo.pixelInset.width);
        first += Logged(() => Play.Run(4f));
        Assert.Equal("logo_game", logo.texture.name);
        Assert.Equal(576f, logo.pixelInset.width);
        first += Logged(() => Play.Run(4f));
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Contains("PlayFullScreenMovie", first);
        Assert.Equal(2, PlayerPrefs.GetInt("isStartPlay"));

        Play.Restart();
        string second = Logged(() => Play.Load("Logo", 10f));
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.DoesNotContain("PlayFullScreenMovie", second);
    }

    static void Splash<T>(int logos, float seconds) where T : MonoBehaviour
    {
        Play.Fresh();
        GUITexture logo = null;
        Make<T>("Splash", s =>
        {
            logo = s.gameObject.AddComponent<GUITexture>();
            typeof(T).GetField("logo").SetValue(s, logo);
            Texture[] texs = new Texture[logos];
            for (int i = 0; i < logos; i++)
            {
                texs[i] = new Texture { name = "logo" + i };
                typeof(T).GetField("size" + i).SetValue(s, new Vector2(400, 200));
            }
            typeof(T).GetField("texs").SetValue(s, texs);
        });
        // At 60 frames a second the first fade-out ends before the next logo; the fade-in must not bring it back.
        Host.Run(4.9f, 1f / 60f);
        Assert.True(logo.color.a < 0.05f, "first logo back to alpha " + logo.color.a);
        Play.Run(seconds - 0.5f - 4.9f);
        Assert.Equal("logo" + (logos - 1), logo.texture.name);
        Assert.Equal(1280 * 0.45f, logo.pixelInset.width, 2);
        Assert.Equal(1280 * 0.45f / 2, logo.pixelInset.height, 2);
        Assert.NotEqual("Menu", Application.loadedLevelName);
        Play.Run(1f);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(PlayerPrefs.HasKey("isStartPlay"));
    }

    // The other splash scripts show each of their logos in turn, then open Menu.
    [Fact]
    public void OtherSplashesShowEveryLogoThenOpenMenu()
    {
        Splash<LogoBaiDu>(3, 14f);
        Splash<LogoJidi>(3, 12f);
        Splash<LogoMM_NewSplash>(4, 14.2f);
    }

    // XmCECtrl builds one kept CritterEscape, loads the save into it, and later scenes reuse it.
    [Fact]
    public void StartupBuildsKeptGameOnceAndLoadsSave()
    {
        Play.Fresh();
        PlayerPrefs.SetString("Coins", "55");
        Play.Load("Menu");
        CritterEscape game = CritterEscape.Game;
        Assert.True(game != null && CritterEscape.Initialized);
        Assert.Equal(150, CritterEscape.FinalLevel);
        Assert.Equal("55", Play.Text("Lab_Coins"));
        Play.Load(Scenes.StoryScene);
        Assert.True(game != null, "CritterEscape destroyed by a load");
        Play.Load("Menu");
        Assert.Same(game, CritterEscape.Game);
        Assert.Same(game.gameObject, GameObject.Find("CritterEscape"));
    }

    static void StartController(bool unlockAll, bool reset)
    {
        Make<xmCECtrl>("xmCECtrl", c => { c.AllLevelsPlayable = unlockAll; c.ResetDataOnStartup = reset; });
        Play.Run(0.1f);
    }

    // The unlock-all option opens and saves every level of chapters 1-4; the reset option wins over it.
    [Fact]
    public void UnlockAllOptionSavesOpenLevelsAndResetWins()
    {
        Play.Fresh();
        StartController(true, false);
        Assert.Equal(5, xmGameData.chapterLocks[4]);
        Assert.Equal(5, xmGameData.chapter4LevelDatas[24]);
        Play.Restart();
        Play.Load("Menu");
        Assert.Equal(5, xmGameData.chapter4LevelDatas[24]);
        Assert.Equal(5, xmGameData.chapter2LevelDatas[36]);

        xmGameData.currentCoins = "300";
        xmGameData.SaveLevelData();
        Play.Restart();
        StartController(true, true);
        Assert.Equal(0, xmGameData.chapterLocks[4]);
        Assert.Equal(0, xmGameData.chapter1LevelDatas[2]);
        Assert.Equal(5, xmGameData.chapter1LevelDatas[1]);
        Assert.Equal("0", xmGameData.currentCoins);
        Assert.Equal("0,5,0,0,0,0", PlayerPrefs.GetString("ChapterLocks"));
    }

    // Progress, crystals, coins, items, characters and stars are read back from the save file after a restart.
    [Fact]
    public void ProgressSurvivesRestart()
    {
        Play.Fresh();
        Play.Load("Menu");
        xmGameData.chapter1LevelDatas[2] = 5;
        xmGameData.level1StarNum[1] = 3;
        xmGameData.currentCrystal = "40";
        xmGameData.currentCoins = "120";
        xmGameData.gameItem3Num = 7;
        xmGameData.rolesPlayerHave[3] = 5;
        xmGameData.SaveLevelData();
        Assert.True(File.Exists(PlayerPrefs.FilePath));

        Play.Restart();
        Play.Load("Menu");
        Assert.Equal("40", Play.Text("Lab_Crystals"));
        Assert.Equal("120", Play.Text("Lab_Coins"));
        Assert.Equal(7, xmGameData.gameItem3Num);
        Assert.Equal(5, xmGameData.rolesPlayerHave[3]);
        Play.Click("Btn_Play");
        Play.Click("Chapter1");
        Assert.False(Play.Get<xmLevelItem>("Btn_LevelItem2").isLock);
        Assert.True(Play.Get<xmLevelItem>("Btn_LevelItem3").isLock);
        Assert.Equal(1f, Play.Get<dfSprite>("Star1_3").Opacity);
    }

    // Labels take their text from the sheet of the scene's language.
    [Fact]
    public void LabelsComeFromTheLanguageSheet()
    {
        Play.Fresh();
        Play.Load("Menu");
        Assert.Equal("开始游戏", Play.Text("Lab_Start"));
        Assert.Equal("退出", Play.Text("Lab_Quit"));

        Play.Fresh();
        Make<xmLocalizationManager>("Localization", m => m.languagetype = xmLocalizationManager.LanguageType.English);
        dfLabel label = Make<dfLabel>("Lab_Start", l => l.gameObject.AddComponent<xmLocalText>().id = "menu_start");
        Assert.Equal("Start", label.Text);
        Assert.Equal("Music", xmLocalizationManager.instance.GetText("pause_music"));
    }

    // The first level's button shows the three story frames, then loads that level.
    [Fact]
    public void StoryFramesThenTheLevel()
    {
        Play.Fresh();
        Play.Load("Menu");
        Play.Click("Btn_Play");
        Play.Click("Chapter1");
        Play.Click("Btn_LevelItem1");
        Play.Run(1f);
        Assert.Equal(Scenes.StoryScene, Application.loadedLevelName);
        dfSprite frame = Play.Get<dfSprite>("StorySprite");
        Assert.Equal("1", frame.SpriteName);
        Play.Run(4f);
        Assert.Equal("2", frame.SpriteName);
        Play.Run(4f);
        Assert.Equal("3", frame.SpriteName);
        Play.Run(2.5f);
        Assert.Equal("Level1", Application.loadedLevelName);
    }

    // The movie scene plays the intro once, and moves on to Menu either way.
    [Fact]
    public void MovieSceneMovesOnToMenu()
    {
        Play.Fresh();
        Make<xmMovieScene>("Movie", m => { });
        string log = Logged(() => Play.Run(1.5f));
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Contains("PlayFullScreenMovie", log);

        Play.Restart();
        Make<xmMovieScene>("Movie", m => { });
        log = Logged(() => Play.Run(1.5f));
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.DoesNotContain("PlayFullScreenMovie", log);
    }

    // Kept objects (DontDestory, TestLevelName, LoadUIRoot) survive loads; Delete_GameInstance removes itself.
    [Fact]
    public void KeptObjectsSurviveLoadsAndGameInstanceDeletesItself()
    {
        Play.Fresh();
        GameObject ui = new GameObject("OtherUIRoot");
        Make<LoadUIRoot>("OtherLoadUIRoot", l => l.uiRoot = ui);
        Assert.False(ui.activeSelf);
        Make<DontDestory>("Kept", k => { });
        Make<TestLevelName>("LevelNameLog", t => { });
        Make<Delete_GameInstance>("GameInstance", d => { });
        Assert.Null(GameObject.Find("GameInstance"));
        Play.Load("Menu");
        Assert.True(GameObject.Find("UIRoot").activeSelf);
        Play.Load(Scenes.StoryScene);
        Assert.NotNull(GameObject.Find("Kept"));
        Assert.NotNull(GameObject.Find("LevelNameLog"));
        Assert.NotNull(GameObject.Find("LoadUIRoot"));
        Assert.Null(GameObject.Find("Lab_Start"));
    }

    // The menu's version label gets the version once after 2 s; FadeAction hides its object on the JiDi build only.
    [Fact]
    public void VersionLabelAndFadeActionFollowTheBuild()
    {
        Play.Fresh();
        Play.Load("Menu", 1f);
        Assert.Equal("", Play.Text("Lab_Version"));
        Play.Run(3f);
        Assert.Equal("VersionName:1.4.0.1", Play.Text("Lab_Version"));

        FadeAction kept = Make<FadeAction>("Fade", f => { });
        Play.Run(0.1f);
        Menu.gameBuildTarget = Menu.BuildTarget.ChinaMobileJiDi;
        FadeAction hidden = Make<FadeAction>("FadeJiDi", f => { });
        Play.Run(0.1f);
        Menu.gameBuildTarget = Menu.BuildTarget.Default;
        Assert.True(kept.gameObject.activeSelf);
        Assert.False(hidden.gameObject.activeSelf);
    }

    // Rule: a fresh device's save, or one with broken currencies, reloads as currencies "0" with chapter 1 level 1 open.
    [Fact]
    public void FreshOrBrokenSaveReloadsUsable()
    {
        Play.Fresh();
        Play.Load("Menu");
        xmGameData.SaveLevelData();
        PlayerPrefs.SetString("Crystals", "-5");
        PlayerPrefs.SetString("Coins", "abc");
        Play.Restart();
        Play.Load("Menu");
        Assert.Equal("0", Play.Text("Lab_Coins"));
        Assert.Equal("0", Play.Text("Lab_Crystals"));
        Play.Click("Btn_Play");
        Play.Click("Chapter1");
        Assert.False(Play.Get<xmLevelItem>("Btn_LevelItem1").isLock);
        Assert.True(Play.Get<xmLevelItem>("Btn_LevelItem2").isLock);
        Assert.True(Play.Get<xmChapterItem>("Chapter2").m_Locked);
    }

    // Rule: GetChapterLevelNum turns every level id the level select gives back into its number in the chapter.
    [Fact]
    public void ChapterLevelNumInvertsLevelSelectIds()
    {
        Play.Fresh();
        Play.Load("Menu");
        for (int c = 1; c <= 5; c++)
        {
            Menu.instance.ToChapter(c);
            for (int i = 1; i <= xmGameData.chapterLevelNums[c]; i++)
            {
                xmGameData.selectLevelNum = Play.Get<xmLevelItem>("Btn_LevelItem" + i).levelId;
                Assert.Equal(xmGameData.GetLevelId(c, i), xmGameData.selectLevelNum);
                Assert.Equal(i, xmGameData.GetChapterLevelNum(c));
            }
        }
    }

    // Rule: a restarted level starts its crystal count over, so a crystal saved in the first run keeps its key.
    [Fact]
    public void RestartedLevelDoesNotReusePerLevelCounters()
    {
        Play.Fresh();
        xmGameData.selectChapterNum = 1;
        xmGameData.selectLevelNum = 11;
        Play.Load("Level11", 1f);
        Play.Hold(KeyCode.D, 0.6f);
        Assert.Equal(1, PlayerPrefs.GetInt("CL11C1"));
        Assert.Equal(1, CritterEscape.PlayerCrystalsEarned);
        Play.Click("Btn_Pause");
        Play.Click("Btn_Restart");
        Play.Run(1f);
        Assert.Equal(1, Pickup_Taco.scid);
        Assert.Equal(1, Pickup_TacoG.GTacos.Count);
        Assert.Equal(0, CritterEscape.PlayerCrystalsEarned);
        Assert.False(Play.Get<MeshRenderer>("Pickup_Flare_Plane").enabled);
    }
}
