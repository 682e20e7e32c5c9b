using UnityEngine;

/// <summary>
/// Gives the player the starting lives again when they run out.
/// </summary>
public class LivesController : MonoBehaviour {

	public static LivesController instance;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}

	public void Reset () {
		GameController.instance.lives = GameController.instance.startLives;
		GameController.instance.Save ();
	}
}
