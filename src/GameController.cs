using UnityEngine;
using Soomla.Store;

/// <summary>
/// The player's saved data, kept across scenes; the first instance is kept. Awake reads it back
/// from PlayerPrefs, or sets the starting values on the first run, and hands the store catalogue
/// to the Soomla store, whose bought goods are credited here.
/// </summary>
public class GameController : MonoBehaviour {

	public static GameController instance;

	public int startLives = 5;

	public int coins;
	public int lives;
	public int highScore;
	public int highScore2;
	public int highScore3;
	public int highScore4;
	public int highScore5;
	public int highScore6;
	public int currentScore;
	public bool[] levelsZenlebex;
	public bool[] collectedItems;
	public bool[] achievements;
	public bool[] playersZenlebex;
	public int selectedPlayerZenlebex;
	public bool[] weaponsZenlebex;
	public bool isSoundEffectOn;
	public bool doubleCoins;

	void Awake () {
		if (instance != null) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		Load ();
		StoreEvents.OnItemPurchased += OnItemPurchased;
		SoomlaStore.Initialize (new ItemsForPurchase ());
	}

	void OnDestroy () {
		StoreEvents.OnItemPurchased -= OnItemPurchased;
	}

	void Load () {
		// Array sizes follow the highest index the scripts read.
		levelsZenlebex = ReadFlags ("levels", 40);
		collectedItems = ReadFlags ("collectedItems", 40);
		achievements = ReadFlags ("achievements", 8);
		playersZenlebex = ReadFlags ("players", 30);
		weaponsZenlebex = ReadFlags ("weapons", 7);
		if (!PlayerPrefs.HasKey ("coins")) {
			// First run: Level1 open, the first character owned and selected, sound on.
			levelsZenlebex [0] = true;
			playersZenlebex [0] = true;
			selectedPlayerZenlebex = 0;
			isSoundEffectOn = true;
			lives = startLives;
			Save ();
			return;
		}
		coins = PlayerPrefs.GetInt ("coins");
		lives = PlayerPrefs.GetInt ("lives");
		highScore = PlayerPrefs.GetInt ("highScore");
		highScore2 = PlayerPrefs.GetInt ("highScore2");
		highScore3 = PlayerPrefs.GetInt ("highScore3");
		highScore4 = PlayerPrefs.GetInt ("highScore4");
		highScore5 = PlayerPrefs.GetInt ("highScore5");
		highScore6 = PlayerPrefs.GetInt ("highScore6");
		selectedPlayerZenlebex = PlayerPrefs.GetInt ("selectedPlayer");
		isSoundEffectOn = PlayerPrefs.GetInt ("isSoundEffectOn") == 1;
		doubleCoins = PlayerPrefs.GetInt ("doubleCoins") == 1;
	}

	public void Save () {
		PlayerPrefs.SetInt ("coins", coins);
		PlayerPrefs.SetInt ("lives", lives);
		PlayerPrefs.SetInt ("highScore", highScore);
		PlayerPrefs.SetInt ("highScore2", highScore2);
		PlayerPrefs.SetInt ("highScore3", highScore3);
		PlayerPrefs.SetInt ("highScore4", highScore4);
		PlayerPrefs.SetInt ("highScore5", highScore5);
		PlayerPrefs.SetInt ("highScore6", highScore6);
		PlayerPrefs.SetInt ("selectedPlayer", selectedPlayerZenlebex);
		PlayerPrefs.SetInt ("isSoundEffectOn", isSoundEffectOn ? 1 : 0);
		PlayerPrefs.SetInt ("doubleCoins", doubleCoins ? 1 : 0);
		WriteFlags ("levels", levelsZenlebex);
		WriteFlags ("collectedItems", collectedItems);
		WriteFlags ("achievements", achievements);
		WriteFlags ("players", playersZenlebex);
		WriteFlags ("weapons", weaponsZenlebex);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// A bought coin pack adds the coins its name gives; double_coins doubles the coins of every
	/// later run. remove_ads stays in the store's own record.
	/// </summary>
	void OnItemPurchased (PurchasableVirtualItem item, string payload) {
		switch (item.ItemId) {
		case ItemsForPurchase.STACK_OF_COINS: coins += 10000; break;
		case ItemsForPurchase.PILE_OF_COINS: coins += 25000; break;
		case ItemsForPurchase.BAG_OF_COINS: coins += 35000; break;
		case ItemsForPurchase.CHEST_OF_COINS: coins += 45000; break;
		case ItemsForPurchase.CASTLE_OF_COINS: coins += 100000; break;
		case ItemsForPurchase.DOUBLE_COINS: doubleCoins = true; break;
		}
		Save ();
	}

	// Flags are kept as one string of 0s and 1s.
	static void WriteFlags (string key, bool[] flags) {
		char[] text = new char[flags.Length];
		for (int i = 0; i < flags.Length; i++) {
			text [i] = flags [i] ? '1' : '0';
		}
		PlayerPrefs.SetString (key, new string (text));
	}

	static bool[] ReadFlags (string key, int count) {
		string text = PlayerPrefs.GetString (key);
		bool[] flags = new bool[count];
		for (int i = 0; i < count && i < text.Length; i++) {
			flags [i] = text [i] == '1';
		}
		return flags;
	}
}
