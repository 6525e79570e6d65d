/*
 * Runs the gift box. A draw takes a roll from 1 to 1000, picks one of 19 weighted outcomes from
 * either a paid or a free odds table, fills seven private reward counts and writes each count to
 * its label. OpenGift makes a free draw and shows the panel. TakeGift then adds the held counts to
 * xmGameData, saves, marks the level's box through xmGameEnd and closes it. The counts stay in
 * fields between those two calls, so TakeGift pays out whatever the last draw produced.
 * BuyMoreCrystal and Close hand control to the store and to MessageItem.
 */
using UnityEngine;

public class CtrlOpenGiftBox : MonoBehaviour
{
	/// <summary>
	/// Set by the first instance to wake. Later instances leave it unchanged, so it refers to the
	/// earliest one while that object lives.
	/// </summary>
	public static CtrlOpenGiftBox Instance;
	
	public dfPanel OpenGift_Panel;
	/// <summary>
	/// Labels for the seven reward slots. itemNum1_Lab to itemNum5_Lab show coinReward,
	/// crystalReward, item2Reward, item3Reward and item4Reward. itemNum6_Lab shows item1Reward and
	/// itemNum7_Lab shows item5Reward.
	/// </summary>
	public dfLabel itemNum1_Lab,itemNum2_Lab,itemNum3_Lab,itemNum4_Lab,itemNum5_Lab,itemNum6_Lab,itemNum7_Lab;
	
	/// <summary>
	/// Result of the last RandomFun call, which SaveGetgift adds to xmGameData. All seven are zero
	/// until the first draw and are not reset after saving.
	/// </summary>
	private int coinReward=0,crystalReward=0,item2Reward=0,item3Reward=0,item4Reward=0,item1Reward=0,item5Reward=0;
	
	void Awake ()
	{
		if (Instance == null) {
			Instance = this;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// The panel is hidden until OpenGift shows it.
		OpenGift_Panel.IsVisible = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// isPaid picks the odds table. Every outcome assigns all seven counts, so no value from an
	/// earlier draw survives into this one.
	/// </summary>
	public void RandomFun (bool isPaid)
	{
		// Integer Random.Range excludes its maximum, so the roll is 1 to 1000 and each unit is a
		// 0.1% chance.
		int num = Random.Range (1, 1001);
		// Paid table. The ranges are contiguous and cover 1 to 1000, so every roll maps to an
		// outcome from 1 to 19 and the switch always matches. Because the chain is else-if, the
		// outcome written into num is not tested against later ranges. Coin outcomes 1 to 5 total
		// 32.5%, and outcome 6 alone is 20%.
		if (isPaid) {
			if (num >= 1 && num < 31) {
				// Example: a roll of 17 falls in 1 to 30 and becomes outcome 1, a 3% chance.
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
				// Outcome 6 (crystals) covers 326 to 525, 200 rolls out of 1000.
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
			// Free table. Outcome 1 alone covers 1 to 630, which is 63%, and coin outcomes 1 to 5
			// total 83.5%. The crystal outcomes 6 and 7 get only 0.6% and 0.1%.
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
				// Outcomes 18 and 19 have the same 1% and 0.6% odds in both tables.
				num = 18;
			} else if (num >= 995 && num < 1001) {
				num = 19;
			}
		}
		// Each case sets all seven counts and labels. Slots with a nonzero count get one colour
		// tag and slots at zero get the other, so the differently coloured labels mark the prize.
		switch (num) {
		case 1:
			// Gives 5 to 20 coins, since the maximum of 21 is excluded.
			coinReward = Random.Range (5, 21);
			itemNum1_Lab.Text = "[color#006414]X"+coinReward+"[/color]";
			// Integer Random.Range(0, 1) always returns 0, so each slot drawn this way is zero.
			crystalReward = Random.Range (0, 1);
			itemNum2_Lab.Text = "[color#68390d]X"+crystalReward+"[/color]";
			item2Reward = Random.Range (0, 1);
			itemNum3_Lab.Text = "[color#68390d]X"+item2Reward+"[/color]";
			item3Reward = Random.Range (0, 1);
			itemNum4_Lab.Text = "[color#68390d]X"+item3Reward+"[/color]";
			item4Reward = Random.Range (0, 1);
			itemNum5_Lab.Text = "[color#68390d]X"+item4Reward+"[/color]";
			item1Reward = Random.Range (0, 1);
			itemNum6_Lab.Text = "[color#68390d]X"+item1Reward+"[/color]";
			item5Reward = Random.Range (0, 1);
			itemNum7_Lab.Text = "[color#68390d]X"+item5Reward+"[/color]";
			break;
		case 2:
			// Gives 21 to 50 coins.
			coinReward = Random.Range (21, 51);
			itemNum1_Lab.Text = "[color#006414]X"+coinReward+"[/color]";
			crystalReward = Random.Range (0, 1);
			itemNum2_Lab.Text = "[color#68390d]X"+crystalReward+"[/color]";
			item2Reward = Random.Range (0, 1);
			itemNum3_Lab.Text = "[color#68390d]X"+item2Reward+"[/color]";
			item3Reward = Random.Range (0, 1);
			itemNum4_Lab.Text = "[color#68390d]X"+item3Reward+"[/color]";
			item4Reward = Random.Range (0, 1);
			itemNum5_Lab.Text = "[color#68390d]X"+item4Reward+"[/color]";
			item1Reward = Random.Range (0, 1);
			itemNum6_Lab.Text = "[color#68390d]X"+item1Reward+"[/color]";
			item5Reward = Random.Range (0, 1);
			itemNum7_Lab.Text = "[color#68390d]X"+item5Reward+"[/color]";
			break;
		case 3:
			// Gives 51 to 100 coins.
			coinReward = Random.Range (51, 101);
			itemNum1_Lab.Text = "[color#006414]X"+coinReward+"[/color]";
			crystalReward = Random.Range (0, 1);
			itemNum2_Lab.Text = "[color#68390d]X"+crystalReward+"[/color]";
			item2Reward = Random.Range (0, 1);
			itemNum3_Lab.Text = "[color#68390d]X"+item2Reward+"[/color]";
			item3Reward = Random.Range (0, 1);
			itemNum4_Lab.Text = "[color#68390d]X"+item3Reward+"[/color]";
			item4Reward = Random.Range (0, 1);
			itemNum5_Lab.Text = "[color#68390d]X"+item4Reward+"[/color]";
			item1Reward = Random.Range (0, 1);
			itemNum6_Lab.Text = "[color#68390d]X"+item1Reward+"[/color]";
			item5Reward = Random.Range (0, 1);
			itemNum7_Lab.Text = "[color#68390d]X"+item5Reward+"[/color]";
			break;
		case 4:
			// Gives 101 to 200 coins.
			coinReward = Random.Range (101, 201);
			itemNum1_Lab.Text = "[color#006414]X"+coinReward+"[/color]";
			crystalReward = Random.Range (0, 1);
			itemNum2_Lab.Text = "[color#68390d]X"+crystalReward+"[/color]";
			item2Reward = Random.Range (0, 1);
			itemNum3_Lab.Text = "[color#68390d]X"+item2Reward+"[/color]";
			item3Reward = Random.Range (0, 1);
			itemNum4_Lab.Text = "[color#68390d]X"+item3Reward+"[/color]";
			item4Reward = Random.Range (0, 1);
			itemNum5_Lab.Text = "[color#68390d]X"+item4Reward+"[/color]";
			item1Reward = Random.Range (0, 1);
			itemNum6_Lab.Text = "[color#68390d]X"+item1Reward+"[/color]";
			item5Reward = Random.Range (0, 1);
			itemNum7_Lab.Text = "[color#68390d]X"+item5Reward+"[/color]";
			break;
		case 5:
			// Gives a fixed 500 coins, because the range holds a single value.
			coinReward = Random.Range (500, 501);
			itemNum1_Lab.Text = "[color#006414]X"+coinReward+"[/color]";
			crystalReward = Random.Range (0, 1);
			itemNum2_Lab.Text = "[color#68390d]X"+crystalReward+"[/color]";
			item2Reward = Random.Range (0, 1);
			itemNum3_Lab.Text = "[color#68390d]X"+item2Reward+"[/color]";
			item3Reward = Random.Range (0, 1);
			itemNum4_Lab.Text = "[color#68390d]X"+item3Reward+"[/color]";
			item4Reward = Random.Range (0, 1);
			itemNum5_Lab.Text = "[color#68390d]X"+item4Reward+"[/color]";
			item1Reward = Random.Range (0, 1);
			itemNum6_Lab.Text = "[color#68390d]X"+item1Reward+"[/color]";
			item5Reward = Random.Range (0, 1);
			itemNum7_Lab.Text = "[color#68390d]X"+item5Reward+"[/color]";
			break;
		case 6:
			// From outcome 6 on, coins are set to zero.
			coinReward = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+coinReward+"[/color]";
			// Gives 10 to 20 crystals.
			crystalReward = Random.Range (10, 21);
			itemNum2_Lab.Text = "[color#006414]X"+crystalReward+"[/color]";
			item2Reward = Random.Range (0, 1);
			itemNum3_Lab.Text = "[color#68390d]X"+item2Reward+"[/color]";
			item3Reward = Random.Range (0, 1);
			itemNum4_Lab.Text = "[color#68390d]X"+item3Reward+"[/color]";
			item4Reward = Random.Range (0, 1);
			itemNum5_Lab.Text = "[color#68390d]X"+item4Reward+"[/color]";
			item1Reward = Random.Range (0, 1);
			itemNum6_Lab.Text = "[color#68390d]X"+item1Reward+"[/color]";
			item5Reward = Random.Range (0, 1);
			itemNum7_Lab.Text = "[color#68390d]X"+item5Reward+"[/color]";
			break;
		case 7:
			coinReward = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+coinReward+"[/color]";
			// Gives a fixed 50 crystals.
			crystalReward = Random.Range (50, 51);
			itemNum2_Lab.Text = "[color#006414]X"+crystalReward+"[/color]";
			item2Reward = Random.Range (0, 1);
			itemNum3_Lab.Text = "[color#68390d]X"+item2Reward+"[/color]";
			item3Reward = Random.Range (0, 1);
			itemNum4_Lab.Text = "[color#68390d]X"+item3Reward+"[/color]";
			item4Reward = Random.Range (0, 1);
			itemNum5_Lab.Text = "[color#68390d]X"+item4Reward+"[/color]";
			item1Reward = Random.Range (0, 1);
			itemNum6_Lab.Text = "[color#68390d]X"+item1Reward+"[/color]";
			item5Reward = Random.Range (0, 1);
			itemNum7_Lab.Text = "[color#68390d]X"+item5Reward+"[/color]";
			break;
		case 8:
			coinReward = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+coinReward+"[/color]";
			crystalReward = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+crystalReward+"[/color]";
			// Gives 1 or 2 of item2. Outcomes 8 and 9, 10 and 11, 12 and 13, 14 and 15, and 18 and
			// 19 each pair a 1–2 draw with a 3–5 draw for one item kind.
			item2Reward = Random.Range (1, 3);
			itemNum3_Lab.Text = "[color#006414]X"+item2Reward+"[/color]";
			item3Reward = Random.Range (0, 1);
			itemNum4_Lab.Text = "[color#68390d]X"+item3Reward+"[/color]";
			item4Reward = Random.Range (0, 1);
			itemNum5_Lab.Text = "[color#68390d]X"+item4Reward+"[/color]";
			item1Reward = Random.Range (0, 1);
			itemNum6_Lab.Text = "[color#68390d]X"+item1Reward+"[/color]";
			item5Reward = Random.Range (0, 1);
			itemNum7_Lab.Text = "[color#68390d]X"+item5Reward+"[/color]";
			break;
		case 9:
			coinReward = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+coinReward+"[/color]";
			crystalReward = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+crystalReward+"[/color]";
			// Gives 3 to 5 of item2.
			item2Reward = Random.Range (3, 6);
			itemNum3_Lab.Text = "[color#006414]X"+item2Reward+"[/color]";
			item3Reward = 0;
			itemNum4_Lab.Text = "[color#68390d]X"+item3Reward+"[/color]";
			item4Reward = Random.Range (0, 1);
			itemNum5_Lab.Text = "[color#68390d]X"+item4Reward+"[/color]";
			item1Reward = Random.Range (0, 1);
			itemNum6_Lab.Text = "[color#68390d]X"+item1Reward+"[/color]";
			item5Reward = Random.Range (0, 1);
			itemNum7_Lab.Text = "[color#68390d]X"+item5Reward+"[/color]";
			break;
		case 10:
			coinReward = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+coinReward+"[/color]";
			crystalReward = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+crystalReward+"[/color]";
			item2Reward = 0;
			itemNum3_Lab.Text = "[color#68390d]X"+item2Reward+"[/color]";
			item3Reward = 0;
			itemNum4_Lab.Text = "[color#68390d]X"+item3Reward+"[/color]";
			item4Reward = 0;
			itemNum5_Lab.Text = "[color#68390d]X"+item4Reward+"[/color]";
			// This pair of outcomes rewards item1, which is shown on itemNum6_Lab.
			item1Reward = Random.Range (1, 3);
			itemNum6_Lab.Text = "[color#006414]X"+item1Reward+"[/color]";
			item5Reward = 0;
			itemNum7_Lab.Text = "[color#68390d]X"+item5Reward+"[/color]";
			break;
		case 11:
			coinReward = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+coinReward+"[/color]";
			crystalReward = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+crystalReward+"[/color]";
			item2Reward = 0;
			itemNum3_Lab.Text = "[color#68390d]X"+item2Reward+"[/color]";
			item3Reward = 0;
			itemNum4_Lab.Text = "[color#68390d]X"+item3Reward+"[/color]";
			item4Reward = 0;
			itemNum5_Lab.Text = "[color#68390d]X"+item4Reward+"[/color]";
			item1Reward = Random.Range (3, 6);
			itemNum6_Lab.Text = "[color#006414]X"+item1Reward+"[/color]";
			item5Reward = 0;
			itemNum7_Lab.Text = "[color#68390d]X"+item5Reward+"[/color]";
			break;
		case 12:
			coinReward = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+coinReward+"[/color]";
			crystalReward = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+crystalReward+"[/color]";
			item2Reward = 0;
			itemNum3_Lab.Text = "[color#68390d]X"+item2Reward+"[/color]";
			// This pair of outcomes rewards item3, which is shown on itemNum4_Lab.
			item3Reward = Random.Range (1, 3);
			itemNum4_Lab.Text = "[color#006414]X"+item3Reward+"[/color]";
			item4Reward = 0;
			itemNum5_Lab.Text = "[color#68390d]X"+item4Reward+"[/color]";
			item1Reward = 0;
			itemNum6_Lab.Text = "[color#68390d]X"+item1Reward+"[/color]";
			item5Reward = 0;
			itemNum7_Lab.Text = "[color#68390d]X"+item5Reward+"[/color]";
			break;
		case 13:
			coinReward = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+coinReward+"[/color]";
			crystalReward = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+crystalReward+"[/color]";
			item2Reward = 0;
			itemNum3_Lab.Text = "[color#68390d]X"+item2Reward+"[/color]";
			item3Reward = Random.Range (3, 6);
			itemNum4_Lab.Text = "[color#006414]X"+item3Reward+"[/color]";
			item4Reward = 0;
			itemNum5_Lab.Text = "[color#68390d]X"+item4Reward+"[/color]";
			item1Reward = 0;
			itemNum6_Lab.Text = "[color#68390d]X"+item1Reward+"[/color]";
			item5Reward = 0;
			itemNum7_Lab.Text = "[color#68390d]X"+item5Reward+"[/color]";
			break;
		case 14:
			coinReward = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+coinReward+"[/color]";
			crystalReward = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+crystalReward+"[/color]";
			item2Reward = 0;
			itemNum3_Lab.Text = "[color#68390d]X"+item2Reward+"[/color]";
			item3Reward = 0;
			itemNum4_Lab.Text = "[color#68390d]X"+item3Reward+"[/color]";
			// This pair of outcomes rewards item4, which is shown on itemNum5_Lab.
			item4Reward = Random.Range (1, 3);
			itemNum5_Lab.Text = "[color#006414]X"+item4Reward+"[/color]";
			item1Reward = 0;
			itemNum6_Lab.Text = "[color#68390d]X"+item1Reward+"[/color]";
			item5Reward = 0;
			itemNum7_Lab.Text = "[color#68390d]X"+item5Reward+"[/color]";
			break;
		case 15:
			coinReward = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+coinReward+"[/color]";
			crystalReward = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+crystalReward+"[/color]";
			item2Reward = 0;
			itemNum3_Lab.Text = "[color#68390d]X"+item2Reward+"[/color]";
			item3Reward = 0;
			itemNum4_Lab.Text = "[color#68390d]X"+item3Reward+"[/color]";
			item4Reward = Random.Range (3, 6);
			itemNum5_Lab.Text = "[color#006414]X"+item4Reward+"[/color]";
			item1Reward = 0;
			itemNum6_Lab.Text = "[color#68390d]X"+item1Reward+"[/color]";
			item5Reward = 0;
			itemNum7_Lab.Text = "[color#68390d]X"+item5Reward+"[/color]";
			break;
		case 16:
			coinReward = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+coinReward+"[/color]";
			crystalReward = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+crystalReward+"[/color]";
			// Fixed bundle: one each of item2, item4 and item1.
			item2Reward = 1;
			itemNum3_Lab.Text = "[color#006414]X"+item2Reward+"[/color]";
			item3Reward = 0;
			itemNum4_Lab.Text = "[color#68390d]X"+item3Reward+"[/color]";
			item4Reward = 1;
			itemNum5_Lab.Text = "[color#006414]X"+item4Reward+"[/color]";
			item1Reward = 1;
			itemNum6_Lab.Text = "[color#006414]X"+item1Reward+"[/color]";
			item5Reward = 0;
			itemNum7_Lab.Text = "[color#68390d]X"+item5Reward+"[/color]";
			break;
		case 17:
			coinReward = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+coinReward+"[/color]";
			crystalReward = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+crystalReward+"[/color]";
			// Fixed bundle: two each of every item kind except item5.
			item2Reward = 2;
			itemNum3_Lab.Text = "[color#006414]X"+item2Reward+"[/color]";
			item3Reward = 2;
			itemNum4_Lab.Text = "[color#006414]X"+item3Reward+"[/color]";
			item4Reward = 2;
			itemNum5_Lab.Text = "[color#006414]X"+item4Reward+"[/color]";
			item1Reward = 2;
			itemNum6_Lab.Text = "[color#006414]X"+item1Reward+"[/color]";
			item5Reward = 0;
			itemNum7_Lab.Text = "[color#68390d]X"+item5Reward+"[/color]";
			break;
		case 18:
			coinReward = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+coinReward+"[/color]";
			crystalReward = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+crystalReward+"[/color]";
			item2Reward = 0;
			itemNum3_Lab.Text = "[color#68390d]X"+item2Reward+"[/color]";
			item3Reward = 0;
			itemNum4_Lab.Text = "[color#68390d]X"+item3Reward+"[/color]";
			item4Reward = 0;
			itemNum5_Lab.Text = "[color#68390d]X"+item4Reward+"[/color]";
			item1Reward = 0;
			itemNum6_Lab.Text = "[color#68390d]X"+item1Reward+"[/color]";
			// This pair of outcomes rewards item5, which is shown on itemNum7_Lab.
			item5Reward = Random.Range (1, 3);
			itemNum7_Lab.Text = "[color#006414]X"+item5Reward+"[/color]";
			break;
		case 19:
			coinReward = 0;
			itemNum1_Lab.Text = "[color#68390d]X"+coinReward+"[/color]";
			crystalReward = 0;
			itemNum2_Lab.Text = "[color#68390d]X"+crystalReward+"[/color]";
			item2Reward = 0;
			itemNum3_Lab.Text = "[color#68390d]X"+item2Reward+"[/color]";
			item3Reward = 0;
			itemNum4_Lab.Text = "[color#68390d]X"+item3Reward+"[/color]";
			item4Reward = 0;
			itemNum5_Lab.Text = "[color#68390d]X"+item4Reward+"[/color]";
			item1Reward = 0;
			itemNum6_Lab.Text = "[color#68390d]X"+item1Reward+"[/color]";
			item5Reward = Random.Range (3, 6);
			itemNum7_Lab.Text = "[color#006414]X"+item5Reward+"[/color]";
			break;
		}
	}
	
	/// <summary>
	/// Btn_GetGift: draws a free gift and shows it.
	/// </summary>
	public void OpenGift ()
	{
		// Draws from the free table; RandomFun(true) is the paid table.
		RandomFun (false);
		// The panel is shown after the labels are filled, so it opens with this draw's counts.
		OpenGift_Panel.IsVisible = true;
	}

	/// <summary>
	/// Btn_GiftOK: the level's box is taken (xmGameEnd.Init no longer offers it), the gift is saved
	/// and the box closes.
	/// </summary>
	public void TakeGift ()
	{
		// Keyed by xmGameData's selected chapter and level, so those must still point at the level
		// that just ended.
		xmGameEnd.instance.setTreasureCanGet (xmGameData.selectChapterNum, xmGameData.selectLevelNum, true);
		// The counts are not cleared after saving, so a second TakeGift would add the same counts
		// again.
		xmGameEnd.instance.getGiftButton.IsEnabled = false;
		SaveGetgift ();
		OpenGift_Panel.IsVisible = false;
		// Hands back to xmGameEnd only after saving and hiding the panel.
		xmGameEnd.instance.CloseGiftBox ();
	}

	public void SaveGetgift ()
	{
		// Coins and crystals are stored as strings, so each is parsed, summed and written back.
		// int.Parse throws on a non-integer value, and that happens before SaveLevelData runs.
		xmGameData.currentCoins = (int.Parse (xmGameData.currentCoins) + coinReward).ToString ();
		xmGameData.currentCrystal = (int.Parse (xmGameData.currentCrystal) + crystalReward).ToString ();
		// Item counts are plain ints, so they are added directly.
		xmGameData.gameItem2Num += item2Reward;
		xmGameData.gameItem3Num += item3Reward;
		xmGameData.gameItem4Num += item4Reward;
		xmGameData.gameItem1Num += item1Reward;
		xmGameData.gameItem5Num += item5Reward;
		// Called once, after all seven additions.
		xmGameData.SaveLevelData ();
	}

	public void Close ()
	{
	    // Closes the message item, not the gift panel.
	    MessageItem.instance.Close();
	}

	public void BuyMoreCrystal()
    {
	    // The Menu store is used when a Menu instance exists. xmGameUI's store is used only when
	    // there is no Menu, and nothing opens if neither exists.
	    if (Menu.instance != null)
	    {
		    Menu.instance.ToStore(Menu.instance.storeFromType, Menu.StorePageType.crystals);   
	    }
	    else if (xmGameUI.instance != null)
	    {
		    xmGameUI.instance.ToStore_2(Menu.StorePageType.crystals); 
	    }
	    
	    // Runs after whichever store branch was taken, including the case where none was.
	    Close();

	}
}
