/*
 * Drives one message dialog whose title, body, Gift_OK button and extra panels are switched for
 * each outcome. The outcomes are a gift activated, a gift already claimed, a bad code, a download
 * prompt, and the sign-up results. Start hides the download and award panels first. Each method
 * then sets the visibility of the parts it uses, whatever the previous state. The gift methods add
 * coins and items to xmGameData and save them with SaveLevelData.
 */
using UnityEngine;

public class xmMessageMenu : MonoBehaviour {
	public static xmMessageMenu instance;
	public dfLabel titleLabel;
	public dfLabel contentLabel;
	public dfPanel gameLoadInfo_Panel;
	public dfLabel contentLabel_HasPaid;
	public dfButton Gift_OK;
	public dfPanel GetAward_Panel;
	/// <summary>
	/// Holds the last result id passed to SignUpError.
	/// </summary>
	public string code = string.Empty;
	void Awake(){
		if(instance == null) {
			instance = this;
		}
	}
	void Start(){
		gameLoadInfo_Panel.IsEnabled = false;
		gameLoadInfo_Panel.IsVisible = false;
		GetAward_Panel.IsEnabled = false;
		GetAward_Panel.IsVisible = false;
	}

	public void GotGift(){
		titleLabel.IsVisible = true;
		contentLabel.IsVisible = true;
		contentLabel_HasPaid.IsVisible = false;
		titleLabel.Text = "恭喜,激活成功！";
		contentLabel.Text = "你将获得1000金币\n5个加速道具,5 个隐身道具";
		// Coins are stored as a string, so they are parsed, increased and written back, for
		// example "250" becomes "1250". A non-numeric value makes int.Parse throw.
		xmGameData.currentCoins = (int.Parse(xmGameData.currentCoins)+1000).ToString();
		xmGameData.gameItem1Num +=5;
		xmGameData.gameItem2Num +=5;
		xmGameData.SaveLevelData();
	}


	public void GotGift_DRAMERIO(){
		// The isAward key makes this reward one-time on the device. A later call returns before
		// changing the dialog at all.
		if(PlayerPrefs.HasKey("isAward")){
			return;
		}
		PlayerPrefs.SetInt("isAward",1);
		Gift_OK.IsVisible = true;
		Gift_OK.IsEnabled = true;
		GetAward_Panel.IsEnabled = false;
		GetAward_Panel.IsVisible = false;
		titleLabel.IsVisible = true;
		contentLabel.IsVisible = true;
		contentLabel_HasPaid.IsVisible = false;
		titleLabel.Text = "恭喜,激活成功！";
		contentLabel.Text = "你将获得2000金币,2件披风,\n5件隐身道具,5双加速鞋道具";
		xmGameData.currentCoins = (int.Parse(xmGameData.currentCoins)+2000).ToString();
		xmGameData.gameItem1Num +=5;
		xmGameData.gameItem2Num +=5;
		xmGameData.gameItem4Num +=2;
		xmGameData.SaveLevelData();
	}

	public void HasPaid_DRAMERIO(){
		titleLabel.IsVisible = false;
		contentLabel.IsVisible = false;
		contentLabel_HasPaid.IsVisible = true;
		contentLabel_HasPaid.Text = "您已领取过礼包，感谢支持";
	}
	public void Error(){
		contentLabel_HasPaid.IsVisible = false;
		titleLabel.IsVisible = true;
		contentLabel.IsVisible = true;
		titleLabel.Text = "激活码错误！";
		contentLabel.Text = "激活码不存在或已被使用";
	}
	public void LoadDadWhere(){
		titleLabel.IsVisible = true;
		Gift_OK.IsVisible = false;
		Gift_OK.IsEnabled = false;
		GetAward_Panel.IsEnabled = false;
		GetAward_Panel.IsVisible = false ;
		contentLabel.IsVisible = false;
		contentLabel_HasPaid.IsVisible = false;
		titleLabel.Text = "游戏免费下载";
		gameLoadInfo_Panel.IsEnabled = true;
		gameLoadInfo_Panel.IsVisible = true;
	}
	public void TipLoading(){
		
		GetAward_Panel.IsEnabled = false;
		GetAward_Panel.IsVisible = false;
		contentLabel_HasPaid.IsVisible = false;
		gameLoadInfo_Panel.IsEnabled = false;
		gameLoadInfo_Panel.IsVisible = false;
		contentLabel.IsVisible = true;
		titleLabel.IsVisible = true;
		titleLabel.Text = "提示";
		Gift_OK.IsVisible = true;
		Gift_OK.IsEnabled = true;
		contentLabel.IsVisible = true;
		contentLabel.IsEnabled = true;
		contentLabel.Text = "已开始下载爸爸去哪儿，\n可在任务栏查看下载进度";
	}

	public void LabelOnVisible(){
		titleLabel.IsVisible = false;
		contentLabel.IsVisible = false;
		contentLabel_HasPaid.IsVisible = false;
	}
	
	/// <summary>
	/// First resets the dialog to a plain message with Gift_OK. Id "00" then swaps Gift_OK for the
	/// award panel, "10" reports success, "03" to "07" show specific errors, and any other id shows
	/// a generic failure.
	/// </summary>
	public void SignUpError(string id){
		GetAward_Panel.IsVisible = false;
		gameLoadInfo_Panel.IsVisible = false;
		Gift_OK.IsVisible = true;
		Gift_OK.IsEnabled = true;
		contentLabel_HasPaid.IsVisible = false;
		titleLabel.IsVisible = true;
		contentLabel.IsVisible = true;
		code = id;
		if(id == "00"){
			Gift_OK.IsEnabled = false;
			Gift_OK.IsVisible = false;
			GetAward_Panel.IsVisible = true;
			GetAward_Panel.IsEnabled = true;
			titleLabel.Text = "提示";
			contentLabel.Text = "报名成功，你真是幸运儿，获得了麦咭\n随机赠送包，点击下方按钮即可领取礼包！";
		}else if(id == "10"){
			titleLabel.Text = "提示";
			contentLabel.Text = "报名成功！开始游戏吧，祝你好运！";
		}else if(id == "03"){
			titleLabel.Text = "提示";
			contentLabel.Text = "抱歉,活动已过期！";
		}else if(id == "04"){
			titleLabel.Text = "提示";
			contentLabel.Text = "抱歉,未发现活动！";
		}else if(id == "05"){
			titleLabel.Text = "提示";
			contentLabel.Text = "无法连接网络！";
		}else if(id == "06"){
			titleLabel.Text = "提示";
			contentLabel.Text = "抱歉,输入的手机号码错误";
		}else if(id == "07"){
			titleLabel.Text = "提示";
			contentLabel.Text = "无法重复报名，谢谢！";
		}else{
			titleLabel.Text = "提示";
			contentLabel.Text = "抱歉,报名失败！";
		}
		
		
	}
}
