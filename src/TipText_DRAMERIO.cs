/*
 * Drives tip panels and the next-level requirement display for level selection and a few specific
 * scenes. Update shows one-time tips when the scene name and DRAMERIO_ZoomTipCtr flags match,
 * pausing the game with Time.timeScale 0; HideAboutCtrlCam and CtrlTime_On set it back to 1. While
 * the level panel is visible, OK_NextLevel decides whether the requirement label or the next-level
 * button shows. In chapter 5, SetChapter5LevelData recomputes that flag every 300 frames. Static
 * fields hold state that other classes set or read across scenes.
 */
using UnityEngine;

public class TipText_DRAMERIO : MonoBehaviour {

	public dfLabel DRAMERIO_label11; //开启下一关卡需要的神像
    public dfButton DRAMERIO_label_NextLevel;//开启下一关卡需要的神像Panel

    public dfButton dramerio_NextLevel;//开启下一关卡的神像关卡 面板

    public dfPanel DRAMERIO_Panel;//开启关卡的面板总
    public dfPanel DRAMERIO_CtrMessage;//显示关于自由视角控制的Panel
    public dfPanel DRAMERIO_TipUseLG;//显示火箭使用的提示面板

    public dfPanel DRAMERIO_Tip_23Level;
    public dfPanel panel_Message;

    public dfSprite panel_Message_Bg;
    public dfButton Pause_Btn;

    public dfSprite panel_Message_Icon;

    public bool OK_NextLevel =false;
    /// <summary>
    /// These static flags last for the whole run: once set true they stay true across scene
    /// reloads, except hasDisplay_TipCtrlCam, which Start clears.
    /// </summary>
    public static bool hasDisplay = false;//是否已经显示
    public static bool hasDisplay_TipCtrlCam = false;//是否已经显示控制视野的图标
    public static bool hasDisplay_TipUseLG = false;//是否已经显示可以用火箭打定时炸弹的面板
    /// <summary>
    /// Set elsewhere; Update and DisplayNoNextChapter both read it into the chapter-lock message.
    /// </summary>
    public static int needStarNum;

    public dfPanel NoEnterNextChapter;//当某一章节的两端关卡 都没有解锁，不可以开启下一章节  面板提示
    public static bool isdisplayNoNextChapter = false;
    public dfLabel NoNextTip;
    public dfPanel TipUnlockNextChapter_Panel;//解锁下一张节Panel
    public dfLabel tip_UnlockNextChapter_Lab;//解锁下一章节的提示 

    public int ChapterIndex = 0;

    public dfPanel loadDadWhere_Panel;

    public static TipText_DRAMERIO instance11 = null;
	// Use this for initialization
    void Awake()
    {
        // The first instance to wake claims instance11; later ones don't replace it.
        if (!instance11)
        {
            instance11 = this;
        }
    }
	void Start () {
        // Clearing this lets the camera-control tip show again each time the scene starts, unlike
        // the other two one-time tips.
        hasDisplay_TipCtrlCam = false;
        // All panels start hidden, so only the conditions in Update or the public methods reveal
        // them.
        panel_Message_Bg.IsVisible = false;
        panel_Message_Icon.IsVisible = false;
        DRAMERIO_label11.IsVisible = false;
        DRAMERIO_label_NextLevel.IsVisible = false;
        dramerio_NextLevel.IsVisible = false;
        DRAMERIO_Panel.IsVisible = false;

        NoEnterNextChapter.IsVisible = false;
        TipUnlockNextChapter_Panel.IsVisible = false;
        panel_Message.IsVisible = false;


	}
	
	// Update is called once per frame
	void Update () {
        if (DRAMERIO_Panel.IsVisible)
        {
            // Checked every frame while the panel is visible, so a change to OK_NextLevel shows up
            // on the next frame.
            if (OK_NextLevel)
            {
                DRAMERIO_label11.IsVisible = false;
                DRAMERIO_label_NextLevel.IsVisible = false;
                dramerio_NextLevel.IsVisible = true;
            }
            else
            {
                DRAMERIO_label11.IsVisible = true;
                // While the next level is locked, the label text is taken from
                // xmLevelSelectPanel.nextNeedNum on every frame.
                DRAMERIO_label11.Text = xmLevelSelectPanel.nextNeedNum;
                DRAMERIO_label_NextLevel.IsVisible = true;
                dramerio_NextLevel.IsVisible = false;
            }
        }


        //显示第一次玩 能够用自由视角
        if (Application.loadedLevelName == "Level124" && DRAMERIO_ZoomTipCtr.isdispaly && !hasDisplay)
        {
            DRAMERIO_CtrMessage.IsVisible = true;
            
            hasDisplay = true;
            // Pausing here works because Update itself keeps running at timeScale 0; the game
            // stays paused until HideAboutCtrlCam or CtrlTime_On set it back to 1.
            Time.timeScale = 0;
        }

        //显示是否需要控制视野的提示
        if ((Application.loadedLevelName == "Level124") && DRAMERIO_ZoomTipCtr.isdispaly_TipCtrlCam && !hasDisplay_TipCtrlCam)
        {
            panel_Message_Bg.IsVisible = true;
            panel_Message_Icon.IsVisible = true;

            Time.timeScale = 0;
            hasDisplay_TipCtrlCam = true;
        }

        //显示火箭自动发射
        if ((Application.loadedLevelName == "Level10" && DRAMERIO_ZoomTipCtr.isDispaly_TipUseLG && !hasDisplay_TipUseLG) )
        {
            xmGameUI.instance.PopupTipUseLG();
            hasDisplay_TipUseLG = true;
            Time.timeScale = 0;
        }

        // While the static flag is set, the message text is rebuilt and the HUD panel is hidden
        // again on every frame.
        if (isdisplayNoNextChapter)
        {
            NoNextTip.Text = "您还差"+needStarNum +"个神像解锁下一章节";
            NoEnterNextChapter.IsVisible = true;
            xmGameUI.instance.gameUIPanel[(int)xmGameUI.GameUIType.HUD].IsVisible = false;
        }
        // Recomputes only on every 300th frame rather than on every frame.
        if (xmGameData.selectChapterNum == 5 && Time.frameCount%300 == 0)
        {
            SetChapter5LevelData();
        }
	}


    public void SetChapter5LevelData()
    {
        DRAMERIO_label11.IsVisible = true;
        if (xmGameData.selectChapterNum == 5)
        {
            int unlockNumNowLevel = xmGameData.GetChapterLevelNum();
            int numNowLevel = xmGameData.selectChapter5LevelNum;
            Debug.LogError("LevelNum: " + xmGameData.selectLevelNum);
            // Stars still needed = (level index + 1) * 25 minus total stars; for example, index 2
            // with 60 stars gives 75 - 60 = 15.
            DRAMERIO_label11.Text = "开启下一关需要：" + ((numNowLevel + 1) * 25 - xmGameData.GetAllLevelStars());
            
            Debug.LogError("LevelNum:111111111111111 ");
            // A positive remainder keeps the next level locked; zero or less unlocks it, for
            // example 80 stars at index 2, which gives -5.
            if ((numNowLevel + 1) * 25 - xmGameData.GetAllLevelStars() > 0)
            {
                OK_NextLevel = false;
                DRAMERIO_label11.Text =  "开启下一关需要: " + ((numNowLevel + 1) * 25 - xmGameData.GetAllLevelStars());
                Debug.LogError("is Ok!!!");
            }
            else
            {
               OK_NextLevel = true;
                Debug.LogError("LevelNum:222222222222222222222222");
                
            }
            // Overrides the star check: if the unlocked level count is below the selected index,
            // the next level counts as open regardless of stars.
            if (unlockNumNowLevel < numNowLevel)
            {
                Debug.LogError("LevelNum:111333333333333333333 ");
                OK_NextLevel = true;
            }
            Debug.LogError("xmGameData.GetAllLevelStars(): " + xmGameData.GetAllLevelStars());
            Debug.LogError("unlockNumNowLevel" + unlockNumNowLevel);
            Debug.LogError("numNowLevel: " + numNowLevel);
        }
    }


    public void HideAboutCtrlCam()
    {
        panel_Message_Bg.IsVisible = false;
        panel_Message_Icon.IsVisible = false;
        panel_Message.IsVisible = false;
        // Resumes the game that the camera-control tip paused.
        Time.timeScale = 1;

    }
    /// <summary>
    /// 解锁下一章节
    /// </summary>
    public void TipUnlockNextChapter()
    {
        // Only chapter indices 2, 3, 4 and 10 set text; any other value leaves the label's
        // previous text, and the panel is still shown.
        switch (ChapterIndex)
        {
            case 2:
                tip_UnlockNextChapter_Lab.Text = "您已解锁石壁密室，返回章节选择\n界面可以立即开始下一章节的游戏";
                break;
            case 3:
                tip_UnlockNextChapter_Lab.Text = "您已解锁岩石密室，返回章节选择\n界面可以立即开始下一章节的游戏";
                break;
            case 4:
                tip_UnlockNextChapter_Lab.Text = "您已解锁怪兽密室，返回章节选择\n界面可以立即开始下一章节的游戏";
                break;
            case 10:
                tip_UnlockNextChapter_Lab.Text = "您已解锁石像密室一个关卡，返回章节\n选择界面可以开启刚解锁的关卡";
                break;
            default:
                break;
        }

        TipUnlockNextChapter_Panel.IsVisible = true;
    }

    public void CtrlTime_On()
    {
        Time.timeScale = 1;
    }

    public void NoDisPlayNoNextChapter()
    {
        NoEnterNextChapter.IsVisible = false;
    }
    public void DisplayNoNextChapter()
    {
        NoEnterNextChapter.IsVisible = true;
        // Builds the same message as Update, but shows it once and leaves the HUD alone.
        NoNextTip.Text = "您还差" + needStarNum + "个神像解锁下一章节";
    }


    public void HideLoadDadPanel()
    {
        loadDadWhere_Panel.IsVisible = false;
    }
}
