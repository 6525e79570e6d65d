// Menu scene: chapter cards, level select, store, options, activation and sign-up, internet check, ads and analytics.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class MenuTests
{
    // A first start with the given progress, then the menu.
    static void Open(Action save = null)
    {
        Play.Fresh();
        if (save != null) save();
        Play.Load("Menu");
    }

    // Steps frames (real time passing too) until the answer from the local server has been handled.
    static void Until(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            Host.Step();
            Thread.Sleep(10);
        }
        Assert.True(done(), "no answer");
    }

    // Types into a text box and taps the button beside it.
    static void Enter(string box, string text, string button)
    {
        Play.Get<dfTextbox>(box).Text = text;
        Play.Click(button);
    }

    // Idols earned level by level through chapters 1 to 3, three a level.
    static void Stars(int count)
    {
        int[][] chapters = { xmGameData.level1StarNum, xmGameData.level2StarNum, xmGameData.level3StarNum };
        for (int i = 0; i < 108; i++) chapters[i / 36][i % 36 + 1] = Math.Min(3, Math.Max(0, count - i * 3));
    }

    // Chapter cards show locks and stars, open a chapter or training, and a locked card starts an unpaid purchase.
    [Fact]
    public void ChapterCardsOpenChaptersTrainingAndUnpaidPurchase()
    {
        Open(() => { xmGameData.level1StarNum[1] = 3; xmGameData.level1StarNum[2] = 2; });
        Play.Click("Btn_Play");
        Assert.Equal("5/108", Play.Text("Lab_ChapterStars1"));
        Assert.Equal("初入密室", Play.Text("Lab_ChapterName1"));
        Assert.True(Play.Visible("ChapterLock2"));
        Assert.Equal("70个神像开启本章", Play.Text("Lab_ChapterLock2"));
        Play.Click("Chapter2");
        Assert.Contains("NormalPay(7)", AndroidJavaObject.CallLog);
        Play.Run(1f);
        Assert.NotEqual(5, xmGameData.chapterLocks[2]);
        Assert.True(Play.Visible("ChapterLock2"));
        Play.Click("Chapter1");
        Assert.True(Play.Visible("LevelPage"));
        Assert.Equal("初入密室", Play.Text("Lab_LevelChapter"));
        Play.Click("Btn_LevelBack");
        Play.Click("Chapter0");
        Play.Run(1f);
        Assert.Equal("Level121", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    // Level buttons show number, lock and stars; arrows follow the page; help shows its page; a click loads the level.
    [Fact]
    public void LevelSelectShowsLocksStarsArrowsAndLoadsLevel()
    {
        Open(() => { xmGameData.level1StarNum[1] = 2; xmGameData.chapter1LevelDatas[2] = 5; });
        Play.Click("Btn_Help");
        Assert.Equal("1/6", Play.Text("Lab_HelpPage"));
        Play.Click("Btn_HelpRight");
        Assert.Equal("2/6", Play.Text("Lab_HelpPage"));
        Play.Click("Btn_HelpBack");
        Play.Click("Btn_Play");
        Play.Click("Chapter1");
        Assert.Equal("01", Play.Text("Lab_LevelItem1"));
        Assert.Equal(new[] { 1f, 1f, 0.5f }, new[] { 1, 2, 3 }.Select(s => Play.Get<dfSprite>("Star1_" + s).Opacity));
        Assert.Equal("egg", Play.Get<dfButton>("Btn_LevelItem2").BackgroundSprite);
        Assert.Equal("egg2", Play.Get<dfButton>("Btn_LevelItem3").BackgroundSprite);
        Assert.False(Play.Visible("Lab_LevelItem3"));
        Play.Run(1.2f);
        Assert.False(Play.Visible("Btn_Left"));
        Play.Click("Btn_Right");
        Play.Run(1.2f);
        Assert.True(Play.Visible("Btn_Left"));
        Play.Click("Btn_LevelItem3");
        Play.Run(0.5f);
        Assert.Equal("Menu", Application.loadedLevelName);
        Play.Click("Btn_LevelItem2");
        Play.Run(1f);
        Assert.Equal("Level2", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    // Store labels and tabs; a character bought through the store's success path is paid in coins, owned and chosen; its card follows.
    [Fact]
    public void StoreShowsPricesAndSellsCharacterForCoins()
    {
        Open(() => xmGameData.currentCoins = "1000");
        Play.Click("Btn_Store");
        Assert.Equal("1000", Play.Text("Lab_Coins"));
        Assert.Equal("0", Play.Text("Lab_Crystals"));
        Assert.Equal(new[] { "加速", "5" }, new[] { Play.Text("Lab_StoreItemName1"), Play.Text("Lab_StoreItemNum1") });
        Assert.Equal(new[] { "600宝石", "10元" }, new[] { Play.Text("Lab_CrystalPack2"), Play.Text("Lab_CrystalPrice2") });
        Assert.Equal(new[] { "3000金币", "20元" }, new[] { Play.Text("Lab_CoinPack3"), Play.Text("Lab_CoinPrice3") });
        Assert.True(Play.Visible("StoreItems") && !Play.Visible("StoreCharacters") && !Play.Visible("StoreCoins"));
        Play.Click("Tab_Characters");
        Assert.True(Play.Visible("CharacterLock2") && !Play.Visible("StoreItems"));
        Play.Click("Btn_BuyCharacter2");
        Play.Run(0.5f);
        Assert.Equal(5, xmGameData.rolesPlayerHave[2]);
        Assert.Equal("112", Play.Text("Lab_Coins"));
        Assert.Equal("已解锁", Play.Text("Lab_CharacterState2"));
        Assert.False(Play.Visible("Btn_BuyCharacter2"));
        Assert.True(Play.Visible("Btn_UseCharacter2"));
        Assert.False(Play.Visible("CharacterLock2"));
        Assert.Equal("112", PlayerPrefs.GetString("Coins"));
        Play.Click("Btn_UseCharacter2");
        Play.Run(0.5f);
        Assert.Equal(2, xmGameData.selectPlayerId);
        Assert.True(Play.Visible("Btn_UseCharacter1") && !Play.Visible("Btn_UseCharacter2"));
        Assert.False(Play.Visible("Lab_CharacterUsing1"));
        Assert.Equal("0,5,7", PlayerPrefs.GetString("Roles").Substring(0, 5));
    }

    // Control-mode look, music button look and the quit dialog.
    [Fact]
    public void OptionsShowControlModeMusicAndQuitDialog()
    {
        Open();
        Play.Click("Btn_Options");
        Assert.Equal("1.2Start Page_Set up3", Play.Get<dfButton>("Btn_OptJoystick").BackgroundSprite);
        Play.Click("Btn_OptPath");
        Assert.Equal("1.2Start Page_Set up4", Play.Get<dfButton>("Btn_OptJoystick").BackgroundSprite);
        Assert.Equal("1.2Start Page_Set up1", Play.Get<dfButton>("Btn_OptPath").BackgroundSprite);
        Assert.Equal("Option(2)", Play.Get<dfButton>("Btn_OptMusic").BackgroundSprite);
        Play.Click("Btn_OptMusic");
        Assert.Equal("Option(1)", Play.Get<dfButton>("Btn_OptMusic").BackgroundSprite);
        Assert.Equal(1, PlayerPrefs.GetInt("musicvolume"));
        Play.Click("Btn_OptionsBack");
        GUI.Clicked = "确定";
        Host.Step();
        Play.Click("Btn_Quit");
        Assert.True(Play.Get<QuitCtrl>("QuitCtrl").canShow);
        Assert.False(Host.QuitRequested);
        GUI.Clicked = "返回";
        Host.Step();
        Assert.False(Play.Get<QuitCtrl>("QuitCtrl").canShow);
        Assert.False(Host.QuitRequested);
        Play.Click("Btn_Quit");
        GUI.Clicked = "确定";
        Host.Step();
        Assert.True(Host.QuitRequested);
    }

    // An activation code and a sign-up go to the payment stand-in, are refused, and the message page says so.
    [Fact]
    public void ActivationCodeAndSignUpAreRefused()
    {
        Open();
        Enter("Txt_ActiveCode", "GIFT2014", "Btn_ActiveCode");
        Until(() => Play.Visible("MessagePage"));
        Assert.Equal("激活码错误！", Play.Text("Lab_MessageTitle"));
        Assert.Equal("激活码不存在或已被使用", Play.Text("Lab_MessageText"));
        Assert.Equal("0", xmGameData.currentCoins);
        Play.Click("Btn_MessageOK");
        Enter("Txt_Phone", "13800138000", "Btn_Sign");
        Until(() => Play.Visible("MessagePage"));
        Assert.Equal("抱歉,未发现活动！", Play.Text("Lab_MessageText"));
        Play.Click("Btn_MessageOK");
        Assert.True(Play.Visible("Btn_Sign"));
        Assert.False(PlayerPrefs.HasKey("Signed"));
        Assert.DoesNotContain(AndroidJavaObject.CallLog, c => c.StartsWith("CompleteGame"));
    }

    // The internet check at menu start reaches the payment stand-in; an unreachable server reads as offline.
    [Fact]
    public void InternetCheckReachesServer()
    {
        string server = null;
        InternetTest.Internet_Ok = true;
        try
        {
            Open(() => { server = WWW.Proxy; WWW.Proxy = "http://127.0.0.1:1"; });
            Until(() => !InternetTest.Internet_Ok);
        }
        finally { if (server != null) WWW.Proxy = server; }
        Play.Load("Menu");
        Until(() => InternetTest.Internet_Ok);
        lock (PaymentServer.Received)
            Assert.Contains(PaymentServer.Received, m => m.Contains("LotteryActivity") && m.Contains("\"phone\":\"10000000000\""));
    }

    // Ad and analytics calls reach the Android activity stand-in.
    [Fact]
    public void AdsAndAnalyticsReachAndroidActivity()
    {
        Open();
        new GameObject("Ads").AddComponent<WanDouJiaAdsManager>();
        GUI.Clicked = "ShowAppWall";
        Host.Step();
        WanDouJiaAdUnionIns.Instance.InitWdjUnionIns();
        WanDouJiaAdUnionIns.Instance.ShowFullScreenAds();
        xmAnalysis.tw_FirstOpen();
        xmAnalysis.tw_OnEventGetProps(2, 5);
        Assert.Equal(new[] { "ShowAppWallAds()", "ShowFullScreenAds()", "FirstInit(" + SystemInfo.deviceUniqueIdentifier + ")",
            "OnEventGetProps(99, 99, 2, 5, 1)" }, AndroidJavaObject.CallLog);
    }

    // Rule: sign-up checks the network and the phone number (11 digits) before asking the server.
    [Fact]
    public void SignUpChecksNetworkAndPhoneNumber()
    {
        Open();
        foreach (string phone in new[] { "", "1391234567", "139123456789" })
        {
            Enter("Txt_Phone", phone, "Btn_Sign");
            Assert.True(Play.Visible("MessagePage"));
            Assert.Equal("抱歉,输入的手机号码错误", Play.Text("Lab_MessageText"));
            Play.Click("Btn_MessageOK");
        }
        Application.internetReachability = NetworkReachability.NotReachable;
        Enter("Txt_Phone", "13912345678", "Btn_Sign");
        Assert.Equal("无法连接网络！", Play.Text("Lab_MessageText"));
        Assert.False(Menu.instance.isSigning);
        lock (PaymentServer.Received)
            Assert.DoesNotContain(PaymentServer.Received, m => m.Contains("139123456"));
    }

    // Rule: chapter 5 levels open at 25 idols each; the label tells how many the next one needs; only its 15 buttons show.
    [Fact]
    public void ChapterFiveStarGate()
    {
        foreach (int stars in new[] { 60, 75 })
        {
            Open(() => { Stars(stars); xmGameData.level5StarNum[1] = 1; });
            Play.Click("Btn_Play");
            Play.Click("Chapter5");
            int open = stars / 25;
            Assert.Equal("开启下一关需要：" + (25 * (open + 1) - stars), Play.Text("Lab_Chapter5Need"));
            Assert.Equal("egg", Play.Get<dfButton>("Btn_LevelItem" + open).BackgroundSprite);
            Assert.Equal("egg2", Play.Get<dfButton>("Btn_LevelItem" + (open + 1)).BackgroundSprite);
            Assert.False(Play.Visible("Lab_LevelItem" + (open + 1)));
            Assert.Equal(new[] { false, true, false }, new[] { 1, 2, 3 }.Select(s => Play.Visible("Star1_" + s)));
            Assert.Equal(new[] { 1f, 0.5f }, new[] { 1, 2 }.Select(l => Play.Get<dfSprite>("Star" + l + "_2").Opacity));
            Assert.True(Play.Visible("Btn_LevelItem15"));
            Assert.False(Play.Visible("Btn_LevelItem16"));
            Play.Run(1.2f);
            Assert.True(Play.Visible("NeedStarsBg"));
        }
        Play.Click("Btn_LevelItem4");
        Play.Run(0.5f);
        Assert.Equal("Menu", Application.loadedLevelName);
        Play.Click("Btn_LevelItem3");
        Play.Run(1f);
        Assert.Equal("Level111", Application.loadedLevelName);
    }

    // Rule: chapters 2, 3 and 4 open at 70, 150 and 230 idols with their first level; one idol less keeps the lock.
    [Fact]
    public void ChaptersUnlockAtIdolThresholds()
    {
        int[] thresholds = { 0, 0, 70, 150, 230 };
        for (int c = 2; c <= 4; c++)
        {
            Open(() => Stars(thresholds[c] - 1));
            Play.Click("Btn_Play");
            Assert.True(Play.Visible("ChapterLock" + c));
            Assert.Equal(thresholds[c] + "个神像开启本章", Play.Text("Lab_ChapterLock" + c));
            Open(() => Stars(thresholds[c]));
            Play.Click("Btn_Play");
            Assert.False(Play.Visible("ChapterLock" + c));
            Assert.Equal("0/" + xmGameData.chapterLevelNums[c] * 3, Play.Text("Lab_ChapterStars" + c));
            Play.Click("Chapter" + c);
            Assert.Equal("egg", Play.Get<dfButton>("Btn_LevelItem1").BackgroundSprite);
            Assert.Equal("egg2", Play.Get<dfButton>("Btn_LevelItem2").BackgroundSprite);
        }
    }

    // Rule: packs and chapters only reach the payment stand-in and stay unpaid; a crystal character needs the crystals; only a success call pays.
    [Fact]
    public void PaymentStandInStaysUnpaid()
    {
        Open();
        Play.Click("Btn_Store");
        foreach (string b in new[] { "Tab_Coins", "Btn_BuyCoin1", "Btn_BuyCoin2", "Btn_BuyCoin3", "Tab_Crystals", "Btn_BuyCrystal1", "Btn_BuyCrystal2", "Btn_BuyCrystal3", "Tab_Characters", "Btn_BuyCharacter3" })
            Play.Click(b);
        Play.Click("Btn_StoreBack");
        Play.Click("Btn_Play");
        Play.Click("Chapter3");
        Play.Click("Chapter4");
        Play.Run(2f);
        Assert.Equal(new[] { "NormalPay(1)", "NormalPay(2)", "NormalPay(3)", "NormalPay(4)", "NormalPay(5)", "NormalPay(6)", "NormalPay(7)", "NormalPay(7)" },
            AndroidJavaObject.CallLog);
        Assert.Equal(new[] { "0", "0" }, new[] { xmGameData.currentCoins, xmGameData.currentCrystal });
        Assert.Equal(0, xmGameData.rolesPlayerHave[3]);
        Assert.True(Play.Visible("ChapterLock3") && Play.Visible("ChapterLock4"));
        xmStoreSDK.instance.PurchaseCrystal2Success();
        xmStoreSDK.instance.PurchaseChapterSuccess();
        Assert.Equal("600", PlayerPrefs.GetString("Crystals"));
        Assert.Equal(5, xmGameData.chapterLocks[4]);
        Assert.NotEqual(5, xmGameData.chapterLocks[3]);
    }

    // Rule: DES text round-trips as URL-safe text under the key and decodes to "" when the input is not its cipher.
    [Fact]
    public void DesRoundTripAndBadInput()
    {
        string plain = "{\"activecode\":\"礼包 2014\"}";
        string cipher = DESTools.DESEnCode2(plain, "KEY_HERE");
        Assert.Matches("^[0-9A-F]+$", cipher);
        Assert.Equal(plain, DESTools.DESDeCode2(cipher, "KEY_HERE"));
        foreach (string bad in new[] { null, "", "ok", "zz" + cipher, cipher.Substring(2) })
            Assert.Equal("", DESTools.DESDeCode2(bad, "KEY_HERE"));
        Assert.Equal("", DESTools.DESDeCode2(cipher, "OTHERKEY"));
    }
}
