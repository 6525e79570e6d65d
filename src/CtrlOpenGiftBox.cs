using UnityEngine;

public class CtrlOpenGiftBox : MonoBehaviour
{
	public static CtrlOpenGiftBox Instance;
	
	public dfPanel OpenGift_Panel;
	public dfLabel itemNum1_Lab,itemNum2_Lab,itemNum3_Lab,itemNum4_Lab,itemNum5_Lab,itemNum6_Lab,itemNum7_Lab;
	
	private int num1=0,num2=0,num3=0,num4=0,num5=0,num6=0,num7=0;
	
	void Awake ()
	{
		if (Instance == null) {
			Instance = this;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		OpenGift_Panel.IsVisible = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void RandomFun (bool isPaid)
	{
		int num = 0;
		num = Random.Range (1, 1001);
		if (isPaid) {
			if (num >= 1 && num < 31) {
				num = 1;
			} else if (num >= 31 && num < 101) {
				num = 2;
			} else if (num >= 101 && num < 301) {
				num = 3;
			} else if (num >= 301 && num < 316) {
				num = 4;
			} else if (num >= 316 && num < 326) {
				num = 5;
			} else if (num >= 326 && num < 526) {
				num = 6;
			} else if (num >= 526 && num < 531) {
				num = 7;
			} else if (num >= 531 && num < 601) {
				num = 8;
			} else if (num >= 601 && num < 631) {
				num = 9;
			} else if (num >= 631 && num < 701) {
				num = 10;
			} else if (num >= 701 && num < 731) {
				num = 11;
			} else if (num >= 731 && num < 801) {
				num = 12;
			} else if (num >= 801 && num < 831) {
				num = 13;
			} else if (num >= 831 && num < 885) {
				num = 14;
			} else if (num >= 885 && num < 915) {
				num = 15;
			} else if (num >= 915 && num < 965) {
				num = 16;
			} else if (num >= 965 && num < 985) {
				num = 17;
			} else if (num >= 985 && num < 995) {
				num = 18;
			} else if (num >= 995 && num < 1001) {
				num = 19;
			}
		} else {
			if (num >= 1 && num < 631) {
				num = 1;
			} else if (num >= 631 && num < 781) {
				num = 2;
			} else if (num >= 781 && num < 811) {
				num = 3;
			} else if (num >= 811 && num < 826) {
				num = 4;
			} else if (num >= 826 && num < 836) {
				num = 5;
			} else if (num >= 836 && num < 842) {
				num = 6;
			} else if (num >= 842 && num < 843) {
				num = 7;
			} else if (num >= 843 && num < 878) {
				num = 8;
			} else if (num >= 878 && num < 893) {
				num = 9;
			} else if (num >= 893 && num < 928) {
				num = 10;
			} else if (num >= 928 && num < 943) {
				num = 11;
			} else if (num >= 943 && num < 958) {
				num = 12;
			} else if (num >= 958 && num < 966) {
				num = 13;
			} else if (num >= 966 && num < 974) {
				num = 14;
			} else if (num >= 974 && num < 978) {
				num = 15;
			} else if (num >= 978 && num < 983) {
				num = 16;
			} else if (num >= 983 && num < 985) {
				num = 17;
			} else if (num >= 985 && num < 995) {
				num = 18;
			} else if (num >= 995 && num < 1001) {
				num = 19;
			}
		}
		switch (num) {
		case 1:
			num1 = Random.Range (5, 21);
			itemNum1_Lab.Text = "[color#006414]X"+num1+"[/color]";
			num2 = Random.Range (0, 1);
			itemNum2_Lab.Text = "[color#68390d]X"+num2+"[/color]";
			num3 = Random.Range (0, 1);
			itemNum3_Lab.Text = "[color#68390d]X"+num3+"[/color]";
			num4 = Random.Range (0, 1);
			itemNum4_Lab.Text = "[color#68390d]X"+num4+"[/color]";
			num5 = Random.Range (0, 1);
			itemNum5_Lab.Text = "[color#68390d]X"+num5+"[/color]";
			num6 = Random.Range (0, 1);
			itemNum6_Lab.Text = "[color#68390d]X"+num6+"[/color]";
			num7 = Random.Range (0, 1);
			itemNum7_Lab.Text = "[color#68390d]X"+num7+"[/color]";
			break;
		case 2:
			num1 = Random.Range (21, 51);
			itemNum1_Lab.Text = "[color#006414]X"+num1+"[/color]";
			num2 = Random.Range (0, 1);
			itemNum2_Lab.Text = "[color#68390d]X"+num2+"[/color]";
			num3 = Random.Range (0, 1);
			itemNum3_Lab.Text = "[color#68390d]X"+num3+"[/color]";
			num4 = Random.Range (0, 1);
			itemNum4_Lab.Text = "[color#68390d]X"+num4+"[/color]";
			num5 = Random.Range (0, 1);
			itemNum5_Lab.Text = "[color#68390d]X"+num5+"[/color]";
			num6 = Random.Range (0, 1);
			itemNum6_Lab.Text = "[color#68390d]X"+num6+"[/color]";
			num7 = Random.Range (0, 1);
			itemNum7_Lab.Text = "[color#68390d]X"+num7+"[/color]";
			break;
		case 3:
			num1 = Random.Range (51, 101);
			itemNum1_Lab.Text = "[color#006414]X"+num1+"[/color]";
			num2 = Random.Range (0, 1);
			itemNum2_Lab.Text = "[color#68390d]X"+num2+"[/color]";
			num3 = Random.Range (0, 1);
			itemNum3_Lab.Text = "[color#68390d]X"+num3+"[/color]";
			num4 = Random.Range (0, 1);
			itemNum4_Lab.Text = "[color#68390d]X"+num4+"[/color]";
			num5 = Random.Range (0, 1);
			itemNum5_Lab.Text = "[color#68390d]X"+num5+"[/color]";
			num6 = Random.Range (0, 1);
			itemNum6_Lab.Text = "[color#68390d]X"+num6+"[/color]";
			num7 = Random.Range (0, 1);
			itemNum7_Lab.Text = "[color#68390d]X"+num7+"[/color]";
			break;
		case 4:
			num1 = Random.Range (101, 201);
			itemNum1_Lab.Text = "[color#006414]X"+num1+"[/color]";
			num2 = Random.Range (0, 1);
			itemNum2_Lab.Text = "[color#68390d]X"+num2+"[/color]";
			num3 = Random.Range (0, 1);
			itemNum3_Lab.Text = "[color#68390d]X"+num3+"[/color]";
			num4 = Random.Range (0, 1);
			itemNum4_Lab.Text = "[color#68390d]X"+num4+"[/color]";
			num5 = Random.Range (0, 1);
			itemNum5_Lab.Text = "[color#68390d]X"+num5+"[/color]";
			num6 = Random.Range (0, 1);
			itemNum6_Lab.Text = "[color#68390d]X"+num6+"[/color]";
			num7 = Random.Range (0, 1);
			itemNum7_Lab.Text = "[color#68390d]X"+num7+"[/color]";
			break;
		case 5:
			num1 = Random.Range (500, 501);
			itemNum1_Lab.Text = "[color#006414]X"+num1+"[/color]";
			num2 = Random.Range (0, 1);
			itemNum2_Lab.Text = "[color#68390d]X"+num2+"[/color]";
			num3 = Random.Range (0, 1);
			itemNum3_Lab.Text = "[color#68390d]X"+num3+"[/color]";
			num4 = Random.Range (0, 1);
			itemNum4_Lab.Text = "[color#68390d]X"+num4+"[/color]";
			num5 = Random.Range (0, 1);
			itemNum5_Lab.Text = "[color#68390d]X"+num5+"[/color]";
			num6 = Random.Range (0, 1);
			itemNum6_Lab.Text = "[color#68390d]X"+num6+"[/color]";
			num7 = Random.Range (0, 1);
			itemNum7_Lab.Text = "[color#68390d]X"+num7+"[/color]";
			break;
		case 6:
			num1 = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+num1+"[/color]";
			num2 = Random.Range (10, 21);
			itemNum2_Lab.Text = "[color#006414]X"+num2+"[/color]";
			num3 = Random.Range (0, 1);
			itemNum3_Lab.Text = "[color#68390d]X"+num3+"[/color]";
			num4 = Random.Range (0, 1);
			itemNum4_Lab.Text = "[color#68390d]X"+num4+"[/color]";
			num5 = Random.Range (0, 1);
			itemNum5_Lab.Text = "[color#68390d]X"+num5+"[/color]";
			num6 = Random.Range (0, 1);
			itemNum6_Lab.Text = "[color#68390d]X"+num6+"[/color]";
			num7 = Random.Range (0, 1);
			itemNum7_Lab.Text = "[color#68390d]X"+num7+"[/color]";
			break;
		case 7:
			num1 = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+num1+"[/color]";
			num2 = Random.Range (50, 51);
			itemNum2_Lab.Text = "[color#006414]X"+num2+"[/color]";
			num3 = Random.Range (0, 1);
			itemNum3_Lab.Text = "[color#68390d]X"+num3+"[/color]";
			num4 = Random.Range (0, 1);
			itemNum4_Lab.Text = "[color#68390d]X"+num4+"[/color]";
			num5 = Random.Range (0, 1);
			itemNum5_Lab.Text = "[color#68390d]X"+num5+"[/color]";
			num6 = Random.Range (0, 1);
			itemNum6_Lab.Text = "[color#68390d]X"+num6+"[/color]";
			num7 = Random.Range (0, 1);
			itemNum7_Lab.Text = "[color#68390d]X"+num7+"[/color]";
			break;
		case 8:
			num1 = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+num1+"[/color]";
			num2 = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+num2+"[/color]";
			num3 = Random.Range (1, 3);
			itemNum3_Lab.Text = "[color#006414]X"+num3+"[/color]";
			num4 = Random.Range (0, 1);
			itemNum4_Lab.Text = "[color#68390d]X"+num4+"[/color]";
			num5 = Random.Range (0, 1);
			itemNum5_Lab.Text = "[color#68390d]X"+num5+"[/color]";
			num6 = Random.Range (0, 1);
			itemNum6_Lab.Text = "[color#68390d]X"+num6+"[/color]";
			num7 = Random.Range (0, 1);
			itemNum7_Lab.Text = "[color#68390d]X"+num7+"[/color]";
			break;
		case 9:
			num1 = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+num1+"[/color]";
			num2 = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+num2+"[/color]";
			num3 = Random.Range (3, 6);
			itemNum3_Lab.Text = "[color#006414]X"+num3+"[/color]";
			num4 = 0;
			itemNum4_Lab.Text = "[color#68390d]X"+num4+"[/color]";
			num5 = Random.Range (0, 1);
			itemNum5_Lab.Text = "[color#68390d]X"+num5+"[/color]";
			num6 = Random.Range (0, 1);
			itemNum6_Lab.Text = "[color#68390d]X"+num6+"[/color]";
			num7 = Random.Range (0, 1);
			itemNum7_Lab.Text = "[color#68390d]X"+num7+"[/color]";
			break;
		case 10:
			num1 = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+num1+"[/color]";
			num2 = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+num2+"[/color]";
			num3 = 0;
			itemNum3_Lab.Text = "[color#68390d]X"+num3+"[/color]";
			num4 = 0;
			itemNum4_Lab.Text = "[color#68390d]X"+num4+"[/color]";
			num5 = 0;
			itemNum5_Lab.Text = "[color#68390d]X"+num5+"[/color]";
			num6 = Random.Range (1, 3);
			itemNum6_Lab.Text = "[color#006414]X"+num6+"[/color]";
			num7 = 0;
			itemNum7_Lab.Text = "[color#68390d]X"+num7+"[/color]";
			break;
		case 11:
			num1 = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+num1+"[/color]";
			num2 = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+num2+"[/color]";
			num3 = 0;
			itemNum3_Lab.Text = "[color#68390d]X"+num3+"[/color]";
			num4 = 0;
			itemNum4_Lab.Text = "[color#68390d]X"+num4+"[/color]";
			num5 = 0;
			itemNum5_Lab.Text = "[color#68390d]X"+num5+"[/color]";
			num6 = Random.Range (3, 6);
			itemNum6_Lab.Text = "[color#006414]X"+num6+"[/color]";
			num7 = 0;
			itemNum7_Lab.Text = "[color#68390d]X"+num7+"[/color]";
			break;
		case 12:
			num1 = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+num1+"[/color]";
			num2 = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+num2+"[/color]";
			num3 = 0;
			itemNum3_Lab.Text = "[color#68390d]X"+num3+"[/color]";
			num4 = Random.Range (1, 3);
			itemNum4_Lab.Text = "[color#006414]X"+num4+"[/color]";
			num5 = 0;
			itemNum5_Lab.Text = "[color#68390d]X"+num5+"[/color]";
			num6 = 0;
			itemNum6_Lab.Text = "[color#68390d]X"+num6+"[/color]";
			num7 = 0;
			itemNum7_Lab.Text = "[color#68390d]X"+num7+"[/color]";
			break;
		case 13:
			num1 = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+num1+"[/color]";
			num2 = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+num2+"[/color]";
			num3 = 0;
			itemNum3_Lab.Text = "[color#68390d]X"+num3+"[/color]";
			num4 = Random.Range (3, 6);
			itemNum4_Lab.Text = "[color#006414]X"+num4+"[/color]";
			num5 = 0;
			itemNum5_Lab.Text = "[color#68390d]X"+num5+"[/color]";
			num6 = 0;
			itemNum6_Lab.Text = "[color#68390d]X"+num6+"[/color]";
			num7 = 0;
			itemNum7_Lab.Text = "[color#68390d]X"+num7+"[/color]";
			break;
		case 14:
			num1 = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+num1+"[/color]";
			num2 = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+num2+"[/color]";
			num3 = 0;
			itemNum3_Lab.Text = "[color#68390d]X"+num3+"[/color]";
			num4 = 0;
			itemNum4_Lab.Text = "[color#68390d]X"+num4+"[/color]";
			num5 = Random.Range (1, 3);
			itemNum5_Lab.Text = "[color#006414]X"+num5+"[/color]";
			num6 = 0;
			itemNum6_Lab.Text = "[color#68390d]X"+num6+"[/color]";
			num7 = 0;
			itemNum7_Lab.Text = "[color#68390d]X"+num7+"[/color]";
			break;
		case 15:
			num1 = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+num1+"[/color]";
			num2 = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+num2+"[/color]";
			num3 = 0;
			itemNum3_Lab.Text = "[color#68390d]X"+num3+"[/color]";
			num4 = 0;
			itemNum4_Lab.Text = "[color#68390d]X"+num4+"[/color]";
			num5 = Random.Range (3, 6);
			itemNum5_Lab.Text = "[color#006414]X"+num5+"[/color]";
			num6 = 0;
			itemNum6_Lab.Text = "[color#68390d]X"+num6+"[/color]";
			num7 = 0;
			itemNum7_Lab.Text = "[color#68390d]X"+num7+"[/color]";
			break;
		case 16:
			num1 = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+num1+"[/color]";
			num2 = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+num2+"[/color]";
			num3 = 1;
			itemNum3_Lab.Text = "[color#006414]X"+num3+"[/color]";
			num4 = 0;
			itemNum4_Lab.Text = "[color#68390d]X"+num4+"[/color]";
			num5 = 1;
			itemNum5_Lab.Text = "[color#006414]X"+num5+"[/color]";
			num6 = 1;
			itemNum6_Lab.Text = "[color#006414]X"+num6+"[/color]";
			num7 = 0;
			itemNum7_Lab.Text = "[color#68390d]X"+num7+"[/color]";
			break;
		case 17:
			num1 = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+num1+"[/color]";
			num2 = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+num2+"[/color]";
			num3 = 2;
			itemNum3_Lab.Text = "[color#006414]X"+num3+"[/color]";
			num4 = 2;
			itemNum4_Lab.Text = "[color#006414]X"+num4+"[/color]";
			num5 = 2;
			itemNum5_Lab.Text = "[color#006414]X"+num5+"[/color]";
			num6 = 2;
			itemNum6_Lab.Text = "[color#006414]X"+num6+"[/color]";
			num7 = 0;
			itemNum7_Lab.Text = "[color#68390d]X"+num7+"[/color]";
			break;
		case 18:
			num1 = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+num1+"[/color]";
			num2 = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+num2+"[/color]";
			num3 = 0;
			itemNum3_Lab.Text = "[color#68390d]X"+num3+"[/color]";
			num4 = 0;
			itemNum4_Lab.Text = "[color#68390d]X"+num4+"[/color]";
			num5 = 0;
			itemNum5_Lab.Text = "[color#68390d]X"+num5+"[/color]";
			num6 = 0;
			itemNum6_Lab.Text = "[color#68390d]X"+num6+"[/color]";
			num7 = Random.Range (1, 3);
			itemNum7_Lab.Text = "[color#006414]X"+num7+"[/color]";
			break;
		case 19:
			num1 = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+num1+"[/color]";
			num2 = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+num2+"[/color]";
			num3 = 0;
			itemNum3_Lab.Text = "[color#68390d]X"+num3+"[/color]";
			num4 = 0;
			itemNum4_Lab.Text = "[color#68390d]X"+num4+"[/color]";
			num5 = 0;
			itemNum5_Lab.Text = "[color#68390d]X"+num5+"[/color]";
			num6 = 0;
			itemNum6_Lab.Text = "[color#68390d]X"+num6+"[/color]";
			num7 = Random.Range (3, 6);
			itemNum7_Lab.Text = "[color#006414]X"+num7+"[/color]";
			break;
		}
	}
	
	/// <summary>
	/// Btn_GetGift: draws a free gift and shows it.
	/// </summary>
	public void OpenGift ()
	{
		RandomFun (false);
		OpenGift_Panel.IsVisible = true;
	}

	/// <summary>
	/// Btn_GiftOK: the level's box is taken (xmGameEnd.Init no longer offers it), the gift is saved
	/// and the box closes.
	/// </summary>
	public void TakeGift ()
	{
		xmGameEnd.instance.setTreasureCanGet (xmGameData.selectChapterNum, xmGameData.selectLevelNum, true);
		xmGameEnd.instance.getGiftButton.IsEnabled = false;
		SaveGetgift ();
		OpenGift_Panel.IsVisible = false;
		xmGameEnd.instance.CloseGiftBox ();
	}

	public void SaveGetgift ()
	{
		xmGameData.currentCoins = (int.Parse (xmGameData.currentCoins) + num1).ToString ();
		xmGameData.currentCrystal = (int.Parse (xmGameData.currentCrystal) + num2).ToString ();
		xmGameData.gameItem2Num += num3;
		xmGameData.gameItem3Num += num4;
		xmGameData.gameItem4Num += num5;
		xmGameData.gameItem1Num += num6;
		xmGameData.gameItem5Num += num7;
		xmGameData.SaveLevelData ();
	}

	public void Close ()
	{
	    MessageItem.instance.Close();
	}

	public void BuyMoreCrystal()
    {
	    if (Menu.instance != null)
	    {
		    Menu.instance.ToStore(Menu.instance.storeFromType, Menu.StorePageType.crystals);   
	    }
	    else if (xmGameUI.instance != null)
	    {
		    xmGameUI.instance.ToStore_2(Menu.StorePageType.crystals); 
	    }
	    
	    Close();

	}
}
