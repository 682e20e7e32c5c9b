using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu; it shows whether the player is signed in to Google Play Games.
/// </summary>
public class MainMenuController : MonoBehaviour {

	public static MainMenuController instance;

	public Text signInText;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}

	public void UpdateGPSignInStatus () {
		signInText.text = LeaderboardsController.instance.GPSignIn ? "Signed In" : "Signed Out";
	}
}
