/*
 * Each frame, the label shows the coverflow's 1-based page against flowSize, so index 2 shows
 * "3/6". flowSize is set separately and is not read from the coverflow.
 */
using UnityEngine;

public class xmHelpPageNum : MonoBehaviour {

    public static xmHelpPageNum instance;
    public dfCoverflow mFlow;
    public dfLabel label;

    public dfButton m_BtnLeft;
    public dfButton m_BtnRight;

    public int flowSize = 6;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }
    void Start()
    {
        mFlow.selectedIndex = 0;
    }

    void Update()
    {
        label.Text = (mFlow.selectedIndex + 1).ToString() + "/" + flowSize.ToString();
    }
}
