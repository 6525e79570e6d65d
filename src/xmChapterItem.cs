/*
 * Drives one chapter tile on the chapter selection menu. On Start it unlocks chapters 2 to 4 in
 * the shared xmGameData once the player's total stars reach each chapter's threshold, then shows
 * the tile as locked or open with its star count and name. Opening a chapter writes 5 into its
 * chapterLocks entry and into level 1 of that chapter's level data. Clicking an open tile enters
 * the chapter, or for chapter 0 loads the first prologue level directly. Clicking a locked tile
 * for chapter 2, 3 or 4 starts a purchase through xmStoreSDK.
 */
using UnityEngine;

public class xmChapterItem : MonoBehaviour {
    public int m_ChapterId;
    public dfLabel m_ChapterName;
    public dfLabel m_CurrentStarts;
    public dfPanel m_LockSprite;
    public dfSprite m_ChapterSprite;
    public dfButton m_ChapterImage;
    public dfSlicedSprite m_StarNumBg;
    public bool m_Locked = true;
    public dfSprite SlicedSprite;
    public dfLabel lockTitle;
    public dfSprite bgSprite;

    /// <summary>
    /// Lock captions for chapters 2, 3 and 4. For any other locked id, lockTitle keeps its existing
    /// text.
    /// </summary>
    private string chapter2LockTitle = "70个神像开启本章";
    private string chapter3LockTitle = "150个神像开启本章";
    private string chapter4LockTitle = "230个神像开启本章";

    void Start()
    {
        Init();
    }

    public void Init()
    {
        // Each threshold is checked on its own, with a fresh GetAllLevelStars call each time, so a
        // player past the chapter 4 threshold opens 2, 3 and 4 in one pass. These steps only ever
        // write 5 and never clear a lock value.
        if (xmGameData.GetAllLevelStars() >= xmGameData.openChapter2Idol)
        {
            xmGameData.chapterLocks[2] = 5;
            //scene2 first level.
            if (xmGameData.chapter2LevelDatas[1] != 5)
            {
                xmGameData.chapter2LevelDatas[1] = 5;
            }
        }
        if (xmGameData.GetAllLevelStars() >= xmGameData.openChapter3Idol)
        {
            xmGameData.chapterLocks[3] = 5;
            //scene3 first level.
            if (xmGameData.chapter3LevelDatas[1] != 5)
            {
                xmGameData.chapter3LevelDatas[1] = 5;
            }

        }
        if (xmGameData.GetAllLevelStars() >= xmGameData.openChapter4Idol)
        {
            xmGameData.chapterLocks[4] = 5;
            //scene4 first level.
            if (xmGameData.chapter4LevelDatas[1] != 5)
            {
                xmGameData.chapter4LevelDatas[1] = 5;
            }
        }
        // Chapters 0 and 5 are open whatever chapterLocks holds. Any other id is open only when
        // its entry is exactly 5. m_ChapterId must be a valid index into chapterLocks and
        // chapterNames.
        if (xmGameData.chapterLocks[m_ChapterId] == 5 || m_ChapterId == 0 || m_ChapterId == 5)
        {
            m_Locked = false;
        }
        else
        {
            m_Locked = true;
        }
        if (m_Locked)
        {
            if (m_ChapterId == 2)
            {
                lockTitle.Text = chapter2LockTitle;
            }
            else if (m_ChapterId == 3)
            {
                lockTitle.Text = chapter3LockTitle;
            }
            else if (m_ChapterId == 4)
            {
                lockTitle.Text = chapter4LockTitle;
            }
            m_StarNumBg.IsVisible = false;
            m_ChapterImage.IsVisible = false;
            m_LockSprite.IsVisible = true;
            bgSprite.SpriteName = "ShopUI(60)";
            // SlicedSprite is toggled only for chapters 2 to 4; for other ids it keeps the
            // visibility set in the scene.
            if (m_ChapterId == 2 || m_ChapterId == 3 || m_ChapterId == 4)
            {
                SlicedSprite.IsVisible = false;
            }
            m_ChapterSprite.Color = Color.gray;
        }
        else
        {
            m_ChapterSprite.Color = Color.white;
            bgSprite.SpriteName = "ShopUI(59)";
   
            if (m_ChapterId == 2 || m_ChapterId == 3 || m_ChapterId == 4)
            {
                SlicedSprite.IsVisible = true;
            }
            // Chapter 0 has no star counter, and its lock panel's visibility is left as it was
            // when the tile is open.
            if (m_ChapterId != 0)
            {
                m_StarNumBg.IsVisible = true;
            }
            m_ChapterImage.IsVisible = true;
            if (m_ChapterId != 0)
            {
                m_LockSprite.IsVisible = false;
            }
            // Chapter 5 shows the plain star sum against chapter5LevelNum, while chapters 1 to 4
            // compare against three stars per level. For example, a 20-level chapter with stars 3,
            // 2 and 0 shows "5/60". Every sum starts at index 1, so element 0 of each star array
            // is never counted.
            if (m_ChapterId == 5)
            {
                int starTotal = 0;
                for (int i = 1; i < xmGameData.level5StarNum.Length; i++)
                {
                    starTotal += xmGameData.level5StarNum[i];
                }
                m_CurrentStarts.Text = starTotal + "/" + xmGameData.chapter5LevelNum;
            }
            else if (m_ChapterId == 4)
            {
                // Re-marks level 1 as open, which covers a chapter opened through chapterLocks
                // without passing the threshold check above.
                if (xmGameData.chapter4LevelDatas[1] != 5)
                {
                    xmGameData.chapter4LevelDatas[1] = 5;
                }
                int starTotal = 0;
                for (int i = 1; i < xmGameData.level4StarNum.Length; i++)
                {
                    starTotal += xmGameData.level4StarNum[i];
                }
                m_CurrentStarts.Text = starTotal + "/" + xmGameData.chapter4LevelNum * 3;
            }
            else if (m_ChapterId == 3)
            {
                if (xmGameData.chapter3LevelDatas[1] != 5)
                {
                    xmGameData.chapter3LevelDatas[1] = 5;
                }
                int starTotal = 0;
                for (int i = 1; i < xmGameData.level3StarNum.Length; i++)
                {
                    starTotal += xmGameData.level3StarNum[i];
                }
                m_CurrentStarts.Text = starTotal + "/" + xmGameData.chapter3LevelNum * 3;
            }
            else if (m_ChapterId == 2)
            {
                if (xmGameData.chapter2LevelDatas[1] != 5)
                {
                    xmGameData.chapter2LevelDatas[1] = 5;
                }
                int starTotal = 0;
                for (int i = 1; i < xmGameData.level2StarNum.Length; i++)
                {
                    starTotal += xmGameData.level2StarNum[i];
                }
                m_CurrentStarts.Text = starTotal + "/" + xmGameData.chapter2LevelNum * 3;
            }
            else if (m_ChapterId == 1)
            {
                int starTotal = 0;
                for (int i = 1; i < xmGameData.level1StarNum.Length; i++)
                {
                    starTotal += xmGameData.level1StarNum[i];
                }
                m_CurrentStarts.Text = starTotal + "/" + xmGameData.chapter1LevelNum * 3;
            }
        }
        m_ChapterName.Text = xmGameData.chapterNames[m_ChapterId];
    }

    /// <summary>
    /// Nothing happens for a locked tile whose id is not 2, 3 or 4. Before each store call, the
    /// chapter id is written to xmGameData.toPurchaseChapterid.
    /// </summary>
    public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        if (!m_Locked)
        {
            if (m_ChapterId > 0)
            {
                xmGameData.selectChapterNum = m_ChapterId;
                Menu.instance.ToChapter(m_ChapterId);
            }
            else
            {
                // The prologue path opens the loading page and resets zone, chapter, selection and
                // level to the first training level. It then reloads that level and loads the
                // scene named "Level" plus PrologueLevelId. The coroutine runs on this component,
                // so it stops if this object is destroyed.
                Menu.instance.OpenPage((int)Menu.MenuPageType.Loading);
                CritterEscape.CurrentPrologueLevel = 1;
                xmStartTabPanel.trainingNum = 1;
                xmGameData.selectChapterNum = 0;
                xmGameData.selectLevelNum = 0;
                CritterEscape.CurrentZone = 0;
                CritterEscape.CurrentChapter = 0;
                CritterEscape.CurrentLevel = 1;
                CritterEscape.ReloadPrologueLevel();
                StartCoroutine(Menu.instance.LoadToLevel_("Level" + CritterEscape.PrologueLevelId));
            }
        }
        else
        {
            if (m_ChapterId == 2)
            {
                xmGameData.toPurchaseChapterid = 2;
                xmStoreSDK.instance.ToBuyChapter2();
            }
            else if (m_ChapterId == 3)
            {
                xmGameData.toPurchaseChapterid = 3;
                xmStoreSDK.instance.ToBuyChapter3();
            }
            else if (m_ChapterId == 4)
            {
                xmGameData.toPurchaseChapterid = 4;
                xmStoreSDK.instance.ToBuyChapter3();
            }
        }
    }
}
