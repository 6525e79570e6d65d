/*
 * Runs the in-level UI. It switches between the panels in gameUIPanel, indexed by GameUIType, and
 * shows load progress while a scene loads asynchronously. It also handles item use from the HUD.
 * ToPage is the central switch: besides changing visibility, it sets Time.timeScale and the
 * CritterEscape gameplay flags, so HUD runs the game, Pause freezes it and Store turns gameplay
 * off. Each item button decrements a counter in xmGameData, starts a player power and refreshes
 * the counts. With an empty counter it freezes time and opens a MessageItem dialog. The fifth item
 * runs the Delayed countdown, which shares ishasNewOpen and isStopIEnumerator with BuyItem3 and
 * Delayed_200ms.
 */
using UnityEngine;
using System.Collections;

public class xmGameUI : MonoBehaviour
{
    /// <summary>
    /// Values are used as indexes into gameUIPanel. StartTitle is 1, so slot 0 is never chosen by
    /// ToPage, whose loop starts at 1.
    /// </summary>
    public enum GameUIType
    {
        StartTitle = 1,
        HUD,
        Pause,
        Help,
        Store,
        End,
        End2,
        Loading,
        LuckyBox1,
        LuckyBox2,
        StartSelectCtrl,
        startHelp,
        startSuperMsg,
        tipUseLaoGuo,
        tipLevel_23,
        OpenGiftBox
    };
    /// <summary>
    /// Only the first Awake assigns this, so a second xmGameUI in the scene leaves it pointing at
    /// the first one.
    /// </summary>
    public static xmGameUI instance;
    public dfSprite SuperMsgTip;
    public dfPanel HelpPanel;
    /// <summary>
    /// BuyItem5 sets this before it checks the item count, so it becomes true even when no item is
    /// used. Delayed clears it only when its countdown runs out.
    /// </summary>
    public static bool isDisplaying = false;
    public int playingIE_Num = -1;

    public dfProgressBar loadProgress;
    public dfLabel progressTip_Lab;//ProgressTip_Lab
    public dfLabel RomdomLoadTip;
    /// <summary>
    /// AsyncLoadRestart, AsyncLoadMenu and LoadToLevel_Next each pick one entry at random.
    /// Random.Range with int arguments excludes the upper bound, so every index from 0 to Length-1
    /// can be drawn.
    /// </summary>
    public static string[] LoadTips = {
                                          "加速能够使角色和小伙伴们10秒内飞速移动。",
                                          "隐身能够使角色和小伙伴们10秒内持续隐身。",
                                          "巧克力能够使角色10秒内\n变大变强壮，干掉人形敌人！",
                                          "哈利路亚！\n变成超人，进入无敌模式！",
                                          "玩家可以在部分关卡拾取伪装道具\n，伪装成敌人的领导，迷惑敌人！",
                                          "玩家可以在部分关卡拾取毒气道具！\n亲，你放的屁可真臭，怪物都被臭晕了！",
                                          "普通警卫智商最低，大家可不要学\n他哦。但他也是科学家的忠实助手！",
                                          "科学家可以报警，让全地图的警卫\n来抓你，如果你不是亮长今，请尽量避开他。",
                                          "监控机器人可以发出扫描射线，被射线\n扫描到了就会受到攻击，一定要远离射线！",
                                          "警卫队长是所有怪物里最难缠的，\n移动速度特别快，千万不要被抓到了！",
                                          "小心！踩到沼泽玩家会陷进去！\n只有老郭表示毫无压力。",
                                          "只有打开正确的开关，\n通往宝箱的门才会打开！",
                                          "千万不要玩火自焚！\n踩到火苗会引火烧身！",
                                          "激光是个危险的东西！如果不想\n被烧成黑炭的话，千万不要碰到激光！",
                                          "麦咭和大家是好伙伴，\n快点跟随麦咭一起去冒险吧！",
                                          "天天不容易被敌人发现，容易躲\n过敌人视线，不容易被怪物抓住！",
                                          "亮长今和科学家是好朋友，有了\n亮长今，妈妈再也不怕我遇到科学家！",
                                          "奔跑健将！石头比其他角色移动\n速度快20%，不容易被警卫队长抓捕！",
                                          "牛哄哄的老郭不会掉进沼泽哦！",
                                          "小窍门：玩家可以踩下沼泽迅速\n离开，让追捕玩家的怪物掉进沼泽！",
                                          "小提示：玩家可以引诱怪物，迅速\n通过火苗，让怪物被烧死！",
                                          "小提示：玩家可以顺着监控机器人\n扫描的方向移动，躲避机器人的扫描！",
                                          "小提示：沼泽，火苗，自动门，激光，\n不光会作用于玩家，对怪物也会起到作用！",
                                          "小提示：玩家无法通过关卡\n可以使用道具顺利通关！",
                                          "小提示：超人状态下，\n玩家可以免疫一切！横冲直撞！",
                                          "友情提示：巧克力真好，\n但吃完记得买哦~!",
                                          "小提示：玩家在游戏过程中可以\n拾取地上的礼品包，获得特价的商品！",
                                          "小窍门：天天在炫弄的关卡\n更容易获得成就！",
                                          "小窍门：老郭在沼泽地理\n可以行动自如！",
                                          "小提示：小伙伴们会被怪物打死的！\n一定要保护好我们的小伙伴哦！",
                                          "小提示：玩家在使用道具以后，小伙\n伴们也会相应的获得该道具的能力！",
                                          "商店有很多商品供玩家选择，玩家可以\n放心购物，选择喜欢的道具或人物来一起冒险！"
                                      };

    public dfLabel rankTip;//评分提示
    public dfButton MJ_Tip;
    public dfButton GT_Tip;
    public bool isStopIEnumerator = false;
    public bool ishasNewOpen = false;
    public bool is13Gift = false;
    public float countTime1 = -1f;
    public float countTime2 = -1f;
    public float countTime3 = -1f;
    public dfTabstrip tabStrip;

    public GameUIType gameUiType = GameUIType.HUD;

    /// <summary>
    /// Set only by the ToStore overloads that take a fromType, and read by StoreBack. If it was
    /// never set it holds 0, which matches no panel, so ToPage hides every panel from index 1 up.
    /// </summary>
    public GameUIType storeFromType;

    /// <summary>
    /// ToPage indexes this without null checks, so every slot from 1 to the largest GameUIType
    /// value must be assigned. ShowTitle, SetPage and ShowEnd skip null slots.
    /// </summary>
    public dfPanel[] gameUIPanel;

    public dfButton pauseMusicBt;
    public dfButton pauseAudioBt;

    //UI
    public dfLabel UIItem1Number;
    public dfLabel UIItem2Number;
    public dfLabel UIItem3Number;
    public dfLabel UIItem4Number;
    public dfLabel UIItem5Number;

    public dfPanel topPanel;
    public dfPanel buttomPanel;
    public xmHatPowerSlider hatSlider;

    /// <summary>
    /// Set by any successful BuyItem call. The usedItemNum counters below count uses per button,
    /// not per xmGameData counter.
    /// </summary>
    public bool usedProps = false;

    public int usedItem1Num = 0;
    public int usedItem2Num = 0;
    public int usedItem3Num = 0;
    public int usedItem4Num = 0;
    public int usedItem5Num = 0;

    /// <summary>
    /// Price and evaluation tables are filled before InitTitle and InitMenu run, and the item
    /// labels are written from xmGameData before the first frame.
    /// </summary>
    void Awake()
    {
        if (instance == null)
            instance = this;
        // Hidden here so that DisPlaySuperTip, started from InitMenu, is the only thing that shows
        // it.
        SuperMsgTip.IsVisible = false;
        //价格表初始化
        xmGameData.InitPrice();
        //评价表初始化
        xmGameData.InitEvaluate();

        InitTitle();
        InitMenu();
        UpdateItemUI();

        CritterEscape.ResetLevelStats();
    }

    void Start()
    {
        MJ_Tip.IsVisible = false;
        GT_Tip.IsVisible = false;
        CritterEscape.SetThemeToBase();

        xmGameData.isPauseTime1 = false;
    }

    /// <summary>
    /// Chapter 0, and levels that have an entry in titleByLevel, open on the title panel with
    /// timeScale 0, so play stays frozen until ToPage(HUD) or CtrTime sets it back to 1. Other
    /// levels go straight to the HUD.
    /// </summary>
    void InitTitle()
    {
        //初次进入子关卡版 1-1
        if (xmGameData.selectChapterNum == 0)
        {
            ShowTitle();
            Time.timeScale = 0.0f;
        }
        else
        {
            if (xmGameData.titleByLevel.ContainsKey(xmGameData.selectLevelNum))
            {
                ShowTitle();
                Time.timeScale = 0.0f;
            }
            else
            {
                topPanel.IsVisible = true;
                buttomPanel.IsVisible = true;
                ToPage(GameUIType.HUD);
            }

        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts muted. Writing the
        // value back turns any nonzero value into 1.
        if (PlayerPrefs.GetInt("musicvolume") == 0)
        {
            pauseMusicBt.Opacity = 0.5f;
            PlayerPrefs.SetInt("musicvolume", 0);
            CritterEscape.DisableMusic();
            CritterEscape.IsMuted = true;
        }
        else 
        {
            pauseMusicBt.Opacity = 1f;
            PlayerPrefs.SetInt("musicvolume", 1);
            CritterEscape.EnableMusic();
            CritterEscape.IsMuted = false;
        }
    }

	
    /// <summary>
    /// Only waits two seconds of scaled time and changes nothing.
    /// </summary>
    IEnumerator ToLoading()
    {
        yield return new WaitForSeconds(2f);
    }

    //Restart
    public void ReStartLoad()
    {
        ToPage(GameUIType.Loading);
        StartCoroutine(AsyncLoadRestart());
    }

    /// <summary>
    /// Reloads the scene that is loaded now. Each frame the progress bar and label are updated:
    /// progress 0.456 shows as 45, since the value is floored after scaling by 100.
    /// </summary>
    public IEnumerator AsyncLoadRestart()
    {
        AsyncOperation async = Application.LoadLevelAsync(Application.loadedLevel);
        RomdomLoadTip.Text = LoadTips[Random.Range(0, LoadTips.Length)];
        while (!async.isDone)
        {
            loadProgress.Value = async.progress;
            progressTip_Lab.Text = "加载" + Mathf.Floor(loadProgress.Value * 100) + "%";
            yield return null;
        }
    }

    //LoadMenu
    public void LoadMenu()
    {
        ToPage(GameUIType.Loading);
        StartCoroutine(AsyncLoadMenu());
    }

    IEnumerator AsyncLoadMenu()
    {
        AsyncOperation async = Application.LoadLevelAsync("Menu");
        RomdomLoadTip.Text = LoadTips[Random.Range(0, LoadTips.Length)];
        while (!async.isDone)
        {
            loadProgress.Value = async.progress;
            progressTip_Lab.Text = "加载" + Mathf.Floor(loadProgress.Value * 100) + "%";
            yield return null;
        }
    }

    //LoadLevel
    public IEnumerator LoadToLevel_Next(string str)
    {
        AsyncOperation async = Application.LoadLevelAsync(str);
        RomdomLoadTip.Text = LoadTips[Random.Range(0, LoadTips.Length)];
        while (!async.isDone)
        {
            loadProgress.Value = async.progress;
            progressTip_Lab.Text = "加载" + Mathf.Floor(loadProgress.Value * 100) + "%";
            yield return null;
        }
    }

    /// <summary>
    /// MJ_Tip stays visible until HideMJ_Tip runs.
    /// </summary>
    public void PopupTipUseLG()
    {
        ToPage(GameUIType.tipUseLaoGuo);
        MJ_Tip.IsVisible = true;
    }

    /// <summary>
    /// Unlike ToPage(HUD), this shows the HUD panel without hiding other panels or touching the
    /// CritterEscape gameplay flags.
    /// </summary>
    public void CtrTime()
    {
        Time.timeScale = 1;
        instance.gameUIPanel[(int)GameUIType.HUD].IsVisible = true;
    }

    void HideMJ_Tip()
    {
        MJ_Tip.IsVisible = false;
    }

    /// <summary>
    /// Toggles the stored music setting and applies it. The two states match the ones InitTitle
    /// restores at startup.
    /// </summary>
    public void PauseMusic() 
    {
        if (PlayerPrefs.GetInt("musicvolume") == 0)
        {
            pauseMusicBt.Opacity = 1f;
            PlayerPrefs.SetInt("musicvolume", 1);
            CritterEscape.EnableMusic();
            CritterEscape.IsMuted = false;
        }
        else
        {
            pauseMusicBt.Opacity = 0.5f;
            PlayerPrefs.SetInt("musicvolume", 0);
            CritterEscape.DisableMusic();
            CritterEscape.IsMuted = true;
        }
    }
    /// <summary>
    /// Label N shows xmGameData.gameItemNNum. The BuyItem buttons consume counters in a different
    /// order, for example BuyItem1 uses gameItem2Num.
    /// </summary>
    public void UpdateItemUI()
    {
        UIItem1Number.Text = xmGameData.gameItem1Num.ToString();
        UIItem2Number.Text = xmGameData.gameItem2Num.ToString();
        UIItem3Number.Text = xmGameData.gameItem3Num.ToString();
        UIItem4Number.Text = xmGameData.gameItem4Num.ToString();
        UIItem5Number.Text = xmGameData.gameItem5Num.ToString();
    }

    /// <summary>
    /// Hides every panel, slot 0 included, before showing the title. Time and gameplay flags are
    /// left to the caller.
    /// </summary>
    public void ShowTitle()
    {
        for (int i = 0; i < gameUIPanel.Length; i++)
        {
            if (gameUIPanel[i] != null)
                gameUIPanel[i].IsVisible = false;
        }
        gameUIPanel[(int)GameUIType.StartTitle].IsVisible = true;
    }

    void SetPage(int toPage)
    {
        for (int i = 0; i < gameUIPanel.Length; i++)
        {
            if (gameUIPanel[i] != null)
                gameUIPanel[i].IsVisible = false;
        }
        gameUIPanel[toPage].IsVisible = true;
    }

    /// <summary>
    /// Only the panel whose index equals the type stays visible. After that, HUD restores full time
    /// and active gameplay, Pause freezes time and clears both flags, and Store runs time at 1 with
    /// gameplay off. Loading and every other type change only visibility.
    /// </summary>
    public void ToPage(GameUIType type)
    {
        for (int i = 1; i < gameUIPanel.Length; i++)
        { 
            if (i == (int)type)
                gameUIPanel[i].IsVisible = true;
            else
                gameUIPanel[i].IsVisible = false;
        }

        if (type == GameUIType.HUD)
        {
            CritterEscape.GameplayActive = true;
            CritterEscape.GameplayEnded = false;
            
            if (Time.timeScale != 1.0f)
                Time.timeScale = 1.0f;
        }
        else if (type == GameUIType.Pause)
        {
            if (CritterEscape.GameplayActive)
            {
                CritterEscape.GameplayActive = false;
            }
            if (CritterEscape.GameplayEnded)
            {
                CritterEscape.GameplayEnded = false;
            }

            // Update sets a tiny timeScale before it calls this, so the check fails there and the
            // tiny value is kept instead of 0.
            if (Time.timeScale == 1.0f)
            {
                Time.timeScale = 0.0f;
            }
        }
        else if (type == GameUIType.Store)
        {
            if (Time.timeScale != 1.0f)
                Time.timeScale = 1.0f;
            if (CritterEscape.GameplayActive)
            {
                CritterEscape.GameplayActive = false;
            }
        }
        else if (type == GameUIType.Loading)
        {

        }
    }

    /// <summary>
    /// Chapter 0 hides the top and bottom bars. Any other chapter shows them and may show the super
    /// tip.
    /// </summary>
    public void InitMenu()
    {
        //初次进入子关卡版 1-1
        if (xmGameData.selectChapterNum == 0)
        {
            topPanel.IsVisible = false;
            buttomPanel.IsVisible = false;
        }
        else
        {
            topPanel.IsVisible = true;
            buttomPanel.IsVisible = true;
            StartCoroutine(DisPlaySuperTip());
        }        
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so when InitTitle has frozen time the tip stays up until
    /// time runs again.
    /// </summary>
    IEnumerator DisPlaySuperTip() 
    {
        if (CritterEscape.isDisplaySuperMsg)
        {
            SuperMsgTip.IsVisible = true;
            yield return new WaitForSeconds(8f);
            SuperMsgTip.IsVisible = false;        
        }
    }

    //存储的界面调用  进入商店 fromType
    public void ToStore(GameUIType fromType)
    {
        storeFromType = fromType;
        ToPage(GameUIType.Store);
    }

    //默认ToStore界面 hud界面调用 000
    public void ToStore(Menu.StorePageType storeType)
    {
        tabStrip.SelectedIndex = (int)storeType;
        ToPage(GameUIType.Store);
    }

    //道具栏界面调用 进入商店 000
    public void ToStore_2(Menu.StorePageType storeType)
    {
        tabStrip.SelectedIndex = (int)storeType;
        gameUIPanel[(int)GameUIType.Store].IsVisible = true;

    }

    //游戏特价包界面调用 进入商店 fromType
    public void ToStore(GameUIType fromType, Menu.StorePageType storeType)
    {
        storeFromType = fromType;
        tabStrip.SelectedIndex = (int)storeType;
        ToPage(GameUIType.Store);
    }

    public void StoreBack()
    {
        ToPage(storeFromType);
    }

    /// <summary>
    /// Hides all panels, waits briefly, opens the end animation and plays a sound. After two more
    /// seconds it computes the rank, then shows the End panel with the main camera disabled. These
    /// waits count scaled time, so they stall while time is frozen.
    /// </summary>
    public IEnumerator ShowEnd()
    {
        for (int i = 0; i < gameUIPanel.Length; i++)
        {
            if (gameUIPanel[i] != null)
                gameUIPanel[i].IsVisible = false;
        }
        yield return new WaitForSeconds(0.01f);

        if (xmGameEnd.instance.anim != null)
            xmGameEnd.instance.anim.SetBool("open", true);
        CritterEscape.PlaySound(CritterEscape.sOpenTrunk, Vector3.zero);

        yield return new WaitForSeconds(2f);

        int allStars = xmGameData.GetAllLevelStars();
        // Draws a value around allStars*10000/383 and shows it divided by 100. For 100 stars: the range is
        // (2604, 2630), giving about 26.04%–26.29%.
        int rankHundredths = Random.Range((int)(allStars * 10000d / 383d - 6.527415143603133), (int)(allStars * 10000d / 383d + 19.5822454308094));
        double rankPercent = rankHundredths * 0.01;
        //存储排名

        if (xmGameData.temp_GetStars < xmGameData.GetAllLevelStars())
        {
            rankTip.Text = "" + rankPercent + "%";
        }
        else
        {
            if (rankPercent < xmGameData.temp_Rank_Num)
            {
                rankTip.Text = "" + xmGameData.temp_Rank_Num + "%";
            }
            else
            {
                rankTip.Text = "" + rankPercent + "%";
            }
        }
        // Records the current star total and keeps temp_Rank_Num as the highest rank drawn so far.
        xmGameData.temp_GetStars = xmGameData.GetAllLevelStars();
        if (xmGameData.temp_Rank_Num < rankPercent)
        {
            xmGameData.temp_Rank_Num = rankPercent;
        }
        gameUIPanel[(int)GameUIType.End].IsVisible = true;
        Camera.main.enabled = false;
        xmGameEnd.instance.Init();
        CritterEscape.PlaySound(CritterEscape.sCompleteLevel, Vector3.zero);
    }

    /// <summary>
    /// The first time the chapter-5 entry at GetChapterLevelNum(5) is 0, it adds 25 to
    /// currentCrystal and sets that entry to 5 in both chapter-5 arrays. currentCrystal is a
    /// string, so int.Parse throws if it does not hold a number. After that, the selected chapter
    /// level is marked 1 and the data is saved.
    /// </summary>
    public IEnumerator ShowEnd2()
    {
        for (int i = 0; i < gameUIPanel.Length; i++)
        {
            if (gameUIPanel[i] != null)
                gameUIPanel[i].IsVisible = false;
        }
        yield return new WaitForSeconds(0.01f);
        gameUIPanel[(int)GameUIType.End2].IsVisible = true;
        Camera.main.enabled = false;
        //支线关卡是否过
        if (xmGameData.level5StarNum[xmGameData.GetChapterLevelNum(5)] == 0)
        {
            xmGameData.currentCrystal = (int.Parse(xmGameData.currentCrystal) + 25).ToString();
            xmGameData.level5StarNum[xmGameData.GetChapterLevelNum(5)] = 5;
            xmGameData.chapter5LevelDatas[xmGameData.GetChapterLevelNum(5)] = 5;
        }
        xmGameData.level5StarNum[xmGameData.selectChapterLevelNum] = 1;

        xmGameData.SaveLevelData();
    }

    /// <summary>
    /// Callback for the dialog's first button: it restores normal time and gameplay and closes the
    /// dialog.
    /// </summary>
    void Close()
    {
        Time.timeScale = 1f;
        CritterEscape.GameplayActive = true;
        MessageItem.instance.Close();

    }
    /// <summary>
    /// Callback for the dialog's second button: it opens the items tab with HUD as the return page.
    /// ToPage(Store) sets time back to 1.
    /// </summary>
    void BuyMoreItems()
    {
        MessageItem.instance.Close();
        instance.ToStore(GameUIType.HUD, Menu.StorePageType.items);
    }

    /// <summary>
    /// No item can be used while MightyMuck is active. This button consumes gameItem2Num and starts
    /// the ghost power.
    /// </summary>
    public void BuyItem1()
    {
        if (CritterEscape.Player.MightyMuckActive == true)
            return;

        if (xmGameData.gameItem2Num > 0)
        {
            xmGameData.gameItem2Num--;
            usedItem1Num++;
            CritterEscape.Player.ActivateGhost();
            instance.UpdateItemUI();
            usedProps = true;
        }
        else
        {
            if (MessageItem.instance != null)
            {
                // A tiny positive scale, effectively frozen. ToPage(Pause) leaves it unchanged
                // because it only acts on a scale of exactly 1. Without a MessageItem instance, an
                // empty counter does nothing.
                Time.timeScale = 0.00000000000000001f;
                CritterEscape.GameplayActive = false;
                MessageItem.instance.Init("", "道具不足\n是否进入商店购买", "返回", "确定", Close, BuyMoreItems);
            }
        }
    }
    /// <summary>
    /// Consumes gameItem3Num and starts InfiniHulk. The empty case matches BuyItem1.
    /// </summary>
    public void BuyItem2()
    {
        if (CritterEscape.Player.MightyMuckActive == true)
            return;

        if (xmGameData.gameItem3Num > 0)
        {
            xmGameData.gameItem3Num--;
            usedItem2Num++;
            usedProps = true;

            CritterEscape.Player.ActivateInfiniHulk();
            instance.UpdateItemUI();
        }
        else
        {
            if (MessageItem.instance != null)
            {
                Time.timeScale = 0.00000000000000001f;
                CritterEscape.GameplayActive = false;
                MessageItem.instance.Init("", "道具不足\n是否进入商店购买", "返回", "确定", Close, BuyMoreItems);
            }
        }
    }
    /// <summary>
    /// Consumes gameItem4Num and starts MightyMuck. While that power is active, every BuyItem call
    /// returns at once.
    /// </summary>
    public void BuyItem3()
    {
        if (CritterEscape.Player.MightyMuckActive == true)
            return;
        if (xmGameData.gameItem4Num > 0)
        {
            usedProps = true;
            xmGameData.gameItem4Num--;
            usedItem3Num++;
            // When a Delayed freeze is running, the pause is lifted and NPCs come back before the
            // power starts. ishasNewOpen and isStopIEnumerator are not touched, so the countdown
            // keeps running.
            if (ishasNewOpen)
            {
                DRAMERIO_PauseTimeCtr.instance.PauseTimeOff_DRAMERIO();
                CtrlNPC.Instance.EnableNPCs();
            }
            CritterEscape.Player.ActivateMightyMuck();
            //角色变大
            instance.UpdateItemUI();

        }
        else
        {
            if (MessageItem.instance != null)
            {
                Time.timeScale = 0.00000000000000001f;
                CritterEscape.GameplayActive = false;
                MessageItem.instance.Init("", "道具不足\n是否进入商店购买", "返回", "确定", Close, BuyMoreItems);
            }
        }

    }
    /// <summary>
    /// Consumes gameItem1Num and starts Lightning.
    /// </summary>
    public void BuyItem4()
    {
        if (CritterEscape.Player.MightyMuckActive == true)
            return;

        if (xmGameData.gameItem1Num > 0)
        {
            usedProps = true;
            xmGameData.gameItem1Num--;
            usedItem4Num++;
            CritterEscape.Player.ActivateLightning();
            instance.UpdateItemUI();

        }
        else
        {
            if (MessageItem.instance != null)
            {
                Time.timeScale = 0.00000000000000001f;
                CritterEscape.GameplayActive = false;
                MessageItem.instance.Init("", "道具不足\n是否进入商店购买", "返回", "确定", Close, BuyMoreItems);
            }
        }

    }

    /// <summary>
    /// Time-freeze countdown of the given seconds in 0.1 s steps. It ends when the count runs out or when
    /// isStopIEnumerator is set or ishasNewOpen is cleared from outside.
    /// </summary>
    public IEnumerator Delayed(int seconds) //每调用一次计时器归零
    {
        // Records whether the loop ended because the count ran out. Only that case restores the
        // pause, NPCs and traps below.
        bool isStop = false;
        DRAMERIO_PauseTimeCtr.instance.PauseTimeOn_DRAMERIO();
        if (CtrlNPC.Instance != null)
            CtrlNPC.Instance.DisEnableNPCs();
        float remaining = seconds;
        ishasNewOpen = true;
        if (CtrlMultedOpen.Instance != null)
        {
            CtrlMultedOpen.Instance.DisEn_();
            if (CtrlFireOpen.Instance != null)
            {
                CtrlFireOpen.Instance.DisEn_1();
            }
            // During the freeze, a laser grid found as the parent of the first boxCol gets
            // Duration 100. The restore step below sets it back to 0.75.
            if (CtrlMultedOpen.Instance.boxCol[0].transform.parent.name == "LASERGRID")
            {
                Trap_LaserGrid.Duration = 100f;
            }
        }
        // Each pass takes 0.1 s of scaled time, so 10 seconds is about 100 passes. Clearing
        // ishasNewOpen from outside, as Delayed_200ms does, ends the loop without restoring
        // anything.
        while (!isStopIEnumerator && ishasNewOpen)
        {
            yield return new WaitForSeconds(0.1f);

            remaining -= 0.1f;
            if (remaining <= 0)
            {
                isStopIEnumerator = true;
                isDisplaying = false;
            }
        }
        if (isStopIEnumerator)
        {
            isStop = true;
        }

        // Both flags are reset so that the next call starts a fresh countdown.
        isStopIEnumerator = false;
        ishasNewOpen = false;
        if (isStop)
        {
            DRAMERIO_PauseTimeCtr.instance.PauseTimeOff_DRAMERIO();
            // NPCs come back here only while CtrlCam's camera is disabled.
            if (CtrlCam.instance.cam.enabled == false && CtrlNPC.Instance != null)
            {
                CtrlNPC.Instance.EnableNPCs();
            }
            if (CtrlMultedOpen.Instance != null)
            {
                CtrlMultedOpen.Instance.En_();
                if (CtrlFireOpen.Instance != null)
                {
                    CtrlFireOpen.Instance.En_1();
                }
                if (CtrlMultedOpen.Instance.boxCol[0].transform.parent.name == "LASERGRID")
                {
                    Trap_LaserGrid.Duration = 0.75f;
                }
            }
        }
    }

    /// <summary>
    /// Stops a Delayed run started by name. The stopped run does not reach its restore step, so the
    /// flag is cleared after 0.3 s of scaled time.
    /// </summary>
    IEnumerator Delayed_200ms()
    {
        StopCoroutine("Delayed");

        yield return new WaitForSeconds(0.3f);

        ishasNewOpen = false;
    }

    /// <summary>
    /// StopCoroutine with a name stops only runs started by name, which is how this method starts
    /// Delayed. A run stopped this way leaves the time pause on and ishasNewOpen true. The new run
    /// switches the pause on again and counts 20 seconds when rolesPlayerHave[7] is 7, otherwise
    /// 10.
    /// </summary>
    public void BuyItem5()
    {
        if (CritterEscape.Player.MightyMuckActive == true)
            return;
        isDisplaying = true;
        if (xmGameData.gameItem5Num > 0)
        {
            usedProps = true;
            xmGameData.gameItem5Num--;
            usedItem5Num++;

            if (ishasNewOpen)
            {
                StopCoroutine("Delayed");
            }

            if (xmGameData.rolesPlayerHave[7] == 7)
            {
                StartCoroutine("Delayed", 20);
            }
            else
            {
                StartCoroutine("Delayed", 10);
            }
            instance.UpdateItemUI();

        }
        else
        {
            if (MessageItem.instance != null)
            {
                Time.timeScale = 0.00000000000000001f;
                CritterEscape.GameplayActive = false;
                MessageItem.instance.Init("", "道具不足\n是否进入商店购买", "返回", "确定", Close, BuyMoreItems);
            }
        }
    }

    /// <summary>
    /// Escape or the Menu key saves level data on every press, but pauses only while gameplay is
    /// active.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
            xmGameData.SaveLevelData();
            if (CritterEscape.GameplayActive)
            {
                Time.timeScale = 0.00000000000000001f;
                CritterEscape.GameplayActive = false;
                ToPage(GameUIType.Pause);
            }
        }
    }

    public void HelpPanelCtrOn()
    {
        HelpPanel.IsVisible = true;
    }

    public void HelpPanelCtrOff()
    {
        HelpPanel.IsVisible = false;
    }
    /// <summary>
    /// Calls ShowToast on the current Android activity through JNI, which needs the Android player.
    /// The using block disposes the class reference.
    /// </summary>
    void BuySuccess()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("ShowToast", "购买成功");
        }
    }
}
