/*
 * Keeps one persistent object that connects the game's saved progress in GameController to Google
 * Play Games leaderboards and achievements through Unity's Social API. Awake makes it a singleton,
 * and Start activates the Play Games platform and takes GameController's achievement and
 * collected-item arrays. When a menu scene loads, or after a successful sign-in from the menu
 * button, it sends the six high scores and unlocks any level or collectable achievement whose
 * condition holds. A successful unlock sets the shared flag and saves through GameController.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;

public class LeaderboardsController : MonoBehaviour {

	public static LeaderboardsController instance;

	private const string unlocked_10_levels = "ACHIEVEMENT_ID_UNLOCKED_10_LEVELS";
	private const string unlocked_20_levels = "ACHIEVEMENT_ID_UNLOCKED_20_LEVELS";
	private const string unlocked_30_levels = "ACHIEVEMENT_ID_UNLOCKED_30_LEVELS";
	private const string unlocked_40_levels = "ACHIEVEMENT_ID_UNLOCKED_40_LEVELS";
	private const string pickedup_10_collectables = "ACHIEVEMENT_ID_PICKEDUP_10_COLLECTABLES";
	private const string pickedup_20_collectables = "ACHIEVEMENT_ID_PICKEDUP_20_COLLECTABLES";
	private const string pickedup_30_collectables = "ACHIEVEMENT_ID_PICKEDUP_30_COLLECTABLES";
	private const string pickedup_40_collectables = "ACHIEVEMENT_ID_PICKEDUP_40_COLLECTABLES";

	private const string leaderboards_score = "LEADERBOARD_ID_SCORE";
	private const string leaderboards_L1score = "LEADERBOARD_ID_L1_SCORE";
	private const string leaderboards_L2score = "LEADERBOARD_ID_L2_SCORE";
	private const string leaderboards_L3score = "LEADERBOARD_ID_L3_SCORE";
	private const string leaderboards_L4score = "LEADERBOARD_ID_L4_SCORE";
	private const string leaderboards_L5score = "LEADERBOARD_ID_L5_SCORE";
	private const string leaderboards_L6score = "LEADERBOARD_ID_L6_SCORE";

	/// <summary>
	/// After InstantiateAchievements these fields refer to the same array objects as
	/// GameController's, so writes here change GameController's data directly.
	/// </summary>
	private bool[] achievements;
	private bool[] collectedItems;

	/// <summary>
	/// Index i of this array names the achievement flagged by achievements[i]: entries 0 to 3 are
	/// the level achievements and 4 to 7 the collectable ones.
	/// </summary>
	private string[] achievements_names = {unlocked_10_levels, unlocked_20_levels, unlocked_30_levels, unlocked_40_levels, pickedup_10_collectables, pickedup_20_collectables, pickedup_30_collectables, pickedup_40_collectables};

	public bool GPSignIn;

	// Use this for initialization
	void Awake () {
		MakeSingleton ();
	}

	void Start () {
		PlayGamesPlatform.Activate ();
		InstantiateAchievements ();
	}

	void OnLevelWasLoaded () {
		// Scores and awards are synced only when a menu scene loads, not during play.
		// A copy that MakeSingleton is removing gets the message too, before its Start has run.
		if (instance == this && (Application.loadedLevelName == "LevelMenu" || Application.loadedLevelName == "MainMenu" || Application.loadedLevelName == "MainMenu2")) {
			CheckIfThereAreAnyUnlockedAchievements ();
		}
	}
		
	private void InstantiateAchievements () { 
		achievements = GameController.instance.achievements;
		collectedItems = GameController.instance.collectedItems;
		// The loop runs over the saved array's length, so that array must not be longer than
		// achievements_names, which has eight entries.
		for(int i = 0; i < achievements.Length; i++) {
			if (!achievements[i]) {
				// Zero progress is sent for each locked achievement, and the result is ignored.
				Social.ReportProgress (achievements_names [i], 0.0, (bool success) => {
				});
			}
		}
	}

	void MakeSingleton () {
		// A second copy created when a scene reloads destroys its own object, so the first
		// instance and its state are kept.
		if (instance != null) {
			Destroy (gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}

	public void OpenLeaderboards () {
		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI ();
		}
	}

	public void OpenAchievements () {
		
		if (Social.localUser.authenticated) {
			Social.ShowAchievementsUI ();
		}
	}

	public void LogInOrLogOutGoogleLeaderboards () {
		if (Social.localUser.authenticated) {
			PlayGamesPlatform.Instance.SignOut ();
			GPSignIn = false;
			MainMenuController.instance.UpdateGPSignInStatus ();
		} else {
			// On success it takes the arrays again and syncs before telling the menu to update. A
			// failed sign-in leaves GPSignIn unchanged.
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					InstantiateAchievements ();
					CheckIfThereAreAnyUnlockedAchievements ();
					GPSignIn = true;
					MainMenuController.instance.UpdateGPSignInStatus ();
				}
			});
		}
	}

	/// <summary>
	/// Sets the flag from the current sign-in state without updating the menu.
	/// </summary>
	public void CheckGPStatus () {
		if (Social.localUser.authenticated) {
			GPSignIn = true;
		} else {
			GPSignIn = false;
		}
	}

	/// <summary>
	/// Each of these six methods sends one score to one leaderboard and ignores the result.
	/// </summary>
	private void ReportScore (int score) {
		Social.ReportScore (score, leaderboards_L1score, (bool success) => {
		});
	}

	private void ReportScore2 (int score) {
		Social.ReportScore (score, leaderboards_L2score, (bool success) => {
		});
	}

	private void ReportScore3 (int score) {
		Social.ReportScore (score, leaderboards_L3score, (bool success) => {
		});
	}

	private void ReportScore4 (int score) {
		Social.ReportScore (score, leaderboards_L4score, (bool success) => {
		});
	}

	private void ReportScore5 (int score) {
		Social.ReportScore (score, leaderboards_L5score, (bool success) => {
		});
	}

	private void ReportScore6 (int score) {
		Social.ReportScore (score, leaderboards_L6score, (bool success) => {
		});
	}

	private void UnlockAchievement (int index) {
		if (Social.localUser.authenticated) {
			// The flag is set and saved only in the success callback. A failed report leaves the
			// achievement locked, so it is tried again on the next sync.
			Social.ReportProgress (achievements_names [index], 100.0, (bool success) => {
				if (success) {
					achievements [index] = true;
					GameController.instance.achievements = achievements;
					GameController.instance.Save ();
				}
			});
		}
	}

	void CheckIfThereAreAnyUnlockedAchievements () {
		if (Social.localUser.authenticated) {
			// LEADERBOARDS
			ReportScore (GameController.instance.highScore);
			ReportScore2 (GameController.instance.highScore2);
			ReportScore3 (GameController.instance.highScore3);
			ReportScore4 (GameController.instance.highScore4);
			ReportScore5 (GameController.instance.highScore5);
			ReportScore6 (GameController.instance.highScore6);
		}
		// UNLOCKED LEVELS
		if (GameController.instance.levelsZenlebex [9] && !achievements [0] && Social.localUser.authenticated) {
			UnlockAchievement (0);
		}
		if (GameController.instance.levelsZenlebex [19] && !achievements [1] && Social.localUser.authenticated) {
			UnlockAchievement (1);
		}
		if (GameController.instance.levelsZenlebex [29] && !achievements [2] && Social.localUser.authenticated) {
			UnlockAchievement (2);
		}
		if (GameController.instance.levelsZenlebex [39] && !achievements [3] && Social.localUser.authenticated) {
			UnlockAchievement (3);
		}
		// COLLECTED ITEMS PER LEVEL
		int count = 0;
		// count can reach 10 only on the last pass, at i = 9, and only when all ten entries are
		// true. So the check inside the loop fires at most once per loop. Because the unlock is
		// confirmed later in a callback, achievements[4] may still be false on the next sync, and
		// the report is then sent again.
		for (int i = 0; i <= 9; i++) {
			if (collectedItems[i]) {
				count++;
			}
			if (count == 10 && !achievements[4]) {
				UnlockAchievement (4);
			}
		}
		count = 0;
		for (int i = 10; i <= 19; i++) {
			if (collectedItems[i]) {
				count++;
			}
			if (count == 10 && !achievements[5]) {
				UnlockAchievement (5);
			}
		}
		count = 0;
		for (int i = 20; i <= 29; i++) {
			if (collectedItems[i]) {
				count++;
			}
			if (count == 10 && !achievements[6]) {
				UnlockAchievement (6);
			}
		}
		count = 0;
		for (int i = 30; i <= 39; i++) {
			if (collectedItems[i]) {
				count++;
			}
			if (count == 10 && !achievements[7]) {
				UnlockAchievement (7);
			}
		}
	}
}
