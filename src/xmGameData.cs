using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Save data and level tables. Arrays are indexed from 1 (slot 0 unused); in the level, lock and
/// role arrays 5 means open/owned and 7 means in use. Level ids follow xmLevelSelectPanel:
/// chapters 1-3 hold 36 levels at ids 1-108, chapter 4 holds 24 at ids 140-163, chapter 5 holds 15
/// at ids 109-120 and 164-166; the 3 training levels of chapter 0 are ids 121-123.
/// </summary>
public static class xmGameData
{
    public static int chapter1LevelNum = 36;
    public static int chapter2LevelNum = 36;
    public static int chapter3LevelNum = 36;
    public static int chapter4LevelNum = 24;
    public static int chapter5LevelNum = 15;
    public static int[] chapterLevelNums = { 3, 36, 36, 36, 24, 15 };
    public static string[] chapterNames = { "新手训练", "初入密室", "石壁密室", "岩石密室", "怪兽密室", "石像密室" };

    public static int openChapter2Idol = 70;
    public static int openChapter3Idol = 150;
    public static int openChapter4Idol = 230;

    public static int[] chapter1LevelDatas, chapter2LevelDatas, chapter3LevelDatas, chapter4LevelDatas, chapter5LevelDatas;
    public static int[] level1StarNum, level2StarNum, level3StarNum, level4StarNum, level5StarNum;
    public static int[] chapterLocks;
    public static int[] rolesPlayerHave;
    public static string currentCoins;
    public static string currentCrystal;
    public static int gameItem1Num, gameItem2Num, gameItem3Num, gameItem4Num, gameItem5Num;
    public static List<string> treasureCanGotLevel = new List<string>();
    public static int temp_GetStars;
    public static double temp_Rank_Num;

    public static int selectChapterNum;
    public static int selectLevelNum;
    public static int selectChapterLevelNum;
    public static int selectChapter5LevelNum;
    public static int toPurchaseChapterid;
    public static int challangeNum;
    public static int evaluateCount;
    public static bool gameType1Done;
    public static bool getCrystal;
    public static bool isPauseTime1;
    // Skin 4 runs 20% faster than the base speed of 17.
    public static float shiTouAddSpeed = 3.4f;

    public static string[] evaluateTitle;
    public static int[] rolePrice;
    public static string[] rolePriceUnit;

    public static string[] trainingStartTitle = { "", "拖动屏幕让麦咭跑起来，到达终点就能过关！", "点击加速鞋道具，飞速跑到终点！", "吃下糖果变得强大，打败挡路的警卫！" };

    // Keys are the level ids that xmStartTabPanel has a sprite size for.
    public static Dictionary<int, string> titleByLevel = new Dictionary<int, string>() {
        {1, "新的敌人-普通警卫"}, {2, "新的敌人-科学家"}, {3, "新的陷阱-沼泽"}, {5, "新的陷阱-火苗"},
        {6, "新的机关-开关"}, {8, "新的道具-伪装"}, {10, "新的陷阱-激光"}, {13, "新的任务-解救伙伴"},
        {16, "新的敌人-警卫队长"}, {37, "新的敌人-监控机器人"}, {42, "新的道具-毒气"}, {44, "小窍门-沼泽"},
        {51, "小窍门-火苗"}, {54, "小窍门-激光"}, {73, "新的章节-岩石密室"}, {77, "小窍门-扫描射线"},
        {80, "小窍门-道具"}, {84, "小窍门-小伙伴"}, {86, "小窍门-超人"}
    };
    public static Dictionary<int, string> titleInforByLevel = new Dictionary<int, string>() {
        {1, "躲开警卫的视线，跑到终点！"}, {2, "科学家发现你就会报警，让全地图的警卫来抓你！"},
        {3, "踩到沼泽会陷进去，小心脚下！"}, {5, "踩到火苗会引火烧身！"},
        {6, "只有打开正确的开关，通往宝箱的门才会打开！"}, {8, "拾取伪装道具，伪装成敌人的领导，迷惑敌人！"},
        {10, "激光很危险，千万不要碰到！"}, {13, "把笼子里的小伙伴救出来，带到终点！"},
        {16, "警卫队长移动速度特别快，千万不要被抓到！"}, {37, "被机器人的扫描射线扫到就会受到攻击！"},
        {42, "放出毒气，怪物都被臭晕了！"}, {44, "引诱怪物追你踩过沼泽，让它们陷进去！"},
        {51, "引诱怪物通过火苗，让怪物被烧掉！"}, {54, "激光对怪物也会起作用！"},
        {73, "岩石密室里的敌人更多，小心前进！"}, {77, "顺着扫描的方向移动，就能躲开扫描！"},
        {80, "过不了关时，可以使用道具顺利通关！"}, {84, "小伙伴会被怪物打倒，一定要保护好他们！"},
        {86, "超人状态下可以免疫一切！"}
    };
    public static Dictionary<int, string> titleSpriteByLevel = new Dictionary<int, string>() {
        {1, "LevelTip1"}, {2, "LevelTip2"}, {3, "LevelTip3"}, {5, "LevelTip5"}, {6, "LevelTip6"},
        {8, "LevelTip8"}, {10, "LevelTip10"}, {13, "LevelTip13"}, {16, "LevelTip16"}, {37, "LevelTip37"},
        {42, "LevelTip42"}, {44, "LevelTip44"}, {51, "LevelTip51"}, {54, "LevelTip54"}, {73, "LevelTip73"},
        {77, "LevelTip77"}, {80, "LevelTip80"}, {84, "LevelTip84"}, {86, "LevelTip86"}
    };

    // Per gameType 1..9: label name, pause-page text ({0} = number) and target number.
    static string[] missionNames = { "", "潜行", "限时", "击倒敌人", "解救伙伴", "炫耀", "拾取道具", "巧用陷阱", "空手通关", "收集宝石" };
    static string[] missionTexts = { "", "不被敌人发现，完成关卡", "在{0}秒内完成关卡", "击倒{0}个敌人", "救出{0}个小伙伴",
        "被敌人发现{0}次", "拾取{0}个道具", "用陷阱击倒{0}个敌人", "不拾取任何道具，完成关卡", "收集{0}颗宝石" };
    static int[] missionNumbers = { 0, 0, 90, 2, 2, 3, 1, 1, 0, 5 };
    public static Dictionary<int, ChallangeData> challangeByLevel;

    static xmGameData()
    {
        ResetProgress();
        InitPrice();
        InitEvaluate();
        challangeByLevel = new Dictionary<int, ChallangeData>();
        for (int c = 1; c <= 5; c++)
        {
            for (int i = 1; i <= chapterLevelNums[c]; i++)
            {
                // Chapter 5 levels are crystal levels; the others cycle through types 1 to 8.
                int type = c == 5 ? 9 : (i - 1) % 8 + 1;
                challangeByLevel[GetLevelId(c, i)] = new ChallangeData(type, missionNumbers[type],
                    string.Format(missionTexts[type], missionNumbers[type]), missionNames[type]);
            }
        }
    }

    /// <summary>
    /// Fresh-start progress: chapter 1 and its first level open, role 1 in use, no currency.
    /// </summary>
    public static void ResetProgress()
    {
        chapter1LevelDatas = new int[chapter1LevelNum + 1];
        chapter2LevelDatas = new int[chapter2LevelNum + 1];
        chapter3LevelDatas = new int[chapter3LevelNum + 1];
        chapter4LevelDatas = new int[chapter4LevelNum + 1];
        chapter5LevelDatas = new int[chapter5LevelNum + 1];
        level1StarNum = new int[chapter1LevelNum + 1];
        level2StarNum = new int[chapter2LevelNum + 1];
        level3StarNum = new int[chapter3LevelNum + 1];
        level4StarNum = new int[chapter4LevelNum + 1];
        level5StarNum = new int[chapter5LevelNum + 1];
        chapterLocks = new int[6];
        rolesPlayerHave = new int[9];
        chapterLocks[1] = 5;
        chapter1LevelDatas[1] = 5;
        rolesPlayerHave[1] = 7;
        currentCoins = "0";
        currentCrystal = "0";
        gameItem1Num = gameItem2Num = gameItem3Num = gameItem4Num = gameItem5Num = 2;
        treasureCanGotLevel.Clear();
        temp_GetStars = 0;
        temp_Rank_Num = 0;
    }

    /// <summary>
    /// The role marked 7 (in use); role 1 when none is.
    /// </summary>
    public static int selectPlayerId
    {
        get
        {
            for (int i = 1; i < rolesPlayerHave.Length; i++)
            {
                if (rolesPlayerHave[i] == 7)
                    return i;
            }
            return 1;
        }
    }

    public static void InitPrice()
    {
        // Character prices as the store cards show them; 0 = not sold for coins or crystals.
        rolePrice = new int[] { 0, 0, 888, 188, 888, 188, 0, 0, 0 };
        rolePriceUnit = new string[] { "", "", "金币", "宝石", "金币", "宝石", "", "", "" };
    }

    public static void InitEvaluate()
    {
        evaluateTitle = new string[] { "再接再厉", "顺利过关", "表现优秀", "完美通关" };
        evaluateCount = 0;
    }

    /// <summary>
    /// Level id of level num of a chapter (the scene is "Level" + id); chapter 0 is training.
    /// </summary>
    public static int GetLevelId(int chapter, int num)
    {
        if (chapter == 0)
            return 120 + num;
        if (chapter <= 3)
            return num + (chapter - 1) * 36;
        if (chapter == 4)
            return 139 + num;
        return num <= 12 ? 108 + num : 151 + num;
    }

    public static int GetChapterLevelNum()
    {
        return GetChapterLevelNum(selectChapterNum);
    }

    /// <summary>
    /// Number within the chapter of selectLevelNum (the inverse of GetLevelId); 0 when it does not
    /// fall in that chapter, so callers index the unused slot 0.
    /// </summary>
    public static int GetChapterLevelNum(int chapter)
    {
        int id = selectLevelNum;
        int num;
        if (chapter >= 1 && chapter <= 3)
            num = id - (chapter - 1) * 36;
        else if (chapter == 4)
            num = id - 139;
        else if (chapter == 5)
            num = id >= 109 && id <= 120 ? id - 108 : (id >= 164 ? id - 151 : 0);
        else
            return id;
        return num >= 1 && num <= chapterLevelNums[chapter] ? num : 0;
    }

    static int[] StarsOf(int chapter)
    {
        switch (chapter)
        {
            case 1: return level1StarNum;
            case 2: return level2StarNum;
            case 3: return level3StarNum;
            case 4: return level4StarNum;
            case 5: return level5StarNum;
        }
        return new int[0];
    }

    public static int GetStarsByChapter(int chapter)
    {
        int[] stars = StarsOf(chapter);
        int count = 0;
        for (int i = 1; i < stars.Length; i++)
            count += stars[i];
        return count;
    }

    public static int allStarsByChapter(int chapter)
    {
        return chapter >= 1 && chapter < chapterLevelNums.Length ? chapterLevelNums[chapter] * 3 : 0;
    }

    /// <summary>
    /// Idols of chapters 1 to 4 (chapter 5 slots hold clear marks, not idols).
    /// </summary>
    public static int GetAllLevelStars()
    {
        return GetStarsByChapter(1) + GetStarsByChapter(2) + GetStarsByChapter(3) + GetStarsByChapter(4);
    }

    public static void UnlockAllLevel()
    {
        int[][] datas = { chapter1LevelDatas, chapter2LevelDatas, chapter3LevelDatas, chapter4LevelDatas };
        for (int c = 0; c < datas.Length; c++)
        {
            chapterLocks[c + 1] = 5;
            for (int i = 1; i < datas[c].Length; i++)
                datas[c][i] = 5;
        }
    }

    /// <summary>
    /// Writes all progress; CritterEscape.LoadGameData reads the same keys back.
    /// </summary>
    public static void SaveLevelData()
    {
        SaveInts("Chapter1Levels", chapter1LevelDatas);
        SaveInts("Chapter2Levels", chapter2LevelDatas);
        SaveInts("Chapter3Levels", chapter3LevelDatas);
        SaveInts("Chapter4Levels", chapter4LevelDatas);
        SaveInts("Chapter5Levels", chapter5LevelDatas);
        SaveInts("Chapter1Stars", level1StarNum);
        SaveInts("Chapter2Stars", level2StarNum);
        SaveInts("Chapter3Stars", level3StarNum);
        SaveInts("Chapter4Stars", level4StarNum);
        SaveInts("Chapter5Stars", level5StarNum);
        SaveInts("ChapterLocks", chapterLocks);
        SaveInts("Roles", rolesPlayerHave);
        SaveInts("Items", new int[] { 0, gameItem1Num, gameItem2Num, gameItem3Num, gameItem4Num, gameItem5Num });
        PlayerPrefs.SetString("Coins", currentCoins);
        PlayerPrefs.SetString("Crystals", currentCrystal);
        // Each entry already ends with ';' ("2 5;"), so the list is stored joined.
        PlayerPrefs.SetString("Treasures", string.Concat(treasureCanGotLevel.ToArray()));
        PlayerPrefs.SetInt("RankStars", temp_GetStars);
        PlayerPrefs.SetString("RankNum", temp_Rank_Num.ToString(CultureInfo.InvariantCulture));
    }

    static void SaveInts(string key, int[] values)
    {
        PlayerPrefs.SetString(key, string.Join(",", System.Array.ConvertAll(values, v => v.ToString())));
    }
}
