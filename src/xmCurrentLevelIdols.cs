using UnityEngine;

/// <summary>
/// The idol count is hidden in chapter 5. Elsewhere it shows "stars/max" for the chapter from
/// Start on, refreshed every second.
/// </summary>
public class xmCurrentLevelIdols : MonoBehaviour {
    public dfLabel idolLabel;
    private float time;
    private float gapTime = 1f;
	// Use this for initialization
	void Start () {
        if (idolLabel == null)
        {
            idolLabel = GetComponent<dfLabel>();
        }
        if (xmGameData.selectChapterNum == 5)
        {
            idolLabel.IsVisible = false;
        }
        else
        {
            idolLabel.Text = xmGameData.GetStarsByChapter(xmGameData.selectChapterNum)+"/" + xmGameData.allStarsByChapter(xmGameData.selectChapterNum);
        }
        time = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        if (xmGameData.selectChapterNum == 5)
        {
            return;
        }
        if (Time.time > time + gapTime)
        {
            idolLabel.Text = xmGameData.GetStarsByChapter(xmGameData.selectChapterNum)+"/" + xmGameData.allStarsByChapter(xmGameData.selectChapterNum);
            time = Time.time;
        }
	}
}
