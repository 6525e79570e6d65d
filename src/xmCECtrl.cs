/*
 * Sets up the game's shared static state the first time a scene with this component wakes. It
 * creates a CritterEscape object that survives scene loads and copies the inspector-assigned
 * prefabs and audio clips into CritterEscape's static fields. It then builds the zone library,
 * counts all levels into FinalLevel, loads save data and applies the unlock and reset switches.
 * CritterEscape.Game is set only inside the guarded block, so a controller in any later scene only
 * resets Time.timeScale.
 */
using System;
using UnityEngine;

/// <summary>
///  Critter Escape initialization controller.
/// </summary>
public class xmCECtrl : MonoBehaviour
{
    // The fields below are only read while the singleton does not yet exist; later instances of
    // this controller leave the shared state untouched.
    public GameObject PlayerGHPrefab;
    public GameObject PoofPrefab;
    public GameObject SmokePrefab;
    public bool AllLevelsPlayable = true;
    public bool ResetDataOnStartup = false;

    public AudioClip sClick;
    public AudioClip sPurchase;
    public AudioClip sAlarmLoop;
    public AudioClip sLevelComplete;
    public AudioClip sLevelFailed;
    public AudioClip sChallengeComplete;
    public AudioClip sChallengeFailed;
    public AudioClip sHeadphonesTheme;
    public AudioClip sTophatTheme;
    public AudioClip sStartMenu;
    public AudioClip sSelectMenu;
    public AudioClip sCoins;
    public AudioClip sSuper;
    public AudioClip sCompleteLevel;
    public AudioClip sGirlLaugh1;
    public AudioClip sGirlLaugh2;
    public AudioClip sGirlLaugh3;
    public AudioClip sOpenTrunk;
    public AudioClip sOpenDoor;
    public AudioClip sScientistFound;
    public AudioClip sChapter0;
    public AudioClip sChapter1;
    public AudioClip sChapter2;
    public AudioClip sChapter3;
    public AudioClip sChapter4;
    public AudioClip sChapter5;

    void Awake()
    {
        Init();
    }

    private void Init()
    {
        // This runs on every Awake, even when the shared state already exists, so a timeScale left
        // at zero or slowed by an earlier scene never carries into this one.
        Time.timeScale = 1f;
        if (CritterEscape.Game == null)
        {
            GameObject go = new GameObject("CritterEscape");
            CritterEscape critterEscape = go.AddComponent<CritterEscape>();

            CritterEscape.PoofPrefab = PoofPrefab;
            CritterEscape.SmokePrefab = SmokePrefab;
            CritterEscape.sClick = sClick;
            CritterEscape.sPurchase = sPurchase;
            CritterEscape.sAlarmLoop = sAlarmLoop;
            CritterEscape.sHeadphonesTheme = sHeadphonesTheme;
            CritterEscape.sTophatTheme = sTophatTheme;
            CritterEscape.sLevelComplete = sLevelComplete;
            CritterEscape.sLevelFailed = sLevelFailed;
            CritterEscape.sChallengeComplete = sChallengeComplete;
            CritterEscape.sChallengeFailed = sChallengeFailed;
            CritterEscape.sStartMenu = sStartMenu;
            CritterEscape.sSelectMenu = sSelectMenu;
            CritterEscape.sCoins = sCoins;
            CritterEscape.sSuper = sSuper;
            CritterEscape.sCompleteLevel = sCompleteLevel;
            CritterEscape.sGirlLaugh1 = sGirlLaugh1;
            CritterEscape.sGirlLaugh2 = sGirlLaugh2;
            CritterEscape.sGirlLaugh3 = sGirlLaugh3;
            CritterEscape.sOpenTrunk = sOpenTrunk;
            CritterEscape.sOpenDoor = sOpenDoor;
            CritterEscape.sScientistFound = sScientistFound;
            CritterEscape.sChapter0 = sChapter0;
            CritterEscape.sChapter1 = sChapter1;
            CritterEscape.sChapter2 = sChapter2;
            CritterEscape.sChapter3 = sChapter3;
            CritterEscape.sChapter4 = sChapter4;
            CritterEscape.sChapter5 = sChapter5;

            CritterEscape.BuildZoneLibrary();
            CritterEscape.CurrentZone = 0;
            CritterEscape.LastZoomLevel = 2f;
            float screenX = Screen.width;
            float screenY = Screen.height;
            // This is the reciprocal of the screen size, used to turn pixel values into 0..1
            // screen fractions: a 1920x1080 screen gives (1/1920, 1/1080), about (0.00052,
            // 0.00093). It is captured once here, so a later resolution change does not update it.
            CritterEscape.InverseResolution = new Vector2(1 / screenX , 1 / screenY);

            GUIAtlas.Init();
            // Game is assigned only after GUIAtlas is initialised. From here on, every later Init
            // call skips this whole block.
            CritterEscape.Game = critterEscape;

            CritterEscape.BuildZoneLibrary();
            // FinalLevel is the total level count across every zone and chapter. For example, one
            // zone whose chapters hold 10, 10 and 5 levels gives 25.
            int levelCount = 0;
            foreach( ZoneData zone in CritterEscape.Zones )
            {
                foreach( ChapterData c in zone.Chapters )
                {
                    levelCount += c.Levels.Count;
                }
            }
            CritterEscape.FinalLevel = levelCount;

            CritterEscape.HasShownControlSelection = false;

            LoadRemainingSaveData();

            // Keeps the object and its CritterEscape component alive across scene loads, so the
            // statics set above persist for the rest of the session.
            UnityEngine.Object.DontDestroyOnLoad(go);
        }
    }

    /// <summary>
    /// Saved data is loaded first and the inspector switches are applied afterwards, so unlocking
    /// overrides what was loaded. When both flags are set, the reset runs after the unlock.
    /// </summary>
    void LoadRemainingSaveData()
    {
        CritterEscape.LoadGameData();
        CritterEscape.Initialized = true;
        CritterEscape.DTouch = new Vector2(0,0);

        if (this.AllLevelsPlayable)
        {
            xmGameData.UnlockAllLevel();
            CritterEscape.UnlockAllLevelData();
        }

        if (this.ResetDataOnStartup)
            CritterEscape.ResetAllSavedData();
    }
}
