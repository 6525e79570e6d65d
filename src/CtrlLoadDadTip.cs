/*
 * Fills one tip dialog with one of two texts. TipStartLoad shows the game name along with the size
 * label and the close button. LoadingTip hides both and says the download has started and its
 * progress can be seen in the task bar.
 */
using UnityEngine;

public class CtrlLoadDadTip : MonoBehaviour
{
    public static CtrlLoadDadTip instance;
    public dfLabel LoadingTip_Lab;
    public dfLabel gameSize_Lab;
    public dfButton Btn_Nowload_Btn;
    public dfLabel titleTip_Lab;
    public dfButton close_Button;
    public dfPanel LoadDadTip_2;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

	// Use this for initialization
	void Start ()
	{

	}
    public void LoadingTip()
    {
        close_Button.IsVisible = false;
        LoadingTip_Lab.Text = "已开始下载“爸爸去哪儿”，\n可在任务栏查看下载进度!";
        gameSize_Lab.IsVisible = false;
        Btn_Nowload_Btn.Text = "确定";
        titleTip_Lab.Text = "提示";
    }

    public  void TipStartLoad()
    {
        close_Button.IsVisible = true;
        LoadingTip_Lab.Text = "游戏名称：   爸爸去哪儿";
        gameSize_Lab.IsVisible = true;
        Btn_Nowload_Btn.Text = "确定";
        titleTip_Lab.Text = "提示";
    }
}
