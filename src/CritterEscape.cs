/*
 * Holds the running game's shared state as static fields that the characters, camera and level
 * scripts read and write: the player and camera references, per-level counters, running totals,
 * sound clips and drag input. Update turns the mouse into drag values every frame, and Awake gives
 * the object a looping AudioSource that the music calls drive. LoadGameData copies comma-separated
 * PlayerPrefs strings into xmGameData's arrays in place, and ResetLevelStats clears per-level
 * state here and in several other classes. The music calls do nothing while Game is null, and
 * LevelFailed then reloads at once instead of after its delay.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Kept hub of the running game, made once by xmCECtrl: per-level counters, shared prefabs and
/// sounds, the zone library, the theme music and the save load, reset and unlock calls.
/// </summary>
public class CritterEscape : MonoBehaviour
{
    public enum ControlSchemes
    {
        PathDrawing,
        JoystickFixed
    }

    public static CritterEscape Game;
    public AudioSource ActiveTheme;

    public static List<ZoneData> Zones = new List<ZoneData>();
    public static int CurrentZone, CurrentChapter, CurrentLevel, FinalLevel;
    public static int CurrentPrologueLevel = 1;
    public static int PrologueLevelId = 121;
    public static bool Initialized, HasShownControlSelection, IsMuted, isDisplaySuperMsg;
    public static bool GameplayActive, GameplayEnded, ContinueMoving;
    public static ControlSchemes ControlScheme = ControlSchemes.JoystickFixed;
    public static CEPlayer Player;
    public static LineDrawer ActiveLineDrawer;
    public static CameraController CameraController;
    public static GameObject PoofPrefab, SmokePrefab;
    public static ChallangeData challangeData = new ChallangeData();
    public static Vector2 DTouch, DFocus, InverseResolution;
    /// <summary>
    /// EnemyViewMod scales sight range in CECharacter.SeesPlayer; at 2 the radius doubles, so the
    /// squared range it compares against is four times larger.
    /// </summary>
    public static float DMagnitude, EnemyViewMod = 1f, LastZoomLevel;
    public static float TimeLevelStarted, TimeLevelPaused, TotalDistanceTraveled;
    public static string ActiveHat = string.Empty;
    public static bool Alarmed, FoundHiddenItem, LastBonusCrystalCollected;
    public static int LevelFailCount;
    /// <summary>
    /// Holds last frame's button state, so DFocus stays put only while the button stays down across
    /// frames.
    /// </summary>
    bool dragging;

    // Per-level counters (zeroed by ResetLevelStats).
    public static int PickupsCollected, TotalPickups, PlayerCrystalsEarned, BonusTacosCollected;
    public static int EnemiesDefeated, RescuedCritters, LostCritters, TimesSeenByEnemies;
    // Running totals handed to AchievementsManager.
    public static int TotalPickupsCollected, WelkHatPickupsCollected, AlarmsCanceledByPickups, SwitchesHit;
    public static int CrittersSacrificed, KOdByFirePit, KOdByLaserGrid, KOdByOozePit, KOdByTraps, KOdEnemiesWithTraps;

    public static AudioClip sClick, sPurchase, sAlarmLoop, sLevelComplete, sLevelFailed, sChallengeComplete,
        sChallengeFailed, sHeadphonesTheme, sTophatTheme, sStartMenu, sSelectMenu, sCoins, sSuper, sCompleteLevel,
        sGirlLaugh1, sGirlLaugh2, sGirlLaugh3, sOpenTrunk, sOpenDoor, sScientistFound,
        sChapter0, sChapter1, sChapter2, sChapter3, sChapter4, sChapter5;

    void Awake()
    {
        ActiveTheme = gameObject.AddComponent<AudioSource>();
        // Looping, so the chapter theme repeats until another clip replaces it.
        ActiveTheme.loop = true;
    }

    /// <summary>
    /// Drag control read by CEPlayer: DFocus is where the left button went down, DTouch where the
    /// pointer is now, DMagnitude the drag length over a tenth of the screen height (at most 1).
    /// Both are measured from the top of the screen, as CEPlayer expects.
    /// </summary>
    void Update()
    {
        // Flips y so 0 is the top of the screen; with a height of 800, a mouse y of 100 becomes
        // 700.
        Vector2 point = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        // On the frame the button goes down, dragging is still false, so the focus lands on the
        // press point and the magnitude starts at 0.
        if (!Input.GetMouseButton(0) || !dragging)
            DFocus = point;
        dragging = Input.GetMouseButton(0);
        DTouch = point;
        // With a height of 800, a 40-pixel drag gives 40 * 10 / 800 = 0.5, and any drag of 80
        // pixels or more clamps to 1.
        DMagnitude = Mathf.Clamp01((DTouch - DFocus).magnitude * 10f / Screen.height);
    }

    /// <summary>
    /// One zone holding chapters 0 (training) to 5, each listing its level ids.
    /// </summary>
    public static void BuildZoneLibrary()
    {
        // A new list each time, so calling it again replaces the zone instead of adding a second
        // one.
        Zones = new List<ZoneData>();
        ZoneData zone = new ZoneData();
        for (int c = 0; c < xmGameData.chapterLevelNums.Length; c++)
        {
            ChapterData chapter = new ChapterData();
            // Level numbers run from 1 up to and including the chapter's count.
            for (int i = 1; i <= xmGameData.chapterLevelNums[c]; i++)
                chapter.Levels.Add(xmGameData.GetLevelId(c, i));
            zone.Chapters.Add(chapter);
        }
        Zones.Add(zone);
    }

    /// <summary>
    /// Reads what xmGameData.SaveLevelData wrote; missing keys keep the fresh-start values.
    /// </summary>
    public static void LoadGameData()
    {
        LoadInts("Chapter1Levels", xmGameData.chapter1LevelDatas);
        LoadInts("Chapter2Levels", xmGameData.chapter2LevelDatas);
        LoadInts("Chapter3Levels", xmGameData.chapter3LevelDatas);
        LoadInts("Chapter4Levels", xmGameData.chapter4LevelDatas);
        LoadInts("Chapter5Levels", xmGameData.chapter5LevelDatas);
        LoadInts("Chapter1Stars", xmGameData.level1StarNum);
        LoadInts("Chapter2Stars", xmGameData.level2StarNum);
        LoadInts("Chapter3Stars", xmGameData.level3StarNum);
        LoadInts("Chapter4Stars", xmGameData.level4StarNum);
        LoadInts("Chapter5Stars", xmGameData.level5StarNum);
        LoadInts("ChapterLocks", xmGameData.chapterLocks);
        LoadInts("Roles", xmGameData.rolesPlayerHave);
        // Slot 0 is padding so that items[k] lines up with gameItemkNum; the values are copied
        // back because the ints were copied into the array.
        int[] items = { 0, xmGameData.gameItem1Num, xmGameData.gameItem2Num, xmGameData.gameItem3Num, xmGameData.gameItem4Num, xmGameData.gameItem5Num };
        LoadInts("Items", items);
        xmGameData.gameItem1Num = items[1];
        xmGameData.gameItem2Num = items[2];
        xmGameData.gameItem3Num = items[3];
        xmGameData.gameItem4Num = items[4];
        xmGameData.gameItem5Num = items[5];
        xmGameData.currentCoins = LoadCount("Coins", xmGameData.currentCoins);
        xmGameData.currentCrystal = LoadCount("Crystals", xmGameData.currentCrystal);
        if (PlayerPrefs.HasKey("Treasures"))
        {
            xmGameData.treasureCanGotLevel.Clear();
            // Empty pieces, such as the one after a trailing ';', are dropped, and each kept entry
            // gets its ';' back.
            foreach (string entry in PlayerPrefs.GetString("Treasures").Split(';'))
            {
                if (entry.Length > 0)
                    xmGameData.treasureCanGotLevel.Add(entry + ";");
            }
        }
        if (PlayerPrefs.HasKey("RankStars"))
            xmGameData.temp_GetStars = PlayerPrefs.GetInt("RankStars");
        if (PlayerPrefs.HasKey("RankNum"))
            double.TryParse(PlayerPrefs.GetString("RankNum"), NumberStyles.Float, CultureInfo.InvariantCulture, out xmGameData.temp_Rank_Num);
    }

    static void LoadInts(string key, int[] into)
    {
        if (!PlayerPrefs.HasKey(key))
            return;
        string[] parts = PlayerPrefs.GetString(key).Split(',');
        // Stops at the shorter of the two lengths, so extra saved values are ignored and missing
        // ones keep their current values; a part that fails to parse writes 0 into its slot.
        for (int i = 0; i < parts.Length && i < into.Length; i++)
            int.TryParse(parts[i], out into[i]);
    }

    // Currencies stay integer strings of 0 or more.
    static string LoadCount(string key, string fallback)
    {
        int n;
        // A stored "12" returns "12", while "-5", "abc" or a missing key returns the fallback
        // unchanged.
        if (PlayerPrefs.HasKey(key) && int.TryParse(PlayerPrefs.GetString(key), out n) && n >= 0)
            return n.ToString();
        return fallback;
    }

    public static void ResetAllSavedData()
    {
        // Clears every PlayerPrefs key, then resets the in-memory progress and writes it back, so
        // the save matches a fresh start.
        PlayerPrefs.DeleteAll();
        xmGameData.ResetProgress();
        xmGameData.SaveLevelData();
    }

    public static void UnlockAllLevelData()
    {
        xmGameData.UnlockAllLevel();
        xmGameData.SaveLevelData();
    }

    /// <summary>
    /// Called by xmGameUI as each level scene wakes, before its pickups and traps start.
    /// </summary>
    public static void ResetLevelStats()
    {
        // Only the per-level counters are zeroed; the running totals passed to AchievementsManager
        // carry over between levels.
        PickupsCollected = TotalPickups = PlayerCrystalsEarned = BonusTacosCollected = 0;
        EnemiesDefeated = RescuedCritters = LostCritters = TimesSeenByEnemies = 0;
        TotalDistanceTraveled = TimeLevelPaused = 0f;
        // Time.time is scaled time, so later elapsed-time checks against TimeLevelStarted slow
        // down with the time scale.
        TimeLevelStarted = Time.time;
        Alarmed = FoundHiddenItem = LastBonusCrystalCollected = GameplayEnded = false;
        ActiveHat = string.Empty;
        // A fresh ChallangeData starts with gameType and number at 0 and empty texts until the
        // level sets its challenge.
        challangeData = new ChallangeData();
        xmGameData.challangeNum = 0;
        Pickup_Taco.scid = 0;
        Pickup_TacoG.scid = 0;
        Pickup_TacoG.GTacos.Clear();
        CtrlNPC.isDIsable = false;
        Trap_LaserGrid.Duration = 0.75f;
        FinishPadTrigger.HasEnteredTrigger = false;
    }

    public static void PlaySound(AudioClip clip, Vector3 position)
    {
        PlaySound(clip, position, 1f);
    }

    public static void PlaySound(AudioClip clip, Vector3 position, float volume)
    {
        // A null clip is skipped silently, so unassigned sounds do not throw.
        if (clip != null)
            AudioSource.PlayClipAtPoint(clip, position, volume);
    }

    public static void EnableMusic()
    {
        if (Game != null)
            Game.ActiveTheme.volume = 1f;
    }

    public static void DisableMusic()
    {
        if (Game != null)
            Game.ActiveTheme.volume = 0f;
    }

    /// <summary>
    /// Plays the theme of the selected chapter (sChapter0 to sChapter5), at volume 0 while muted.
    /// </summary>
    public static void SetThemeToBase()
    {
        if (Game == null)
            return;
        AudioClip[] themes = { sChapter0, sChapter1, sChapter2, sChapter3, sChapter4, sChapter5 };
        // Clamping keeps the index in range: a selected chapter of 7 plays sChapter5 and -1 plays
        // sChapter0.
        AudioClip clip = themes[Mathf.Clamp(xmGameData.selectChapterNum, 0, themes.Length - 1)];
        Game.ActiveTheme.volume = IsMuted ? 0f : 1f;
        // The theme restarts only when the clip changes or has stopped, so calling this again
        // keeps the current theme playing from where it is.
        if (Game.ActiveTheme.clip != clip || !Game.ActiveTheme.isPlaying)
        {
            Game.ActiveTheme.clip = clip;
            Game.ActiveTheme.Play();
        }
    }

    public static void TrackEvent(string eventName, bool flag)
    {
        Debug.Log("TrackEvent: " + eventName);
    }

    public static void TrackEvent(string eventName, float value, bool flag)
    {
        Debug.Log("TrackEvent: " + eventName + " = " + value);
    }

    /// <summary>
    /// Lets the death play for 2 s, then reloads the level through xmGameUI.
    /// </summary>
    public static void LevelFailed()
    {
        PlaySound(sLevelFailed, Vector3.zero);
        TrackEvent("Level Failed", true);
        // Without Game there is no coroutine host, so the reload happens at once with no 2 s wait.
        if (Game != null)
            Game.StartCoroutine(Game.RestartLevel());
        else if (xmGameUI.instance != null)
            xmGameUI.instance.ReStartLoad();
    }

    IEnumerator RestartLevel()
    {
        // WaitForSeconds counts scaled time, so with a time scale of 0 the restart waits until
        // time runs again.
        yield return new WaitForSeconds(2f);
        if (xmGameUI.instance != null)
            xmGameUI.instance.ReStartLoad();
    }

    /// <summary>
    /// Training level n is the scene "Level" + (120 + n).
    /// </summary>
    public static void ReloadPrologueLevel()
    {
        PrologueLevelId = xmGameData.GetLevelId(0, CurrentPrologueLevel);
    }

    /// <summary>
    /// Goes on to the next training level, or back to the Menu after the last one.
    /// </summary>
    public static void PrologueLevelCompleted()
    {
        CurrentPrologueLevel++;
        string scene = "Menu";
        // With 5 training levels, finishing level 5 makes CurrentPrologueLevel 6 and goes to the
        // Menu; the counter is not reset here.
        if (CurrentPrologueLevel <= xmGameData.chapterLevelNums[0])
        {
            ReloadPrologueLevel();
            scene = "Level" + PrologueLevelId;
        }
        if (xmGameUI.instance != null)
        {
            xmGameUI.instance.ToPage(xmGameUI.GameUIType.Loading);
            xmGameUI.instance.StartCoroutine(xmGameUI.instance.LoadToLevel_Next(scene));
        }
        else
        {
            // Without the UI instance there is no loading page, so the scene loads directly.
            Application.LoadLevel(scene);
        }
    }
}
