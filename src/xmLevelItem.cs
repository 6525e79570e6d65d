/*
 * One level button in the level-select grid. Init writes the label, works out the lock state from
 * xmGameData for the selected chapter and sets the star sprites; OnClick then loads that level's
 * scene through Menu unless the button is locked. Chapter 5 unlocks by total stars and shows a
 * single marker in stars[2]. Chapters 1 to 4 unlock when the chapter data entry is 5 or the level
 * has stars. Elements 1 to 3 of stars are read, so the array needs at least four entries.
 */
using UnityEngine;

public class xmLevelItem : MonoBehaviour
{
    public int levelId;
    public int levelLabelNum;
    public int starNum = 0;

    public bool isLock = false;

    public dfLabel levelLabel;
    public dfButton Btbg;

    public dfSprite[] stars;

    //章节选择
    public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        if (!isLock)
        {
            xmGameData.selectLevelNum = levelId;
            xmGameData.selectChapterLevelNum = levelLabelNum;

            //1-1 level
            if (xmGameData.selectChapterNum == 1 && xmGameData.selectLevelNum == 1)
            {
                Menu.instance.OpenPage((int)Menu.MenuPageType.Loading);
                xmtransLoading.loadTo = "Level" + levelId.ToString();
                StartCoroutine(Menu.instance.LoadLevel_Loading());
            }
            else
            {
                Menu.instance.OpenPage((int)Menu.MenuPageType.Loading);
                StartCoroutine(Menu.instance.LoadToLevel_("Level" + levelId.ToString()));
            }
        }
    }

    /// <summary>
    /// Replaces any inspector assignment with the first child dfLabel and this object's own
    /// dfButton.
    /// </summary>
    void Awake()
    {
        levelLabel = GetComponentInChildren<dfLabel>();
        Btbg = GetComponent<dfButton>();
    }
    public void Init()
    {
        // Numbers 1 to 9 get a leading zero, so 7 shows "07" and 12 shows "12". Zero and negative
        // numbers are not padded.
        if (levelLabelNum >= 1 && levelLabelNum <= 9)
        {
            levelLabel.Text = "0" + levelLabelNum.ToString();
        }
        else
        {
            levelLabel.Text = levelLabelNum.ToString();
        }
        
        
        //chapter5 特殊处理 关卡解锁
        if (xmGameData.selectChapterNum == 5)
        {
            // Each level needs 25 stars per label number, so label 4 unlocks at 100 total stars.
            // An unlocked item also writes its number into selectChapter5LevelNum, so the last
            // unlocked item to run Init sets that value.
            if (xmGameData.GetAllLevelStars() >= levelLabelNum * 25)
            {
                xmGameData.chapter5LevelDatas[levelLabelNum] = 5;
                xmGameData.selectChapter5LevelNum = levelLabelNum;
                isLock = false;
                Btbg.BackgroundSprite = "egg";
                levelLabel.IsVisible = true;
            }
            else
            {
                // Items numbered above 15 without enough stars keep their previous lock state and
                // sprites.
                if (levelLabelNum <= 15)
                {
                    isLock = true;
                    xmGameData.chapter5LevelDatas[levelLabelNum] = 0;
                    Btbg.BackgroundSprite = "egg2";
                    levelLabel.IsVisible = false;
                }
            }
            // Chapter 5 hides every star first; SetChapter5Stars may then show stars[2] alone.
            foreach (dfSprite tempStar in stars)
            {
                if (tempStar != null)
                    tempStar.IsVisible = false;
            }
            SetChapter5Stars();
        }
        else
        {
            foreach (dfSprite tempStar in stars)
            {
                if (tempStar != null)
                    tempStar.IsVisible = true;
            }
            SetStars(starNum);
        }

        //1
        if (xmGameData.selectChapterNum == 1)
        {
            // Chapter 1 items with levelId above 31 return here, before any lock evaluation, and
            // keep their current state and sprites.
            if (levelId > 31)
            {
                return;
            }
            if (xmGameData.chapter1LevelDatas[levelLabelNum] == 5 || xmGameData.level1StarNum[levelLabelNum] > 0)
            {
                isLock = false;
            }
            else
            {
                isLock = true;
            }
        }


        //2
        else if (xmGameData.selectChapterNum == 2)
        {
            if (xmGameData.chapter2LevelDatas[levelLabelNum] == 5 || xmGameData.level2StarNum[levelLabelNum] > 0)
            {
                isLock = false;
            }
            else
            {
                isLock = true;
            }
        }

        //3
        else if (xmGameData.selectChapterNum == 3)
        {


            if (xmGameData.chapter3LevelDatas[levelLabelNum] == 5 || xmGameData.level3StarNum[levelLabelNum] > 0)
            {
                isLock = false;
            }
            else
            {
                isLock = true;
            }
        }

        //4
        else if (xmGameData.selectChapterNum == 4)
        {
            if (xmGameData.chapter4LevelDatas[levelLabelNum] == 5 || xmGameData.level4StarNum[levelLabelNum] > 0)
            {
                isLock = false;
            }
            else
            {
                isLock = true;
            }
        }


        //select
        if (xmGameData.selectChapterNum != 5)
        {
            if (xmGameData.selectChapterNum == 1 && levelId > 31)
            {
                return;
            }
            if (isLock)
            {
                SetLock();
            }
            else
            {
                SetUnLock();
            }
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides stars 1 to 3 through opacity rather than IsVisible, so a later SetStars call can show
    /// them again.
    /// </summary>
    public void SetLock()
    {
        Btbg.BackgroundSprite = "egg2";
        levelLabel.IsVisible = false;
        stars[1].Opacity = 0.0f;
        stars[2].Opacity = 0.0f;
        stars[3].Opacity = 0.0f;        
    }

    public void SetUnLock()
    {
        Btbg.BackgroundSprite = "egg";
        levelLabel.IsVisible = true;
    }
    /// <summary>
    /// Shows nothing while the level is locked. Otherwise the marker is full opacity when
    /// level5StarNum is 1 and half opacity when it is 0; any other value leaves it hidden.
    /// </summary>
    void SetChapter5Stars()
    {
        if (xmGameData.chapter5LevelDatas[levelLabelNum] != 0)
        {
            if (xmGameData.level5StarNum[levelLabelNum] == 1)
            {
                stars[2].SpriteName = "2Chamber of Secrets4";
                stars[2].IsVisible = true;
                stars[2].Opacity = 1f;
            }
            else if (xmGameData.level5StarNum[levelLabelNum] == 0)
            {
                stars[2].SpriteName = "2Chamber of Secrets4";
                stars[2].IsVisible = true;
                stars[2].Opacity = 0.5f;
            }
        }
    }

    /// <summary>
    /// Resets the sprite of stars[2], which SetChapter5Stars replaces. One star shows the first at
    /// full opacity and the other two at half. Values outside 0 to 3 leave the opacities unchanged.
    /// </summary>
    public void SetStars(int num)
    {
        stars[2].SpriteName = "Element (5)";
        if (num == 0)
        {
            stars[1].Opacity = 0f;
            stars[2].Opacity = 0f;
            stars[3].Opacity = 0f;
        }
        else if (num == 1)
        {
            stars[1].Opacity = 1f;
            stars[2].Opacity = 0.5f;
            stars[3].Opacity = 0.5f;
        }
        else if (num == 2)
        {
            stars[1].Opacity = 1f;
            stars[2].Opacity = 1f;
            stars[3].Opacity = 0.5f;
        }
        else if (num == 3)
        {
            stars[1].Opacity = 1f;
            stars[2].Opacity = 1f;
            stars[3].Opacity = 1f;
        }
    }
    public void CreatStar()
    {
    }
    public void KillStar()
    {
    }
}
