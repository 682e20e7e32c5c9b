using UnityEngine;
using System.Collections;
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

	IEnumerator Start () {
		// A frame later, so that on the first scene LeaderboardsController.Start has activated Play Games.
		yield return null;
		LeaderboardsController.instance.CheckGPStatus ();
		UpdateGPSignInStatus ();
	}

	public void UpdateGPSignInStatus () {
		signInText.text = LeaderboardsController.instance.GPSignIn ? "Signed In" : "Signed Out";
	}
}
