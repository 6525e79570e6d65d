/*
 * Shows and updates the current level's challenge in the gameplay HUD and pause panel. Start fills
 * the pause texts, loads the level's entry from xmGameData.challangeByLevel into
 * CritterEscape.challangeData and picks at most one mode from its gameType. Update then refreshes
 * xmGameData.challangeNum about once a second and rewrites the label. Time mode (type 2) counts it
 * down, while the other modes copy a CritterEscape counter into it. In crystal mode (type 9),
 * reaching the target ends gameplay and starts the end screen.
 */
using UnityEngine;

public class xmCurrentChallange : MonoBehaviour {
    public dfLabel label;

    public dfSprite idolSprite;

    public dfLabel pauseLevelname;
    public dfLabel pauseLabelInfor;
    public dfPanel pausePanel;


    /// <summary>
    /// Seconds between refreshes. Every mode compares Time.time against the shared stamp time and
    /// moves the stamp forward when it fires.
    /// </summary>
    private float gapTime = 1f;
    private float time;
    private bool timeMode;

    private bool isKillMstMode;
    private bool isRescueMode;
    private bool isShowOffMode;
    private bool isPickupsMode;
    private bool isCleverMode;
    private bool isCrystalMode;
    private bool isAdventureMode;

    /// <summary>
    /// Gates the time-mode countdown. Init clears it and StartTimeMode sets it, so the count stays
    /// frozen until that call.
    /// </summary>
    public static bool isStimeModeStart;


    public static xmCurrentChallange instance = null;
    void Awake()
    {
        // Unity's null check is also true for a destroyed component, so a later instance takes
        // over only when the stored one is missing or destroyed.
        if (instance == null)
        {
            instance = this;
        }
        label.Text = string.Empty;
    }

	void Start () {
        time = Time.time;
        Init();
        UpdateChallange();
        // For a chapter 5 level already marked 5 and holding stars, a message is shown and the
        // idol and label drop to zero opacity. Update keeps rewriting the label text, but it stays
        // invisible.
        if (xmGameData.selectChapterNum == 5)
        {
            if (xmGameData.chapter5LevelDatas[xmGameData.GetChapterLevelNum(5)] == 5 && xmGameData.level5StarNum[xmGameData.GetChapterLevelNum(5)] != 0)
            {
                xmGameMessage.instance.StartCoroutine("OutMessage", "注意：您已经通过本关，本次将不再获得宝石");
                instance.idolSprite.Opacity = 0f;
                instance.label.Opacity = 0f;
            }
        }

        // Zeroes the trap knockout counter at level start, so clever mode counts only knockouts
        // from this run.
        if (CritterEscape.KOdEnemiesWithTraps > 0)
        {
            CritterEscape.KOdEnemiesWithTraps = 0;//定点清除
        }
	}

    private void Init()
    {
        isStimeModeStart = false;
        // Chapter 0 is training, and trainingNum values 1 to 3 pick the pause texts; any other
        // value leaves them unchanged. challangeData is not loaded on this path, so whatever it
        // already holds decides the mode below.
        if (xmGameData.selectChapterNum == 0)
        {
            if (xmStartTabPanel.trainingNum == 1)
            {
                pauseLevelname.Text = "新手训练";
                pauseLabelInfor.Text = "快让麦咭跑起来";
            }
            else if (xmStartTabPanel.trainingNum == 2)
            {
                pauseLevelname.Text = "新手训练";
                pauseLabelInfor.Text = "快试试加速鞋道具吧!";
            }
            else if (xmStartTabPanel.trainingNum == 3)
            {
                pauseLevelname.Text = "新手训练";
                pauseLabelInfor.Text = "糖果让你变得更强大";
            }
        }
        else
        {
            // The lookup uses selectLevelNum, while the visible level name uses
            // GetChapterLevelNum().
            CritterEscape.challangeData = xmGameData.challangeByLevel[xmGameData.selectLevelNum];
            pauseLabelInfor.Text = CritterEscape.challangeData.ca;
            pauseLevelname.Text = "关卡:" + xmGameData.selectChapterNum + "-" + xmGameData.GetChapterLevelNum().ToString();

        }
      

        // With no challenge data no mode flag is set, so every refresh branch in Update is
        // skipped.
        if (CritterEscape.challangeData == null)
        {
            return;
        }
        // Only time mode seeds challangeNum here, with the target number that then counts down one
        // step per second. Type 1 only sets gameType1Done; type 8 and unlisted types set no mode.
        if (CritterEscape.challangeData.gameType == 2)
        {
            xmGameData.challangeNum = CritterEscape.challangeData.number;
            timeMode = true;
        }
        else if (CritterEscape.challangeData.gameType == 1)
        {
            xmGameData.gameType1Done = true;
        }
        else if (CritterEscape.challangeData.gameType == 3)
        {
            isKillMstMode = true;
        }
        else if (CritterEscape.challangeData.gameType == 4)
        {
            isRescueMode = true;
        }
        else if (CritterEscape.challangeData.gameType == 5)
        {
            isShowOffMode = true;
        }
        else if (CritterEscape.challangeData.gameType == 6)
        {
            isPickupsMode = true;
        }
        else if (CritterEscape.challangeData.gameType == 7)
        {
            isCleverMode = true;
        }
        else if (CritterEscape.challangeData.gameType == 9)
        {
            isCrystalMode = true;
        }
    }

    public void UpdateChallange()
    {
        setChallange();
    }

    /// <summary>
    /// Outside chapter 0 this reads challangeData with no null check, so Init must have loaded it
    /// first.
    /// </summary>
    private void setChallange()
    {
        if (xmGameData.selectChapterNum != 0)
        {
            if (!label.IsVisible)
            {
                label.IsVisible = true;
            }
            if (!idolSprite.IsVisible)
            {
                idolSprite.IsVisible = true;
            }
            string suffix = string.Empty;
            // Counting modes show "name:current/target", for example "name:3/10" for 3 of 10
            // pickups. Time mode shows only the remaining count, for example "name:45". Types 1
            // and 8 show a challenge caption instead, with the idol at full opacity for 8, and for
            // 1 once gameType1Done is set.
            if (CritterEscape.challangeData.gameType != 1 && CritterEscape.challangeData.gameType != 8)
            {
                if (timeMode)
                {
                    suffix = ":" + xmGameData.challangeNum;
                }
                else
                {
                    suffix = ":" + xmGameData.challangeNum + "/" + CritterEscape.challangeData.number;
                }
                label.Text = CritterEscape.challangeData.showMissionName + suffix;
            }
            else
            {
                label.Text = "挑战:" + CritterEscape.challangeData.showMissionName;
                if (CritterEscape.challangeData.gameType == 8)
                {
                    idolSprite.Opacity = 1f;
                }
                else
                {
                    if (!xmGameData.gameType1Done)
                    {
                        idolSprite.Opacity = 0.5f;
                    }
                    else
                    {
                        idolSprite.Opacity = 1f;
                    }
                }
            }
        }
        else
        {
            label.IsVisible = false;
            idolSprite.IsVisible = false;
        }
    }
    /// <summary>
    /// Restarts the stamp as well, so the first decrement comes a full gapTime after this call.
    /// </summary>
    public void StartTimeMode()
    {
        isStimeModeStart = true;
        time = Time.time;
    }

    void Update () {

        // Once gameplay has ended no mode refreshes, which also keeps the crystal end sequence
        // from being started a second time.
        if (CritterEscape.GameplayEnded)
            return;

        // Only the countdown respects the two pause flags; the counting modes below keep
        // refreshing. The count stops at 0: a target of 30 shows 30, 29 and so on down to 0.
        if (!PorpIconTip.isPauseTime && !xmGameData.isPauseTime1)
        {
            if (timeMode && isStimeModeStart && xmGameData.challangeNum > 0 && Time.time > time + gapTime)
            {
                time = Time.time;
                xmGameData.challangeNum--;
                UpdateChallange();
            }
        }

        // Init sets at most one mode flag, so only one of these branches advances the shared
        // stamp.
        if (isKillMstMode && Time.time > time + gapTime)
        {
            time = Time.time;
            xmGameData.challangeNum = CritterEscape.EnemiesDefeated;
            UpdateChallange();
        }
        if (isRescueMode && Time.time > time + gapTime)
        {
            time = Time.time;
            // Rescue progress is net: 5 rescued and 2 lost shows 3, and the value goes negative
            // when losses exceed rescues.
            xmGameData.challangeNum = CritterEscape.RescuedCritters - CritterEscape.LostCritters;
            UpdateChallange();
        }
        if (isShowOffMode && Time.time > time + gapTime)
        {
            time = Time.time;
            xmGameData.challangeNum = CritterEscape.TimesSeenByEnemies;
            UpdateChallange();
        }
        if (isPickupsMode && Time.time > time + gapTime)
        {
            time = Time.time;
            xmGameData.challangeNum = CritterEscape.PickupsCollected;
            UpdateChallange();
        }
        if (isCleverMode && Time.time > time + gapTime)
        {
            time = Time.time;
            xmGameData.challangeNum = CritterEscape.KOdEnemiesWithTraps;
            UpdateChallange();
        }
        if (isCrystalMode && Time.time > time + gapTime)
        {
            time = Time.time;
            xmGameData.challangeNum = CritterEscape.BonusTacosCollected;
            UpdateChallange();
            // Reaching the crystal target ends the level once: GameplayEnded stops these ticks.
            if (xmGameData.challangeNum >= CritterEscape.challangeData.number)
            {
                // The end flags are set before ShowEnd2 starts, and the coroutine runs on
                // xmGameUI's instance rather than on this component.
                CritterEscape.GameplayActive = false;
                CritterEscape.GameplayEnded = true;
                CritterEscape.Player.AtDestination = true;
                xmGameUI.instance.StartCoroutine(xmGameUI.instance.ShowEnd2());
            }
        }
    }

    /// <summary>
    /// Repeats Update's refresh steps without the GameplayEnded and pause checks. The crystal end
    /// sequence is guarded here by !GameplayEnded instead.
    /// </summary>
    void PreInit()
    {
        if (timeMode  && isStimeModeStart && xmGameData.challangeNum > 0 && Time.time > time + gapTime)
        {
            time = Time.time;
            xmGameData.challangeNum--;
            UpdateChallange();
        }
        if (isKillMstMode && Time.time > time + gapTime)
        {
            time = Time.time;
            xmGameData.challangeNum = CritterEscape.EnemiesDefeated;
            UpdateChallange();
        }
        if (isRescueMode && Time.time > time + gapTime)
        {
            time = Time.time;
            xmGameData.challangeNum = CritterEscape.RescuedCritters - CritterEscape.LostCritters;
            UpdateChallange();
        }
        if (isShowOffMode && Time.time > time + gapTime)
        {
            time = Time.time;
            xmGameData.challangeNum = CritterEscape.TimesSeenByEnemies;
            UpdateChallange();
        }
        if (isPickupsMode && Time.time > time + gapTime)
        {
            time = Time.time;
            xmGameData.challangeNum = CritterEscape.PickupsCollected;
            UpdateChallange();
        }
        if (isCleverMode && Time.time > time + gapTime)
        {
            time = Time.time;
            xmGameData.challangeNum = CritterEscape.KOdEnemiesWithTraps;
            UpdateChallange();
        }
        if (isCrystalMode && Time.time > time + gapTime)
        {
            time = Time.time;
            xmGameData.challangeNum = CritterEscape.BonusTacosCollected;
            UpdateChallange();
            if (xmGameData.challangeNum >= CritterEscape.challangeData.number && !CritterEscape.GameplayEnded)
            {
                CritterEscape.GameplayActive = false;
                CritterEscape.GameplayEnded = true;
                CritterEscape.Player.AtDestination = true;
                xmGameUI.instance.StartCoroutine(xmGameUI.instance.ShowEnd2());
            }
        }
    }
}
