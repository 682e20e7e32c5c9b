using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lives shop's buttons and label, which the game-over screen resets.
/// </summary>
public class ShopLivesController : MonoBehaviour {

	public static ShopLivesController instance;

	public Text buyLivesText;
	public GameObject buyCoinForLivesBTN;
	public Button buyLivesBTN;
	public bool fromEarnLives;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}
}
