using UnityEngine;

/// <summary>
/// Applies every purchase result raised by xmStoreSDK to the save: coin and crystal packs,
/// chapter unlocks and characters. Every event needs a subscriber, since xmStoreSDK raises them
/// without a null check.
/// </summary>
public class StorePlayEvent : MonoBehaviour {

	public static StorePlayEvent instance;

	// Pack sizes as xmCoinsItem and xmCrystalItem show them, indexed by pack id.
	private int[] coinPacks = { 0, 200, 1200, 3000 };
	private int[] crystalPacks = { 0, 100, 600, 1500 };

	private xmStoreSDK sdk;

	void Awake(){
		if(instance == null) {
			instance = this;
		}
	}

	// xmStoreSDK sets its instance in Awake, so it is there by Start.
	void Start(){
		sdk = xmStoreSDK.instance;
		if(sdk == null) {
			return;
		}
		sdk.buyCoin1Success += Coin1;
		sdk.buyCoin2Success += Coin2;
		sdk.buyCoin3Success += Coin3;
		sdk.buyCrystal1Success += Crystal1;
		sdk.buyCrystal2Success += Crystal2;
		sdk.buyCrystal3Success += Crystal3;
		sdk.buyChapter2Success += Chapter2;
		sdk.buyChapter3Success += Chapter3;
		sdk.buyChapter4Success += Chapter4;
		sdk.buyCharacter1Success += Character1;
		sdk.buyCharacter2Success += Character2;
		sdk.buyCharacter3Success += Character3;
		sdk.buyCharacter4Success += Character4;
		sdk.buyCharacter5Success += Character5;
		sdk.buyCharacter6Success += Character6;
		sdk.buyCharacter7Success += Character7;
	}

	// A kept xmStoreSDK must not call into a destroyed StorePlayEvent.
	void OnDestroy(){
		if(sdk == null) {
			return;
		}
		sdk.buyCoin1Success -= Coin1;
		sdk.buyCoin2Success -= Coin2;
		sdk.buyCoin3Success -= Coin3;
		sdk.buyCrystal1Success -= Crystal1;
		sdk.buyCrystal2Success -= Crystal2;
		sdk.buyCrystal3Success -= Crystal3;
		sdk.buyChapter2Success -= Chapter2;
		sdk.buyChapter3Success -= Chapter3;
		sdk.buyChapter4Success -= Chapter4;
		sdk.buyCharacter1Success -= Character1;
		sdk.buyCharacter2Success -= Character2;
		sdk.buyCharacter3Success -= Character3;
		sdk.buyCharacter4Success -= Character4;
		sdk.buyCharacter5Success -= Character5;
		sdk.buyCharacter6Success -= Character6;
		sdk.buyCharacter7Success -= Character7;
	}

	void Coin1(){ AddCoins(coinPacks[1]); }
	void Coin2(){ AddCoins(coinPacks[2]); }
	void Coin3(){ AddCoins(coinPacks[3]); }
	void Crystal1(){ AddCrystals(crystalPacks[1]); }
	void Crystal2(){ AddCrystals(crystalPacks[2]); }
	void Crystal3(){ AddCrystals(crystalPacks[3]); }
	void Chapter2(){ UnlockChapter(2); }
	void Chapter3(){ UnlockChapter(3); }
	void Chapter4(){ UnlockChapter(4); }
	void Character1(){ BuyCharacter(1); }
	void Character2(){ BuyCharacter(2); }
	void Character3(){ BuyCharacter(3); }
	void Character4(){ BuyCharacter(4); }
	void Character5(){ BuyCharacter(5); }
	void Character6(){ BuyCharacter(6); }
	void Character7(){ BuyCharacter(7); }

	void AddCoins(int num){
		xmGameData.currentCoins = (int.Parse(xmGameData.currentCoins) + num).ToString();
		xmGameData.SaveLevelData();
	}

	void AddCrystals(int num){
		xmGameData.currentCrystal = (int.Parse(xmGameData.currentCrystal) + num).ToString();
		xmGameData.SaveLevelData();
	}

	/// <summary>
	/// Opens the chapter and its first level, as xmChapterItem does when the idol count is reached.
	/// </summary>
	void UnlockChapter(int chapter){
		xmGameData.chapterLocks[chapter] = 5;
		if(chapter == 2) {
			xmGameData.chapter2LevelDatas[1] = 5;
		} else if(chapter == 3) {
			xmGameData.chapter3LevelDatas[1] = 5;
		} else if(chapter == 4) {
			xmGameData.chapter4LevelDatas[1] = 5;
		}
		xmGameData.SaveLevelData();
	}

	/// <summary>
	/// Pays the price of xmGameData.InitPrice in coins or crystals and marks the character owned (5); a character
	/// already owned or in use (7), without a price, or not affordable is left as it is.
	/// </summary>
	void BuyCharacter(int id){
		int price = xmGameData.rolePrice[id];
		if(price == 0) {
			Debug.Log("Character " + id + " is not sold in the store");
			return;
		}
		if(xmGameData.rolesPlayerHave[id] == 5 || xmGameData.rolesPlayerHave[id] == 7) {
			return;
		}
		if(xmGameData.rolePriceUnit[id] == "宝石") {
			if(int.Parse(xmGameData.currentCrystal) < price) {
				Debug.Log("Not enough crystals for character " + id);
				return;
			}
			xmGameData.currentCrystal = (int.Parse(xmGameData.currentCrystal) - price).ToString();
		} else {
			if(int.Parse(xmGameData.currentCoins) < price) {
				Debug.Log("Not enough coins for character " + id);
				return;
			}
			xmGameData.currentCoins = (int.Parse(xmGameData.currentCoins) - price).ToString();
		}
		xmGameData.rolesPlayerHave[id] = 5;
		xmGameData.SaveLevelData();
	}

	/// <summary>
	/// Called by CEPlayer.Relive when a revive costs more crystals than the player has: opens the
	/// crystal store, which returns to the HUD when closed.
	/// </summary>
	public void ReviveTobuy(){
		if(xmGameUI.instance != null) {
			xmGameUI.instance.ToStore(xmGameUI.GameUIType.HUD, Menu.StorePageType.crystals);
		}
	}
}
