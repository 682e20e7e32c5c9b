using UnityEngine;
using System.Collections;

/// <summary>
/// The loading panel, kept across scenes. Once a scene has loaded the panel is hidden and the level
/// may begin; SimplePeopleController starts a run only then.
/// </summary>
public class LoadingScreen : MonoBehaviour {

	public static LoadingScreen instance;

	public GameObject loadingPanel;
	public float hideDelay = 1f;
	public bool levelHasBegan = false;

	void Awake () {
		if (instance != null) {
			Destroy (gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}

	void Start () {
		StartCoroutine (HideLoadingPanel ());
	}

	void OnLevelWasLoaded () {
		StartCoroutine (HideLoadingPanel ());
	}

	/// <summary>
	/// Shows the panel while the next scene loads.
	/// </summary>
	public void PlayLoadingScreen () {
		levelHasBegan = false;
		loadingPanel.SetActive (true);
	}

	IEnumerator HideLoadingPanel () {
		yield return StartCoroutine (MyCoroutine.WaitForRealSeconds (hideDelay));
		loadingPanel.SetActive (false);
		levelHasBegan = true;
	}
}
