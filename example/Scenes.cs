// The scene files: what Unity's scenes would hold for every scene the game loads by name, built from the
// project's own components with their inspector fields set (art stays blank).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds every scene in code. Roots holds the parentless objects of the current build, and prefabs
/// caches objects registered with Resources. RegisterAll must run before any scene is loaded by
/// name.
/// </summary>
public static class Scenes
{
    /// <summary>Root objects of the scene built last (the start walks them to print the UI).</summary>
    public static readonly List<GameObject> Roots = new List<GameObject>();

    /// <summary>
    /// Keyed by resource path. Prefab returns the cached object on later calls, so every P("Poof")
    /// shares one object, and the WelkGuard build action runs only on the first level load.
    /// </summary>
    static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    /// <summary>
    /// Build order: 0 Logo, 1 Menu, 2 the story frames, then "Level"+id for every level id in id order,
    /// so Level1..Level8 (the tutorial scenes of ENUM_TUTORIAL_SCENE) are 3..10.
    /// </summary>
    public static void RegisterAll()
    {
        Application.RegisterScene("Logo", LogoScene);
        Application.RegisterScene("Menu", MenuScene);
        // The story scene is registered under the name held in StoryScene rather than a literal.
        Application.RegisterScene(StoryScene, LoadingScene);
        foreach (int id in LevelIds())
        {
            // Each lambda captures its own copy of the id, so "Level5" builds LevelScene(5).
            int level = id;
            Application.RegisterScene("Level" + level, () => LevelScene(level));
        }
        // The UIRoot and xmGameUI prefabs build complete menu and level interfaces here. Every
        // object in them has a parent, so building them adds nothing to Roots.
        RegisterPrefabs();
    }

    /// <summary>The scene Menu.LoadLevel_Loading opens (Menu.storySceneName).</summary>
    public const string StoryScene = "transLoading";

    /// <summary>Every level id of chapters 0 (training) to 5, ascending.</summary>
    public static List<int> LevelIds()
    {
        List<int> ids = new List<int>();
        // Ids come from xmGameData.GetLevelId for each chapter index and each level number from 1
        // up to that chapter's count, then are sorted. The registration order therefore follows
        // ids, not chapters.
        for (int c = 0; c < xmGameData.chapterLevelNums.Length; c++)
            for (int i = 1; i <= xmGameData.chapterLevelNums[c]; i++)
                ids.Add(xmGameData.GetLevelId(c, i));
        ids.Sort();
        return ids;
    }

    // Prefabs the code loads by path, and the ones inspector fields point at.
    static void RegisterPrefabs()
    {
        Prefab("Effects/StealthFootprints", g => g.AddComponent<StealthFootprints>());
        Prefab("Effects/Transform", null);
        Prefab("TargetPrefab", g => g.AddComponent<MeshRenderer>());
        Resources.Register("Effects/DashMat", new Material());
        Resources.Register("Materials/Unlit_Atlas_Crystal", new Material());
        foreach (string name in new[] { "Poof", "Smoke", "HulkHit", "Gaseous", "Zap", "MeltingCritter", "SlicedCritter", "CritterSplat", "GrabParticle" })
            Prefab("Prefabs/" + name, null);
        Prefab("UIRoot", g => MenuUI(g));
        Prefab("xmGameUI", g => LevelUI(g));
    }

    static GameObject Prefab(string path, Action<GameObject> build)
    {
        GameObject g;
        // A repeated path returns the first object; the build action passed the second time is
        // ignored.
        if (prefabs.TryGetValue(path, out g)) return g;
        // The object is named after the last path segment: "Effects/StealthFootprints" gives
        // "StealthFootprints".
        g = new GameObject(System.IO.Path.GetFileName(path));
        // The object stays inactive while build attaches its components, and is activated only
        // after it is registered under its path, matching how End treats scene roots.
        g.SetActive(false);
        if (build != null) build(g);
        Resources.Register(path, g);
        g.SetActive(true);
        prefabs[path] = g;
        return g;
    }

    /// <summary>
    /// The name goes under "Prefabs/". Names RegisterPrefabs already made, such as "Poof", return
    /// that same object.
    /// </summary>
    static GameObject P(string name) { return Prefab("Prefabs/" + name, null); }

    // ---- building blocks: objects are made inactive, filled, then activated by End (as a scene load).

    static void Begin() { Roots.Clear(); }

    static void End()
    {
        // Roots activate in creation order over a copy of the list, so the list may change while
        // roots activate. In a level, the xmCECtrl root therefore activates before UIRoot.
        foreach (GameObject root in Roots.ToArray()) root.SetActive(true);
    }

    /// <summary>
    /// With no parent, the object becomes a root: inactive and listed in Roots until End. With a
    /// parent, it goes under that GameObject or under the transform of that Component; any other
    /// parent type fails the cast. Coordinates are local to the parent.
    /// </summary>
    static GameObject Go(string name, object parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        if (parent == null)
        {
            g.SetActive(false);
            Roots.Add(g);
        }
        else g.transform.parent = parent is GameObject ? ((GameObject)parent).transform : ((Component)parent).transform;
        // The position is set after parenting, so (x, y, z) is an offset from the parent. Under a
        // root at the origin, it equals the world position.
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Each component gets its own fresh object, so every control can be found by its own name.
    /// </summary>
    static T Make<T>(string name, object parent) where T : Component { return Go(name, parent).AddComponent<T>(); }

    static dfPanel Panel(string name, object parent, bool visible = true)
    {
        dfPanel p = Make<dfPanel>(name, parent);
        p.IsVisible = visible;
        return p;
    }

    static dfLabel Label(string name, object parent, string text = "")
    {
        dfLabel l = Make<dfLabel>(name, parent);
        // The default is empty, and Print skips empty labels until game code gives them text.
        l.Text = text;
        return l;
    }

    // A caption from the text sheet (xmLocalText reads it in Awake).
    static dfLabel Local(string name, object parent, string id)
    {
        dfLabel l = Label(name, parent);
        // The label starts empty. Its caption comes from the sheet entry named by id.
        l.gameObject.AddComponent<xmLocalText>().id = id;
        return l;
    }

    static T Sprite<T>(string name, object parent, bool visible = true) where T : dfSprite
    {
        T s = Make<T>(name, parent);
        s.IsVisible = visible;
        return s;
    }

    static dfSprite Sprite(string name, object parent, bool visible = true) { return Sprite<dfSprite>(name, parent, visible); }

    // A button with the scene's event binding for its click.
    static dfButton Button(string name, object parent, Action click = null)
    {
        dfButton b = Make<dfButton>(name, parent);
        // The handler drops the control and event arguments. Without an action, no handler is
        // attached; the caller may add its own, as Btn_OptMusic does.
        if (click != null) b.Click += (control, args) => click();
        return b;
    }

    /// <summary>
    /// The clip carries only a name, which is enough to tell the sounds apart.
    /// </summary>
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    static BoxCollider Trigger(GameObject g, float size)
    {
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.isTrigger = true;
        // Height is fixed at 2. Trigger(g, 4) gives a 4 × 2 × 4 trigger box.
        box.size = new Vector3(size, 2, size);
        return box;
    }

    static Camera MainCamera(float x, float y, float z)
    {
        GameObject g = Go("Main Camera", null, x, y, z);
        // The MainCamera tag is what Camera.main looks for.
        g.tag = "MainCamera";
        return g.AddComponent<Camera>();
    }

    static void Localization()
    {
        Go("Localization").AddComponent<xmLocalizationManager>().languagetype = xmLocalizationManager.LanguageType.Chinese;
    }

    // The start-up controller every scene after the splash holds (xmCECtrl builds the kept CritterEscape once).
    static void GameController()
    {
        xmCECtrl c = Go("xmCECtrl").AddComponent<xmCECtrl>();
        c.PoofPrefab = P("Poof");
        c.SmokePrefab = P("Smoke");
        c.AllLevelsPlayable = false;
        c.ResetDataOnStartup = false;
        // Each public field of type AudioClip gets a clip named after the field minus its first
        // character: a field "xAbc" gets a clip named "Abc".
        foreach (System.Reflection.FieldInfo f in typeof(xmCECtrl).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(c, Clip(f.Name.Substring(1)));
    }

    static void StoreSDK()
    {
        GameObject g = Go("xmStoreSDK");
        g.AddComponent<xmStoreSDK>();
        g.AddComponent<StorePlayEvent>();
    }

    // ---- Logo: the splash fades two logos, then opens Menu.

    public static void LogoScene()
    {
        Begin();
        MainCamera(0, 1, -10);
        // GUITexture positions are in viewport units, so (0.5, 0.5) is the centre of the screen.
        GameObject g = Go("Logo", null, 0.5f, 0.5f, 0);
        GUITexture texture = g.AddComponent<GUITexture>();
        // Alpha 0 makes the logo start fully transparent.
        texture.color = new Color(0.5f, 0.5f, 0.5f, 0f);
        Logo logo = g.AddComponent<Logo>();
        logo.logo = texture;
        logo.texs = new Texture[] { new Texture { name = "logo_company" }, new Texture { name = "logo_game" } };
        logo.size0 = new Vector2(512, 256);
        logo.size1 = new Vector2(512, 512);
        End();
    }

    // ---- Menu: chapters, level select, store, options, help, messages and the loading page.

    public static void MenuScene()
    {
        Begin();
        // The controller is the first root created, so End activates it before the camera and the
        // UI.
        GameController();
        MainCamera(0, 1, -10);
        Localization();
        StoreSDK();
        Go("InternetTest").AddComponent<InternetTest>();
        Go("QuitCtrl").AddComponent<QuitCtrl>();
        GameObject ui = Go("UIRoot");
        MenuUI(ui);
        // LoadUIRoot receives the UIRoot object built in this scene.
        Go("LoadUIRoot").AddComponent<LoadUIRoot>().uiRoot = ui;
        End();
    }

    static void MenuUI(GameObject root)
    {
        Menu menu = root.AddComponent<Menu>();
        menu.storySceneName = StoryScene;
        // The slots are page indices for OpenPage: 0 main, 1 chapters, 2 levels, 3 store, 4
        // options, 5 help, 8 messages, 9 loading. Slots 6 and 7 stay null. The options and help
        // buttons open 4 and 5 by number.
        menu.pages = new dfPanel[10];

        dfPanel bar = Panel("TopBar", root);
        // The counter component and a dfLabel share one object; the label is what Print reads.
        Make<xmCurrentCoinLabel>("Lab_Coins", bar).gameObject.AddComponent<dfLabel>();
        Make<xmCurrentCrystalLabel>("Lab_Crystals", bar).gameObject.AddComponent<dfLabel>();

        dfPanel main = menu.pages[0] = Panel("MainPage", root);
        // Local nests the caption label under the button. Handlers read Menu.instance at click
        // time, so a Menu must exist when the click happens.
        Local("Lab_Start", Button("Btn_Play", main, () => Menu.instance.OpenPage((int)Menu.MenuPageType.SelectChapter)), "menu_start");
        Local("Lab_Store", Button("Btn_Store", main, () => Menu.instance.ToStore(Menu.MenuPageType.Menu, Menu.StorePageType.items)), "menu_store");
        Local("Lab_Options", Button("Btn_Options", main, () => Menu.instance.OpenPage(4)), "menu_options");
        Button("Btn_Help", main, () => Menu.instance.OpenPage(5));
        // QuitCtrl is looked up by name at click time, which needs the QuitCtrl root that
        // MenuScene creates.
        Local("Lab_Quit", Button("Btn_Quit", main, () => GameObject.Find("QuitCtrl").GetComponent<QuitCtrl>().canShow = true), "menu_quit");
        menu.phoneNum_Txt = Make<dfTextbox>("Txt_Phone", main);
        menu.Btn_Sign = Button("Btn_Sign", main, () => Menu.instance.SignUp());
        menu.activeCode_Txt = Make<dfTextbox>("Txt_ActiveCode", main);
        Button("Btn_ActiveCode", main, () => Menu.instance.ActiveCode());
        dfLabel version = Label("Lab_Version", main);
        // VresionCtr writes into the label on its own object.
        version.gameObject.AddComponent<VresionCtr>().FpsTip = version;

        ChapterPage(menu.pages[1] = Panel("ChapterPage", root, false));
        LevelPage(menu.pages[2] = Panel("LevelPage", root, false));
        StorePage(menu.pages[3] = Panel("StorePage", root, false), () => Menu.instance.StoreBack());
        // The path depends on StorePage naming its strip "StoreTabs" under the "StorePage" panel,
        // so it must come after the StorePage call.
        menu.storeTabstrip = root.transform.FindChild("StorePage/StoreTabs").GetComponent<dfTabstrip>();

        dfPanel options = menu.pages[4] = Panel("OptionsPage", root, false);
        optionstart controls = options.gameObject.AddComponent<optionstart>();
        controls.joybutton = Button("Btn_OptJoystick", options, () => controls.SelectJoystick());
        controls.pathbutton = Button("Btn_OptPath", options, () => controls.SelectPath());
        dfButton music = Button("Btn_OptMusic", options);
        Btn_PauseAudioEvents musicLook = music.gameObject.AddComponent<Btn_PauseAudioEvents>();
        musicLook.Self = music;
        // The toggle handler is attached only after Btn_PauseAudioEvents exists on the button.
        music.Click += (c, e) => musicLook.ToggleMusic();
        Button("Btn_OptionsBack", options, () => Menu.instance.OpenPage(0));

        dfPanel help = menu.pages[5] = Panel("HelpPage", root, false);
        xmHelpPageNum pageNum = help.gameObject.AddComponent<xmHelpPageNum>();
        dfCoverflow flow = pageNum.mFlow = help.gameObject.AddComponent<dfCoverflow>();
        pageNum.label = Label("Lab_HelpPage", help);
        // Left stops at index 0.
        pageNum.m_BtnLeft = Button("Btn_HelpLeft", help, () => flow.selectedIndex = Math.Max(0, flow.selectedIndex - 1));
        // Right stops at flowSize − 1, read at click time. With flowSize 4 and index 3, a click
        // keeps index 3.
        pageNum.m_BtnRight = Button("Btn_HelpRight", help, () => flow.selectedIndex = Math.Min(pageNum.flowSize - 1, flow.selectedIndex + 1));
        Button("Btn_HelpBack", help, () => Menu.instance.OpenPage(0));

        dfPanel message = menu.pages[8] = Panel("MessagePage", root, false);
        xmMessageMenu messages = message.gameObject.AddComponent<xmMessageMenu>();
        messages.titleLabel = Label("Lab_MessageTitle", message);
        messages.contentLabel = Label("Lab_MessageText", message);
        messages.contentLabel_HasPaid = Label("Lab_MessagePaid", message);
        messages.gameLoadInfo_Panel = Panel("GameLoadInfo", message);
        messages.GetAward_Panel = Panel("GetAward", message);
        Button("Btn_GetAward", messages.GetAward_Panel, () => xmStoreSDK.instance.GetAward());
        messages.Gift_OK = Button("Btn_MessageOK", message, () => Menu.instance.OpenPage(0));

        dfPanel loading = menu.pages[9] = Panel("LoadingPage", root, false);
        menu.loadProgress = Make<dfProgressBar>("LoadBar", loading);
        menu.progressTip_Lab = Label("Lab_LoadProgress", loading);
    }

    static void ChapterPage(dfPanel page)
    {
        // Six chapter cards, ids 0 to 5, each carrying its own art, name, stars and lock parts as
        // children.
        for (int c = 0; c <= 5; c++)
        {
            dfButton card = Button("Chapter" + c, page);
            xmChapterItem item = card.gameObject.AddComponent<xmChapterItem>();
            item.m_ChapterId = c;
            item.bgSprite = Sprite("ChapterBg" + c, card);
            item.m_ChapterSprite = Sprite("ChapterPicture" + c, card);
            item.m_ChapterImage = Button("ChapterImage" + c, card);
            item.m_ChapterName = Label("Lab_ChapterName" + c, card);
            item.m_StarNumBg = Sprite<dfSlicedSprite>("ChapterStarBg" + c, card);
            // The star count label is a child of the sliced star background sprite.
            item.m_CurrentStarts = Label("Lab_ChapterStars" + c, item.m_StarNumBg);
            item.SlicedSprite = Sprite("ChapterFrame" + c, card);
            // The lock panel starts hidden.
            item.m_LockSprite = Panel("ChapterLock" + c, card, false);
            item.lockTitle = Label("Lab_ChapterLock" + c, item.m_LockSprite);
        }
        Button("Btn_ChapterBack", page, () => Menu.instance.OpenPage(0));
    }

    static void LevelPage(dfPanel page)
    {
        GameObject g = Go("LevelSelect", page);
        xmLevelSelectPanel select = g.AddComponent<xmLevelSelectPanel>();
        dfTweenFloat fade = g.AddComponent<dfTweenFloat>();
        // The tween drives the level page's Opacity toward 1.
        fade.Target = page;
        fade.MemberName = "Opacity";
        fade.EndValue = 1f;
        select.floatTween = fade;
        select.levelPanel = page;
        dfCoverflow flow = select.coverFlow = g.AddComponent<dfCoverflow>();
        select.mChapterName = Label("Lab_LevelChapter", page);
        select.chapter5NextNeed = Label("Lab_Chapter5Need", page);
        // Arrays are sized 37 so that indices 1 to 36 match level numbers; index 0 stays null.
        select.allLevelButtons = new dfButton[37];
        select.levelItems = new xmLevelItem[37];
        for (int i = 1; i <= 36; i++)
        {
            dfButton b = select.allLevelButtons[i] = Button("Btn_LevelItem" + i, page);
            xmLevelItem item = select.levelItems[i] = b.gameObject.AddComponent<xmLevelItem>();
            // The level id and the number shown are both the loop index.
            item.levelId = item.levelLabelNum = i;
            Label("Lab_LevelItem" + i, b, i.ToString());
            item.stars = new dfSprite[4];
            // Star slots 1 to 3 are filled; slot 0 of the four stays null.
            for (int s = 1; s <= 3; s++) item.stars[s] = Sprite("Star" + i + "_" + s, b);
        }
        xmLevelPanelSideButtons side = Go("SideButtons", page).AddComponent<xmLevelPanelSideButtons>();
        side.left = Button("Btn_Left", side, () => flow.selectedIndex = Math.Max(0, flow.selectedIndex - 1));
        // The right arrow stops at index 3, so the coverflow steps through positions 0 to 3.
        side.right = Button("Btn_Right", side, () => flow.selectedIndex = Math.Min(3, flow.selectedIndex + 1));
        side.NeedStars_bg = Sprite("NeedStarsBg", side);
        Button("Btn_LevelBack", page, () => Menu.instance.OpenPage((int)Menu.MenuPageType.SelectChapter));
    }

    // The store page of the menu and of a level: a tab strip over its four pages (Menu.StorePageType order):
    // items, characters, crystal and coin packs.
    static void StorePage(dfPanel page, Action back)
    {
        dfTabstrip tabs = Make<dfTabstrip>("StoreTabs", page);
        // The four tab buttons are children of the strip, and the four pages below are children of
        // StorePages. Both follow the same order.
        foreach (string tab in new[] { "Tab_Items", "Tab_Characters", "Tab_Crystals", "Tab_Coins" }) Button(tab, tabs);
        dfPanel pages = Panel("StorePages", page);
        tabs.TabPages = pages;
        dfPanel items = Panel("StoreItems", pages);
        for (int i = 1; i <= 5; i++)
        {
            // Store items carry ids 1 to 5. Their labels are children of the item's own object.
            xmStoreItem item = Go("StoreItem" + i, items).AddComponent<xmStoreItem>();
            item.id = i;
            item.ItemName = Label("Lab_StoreItemName" + i, item);
            item.ItemSellNum = Label("Lab_StoreItemNum" + i, item);
            item.ItemStateLabel = Label("Lab_StoreItemState" + i, item);
            item.ButtonStateLabel = Label("Lab_StoreItemButton" + i, item);
        }
        dfPanel characters = Panel("StoreCharacters", pages);
        Ctrl_Scroller scroller = characters.gameObject.AddComponent<Ctrl_Scroller>();
        scroller.playerSelect_Panel = characters;
        scroller.CoverFlow = characters.gameObject.AddComponent<dfCoverflowStore>();
        // The array is indexed by character id. Ids 2 to 7 buy through PurchaseCharacter2 to 7,
        // while ids 1 and 8 get null and so have no buy handler. Slot 0 is unused.
        Action[] buy = { null, null,
            () => xmStoreSDK.instance.PurchaseCharacter2(), () => xmStoreSDK.instance.PurchaseCharacter3(),
            () => xmStoreSDK.instance.PurchaseCharacter4(), () => xmStoreSDK.instance.PurchaseCharacter5(),
            () => xmStoreSDK.instance.PurchaseCharacter6(), () => xmStoreSDK.instance.PurchaseCharacter7(), null };
        for (int id = 1; id <= 8; id++)
        {
            // The first card (the starting character) is named "Item0", as xmStoreCharacterItem expects.
            GameObject g = Go("Item" + (id - 1), characters);
            // The card is declared inside the loop, so each Use button's lambda calls UseCharacter
            // on its own card.
            xmStoreCharacterItem card = g.AddComponent<xmStoreCharacterItem>();
            card.id = id;
            card.ItemName = Label("Lab_CharacterName" + id, g);
            card.ItemInfor = Label("Lab_CharacterInfo" + id, g);
            card.ItemStateLabel = Label("Lab_CharacterState" + id, g);
            card.ButtonStateLabel = Label("Lab_CharacterButton" + id, g);
            card.ItemBg = Sprite("CharacterBg" + id, g);
            card.LockBg = Sprite("CharacterLock" + id, g);
            card.CharacterIcon = Sprite("CharacterIcon" + id, g);
            card.btnBuy = Button("Btn_BuyCharacter" + id, g, buy[id]);
            card.btnUse = Button("Btn_UseCharacter" + id, g, () => card.UseCharacter());
            card.labUsing = Label("Lab_CharacterUsing" + id, g, "使用中");
            // The using label has text but starts hidden, so Print omits it until it is shown.
            card.labUsing.IsVisible = false;
            card.sprLock = Sprite("CharacterLockIcon" + id, g);
        }
        dfPanel crystals = Panel("StoreCrystals", pages);
        dfPanel coins = Panel("StoreCoins", pages);
        // Slot 0 is null; crystal and coin packs 1 to 3 map to Purchase…1 to 3.
        Action[] buyCrystals = { null, () => xmStoreSDK.instance.PurchaseCrystal1(), () => xmStoreSDK.instance.PurchaseCrystal2(), () => xmStoreSDK.instance.PurchaseCrystal3() };
        Action[] buyCoins = { null, () => xmStoreSDK.instance.PurchaseCoin1(), () => xmStoreSDK.instance.PurchaseCoin2(), () => xmStoreSDK.instance.PurchaseCoin3() };
        for (int i = 1; i <= 3; i++)
        {
            // The pack component sits on the buy button's own object, and its labels are children
            // of that button.
            xmCrystalItem crystal = Button("Btn_BuyCrystal" + i, crystals, buyCrystals[i]).gameObject.AddComponent<xmCrystalItem>();
            crystal.id = i;
            crystal.ItemName = Label("Lab_CrystalPack" + i, crystal);
            crystal.ItemStateLabel = Label("Lab_CrystalPrice" + i, crystal);
            xmCoinsItem coin = Button("Btn_BuyCoin" + i, coins, buyCoins[i]).gameObject.AddComponent<xmCoinsItem>();
            coin.id = i;
            coin.ItemName = Label("Lab_CoinPack" + i, coin);
            coin.ItemStateLabel = Label("Lab_CoinPrice" + i, coin);
        }
        // The menu and level versions differ only in this back action.
        Button("Btn_StoreBack", page, back);
    }

    // ---- The story frames before the first level (xmtransLoading, loadTo set by the level button).

    public static void LoadingScene()
    {
        Begin();
        MainCamera(0, 1, -10);
        GameObject ui = Go("UIRoot");
        dfPanel panel = Panel("StoryPanel", ui);
        xmtransLoading story = panel.gameObject.AddComponent<xmtransLoading>();
        story.sprite = Sprite("StorySprite", panel);
        // Both tweens act on the same white sprite: one toward alpha 255, the other toward alpha
        // 0.
        story.tweenShow = Tween(story.sprite, 255);
        story.tweenHide = Tween(story.sprite, 0);
        End();
    }

    static dfTweenColor32 Tween(dfSprite sprite, byte alpha)
    {
        dfTweenColor32 tween = sprite.gameObject.AddComponent<dfTweenColor32>();
        tween.Target = sprite;
        tween.MemberName = "Color";
        tween.EndValue = new Color32(255, 255, 255, alpha);
        return tween;
    }

    // ---- A level: the same lab for every id (start at the origin, a crystal on the way east, the exit
    // pad beyond it; traps, a switch, a guard and a scientist off the path).

    public static void LevelScene(int id)
    {
        Begin();
        GameController();
        Localization();
        StoreSDK();

        // The camera sits above and behind the start, 30 up and 15 back.
        Camera cam = MainCamera(0, 30, -15);
        cam.gameObject.AddComponent<CameraController>();
        cam.gameObject.AddComponent<CtrlCam>().mainCamera = cam;
        Camera zoom = Go("ZoomCamera", null, 0, 80, 0).AddComponent<Camera>();
        // The zoom camera starts disabled, 80 above the origin.
        zoom.enabled = false;
        zoom.gameObject.AddComponent<ZoomCam>();
        // The map corners that limit the free camera (CtrlCam).
        GameObject map = Go("SceneInfo");
        // The corners are (−60, −60) and (60, 60), bounding a 120 × 120 area.
        Go("Cube1", map, -60, 0, -60);
        Go("Cube2", map, 60, 0, 60);
        map.AddComponent<DRAMERIO_GetSceneInfor>();
        // The path-drawing control: in the scene when path drawing is the saved control scheme
        // (xmPauseCtrl adds or removes it when the scheme is switched in the level).
        GameObject main = Go("Main");
        main.AddComponent<CtrlDrawLine>();
        // GetInt returns 0 for a missing key, so without a saved "GameCtrl" of 1 the level starts
        // without LineDrawer.
        if (PlayerPrefs.GetInt("GameCtrl") == 1) main.AddComponent<LineDrawer>();

        // The player starts at the origin. The path east runs past the crystal at x = 8 to the end
        // marker or pad at x = 20.
        Player(0, 0, 0);
        Crystals();
        Traps();
        // A caged critter (its holder's CtrlPlyer stills it under the free map camera) and a guard spawner.
        GameObject critters = Go("CRITTERS");
        critters.AddComponent<CtrlPlyer>();
        // The CharacterController and NPC_RescuedCritter share the CAGEDCRITTER object at (20, 0,
        // −20).
        Go("CAGEDCRITTER", critters, 20, 0, -20).AddComponent<CharacterController>().gameObject.AddComponent<NPC_RescuedCritter>();
        // This prefab is created on the first level load and reused by every later level, because
        // Prefab caches by path.
        Go("Spawner", null, -60, 0, -40).AddComponent<Spawner>().SpawnPrefab = Prefab("Prefabs/WelkGuard", g =>
        {
            g.AddComponent<CharacterController>();
            g.AddComponent<Animation>();
            g.AddComponent<NPC_WelkGuard>();
        });

        Switch_LabFloor floorSwitch = Go("Switch_LabFloor", null, 6, 0, 8).AddComponent<Switch_LabFloor>();
        // The switch at (6, 0, 8) gets a 2-unit trigger, with its two floor renderers as children.
        Trigger(floorSwitch.gameObject, 2);
        floorSwitch.TogglePlaneOff = Make<MeshRenderer>("PlaneOff", floorSwitch);
        floorSwitch.TogglePlaneOn = Make<MeshRenderer>("PlaneOn", floorSwitch);

        GameObject npcs = Go("CtrlNPC");
        npcs.AddComponent<CtrlNPC>();
        Npc<NPC_WelkGuard, CtrlNPC_WelkGuard>("WELKGUARD", npcs, -45, 45);
        Npc<NPC_WelkScientist, CtrlNPC_WelkScientist>("SCIENTIST", npcs, 45, 45);

        // A training level ends at its completion marker, any other level at the exit pad.
        if (id >= xmGameData.GetLevelId(0, 1) && id <= xmGameData.GetLevelId(0, xmGameData.chapterLevelNums[0]))
        {
            TrailMarkerScript marker = Go("TrailMarker", null, 20, 0, 0).AddComponent<TrailMarkerScript>();
            Trigger(marker.gameObject, 4);
            marker.IsPrologueCompletionMarker = true;
            // The crystal and glow objects are children of the marker, so they share its position.
            marker.HoldUpTarget = Go("MarkerCrystal", marker).transform;
            marker.Children = new List<GameObject> { Go("MarkerGlow", marker) };
            marker.GrabParticle = P("GrabParticle");
        }
        else
        {
            GameObject pad = Go("FinishPad", null, 20, 0, 0);
            Trigger(pad, 4);
            pad.AddComponent<FinishPadTrigger>();
        }
        // The chest at x = 24 lies just past the end of the path.
        Go("Treasure_Box", null, 24, 0, 0).AddComponent<Animator>();

        // The UI root is created last, so it activates after the player, the traps and the NPCs.
        LevelUI(Go("UIRoot"));
        End();
    }

    static void Player(float x, float y, float z)
    {
        // Every level's player object is named "Player(Clone)".
        GameObject g = Go("Player(Clone)", null, x, y, z);
        g.AddComponent<CharacterController>();
        g.AddComponent<Animation>();
        g.AddComponent<P_Ctrl>();
        g.AddComponent<NewCtrlPlayer>();
        CEPlayer p = g.AddComponent<CEPlayer>();
        p.Speed = 17f;
        p.RunSpeed = 17f;
        p.BoostSpeed = 10f;
        foreach (System.Reflection.FieldInfo f in typeof(CEPlayer).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(p, Clip(f.Name.Substring(1)));
        // One skin per character (index = role id), each with its crystal-carrying look.
        p.players = new GameObject[9];
        p.materials = new SkinnedMeshRenderer[9];
        p.crystalMats = new SkinnedMeshRenderer[9];
        // Skins 0 to 8 are children of the player. Each has its own renderer plus a child renderer
        // for the crystal look.
        for (int i = 0; i < 9; i++)
        {
            GameObject skin = p.players[i] = Go("Critter" + i, g);
            skin.AddComponent<Animation>();
            p.materials[i] = skin.AddComponent<SkinnedMeshRenderer>();
            p.crystalMats[i] = Make<SkinnedMeshRenderer>("CrystalLook" + i, skin);
        }
        // The cached renderers are the same array as materials, not a copy. The primary renderer
        // is skin 1's.
        p.CachedCritterRenderers = p.materials;
        p.PrimaryCritterRenderer = p.materials[1];
        p.BaseCritterMaterial = new Material();
        p.pifengMat = Make<SkinnedMeshRenderer>("Cape", g);
        p.TriforceBone = Go("TriforceBone", g).transform;
        p.ZapBone = Go("ZapBone", g).transform;
        Go("Trailbone", g);
        p.WelkHat = Make<MeshRenderer>("WelkHat", g);
        p.Helmet = Go("Helmet", g);
        p.HelmetRenderers = new Renderer[] { p.Helmet.AddComponent<MeshRenderer>() };
        p.pHulkHit = P("HulkHit");
        p.pGaseous = P("Gaseous");
        p.pZap = P("Zap");
        p.MeltingCritterPrefab = P("MeltingCritter");
        p.SlicedCritterPrefab = P("SlicedCritter");
        p.CritterSplatPrefab = P("CritterSplat");
    }

    static void Crystals()
    {
        // The crystal at (8, 0, 0) lies on the path east, between the start and the end at x = 20.
        Pickup_Taco crystal = Go("Pickup_Taco", null, 8, 0, 0).AddComponent<Pickup_Taco>();
        Trigger(crystal.gameObject, 2);
        Make<MeshRenderer>("Pickup_Flare_Plane", crystal);
        crystal.poof = P("Poof");
        Pickup_TacoG hidden = Go("Pickup_TacoG", null, 0, 0, 12).AddComponent<Pickup_TacoG>();
        Trigger(hidden.gameObject, 2);
        hidden.gameObject.AddComponent<MeshRenderer>();
        hidden.poof = P("Poof");
        // Trigger returns the box, so the uniform pickup is added to that same object at (0, 0,
        // −25).
        Trigger(Go("Pickup_WelkUniform", null, 0, 0, -25), 2).gameObject.AddComponent<Pickup_WelkUniform>();
        // Pickup_TacoR destroys its parent when collected.
        Pickup_TacoR bonus = Make<Pickup_TacoR>("Pickup_TacoR", Go("BonusCrystal", null, -25, 0, -25));
        Trigger(bonus.gameObject, 2);
    }

    static void Traps()
    {
        GameObject traps = Go("TRAPS");
        Trap_Firepit fire = Go("Trap_Firepit", traps, 0, 0, -12).AddComponent<Trap_Firepit>();
        // The fire pit at (0, 0, −12) has a 3-unit trigger and a particle child with its renderer.
        Trigger(fire.gameObject, 3);
        fire.AffectsPlayer = fire.AffectsEnemies = true;
        fire.fire = Make<ParticleEmitter>("Fire", fire);
        fire.fire.gameObject.AddComponent<ParticleRenderer>();
        fire.ActivationDelay = 3f;

        // A chain of two grids passing one pulse back and forth; the first starts it.
        GameObject grids = Go("LASERGRID", traps);
        // The grids are placed relative to LASERGRID at the origin, at (−12, 0, 0) and (−12, 0,
        // 4).
        Trap_LaserGrid laser = Laser("Trap_LaserGrid", grids, -12, 0);
        Trap_LaserGrid laser2 = Laser("Trap_LaserGrid2", grids, -12, 4);
        laser.ActivateOnStart = true;
        // The Conductors lists are created in Laser, so these links can only be added after both
        // grids exist.
        laser.Conductors.Add(laser2);
        laser2.Conductors.Add(laser);

        Trap_TrapDoor pit = Go("Trap_TrapDoor", traps, -12, 0, -12).AddComponent<Trap_TrapDoor>();
        Trigger(pit.gameObject, 3);
        pit.AffectsPlayer = pit.AffectsEnemies = true;
        pit.AnimatedAsset = Go("Ooze", pit);
        pit.AnimatedAsset.AddComponent<MeshRenderer>();
        pit.Bubbles = Make<ParticleEmitter>("Bubbles", pit);
    }

    static Trap_LaserGrid Laser(string name, GameObject parent, float x, float z)
    {
        Trap_LaserGrid laser = Go(name, parent, x, 0, z).AddComponent<Trap_LaserGrid>();
        Trigger(laser.gameObject, 3);
        laser.AffectsPlayer = laser.AffectsEnemies = true;
        laser.lasers = Go("Lasers", laser);
        laser.lasers.AddComponent<MeshRenderer>();
        // Each grid starts with its own empty list.
        laser.Conductors = new List<Trap_LaserGrid>();
        return laser;
    }

    static void Npc<TNpc, TCtrl>(string name, GameObject parent, float x, float z) where TNpc : Component where TCtrl : Component
    {
        GameObject g = Go(name, parent, x, 0, z);
        g.AddComponent<CharacterController>();
        g.AddComponent<Animation>();
        g.AddComponent<TNpc>();
        // The NPC and its controller sit on one object with a CharacterController and an
        // Animation.
        g.AddComponent<TCtrl>();
    }

    // The level UI: xmGameUI with one panel per GameUIType, the HUD, pause, store, results and tips.
    static void LevelUI(GameObject root)
    {
        xmGameUI ui = root.AddComponent<xmGameUI>();
        // Indices follow GameUIType. Entry 0 of names is empty, so slot 0 stays null and slots 1
        // to 16 get panels.
        ui.gameUIPanel = new dfPanel[17];
        string[] names = { "", "StartTitle", "HUD", "Pause", "Help", "Store", "End", "End2", "Loading", "LuckyBox1",
            "LuckyBox2", "StartSelectCtrl", "StartHelp", "StartSuperMsg", "TipUseLaoGuo", "TipLevel23", "OpenGiftBox" };
        // All sixteen panels start hidden; game code decides which page shows.
        for (int i = 1; i < names.Length; i++) ui.gameUIPanel[i] = Panel(names[i], root, false);
        dfPanel[] page = ui.gameUIPanel;

        // The start title parts are children of panel 1, whose Start button moves to the HUD page.
        xmStartTabPanel title = page[1].gameObject.AddComponent<xmStartTabPanel>();
        title.startSprite = Sprite("StartSprite", page[1]);
        title.startTitleBigName = Label("Lab_StartBigTitle", page[1]);
        title.startTitleName = Label("Lab_StartTitle", page[1]);
        title.startLabel = Label("Lab_StartInfo", page[1]);
        title.startTabBtn = Button("Btn_Start", page[1], () => xmGameUI.instance.ToPage(xmGameUI.GameUIType.HUD));

        Hud(ui, page[2]);
        Pause(ui, page[3]);
        ui.HelpPanel = page[4];
        Button("Btn_HelpBack", page[4], () => xmGameUI.instance.ToPage(xmGameUI.GameUIType.Pause));
        StorePage(page[5], () => xmGameUI.instance.StoreBack());
        // This must follow StorePage(page[5]), which creates "StoreTabs" under that panel.
        ui.tabStrip = page[5].transform.FindChild("StoreTabs").GetComponent<dfTabstrip>();
        Results(ui, page[6]);
        Button("Btn_End2Menu", page[7], () => xmGameUI.instance.LoadMenu());
        ui.loadProgress = Make<dfProgressBar>("LoadBar", page[8]);
        ui.progressTip_Lab = Label("Lab_LoadProgress", page[8]);
        ui.RomdomLoadTip = Label("Lab_LoadTip", page[8]);
        // The two control-scheme start buttons sit on panel 11 and reach xmPauseCtrl.instance at
        // click time.
        Button("Btn_JoystickStart", page[11], () => xmPauseCtrl.instance.ClickJoystickStart());
        Button("Btn_PathStart", page[11], () => xmPauseCtrl.instance.ClickPathFindingStart());
        ui.MJ_Tip = Button("MJ_Tip", page[14], () => xmGameUI.instance.ToPage(xmGameUI.GameUIType.HUD));
        ui.GT_Tip = Button("GT_Tip", page[15], () => xmGameUI.instance.ToPage(xmGameUI.GameUIType.HUD));
        // Panel 16 holds the gift box contents.
        GiftBox(page[16]);
        Tutorial(root);
        Message(root);

        xmGameMessage toast = Label("Lab_GameMessage", root).gameObject.AddComponent<xmGameMessage>();
        // The toast component and its label share one object.
        toast.label = toast.GetComponent<dfLabel>();
    }

    static void Hud(xmGameUI ui, dfPanel hud)
    {
        dfPanel top = ui.topPanel = Panel("TopPanel", hud);
        Make<xmCurrentCrystalLabel>("Lab_Crystals", top).gameObject.AddComponent<dfLabel>();
        Make<xmCurrentCoinLabel>("Lab_Coins", top).gameObject.AddComponent<dfLabel>();
        xmCurrentLevelIdols idols = Make<xmCurrentLevelIdols>("Lab_Idols", top);
        idols.idolLabel = idols.gameObject.AddComponent<dfLabel>();
        Button("Btn_Pause", top, () => xmGameUI.instance.ToPage(xmGameUI.GameUIType.Pause));
        Button("Btn_Store", top, () => xmGameUI.instance.ToStore(xmGameUI.GameUIType.HUD));
        ui.SuperMsgTip = Sprite("SuperMsgTip", top);

        dfPanel bottom = ui.buttomPanel = Panel("BottomPanel", hud);
        // Slot 0 is null; slots 1 to 5 call BuyItem1 to 5.
        Action[] use = { null, () => xmGameUI.instance.BuyItem1(), () => xmGameUI.instance.BuyItem2(),
            () => xmGameUI.instance.BuyItem3(), () => xmGameUI.instance.BuyItem4(), () => xmGameUI.instance.BuyItem5() };
        dfLabel[] counts = new dfLabel[6];
        for (int i = 1; i <= 5; i++)
        {
            TutorialScene_ItemCtrl slot = Go("Item" + i, bottom).AddComponent<TutorialScene_ItemCtrl>();
            slot.id = i;
            slot.useItem = Button("Btn_Item" + i, slot, use[i]);
            // The use and lack buttons of a slot run the same action.
            slot.lackItem = Button("Btn_LackItem" + i, slot, use[i]);
            slot.itemCountbg_Spr = Sprite("ItemCountBg" + i, slot);
            slot.itemCount_Lab = counts[i] = Label("Lab_Item" + i, slot);
        }
        // Each slot shows the stock its BuyItem spends.
        ui.UIItem2Number = counts[1];
        ui.UIItem3Number = counts[2];
        ui.UIItem4Number = counts[3];
        // Slot 1's count feeds UIItem2Number and slot 4's feeds UIItem1Number. The other slots
        // pair in the same way with the numbers assigned here.
        ui.UIItem1Number = counts[4];
        ui.UIItem5Number = counts[5];

        // The hat, stealth, hulk, boost and time-pause meters each get a fill sprite and a back
        // sprite as children of their own object.
        xmHatPowerSlider hat = ui.hatSlider = Go("HatBar", bottom).AddComponent<xmHatPowerSlider>();
        hat.hatSprite = Sprite("HatFill", hat);
        hat.hatBackSprite = Sprite("HatBack", hat);
        DRAMERIO_StealthCtr stealth = Go("StealthBar", bottom).AddComponent<DRAMERIO_StealthCtr>();
        stealth.StealthSprite = Sprite("StealthFill", stealth);
        stealth.StealthBackSprite = Sprite("StealthBack", stealth);
        DRAMERIO_HulkCtr hulk = Go("HulkBar", bottom).AddComponent<DRAMERIO_HulkCtr>();
        hulk.HulkSprite = Sprite("HulkFill", hulk);
        hulk.HulkBackSprite = Sprite("HulkBack", hulk);
        DRAMERIO_BoostCtr boost = Go("BoostBar", bottom).AddComponent<DRAMERIO_BoostCtr>();
        boost.BoostSprite = Sprite("BoostFill", boost);
        boost.BoostBackSprite = Sprite("BoostBack", boost);
        DRAMERIO_PauseTimeCtr freeze = Go("PauseTimeBar", bottom).AddComponent<DRAMERIO_PauseTimeCtr>();
        freeze.PauseTimeSprite = Sprite("PauseTimeFill", freeze);
        freeze.PauseTimeBackSprite = Sprite("PauseTimeBack", freeze);

        xmCurrentChallange challenge = Go("Challenge", top).AddComponent<xmCurrentChallange>();
        challenge.label = Label("Lab_Challenge", challenge);
        challenge.idolSprite = Sprite("ChallengeIdol", challenge);
        // The Pause panel already exists, created in LevelUI's loop before Hud runs. The challenge
        // labels placed on it join the ones Pause adds next.
        dfPanel pause = ui.gameUIPanel[(int)xmGameUI.GameUIType.Pause];
        challenge.pausePanel = pause;
        challenge.pauseLevelname = Label("Lab_PauseLevel", pause);
        challenge.pauseLabelInfor = Label("Lab_PauseInfo", pause);
    }

    static void Pause(xmGameUI ui, dfPanel pause)
    {
        Local("Lab_PauseTitle", pause, "pause_title");
        Button("Btn_Resume", pause, () => xmGameUI.instance.ToPage(xmGameUI.GameUIType.HUD));
        Local("Lab_Restart", Button("Btn_Restart", pause, () => xmGameUI.instance.ReStartLoad()), "pause_restart");
        Local("Lab_Menu", Button("Btn_Menu", pause, () => xmGameUI.instance.LoadMenu()), "pause_menu");
        Local("Lab_Help", Button("Btn_Help", pause, () => xmGameUI.instance.ToPage(xmGameUI.GameUIType.Help)), "pause_help");
        ui.pauseMusicBt = Button("Btn_Music", pause, () => xmGameUI.instance.PauseMusic());
        Local("Lab_Music", ui.pauseMusicBt, "pause_music");
        // The audio button gets no click action here.
        ui.pauseAudioBt = Button("Btn_Audio", pause);
        // The pause buttons reach xmPauseCtrl.instance at click time, not the local controls
        // variable.
        xmPauseCtrl controls = pause.gameObject.AddComponent<xmPauseCtrl>();
        controls.joystickBt = Button("Btn_Joystick", pause, () => xmPauseCtrl.instance.ClickJoystick());
        controls.pathfindBt = Button("Btn_PathFinding", pause, () => xmPauseCtrl.instance.ClickPathFinding());
        controls.joySprite = Sprite("JoystickLook", controls.joystickBt);
        controls.pathSprite = Sprite("PathLook", controls.pathfindBt);
    }

    static void Results(xmGameUI ui, dfPanel end)
    {
        xmGameEnd results = end.gameObject.AddComponent<xmGameEnd>();
        results.endTitleName = Label("Lab_EndTitle", end);
        ui.rankTip = Label("Lab_Rank", end);
        results.evaluateTitle1 = Label("Lab_Goal1", end);
        results.evaluateTitle2 = Label("Lab_Goal2", end);
        results.evaluateTitle3 = Label("Lab_Goal3", end);
        results.nodeSprite1 = Sprite("GoalMark1", end);
        results.nodeSprite2 = Sprite("GoalMark2", end);
        results.nodeSprite3 = Sprite("GoalMark3", end);
        results.glodIdol1 = Sprite("Idol1", end);
        results.glodIdol2 = Sprite("Idol2", end);
        results.glodIdol3 = Sprite("Idol3", end);
        results.idil1Anim = results.glodIdol1.gameObject.AddComponent<Animator>();
        results.idil2Anim = results.glodIdol2.gameObject.AddComponent<Animator>();
        results.idil3Anim = results.glodIdol3.gameObject.AddComponent<Animator>();
        results.giftBox = Sprite("GiftBox", end);
        // The gift tip and its two labels start hidden.
        results.tip1 = Sprite("GiftTip", end, false);
        results.Tip_Lab = Label("Lab_GiftTip", results.tip1);
        results.Tip_Lab2 = Label("Lab_GiftTip2", results.tip1);
        results.getGiftButton = Button("Btn_GetGift", end, () => CtrlOpenGiftBox.Instance.OpenGift());
        // The gift button starts disabled, so a click command on it is ignored until game code
        // enables it.
        results.getGiftButton.IsEnabled = false;
        Button("Btn_EndMenu", end, () => xmGameUI.instance.LoadMenu());
        Button("Btn_EndRestart", end, () => xmGameUI.instance.ReStartLoad());
    }

    static void GiftBox(dfPanel panel)
    {
        CtrlOpenGiftBox gift = panel.gameObject.AddComponent<CtrlOpenGiftBox>();
        gift.OpenGift_Panel = panel;
        dfLabel[] counts = new dfLabel[8];
        // Labels 1 to 7 fill the seven count fields; slot 0 is unused.
        for (int i = 1; i <= 7; i++) counts[i] = Label("Lab_Gift" + i, panel);
        gift.itemNum1_Lab = counts[1];
        gift.itemNum2_Lab = counts[2];
        gift.itemNum3_Lab = counts[3];
        gift.itemNum4_Lab = counts[4];
        gift.itemNum5_Lab = counts[5];
        gift.itemNum6_Lab = counts[6];
        gift.itemNum7_Lab = counts[7];
        Button("Btn_GiftOK", panel, () => CtrlOpenGiftBox.Instance.TakeGift());
    }

    // Tutorial tips (Tutorial11SceneCtrl): each OK button sets the flag its tip waits for.
    static void Tutorial(GameObject root)
    {
        GameObject g = Go("Tutorial", root);
        Tutorial11SceneCtrl t = g.AddComponent<Tutorial11SceneCtrl>();
        t.TT_Bg = Sprite("TT_Bg", g);
        t.TT_CHallengeBG = Sprite("TT_CHallengeBG", g);
        // The challenge background is clicked through the sprite itself, without a separate
        // button.
        t.TT_CHallengeBG.Click += (c, e) => Tutorial11SceneCtrl.isClike_challenge = true;
        t.TT_UseSeadthBG = Sprite("TT_UseSeadthBG", g);
        t.TT_TipPauseBG = Sprite("TT_TipPauseBG", g);
        t.TT_TipBoostBG = Sprite("TT_TipBoostBG", g);
        t.TT_TipHulkBG = Sprite("TT_TipHulkBG", g);
        t.TT_TipSuperBG = Sprite("TT_TipSuperBG", g);
        t.TT_TipStoreBG = Sprite("TT_TipStoreBG", g);
        // Each tip is a hidden panel whose OK button sets the static flag named in its action.
        t.panelChallenge_StarTip = Tip("ChallengeTip", g, "Btn_ChallengeOK", () => Tutorial11SceneCtrl.isClike_chal_Ok = true);
        t.panelCrystal_StarTip = Tip("CrystalTip", g, "Btn_CrystalOK", () => Tutorial11SceneCtrl.isClike_Crystal_Ok = true);
        t.panelPolicManTip = Tip("PoliceManTip", g, "Btn_PoliceManOK", () => Tutorial11SceneCtrl.isClike_PliceMan_Ok = true);
        t.panelPassLevel_StarTip = Tip("PassLevelTip", g, "Btn_PassLevelOK", () => Tutorial11SceneCtrl.isClike_PassLevel_Ok = true);
        t.panelUseSeadth_Tip = Tip("StealthTip", g, "Btn_StealthOK", () => Tutorial11SceneCtrl.isClike_UseSeadth_Ok = true);
        t.panelUseSeadth2_Tip = Tip("StealthTip2", g, "Btn_Stealth2OK", () => Tutorial11SceneCtrl.isClike_UseSeadth2_Ok = true);
        t.panelTipUsePause_Tip = Tip("ItemTip", g, "Btn_ItemTipOK", () => Tutorial11SceneCtrl.isClike_TipUsePause_Ok = true);
        t.panelTipUsePause2_Tip = Tip("ItemTip2", g, "Btn_ItemTip2OK", () => Tutorial11SceneCtrl.isClike_TipUsePause2_Ok = true);
        t.Revive_Tip = Tip("ReviveTip", g, "Btn_Revive", () => Tutorial11SceneCtrl.isClick_Revive_Ok = true);
        t.Tip_11 = Label("Lab_Tip11", t.panelTipUsePause_Tip);
        t.Tip_12 = Label("Lab_Tip12", t.panelTipUsePause_Tip);
        t.Tip_21 = Label("Lab_Tip21", t.panelTipUsePause2_Tip);
        t.Tip_22 = Label("Lab_Tip22", t.panelTipUsePause2_Tip);
        t.newAbility = Sprite("NewAbility", t.panelTipUsePause2_Tip);
        // Some tips get both an In and an Out slide, others only In. Each is a separate Position
        // tween on the tip's panel, and none is given an end value here.
        t.ChallengeIn = Slide(t.panelChallenge_StarTip);
        t.ChallengeOut = Slide(t.panelChallenge_StarTip);
        t.CrystalIn = Slide(t.panelCrystal_StarTip);
        t.CrystalOut = Slide(t.panelCrystal_StarTip);
        t.PoliceManIn = Slide(t.panelPolicManTip);
        t.PoliceManOut = Slide(t.panelPolicManTip);
        t.PassLevelIn = Slide(t.panelPassLevel_StarTip);
        t.PassLevelOut = Slide(t.panelPassLevel_StarTip);
        t.UseSeadthIn = Slide(t.panelUseSeadth_Tip);
        t.UseSeadth2In = Slide(t.panelUseSeadth2_Tip);
        t.UseTimePauseIn = Slide(t.panelTipUsePause_Tip);
        t.UseTimePause2In = Slide(t.panelTipUsePause2_Tip);
        t.ReviveIn = Slide(t.Revive_Tip);
    }

    static dfPanel Tip(string name, GameObject parent, string ok, Action click)
    {
        dfPanel p = Panel(name, parent, false);
        Button(ok, p, click);
        return p;
    }

    static dfTweenVector3 Slide(dfPanel panel)
    {
        dfTweenVector3 tween = panel.gameObject.AddComponent<dfTweenVector3>();
        tween.Target = panel;
        tween.MemberName = "Position";
        return tween;
    }

    // The in-level prompt (MessageItem) with its two buttons.
    static void Message(GameObject root)
    {
        // This panel starts visible. Both buttons get xmMessageItemClick instead of a click
        // action.
        dfPanel panel = Panel("MessageItem", root);
        MessageItem message = panel.gameObject.AddComponent<MessageItem>();
        message.panel = panel;
        message.titleLabel = Label("Lab_MessageItemTitle", panel);
        message.messageLabel = Label("Lab_MessageItemText", panel);
        message.leftButton = Button("Btn_MessageLeft", panel);
        message.leftButton.gameObject.AddComponent<xmMessageItemClick>();
        message.rightButton = Button("Btn_MessageRight", panel);
        message.rightButton.gameObject.AddComponent<xmMessageItemClick>();
    }
}
